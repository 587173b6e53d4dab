using Xunit;

public class Jobs
{
	[Fact]
	public void Placeholder()
	{
		Host.Start(0);
	}
}
