/*
 * Holds process-wide state shared by the app, tests and login stub: a key string, the login URL,
 * the user's email and MAC, and two numbers the tests expect to stay zero after a refused login.
 */
using System;

namespace NShopAssist
{
    public static class NSCommon
    {
        public static String g_D = "nS#k2x7q";
        public static String URL_LOGIN = "http://localhost:18080/login/";

        public static String g_email = "";
        public static String g_mac = "";
        public static int g_donate;
        public static uint g_expiredt;
    }
}
