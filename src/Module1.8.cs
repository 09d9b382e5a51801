using System;
using System.Globalization;

internal unsafe partial class Module1
{
    internal delegate TElement ItemReader<T, TElement>(T* item) where T : unmanaged;

    // The converters aym and ayn dispatch to. The helpers read the array's rank, so each rank-2
    // converter forwards to its rank-1 twin.
    internal static void bco(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<short, short, std.ej>(objValue, pPBValue, v => v, &UShortVectorInit, &bej, &yh, &yj, &UShortVectorTidy);
    }

    internal static void bdc(object objValue, DotNetNS.IPBValue* pPBValue) => bco(objValue, pPBValue);

    internal static void bcp(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<ushort, ushort, std.ek>(objValue, pPBValue, v => v, &ShortVectorInit, &beh, &yn, &yp, &ShortVectorTidy);
    }

    internal static void bdd(object objValue, DotNetNS.IPBValue* pPBValue) => bcp(objValue, pPBValue);

    internal static void bcq(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<int, int, std.el>(objValue, pPBValue, v => v, &ValueVectorInit, &bel, &yt, &SetType2Matrix, &ValueVectorTidy);
    }

    internal static void bde(object objValue, DotNetNS.IPBValue* pPBValue) => bcq(objValue, pPBValue);

    internal static void bcr(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<uint, uint, std.em>(objValue, pPBValue, v => v, &UIntVectorInit, &bef, &SetUInt32Array, &SetUInt32Matrix, &UIntVectorTidy);
    }

    internal static void bdf(object objValue, DotNetNS.IPBValue* pPBValue) => bcr(objValue, pPBValue);

    internal static void bcs(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<long, long, std.en>(objValue, pPBValue, v => v, &LongVectorInit, &bed, &SetInt64Array, &SetInt64Matrix, &LongVectorTidy);
    }

    internal static void bdg(object objValue, DotNetNS.IPBValue* pPBValue) => bcs(objValue, pPBValue);

    /// <summary>
    /// Code 20 has no unsigned form: the bits go in as long, so values above long.MaxValue come
    /// back negative.
    /// </summary>
    internal static void bct(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<ulong, long, std.en>(objValue, pPBValue, v => (long)v, &LongVectorInit, &bed, &SetInt64Array, &SetInt64Matrix, &LongVectorTidy);
    }

    internal static void bdh(object objValue, DotNetNS.IPBValue* pPBValue) => bct(objValue, pPBValue);

    internal static void bcu(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<float, float, std.es>(objValue, pPBValue, v => v, &FloatVectorInit, &bea, &SetSingleArray, &SetSingleMatrix, &FloatVectorTidy);
    }

    internal static void bdi(object objValue, DotNetNS.IPBValue* pPBValue) => bcu(objValue, pPBValue);

    internal static void bcv(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<double, double, std.et>(objValue, pPBValue, v => v, &DoubleVectorInit, &bdy, &SetDoubleArray, &SetDoubleMatrix, &DoubleVectorTidy);
    }

    internal static void bdj(object objValue, DotNetNS.IPBValue* pPBValue) => bcv(objValue, pPBValue);

    internal static void bcm(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<bool, int, std.el>(objValue, pPBValue, v => v ? 1 : 0, &ValueVectorInit, &bel, &SetBooleanArray, &SetBooleanMatrix, &ValueVectorTidy);
    }

    internal static void bda(object objValue, DotNetNS.IPBValue* pPBValue) => bcm(objValue, pPBValue);

    internal static void bcz(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<char, char, std.eq>(objValue, pPBValue, v => v, &CharVectorInit, &bds, &SetCharArray, &SetCharMatrix, &CharVectorTidy);
    }

    internal static void bdn(object objValue, DotNetNS.IPBValue* pPBValue) => bcz(objValue, pPBValue);

    internal static void bcn(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToVector<byte, byte, std.ep>(objValue, pPBValue, v => v, &ByteVectorInit, &bdu, &SetByteArray, &SetByteMatrix, &ByteVectorTidy);
    }

    internal static void bdb(object objValue, DotNetNS.IPBValue* pPBValue) => bcn(objValue, pPBValue);

    internal static void bar(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToTexts<string>(objValue, pPBValue, v => v, &SetStringArray, &SetStringMatrix);
    }

    internal static void bcg(object objValue, DotNetNS.IPBValue* pPBValue) => bar(objValue, pPBValue);

    internal static void bcx(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToTexts<decimal>(objValue, pPBValue, DecimalText, &SetType5TextArray, &SetType5TextMatrix);
    }

    internal static void bdl(object objValue, DotNetNS.IPBValue* pPBValue) => bcx(objValue, pPBValue);

    internal static void bcy(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToTexts<DateTime>(objValue, pPBValue, DateTimeText, &SetType14TextArray, &SetType14TextMatrix);
    }

    internal static void bdm(object objValue, DotNetNS.IPBValue* pPBValue) => bcy(objValue, pPBValue);

    internal static void bbv(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToBlobs(objValue, pPBValue);

    internal static void bbf(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToBlobs(objValue, pPBValue);

    internal static void bbc(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 14);

    internal static void bbd(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 14);

    internal static void azz(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 21);

    internal static void bbx(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 21);

    internal static void bbh(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 18);

    internal static void bbe(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 18);

    internal static void bab(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 1);

    internal static void bby(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 1);

    internal static void bad(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 9);

    internal static void bbz(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 9);

    internal static void baf(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 2);

    internal static void bca(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 2);

    internal static void bah(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 10);

    internal static void bcb(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 10);

    internal static void baj(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 20);

    internal static void bcc(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 20);

    internal static void bak(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 20);

    internal static void bcd(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 20);

    internal static void ban(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 3);

    internal static void bce(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 3);

    internal static void bap(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 4);

    internal static void bcf(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 4);

    internal static void bat(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 5);

    internal static void bch(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 5);

    internal static void azx(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 7);

    internal static void bbw(object objValue, DotNetNS.IPBValue* pPBValue) => ArrayToItems(objValue, pPBValue, 7);

    /// <summary>
    /// Pushes the array's elements, row-major, into a new vector and hands it to the 1-D or 2-D
    /// setter by the array's rank.
    /// </summary>
    internal static void ArrayToVector<TElement, T, TVector>(object objValue, DotNetNS.IPBValue* pPBValue, Func<TElement, T> convert,
        delegate*<TVector*, TVector*> init, delegate*<TVector*, T*, void> push,
        delegate*<DotNetNS.CPBValue*, TVector*, int, void> setArray,
        delegate*<DotNetNS.CPBValue*, TVector*, uint, uint, int, void> setMatrix, delegate*<TVector*, void> tidy)
        where T : unmanaged where TVector : unmanaged
    {
        Array array = (Array)objValue;
        TVector* vector = init((TVector*)@new(12));
        foreach (TElement element in array)
        {
            T value = convert(element);
            push(vector, &value);
        }
        SetVectorByRank(pPBValue, array, vector, setArray, setMatrix, tidy);
    }

    /// <summary>
    /// A null string goes in as an empty text.
    /// </summary>
    internal static void ArrayToTexts<TElement>(object objValue, DotNetNS.IPBValue* pPBValue, Func<TElement, string> text,
        delegate*<DotNetNS.CPBValue*, std.er*, int, void> setArray,
        delegate*<DotNetNS.CPBValue*, std.er*, uint, uint, int, void> setMatrix)
    {
        Array array = (Array)objValue;
        std.er* vector = StringVectorInit((std.er*)@new(12));
        std.br* item = (std.br*)@new(24);
        StringTidyInit(item);
        foreach (TElement element in array)
        {
            string value = text(element);
            fixed (char* chars = value)
            {
                StringAssign(item, chars, (uint)(value?.Length ?? 0));
            }
            bdw(vector, item);
        }
        StringTidyDeallocate(item);
        delete(item, 24);
        SetVectorByRank(pPBValue, array, vector, setArray, setMatrix, &StringVectorTidy);
    }

    /// <summary>
    /// byte[][] and byte[,][]: each byte array is one blob; a null one goes in empty.
    /// </summary>
    internal static void ArrayToBlobs(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        Array array = (Array)objValue;
        std.eu* vector = BlobVectorInit((std.eu*)@new(12));
        std.ep* blob = ByteVectorInit((std.ep*)@new(12));
        foreach (byte[] element in array)
        {
            fixed (byte* bytes = element)
            {
                ByteVectorAssignRange(blob, bytes, (uint)(element?.Length ?? 0));
            }
            bdq(vector, blob);
        }
        ByteVectorTidy(blob);
        delete(blob, 12);
        SetVectorByRank(pPBValue, array, vector, &SetBlobArray, &SetBlobMatrix, &BlobVectorTidy);
    }

    internal static void SetVectorByRank<TVector>(DotNetNS.IPBValue* pPBValue, Array array, TVector* vector,
        delegate*<DotNetNS.CPBValue*, TVector*, int, void> setArray,
        delegate*<DotNetNS.CPBValue*, TVector*, uint, uint, int, void> setMatrix, delegate*<TVector*, void> tidy)
        where TVector : unmanaged
    {
        if (1 == array.Rank)
        {
            setArray((DotNetNS.CPBValue*)pPBValue, vector, 0);
        }
        else
        {
            setMatrix((DotNetNS.CPBValue*)pPBValue, vector, (uint)array.GetLength(0), (uint)array.GetLength(1), 0);
        }
        tidy(vector);
        delete(vector, 12);
    }

    /// <summary>
    /// Nullable elements: one item holder per element, row-major, in the +32 list. A null element
    /// is a holder with only its type code and null word set. A 1-D array stores its length as
    /// rows and 0 as columns.
    /// </summary>
    internal static void ArrayToItems(object objValue, DotNetNS.IPBValue* pPBValue, int nType)
    {
        Array array = (Array)objValue;
        std.el* items = ValueVectorInit((std.el*)@new(12));
        foreach (object element in array)
        {
            DotNetNS.CPBValue* item = CreateValue();
            if (null == element)
            {
                SetValueType(item, nType);
                SetNull(item);
            }
            else
            {
                SetObjectValue(element, (DotNetNS.IPBValue*)item);
            }
            int address = (int)item;
            bel(items, &address);
        }
        uint cols = (uint)(2 == array.Rank ? array.GetLength(1) : 0);
        InitArrayValue((DotNetNS.CPBValue*)pPBValue, nType, 0, 0, array.Rank, (uint)array.GetLength(0), cols);
        SetArrayValue((DotNetNS.CPBValue*)pPBValue, items);
        ValueVectorTidy(items);
        delete(items, 12);
    }

    /// <summary>
    /// Puts any .NET value into the holder: null sets the null word, an array goes to ayl, a
    /// scalar to its setter, and any other object is registered by bdo with its handle in the
    /// UInt64 slot.
    /// </summary>
    internal static void SetObjectValue(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        DotNetNS.CPBValue* s = (DotNetNS.CPBValue*)pPBValue;
        switch (objValue)
        {
            case null:
                SetNull(s);
                break;
            case Array _:
                ayl(objValue, pPBValue);
                break;
            case short value:
                yf(s, value, 0);
                break;
            case ushort value:
                yl(s, value, 0);
                break;
            case int value:
                yr(s, value, 0);
                break;
            case uint value:
                SetUInt32(s, value, 0);
                break;
            case long value:
                SetInt64(s, value, 0);
                break;
            case ulong value:
                SetInt64(s, (long)value, 0);
                break;
            case float value:
                SetSingle(s, value, 0);
                break;
            case double value:
                SetDouble(s, value, 0);
                break;
            case bool value:
                SetBoolean(s, value ? 1 : 0, 0);
                break;
            case byte value:
                SetByte(s, value, 0);
                break;
            case char value:
                SetChar(s, value, 0);
                break;
            case string value:
                SetTextValue(s, value, &SetString);
                break;
            case decimal value:
                SetTextValue(s, DecimalText(value), &SetType5Text);
                break;
            case DateTime value:
                SetTextValue(s, DateTimeText(value), &SetType14Text);
                break;
            default:
                SetUInt64Value(s, bdo(objValue, objValue.GetType()), 0);
                break;
        }
    }

    internal static void SetTextValue(DotNetNS.CPBValue* s, string text, delegate*<DotNetNS.CPBValue*, char*, int, void> setter)
    {
        fixed (char* chars = text)
        {
            setter(s, chars, 0);
        }
    }

    internal static string DecimalText(decimal value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    internal static decimal ParseDecimal(string text)
    {
        return decimal.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Microseconds are kept; the tick below them is dropped.
    /// </summary>
    internal static string DateTimeText(DateTime value)
    {
        return value.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
    }

    internal static DateTime ParseDateTime(string text)
    {
        return DateTime.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The holder's value as a .NET object, the inverse of SetObjectValue. A 1-D array comes back
    /// as T[] and a matrix as T[rows, cols]; a non-empty +32 list as an array of the nullable
    /// element type, where a null item (or a null slot) is null. Code 20 comes back as long.
    /// </summary>
    internal static object bci(DotNetNS.IPBValue* pValue)
    {
        DotNetNS.CPBValue* s = (DotNetNS.CPBValue*)pValue;
        if (0 != GetIsNull(s))
        {
            return null;
        }
        if (0 == GetIsArray(s))
        {
            return ScalarOf(s);
        }
        // GetArrayValue writes only the low word of the pointer.
        std.el* items = null;
        GetArrayValue(s, &items);
        if (0 != ValueVectorSize(items))
        {
            return ShapeArray(s, ItemsToArray(s, items));
        }
        return ShapeArray(s, VectorOf(s));
    }

    internal static object ScalarOf(DotNetNS.CPBValue* s)
    {
        char* text;
        switch (GetValueType(s))
        {
            case 1: { short value; yg(s, &value); return value; }
            case 9: { ushort value; ym(s, &value); return value; }
            case 2: { int value; ys(s, &value); return value; }
            case 19: { int value; GetInt32(s, &value); return value; }
            case 10: { uint value; GetUInt32(s, &value); return value; }
            case 20: { long value; GetInt64(s, &value); return value; }
            case 3: { float value; GetSingle(s, &value); return value; }
            case 4: { double value; GetDouble(s, &value); return value; }
            case 7: { int value; GetBoolean(s, &value); return 0 != value; }
            case 21: { byte value; GetByte(s, &value); return value; }
            case 18: { char value; GetChar(s, &value); return value; }
            case 11: { std.ep* value; GetBlob(s, &value); return BytesOf(value); }
            case 5: GetType5Text(s, &text); return ParseDecimal(new string(text));
            case 12: GetType12Text(s, &text); return ParseDateTime(new string(text));
            case 13: GetType13Text(s, &text); return ParseDateTime(new string(text));
            case 14: GetType14Text(s, &text); return ParseDateTime(new string(text));
            case 6: GetString(s, &text); return new string(text);
            case 16749:
                object real = DotNetInvokerNS.CRealInstanceManager.Get(GetUInt64Value(s));
                return real is DotNetInvokerNS.CDotNetObjectReal objReal ? objReal.GetDotNetClass() : real;
            default:
                return null;
        }
    }

    /// <summary>
    /// The holder's vector for its type code as a flat array, in the stored (row-major) order.
    /// </summary>
    internal static Array VectorOf(DotNetNS.CPBValue* s)
    {
        void* v = null;
        switch (GetValueType(s))
        {
            case 1:
                yi(s, (std.ej**)&v);
                return VectorToArray(v, UShortVectorSize((std.ej*)v), (short* item) => *item);
            case 9:
                yo(s, (std.ek**)&v);
                return VectorToArray(v, ShortVectorSize((std.ek*)v), (ushort* item) => *item);
            case 2:
                yu(s, (std.el**)&v);
                return VectorToArray(v, ValueVectorSize((std.el*)v), (int* item) => *item);
            case 19:
                GetInt32Array(s, (std.eo**)&v);
                return VectorToArray(v, IntVectorSize((std.eo*)v), (int* item) => *item);
            case 10:
                GetUInt32Array(s, (std.em**)&v);
                return VectorToArray(v, UIntVectorSize((std.em*)v), (uint* item) => *item);
            case 20:
                GetInt64Array(s, (std.en**)&v);
                return VectorToArray(v, LongVectorSize((std.en*)v), (long* item) => *item);
            case 3:
                GetSingleArray(s, (std.es**)&v);
                return VectorToArray(v, FloatVectorSize((std.es*)v), (float* item) => *item);
            case 4:
                GetDoubleArray(s, (std.et**)&v);
                return VectorToArray(v, DoubleVectorSize((std.et*)v), (double* item) => *item);
            case 7:
                GetBooleanArray(s, (std.el**)&v);
                return VectorToArray(v, ValueVectorSize((std.el*)v), (int* item) => 0 != *item);
            case 21:
                GetByteArray(s, (std.ep**)&v);
                return BytesOf((std.ep*)v);
            case 18:
                GetCharArray(s, (std.eq**)&v);
                return VectorToArray(v, CharVectorSize((std.eq*)v), (char* item) => *item);
            case 11:
                GetBlobArray(s, (std.eu**)&v);
                return VectorToArray(v, BlobVectorSize((std.eu*)v), (std.ep* item) => BytesOf(item));
            case 6:
                GetStringArray(s, (std.er**)&v);
                return VectorToArray(v, StringVectorSize((std.er*)v), (std.br* item) => TextOf(item));
            case 5:
                GetType5TextArray(s, (std.er**)&v);
                return VectorToArray(v, StringVectorSize((std.er*)v), (std.br* item) => ParseDecimal(TextOf(item)));
            case 12:
                GetType12TextArray(s, (std.er**)&v);
                return VectorToArray(v, StringVectorSize((std.er*)v), (std.br* item) => ParseDateTime(TextOf(item)));
            case 13:
                GetType13TextArray(s, (std.er**)&v);
                return VectorToArray(v, StringVectorSize((std.er*)v), (std.br* item) => ParseDateTime(TextOf(item)));
            case 14:
                GetType14TextArray(s, (std.er**)&v);
                return VectorToArray(v, StringVectorSize((std.er*)v), (std.br* item) => ParseDateTime(TextOf(item)));
            default:
                return null;
        }
    }

    internal static TElement[] VectorToArray<T, TElement>(void* vector, uint count, ItemReader<T, TElement> read) where T : unmanaged
    {
        TElement[] items = new TElement[count];
        T* first = (T*)(*(int*)vector);
        for (uint i = 0; i < count; i++)
        {
            items[i] = read(first + i);
        }
        return items;
    }

    internal static byte[] BytesOf(std.ep* vector)
    {
        return VectorToArray(vector, ByteVectorSize(vector), (byte* item) => *item);
    }

    internal static string TextOf(std.br* s)
    {
        return new string(StringText(s), 0, *(int*)((byte*)s + 16));
    }

    internal static Array ItemsToArray(DotNetNS.CPBValue* s, std.el* items)
    {
        Type type = GetValueType(s) switch
        {
            1 => typeof(short?),
            9 => typeof(ushort?),
            2 or 19 => typeof(int?),
            10 => typeof(uint?),
            20 => typeof(long?),
            3 => typeof(float?),
            4 => typeof(double?),
            5 => typeof(decimal?),
            12 or 13 or 14 => typeof(DateTime?),
            6 => typeof(string),
            7 => typeof(bool?),
            21 => typeof(byte?),
            18 => typeof(char?),
            11 => typeof(byte[]),
            _ => typeof(object),
        };
        uint count = ValueVectorSize(items);
        Array array = Array.CreateInstance(type, (int)count);
        for (uint i = 0; i < count; i++)
        {
            int item = *bek(items, i);
            array.SetValue(0 == item ? null : bci((DotNetNS.IPBValue*)item), i);
        }
        return array;
    }

    /// <summary>
    /// A matrix holder's flat items as [rows, cols], row-major; anything else is returned as is.
    /// </summary>
    internal static Array ShapeArray(DotNetNS.CPBValue* s, Array items)
    {
        if (null == items || 0 == IsTwoDimensional(s))
        {
            return items;
        }
        int cols = (int)GetCols(s);
        Array matrix = Array.CreateInstance(items.GetType().GetElementType(), (int)GetRows(s), cols);
        for (int i = 0; i < matrix.Length; i++)
        {
            matrix.SetValue(items.GetValue(i), i / cols, i % cols);
        }
        return matrix;
    }
}
