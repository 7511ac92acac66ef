/*
 * Runs the UartModeCSharp program with scripted standard input and checks how it reports,
 * range-checks and refuses COM port modes.
 */
using Xunit;

namespace Tests
{
    public class UartTests
    {
        [Fact]
        public void SetModeIsReadBackAndDisplayed()
        {
            string output = ProgramRun.Output("UartModeCSharp", "2\n3\n0\n1\n0\n");

            // Split returns one more piece than there are matches, so two occurrences give 3
            // pieces and a count of 2.
            Assert.Equal(2, output.Split("COM3 = RS485_2WIRE_MODE").Length - 1);
            Assert.Contains("COM1 = RS232_MODE", output);
        }

        [Fact]
        public void PortOutsideOneToFourAsksForNoMode()
        {
            string output = ProgramRun.Output("UartModeCSharp", "2\n5\n0\n");

            Assert.Contains("The port value you input must between 1 ~ 4", output);
            Assert.DoesNotContain("Input the Mode value", output);
        }

        [Fact]
        public void ModeOutsideZeroToTwoIsRefused()
        {
            string output = ProgramRun.Output("UartModeCSharp", "2\n1\n7\n0\n");

            // The refused mode 7 leaves COM1 at RS232_MODE.
            Assert.Contains("COM1 = RS232_MODE", output);
        }
    }
}
