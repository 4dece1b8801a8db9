/*
 * Declares the platform services the shared code uses and builds the start screen: lessons read
 * from XML, sorted by order, in a list inside a navigation page. Selecting a lesson opens a
 * CanvasPage for it, unless its lockId is 1 while rateLocked holds; then the user is asked to rate
 * the app. Agreeing clears the flag in the saved application properties and calls the platform
 * rate function. The flag is read once at start-up into a local that the selection handler also
 * updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;

namespace HowToDraw
{
    /// <summary>
    /// Implemented per platform and resolved through DependencyService; returns the XML list as
    /// text and images as raw bytes.
    /// </summary>
    public interface FileLoader
    {
        string LoadFileAsText(string path);
        byte[] LoadIconImage(int id);
        byte[] LoadLessonStepImage(int lessonID, int step);
    }

    public interface NativeFunctions
    {
        void rateApp();
    }

    public class App : Application
    {

        ListView listView;

        public App()
        {

            var device = Resolver.Resolve<IDevice>();
            var display = device.Display;

            // Defaults to locked when nothing was saved, so on first run lessons with lockId 1 ask
            // for a rating.
            bool rateLocked = true;

            if (Application.Current.Properties.ContainsKey("rateLocked"))
            {
               rateLocked = (bool)Application.Current.Properties["rateLocked"];                   
            }

            var xmlTools = new XmlTools();

            List<Lesson> lessons = xmlTools.loadLessonsFromXML();
            // OrderBy is stable, so lessons with equal order keep their XML order.
            lessons = lessons.OrderBy(o => o.order).ToList();

            // Row height is 12% of the screen height at 160 units per inch, e.g. a 4 inch tall
            // screen gives 4*160*0.12 = 76.8, rounded to 77.
            listView = new ListView
            {

                RowHeight = Convert.ToInt32(display.ScreenHeightInches() * 160 * 0.12),
                ItemsSource = lessons,
                ItemTemplate = new DataTemplate(typeof(LessonCell))
            };

            var myBanner = new MyBanner();

            myBanner.IsVisible = false;

            // Returning false stops the timer after one run, so the banner is shown once after
            // three seconds.
            Device.StartTimer(TimeSpan.FromSeconds(3), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    myBanner.IsVisible = true;
                });
                return false;
            });

            var listPage = new ContentPage()
            {

                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new StackLayout
                        {
                            // Horizontal padding is 4% of screen width and vertical padding 1% of
                            // screen height, in 160-per-inch units.
                            Padding = new Thickness(display.ScreenWidthInches() * 160 * 0.04, display.ScreenHeightInches() * 160 * 0.01, display.ScreenWidthInches() * 160 * 0.04, display.ScreenHeightInches() * 160 * 0.01),
                            Children =
                            {
                                listView
                            }

                        }, myBanner
                    }


                },
                Title = "Draw"
            };

            var navigationPage = new NavigationPage(listPage);

            listView.ItemSelected += async (sender, e) =>
            {

                // Setting SelectedItem to null below raises this event again with no item; this
                // check ignores that second call.
                if (((ListView)sender).SelectedItem != null)
                {
                    var lesson = (Lesson)e.SelectedItem;

                    // A locked lesson is not opened even after the user agrees; with rateLocked
                    // now false, a later tap opens it.
                    if ((lesson.lockId == 1) && rateLocked)
                    {

                        var result = await listPage.DisplayAlert("Please rate this app", "If you like this entertaining app please rate it. Continue?", "Yes", "No");

                        if (result == true)
                        {

                            // Both the stored property and the local copy change, so the unlock
                            // applies now and, once saved, after a restart.
                            Application.Current.Properties["rateLocked"] = false;
                            rateLocked = false;


                            await Application.Current.SavePropertiesAsync();
                            DependencyService.Get<NativeFunctions>().rateApp();
                        }
                    }
                    else
                       await navigationPage.Navigation.PushAsync(new CanvasPage(lesson.id, lesson.steps));


                    ((ListView)sender).SelectedItem = null;
                }

            };

            listPage.BackgroundImage = "bg_list.png";
            MainPage = navigationPage;

		}


		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}

    }
}
