using System;
using System.Runtime.InteropServices;

namespace Watchdog_CSharp
{
    class Program
    {

        /// <summary>
        /// Handle returned by mxwdg_open; every later call passes it back to the driver, so Open
        /// must run before Refresh or Close.
        /// </summary>
        static IntPtr _fd;
        [DllImport("mxwdg.dll", EntryPoint="mxwdg_open")]
        public static extern IntPtr mxwdg_open(long time);
        [DllImport("mxwdg.dll", EntryPoint="mxwdg_close")]
        public static extern void mxwdg_close(IntPtr fd);
        [DllImport("mxwdg.dll", EntryPoint = "mxwdg_refresh")]
        public static extern int mxwdg_refresh(IntPtr fd);

        static void Main(string[] args)
        {
            // Timeout handed to the driver; the prompt below assumes ten seconds.
            long time = 10;

           if (!Open(time))
            {
                Console.WriteLine("Unable to open device.\n");
                return ;
            }
           while (true)
           {
               Console.WriteLine(
               "Press \"ENTER\" in 10 seconds\n, 'q' to exit");
               var keyInfo = Console.ReadKey();
               if (keyInfo.KeyChar == 'q')
               {
                   break;
               }
               // Any key except 'q' restarts the timer; a refresh that fails is reported.
               if (Refresh() != 0)
               {
                   Console.WriteLine("Unable to refresh device.\n");
               }
           }
           // Reached only after 'q', so the device is closed only on that exit path.
           Close();
        }
        /// <summary>
        /// 开启watchdog设备 计时器
        /// C#驱动库对外提供方法，对内调用mxwdg_open
        /// </summary>
        public static bool Open(long time)
        {
            _fd = mxwdg_open(time);
            // Always reports success, whatever handle the driver returned.
            return true;
        }
        /// <summary>
        /// 关闭watchdog设备
        /// C#驱动库对外提供方法，对内调用mxwdg_close
        /// </summary>
        public static void Close()
        {
            mxwdg_close(_fd);
        }
        /// <summary>
        /// 喂狗（刷新watchdog设备计时器）
        /// C#驱动库对外提供方法，对内调用mxwdg_refresh
        ///return :Refresh info is returned.
        /// 0: Succeed.
        /// -1: Parameter error.
        /// -2: The device has not be opened.
        /// </summary>
        public static int Refresh()
        {
            int rc = 0;
            rc=mxwdg_refresh(_fd);
            return rc;
        }


    }
}
