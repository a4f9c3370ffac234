/*
 * Starts the background authorisation thread after storing an email from the first argument and a
 * MAC address from the first running network interface in NSCommon. It then waits for a line on
 * standard input, clears the alive flag and stops the thread.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace NShopAssist
{
    class MainApp
    {
        private static readonly MainApp instance = new MainApp();
        /// <summary>
        /// Volatile, so the false written by Main after input is seen at once by any thread reading
        /// IsAlive.
        /// </summary>
        private volatile bool m_alive = true;

        public static MainApp Instance
        {
            get { return instance; }
        }

        public bool IsAlive()
        {
            return m_alive;
        }

        static void Main(String[] args)
        {
            NSCommon.g_email = args.Length > 0 ? args[0] : "";
            // Takes the first up interface whose address is not all zeros and not empty once
            // Trim('0') removes the zeros at both ends. For example, "000000000000" trims to ""
            // and is skipped, while "00A000" trims to "A" and is kept. Falls back to an empty
            // string when no interface matches.
            NSCommon.g_mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(m => m.Trim('0').Length > 0) ?? "";

            AuthThread.Instance.Start();
            Console.ReadLine();

            // The flag is cleared before Stop, which interrupts the thread and waits for it to
            // end.
            instance.m_alive = false;
            AuthThread.Instance.Stop();
        }
    }
}
