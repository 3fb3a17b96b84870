using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void AnglesWrapAndTurnTheShortWay()
	{
		Assert.Equal(270, MathHelper.trueMod(-90, 360), 3);
		Assert.Equal(20, MathHelper.getAngleDifference(350, 10), 3);
		Assert.Equal(-20, MathHelper.getAngleDifference(10, 350), 3);
	}

	[Fact]
	public void TimeTextFoldsHoursIntoMinutes()
	{
		Assert.Equal("01:15:34", PlayerTimer.formatTime(75340));
		Assert.Equal("00:05:00", PlayerTimer.formatTime(5000));
		Assert.Equal("62:03:00", PlayerTimer.formatTime(3723000));
	}
}
