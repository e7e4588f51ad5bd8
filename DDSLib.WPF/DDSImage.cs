using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Pfim;

namespace DDSLib.WPF;

public class DDSImage : BitmapSource, ISupportInitialize
{
	private IImage? _image;
	private Uri? _uriSource;
	private byte[]? _buffer;
	public override PixelFormat Format => PixelFormats.Bgra32;

	/// <summary>
	/// Width and height come from the loaded image, so reading them before a source is loaded
	/// throws.
	/// </summary>
	public override int PixelWidth => _image!.Width;

	public override int PixelHeight => _image!.Height;

	public override double DpiX => 96;

	public override double DpiY => 96;

	public override BitmapPalette Palette => base.Palette;

	public Uri? UriSource
	{
		get => _uriSource;
		set
		{
			// Setting UriSource has effect only between BeginInit and EndInit; outside them the
			// new value is ignored and nothing is loaded.
			if (!_readonly)
			{
				_uriSource = value;
				LoadImage();
			}
		}
	}

	private bool _readonly = true;

	public DDSImage()
	{
	}

	public DDSImage(Uri uriSource)
	{
		BeginInit();

		UriSource = uriSource;

		EndInit();
	}

	public override event EventHandler<ExceptionEventArgs> DecodeFailed;

	public void BeginInit() => _readonly = false;

	public void EndInit() => _readonly = true;

	public sealed override void CopyPixels(
		Array pixels,
		int stride,
		int offset) => CopyPixelData(Int32Rect.Empty, pixels, stride, offset);

	public sealed override void CopyPixels(
		Int32Rect sourceRect,
		Array pixels,
		int stride,
		int offset) => CopyPixelData(sourceRect, pixels, stride, offset);

	private void CopyPixelData(
		Int32Rect sourceRect,
		Array pixels,
		int stride,
		int offset)
	{
		Debug.WriteLineIf(offset != 0, $"Offset={offset}");

		// An empty rectangle means the whole image.
		var r = sourceRect.IsEmpty
			? new Int32Rect(0, 0, PixelWidth, PixelHeight)
			: sourceRect;

		// Each row copies r.Width * 4 bytes starting at column r.X of the rows from r.Y on, stepping
		// one image row in the buffer and one stride in pixels, which is filled from offset. So a
		// 4x2 rectangle at (2, 1) of a 10 pixel wide image, with stride 16 and offset 0, copies
		// bytes 48-63 to 0-15 and 88-103 to 16-31.
		for (
			int row = 0,
				start = (r.Y * PixelWidth + r.X) * 4,
				target = offset;
			row < r.Height;
			row++,
				start += PixelWidth * 4,
				target += stride)
			Array.Copy(_buffer!, start, pixels, target, r.Width * 4);
	}

	protected override Freezable CreateInstanceCore() => Activator.CreateInstance(GetType()) as DDSImage;

	protected sealed override void CloneCore(Freezable sourceFreezable)
	{
		base.CloneCore(sourceFreezable);

		var original = (DDSImage)sourceFreezable;

		CopyCore(original, false, false);
	}

	protected sealed override void CloneCurrentValueCore(Freezable sourceFreezable)
	{
		base.CloneCurrentValueCore(sourceFreezable);

		var original = (DDSImage)sourceFreezable;

		CopyCore(original, true, false);
	}

	protected sealed override void GetAsFrozenCore(Freezable sourceFreezable)
	{
		base.GetAsFrozenCore(sourceFreezable);

		var original = (DDSImage)sourceFreezable;

		CopyCore(original, false, true);
	}

	protected sealed override void GetCurrentValueAsFrozenCore(Freezable sourceFreezable)
	{
		base.GetCurrentValueAsFrozenCore(sourceFreezable);

		var original = (DDSImage)sourceFreezable;

		CopyCore(original, true, true);
	}

	private void CopyCore(
		DDSImage original,
		bool useCurrentValue,
		bool willBeFrozen)
	{
		_uriSource = original._uriSource;
		_image = original._image;
		_buffer = original._buffer;
		_readonly = original._readonly;
	}

	private void LoadImage()
	{
		_image = Pfim.Pfim.FromFile(_uriSource!.LocalPath);

		ConvertToBgra32();
	}

	private void ConvertToBgra32()
	{
		if (_image!.BitsPerPixel == 32)
		{
			// 32-bit data is used directly as the buffer rather than converted.
			_buffer = _image.Data;
		}
		else if (_image.BitsPerPixel == 24)
		{
			// Four bytes per pixel; a 2x2 image of 12 source bytes becomes 16 bytes here.
			_buffer = new byte[PixelWidth * PixelHeight * 4];

			// Each 3-byte pixel is copied as is and then given an opaque alpha of 255, so the
			// output matches the Bgra32 format reported by Format. Rows are walked by Stride, so
			// padding and appended mip maps are skipped.
			for (int y = 0, bi = 0; y < PixelHeight; y++)
			{
				for (int x = 0, si = y * _image.Stride; x < PixelWidth; x++, si += 3, bi += 4)
				{
					Array.Copy(_image.Data, si, _buffer, bi, 3);
					_buffer[bi + 3] = 255;
				}
			}
		}
		else
			throw new NotSupportedException($"{_image.BitsPerPixel} bits per pixel are not supported.");
	}
}
