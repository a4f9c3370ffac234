/*
 * Runs a subclass's Run on a new thread. Stop interrupts that thread and blocks until it ends, so
 * Start must come before Stop.
 */
using System.Threading;

namespace ososoi
{
    public abstract class BaseThread
    {
        private Thread m_thread;

        public abstract void Run();

        public void Start()
        {
            m_thread = new Thread(Run);
            m_thread.Start();
        }

        public void Stop()
        {
            m_thread.Interrupt();
            m_thread.Join();
        }
    }
}
