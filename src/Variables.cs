/// <summary>
/// Runtime flags and camera values shared between scripts.
/// </summary>
public static class Variables
{
	// The restore button, rather than Unlock all, started the store request.
	public static bool isBtnRestoreSource;
	// The rewarded video was asked for by the free-coins button, so it pays coins.
	public static bool isBtnFreeSource;
	public static float cameraDistance;
	public static float cameraHeight;
}
