/*
 * Lets a native host work with .NET objects. It stores native object ids under string keys in an
 * event manager, forwards handle-based requests (assembly path, class name, cleanup) to objects
 * fetched from an instance manager, and sets public properties on a wrapped object by name.
 * Property values arrive as native values and are converted when their type only loosely matches.
 * The handler and property classes report status as integers, with 1 meaning success.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using DotNetNS;

namespace DotNetInvokerNS
{
    internal class CPBEventHandler
    {
        public CPBEventHandler()
        {

        }
        /// <summary>
        /// A key whose lookup already returns nonzero is refused with -51 before anything is
        /// stored; if storing fails the result is -5.
        /// </summary>
        public int RegisterObject(ulong nNativeObject, string strRegisterID)
        {
            if (CEventManager.Get(strRegisterID) != 0)
            {
                return -51;
            }
            if(CEventManager.Set(strRegisterID, nNativeObject) == false)
            {
                return -5;
            }
            return 1;
        }
        /// <summary>
        /// Gives -52 whenever the manager's Remove returns false.
        /// </summary>
        public int UnRegisterObject(string strRegisterID)
        {
            if (CEventManager.Remove(strRegisterID) == false)
            {
                return -52;
            }

            return 1;
        }
    }
}

internal unsafe partial class Module1
{
    internal static unsafe void GetAssemblyPath(DotNetInvokerNS.CDotNetInvoker* invoker, ulong nHandle, char** pAssemblyPath)
    {
        DotNetInvokerNS.CDotNetObjectReal realObject = (DotNetInvokerNS.CDotNetObjectReal)DotNetInvokerNS.CRealInstanceManager.Get(nHandle);
        // When the handle finds nothing, the call does nothing and the out pointer is left
        // untouched.
        if (null != realObject)
        {
            realObject.GetAssemblyPath((IntPtr)pAssemblyPath);
        }
    }
    internal static unsafe void GetClassName(DotNetInvokerNS.CDotNetInvoker* invoker, ulong nHandle, char** pClassName)
    {
        DotNetInvokerNS.CDotNetObjectReal realObject = (DotNetInvokerNS.CDotNetObjectReal)DotNetInvokerNS.CRealInstanceManager.Get(nHandle);
        if (null != realObject)
        {
            realObject.GetClassName((IntPtr)pClassName);
        }
    }
    internal static unsafe void UnLoad(DotNetInvokerNS.CDotNetInvoker* invoker)
    {
        // Acts on the shared context singleton, so it takes no handle.
        DotNetInvokerNS.CAppDomainContext.GetInstance().UnLoad();
    }
    internal static unsafe void CleanUp(DotNetInvokerNS.CDotNetInvoker* invoker, ulong nHandle)
    {
        DotNetInvokerNS.CDotNetObjectReal realObject = (DotNetInvokerNS.CDotNetObjectReal)DotNetInvokerNS.CRealInstanceManager.Get(nHandle);
        if (null != realObject)
        {
            realObject.CleanUp();
        }
    }
}

namespace DotNetInvokerNS
{
    public class CProperty
    {
        private Object m_clsClass;
        /// <summary>
        /// Public properties are read once, at construction, and this stays null for a null object,
        /// so SetProperty then returns -5.
        /// </summary>
        private PropertyInfo[] m_allProperties;
        private unsafe IPBValue* m_pPBValue;

		public unsafe CProperty(Object objClass)
		{
			m_clsClass = objClass;
            if(null != objClass)
            {
                Type cType = objClass.GetType();
                m_allProperties = cType.GetProperties();
            }
			m_pPBValue = null;
		}
		/// <summary>
		/// Codes: -5 for no object, -13 for an unconvertible value, -11 for an unknown name, -18
		/// for no public setter, and 1 on success.
		/// </summary>
		public unsafe int SetProperty(char* lpPropertyName, IPBValue* pValue)
		{
			if (null == m_clsClass || null == m_allProperties)
			{
				return -5;
			}
			String sPropertyName = new String(lpPropertyName);
            ICSValue pCSValue = CCSValue.FromPBValue(pValue);
			if (null == pCSValue)
			{
				GC.KeepAlive(this);
				return -13;
			}
			
			Object objValue = pCSValue.GetValue();
			PropertyInfo cPropertyInfo = FindPropertyInfo(sPropertyName);
			if (null == cPropertyInfo)
			{
                GC.KeepAlive(this);
                return -11;
			}

			MethodInfo setMethod = cPropertyInfo.GetSetMethod();
			if (null != setMethod && setMethod.IsPublic)
			{
                if (null != objValue)
                {
                    Object tmpValue = null;
                    // A result of 2 asks for scalar conversion and 3 for element-wise array
                    // conversion; any other result, or a null conversion result, keeps the
                    // original value.
                    int rType = CArgumentHelper.ObjectTypeIsEqualWithFuzzy(cPropertyInfo.PropertyType, objValue.GetType());
					 if (2 == rType)
					 {
						 tmpValue = CArgumentHelper.ConvertToObjectFromObject(objValue, cPropertyInfo.PropertyType);
					 }
					 else if (3 == rType)
					 {
						 tmpValue = CArgumentHelper.ConvertToArrayObjectFromArrayObject(objValue, cPropertyInfo.PropertyType);
					 }
                    if (null != tmpValue)
                    {
					    objValue = tmpValue;
                    }
				}
				// A null value skips conversion and is passed to SetValue as is.
				cPropertyInfo.SetValue(m_clsClass, objValue, null);
                GC.KeepAlive(this);
				return 1;
			}
			GC.KeepAlive(this);
			return -18;
		}
		private PropertyInfo FindPropertyInfo(String sPropertyName)
		{
			foreach (PropertyInfo itInfo in m_allProperties)
			{
				// The comparison ignores case, so the first property in the array whose name
				// matches wins.
				if (sPropertyName.Equals(itInfo.Name, StringComparison.OrdinalIgnoreCase))
				{
					return itInfo;
				}
			}
            GC.KeepAlive(this);
			return null;
		}
	}
}
