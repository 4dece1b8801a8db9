/*
 * Empty View subclass; pages add it hidden, showing it after three seconds.
 */
using Xamarin.Forms;

namespace HowToDraw
{
	public class MyBanner : View
	{
		public MyBanner ()
		{
	
		}

	}
}
