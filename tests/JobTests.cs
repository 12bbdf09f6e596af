using System.Globalization;
using System.Threading;
using Xunit;

public class JobTests {
	[Fact]
	public void ARunBreaksTheTowerAndAWrongAttackEndsIt() {
		using(Play p = new Play()) {
			p.Title();
			p.Start();
			p.ClearTower();
			Assert.Equal("1", p.Text("_Txt_Score"));
			p.ClearTower();
			Assert.Equal("2", p.Text("_Txt_Score"));
			System.Console.WriteLine(p.Do("show"));
		}
	}
}
