/*
 * Keeps re-checking the login for the email and MAC address held in NSCommon while the main app is
 * alive. Run polls once a second and calls Login once more than 60 seconds have passed since the
 * last attempt. Login builds a JSON body with email and mac, passes it through Des.enc with
 * NSCommon.g_D, and posts it to NSCommon.URL_LOGIN. It decodes the reply with Des.dec and the same
 * key, and on success stores donate and remaindt in NSCommon globals. Instance lazily creates one
 * shared object.
 */
using ososoi;
using System;
using System.Threading;
using System.Net.Json;
using Newtonsoft.Json.Linq;

namespace NShopAssist
{
    class AuthThread : BaseThread
    {
        private Logger logger = Logger.Instance;

        public static string LOG_FILE = "auth.log";

        private String m_email = "";
        private String m_mac = "";

        /// <summary>
        /// Marked volatile so that threads reading it in Instance outside the lock see a fully
        /// constructed object once it is assigned.
        /// </summary>
        private static volatile AuthThread instance;
        private static object syncRoot = new Object();

        public AuthThread()
        {

        }

        public void SetEmail(String email)
        {
            this.m_email = email;
        }

        public void SetMac(String mac)
        {
            this.m_mac = mac;
        }

        public static AuthThread Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second null check inside the lock stops two threads that both passed
                        // the first check from creating two instances.
                        if (instance == null)
                        {
                            instance = new AuthThread();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns true only when the decoded reply has success equal to "1". A failed post, an
        /// empty reply or any other success value gives false.
        /// </summary>
        public bool Login(String email, String mac)
        {
            bool bRet = false;

            var jsonParams = new JsonObjectCollection();
            jsonParams.Add(new JsonStringValue("email", email));
            jsonParams.Add(new JsonStringValue("mac", mac));
            String jsonString = jsonParams.ToString();

            String enc = Des.enc(NSCommon.g_D, jsonString);

            String res = "";

            logger.d(LOG_FILE, String.Format("chkauth entry:{0}\n", enc));

            var httpReq = new HttpMgr();

            if (httpReq.post(NSCommon.URL_LOGIN, enc, ref res) == true)
            {
                // An empty body after a successful post gives false without logging anything.
                if (res.Length > 0)
                {
                    JObject jRes = JObject.Parse(Des.dec(NSCommon.g_D, res));
                    Console.WriteLine(jRes.ToString());
                    
                    try
                    {
                        if (jRes["success"].ToString().Equals("1"))
                        {
                            NSCommon.g_donate = int.Parse(jRes["donate"].ToString());
                            NSCommon.g_expiredt = (uint)jRes["remaindt"];

                            bRet = true;
                        }
                        else
                        {
                            logger.e(LOG_FILE, String.Format("login failed msg:{0}\n", jRes["message"]));
                        }
                    }
                    catch (Newtonsoft.Json.JsonReaderException ex)
                    {
                        logger.e(LOG_FILE, String.Format("login failed msg:{0}\n", ex.ToString()));
                    }
                }
            }
            else
            {
                logger.e(LOG_FILE, String.Format("connect failed msg:{0}\n", res));
            }

            return bRet;
        }

        public override void Run()
        {
            MainApp mainApp = MainApp.Instance;

            int curTm = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
            // lastTm starts at 0, so the first pass always exceeds the 60-second gap and logs in
            // at once.
            int lastTm = 0;

            try
            {
                while (mainApp.IsAlive())
                {
                    curTm = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);

                    if (curTm - lastTm > 60)
                    {
                        lastTm = curTm;

                        // If email or MAC is still empty, lastTm has already been updated, so the
                        // next check waits another 60 seconds.
                        if (NSCommon.g_email.Length > 0 && NSCommon.g_mac.Length > 0)
                        {
                            m_email = NSCommon.g_email;
                            m_mac = NSCommon.g_mac;

                            bool res = Login(m_email, m_mac);
                            logger.i(LOG_FILE, String.Format("AuthThread running..{0},{1},{2},{3}\n", m_email, res, NSCommon.g_donate, NSCommon.g_expiredt));
                        }
                    }

                    // An interrupt during this sleep throws ThreadInterruptedException, which ends
                    // the loop through the catch below.
                    Thread.Sleep(1000);
                }
            }
            catch (ThreadInterruptedException)
            {
                logger.i(LOG_FILE, "AuthThread End\n");
            }
        }
    }
}
