// Stands in for dzImage, the Basic4ppc image library: size, negative and saving, as src/b4p.cs uses them.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace dzImage
{
	public class ImageClass
	{
		public Bitmap Image;

		public int[] ImageSize(Bitmap image)
		{
			return new int[] { image.Width, image.Height };
		}

		public void SaveImageJPEG(Bitmap image, string path)
		{
			SaveImage(image, path, ImageFormat.Jpeg);
		}

		public void SaveImageBMP(Bitmap image, string path)
		{
			SaveImage(image, path, ImageFormat.Bmp);
		}

		private static void SaveImage(Bitmap image, string path, ImageFormat format)
		{
			using (FileStream stream = File.Create(path))
				image.Save(stream, format);
		}

		public static Bitmap InvertImage(Bitmap image)
		{
			Bitmap negative = new Bitmap(image.Width, image.Height);
			ImageAttributes attributes = new ImageAttributes();
			attributes.SetColorMatrix(new ColorMatrix(new float[][] {
				new float[] { -1, 0, 0, 0, 0 },
				new float[] { 0, -1, 0, 0, 0 },
				new float[] { 0, 0, -1, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 1, 1, 1, 0, 1 } }));
			using (Graphics graphics = Graphics.FromImage(negative))
				graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			return negative;
		}
	}
}
