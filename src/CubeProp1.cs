/*
 * A pooled digit piece: StartLife rolls a new value with sound and a spawn burst, ContinueLife
 * restores a saved one, and both pick the mesh and material by value minus one. KillYourself plays
 * the fire effect and, after 0.2 seconds, hands the piece back to FishkaPool instead of destroying
 * it.
 */
using UnityEngine;
using System.Collections;

public class CubeProp1 : MonoBehaviour
{

	public float cube_value;
	public bool CanBeFloat;
	public float MaxValue;
	
	public Mesh[] mesh_ar;
	public Material[] mater_ar;
	public float TimeOfRotation;
	public bool SelfRotation;
	/// <summary>
	/// A per-life copy, so each reuse spins again for the full TimeOfRotation.
	/// </summary>
	float pTimeOfRotation;
	bool canRotate;
	
	public ParticleSystem partsys;
	public ParticleEmitter StartLifePartEmit;
	public AudioClip fire;
	public AudioClip newdigit;
	
	Transform trans;
	Quaternion quater;
	
	
	public void Start ()
	{
	}
	public void StartLife ()
	{
	
		
		trans = transform;
		quater = trans.rotation;
		// Unity's float range includes MaxValue, so for MaxValue 9 values run from 1 to 9 and
		// select entries 0 to 8.
		cube_value = Random.Range (1f, MaxValue);
		audio.volume=SoundControl.GlobalVolume;
		audio.PlayOneShot (newdigit);
		canRotate = true;
		pTimeOfRotation = TimeOfRotation;
		if (!CanBeFloat) {
			cube_value = (int)cube_value;
		}
		
		GetComponent<MeshFilter> ().mesh = mesh_ar [(int)cube_value - 1];
		GetComponent<MeshRenderer> ().material = mater_ar [(int)cube_value - 1];
		
		// Clears particles left from the piece's previous life before the spawn burst.
		partsys.Clear ();
		StartLifePartEmit.Emit ();
		
	}
		
	

	public void ContinueLife (float val)
	{		
		trans = transform;
		quater = trans.rotation;
		cube_value = val;
		canRotate = true;
		pTimeOfRotation = TimeOfRotation;
		if (!CanBeFloat) {
			cube_value = (int)cube_value;
		}
		
		GetComponent<MeshFilter> ().mesh = mesh_ar [(int)cube_value - 1];
		GetComponent<MeshRenderer> ().material = mater_ar [(int)cube_value - 1];
	

	}

	void SetRotationOff ()
	{
		canRotate = false;
		trans.rotation = quater;
		
		
	}
	
	void KillYourself ()
	{
		
		audio.volume=SoundControl.GlobalVolume;
		audio.PlayOneShot (fire);
		
		partsys.Play ();
		StartCoroutine(FishkaBack(0.2f));
	}
	IEnumerator FishkaBack(float waitTime) {
        yield return new WaitForSeconds(waitTime);
      partsys.Stop();
		FishkaPool.putBack(trans);
    }
	
	void Update ()
	{
		
		if (pTimeOfRotation > 0 && canRotate && SelfRotation) {
			trans.Rotate (0, 80 * Time.deltaTime, 0);
			pTimeOfRotation -= Time.deltaTime;
			if (pTimeOfRotation < 0) {
				trans.rotation = quater;
			}
		}
	}
	
	
}
