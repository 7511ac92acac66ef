/*
 * Calls the watchdog's Open, Refresh and Close in-process, in that order.
 */
using Xunit;
using Watchdog_CSharp;

namespace Tests
{
    public class WatchdogTests
    {
        [Fact]
        public void OpenRefreshAndClose()
        {
            Assert.True(Program.Open(10));
            Assert.Equal(0, Program.Refresh());
            Program.Close();
        }
    }
}
