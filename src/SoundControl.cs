/// <summary>
/// The volume that the digit cubes play at.
/// </summary>
public class SoundControl
{
	public static float GlobalVolume = 1;
}
