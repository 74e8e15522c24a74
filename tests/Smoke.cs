using Xunit;
public class Smoke {
	[Fact]
	public void Starts () {
		string o = Play.Run ("look");
		Assert.Contains ("All Init Completed", o);
	}
}
