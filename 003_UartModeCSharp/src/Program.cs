using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UartMode_CSharp
{
    class Program
    {
        /// <summary>
        /// The values match the mode numbers the operator types when setting a port.
        /// </summary>
        public enum SerialMode : byte
        {
            RS485_2WIRE_MODE = 0,
            RS422_RS485_4WIRE_MODE = 1,
            RS232_MODE = 2,
        }
        static int _fd = 0;
        static int _port = 0;

        [DllImport("mxsp.dll", EntryPoint = "mxsp_open")]
        public static extern int mxsp_open();
        [DllImport("mxsp.dll", EntryPoint = "mxsp_close")]
        public static extern void mxsp_close();
        [DllImport("mxsp.dll", EntryPoint = "mxsp_get_interface")]
        public static extern int mxsp_get_interface(int fd, int port);
        [DllImport("mxsp.dll", EntryPoint = "mxsp_set_interface")]
        public static extern int mxsp_set_interface(int fd, int port,int mode);


        static void Main(string[] args)
        {
            int port = 1;
            int mode = 1;
            string line;
            Console.WriteLine("Serial Interface Test Program");
            Console.WriteLine("\t (0) Exit Program");
            Console.WriteLine("\t (1) Display Serial Interface");
            Console.WriteLine("\t (2) Set Serial Interface");
            String str = Console.ReadLine();
            // Text that is not a number does nothing, as a number out of range does; the end of
            // input leaves 0 and ends the program.
            if (!Int32.TryParse(str, out int Case) && str != null)
                Case = -1;

            // The first choice is taken before the loop, so choosing 0 at the first prompt ends the
            // program without running the body.
            while (Case != 0)
            {
                switch (Case)                                 
                {
                    case 1: // Display UART MODE
                        Open(); // Open driver

                        for (int i = 0;i<4;i++)
                        {
                            mode = GetInterface(i); // Get UART Mode
                            // Only the low byte of the driver result is kept, so -1 becomes 255
                            // and is printed as a bare number, since no member has that value.
                            Console.WriteLine("COM{0} = {1}", i + 1, (SerialMode)(byte)mode);
                        }
                        Close(); // Close driver
                        break;

                    case 2: // Set UART MODE

                        Console.Write("Input the Port Number (1~4) = ");// Request port number
                        line = Console.ReadLine();
                        Int32.TryParse(line, out port);

                        if ((port <= 0) || (port > 4)) // Is input value suitable ??
                        {
                            Console.Write("The port value you input must between 1 ~ 4 \n");
                        }
                        else
                        {
                            Open();

                            Console.Write("Input the Mode value (0:RS485-2WIRE, 1:RS422_RS485_4WIRE, 2:RS232) = ");// Request UART mode
                            line = Console.ReadLine();
                            if (!Int32.TryParse(line, out mode))
                                mode = -1;

                            // The 1-based port the operator typed is turned into the 0-based index
                            // the driver takes; port still holds the 1-based number for the COM
                            // label printed below.
                            SetInterface(mode,port-1); // Set UART mode
                            // The mode is read back rather than echoed, so the printed line shows
                            // what the driver now reports, not what was typed.
                            mode = GetInterface(port-1); // Get UART mode

                            Close();
                            Console.WriteLine("COM{0} = {1}", port, (SerialMode)(byte)mode); // Display Setted UART Mode
                        }
                        break;
                }
                Console.WriteLine("UART Mode Test Program");             
                Console.WriteLine("\t (0) Exit Program");               
                Console.WriteLine("\t (1) Display UART Mode");           
                Console.WriteLine("\t (2) Set  UART Mode");               
                str = Console.ReadLine();                              
                if (!Int32.TryParse(str, out Case) && str != null)
                    Case = -1;
            }

        }

        public static bool Open()
        {
            // The driver's result is stored without any check, and true is returned whatever it
            // is.
            _fd = mxsp_open();
            return true;
        }

        public static void Close()
        {
            mxsp_close();
        }

        public static int GetInterface(int port)
        {
            _port = port;

            int ret = 0;

            // Index 4 passes this check although the menu only offers four ports (0 to 3).
            if (_port < 0 || _port > 4)
            {
                return -1;
            }
            ret = mxsp_get_interface(_fd, _port);


           return ret;
        }

        public static int SetInterface(int mode,int port)
        {
            _port = port;

            int ret = 0;

            if (_port < 0 || _port > 4)
            {
                return -1;
            }
            ret = mxsp_set_interface(_fd, _port, mode);


            return ret;
        }

    }
}
