using Xunit;

namespace ShapeMove.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartStopsAtTheLicenceCheck()
        {
            Assert.Equal(new[] { "There are insuffient licenses to run!" }, Ui.Run(() => new frmMain()));
        }
    }
}
