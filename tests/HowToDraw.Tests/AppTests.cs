using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HowToDraw.Tests
{
	public class AppTests
	{
		[Fact]
		public void RateWordsNameOneToFiveAndNothingElse()
		{
			var tools = new XmlTools();
			Assert.Equal(new[] { "", "simple", "easy", "normal", "hard", "expert", "" },
				new[] { 0, 1, 2, 3, 4, 5, 6 }.Select(tools.convertRateToString));
		}
	}
}
