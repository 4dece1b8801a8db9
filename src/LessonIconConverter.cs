/*
 * Converts a lesson id into an icon image loaded through FileLoader; only one-way conversion is
 * supported.
 */
using System;
using System.IO;

using Xamarin.Forms;

namespace HowToDraw
{
	public class LessonIconConverter : IValueConverter
	{
			public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
			// ToInt16 throws for ids outside Int16 range; the bytes load when the stream factory
			// runs.
			return ImageSource.FromStream(() => new MemoryStream(DependencyService.Get<FileLoader> ().LoadIconImage(System.Convert.ToInt16(value))));


			}

			public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotSupportedException ();
			}
		}

}
