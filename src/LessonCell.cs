/*
 * Builds the list row for one Lesson: an icon, the name and step count, and a difficulty image
 * with its label on the right. Each part binds by property name to the Lesson in the row's binding
 * context, so these names must match Lesson's properties. Sizes scale with the screen at 160 units
 * per inch.
 */
using Xamarin.Forms;

using XLabs.Ioc;
using XLabs.Platform.Device;

namespace HowToDraw
{
	public class LessonCell : ViewCell
	{
		public LessonCell (){

			var device = Resolver.Resolve<IDevice>();
			var display = device.Display;

			var img = new Image (){ Aspect=Aspect.AspectFit, WidthRequest = display.ScreenHeightInches() * 160 * 0.1,  HeightRequest = display.ScreenHeightInches() * 160 * 0.1}; 

			var img_rate = new Image (){ Aspect=Aspect.AspectFit, WidthRequest = display.ScreenHeightInches() * 160 * 0.08, HeightRequest = display.ScreenHeightInches() * 160 * 0.08}; 

			var l_name = new Label ()
			{ 
				
				FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label)),
				TextColor = Color.FromHex("#79362D"),
				FontAttributes = FontAttributes.Bold
			}; 
			var l_steps = new Label ()
			{ 
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label)),
				TextColor = Color.FromHex("#61512F"),
			}; 

			var l_rate = new Label ()
			{ 
				 HorizontalOptions = LayoutOptions.Center,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label)),
				TextColor = Color.FromHex("#61512F")
			}; 

			// Both bound values are strings, which the ImageSource type converter turns into file
			// image sources.
			img.SetBinding (Image.SourceProperty, "iconImage", BindingMode.Default);
			img_rate.SetBinding (Image.SourceProperty, "rateImage", BindingMode.Default);

			l_rate.SetBinding (Label.TextProperty, "rateString", BindingMode.Default);
			l_name.SetBinding (Label.TextProperty, "name", BindingMode.Default);
			l_steps.SetBinding (Label.TextProperty, "stepsString", BindingMode.Default);

			var sl_text = new StackLayout {
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(display.ScreenWidthInches() * 160 * 0.02, 0, 0, 0),
				Children = {
					l_name,
					l_steps
				}
			};

			// EndAndExpand pushes the rate column to the right edge of the row.
			var sl_rate = new StackLayout {
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Padding = new Thickness(display.ScreenWidthInches() * 160 * 0.02, 0, display.ScreenWidthInches() * 160 * 0.02, 0),
				Children = {
					img_rate,
					l_rate

				}
			};


			// Content height is 12% of screen height, the same figure App uses for the ListView
			// RowHeight.
			var sl_main = new StackLayout {
				HeightRequest =display.ScreenHeightInches() * 160 * 0.12,
				Orientation = StackOrientation.Horizontal,
				Children = {
					img, sl_text, sl_rate

				}
			};

			View =  sl_main;

		}
	}
}
