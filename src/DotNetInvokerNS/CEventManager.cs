using System.Collections.Concurrent;

namespace DotNetInvokerNS
{
    /// <summary>
    /// The native event objects registered under an ID in this domain. 0 stands for no object, so
    /// it can't be registered.
    /// </summary>
    internal static class CEventManager
    {
        private static readonly ConcurrentDictionary<string, ulong> s_objects = new ConcurrentDictionary<string, ulong>();

        public static ulong Get(string strRegisterID)
        {
            ulong nNativeObject;
            s_objects.TryGetValue(strRegisterID, out nNativeObject);
            return nNativeObject;
        }

        public static bool Set(string strRegisterID, ulong nNativeObject)
        {
            return 0 != nNativeObject && s_objects.TryAdd(strRegisterID, nNativeObject);
        }

        public static bool Remove(string strRegisterID)
        {
            ulong nNativeObject;
            return s_objects.TryRemove(strRegisterID, out nNativeObject);
        }
    }
}
