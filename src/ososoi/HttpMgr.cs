/*
 * Sends a blocking HTTP POST and reports success, handing back the response body or an error
 * message through res.
 */
using System;
using System.Net.Http;
using System.Threading;

namespace ososoi
{
    public class HttpMgr
    {
        /// <summary>
        /// Returns true only for a 2xx status, though a non-success status still puts the body in
        /// res. Any exception other than a thread interrupt gives false with the exception message
        /// in res. An interrupt is not caught and reaches the caller.
        /// </summary>
        public bool post(String url, String body, ref String res)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage resp = client.PostAsync(url, new StringContent(body)).GetAwaiter().GetResult())
                {
                    res = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return resp.IsSuccessStatusCode;
                }
            }
            catch (Exception ex) when (!(ex is ThreadInterruptedException))
            {
                res = ex.Message;
                return false;
            }
        }
    }
}
