/*
 * Makes small JPEG thumbnails from video files and images through a lazily created shared
 * instance. saveFrameThumb and getFrame each put a new VideoFileReader in the shared video field,
 * read frames, then close and dispose it. Video frames and images are shrunk to fixed sizes, and
 * some are turned 90 degrees with a transparent background by KiRotate. The save methods return
 * true without writing when FileHelper.empty reports the thumb path as non-empty.
 */
using System;
using AForge.Video.FFMPEG;
using calvaLio.VR;
using System.Drawing;

namespace calvaLio.Function
{
	class VideoInfo
	{
		private static VideoInfo videoInfo = null;

		public VideoFileReader video;

		public static VideoInfo getInstance()
		{
			if (videoInfo == null)
			{
				videoInfo = new VideoInfo();
			}
			return videoInfo;
		}

		/// <summary>
		/// 缩放
		/// </summary>
		/// <param name="bmp">原始Bitmap</param>
		/// <param name="newW">新的宽度</param>
		/// <param name="newH">新的高度</param>
		/// <returns>处理以后的Bitmap</returns>
		public Bitmap KiResizeImage(Bitmap bmp, int newW, int newH)
		{
			try
			{
				Bitmap b = new Bitmap(newW, newH);
				Graphics g = Graphics.FromImage(b);
				// 插值算法的质量
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				// The whole source is stretched into the new size without keeping its aspect
				// ratio. A null bmp throws here, so the catch returns null.
				g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
				g.Dispose();

				return b;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		///实现图片旋转
		/// </summary>
		/// <param name="bmp">原始图片</param>
		/// <param name="angle">旋转角度</param>
		/// <param name="bkColor">填充背景颜色</param>
		/// <returns>旋转后的图片</returns>
		public static Bitmap KiRotate(Bitmap bmp, float angle, Color bkColor)
		{
			// The copy is one pixel larger on each side and drawn at (1,1), so its edge is bkColor
			// before rotating.
			int w = bmp.Width + 2;
			int h = bmp.Height + 2;

			System.Drawing.Imaging.PixelFormat pf;

			// A transparent fill needs an alpha format, or the corners uncovered by rotation would
			// not stay see-through.
			if (bkColor == Color.Transparent)
			{
				pf = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
			}
			else
			{
				pf = bmp.PixelFormat;
			}

			Bitmap tmp = new Bitmap(w, h, pf);
			Graphics g = Graphics.FromImage(tmp);
			g.Clear(bkColor);
			g.DrawImageUnscaled(bmp, 1, 1);
			g.Dispose();

			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			path.AddRectangle(new RectangleF(0f, 0f, w, h));
			System.Drawing.Drawing2D.Matrix mtrx = new System.Drawing.Drawing2D.Matrix();
			mtrx.Rotate(angle);
			// Bounds of the rotated rectangle give the output size. A 182x102 copy turned 90
			// degrees yields about 102 wide by 182 high, truncated to int.
			RectangleF rct = path.GetBounds(mtrx);

			Bitmap dst = new Bitmap((int)rct.Width, (int)rct.Height, pf);
			g = Graphics.FromImage(dst);
			g.Clear(bkColor);
			// With the default prepend order the rotation applies first, then this shift moves the
			// rotated image to non-negative coordinates.
			g.TranslateTransform(-rct.X, -rct.Y);
			g.RotateTransform(angle);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
			g.DrawImageUnscaled(tmp, 0, 0);
			g.Dispose();

			tmp.Dispose();

			return dst;

		}

		public bool saveFrameThumb(string path, string thumbPath)
		{
			try
			{
				if (FileHelper.empty(path))
				{
					return false;
				}
				if (!FileHelper.empty(thumbPath))
				{
					return true;
				}
				video = new VideoFileReader();

				try
				{
					video.Open(path);
				}
				catch
				{
					return false;
				}

				Bitmap img = video.ReadVideoFrame();
				// The first frame becomes 180x100, then is turned upright, so the saved thumb is
				// portrait.
				img = KiRotate(KiResizeImage(img, 180, 100), 90, Color.Transparent);
				img.Save(thumbPath, System.Drawing.Imaging.ImageFormat.Jpeg);

				img.Dispose();
				video.Close();
				video.Dispose();
				GC.Collect();
			}
			catch
			{
				// Also disposes the reader when reading, resizing or saving fails after it was
				// opened.
				if (video != null) video.Dispose();
				return false;
			}
			return true;
		}
		public Bitmap getFrame(string path, int s)
		{
			if (FileHelper.empty(path))
			{
				return null;
			}
			video = new VideoFileReader();

			video.Open(path);
			// Skips s groups of 30 frames. For example, s = 2 discards 60 frames and returns the
			// 61st.
			for (int j = 0; j < s; j++)
			{
				for (int i = 0; i < 30; i++)
				{
					// Past the end of a short video no frame comes back
					Bitmap skipped = video.ReadVideoFrame();
					if (skipped != null) skipped.Dispose();
				}
			}
			Bitmap frame = video.ReadVideoFrame();
			// Past the end the frame is null, and KiResizeImage then returns null.
			Bitmap img = KiResizeImage(frame, 180, 100);
			if (frame != null) frame.Dispose();
			video.Close();
			video.Dispose();
			GC.Collect();

			return img;
		}
		public bool savePicThumb(string path, string thumbPath)
		{
			try
			{
				if (path == null)
					return false;
				// Only these two spellings of the MP4 extension are rejected.
				if (path.EndsWith(".MP4") || path.EndsWith(".mp4"))
					return false;
				if (!FileHelper.empty(thumbPath))
				{
					return true;
				}

				Image muImg = Image.FromFile(path);
				// 200x100 thumbnail, then turned 90 degrees like the video thumbs.
				System.Drawing.Image thumbnail = muImg.GetThumbnailImage(200, 100, null, new System.IntPtr());
				muImg.Dispose();
				Bitmap bitmap = new Bitmap(thumbnail);
				bitmap = KiRotate(bitmap, 90, Color.Transparent);
				bitmap.Save(thumbPath, System.Drawing.Imaging.ImageFormat.Jpeg);
				muImg.Dispose();
				thumbnail.Dispose();
				bitmap.Dispose();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message + " : " + path);
				return false;
			}
			System.Threading.Thread.Sleep(10);
			return true;
		}

		public bool saveFullPicThumb(string path, string thumbPath)
		{
			try
			{
				if (path == null)
					return false;
				if (path.EndsWith(".MP4") || path.EndsWith(".mp4"))
					return false;
				if (!FileHelper.empty(thumbPath))
				{
					return true;
				}

				try
				{
					Image muImg = Image.FromFile(path);
					// The larger 400x200 thumbnail is saved without rotation.
					System.Drawing.Image thumbnail = muImg.GetThumbnailImage(400, 200, null, new System.IntPtr());
					muImg.Dispose();
					Bitmap bitmap = new Bitmap(thumbnail);
					bitmap.Save(thumbPath, System.Drawing.Imaging.ImageFormat.Jpeg);
					bitmap.Dispose();

				}
				catch (Exception e)
				{

					Console.WriteLine(e.Message + e.HelpLink + e.Source);
					return false;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message + " : " + path);
				return false;
			}
			System.Threading.Thread.Sleep(10);
			return true;
		}

	}
}
