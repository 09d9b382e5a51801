using System;
using System.Collections.Concurrent;
using System.Threading;

namespace DotNetInvokerNS
{
    /// <summary>
    /// The handles of the real objects of this domain; each domain has its own table. A handle
    /// carries the id of the domain that made it in its high word, so no two domains hand out the
    /// same handle.
    /// </summary>
    internal static class CRealInstanceManager
    {
        private static readonly ConcurrentDictionary<ulong, object> s_objects = new ConcurrentDictionary<ulong, object>();
        private static int s_nLastHandle;

        public static ulong Add(object objReal)
        {
            ulong nHandle = (ulong)(uint)AppDomain.CurrentDomain.Id << 32 | (uint)Interlocked.Increment(ref s_nLastHandle);
            s_objects[nHandle] = objReal;
            return nHandle;
        }

        /// <summary>
        /// From the default domain, a handle that the separate domain made (an object read out of
        /// an array there) is looked up in that domain.
        /// </summary>
        public static object Get(ulong nHandle)
        {
            object objReal;
            if (s_objects.TryGetValue(nHandle, out objReal))
            {
                return objReal;
            }
            ulong nDomainId = nHandle >> 32;
            if (0 != nDomainId && (ulong)AppDomain.CurrentDomain.Id != nDomainId && AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                return CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(1).GetDomainRealObject(nHandle);
            }
            return null;
        }

        public static void Set(ulong nHandle, object objReal)
        {
            s_objects[nHandle] = objReal;
        }

        public static bool Remove(ulong nHandle)
        {
            object objReal;
            return s_objects.TryRemove(nHandle, out objReal);
        }
    }
}
