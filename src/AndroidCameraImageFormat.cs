/// <summary>
/// Image encoding for camera output, either JPG or PNG.
/// </summary>
public enum AndroidCameraImageFormat {
	JPG,
	PNG
}
