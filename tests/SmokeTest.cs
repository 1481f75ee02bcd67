using Xunit;

public class SmokeTest : Play
{
	[Fact]
	public void FirstStartShowsFreshPlayer()
	{
		Assert.Equal("$5000", Text("Money"));
		Assert.StartsWith("GS", Text("PlayerName"));
	}
}
