namespace Images
{
	/// <summary>
	/// The course pictures are embedded beside this class and read as
	/// new Bitmap(typeof(Images.Images), name).
	/// </summary>
	public class Images
	{
	}
}
