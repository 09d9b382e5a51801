/*
 * Drives Module1's value-holder API at the byte level, reading 4-byte words at fixed offsets
 * inside a holder and its vectors to see what each setter stored. A vector is read as a begin word
 * at offset 0 and an end word at offset 4, so its byte length is their difference; addresses are
 * read as ints throughout. Each array kind is a row of code, vector offset inside the holder, item
 * size and typed setter and getter pointers, and PushItem fills a vector with items derived from
 * an index. Getters are graded through Outcome, which requires a refusing getter to leave a
 * sentinel output untouched.
 */
using System;
using System.Collections.Generic;
using DotNetNS;
using Xunit;

public unsafe class HolderTests
{
    // Array setter, matrix setter and array getter are kept as void* and cast at the call: a static field
    // typed as a function pointer to function pointer aborts Mono 6.8; plain delegate*<...> calls work.
    class ArrayKind { public int Code, Offset, ItemSize; public void* SetArray, SetMatrix, GetArray; }

    /// <summary>
    /// Reads the int at a byte offset; addresses are 4 bytes here, so the same helper reads
    /// pointers.
    /// </summary>
    static int Word(void* p, int offset) { return *(int*)((byte*)p + offset); }
    /// <summary>
    /// A vector's first word is the address of its first item, and items here are 4 bytes wide.
    /// </summary>
    static int Item(void* vector, int i) { return Word((void*)Word(vector, 0), i * 4); }
    /// <summary>
    /// Word 16 of a WideString holds its length in chars; the text is cut by that length, not at a
    /// terminator.
    /// </summary>
    static string TextOf(std.WideString* str) { return new string(Module1.StringText(str), 0, Word(str, 16)); }
    static string ItemText(int i) { return new string((char)('a' + i), i % 7 * 3); } // 0 to 18 chars

    // 1: value read back, 0: refused with the output untouched, -1: wrong.
    static int Outcome(int result, bool untouched, bool matched)
    {
        // A refusal counts only if the getter returned 0 and left its output unchanged; anything
        // else, including a 1 with a wrong value, is -1.
        if (result == 0 && untouched) return 0;
        if (result == 1 && matched) return 1;
        return -1;
    }

    static int ReadScalar<T>(delegate*<CPBValue*, T*, int> getter, CPBValue* s, T want) where T : unmanaged
    {
        // The output starts at default and every wanted value passed in is nonzero, so a default
        // afterwards marks an untouched output.
        T value = default;
        int result = getter(s, &value);
        return Outcome(result, value.Equals(default(T)), value.Equals(want));
    }

    // Compares two vectors item by item: 24-byte items as strings, 12-byte items as blobs.
    static bool Same(void* a, void* b, int size)
    {
        // cb is a's length in bytes, end minus begin; both vectors must have the same length
        // before items are compared.
        int cb = Word(a, 4) - Word(a, 0), step = 1;
        if (cb != Word(b, 4) - Word(b, 0)) return false;
        // Strings step by 24 bytes and blobs by 12, one item per step; every other kind compares
        // byte by byte.
        if (size == 24 || size == 12) step = size;
        for (int i = 0; i < cb; i += step)
        {
            byte* x = (byte*)Word(a, 0) + i, y = (byte*)Word(b, 0) + i;
            // A blob item is itself a byte vector, so the compare recurses with item size 1.
            if (size == 24) { if (TextOf((std.WideString*)x) != TextOf((std.WideString*)y)) return false; }
            else if (size == 12) { if (!Same(x, y, 1)) return false; }
            else if (*x != *y) return false;
        }
        return true;
    }

    /// <summary>
    /// Code 14 also serves as the fallback for any code not listed; every call passes 1 as the last
    /// argument.
    /// </summary>
    static void SetTextPointer(CPBValue* s, int code, char* text)
    {
        switch (code)
        {
            case 6: Module1.SetString(s, text, 1); break;
            case 5: Module1.SetType5Text(s, text, 1); break;
            case 12: Module1.SetType12Text(s, text, 1); break;
            case 13: Module1.SetType13Text(s, text, 1); break;
            default: Module1.SetType14Text(s, text, 1); break;
        }
    }

    static void SetText(CPBValue* s, int code, string text)
    {
        fixed (char* pText = text) SetTextPointer(s, code, pText);
    }

    static char* GetTextPointer(CPBValue* s, int code, out int result)
    {
        // (char*)1 is a sentinel, so CheckText can tell whether a refusing getter left the output
        // alone.
        char* pText = (char*)1;
        switch (code)
        {
            case 6: result = Module1.GetString(s, &pText); break;
            case 5: result = Module1.GetType5Text(s, &pText); break;
            case 12: result = Module1.GetType12Text(s, &pText); break;
            case 13: result = Module1.GetType13Text(s, &pText); break;
            default: result = Module1.GetType14Text(s, &pText); break;
        }
        return pText;
    }

    static int CheckText(CPBValue* s, int code, string text)
    {
        char* pText = GetTextPointer(s, code, out int result);
        // The text is read up to its terminator only when the getter reported success.
        return Outcome(result, pText == (char*)1, result == 1 && new string(pText) == text);
    }

    /// <summary>
    /// V ties the three function pointers to one vector type, so a mismatched triple fails to
    /// compile before they are stored untyped.
    /// </summary>
    static ArrayKind MakeArrayKind<V>(int code, int offset, int itemSize, delegate*<CPBValue*, V*, int, void> setArray,
        delegate*<CPBValue*, V*, uint, uint, int, void> setMatrix, delegate*<CPBValue*, V**, int> getArray) where V : unmanaged
    {
        return new ArrayKind { Code = code, Offset = offset, ItemSize = itemSize, SetArray = setArray, SetMatrix = setMatrix, GetArray = getArray };
    }

    /// <summary>
    /// newStorage is forwarded to the setter unchanged.
    /// </summary>
    static void SetArray(ArrayKind kind, CPBValue* s, void* vector, int newStorage)
    {
        ((delegate*<CPBValue*, void*, int, void>)kind.SetArray)(s, vector, newStorage);
    }

    static int GetArray(ArrayKind kind, CPBValue* s, void** ppVector)
    {
        return ((delegate*<CPBValue*, void**, int>)kind.GetArray)(s, ppVector);
    }

    /// <summary>
    /// Appends an item computed from i to this code's vector; holder is the holder that owns the
    /// vector, and blobs and texts are built in its scratch slots first. Examples: code 1 with i =
    /// 5 gives 2500, code 20 with i = 1 gives (1 &lt;&lt; 40) | 7, and code 21 with i = 10 wraps
    /// 260 to 4.
    /// </summary>
    static void PushItem(int code, CPBValue* holder, void* vector, int i)
    {
        short sItem; ushort usItem; int nItem; uint uItem; long llItem; float fItem; double dItem; byte bItem; char chItem;
        switch (code)
        {
            case 1: sItem = (short)(i * 1000 - 2500); Module1.ShortVectorPushBack((std.ShortVector*)vector, &sItem); break;
            case 9: usItem = (ushort)(60000 + i); Module1.UShortVectorPushBack((std.UShortVector*)vector, &usItem); break;
            case 2: nItem = i * -70001; Module1.ValueVectorPushBack((std.ValueVector*)vector, &nItem); break;
            case 10: uItem = 4000000000u + (uint)i; Module1.UIntVectorPushBack((std.UIntVector*)vector, &uItem); break;
            case 20: llItem = (long)i << 40 | 7; Module1.LongVectorPushBack((std.LongVector*)vector, &llItem); break;
            // The int vector at +128 has the 4-byte layout of a ValueVector, so ValueVectorPushBack builds it.
            case 19: nItem = i * 12345; Module1.ValueVectorPushBack((std.ValueVector*)vector, &nItem); break;
            case 3: fItem = i * 1.5f; Module1.FloatVectorPushBack((std.FloatVector*)vector, &fItem); break;
            case 4: dItem = i / 3.0; Module1.DoubleVectorPushBack((std.DoubleVector*)vector, &dItem); break;
            case 7: nItem = i & 1; Module1.ValueVectorPushBack((std.ValueVector*)vector, &nItem); break;
            case 21: bItem = (byte)(250 + i); Module1.ByteVectorPushBack((std.ByteVector*)vector, &bItem); break;
            case 18: chItem = (char)(0x4E00 + i); Module1.CharVectorPushBack((std.CharVector*)vector, &chItem); break;
            // Blob i is the scratch byte vector at +399 after i + 1 pushes.
            case 11:
                bItem = (byte)(i * 9);
                Module1.ByteVectorPushBack((std.ByteVector*)((byte*)holder + 399), &bItem);
                Module1.BlobVectorPushBack((std.BlobVector*)vector, (std.ByteVector*)((byte*)holder + 399));
                break;
            // Every text code pushes from the holder's code-6 string at +255, set to ItemText(i)
            // first, so the items hold the same texts whatever the code.
            default: // 6, 5, 12, 13, 14: text
                SetText(holder, 6, ItemText(i));
                Module1.StringVectorPushBack((std.StringVector*)vector, (std.WideString*)((byte*)holder + 255));
                break;
        }
    }

    /// <summary>
    /// Codes 2 and 7 share the ValueVector layout with 4-byte items; text codes use 24-byte items
    /// and blobs 12-byte items.
    /// </summary>
    static readonly ArrayKind[] Arrays =
    {
        MakeArrayKind<std.ShortVector>(1, 46, 2, &Module1.SetInt16Array, &Module1.SetInt16Matrix, &Module1.GetInt16Array),
        MakeArrayKind<std.UShortVector>(9, 60, 2, &Module1.SetUInt16Array, &Module1.SetUInt16Matrix, &Module1.GetUInt16Array),
        MakeArrayKind<std.ValueVector>(2, 76, 4, &Module1.SetType2Array, &Module1.SetType2Matrix, &Module1.GetType2Array),
        MakeArrayKind<std.UIntVector>(10, 92, 4, &Module1.SetUInt32Array, &Module1.SetUInt32Matrix, &Module1.GetUInt32Array),
        MakeArrayKind<std.LongVector>(20, 112, 8, &Module1.SetInt64Array, &Module1.SetInt64Matrix, &Module1.GetInt64Array),
        MakeArrayKind<std.IntVector>(19, 128, 4, &Module1.SetInt32Array, &Module1.SetInt32Matrix, &Module1.GetInt32Array),
        MakeArrayKind<std.FloatVector>(3, 144, 4, &Module1.SetSingleArray, &Module1.SetSingleMatrix, &Module1.GetSingleArray),
        MakeArrayKind<std.DoubleVector>(4, 164, 8, &Module1.SetDoubleArray, &Module1.SetDoubleMatrix, &Module1.GetDoubleArray),
        MakeArrayKind<std.ValueVector>(7, 216, 4, &Module1.SetBooleanArray, &Module1.SetBooleanMatrix, &Module1.GetBooleanArray),
        MakeArrayKind<std.ByteVector>(21, 229, 1, &Module1.SetByteArray, &Module1.SetByteMatrix, &Module1.GetByteArray),
        MakeArrayKind<std.CharVector>(18, 243, 2, &Module1.SetCharArray, &Module1.SetCharMatrix, &Module1.GetCharArray),
        MakeArrayKind<std.StringVector>(6, 279, 24, &Module1.SetStringArray, &Module1.SetStringMatrix, &Module1.GetStringArray),
        MakeArrayKind<std.StringVector>(5, 200, 24, &Module1.SetType5TextArray, &Module1.SetType5TextMatrix, &Module1.GetType5TextArray),
        MakeArrayKind<std.StringVector>(12, 351, 24, &Module1.SetType12TextArray, &Module1.SetType12TextMatrix, &Module1.GetType12TextArray),
        MakeArrayKind<std.StringVector>(13, 387, 24, &Module1.SetType13TextArray, &Module1.SetType13TextMatrix, &Module1.GetType13TextArray),
        MakeArrayKind<std.StringVector>(14, 315, 24, &Module1.SetType14TextArray, &Module1.SetType14TextMatrix, &Module1.GetType14TextArray),
        MakeArrayKind<std.BlobVector>(11, 411, 12, &Module1.SetBlobArray, &Module1.SetBlobMatrix, &Module1.GetBlobArray),
    };

    /// <summary>
    /// Nineteen codes: the seventeen array kinds above, plus 16539 set from a VARIANT and 16749 set
    /// from a raw 64-bit value.
    /// </summary>
    static readonly int[] ScalarCodes = { 1, 9, 2, 10, 20, 19, 3, 4, 7, 21, 18, 11, 6, 5, 12, 13, 14, 16539, 16749 };

    static string ScalarText(int code)
    {
        switch (code)
        {
            case 6: return "six";
            case 5: return "1.5";
            case 12: return "";
            case 13: return "13:00";
            default: return "7 chars"; // 14
        }
    }

    /// <summary>
    /// Stores the code's sample value, passing 1 as the flag argument wherever the setter takes
    /// one; GetScalar expects exactly these values.
    /// </summary>
    static void PutScalar(int code, CPBValue* s)
    {
        switch (code)
        {
            case 1: Module1.SetInt16(s, -12, 1); break;
            case 9: Module1.SetUInt16(s, 60001, 1); break;
            case 2: Module1.SetType2(s, -70000, 1); break;
            case 10: Module1.SetUInt32(s, 4000000001u, 1); break;
            case 20: Module1.SetInt64(s, -5000000000000L, 1); break;
            case 19: Module1.SetInt32(s, 123456, 1); break;
            case 3: Module1.SetSingle(s, 1.25f, 1); break;
            case 4: Module1.SetDouble(s, -2.5e300, 1); break;
            case 7: Module1.SetBoolean(s, 1, 1); break;
            case 21: Module1.SetByte(s, 201, 1); break;
            case 18: Module1.SetChar(s, '\u4E2D', 1); break;
            case 11:
                // The blob is built from the bytes 1, 2, 3 in the byte vector at +229, the code 21
                // array slot, and then handed to SetBlob.
                for (byte b = 1; b < 4; b++) Module1.ByteVectorPushBack((std.ByteVector*)((byte*)s + 229), &b);
                Module1.SetBlob(s, (std.ByteVector*)((byte*)s + 229), 1);
                break;
            case 16539:
                long[] sqlca = { 3, 42 };
                fixed (long* pSqlca = sqlca) Module1.SetSqlca(s, (tagVARIANT*)pSqlca);
                break;
            case 16749: Module1.SetUInt64Value(s, 0xFEDCBA9876543210UL, 1); break;
            default: SetText(s, code, ScalarText(code)); break;
        }
    }

    /// <summary>
    /// Reads the value back through the code's own getter and grades it with Outcome: 1 for the
    /// sample value, 0 for a refusal that left the output alone, -1 otherwise.
    /// </summary>
    static int GetScalar(int code, CPBValue* s)
    {
        int result;
        switch (code)
        {
            case 1: return ReadScalar<short>(&Module1.GetInt16, s, -12);
            case 9: return ReadScalar<ushort>(&Module1.GetUInt16, s, 60001);
            case 2: return ReadScalar<int>(&Module1.GetType2, s, -70000);
            case 10: return ReadScalar<uint>(&Module1.GetUInt32, s, 4000000001u);
            case 20: return ReadScalar<long>(&Module1.GetInt64, s, -5000000000000L);
            case 19: return ReadScalar<int>(&Module1.GetInt32, s, 123456);
            case 3: return ReadScalar<float>(&Module1.GetSingle, s, 1.25f);
            case 4: return ReadScalar<double>(&Module1.GetDouble, s, -2.5e300);
            case 7: return ReadScalar<int>(&Module1.GetBoolean, s, 1);
            case 21: return ReadScalar<byte>(&Module1.GetByte, s, 201);
            case 18: return ReadScalar<char>(&Module1.GetChar, s, '\u4E2D');
            case 11:
                std.ByteVector* pBlob = (std.ByteVector*)1;
                result = Module1.GetBlob(s, &pBlob);
                // A stored blob must come back as the holder's own vector at +399, not the source
                // at +229, with the same three bytes.
                return Outcome(result, pBlob == (std.ByteVector*)1, result == 1 && pBlob == (byte*)s + 399
                    && Same(pBlob, (byte*)s + 229, 1) && Word(pBlob, 4) - Word(pBlob, 0) == 3);
            case 16539:
                tagVARIANT* pSqlca = (tagVARIANT*)1;
                result = Module1.GetSqlca(s, &pSqlca);
                // The VARIANT must come back with tag 3 in its first short and 42 at offset 8.
                return Outcome(result, pSqlca == (tagVARIANT*)1, result == 1 && *(short*)pSqlca == 3 && Word(pSqlca, 8) == 42);
            case 16749:
                // This getter returns the value directly with no status, so it can only score 1 or
                // -1, never a refusal.
                if (Module1.GetUInt64Value(s) == 0xFEDCBA9876543210UL) return 1;
                return -1;
            default: return CheckText(s, code, ScalarText(code));
        }
    }

    public static IEnumerable<object[]> ArrayCodes()
    {
        List<object[]> codes = new List<object[]>();
        foreach (ArrayKind kind in Arrays) codes.Add(new object[] { kind.Code });
        return codes;
    }

    [Fact]
    public void StringVectorAppendsCopiesOfItsOwnItemsAcrossGrowth()
    {
        CPBValue* h = Module1.CreateValue();
        // The vector at +279 is the code-6 array slot; its first item is copied from the scalar
        // string at +255.
        std.StringVector* v = (std.StringVector*)((byte*)h + 279);
        SetText(h, 6, "first item, on the heap");
        Module1.StringVectorPushBack(v, (std.WideString*)((byte*)h + 255));
        // Odd rounds copy item 0 and even rounds move item i - 1 into a new last item, which the
        // move must return.
        for (int i = 1; i < 8; i++)
        {
            // Each source is an item of v, so a full vector must copy it before freeing the old storage.
            if (i % 2 == 0) Assert.True(Module1.StringVectorEmplaceBackMove(v, Module1.StringVectorItemAt(v, (uint)i - 1)) == Module1.StringVectorItemAt(v, (uint)i));
            else Module1.StringVectorPushBack(v, Module1.StringVectorItemAt(v, 0));
        }
        Assert.Equal(8u, Module1.StringVectorSize(v));
        // Every item, including those moved from, must still read the original text, so the move
        // leaves its source intact.
        for (uint i = 0; i < 8; i++) Assert.Equal("first item, on the heap", TextOf(Module1.StringVectorItemAt(v, i)));
        // Item 7 is a copy of item 0 and must own a separate text buffer.
        Assert.True(Module1.StringText(Module1.StringVectorItemAt(v, 0)) != Module1.StringText(Module1.StringVectorItemAt(v, 7)));
        Module1.DestroyValue(h);
    }

    [Theory]
    [InlineData(6)] [InlineData(5)] [InlineData(12)] [InlineData(13)] [InlineData(14)]
    public void TextSetterKeepsLongThenShortTextAndItsOwnSuffix(int code)
    {
        CPBValue* s = Module1.CreateValue();
        // A short text set after a long one must read back without leftovers; then the text is set
        // from a pointer two chars into its own current text, so "short" becomes "ort" and the
        // setter must handle a source inside its destination.
        SetText(s, code, "2024-01-31 23:59:59.1234567");
        Assert.Equal(1, CheckText(s, code, "2024-01-31 23:59:59.1234567"));
        SetText(s, code, "short");
        Assert.Equal(1, CheckText(s, code, "short"));
        SetTextPointer(s, code, GetTextPointer(s, code, out _) + 2);
        Assert.Equal(1, CheckText(s, code, "ort"));
        Module1.DestroyValue(s);
    }

    [Fact]
    public void EveryScalarReadsBackAndEveryOtherCodesGetterRefuses()
    {
        // Each code gets a fresh holder marked null and array before PutScalar, so the check below
        // shows what the scalar setter resets: words 12 and 16 must read 0 and word 8 must hold
        // the flag argument, 1 for every setter but the sqlca one, which takes none.
        foreach (int code in ScalarCodes)
        {
            CPBValue* s = Module1.CreateValue();
            Module1.SetNull(s);
            Module1.SetIsArray(s, 1);
            PutScalar(code, s);
            int byRef = 1;
            if (code == 16539) byRef = 0;
            Assert.Equal(new[] { code, byRef, 0, 0, 1 }, new[] { Module1.GetValueType(s), Word(s, 8), Word(s, 12), Word(s, 16), GetScalar(code, s) });
            // 16749 has no type check, so its getter is not asked to refuse.
            foreach (int otherCode in ScalarCodes)
            {
                // Every other code's getter must refuse what this code stored.
                if (otherCode != code && otherCode != 16749) Assert.True(GetScalar(otherCode, s) == 0, otherCode + " read a " + code);
            }
            Module1.DestroyValue(s);
        }
    }

    [Theory]
    [MemberData(nameof(ArrayCodes))]
    public void ArrayAndMatrixKeepItemsShapeAndTheirOwnBuffer(int code)
    {
        // other is the first kind with a different code: the code 9 kind for code 1, the code 1
        // kind for every other code.
        ArrayKind kind = null, other = null;
        foreach (ArrayKind candidate in Arrays)
        {
            if (candidate.Code == code && kind == null) kind = candidate;
            if (candidate.Code != code && other == null) other = candidate;
        }
        CPBValue* six = Module1.CreateValue(), three = Module1.CreateValue(), s = Module1.CreateValue();
        void* v = (byte*)six + kind.Offset, w = (byte*)three + kind.Offset, slot = (byte*)s + kind.Offset, got = null, untouched = (void*)1;
        // Items 0 to 5 go into six's vector and items 10 to 12 into three's; s only ever receives
        // copies.
        for (int i = 0; i < 6; i++) PushItem(code, six, v, i);
        for (int i = 10; i < 13; i++) PushItem(code, three, w, i);
        Module1.SetNull(s);
        SetArray(kind, s, v, 1); // new storage
        int read = GetArray(kind, s, &got), refused = GetArray(other, s, &untouched);
        // Expected: byte lengths of both sources, then s's words: code at 4, flag 1 at 8, 0 at 12,
        // 1 at 16 and 1 at 20 for one dimension, then a read and a refusal. For code 1 the lengths
        // are 12 and 6 bytes.
        Assert.Equal(new[] { 6 * kind.ItemSize, 3 * kind.ItemSize, code, 1, 0, 1, 1, 1, 0 },
            new[] { Word(v, 4) - Word(v, 0), Word(w, 4) - Word(w, 0), Word(s, 4), Word(s, 8), Word(s, 12), Word(s, 16), Word(s, 20), read, refused });
        // The getter must hand back s's own vector at the kind's offset, not the source vector.
        Assert.True(got == slot && untouched == (void*)1 && Same(slot, v, kind.ItemSize));
        ((delegate*<CPBValue*, void*, uint, uint, int, void>)kind.SetMatrix)(s, w, 1, 3, 0); // fewer items, in place
        // After the 1 x 3 matrix call with flag 0, word 8 follows the flag and word 20 reads 2,
        // with 1 row and 3 columns.
        Assert.Equal(new[] { code, 0, 1, 2, 1, 3 }, new[] { Word(s, 4), Word(s, 8), Word(s, 16), Word(s, 20), (int)Module1.GetRows(s), (int)Module1.GetCols(s) });
        Assert.True(Same(slot, w, kind.ItemSize));
        SetArray(kind, s, v, 0); // more items, within capacity
        Assert.True(Same(slot, v, kind.ItemSize));
        // The source is s's own vector, so setting from it must leave the items as they are.
        SetArray(kind, s, slot, 0);
        Assert.True(Same(slot, v, kind.ItemSize));
        Module1.DestroyValue(six);
        Module1.DestroyValue(three);
        Module1.DestroyValue(s);
    }

    [Fact]
    public void ItemListHoldsNestedHoldersAndNulls()
    {
        // a holds an Int32 and b a string; src serves only to build the item list.
        CPBValue* s = Module1.CreateValue(), src = Module1.CreateValue(), a = Module1.CreateValue(), b = Module1.CreateValue();
        Module1.SetInt32(a, 7, 0);
        SetText(b, 6, "nested text on the heap");
        // Items are 4-byte words holding holder addresses, with 0 standing for a null item.
        foreach (int address in new[] { (int)a, 0, (int)b })
        {
            int item = address;
            Module1.ValueVectorPushBack((std.ValueVector*)((byte*)src + 76), &item);
        }
        Module1.SetArrayValue(s, (std.ValueVector*)((byte*)src + 76));
        std.ValueVector* list = (std.ValueVector*)1;
        // Before InitArrayValue, the getter refuses and leaves the output alone.
        Assert.Equal(0, Module1.GetArrayValue(s, &list));
        Assert.True(list == (std.ValueVector*)1);
        Module1.SetNull(s);
        Module1.InitArrayValue(s, 2, 0, 0, 1, 3, 0);
        // This call passes s's own list at +32 as its source, yet a, null and b come back, so the
        // first SetArrayValue stored them there and they survived SetNull and InitArrayValue.
        Module1.SetArrayValue(s, (std.ValueVector*)((byte*)s + 32));
        Assert.Equal(new[] { 0, 1, 3, (int)a, 0, (int)b }, new[] { Module1.GetIsNull(s), Module1.GetArrayValue(s, &list), (int)Module1.ValueVectorSize(list), Item(list, 0), Item(list, 1), Item(list, 2) });
        // b must still read its own text after being listed in s.
        Assert.True(list == (byte*)s + 32 && CheckText(b, 6, "nested text on the heap") == 1);
        Module1.DestroyValue(src);
        Module1.DestroyValue(s);
    }
}
