using System;
using System.IO;

namespace DotNetInvokerNS
{
    /// <summary>
    /// Makes the real objects: mode 0 in the calling domain, mode 1 in one separate AppDomain that
    /// is made on first use, with the library's folder as its base, and unloaded by UnLoad.
    /// </summary>
    internal class CAppDomainContext
    {
        private static readonly CAppDomainContext s_instance = new CAppDomainContext();
        private AppDomain m_domain;

        public static CAppDomainContext GetInstance()
        {
            return s_instance;
        }

        public T CreateInstanceAndUnwrap<T>(int nMode) where T : new()
        {
            // Inside the separate domain, mode 1 is the calling domain.
            if (0 == nMode || !AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                return new T();
            }
            lock (this)
            {
                if (null == m_domain)
                {
                    AppDomainSetup setup = new AppDomainSetup();
                    setup.ApplicationBase = Path.GetDirectoryName(typeof(T).Assembly.Location);
                    m_domain = AppDomain.CreateDomain("DotNetInvoker", null, setup);
                }
                return (T)m_domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
            }
        }

        public void UnLoad()
        {
            lock (this)
            {
                if (null != m_domain)
                {
                    AppDomain.Unload(m_domain);
                    m_domain = null;
                }
            }
        }
    }
}
