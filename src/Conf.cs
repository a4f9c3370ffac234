/*
 * Holds the API key, secret key and customer id as static settings. IsValid returns true only when
 * all three are non-null and non-empty.
 */
namespace NShopAssist
{
    public static class Conf
    {
        public static string apikey { get; set; }
        public static string secretkey { get; set; }
        public static string customerid { get; set; }

        public static bool IsValid()
        {
            if (apikey == null || apikey.Length == 0)
                return false;

            if (secretkey == null || secretkey.Length == 0)
                return false;

            if (customerid == null || customerid.Length == 0)
                return false;

            return true;
        }
    }
}
