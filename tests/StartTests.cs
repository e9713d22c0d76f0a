/*
 * A single xUnit test passes the main form's construction to Ui.BehindLicenceCheck as a delegate.
 */
using Xunit;

namespace ShapeMove.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartStopsAtTheLicenceCheck()
        {
            Ui.BehindLicenceCheck(() => new frmMain());
        }
    }
}
