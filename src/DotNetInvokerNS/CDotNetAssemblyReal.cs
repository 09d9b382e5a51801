using System;
using System.Reflection;
using DotNetNS;

namespace DotNetInvokerNS
{
    /// <summary>
    /// An assembly loaded from a path, in the domain of its mode (0 the default domain, 1 the
    /// separate one), and the instances made from its classes.
    /// </summary>
    public class CDotNetAssemblyReal : MarshalByRefObject
    {
        private Assembly m_assembly;
        private string m_strErrorText = "";
        private int m_nIsUseAppDomain = AppDomain.CurrentDomain.IsDefaultAppDomain() ? 0 : 1;
        private IntPtr m_pErrorText;

        /// <summary>
        /// No lease: the host may keep a handle idle for as long as it likes.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// 1, or -2 with the error text when the path doesn't load.
        /// </summary>
        public unsafe int Load(IntPtr lpLibraryPath)
        {
            try
            {
                m_assembly = Assembly.LoadFrom(new string((char*)lpLibraryPath));
                return 1;
            }
            catch (Exception e)
            {
                m_strErrorText = e.Message;
                return -2;
            }
        }

        /// <summary>
        /// Makes the named class with the argument list's values, each fitted to the constructor's
        /// parameter as CProperty fits a property; the first public constructor they fit is used.
        /// The instance goes into objRealInstance. An unknown class, no fitting constructor or an
        /// exception from it gives the error text and -2.
        /// </summary>
        public unsafe int CreateInstance(IntPtr lpClassName, CDotNetObjectReal objRealInstance, IntPtr pArgList)
        {
            try
            {
                Type type = m_assembly.GetType(new string((char*)lpClassName), true);
                CPBArgumentList* pArguments = (CPBArgumentList*)pArgList;
                object[] aArguments = new object[null == pArguments ? 0 : Module1.GetArgumentCount(pArguments)];
                for (int nArgument = 0; nArgument < aArguments.Length; nArgument++)
                {
                    aArguments[nArgument] = Module1.GetObjectValue((IPBValue*)*(int*)Module1.ArgumentVectorAt((std.ArgumentVector*)((byte*)pArguments + 4), (uint)nArgument));
                }
                foreach (ConstructorInfo constructor in type.GetConstructors())
                {
                    object[] aFitted = FitArguments(constructor.GetParameters(), aArguments);
                    if (null != aFitted)
                    {
                        objRealInstance.SetDotNetClass(constructor.Invoke(aFitted));
                        objRealInstance.SetClassName(type.FullName);
                        objRealInstance.SetAssemblyPath(m_assembly.Location);
                        return 1;
                    }
                }
                throw new MissingMethodException(type.FullName, ".ctor");
            }
            catch (Exception e)
            {
                m_strErrorText = (e is TargetInvocationException && null != e.InnerException ? e.InnerException : e).Message;
                return -2;
            }
        }

        public unsafe void GetErrorText(IntPtr pErrorText)
        {
            *(char**)pErrorText = Module1.HostText(ref m_pErrorText, m_strErrorText);
        }

        public int GetIsUseAppDomain()
        {
            return m_nIsUseAppDomain;
        }

        public void SetIsUseAppDomain(int nIsUseAppDomain)
        {
            m_nIsUseAppDomain = nIsUseAppDomain;
        }

        /// <summary>
        /// The arguments fitted to the parameters, or null where they don't fit.
        /// </summary>
        private static object[] FitArguments(ParameterInfo[] aParameters, object[] aArguments)
        {
            if (aParameters.Length != aArguments.Length)
            {
                return null;
            }
            object[] aFitted = new object[aArguments.Length];
            for (int nArgument = 0; nArgument < aArguments.Length; nArgument++)
            {
                Type type = aParameters[nArgument].ParameterType;
                try
                {
                    aFitted[nArgument] = CArgumentHelper.FitToType(aArguments[nArgument], type);
                }
                catch (Exception)
                {
                    return null;
                }
                if (null == aFitted[nArgument] ? type.IsValueType && null == Nullable.GetUnderlyingType(type) : !type.IsInstanceOfType(aFitted[nArgument]))
                {
                    return null;
                }
            }
            return aFitted;
        }
    }
}
