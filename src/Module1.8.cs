using System;
using System.Globalization;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // The converters aym and ayn dispatch to. Each rank-1 converter reads the array's rank, so its
    // rank-2 twin forwards to it.
    internal static void bco(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.ej* vector = UShortVectorInit((std.ej*)@new(12));
        PushItems<short, std.ej>((Array)objValue, vector, &bej);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &yh, &yj, &UShortVectorTidy);
    }

    internal static void bdc(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bco(objValue, pPBValue);
    }

    internal static void bcp(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.ek* vector = ShortVectorInit((std.ek*)@new(12));
        PushItems<ushort, std.ek>((Array)objValue, vector, &beh);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &yn, &yp, &ShortVectorTidy);
    }

    internal static void bdd(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcp(objValue, pPBValue);
    }

    internal static void bcq(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.el* vector = ValueVectorInit((std.el*)@new(12));
        PushItems<int, std.el>((Array)objValue, vector, &bel);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &yt, &SetType2Matrix, &ValueVectorTidy);
    }

    internal static void bde(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcq(objValue, pPBValue);
    }

    internal static void bcr(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.em* vector = UIntVectorInit((std.em*)@new(12));
        PushItems<uint, std.em>((Array)objValue, vector, &bef);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetUInt32Array, &SetUInt32Matrix, &UIntVectorTidy);
    }

    internal static void bdf(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcr(objValue, pPBValue);
    }

    internal static void bcs(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.en* vector = LongVectorInit((std.en*)@new(12));
        PushItems<long, std.en>((Array)objValue, vector, &bed);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetInt64Array, &SetInt64Matrix, &LongVectorTidy);
    }

    internal static void bdg(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcs(objValue, pPBValue);
    }

    /// <summary>
    /// Code 20 has no unsigned form: the bits go in as long, so values above long.MaxValue come
    /// back negative.
    /// </summary>
    internal static void bct(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.en* vector = LongVectorInit((std.en*)@new(12));
        foreach (ulong item in (Array)objValue)
        {
            long value = (long)item;
            bed(vector, &value);
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetInt64Array, &SetInt64Matrix, &LongVectorTidy);
    }

    internal static void bdh(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bct(objValue, pPBValue);
    }

    internal static void bcu(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.es* vector = FloatVectorInit((std.es*)@new(12));
        PushItems<float, std.es>((Array)objValue, vector, &bea);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetSingleArray, &SetSingleMatrix, &FloatVectorTidy);
    }

    internal static void bdi(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcu(objValue, pPBValue);
    }

    internal static void bcv(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.et* vector = DoubleVectorInit((std.et*)@new(12));
        PushItems<double, std.et>((Array)objValue, vector, &bdy);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetDoubleArray, &SetDoubleMatrix, &DoubleVectorTidy);
    }

    internal static void bdj(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcv(objValue, pPBValue);
    }

    /// <summary>
    /// Code 7 keeps a bool as an int: 1 for true, 0 for false.
    /// </summary>
    internal static void bcm(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.el* vector = ValueVectorInit((std.el*)@new(12));
        foreach (bool item in (Array)objValue)
        {
            int value = 0;
            if (item)
            {
                value = 1;
            }
            bel(vector, &value);
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetBooleanArray, &SetBooleanMatrix, &ValueVectorTidy);
    }

    internal static void bda(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcm(objValue, pPBValue);
    }

    internal static void bcz(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.eq* vector = CharVectorInit((std.eq*)@new(12));
        PushItems<char, std.eq>((Array)objValue, vector, &bds);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetCharArray, &SetCharMatrix, &CharVectorTidy);
    }

    internal static void bdn(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcz(objValue, pPBValue);
    }

    internal static void bcn(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.ep* vector = ByteVectorInit((std.ep*)@new(12));
        PushItems<byte, std.ep>((Array)objValue, vector, &bdu);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetByteArray, &SetByteMatrix, &ByteVectorTidy);
    }

    internal static void bdb(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcn(objValue, pPBValue);
    }

    internal static void bar(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.er* vector = StringVectorInit((std.er*)@new(12));
        foreach (string item in (Array)objValue)
        {
            PushText(vector, item);
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetStringArray, &SetStringMatrix, &StringVectorTidy);
    }

    internal static void bcg(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bar(objValue, pPBValue);
    }

    internal static void bcx(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.er* vector = StringVectorInit((std.er*)@new(12));
        foreach (decimal item in (Array)objValue)
        {
            PushText(vector, DecimalText(item));
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetType5TextArray, &SetType5TextMatrix, &StringVectorTidy);
    }

    internal static void bdl(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcx(objValue, pPBValue);
    }

    internal static void bcy(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.er* vector = StringVectorInit((std.er*)@new(12));
        foreach (DateTime item in (Array)objValue)
        {
            PushText(vector, DateTimeText(item));
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetType14TextArray, &SetType14TextMatrix, &StringVectorTidy);
    }

    internal static void bdm(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bcy(objValue, pPBValue);
    }

    /// <summary>
    /// byte[][] and byte[,][]: each byte array is one blob; a null one goes in empty.
    /// </summary>
    internal static void bbv(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.eu* vector = BlobVectorInit((std.eu*)@new(12));
        std.ep* blob = ByteVectorInit((std.ep*)@new(12));
        foreach (byte[] item in (Array)objValue)
        {
            uint length = 0;
            if (null != item)
            {
                length = (uint)item.Length;
            }
            fixed (byte* bytes = item)
            {
                ByteVectorAssignRange(blob, bytes, length);
            }
            bdq(vector, blob);
        }
        ByteVectorTidy(blob);
        delete(blob, 12);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetBlobArray, &SetBlobMatrix, &BlobVectorTidy);
    }

    internal static void bbf(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        bbv(objValue, pPBValue);
    }

    internal static void bbc(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 14);
    }

    internal static void bbd(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 14);
    }

    internal static void azz(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 21);
    }

    internal static void bbx(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 21);
    }

    internal static void bbh(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 18);
    }

    internal static void bbe(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 18);
    }

    internal static void bab(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 1);
    }

    internal static void bby(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 1);
    }

    internal static void bad(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 9);
    }

    internal static void bbz(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 9);
    }

    internal static void baf(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 2);
    }

    internal static void bca(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 2);
    }

    internal static void bah(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 10);
    }

    internal static void bcb(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 10);
    }

    internal static void baj(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void bcc(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void bak(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void bcd(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void ban(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 3);
    }

    internal static void bce(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 3);
    }

    internal static void bap(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 4);
    }

    internal static void bcf(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 4);
    }

    internal static void bat(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 5);
    }

    internal static void bch(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 5);
    }

    internal static void azx(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 7);
    }

    internal static void bbw(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 7);
    }

    /// <summary>
    /// Pushes the array's elements, row-major, onto the vector as they are.
    /// </summary>
    internal static void PushItems<T, TVector>(Array array, TVector* vector, delegate*<TVector*, T*, void> push)
        where T : unmanaged where TVector : unmanaged
    {
        foreach (T item in array)
        {
            T value = item;
            push(vector, &value);
        }
    }

    /// <summary>
    /// A null text goes in as an empty one.
    /// </summary>
    internal static void PushText(std.er* vector, string text)
    {
        std.br* item = (std.br*)@new(24);
        StringTidyInit(item);
        uint length = 0;
        if (null != text)
        {
            length = (uint)text.Length;
        }
        fixed (char* chars = text)
        {
            StringAssign(item, chars, length);
        }
        bdw(vector, item);
        StringTidyDeallocate(item);
        delete(item, 24);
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
        uint cols = 0;
        if (2 == array.Rank)
        {
            cols = (uint)array.GetLength(1);
        }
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
        if (null == objValue)
        {
            SetNull(s);
            return;
        }
        Type type = objValue.GetType();
        if (type.IsArray)
            ayl(objValue, pPBValue);
        else if (type == typeof(short))
            yf(s, (short)objValue, 0);
        else if (type == typeof(ushort))
            yl(s, (ushort)objValue, 0);
        else if (type == typeof(int))
            yr(s, (int)objValue, 0);
        else if (type == typeof(uint))
            SetUInt32(s, (uint)objValue, 0);
        else if (type == typeof(long))
            SetInt64(s, (long)objValue, 0);
        else if (type == typeof(ulong))
            SetInt64(s, (long)(ulong)objValue, 0);
        else if (type == typeof(float))
            SetSingle(s, (float)objValue, 0);
        else if (type == typeof(double))
            SetDouble(s, (double)objValue, 0);
        else if (type == typeof(bool))
            SetBoolean(s, (bool)objValue ? 1 : 0, 0);
        else if (type == typeof(byte))
            SetByte(s, (byte)objValue, 0);
        else if (type == typeof(char))
            SetChar(s, (char)objValue, 0);
        else if (type == typeof(string))
            SetTextValue(s, (string)objValue, &SetString);
        else if (type == typeof(decimal))
            SetTextValue(s, DecimalText((decimal)objValue), &SetType5Text);
        else if (type == typeof(DateTime))
            SetTextValue(s, DateTimeText((DateTime)objValue), &SetType14Text);
        else
            SetUInt64Value(s, bdo(objValue, type), 0);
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
    /// element type, where a null item (or a null slot) is null. Code 20 comes back as long, a
    /// SQLCA as the value of its VARIANT.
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
            case 16539: { tagVARIANT* value; GetSqlca(s, &value); return Marshal.GetObjectForNativeVariant((IntPtr)value); }
            case 5: GetType5Text(s, &text); return ParseDecimal(new string(text));
            case 12: GetType12Text(s, &text); return ParseDateTime(new string(text));
            case 13: GetType13Text(s, &text); return ParseDateTime(new string(text));
            case 14: GetType14Text(s, &text); return ParseDateTime(new string(text));
            case 6: GetString(s, &text); return new string(text);
            case 16749:
                object real = DotNetInvokerNS.CRealInstanceManager.Get(GetUInt64Value(s));
                DotNetInvokerNS.CDotNetObjectReal objReal = real as DotNetInvokerNS.CDotNetObjectReal;
                if (null != objReal)
                {
                    return objReal.GetDotNetClass();
                }
                return real;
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
                return VectorToArray<short>(v, UShortVectorSize((std.ej*)v));
            case 9:
                yo(s, (std.ek**)&v);
                return VectorToArray<ushort>(v, ShortVectorSize((std.ek*)v));
            case 2:
                yu(s, (std.el**)&v);
                return VectorToArray<int>(v, ValueVectorSize((std.el*)v));
            case 19:
                GetInt32Array(s, (std.eo**)&v);
                return VectorToArray<int>(v, IntVectorSize((std.eo*)v));
            case 10:
                GetUInt32Array(s, (std.em**)&v);
                return VectorToArray<uint>(v, UIntVectorSize((std.em*)v));
            case 20:
                GetInt64Array(s, (std.en**)&v);
                return VectorToArray<long>(v, LongVectorSize((std.en*)v));
            case 3:
                GetSingleArray(s, (std.es**)&v);
                return VectorToArray<float>(v, FloatVectorSize((std.es*)v));
            case 4:
                GetDoubleArray(s, (std.et**)&v);
                return VectorToArray<double>(v, DoubleVectorSize((std.et*)v));
            case 7:
                GetBooleanArray(s, (std.el**)&v);
                return BooleansOf((std.el*)v);
            case 21:
                GetByteArray(s, (std.ep**)&v);
                return BytesOf((std.ep*)v);
            case 18:
                GetCharArray(s, (std.eq**)&v);
                return VectorToArray<char>(v, CharVectorSize((std.eq*)v));
            case 11:
                GetBlobArray(s, (std.eu**)&v);
                return BlobsOf((std.eu*)v);
            case 6:
                GetStringArray(s, (std.er**)&v);
                return TextsOf((std.er*)v);
            case 5:
                GetType5TextArray(s, (std.er**)&v);
                return DecimalsOf((std.er*)v);
            case 12:
                GetType12TextArray(s, (std.er**)&v);
                return DateTimesOf((std.er*)v);
            case 13:
                GetType13TextArray(s, (std.er**)&v);
                return DateTimesOf((std.er*)v);
            case 14:
                GetType14TextArray(s, (std.er**)&v);
                return DateTimesOf((std.er*)v);
            default:
                return null;
        }
    }

    /// <summary>
    /// Copies count items of T from the vector's storage.
    /// </summary>
    internal static T[] VectorToArray<T>(void* vector, uint count) where T : unmanaged
    {
        T[] items = new T[count];
        T* first = (T*)(*(int*)vector);
        for (uint i = 0; i < count; i++)
        {
            items[i] = first[i];
        }
        return items;
    }

    internal static byte[] BytesOf(std.ep* vector)
    {
        return VectorToArray<byte>(vector, ByteVectorSize(vector));
    }

    internal static bool[] BooleansOf(std.el* vector)
    {
        uint count = ValueVectorSize(vector);
        bool[] items = new bool[count];
        int* first = (int*)(*(int*)vector);
        for (uint i = 0; i < count; i++)
        {
            items[i] = 0 != first[i];
        }
        return items;
    }

    internal static byte[][] BlobsOf(std.eu* vector)
    {
        uint count = BlobVectorSize(vector);
        byte[][] items = new byte[count][];
        for (uint i = 0; i < count; i++)
        {
            items[i] = BytesOf(bdp(vector, i));
        }
        return items;
    }

    internal static string TextOf(std.br* s)
    {
        return new string(StringText(s), 0, *(int*)((byte*)s + 16));
    }

    internal static string[] TextsOf(std.er* vector)
    {
        uint count = StringVectorSize(vector);
        string[] items = new string[count];
        for (uint i = 0; i < count; i++)
        {
            items[i] = TextOf(bdv(vector, i));
        }
        return items;
    }

    internal static decimal[] DecimalsOf(std.er* vector)
    {
        uint count = StringVectorSize(vector);
        decimal[] items = new decimal[count];
        for (uint i = 0; i < count; i++)
        {
            items[i] = ParseDecimal(TextOf(bdv(vector, i)));
        }
        return items;
    }

    internal static DateTime[] DateTimesOf(std.er* vector)
    {
        uint count = StringVectorSize(vector);
        DateTime[] items = new DateTime[count];
        for (uint i = 0; i < count; i++)
        {
            items[i] = ParseDateTime(TextOf(bdv(vector, i)));
        }
        return items;
    }

    /// <summary>
    /// The +32 list's items as an array of the type code's nullable element type.
    /// </summary>
    internal static Array ItemsToArray(DotNetNS.CPBValue* s, std.el* items)
    {
        Type type = typeof(object);
        switch (GetValueType(s))
        {
            case 1: type = typeof(short?); break;
            case 9: type = typeof(ushort?); break;
            case 2:
            case 19: type = typeof(int?); break;
            case 10: type = typeof(uint?); break;
            case 20: type = typeof(long?); break;
            case 3: type = typeof(float?); break;
            case 4: type = typeof(double?); break;
            case 5: type = typeof(decimal?); break;
            case 12:
            case 13:
            case 14: type = typeof(DateTime?); break;
            case 6: type = typeof(string); break;
            case 7: type = typeof(bool?); break;
            case 21: type = typeof(byte?); break;
            case 18: type = typeof(char?); break;
            case 11: type = typeof(byte[]); break;
        }
        uint count = ValueVectorSize(items);
        Array array = Array.CreateInstance(type, (int)count);
        for (uint i = 0; i < count; i++)
        {
            int item = *bek(items, i);
            if (0 != item)
            {
                array.SetValue(bci((DotNetNS.IPBValue*)item), i);
            }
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
