/*
 * Holds one lesson read from the XML list; the string fields are preformatted for LessonCell
 * bindings.
 */
using Xamarin.Forms;
namespace HowToDraw
{
	public class Lesson
	{

		public int id { get; set; }
		public string name { get; set; }
		public int steps { get; set; }
		public string stepsString { get; set; }

		public int rate { get; set; }

        public string rateString { get; set; }

		public string rateImage { get; set; }
        public string iconImage { get; set; }

		public int order { get; set; }
		public int lockId { get; set; }


	}
}
