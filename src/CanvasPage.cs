/*
 * Shows one lesson's step images with a back/next toolbar and a banner that appears after three
 * seconds. One local step counter is shared by both tap handlers, and each change reloads the
 * image through setLessonImage. Next wraps from the last step to 0, and back on step 0 leaves the
 * page.
 */
using System;

using Xamarin.Forms;
using System.IO;

using XLabs.Ioc;
using XLabs.Platform.Device;

namespace HowToDraw
{
	public class CanvasPage : ContentPage
	{

		/// <summary>
		/// stepCount is the lesson's steps value; steps run from 0 to that count inclusive.
		/// </summary>
		public CanvasPage(int lessonID, int stepCount){

			var device = Resolver.Resolve<IDevice>();
			var display = device.Display;


			var container = new StackLayout {


			
			};

			// Sizes use 160 units per inch, so a 4 inch tall screen gives a toolbar height of
			// 4*160*0.1 = 64.
			var toolbar = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HeightRequest = display.ScreenHeightInches() * 160 * 0.1,
				WidthRequest = display.ScreenWidthInches() * 160,
			};

			int step = 0;

			Image image = new Image () { Aspect = Aspect.AspectFit, VerticalOptions=LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand}; 

			var img_next = new Image () { BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.EndAndExpand, Source = "tl_next.png", HeightRequest = display.ScreenHeightInches() * 160 * 0.1, WidthRequest=display.ScreenHeightInches() * 160 * 0.2 }; 
			var tap_img_next = new TapGestureRecognizer();
			tap_img_next.Tapped += (s, e) =>
			{
				// With stepCount 3, taps show steps 1, 2 and 3, then wrap to 0.
				if(step<stepCount){
					step++;
					this.setLessonImage(lessonID,step,image);
				}else{
					step = 0;
					this.setLessonImage(lessonID,step,image);
				}

			};
			img_next.GestureRecognizers.Add(tap_img_next);

			var img_back = new Image () { BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.Start, Source = "tl_back.png", HeightRequest = display.ScreenHeightInches() * 160 * 0.1, WidthRequest=display.ScreenHeightInches() * 160 * 0.2 }; 
			var tap_img_back = new TapGestureRecognizer();
			tap_img_back.Tapped += async (s, e) =>
			{
				// At step 0 the page is popped off the navigation stack instead of stepping below
				// 0.
				if(step>0){
				step--;
					this.setLessonImage(lessonID,step,image);
				}else{
					await Navigation.PopAsync();
				}

			};
			img_back.GestureRecognizers.Add(tap_img_back);

	    	toolbar.Children.Add (img_back);
			toolbar.Children.Add (img_next);

			var myBanner = new MyBanner();

			myBanner.IsVisible = false;

			// Returning false makes the timer run once; the visibility change runs on the main
			// thread because it touches UI.
			Device.StartTimer(TimeSpan.FromSeconds(3), () =>
			{
				Device.BeginInvokeOnMainThread(() =>
					{
						myBanner.IsVisible = true;
					});
				return false;
			});

			container.Children.Add (image);
			container.Children.Add (toolbar);
			container.Children.Add(myBanner);


			Content = container;


			Title = "Draw";
			this.BackgroundImage = "bg_canvas.png";

			this.setLessonImage(lessonID,0, image);

		}

		public void setLessonImage(int lessonID, int step, Image image){
			// FromStream keeps the factory, so LoadLessonStepImage runs when the image loads, not
			// here.
			image.Source = ImageSource.FromStream(() => new MemoryStream(DependencyService.Get<FileLoader> ().LoadLessonStepImage(lessonID, step)));
		}




	}
}
