/// <summary>
/// The values the scripts share. They are static, so they outlive a scene.
/// </summary>
public class Constants
{
	public static int HighScore;
	public static int NowScore;
	public static int station;
	public static int station1;
	public static int changePath;
	// The wave time that TimerTextScript counts down; whoever starts a wave sets it.
	public static float TimeForWave;
}
