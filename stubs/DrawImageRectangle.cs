// Stand-in for ImageSharp 3's DrawImage(Image, Rectangle, float opacity), which 2.1.13 lacks:
// draws the part of the image inside the rectangle at the top-left corner, handing on to 2.1.13.
namespace SixLabors.ImageSharp.Processing;

public static class DrawImageRectangle
{
	public static IImageProcessingContext DrawImage(this IImageProcessingContext source, Image image, Rectangle rectangle, float opacity)
	{
		using Image part = image.Clone(x => x.Crop(rectangle));
		return source.DrawImage(part, new Point(0, 0), opacity);
	}
}
