/// <summary>
/// The chase camera's shared angles: x is the preset's yaw, y the wanted height, rotationFactor an
/// offset added to the yaw.
/// </summary>
public static class CameraRotation
{
	public static float x;
	public static float y;
	public static float rotationFactor;
}
