/*
 * Runs the DIOCSharp program with scripted standard input and checks the digital input and output
 * states and the pass counts that it prints.
 */
using Xunit;

namespace Tests
{
    public class DioTests
    {
        [Fact]
        public void SetPortIsShownAmongTheOthers()
        {
            string output = ProgramRun.Output("DIOCSharp", "1\n2\n1\n2\n0\n");

            Assert.Contains("Set digital output success!", output);
            Assert.Contains("Din0 = 0, Dout0 = 0", output);
            Assert.Contains("Din1 = 0, Dout1 = 0", output);
            // Port 2 is the only port that reads 1 on both input and output, while ports 0, 1 and
            // 3 stay at 0.
            Assert.Contains("Din2 = 1, Dout2 = 1", output);
            Assert.Contains("Din3 = 0, Dout3 = 0", output);
        }

        [Fact]
        public void TestProgramCountsEveryPortOfEveryPass()
        {
            string output = ProgramRun.Output("DIOCSharp", "3\n5\n0\n");

            // 20 matches 5 passes over the four ports Din0 to Din3.
            Assert.Contains("DOUT Success:20", output);
            Assert.Contains("DOUT Fail:0", output);
            Assert.Contains("DIO Success:20", output);
            Assert.Contains("DIO Fail:0", output);
        }
    }
}
