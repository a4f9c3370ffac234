/*
 * Tests the login call and the background thread against the stub server on a free loopback port,
 * checking only the text each step adds to the thread's log file, and tests Conf.IsValid. The
 * tests share the static NSCommon fields and the AuthThread singleton.
 */
using NShopAssist;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Binding port 0 makes the OS pick a free port. The port is written into the shared login URL
    /// and released before returning, so the stub or a refused connection can use it.
    /// </summary>
    private static String freeUrl()
    {
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        NSCommon.URL_LOGIN = String.Format("http://localhost:{0}/login/", ((IPEndPoint)port.LocalEndpoint).Port);
        port.Stop();
        return NSCommon.URL_LOGIN;
    }

    private static String logAfter(Action act)
    {
        // Records the log length before act so that only text appended by act is returned. A
        // missing file counts as empty.
        int pos = File.Exists(AuthThread.LOG_FILE) ? File.ReadAllText(AuthThread.LOG_FILE).Length : 0;
        act();
        return File.ReadAllText(AuthThread.LOG_FILE).Substring(pos);
    }

    private static String runThread()
    {
        return logAfter(() => { AuthThread.Instance.Start(); Thread.Sleep(3000); AuthThread.Instance.Stop(); });
    }

    [Fact]
    public void LoginCheck()
    {
        String url = freeUrl();
        // With nothing listening, the login must fail with a connect error. With the stub running,
        // it must fail with the stub's refusal carrying the email and MAC.
        Assert.Contains("connect failed", logAfter(() => Assert.False(AuthThread.Instance.Login("a@b.c", "0A0B"))));
        using (Stubs.LoginServer.Start(url))
            Assert.Contains("login failed msg:no licence for a@b.c on 0A0B", logAfter(() => Assert.False(AuthThread.Instance.Login("a@b.c", "0A0B"))));
        Assert.Equal(0, NSCommon.g_donate);
        Assert.Equal(0u, NSCommon.g_expiredt);
    }

    [Fact]
    public void BackgroundCheck()
    {
        using (Stubs.LoginServer.Start(freeUrl()))
        {
            NSCommon.g_mac = "0A0B";
            NSCommon.g_email = "bg@b.c";
            // Runs the thread for three seconds. With an email set, the log must show its running
            // line and its end.
            String run = runThread();
            Assert.Contains("AuthThread running..bg@b.c,False,", run);
            Assert.Contains("AuthThread End", run);
            NSCommon.g_email = "";
            // With the email empty, the thread must not reach the chkauth step.
            Assert.DoesNotContain("chkauth", runThread());
        }
    }

    [Fact]
    public void ConfIsValid()
    {
        // IsValid is expected to be false while customerid is not set, true once all three values
        // are set, and false again after secretkey is emptied.
        Conf.apikey = "k";
        Conf.secretkey = "s";
        Assert.False(Conf.IsValid());
        Conf.customerid = "c";
        Assert.True(Conf.IsValid());
        Conf.secretkey = "";
        Assert.False(Conf.IsValid());
    }
}
