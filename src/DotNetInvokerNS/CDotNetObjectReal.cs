using System;
using System.Reflection;
using DotNetNS;

namespace DotNetInvokerNS
{
    /// <summary>
    /// A .NET object the host holds by handle, with its class name and assembly path. It lives in
    /// the domain of its mode (0 the default domain, 1 the separate one); pointers come in as IntPtr,
    /// since Mono passes a pointer argument between domains as null.
    /// </summary>
    public class CDotNetObjectReal : MarshalByRefObject
    {
        private object m_objDotNetClass;
        private string m_strClassName;
        private string m_strAssemblyPath;
        private string m_strErrorText = "";
        private int m_nIsUseAppDomain = AppDomain.CurrentDomain.IsDefaultAppDomain() ? 0 : 1;
        // The native copies of the texts last handed to the host.
        private IntPtr m_pClassName;
        private IntPtr m_pAssemblyPath;
        private IntPtr m_pErrorText;

        /// <summary>
        /// No lease: the host may keep a handle idle for as long as it likes.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void SetDotNetClass(object objDotNetClass)
        {
            m_objDotNetClass = objDotNetClass;
        }

        public object GetDotNetClass()
        {
            return m_objDotNetClass;
        }

        public void SetClassName(string strClassName)
        {
            m_strClassName = strClassName;
        }

        public unsafe void GetClassName(IntPtr pClassName)
        {
            *(char**)pClassName = Module1.HostText(ref m_pClassName, m_strClassName);
        }

        public void SetAssemblyPath(string strAssemblyPath)
        {
            m_strAssemblyPath = strAssemblyPath;
        }

        public unsafe void GetAssemblyPath(IntPtr pAssemblyPath)
        {
            *(char**)pAssemblyPath = Module1.HostText(ref m_pAssemblyPath, m_strAssemblyPath);
        }

        public void CleanUp()
        {
            m_objDotNetClass = null;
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
        /// Registers a real object of another domain in this object's domain, under the handle it
        /// has there.
        /// </summary>
        public void TransferRealObjectToAppDomain(ulong nHandle, object objReal)
        {
            CRealInstanceManager.Set(nHandle, objReal);
        }

        public void RemoveDomainRealObject(ulong nHandle)
        {
            CRealInstanceManager.Remove(nHandle);
        }

        public object GetDomainRealObject(ulong nHandle)
        {
            return CRealInstanceManager.Get(nHandle);
        }

        public unsafe int RegisterObject(ulong nHandle, ulong nNativeObject, IntPtr lpRegisterID)
        {
            return new CPBEventHandler().RegisterObject(nNativeObject, new string((char*)lpRegisterID));
        }

        public unsafe int UnRegisterObject(IntPtr lpRegisterID)
        {
            return new CPBEventHandler().UnRegisterObject(new string((char*)lpRegisterID));
        }

        /// <summary>
        /// An exception from the property or the conversion becomes the error text and -2.
        /// </summary>
        public unsafe int SetProperty(IntPtr lpPropertyName, IntPtr pValue)
        {
            try
            {
                return new CProperty(m_objDotNetClass).SetProperty((char*)lpPropertyName, (IPBValue*)pValue);
            }
            catch (Exception e)
            {
                return Fail(e);
            }
        }

        public int SetOneDimensionalArrayProperty(IntPtr lpPropertyName, int nIndex, IntPtr pValue)
        {
            return SetArrayElement(lpPropertyName, pValue, nIndex);
        }

        public int GetOneDimensionalArrayProperty(IntPtr lpPropertyName, int nIndex, IntPtr ppReturnValue)
        {
            return GetArrayElement(lpPropertyName, ppReturnValue, nIndex);
        }

        public int SetTwoDimensionalArrayProperty(IntPtr lpPropertyName, int nFirstIndex, int nSecondIndex, IntPtr pValue)
        {
            return SetArrayElement(lpPropertyName, pValue, nFirstIndex, nSecondIndex);
        }

        public int GetTwoDimensionalArrayProperty(IntPtr lpPropertyName, int nFirstIndex, int nSecondIndex, IntPtr ppReturnValue)
        {
            return GetArrayElement(lpPropertyName, ppReturnValue, nFirstIndex, nSecondIndex);
        }

        public unsafe void GetErrorText(IntPtr pErrorText)
        {
            *(char**)pErrorText = Module1.HostText(ref m_pErrorText, m_strErrorText);
        }

        /// <summary>
        /// With no value holder the result is -13, as for a property; any other failure (an unknown
        /// property, one that is no array, an index out of range) gives the error text and -2.
        /// </summary>
        private unsafe int SetArrayElement(IntPtr lpPropertyName, IntPtr pValue, params int[] anIndex)
        {
            if (IntPtr.Zero == pValue)
            {
                return -13;
            }
            try
            {
                Array array = GetArrayProperty(lpPropertyName);
                object objValue = CCSValue.FromPBValue((IPBValue*)pValue).GetValue();
                array.SetValue(CArgumentHelper.FitToType(objValue, array.GetType().GetElementType()), anIndex);
                return 1;
            }
            catch (Exception e)
            {
                return Fail(e);
            }
        }

        /// <summary>
        /// The element comes back in a new holder, which the host frees.
        /// </summary>
        private unsafe int GetArrayElement(IntPtr lpPropertyName, IntPtr ppReturnValue, params int[] anIndex)
        {
            try
            {
                object objValue = GetArrayProperty(lpPropertyName).GetValue(anIndex);
                IPBValue* pValue = (IPBValue*)Module1.CreateValue();
                Module1.SetObjectValue(objValue, pValue);
                *(IPBValue**)ppReturnValue = pValue;
                return 1;
            }
            catch (Exception e)
            {
                return Fail(e);
            }
        }

        private unsafe Array GetArrayProperty(IntPtr lpPropertyName)
        {
            string strPropertyName = new string((char*)lpPropertyName);
            PropertyInfo cPropertyInfo = m_objDotNetClass.GetType().GetProperty(strPropertyName,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (null == cPropertyInfo)
            {
                throw new MissingMemberException(m_strClassName, strPropertyName);
            }
            Array array = cPropertyInfo.GetValue(m_objDotNetClass, null) as Array;
            if (null == array)
            {
                throw new InvalidCastException("The property " + strPropertyName + " is no array.");
            }
            return array;
        }

        private int Fail(Exception e)
        {
            m_strErrorText = (e is TargetInvocationException && null != e.InnerException ? e.InnerException : e).Message;
            return -2;
        }
    }
}
