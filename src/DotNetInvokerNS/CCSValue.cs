using DotNetNS;

namespace DotNetInvokerNS
{
    internal interface ICSValue
    {
        object GetValue();
        void SetValue(object objValue);
    }

    /// <summary>
    /// A host value as a .NET object.
    /// </summary>
    internal class CCSValue : ICSValue
    {
        private object m_objValue;

        public object GetValue()
        {
            return m_objValue;
        }

        public void SetValue(object objValue)
        {
            m_objValue = objValue;
        }

        /// <summary>
        /// Null when there is no holder.
        /// </summary>
        public static unsafe ICSValue FromPBValue(IPBValue* pValue)
        {
            return Module1.CSValueOf(pValue);
        }
    }
}
