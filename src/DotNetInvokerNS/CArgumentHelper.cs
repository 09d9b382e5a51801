/*
 * Decides how a host value fits a .NET target type and converts it to match.
 * ObjectTypeIsEqualWithFuzzy ranks the match, and FitToType uses that rank to pick a scalar
 * conversion or an element-by-element array copy. The array copy calls FitToType again for each
 * element, so nested arrays are fitted at every level. A value that fits no rule comes back
 * unchanged.
 */
using System;
using System.Globalization;

namespace DotNetInvokerNS
{
    /// <summary>
    /// Fits a host value to the .NET type it is given to: a property, a constructor parameter or an
    /// array element.
    /// </summary>
    internal static class CArgumentHelper
    {
        /// <summary>
        /// 1 where the value fits as it is, 2 where a scalar conversion fits, 3 where an array
        /// conversion (same rank, fitting elements) fits, 0 where nothing does.
        /// </summary>
        public static int ObjectTypeIsEqualWithFuzzy(Type typeTarget, Type typeSource)
        {
            if (typeTarget.IsAssignableFrom(typeSource))
            {
                return 1;
            }
            // The array test comes before the scalar test and recurses on element types, so int[]
            // fits string[] as 3 because int to string is a scalar fit.
            if (typeTarget.IsArray && typeSource.IsArray && typeTarget.GetArrayRank() == typeSource.GetArrayRank() &&
                0 != ObjectTypeIsEqualWithFuzzy(typeTarget.GetElementType(), typeSource.GetElementType()))
            {
                return 3;
            }
            // Only the target is unwrapped, since a source type from GetType is never Nullable.
            if (IsScalar(Nullable.GetUnderlyingType(typeTarget) ?? typeTarget) && IsScalar(typeSource))
            {
                return 2;
            }
            return 0;
        }

        public static object ConvertToObjectFromObject(object objValue, Type type)
        {
            Type typeValue = Nullable.GetUnderlyingType(type) ?? type;
            // Enum.ToObject takes an integral value, so 2 becomes the enum value 2.
            if (typeValue.IsEnum)
            {
                return Enum.ToObject(typeValue, objValue);
            }
            // The invariant culture reads text such as "1.5" the same on every machine.
            return Convert.ChangeType(objValue, typeValue, CultureInfo.InvariantCulture);
        }

        public static object ConvertToArrayObjectFromArrayObject(object objValue, Type type)
        {
            Array source = (Array)objValue;
            int[] anLength = new int[source.Rank];
            for (int nDimension = 0; nDimension < anLength.Length; nDimension++)
            {
                anLength[nDimension] = source.GetLength(nDimension);
            }
            Type typeElement = type.GetElementType();
            Array target = Array.CreateInstance(typeElement, anLength);
            int[] anIndex = new int[anLength.Length];
            // The flat item number is split into indexes with the last dimension fastest. With
            // lengths {2,3}, item 4 gives 4 % 3 = 1, then 1 % 2 = 1, so the index is {1,1}.
            for (int nItem = 0; nItem < source.Length; nItem++)
            {
                int nRest = nItem;
                for (int nDimension = anLength.Length - 1; nDimension >= 0; nDimension--)
                {
                    anIndex[nDimension] = nRest % anLength[nDimension];
                    nRest /= anLength[nDimension];
                }
                // Null elements stay null.
                target.SetValue(FitToType(source.GetValue(anIndex), typeElement), anIndex);
            }
            return target;
        }

        /// <summary>
        /// The value converted as ObjectTypeIsEqualWithFuzzy asks, as CProperty does for a property.
        /// </summary>
        public static object FitToType(object objValue, Type type)
        {
            if (null == objValue)
            {
                return null;
            }
            int rType = ObjectTypeIsEqualWithFuzzy(type, objValue.GetType());
            if (2 == rType)
            {
                return ConvertToObjectFromObject(objValue, type);
            }
            if (3 == rType)
            {
                return ConvertToArrayObjectFromArrayObject(objValue, type);
            }
            // Rank 1 or 0 returns the value as is; FitArguments rejects one that still doesn't
            // fit.
            return objValue;
        }

        private static bool IsScalar(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(string);
        }
    }
}
