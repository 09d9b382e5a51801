/*
 * Converts .NET values into the host's value holders and back again. On the way in, SetObjectValue
 * dispatches on the runtime type. Arrays of plain element types are pushed into a native vector,
 * and SetVectorByRank hands that vector to the array or matrix setter and then frees it. Arrays of
 * nullable elements instead get one holder per element from ArrayToItems, which recurses through
 * SetObjectValue. On the way out, GetObjectValue chooses ScalarOf, VectorOf or ItemsToArray, then
 * ShapeArray restores a matrix's two dimensions. Decimals and DateTimes cross as invariant-culture
 * text, and every native vector made with @new is tidied and deleted with the size it was
 * allocated with.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // The converters SetObjectArray and SetObjectMatrix dispatch to. Each rank-1 converter reads the array's rank, so its
    // rank-2 twin forwards to it.
    internal static void SetInt16ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        // Every typed converter runs the same three steps. It allocates and initialises a native
        // vector, pushes the elements in foreach order, then lets SetVectorByRank give the vector
        // to the holder. Foreach order is row-major for a matrix, so a [2,3] array pushes [0,0],
        // [0,1], [0,2], [1,0] and so on. Ownership of the vector passes to SetVectorByRank, which
        // tidies and deletes it, so the converter never frees it itself.
        std.ShortVector* vector = ShortVectorInit((std.ShortVector*)@new(12));
        // The cast to Array throws InvalidCastException if objValue is not an array. Each element
        // is then unboxed to short, so passing an int[] here also throws, because a boxed int
        // cannot be unboxed as short.
        PushItems<short, std.ShortVector>((Array)objValue, vector, &ShortVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetInt16Array, &SetInt16Matrix, &ShortVectorTidy);
    }

    internal static void SetInt16MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetInt16ArrayFromObject(objValue, pPBValue);
    }

    internal static void SetUInt16ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.UShortVector* vector = UShortVectorInit((std.UShortVector*)@new(12));
        PushItems<ushort, std.UShortVector>((Array)objValue, vector, &UShortVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetUInt16Array, &SetUInt16Matrix, &UShortVectorTidy);
    }

    internal static void SetUInt16MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetUInt16ArrayFromObject(objValue, pPBValue);
    }

    internal static void SetInt32ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.ValueVector* vector = ValueVectorInit((std.ValueVector*)@new(12));
        PushItems<int, std.ValueVector>((Array)objValue, vector, &ValueVectorPushBack);
        // Int32 values go through the Type2 setters, and ScalarOf and VectorOf read them back
        // under code 2 as int.
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetType2Array, &SetType2Matrix, &ValueVectorTidy);
    }

    internal static void SetInt32MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetInt32ArrayFromObject(objValue, pPBValue);
    }

    internal static void SetUInt32ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.UIntVector* vector = UIntVectorInit((std.UIntVector*)@new(12));
        PushItems<uint, std.UIntVector>((Array)objValue, vector, &UIntVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetUInt32Array, &SetUInt32Matrix, &UIntVectorTidy);
    }

    internal static void SetUInt32MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetUInt32ArrayFromObject(objValue, pPBValue);
    }

    internal static void SetInt64ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.LongVector* vector = LongVectorInit((std.LongVector*)@new(12));
        PushItems<long, std.LongVector>((Array)objValue, vector, &LongVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetInt64Array, &SetInt64Matrix, &LongVectorTidy);
    }

    internal static void SetInt64MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetInt64ArrayFromObject(objValue, pPBValue);
    }

    /// <summary>
    /// Code 20 has no unsigned form: the bits go in as long, so values above long.MaxValue come
    /// back negative.
    /// </summary>
    internal static void SetUInt64ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.LongVector* vector = LongVectorInit((std.LongVector*)@new(12));
        foreach (ulong item in (Array)objValue)
        {
            // In the default unchecked context this cast keeps the bits unchanged: ulong.MaxValue
            // becomes -1, and 2^63 becomes long.MinValue.
            long value = (long)item;
            LongVectorPushBack(vector, &value);
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetInt64Array, &SetInt64Matrix, &LongVectorTidy);
    }

    internal static void SetUInt64MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetUInt64ArrayFromObject(objValue, pPBValue);
    }

    internal static void SetSingleArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.FloatVector* vector = FloatVectorInit((std.FloatVector*)@new(12));
        PushItems<float, std.FloatVector>((Array)objValue, vector, &FloatVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetSingleArray, &SetSingleMatrix, &FloatVectorTidy);
    }

    internal static void SetSingleMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetSingleArrayFromObject(objValue, pPBValue);
    }

    internal static void SetDoubleArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.DoubleVector* vector = DoubleVectorInit((std.DoubleVector*)@new(12));
        PushItems<double, std.DoubleVector>((Array)objValue, vector, &DoubleVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetDoubleArray, &SetDoubleMatrix, &DoubleVectorTidy);
    }

    internal static void SetDoubleMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetDoubleArrayFromObject(objValue, pPBValue);
    }

    /// <summary>
    /// Code 7 keeps a bool as an int: 1 for true, 0 for false.
    /// </summary>
    internal static void SetBooleanArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.ValueVector* vector = ValueVectorInit((std.ValueVector*)@new(12));
        foreach (bool item in (Array)objValue)
        {
            int value = 0;
            if (item)
            {
                value = 1;
            }
            ValueVectorPushBack(vector, &value);
        }
        // The Boolean setters take the same ValueVector of ints as Int32. BooleansOf reads them
        // back, and any non-zero int becomes true.
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetBooleanArray, &SetBooleanMatrix, &ValueVectorTidy);
    }

    internal static void SetBooleanMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetBooleanArrayFromObject(objValue, pPBValue);
    }

    internal static void SetCharArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.CharVector* vector = CharVectorInit((std.CharVector*)@new(12));
        PushItems<char, std.CharVector>((Array)objValue, vector, &CharVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetCharArray, &SetCharMatrix, &CharVectorTidy);
    }

    internal static void SetCharMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetCharArrayFromObject(objValue, pPBValue);
    }

    internal static void SetByteArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.ByteVector* vector = ByteVectorInit((std.ByteVector*)@new(12));
        PushItems<byte, std.ByteVector>((Array)objValue, vector, &ByteVectorPushBack);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetByteArray, &SetByteMatrix, &ByteVectorTidy);
    }

    internal static void SetByteMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetByteArrayFromObject(objValue, pPBValue);
    }

    internal static void SetStringArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.StringVector* vector = StringVectorInit((std.StringVector*)@new(12));
        // A null string element goes through PushText as empty text, so TextsOf later returns ""
        // for it, not null.
        foreach (string item in (Array)objValue)
        {
            PushText(vector, item);
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetStringArray, &SetStringMatrix, &StringVectorTidy);
    }

    internal static void SetStringMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetStringArrayFromObject(objValue, pPBValue);
    }

    internal static void SetDecimalArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.StringVector* vector = StringVectorInit((std.StringVector*)@new(12));
        foreach (decimal item in (Array)objValue)
        {
            // DecimalText uses the invariant culture, so 1234.5m is always written as "1234.5" and
            // 1.50m as "1.50", whatever the thread culture is, and ParseDecimal reads the same
            // form back.
            PushText(vector, DecimalText(item));
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetType5TextArray, &SetType5TextMatrix, &StringVectorTidy);
    }

    internal static void SetDecimalMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetDecimalArrayFromObject(objValue, pPBValue);
    }

    internal static void SetDateTimeArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        std.StringVector* vector = StringVectorInit((std.StringVector*)@new(12));
        foreach (DateTime item in (Array)objValue)
        {
            // Each DateTime is written as fixed-format text under the code 14 setters. When read
            // back, codes 12, 13 and 14 are all parsed by ParseDateTime.
            PushText(vector, DateTimeText(item));
        }
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetType14TextArray, &SetType14TextMatrix, &StringVectorTidy);
    }

    internal static void SetDateTimeMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetDateTimeArrayFromObject(objValue, pPBValue);
    }

    /// <summary>
    /// byte[][] and byte[,][]: each byte array is one blob; a null one goes in empty.
    /// </summary>
    internal static void SetBlobArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        // A single scratch byte vector serves every element. Each pass overwrites it with
        // ByteVectorAssignRange before BlobVectorPushBack, and it is tidied and deleted once,
        // after the loop. The blob vector itself passes to SetVectorByRank.
        std.BlobVector* vector = BlobVectorInit((std.BlobVector*)@new(12));
        std.ByteVector* blob = ByteVectorInit((std.ByteVector*)@new(12));
        foreach (byte[] item in (Array)objValue)
        {
            uint length = 0;
            if (null != item)
            {
                length = (uint)item.Length;
            }
            // fixed on a null byte[] yields a null pointer, and that pointer is passed with length
            // 0.
            fixed (byte* bytes = item)
            {
                ByteVectorAssignRange(blob, bytes, length);
            }
            BlobVectorPushBack(vector, blob);
        }
        ByteVectorTidy(blob);
        delete(blob, 12);
        SetVectorByRank(pPBValue, (Array)objValue, vector, &SetBlobArray, &SetBlobMatrix, &BlobVectorTidy);
    }

    internal static void SetBlobMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        SetBlobArrayFromObject(objValue, pPBValue);
    }

    internal static void SetNullableDateTimeArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        // A nullable element may be null, so these arrays cannot be flattened into a typed vector.
        // ArrayToItems is used instead, with the code that ScalarOf maps to the same element type.
        // The array and matrix forms pass identical arguments because ArrayToItems reads the rank
        // itself.
        ArrayToItems(objValue, pPBValue, 14);
    }

    internal static void SetNullableDateTimeMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 14);
    }

    internal static void SetNullableByteArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 21);
    }

    internal static void SetNullableByteMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 21);
    }

    internal static void SetNullableCharArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 18);
    }

    internal static void SetNullableCharMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 18);
    }

    internal static void SetNullableInt16ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 1);
    }

    internal static void SetNullableInt16MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 1);
    }

    internal static void SetNullableUInt16ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 9);
    }

    internal static void SetNullableUInt16MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 9);
    }

    internal static void SetNullableInt32ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 2);
    }

    internal static void SetNullableInt32MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 2);
    }

    internal static void SetNullableUInt32ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 10);
    }

    internal static void SetNullableUInt32MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 10);
    }

    internal static void SetNullableInt64ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void SetNullableInt64MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void SetNullableUInt64ArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        // UInt64 shares code 20 with Int64, so these elements come back from ItemsToArray as long?
        // values, with the same bit reinterpretation as the non-nullable converter.
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void SetNullableUInt64MatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 20);
    }

    internal static void SetNullableSingleArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 3);
    }

    internal static void SetNullableSingleMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 3);
    }

    internal static void SetNullableDoubleArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 4);
    }

    internal static void SetNullableDoubleMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 4);
    }

    internal static void SetNullableDecimalArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 5);
    }

    internal static void SetNullableDecimalMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 5);
    }

    internal static void SetNullableBooleanArrayFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 7);
    }

    internal static void SetNullableBooleanMatrixFromObject(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        ArrayToItems(objValue, pPBValue, 7);
    }

    /// <summary>
    /// Pushes the array's elements, row-major, onto the vector as they are.
    /// </summary>
    internal static void PushItems<T, TVector>(Array array, TVector* vector, delegate*<TVector*, T*, void> push)
        where T : unmanaged where TVector : unmanaged
    {
        // Each element is unboxed to T and copied to a local so that its address can be passed to
        // push. An element of any other type throws InvalidCastException, and nothing is pushed
        // for it.
        foreach (T item in array)
        {
            T value = item;
            push(vector, &value);
        }
    }

    /// <summary>
    /// A null text goes in as an empty one.
    /// </summary>
    internal static void PushText(std.StringVector* vector, string text)
    {
        // The wide string is a temporary. It is created and initialised, filled, pushed, then
        // deallocated and deleted with the same size of 24 that @new received.
        std.WideString* item = (std.WideString*)@new(24);
        StringTidyInit(item);
        uint length = 0;
        if (null != text)
        {
            length = (uint)text.Length;
        }
        // fixed on a null string yields a null pointer, which StringAssign receives together with
        // length 0.
        fixed (char* chars = text)
        {
            StringAssign(item, chars, length);
        }
        StringVectorPushBack(vector, item);
        StringTidyDeallocate(item);
        delete(item, 24);
    }

    internal static void SetVectorByRank<TVector>(DotNetNS.IPBValue* pPBValue, Array array, TVector* vector,
        delegate*<DotNetNS.CPBValue*, TVector*, int, void> setArray,
        delegate*<DotNetNS.CPBValue*, TVector*, uint, uint, int, void> setMatrix, delegate*<TVector*, void> tidy)
        where TVector : unmanaged
    {
        // Any rank other than 1 goes to the matrix setter with the lengths of the first two
        // dimensions. For example, a [2,3] array passes rows 2 and cols 3 along with the six
        // pushed elements.
        if (1 == array.Rank)
        {
            setArray((DotNetNS.CPBValue*)pPBValue, vector, 0);
        }
        else
        {
            setMatrix((DotNetNS.CPBValue*)pPBValue, vector, (uint)array.GetLength(0), (uint)array.GetLength(1), 0);
        }
        // Tidy and delete run after the setter on every call, so the setter must not keep this
        // vector. The size 12 matches the @new(12) that every caller in this file allocates with.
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
        std.ValueVector* items = ValueVectorInit((std.ValueVector*)@new(12));
        // Foreach over an Array yields boxed elements. A nullable element that has a value boxes
        // as its underlying type, so SetObjectValue sees a plain int or DateTime, and an empty
        // nullable arrives as null.
        foreach (object element in array)
        {
            DotNetNS.CPBValue* item = CreateValue();
            if (null == element)
            {
                // A null element still gets the array's type code, so the holder is typed.
                // GetObjectValue returns null for it because it tests the null word before
                // anything else.
                SetValueType(item, nType);
                SetNull(item);
            }
            else
            {
                // A non-null element sets its own type through SetObjectValue. A UInt64 element,
                // for example, is written with SetInt64.
                SetObjectValue(element, (DotNetNS.IPBValue*)item);
            }
            int address = (int)item;
            ValueVectorPushBack(items, &address);
        }
        // Rows always come from GetLength(0). An int?[] of length 5 gives rank 1, rows 5 and cols
        // 0. A [2,3] array gives rank 2, rows 2 and cols 3, with six holders in the list.
        uint cols = 0;
        if (2 == array.Rank)
        {
            cols = (uint)array.GetLength(1);
        }
        InitArrayValue((DotNetNS.CPBValue*)pPBValue, nType, 0, 0, array.Rank, (uint)array.GetLength(0), cols);
        SetArrayValue((DotNetNS.CPBValue*)pPBValue, items);
        // Only the list vector is tidied and deleted here; the holders created above are not freed
        // by this method.
        ValueVectorTidy(items);
        delete(items, 12);
    }

    /// <summary>
    /// Puts any .NET value into the holder: null sets the null word, an array goes to SetObjectArrayOrMatrix, a
    /// scalar to its setter, and any other object is registered by RegisterRealObject with its handle in the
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
        // Type matching is exact. An enum value's type is its enum type, not its underlying
        // integer, so it falls through to RegisterRealObject like any other object. Arrays are
        // tested before every scalar type.
        if (type.IsArray)
            SetObjectArrayOrMatrix(objValue, pPBValue);
        else if (type == typeof(short))
            SetInt16(s, (short)objValue, 0);
        else if (type == typeof(ushort))
            SetUInt16(s, (ushort)objValue, 0);
        else if (type == typeof(int))
            SetType2(s, (int)objValue, 0);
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
            SetUInt64Value(s, RegisterRealObject(objValue, type), 0);
    }

    /// <summary>
    /// The callers here never pass null text. SetObjectValue returns early for null, and
    /// DecimalText and DateTimeText always return a string.
    /// </summary>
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
        // decimal.Parse throws FormatException for text it cannot read, so a holder with malformed
        // code 5 text makes GetObjectValue throw.
        return decimal.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Microseconds are kept; the tick below them is dropped.
    /// </summary>
    internal static string DateTimeText(DateTime value)
    {
        // The fixed digits and the invariant culture keep the text independent of the thread
        // culture. A seconds fraction of .1234567 is written as .123456, because the f specifiers
        // truncate. No zone or Kind is written.
        return value.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
    }

    internal static DateTime ParseDateTime(string text)
    {
        // Because no zone is written, the parsed value comes back with Kind Unspecified, whatever
        // Kind was written. Unreadable text throws FormatException.
        return DateTime.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The holder's value as a .NET object, the inverse of SetObjectValue. A 1-D array comes back
    /// as T[] and a matrix as T[rows, cols]; a non-empty +32 list as an array of the nullable
    /// element type, where a null item (or a null slot) is null. Code 20 comes back as long, a
    /// SQLCA as the value of its VARIANT.
    /// </summary>
    internal static object GetObjectValue(DotNetNS.IPBValue* pValue)
    {
        DotNetNS.CPBValue* s = (DotNetNS.CPBValue*)pValue;
        // The null word is tested first, so a typed null item from ArrayToItems returns null
        // rather than a default value.
        if (0 != GetIsNull(s))
        {
            return null;
        }
        if (0 == GetIsArray(s))
        {
            return ScalarOf(s);
        }
        // GetArrayValue writes only the low word of the pointer.
        std.ValueVector* items = null;
        GetArrayValue(s, &items);
        // A non-empty item list holds per-element holders, the form ArrayToItems writes. An empty
        // list, which includes an empty nullable array, falls through to the typed vector that
        // VectorOf reads for the holder's code.
        if (0 != ValueVectorSize(items))
        {
            return ShapeArray(s, ItemsToArray(s, items));
        }
        return ShapeArray(s, VectorOf(s));
    }

    internal static object ScalarOf(DotNetNS.CPBValue* s)
    {
        char* text;
        // Each case reads into a local of the matching width and returns it boxed, so code 1 gives
        // a boxed short and code 9 a boxed ushort. Codes 12, 13 and 14 all become DateTime, and an
        // unknown code returns null.
        switch (GetValueType(s))
        {
            case 1: { short value; GetInt16(s, &value); return value; }
            case 9: { ushort value; GetUInt16(s, &value); return value; }
            case 2: { int value; GetType2(s, &value); return value; }
            case 19: { int value; GetInt32(s, &value); return value; }
            case 10: { uint value; GetUInt32(s, &value); return value; }
            case 20: { long value; GetInt64(s, &value); return value; }
            case 3: { float value; GetSingle(s, &value); return value; }
            case 4: { double value; GetDouble(s, &value); return value; }
            // The Boolean is stored as an int, and any non-zero value is true.
            case 7: { int value; GetBoolean(s, &value); return 0 != value; }
            case 21: { byte value; GetByte(s, &value); return value; }
            case 18: { char value; GetChar(s, &value); return value; }
            case 11: { std.ByteVector* value; GetBlob(s, &value); return BytesOf(value); }
            case 16539: { tagVARIANT* value; GetSqlca(s, &value); return Marshal.GetObjectForNativeVariant((IntPtr)value); }
            case 5: GetType5Text(s, &text); return ParseDecimal(new string(text));
            case 12: GetType12Text(s, &text); return ParseDateTime(new string(text));
            case 13: GetType13Text(s, &text); return ParseDateTime(new string(text));
            case 14: GetType14Text(s, &text); return ParseDateTime(new string(text));
            case 6: GetString(s, &text); return new string(text);
            case 16749:
                // This code keeps a handle in the UInt64 slot, the slot SetObjectValue fills from
                // RegisterRealObject. A CDotNetObjectReal wrapper is unwrapped through
                // GetDotNetClass. Any other registered object, or null, is returned as it is.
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
        // v is a single untyped out slot shared by every case. Each getter writes its vector's
        // address into it, and the matching Size function gives the count. An unknown code returns
        // null, which ShapeArray passes through unchanged.
        void* v = null;
        switch (GetValueType(s))
        {
            case 1:
                GetInt16Array(s, (std.ShortVector**)&v);
                return VectorToArray<short>(v, ShortVectorSize((std.ShortVector*)v));
            case 9:
                GetUInt16Array(s, (std.UShortVector**)&v);
                return VectorToArray<ushort>(v, UShortVectorSize((std.UShortVector*)v));
            case 2:
                GetType2Array(s, (std.ValueVector**)&v);
                return VectorToArray<int>(v, ValueVectorSize((std.ValueVector*)v));
            case 19:
                GetInt32Array(s, (std.IntVector**)&v);
                return VectorToArray<int>(v, IntVectorSize((std.IntVector*)v));
            case 10:
                GetUInt32Array(s, (std.UIntVector**)&v);
                return VectorToArray<uint>(v, UIntVectorSize((std.UIntVector*)v));
            case 20:
                GetInt64Array(s, (std.LongVector**)&v);
                return VectorToArray<long>(v, LongVectorSize((std.LongVector*)v));
            case 3:
                GetSingleArray(s, (std.FloatVector**)&v);
                return VectorToArray<float>(v, FloatVectorSize((std.FloatVector*)v));
            case 4:
                GetDoubleArray(s, (std.DoubleVector**)&v);
                return VectorToArray<double>(v, DoubleVectorSize((std.DoubleVector*)v));
            case 7:
                // The Booleans are stored as ints, so they need BooleansOf rather than a raw copy
                // into bool.
                GetBooleanArray(s, (std.ValueVector**)&v);
                return BooleansOf((std.ValueVector*)v);
            case 21:
                GetByteArray(s, (std.ByteVector**)&v);
                return BytesOf((std.ByteVector*)v);
            case 18:
                GetCharArray(s, (std.CharVector**)&v);
                return VectorToArray<char>(v, CharVectorSize((std.CharVector*)v));
            case 11:
                GetBlobArray(s, (std.BlobVector**)&v);
                return BlobsOf((std.BlobVector*)v);
            case 6:
                GetStringArray(s, (std.StringVector**)&v);
                return TextsOf((std.StringVector*)v);
            case 5:
                GetType5TextArray(s, (std.StringVector**)&v);
                return DecimalsOf((std.StringVector*)v);
            case 12:
                GetType12TextArray(s, (std.StringVector**)&v);
                return DateTimesOf((std.StringVector*)v);
            case 13:
                GetType13TextArray(s, (std.StringVector**)&v);
                return DateTimesOf((std.StringVector*)v);
            case 14:
                GetType14TextArray(s, (std.StringVector**)&v);
                return DateTimesOf((std.StringVector*)v);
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
        // The vector's first word is read as the address of its first element. With count 0
        // nothing beyond that word is read, and the result is an empty array. The elements are
        // copied into a managed array, so the result does not depend on the native vector
        // afterwards.
        T* first = (T*)(*(int*)vector);
        for (uint i = 0; i < count; i++)
        {
            items[i] = first[i];
        }
        return items;
    }

    internal static byte[] BytesOf(std.ByteVector* vector)
    {
        // One helper serves both a code 21 byte array and each single blob, since both are byte
        // vectors.
        return VectorToArray<byte>(vector, ByteVectorSize(vector));
    }

    internal static bool[] BooleansOf(std.ValueVector* vector)
    {
        uint count = ValueVectorSize(vector);
        bool[] items = new bool[count];
        // The same first-word rule applies here. Each element is a 4-byte int: 0 gives false, and
        // 1 or any other value gives true.
        int* first = (int*)(*(int*)vector);
        for (uint i = 0; i < count; i++)
        {
            items[i] = 0 != first[i];
        }
        return items;
    }

    internal static byte[][] BlobsOf(std.BlobVector* vector)
    {
        uint count = BlobVectorSize(vector);
        byte[][] items = new byte[count][];
        for (uint i = 0; i < count; i++)
        {
            // Each blob goes through BytesOf, so a blob written empty from a null byte[] comes
            // back as byte[0], not null.
            items[i] = BytesOf(BlobVectorItemAt(vector, i));
        }
        return items;
    }

    internal static string TextOf(std.WideString* s)
    {
        // The length is read as an int at byte offset 16 of the string object rather than found by
        // a terminator, so the text keeps any embedded NUL characters.
        return new string(StringText(s), 0, *(int*)((byte*)s + 16));
    }

    internal static string[] TextsOf(std.StringVector* vector)
    {
        uint count = StringVectorSize(vector);
        string[] items = new string[count];
        for (uint i = 0; i < count; i++)
        {
            items[i] = TextOf(StringVectorItemAt(vector, i));
        }
        return items;
    }

    internal static decimal[] DecimalsOf(std.StringVector* vector)
    {
        uint count = StringVectorSize(vector);
        decimal[] items = new decimal[count];
        for (uint i = 0; i < count; i++)
        {
            // Each text is parsed with the invariant culture. One malformed entry throws, and no
            // partial array is returned.
            items[i] = ParseDecimal(TextOf(StringVectorItemAt(vector, i)));
        }
        return items;
    }

    internal static DateTime[] DateTimesOf(std.StringVector* vector)
    {
        uint count = StringVectorSize(vector);
        DateTime[] items = new DateTime[count];
        for (uint i = 0; i < count; i++)
        {
            items[i] = ParseDateTime(TextOf(StringVectorItemAt(vector, i)));
        }
        return items;
    }

    /// <summary>
    /// The +32 list's items as an array of the type code's nullable element type.
    /// </summary>
    internal static Array ItemsToArray(DotNetNS.CPBValue* s, std.ValueVector* items)
    {
        // A code not listed keeps the element type object, so the array still accepts any value.
        // Codes 2 and 19 share int?, and codes 12 to 14 share DateTime?. Code 6 maps to string and
        // code 11 to byte[], which already allow null.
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
        // Array.CreateInstance fills every slot with null, so a zero item address is simply
        // skipped and stays null.
        Array array = Array.CreateInstance(type, (int)count);
        for (uint i = 0; i < count; i++)
        {
            int item = *ValueVectorItemAt(items, i);
            if (0 != item)
            {
                // GetObjectValue recurses on each holder. SetValue accepts the boxed underlying
                // value in a nullable slot, such as a boxed short in a short? array. The result
                // stays flat until ShapeArray builds the matrix.
                array.SetValue(GetObjectValue((DotNetNS.IPBValue*)item), i);
            }
        }
        return array;
    }

    /// <summary>
    /// A matrix holder's flat items as [rows, cols], row-major; anything else is returned as is.
    /// </summary>
    internal static Array ShapeArray(DotNetNS.CPBValue* s, Array items)
    {
        // Null items or a holder that is not two-dimensional return unchanged, so a 1-D result
        // stays T[].
        if (null == items || 0 == IsTwoDimensional(s))
        {
            return items;
        }
        int cols = (int)GetCols(s);
        Array matrix = Array.CreateInstance(items.GetType().GetElementType(), (int)GetRows(s), cols);
        for (int i = 0; i < matrix.Length; i++)
        {
            // The flat index splits by cols. With rows 2 and cols 3, index 4 goes to [1,1] and
            // index 5 to [1,2]. If cols is 0, matrix.Length is 0, so the loop never divides.
            matrix.SetValue(items.GetValue(i), i / cols, i % cols);
        }
        return matrix;
    }
}
