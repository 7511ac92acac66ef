/*
 * Runs a console menu that reads and writes four digital input/output ports through functions
 * imported from the native mxdgio.dll. Main loops on menu numbers and hands off to three routines.
 * Each routine opens its own handle with mxdgio_open, does its work and closes it with
 * mxdgio_close before returning, so no handle is shared between calls. A single output is changed
 * by taking a snapshot of all output states and then writing every port again: the chosen one gets
 * its new level and the rest get their snapshot level. The test routine repeats this with a
 * randomly toggled port, then checks each output against the snapshot and against the input of the
 * same port.
 */
using System;
using System.Runtime.InteropServices;

namespace DIO_CSharp
{
    class Program
    {
        /// <summary>
        /// Port count. It sets the array sizes and loop bounds, so ports run from 0 to 3. It is
        /// also the out-of-range port that SetDOUTValue uses when the entered port cannot be
        /// parsed.
        /// </summary>
        private static uint MAX_DIO_NUMBER = 4;

        /// <summary>
        /// Each import binds the function of the same name in mxdgio.dll. The handle returned by
        /// mxdgio_open is passed as fd to the others. SetLastError lets Marshal.GetLastWin32Error
        /// read the native error code after a call.
        /// </summary>
        [DllImport("mxdgio.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr mxdgio_open();

        [DllImport("mxdgio.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int mxdgio_get_input_signal(IntPtr fd, int port);

        [DllImport("mxdgio.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int mxdgio_get_output_signal(IntPtr fd, int port);

        [DllImport("mxdgio.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int mxdgio_set_output_signal_high(IntPtr fd, uint port);

        [DllImport("mxdgio.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int mxdgio_set_output_signal_low(IntPtr fd, uint port);

        [DllImport("mxdgio.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern void mxdgio_close(IntPtr fd);

        public static void Main(string[] args)
        {
            Console.WriteLine("DIO Test Program");
            Console.WriteLine("(0) Exit Program");
            Console.WriteLine("(1) Set DOUT value");
            Console.WriteLine("(2) Display both DIN and DOUT");
            Console.WriteLine("(3) Test Program");

            String input;
            int command;

            do
            {
                input = Console.ReadLine();
                // At end of input ReadLine returns null, TryParse fails and leaves command at 0,
                // and the null check keeps it at 0. Any other unparsable line becomes -1.
                if (!int.TryParse(input, out command) && input != null)
                    command = -1;

                // Numbers other than 0 to 3, and text that is not a number, do nothing and the loop
                // waits for the next line. 0, or the end of input, ends the program.
                switch (command)
                {
                    case 0:
                        break;
                    case 1:
                        SetDOUTValue();
                        break;
                    case 2:
                        DisplayDIO();
                        break;
                    case 3:
                        TestDIOFunction();
                        break;
                }
            } while (command != 0);
        }

        private static void SetDOUTValue()
        {
            IntPtr fd;
            uint port;
            int value;
            int result = -1;
            int[] orig_DOUT = new int[MAX_DIO_NUMBER];

            fd = mxdgio_open();

            Console.WriteLine("Input the Port Number (0 ~ {0}) = ", MAX_DIO_NUMBER - 1);
            String input = Console.ReadLine();
            // A non-numeric or negative entry becomes 4, which matches no port in the loop below,
            // so only the other ports get written back.
            if (!uint.TryParse(input, out port))
                port = MAX_DIO_NUMBER;

            Console.WriteLine("Input the value (0 or 1) = ");
            input = Console.ReadLine();
            // If parsing fails, value stays 0. Any value other than 1, such as 0, 2 or text,
            // drives the port low.
            int.TryParse(input, out value);

            // All outputs are read before any write, so the ports that were not chosen can be
            // written back with their earlier state.
            for (int i = 0; i < MAX_DIO_NUMBER; i++)
            {
                orig_DOUT[i] = mxdgio_get_output_signal(fd, i);
            }

            for (uint i = 0; i < MAX_DIO_NUMBER; i++)
            {
                if (i == port)
                {
                    if (value == 1)
                    {
                        result = mxdgio_set_output_signal_high(fd, port);
                    }
                    else
                    {
                        result = mxdgio_set_output_signal_low(fd, port);
                    }
                }
                else
                {
                    // A port whose state reads as neither 0 nor 1 is left unwritten.
                    if (orig_DOUT[i] == 0)
                        mxdgio_set_output_signal_low(fd, i);
                    else if (orig_DOUT[i] == 1)
                        mxdgio_set_output_signal_high(fd, i);
                }
            }

            // Only the target port's return value is checked, and only -1 counts as failure. If
            // the entered port is 4 or higher, no call updates result, and failure is printed.
            if (result == -1)
            {
                Console.WriteLine("Set digital output fail!");
            }
            else
            {
                Console.WriteLine("Set digital output success!");
            }

            mxdgio_close(fd);
        }

        private static void DisplayDIO()
        {
            IntPtr fd;
            int port, out_state;
            int in_state;

            fd = mxdgio_open();

            for (port = 0; port < MAX_DIO_NUMBER; port++)
            {
                in_state = mxdgio_get_input_signal(fd, port);

                out_state = mxdgio_get_output_signal(fd, port);

                // Prints one line per port, for example "Din2 = 1, Dout2 = 0" for port 2.
                Console.WriteLine("Din{0} = {1}, Dout{0} = {2}", port, in_state, out_state);
            }

            mxdgio_close(fd);
        }

        private static void TestDIOFunction()
        {
            IntPtr fd;
            uint port;
            int test_count;
            int result = 0;
            int DOUTSuccess = 0, DOUTFail = 0, DIOSuccess = 0, DIOFail = 0;
            int[] orig_DOUT = new int[MAX_DIO_NUMBER];

            fd = mxdgio_open();

            Console.WriteLine("Input the number of the test = ");
            String input = Console.ReadLine();
            // An unparsable, zero or negative count skips the test loop, so all four totals print
            // 0.
            int.TryParse(input, out test_count);

            for (int number = 0; number < test_count; number++)
            {
                for (int i = 0; i < MAX_DIO_NUMBER; i++)
                {
                    // A fresh snapshot on every pass means each test toggles relative to the state
                    // the previous pass left behind.
                    orig_DOUT[i] = mxdgio_get_output_signal(fd, i);
                }

                Random r = new Random();
                // The cast and modulo give a port from 0 to 3; for example, Next() returning 13
                // gives 13 % 4 = 1.
                port = (uint)r.Next() % MAX_DIO_NUMBER;

                for (int i = 0; i < MAX_DIO_NUMBER; i++)
                {
                    if (i == port)
                    {
                        // Toggles the chosen port: a snapshot value of 0 goes high and any other
                        // reading goes low.
                        if (orig_DOUT[port] == 0)
                        {
                            result = mxdgio_set_output_signal_high(fd, port);
                        }
                        else
                        {
                            result = mxdgio_set_output_signal_low(fd, port);
                        }
                    }
                    else
                    {
                        if (orig_DOUT[i] == 0)
                            mxdgio_set_output_signal_low(fd, (uint)i);
                        else if (orig_DOUT[i] == 1)
                            mxdgio_set_output_signal_high(fd, (uint)i);
                    }
                }

                for (int i = 0; i < MAX_DIO_NUMBER; i++)
                {
                    if (i == port)
                    {
                        // The toggled port passes only when its new reading differs from its
                        // snapshot. All other ports must still match theirs.
                        if (orig_DOUT[port] == mxdgio_get_output_signal(fd, i))
                        {
                            DOUTFail++;
                            Console.WriteLine("DOUT {0} error", i);
                        }
                        else DOUTSuccess++;
                    }
                    else
                    {
                        if (orig_DOUT[i] != mxdgio_get_output_signal(fd, i))
                        {
                            DOUTFail++;
                            Console.WriteLine("DOUT {0} error", i);
                        }
                        else DOUTSuccess++;
                    }

                    // Both signals are read again here. The check passes when a port's output
                    // reading equals the input reading of the same port number.
                    if (mxdgio_get_output_signal(fd, i) != mxdgio_get_input_signal(fd, i))
                    {
                        DIOFail++;
                        Console.WriteLine("DIO {0} error\n", i);
                    }
                    else DIOSuccess++;
                }
            }

            // Each test adds four DOUT results and four DIO results, so with 10 tests the success
            // and fail counts of each pair add up to 40.
            Console.WriteLine("DOUT Success:{0}", DOUTSuccess);
            Console.WriteLine("DOUT Fail:{0}", DOUTFail);
            Console.WriteLine("DIO Success:{0}", DIOSuccess);
            Console.WriteLine("DIO Fail:{0}", DIOFail);

            DOUTSuccess = 0;
            DIOSuccess = 0;
            DOUTFail = 0;
            DIOFail = 0;

            mxdgio_close(fd);
        }
    }
}
