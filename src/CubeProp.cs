/*
 * Gives a digit piece a random value from 1 to MaxValue, kept whole unless CanBeFloat, and picks
 * its mesh and material by value minus one. It spins about y at 80 degrees a second for
 * TimeOfRotation seconds, then snaps back; KillYourself plays a sound and particles and destroys
 * the object 0.2 seconds later.
 */
using UnityEngine;

public class CubeProp : MonoBehaviour {


	public float cube_value;
	public bool  CanBeFloat;
	public float MaxValue;

	public Mesh[] mesh_ar;
	public Material[] mater_ar;
	public float TimeOfRotation;
	bool canRotate;

	public ParticleSystem partsys;
	public AudioClip fire;
	public AudioClip newdigit;

	Transform trans;
	Quaternion quater;


	void Start ()
	{
		
		
		trans=transform;
		quater=trans.rotation;
		cube_value=Random.Range(1f,MaxValue);
		audio.PlayOneShot(newdigit);
		canRotate=true;
		if(!CanBeFloat){cube_value=(int)cube_value;}
		
		GetComponent<MeshFilter>().mesh=mesh_ar[(int)cube_value-1];
		GetComponent<MeshRenderer>().material=mater_ar[(int)cube_value-1];
		
	}
	
	
	void SetRotationOff()
	{
		canRotate=false;
		trans.rotation=quater;
		
		
	}
	
	void KillYourself()
	{
		
		audio.PlayOneShot(fire);
		Vector3 particlePos=trans.position;
		 particlePos.y+=0.5f;
		partsys.transform.position=particlePos;
		
		partsys.Play();
		Destroy(gameObject,0.2f);
	}
	
	
	void Update () {
		
		if(TimeOfRotation>0&&canRotate)
		{
			trans.Rotate(0,80*Time.deltaTime,0);
			TimeOfRotation-=Time.deltaTime;
			if(TimeOfRotation<0)
			{trans.rotation=quater;}
		}
	}
	
	 
}
