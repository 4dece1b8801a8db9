/*
 * Drives the app without a console loop: each test builds a fresh App on a Screen, taps names that
 * Screen.Render printed and compares the rendered text with expected pages. Render must run before
 * a Tap, since only Render fills the table of tap names. Timed work is taken from the
 * PlatformServices queue by hand instead of through Screen.Run. The tests share static services,
 * the console, the properties file and an asset file, so they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using HowToDraw.Terminal;
using Phone;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HowToDraw.Tests
{
	public class AppTests
	{
		const string List = "== Draw ==\n1. icon3  House  2 steps  rate1  simple\n2. icon1  Cat  3 steps  rate2  easy\n3. icon2  Dragon  4 steps  rate5  expert\n";

		const string Alert = "[Please rate this app] If you like this entertaining app please rate it. Continue? Yes / No\n";

		public AppTests()
		{
			// xUnit builds a new instance per test, so each test starts with no saved answer.
			File.Delete(PropertiesStore.Path);
		}

		static string Asset(string path) => Path.Combine(AppContext.BaseDirectory, "Assets", path);

		static Screen Start()
		{
			Program.Setup();
			var screen = new Screen(new App());
			// Fills the tap table; a Tap before any Render finds nothing.
			screen.Render();
			return screen;
		}

		/// <summary>
		/// The canvas page showing the given step of the Cat lesson, or of the lesson given.
		/// </summary>
		static string Canvas(int step, string banner = "", int lesson = 1)
		{
			// The step picture comes from a stream, so Screen prints its length, which must equal
			// the asset file's size; a banner, when given, is the last line.
			return $"== Draw ==\npicture of {new FileInfo(Asset($"lessons/{lesson}/{step}.png")).Length} bytes\ntl_back.png (tap)\ntl_next.png (tap)\n{banner}";
		}

		[Fact]
		public void RateWordsNameOneToFiveAndNothingElse()
		{
			var tools = new XmlTools();
			Assert.Equal(new[] { "", "simple", "easy", "normal", "hard", "expert", "" },
				new[] { 0, 1, 2, 3, 4, 5, 6 }.Select(tools.convertRateToString));
		}

		[Fact]
		public void ListShowsLessonsInTheirOrder()
		{
			Assert.Equal(List, Start().Render());
		}

		[Fact]
		public void OpeningALessonShowsStepZero()
		{
			var screen = Start();
			Assert.Null(screen.Tap("2"));
			Assert.Equal(Canvas(0), screen.Render());
		}

		[Fact]
		public void NextWrapsAfterTheLastStepAndBackAtZeroLeaves()
		{
			var screen = Start();
			screen.Tap("2");
			Assert.Equal(Canvas(0), screen.Render());
			// From step 0, next goes through 1, 2 and 3, then wraps to 0.
			foreach (var step in new[] { 1, 2, 3, 0, 1 })
			{
				Assert.Null(screen.Tap("tl_next.png"));
				Assert.Equal(Canvas(step), screen.Render());
			}
			// Back from step 1 gives step 0, and back at step 0 returns to the list.
			foreach (var page in new[] { Canvas(0), List })
			{
				Assert.Null(screen.Tap("tl_back.png"));
				Assert.Equal(page, screen.Render());
			}
		}

		[Fact]
		public void BannerShowsAfterThreeSecondsOnBothPages()
		{
			var screen = Start();
			screen.Tap("2");
			var work = ((PlatformServices)Device.PlatformServices).Work;
			// No work reaches the queue within the first 2.5 seconds after opening.
			Assert.False(work.TryTake(out var action, 2500));
			Assert.Equal(Canvas(0), screen.Render());
			// Runs queued actions until the banner line appears, allowing 2 seconds per wait.
			while (screen.Render() != Canvas(0, "MyBanner\n"))
			{
				Assert.True(work.TryTake(out action, 2000));
				action();
			}
			screen.Tap("tl_back.png");
			Assert.Equal(List + "MyBanner\n", screen.Render());
		}

		[Fact]
		public void NoKeepsTheLessonLocked()
		{
			var screen = Start();
			for (int i = 0; i < 2; i++)
			{
				// Row 3 raises a rating alert instead of opening; No leaves it locked, so the
				// alert returns on the second pass.
				Assert.Null(screen.Tap("3"));
				Assert.Equal(List + Alert, screen.Render());
				Assert.Null(screen.Tap("No"));
				Assert.Equal(List, screen.Render());
			}
		}

		[Fact]
		public void YesUnlocksSavesAndOpensTheStorePage()
		{
			var output = new StringWriter();
			Console.SetOut(output);
			var screen = Start();
			screen.Tap("3");
			Assert.Null(screen.Tap("Yes"));
			Assert.Equal("Opening market://details?id=howtodraw\n", output.ToString());
			Assert.True(File.Exists(PropertiesStore.Path));
			Assert.Equal(List, screen.Render());
			screen.Tap("3");
			Assert.Equal(Canvas(0, lesson: 2), screen.Render());
		}

		[Fact]
		public void ANewStartAfterYesOpensTheLessonAtOnce()
		{
			var screen = Start();
			screen.Tap("3");
			screen.Tap("Yes");
			// A new App reads the saved file, so row 3 opens without the alert.
			screen = Start();
			screen.Tap("3");
			Assert.Equal(Canvas(0, lesson: 2), screen.Render());
		}

		[Fact]
		public async Task IconConverterGivesTheLessonsIconBytes()
		{
			Program.Setup();
			var source = (StreamImageSource)new LessonIconConverter().Convert(3, null, null, null);
			var bytes = new MemoryStream();
			(await source.Stream(CancellationToken.None)).CopyTo(bytes);
			Assert.Equal(File.ReadAllBytes(Asset("icon3.png")), bytes.ToArray());
		}

		[Fact]
		public void ALessonLackingAnElementFailsTheLoad()
		{
			Program.Setup();
			var path = Asset("listdata.xml");
			var data = File.ReadAllText(path);
			// Removes the rate element the list shows for the Dragon lesson from the shared asset
			// file; finally restores the text for later tests.
			File.WriteAllText(path, data.Replace("<rate>5</rate>", ""));
			try
			{
				Assert.Throws<NullReferenceException>(() => new XmlTools().loadLessonsFromXML());
			}
			finally
			{
				File.WriteAllText(path, data);
			}
		}
	}
}
