/*
 * Reads and writes typed values inside a CPBValue holder by raw byte offsets. Every setter writes
 * a type tag at +4 and the by-reference flag at +8, then the shape words: +16 is 0 for single
 * values and 1 for arrays and matrices, +20 is 1 for arrays and 2 for matrices, and +24 and +28
 * hold rows and columns. It then stores the value in a slot kept for that type alone. Slots are
 * packed back to back from +76 up to the VARIANT at +423, so setting one type leaves the other
 * slots' contents in place, and only the tag decides which getter succeeds. Each getter checks the
 * tag and returns 1 with the value or a pointer into the holder, or returns 0 without touching its
 * output.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Marks the holder with tag 2 as a matrix: 2 at +20, the row and column counts at +24 and +28,
    /// and 1 at +16. It then copies the caller's vector of holder pointers into the vector at +76.
    /// The elements are stored flat, and rows and columns are only recorded. For example, a 2 by 3
    /// matrix arrives as one vector of 6 pointers, and the count copied comes from the vector, not
    /// from rows times columns.
    /// </summary>
    internal static void SetType2Matrix(DotNetNS.CPBValue* s, std.ValueVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 2;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        // The target is the holder's own vector, so it is compared by address with the source
        // before anything is copied.
        std.ValueVector* target = (std.ValueVector*)((byte*)s + 76);
        // The copy is skipped when the caller passes the holder's own vector, so the vector is
        // never assigned from itself.
        if (target != vctValue)
        {
            // A vector is read as a begin pointer in its first 4-byte word and an end pointer in
            // its second, so pointers are taken as 32 bits wide. The byte span shifted right by 2
            // gives the count of 4-byte pointers. For example, begin 4000 and end 4016 give 16
            // bytes, which is 4 elements.
            int first = *(int*)vctValue;
            ValueVectorAssignRange(target, (DotNetNS.CPBValue**)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
    }

    /// <summary>
    /// Stores a single unsigned 32-bit value under tag 10 in the 4-byte slot at +88. Zeroing +12
    /// and +16 marks the holder as holding one value, not a collection. +20, +24 and +28 keep
    /// whatever an earlier array or matrix call wrote there.
    /// </summary>
    internal static void SetUInt32(DotNetNS.CPBValue* s, uint unValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 10;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(uint*)((byte*)s + 88) = unValue;
    }

    /// <summary>
    /// Copies the value out only when the tag is 10. On any other tag, *pValue keeps what the
    /// caller had, so the 0 result is the only sign that nothing was read.
    /// </summary>
    internal static int GetUInt32(DotNetNS.CPBValue* s, uint* pValue)
    {
        int result = 0; // value not returned
        if (10 == *(int*)((byte*)s + 4))
        {
            *pValue = *(uint*)((byte*)s + 88);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Shares tag 10 with the scalar setter, so the shape words are what tell them apart: +16
    /// becomes 1 and +20 becomes 1. +20 is written only after the copy. The row and column words at
    /// +24 and +28 are not touched here.
    /// </summary>
    internal static void SetUInt32Array(DotNetNS.CPBValue* s, std.UIntVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 10;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        // The vector slot starts right after the 4-byte scalar at +88 and takes three 4-byte
        // words, ending at +104 where the Int64 slot begins.
        std.UIntVector* target = (std.UIntVector*)((byte*)s + 92);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each element is a 4-byte uint, so the byte span is shifted right by 2. For example,
            // 40 bytes becomes 10 elements.
            UIntVectorAssignRange(target, (uint*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// Returns a pointer to the holder's own vector, not a copy. What the caller sees through it
    /// changes on any later SetUInt32Array or SetUInt32Matrix on the same holder. Only the tag is
    /// checked, so the same getter serves both arrays and matrices.
    /// </summary>
    internal static int GetUInt32Array(DotNetNS.CPBValue* s, std.UIntVector** ppValue)
    {
        int result = 0; // value not returned
        if (10 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.UIntVector*)((byte*)s + 92);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Uses the same vector slot as the array setter but records the matrix shape. Unlike the array
    /// setter it leaves +12 as it was, and it sets +16 before the copy instead of setting +20 after
    /// it. The uint dimensions are cast to int, so their bit patterns are kept even above
    /// int.MaxValue.
    /// </summary>
    internal static void SetUInt32Matrix(DotNetNS.CPBValue* s, std.UIntVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 10;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.UIntVector* target = (std.UIntVector*)((byte*)s + 92);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            UIntVectorAssignRange(target, (uint*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
    }

    /// <summary>
    /// Stores a 64-bit signed value under tag 20 in the 8-byte slot at +104, which follows the end
    /// of the UInt32 vector.
    /// </summary>
    internal static void SetInt64(DotNetNS.CPBValue* s, long nValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 20;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(long*)((byte*)s + 104) = nValue;
    }

    /// <summary>
    /// Reads the 8 bytes at +104 only when the tag is 20, and otherwise leaves *pValue unchanged
    /// and returns 0.
    /// </summary>
    internal static int GetInt64(DotNetNS.CPBValue* s, long* pValue)
    {
        int result = 0; // value not returned
        if (20 == *(int*)((byte*)s + 4))
        {
            *pValue = *(long*)((byte*)s + 104);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 20 array: the long vector lives at +112, right after the 8-byte scalar, and +20 is set
    /// to 1 once the copy is done.
    /// </summary>
    internal static void SetInt64Array(DotNetNS.CPBValue* s, std.LongVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 20;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.LongVector* target = (std.LongVector*)((byte*)s + 112);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each element is 8 bytes, so the span is shifted right by 3. For example, begin 4000
            // and end 4024 give 24 bytes, which is 3 longs.
            LongVectorAssignRange(target, (long*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 3));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// Hands back the address of the holder's long vector at +112 when the tag is 20, whether an
    /// array or a matrix was stored.
    /// </summary>
    internal static int GetInt64Array(DotNetNS.CPBValue* s, std.LongVector** ppValue)
    {
        int result = 0; // value not returned
        if (20 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.LongVector*)((byte*)s + 112);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Records a rows by columns shape for tag 20 and copies the flat long vector into the same
    /// slot the array setter uses.
    /// </summary>
    internal static void SetInt64Matrix(DotNetNS.CPBValue* s, std.LongVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 20;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.LongVector* target = (std.LongVector*)((byte*)s + 112);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            LongVectorAssignRange(target, (long*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 3));
        }
    }

    /// <summary>
    /// Stores a 32-bit signed value under tag 19 at +124, where the long vector ends.
    /// </summary>
    internal static void SetInt32(DotNetNS.CPBValue* s, int lValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 19;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(int*)((byte*)s + 124) = lValue;
    }

    /// <summary>
    /// Returns 1 and the int at +124 only for tag 19.
    /// </summary>
    internal static int GetInt32(DotNetNS.CPBValue* s, int* pValue)
    {
        int result = 0; // value not returned
        if (19 == *(int*)((byte*)s + 4))
        {
            *pValue = *(int*)((byte*)s + 124);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 19 array: the int vector sits at +128, right after the 4-byte scalar, and takes 4-byte
    /// elements.
    /// </summary>
    internal static void SetInt32Array(DotNetNS.CPBValue* s, std.IntVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 19;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.IntVector* target = (std.IntVector*)((byte*)s + 128);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each element is a 4-byte int, so the byte span is shifted right by 2 to get the
            // count.
            IntVectorAssignRange(target, (int*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// Pointer into the holder at +128, valid for as long as the holder and its int vector are not
    /// replaced.
    /// </summary>
    internal static int GetInt32Array(DotNetNS.CPBValue* s, std.IntVector** ppValue)
    {
        int result = 0; // value not returned
        if (19 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.IntVector*)((byte*)s + 128);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form of the tag 19 vector: same slot at +128, with rows and columns recorded at +24
    /// and +28.
    /// </summary>
    internal static void SetInt32Matrix(DotNetNS.CPBValue* s, std.IntVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 19;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.IntVector* target = (std.IntVector*)((byte*)s + 128);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            IntVectorAssignRange(target, (int*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
    }

    /// <summary>
    /// Stores one byte under tag 21 at +228. The byte vector starts at +229 right after it, so that
    /// vector's words are not 4-byte aligned.
    /// </summary>
    internal static void SetByte(DotNetNS.CPBValue* s, byte bValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 21;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *((byte*)s + 228) = bValue;
    }

    /// <summary>
    /// Copies the single byte at +228 out only for tag 21.
    /// </summary>
    internal static int GetByte(DotNetNS.CPBValue* s, byte* pValue)
    {
        int result = 0; // value not returned
        if (21 == *(int*)((byte*)s + 4))
        {
            *pValue = *((byte*)s + 228);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 21 array: copies the caller's byte vector into the slot at +229, then sets +20 to 1.
    /// </summary>
    internal static void SetByteArray(DotNetNS.CPBValue* s, std.ByteVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 21;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.ByteVector* target = (std.ByteVector*)((byte*)s + 229);
        if (target != vctValue)
        {
            // The element size is one byte, so the count is end minus begin with no shift, worked
            // in uint. For example, begin 4000 and end 4010 give 10 bytes.
            uint first = (uint)(*(int*)vctValue);
            ByteVectorAssignRange(target, (byte*)first, (uint)(*(int*)((byte*)vctValue + 4)) - first);
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// Returns the address of the byte vector at +229 for tag 21, for both arrays and matrices.
    /// </summary>
    internal static int GetByteArray(DotNetNS.CPBValue* s, std.ByteVector** ppValue)
    {
        int result = 0; // value not returned
        if (21 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.ByteVector*)((byte*)s + 229);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 21: the same byte vector slot, with the byte span as the element count
    /// and rows and columns only recorded.
    /// </summary>
    internal static void SetByteMatrix(DotNetNS.CPBValue* s, std.ByteVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 21;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.ByteVector* target = (std.ByteVector*)((byte*)s + 229);
        if (target != vctValue)
        {
            uint first = (uint)(*(int*)vctValue);
            ByteVectorAssignRange(target, (byte*)first, (uint)(*(int*)((byte*)vctValue + 4)) - first);
        }
    }

    /// <summary>
    /// Stores a boolean under tag 7 as a 4-byte int at +212. The int is written as given, so any
    /// nonzero value stays exactly what the caller passed.
    /// </summary>
    internal static void SetBoolean(DotNetNS.CPBValue* s, int bValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 7;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(int*)((byte*)s + 212) = bValue;
    }

    /// <summary>
    /// Returns the int at +212 for tag 7. The value is not narrowed to 0 or 1.
    /// </summary>
    internal static int GetBoolean(DotNetNS.CPBValue* s, int* pValue)
    {
        int result = 0; // value not returned
        if (7 == *(int*)((byte*)s + 4))
        {
            *pValue = *(int*)((byte*)s + 212);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Boolean arrays use a vector of holder pointers at +216, not a vector of ints. Each element
    /// is one 4-byte pointer.
    /// </summary>
    internal static void SetBooleanArray(DotNetNS.CPBValue* s, std.ValueVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 7;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.ValueVector* target = (std.ValueVector*)((byte*)s + 216);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // The span of 4-byte pointers is shifted right by 2. For example, 12 bytes gives 3
            // elements.
            ValueVectorAssignRange(target, (DotNetNS.CPBValue**)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 7, gives back the holder's pointer vector at +216.
    /// </summary>
    internal static int GetBooleanArray(DotNetNS.CPBValue* s, std.ValueVector** ppValue)
    {
        int result = 0; // value not returned
        if (7 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.ValueVector*)((byte*)s + 216);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 7: the pointer vector at +216 is filled flat, and the shape words carry
    /// rows and columns.
    /// </summary>
    internal static void SetBooleanMatrix(DotNetNS.CPBValue* s, std.ValueVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 7;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.ValueVector* target = (std.ValueVector*)((byte*)s + 216);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            ValueVectorAssignRange(target, (DotNetNS.CPBValue**)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
    }

    /// <summary>
    /// Stores one 2-byte UTF-16 char under tag 18 at +241. The MarshalAs U2 attribute fixes that
    /// width for callers across the interop boundary.
    /// </summary>
    internal static void SetChar(DotNetNS.CPBValue* s, [MarshalAs(UnmanagedType.U2)] char cValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 18;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(char*)((byte*)s + 241) = cValue;
    }

    /// <summary>
    /// Reads the 2-byte char at +241 only for tag 18.
    /// </summary>
    internal static int GetChar(DotNetNS.CPBValue* s, char* pValue)
    {
        int result = 0; // value not returned
        if (18 == *(int*)((byte*)s + 4))
        {
            *pValue = *(char*)((byte*)s + 241);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 18 array: the char vector sits at +243, right after the 2-byte scalar.
    /// </summary>
    internal static void SetCharArray(DotNetNS.CPBValue* s, std.CharVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 18;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.CharVector* target = (std.CharVector*)((byte*)s + 243);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each char is 2 bytes, so the span is shifted right by 1. For example, begin 4000 and
            // end 4012 give 6 chars.
            CharVectorAssignRange(target, (char*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 1));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 18, returns the address of the char vector at +243.
    /// </summary>
    internal static int GetCharArray(DotNetNS.CPBValue* s, std.CharVector** ppValue)
    {
        int result = 0; // value not returned
        if (18 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.CharVector*)((byte*)s + 243);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 18, using the same char vector slot with the shape recorded.
    /// </summary>
    internal static void SetCharMatrix(DotNetNS.CPBValue* s, std.CharVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 18;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.CharVector* target = (std.CharVector*)((byte*)s + 243);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            CharVectorAssignRange(target, (char*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 1));
        }
    }

    /// <summary>
    /// The single string at offset 255 is stored by SetString (Module1.StringsAndHolders.cs); this getter reads it.
    /// </summary>
    internal static int GetString(DotNetNS.CPBValue* s, char** lpValue)
    {
        int result = 0; // value not returned
        if (6 == *(int*)((byte*)s + 4))
        {
            // The slot at +255 is a 24-byte wide-string object. Its first 16 bytes hold either the
            // characters themselves or a pointer to them, and the word at +20 is its capacity.
            byte* text = (byte*)s + 255;
            char* chars = (char*)text;
            // A capacity of 7 or less means the text fits in the 16 inline bytes (up to 7 chars
            // plus a terminator), so those bytes are returned directly. A larger capacity means
            // the first word is a pointer to the text. For example, "hello" with capacity 7 is
            // returned inline, while a 20-char string is reached through the pointer.
            if (*(uint*)(text + 20) > 7u)
            {
                chars = *(char**)text;
            }
            *lpValue = chars;
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 6 array: the string vector sits at +279, directly after the 24-byte single string at
    /// +255.
    /// </summary>
    internal static void SetStringArray(DotNetNS.CPBValue* s, std.StringVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 6;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 279);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each element is a 24-byte string object, so the byte span is divided by 24. For
            // example, 72 bytes gives 3 strings.
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 6, returns the holder's string vector at +279. The strings stay owned by the holder.
    /// </summary>
    internal static int GetStringArray(DotNetNS.CPBValue* s, std.StringVector** ppValue)
    {
        int result = 0; // value not returned
        if (6 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.StringVector*)((byte*)s + 279);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 6: the string vector at +279 holds the elements flat, and +24 and +28
    /// hold the shape.
    /// </summary>
    internal static void SetStringMatrix(DotNetNS.CPBValue* s, std.StringVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 6;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 279);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
    }

    /// <summary>
    /// Stores a 4-byte float under tag 3 at +140, right after the int vector.
    /// </summary>
    internal static void SetSingle(DotNetNS.CPBValue* s, float fValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 3;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(float*)((byte*)s + 140) = fValue;
    }

    /// <summary>
    /// Copies the float at +140 out only for tag 3.
    /// </summary>
    internal static int GetSingle(DotNetNS.CPBValue* s, float* pValue)
    {
        int result = 0; // value not returned
        if (3 == *(int*)((byte*)s + 4))
        {
            *pValue = *(float*)((byte*)s + 140);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 3 array: the float vector sits at +144 and its elements are 4 bytes each.
    /// </summary>
    internal static void SetSingleArray(DotNetNS.CPBValue* s, std.FloatVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 3;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.FloatVector* target = (std.FloatVector*)((byte*)s + 144);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // A 4-byte float per element gives a shift of 2. For example, 32 bytes gives 8 floats.
            FloatVectorAssignRange(target, (float*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// Returns the address of the float vector at +144 for tag 3.
    /// </summary>
    internal static int GetSingleArray(DotNetNS.CPBValue* s, std.FloatVector** ppValue)
    {
        int result = 0; // value not returned
        if (3 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.FloatVector*)((byte*)s + 144);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 3 in the float vector slot at +144.
    /// </summary>
    internal static void SetSingleMatrix(DotNetNS.CPBValue* s, std.FloatVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 3;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.FloatVector* target = (std.FloatVector*)((byte*)s + 144);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            FloatVectorAssignRange(target, (float*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 2));
        }
    }

    /// <summary>
    /// Stores an 8-byte double under tag 4 at +156. Its vector follows at +164, which ends at the
    /// text slot at +176.
    /// </summary>
    internal static void SetDouble(DotNetNS.CPBValue* s, double dValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 4;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        *(double*)((byte*)s + 156) = dValue;
    }

    /// <summary>
    /// Returns the double at +156 only for tag 4.
    /// </summary>
    internal static int GetDouble(DotNetNS.CPBValue* s, double* pValue)
    {
        int result = 0; // value not returned
        if (4 == *(int*)((byte*)s + 4))
        {
            *pValue = *(double*)((byte*)s + 156);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 4 array: the double vector sits at +164, and +20 is set to 1 after the copy.
    /// </summary>
    internal static void SetDoubleArray(DotNetNS.CPBValue* s, std.DoubleVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 4;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.DoubleVector* target = (std.DoubleVector*)((byte*)s + 164);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each element is 8 bytes, so the span is shifted right by 3. For example, 16 bytes
            // gives 2 doubles.
            DoubleVectorAssignRange(target, (double*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 3));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 4, hands back the holder's double vector at +164.
    /// </summary>
    internal static int GetDoubleArray(DotNetNS.CPBValue* s, std.DoubleVector** ppValue)
    {
        int result = 0; // value not returned
        if (4 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.DoubleVector*)((byte*)s + 164);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 4, filling the double vector at +164 flat.
    /// </summary>
    internal static void SetDoubleMatrix(DotNetNS.CPBValue* s, std.DoubleVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 4;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.DoubleVector* target = (std.DoubleVector*)((byte*)s + 164);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            DoubleVectorAssignRange(target, (double*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) >> 3));
        }
    }

    /// <summary>
    /// Tag 5 text uses the same 24-byte string layout as GetString, but in its own slot at +176.
    /// </summary>
    internal static int GetType5Text(DotNetNS.CPBValue* s, char** lpValue)
    {
        int result = 0; // value not returned
        if (5 == *(int*)((byte*)s + 4))
        {
            byte* text = (byte*)s + 176;
            char* chars = (char*)text;
            // Same test as GetString: a capacity word above 7 at +196 means the text is on the
            // heap and the first word points to it. Otherwise the inline bytes are the text.
            if (*(uint*)(text + 20) > 7u)
            {
                chars = *(char**)text;
            }
            *lpValue = chars;
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 5 array: the string vector sits at +200, just past the 24-byte text slot at +176.
    /// </summary>
    internal static void SetType5TextArray(DotNetNS.CPBValue* s, std.StringVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 5;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 200);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // Each element is a 24-byte string object, so the byte span is divided by 24.
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// Returns the tag 5 string vector at +200.
    /// </summary>
    internal static int GetType5TextArray(DotNetNS.CPBValue* s, std.StringVector** ppValue)
    {
        int result = 0; // value not returned
        if (5 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.StringVector*)((byte*)s + 200);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 5, sharing the string vector at +200 with the array setter.
    /// </summary>
    internal static void SetType5TextMatrix(DotNetNS.CPBValue* s, std.StringVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 5;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 200);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
    }

    /// <summary>
    /// Tag 12 text lives at +327 in the 24-byte string layout. The slots are not ordered by tag:
    /// tag 14's slot at +291 comes before this one.
    /// </summary>
    internal static int GetType12Text(DotNetNS.CPBValue* s, char** pValue)
    {
        int result = 0; // value not returned
        if (12 == *(int*)((byte*)s + 4))
        {
            byte* text = (byte*)s + 327;
            char* chars = (char*)text;
            // A capacity above 7 means the first word at +327 points to the text rather than
            // holding it inline.
            if (*(uint*)(text + 20) > 7u)
            {
                chars = *(char**)text;
            }
            *pValue = chars;
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 12 array: the string vector sits at +351, right after the text slot.
    /// </summary>
    internal static void SetType12TextArray(DotNetNS.CPBValue* s, std.StringVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 12;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 351);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 12, returns the string vector at +351.
    /// </summary>
    internal static int GetType12TextArray(DotNetNS.CPBValue* s, std.StringVector** ppValue)
    {
        int result = 0; // value not returned
        if (12 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.StringVector*)((byte*)s + 351);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 12 in the vector slot at +351.
    /// </summary>
    internal static void SetType12TextMatrix(DotNetNS.CPBValue* s, std.StringVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 12;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 351);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
    }

    /// <summary>
    /// Tag 13 text sits at +363, and its string vector follows at +387.
    /// </summary>
    internal static int GetType13Text(DotNetNS.CPBValue* s, char** pValue)
    {
        int result = 0; // value not returned
        if (13 == *(int*)((byte*)s + 4))
        {
            byte* text = (byte*)s + 363;
            char* chars = (char*)text;
            // Same inline-or-pointer choice, decided by the capacity word at +383.
            if (*(uint*)(text + 20) > 7u)
            {
                chars = *(char**)text;
            }
            *pValue = chars;
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 13 array: strings are copied into the vector at +387, then +20 is set to 1.
    /// </summary>
    internal static void SetType13TextArray(DotNetNS.CPBValue* s, std.StringVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 13;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 387);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 13, returns the string vector at +387.
    /// </summary>
    internal static int GetType13TextArray(DotNetNS.CPBValue* s, std.StringVector** ppValue)
    {
        int result = 0; // value not returned
        if (13 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.StringVector*)((byte*)s + 387);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 13 in the vector slot at +387.
    /// </summary>
    internal static void SetType13TextMatrix(DotNetNS.CPBValue* s, std.StringVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 13;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 387);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
    }

    /// <summary>
    /// Tag 14 text sits at +291, between the tag 6 strings and the tag 12 slot.
    /// </summary>
    internal static int GetType14Text(DotNetNS.CPBValue* s, char** pValue)
    {
        int result = 0; // value not returned
        if (14 == *(int*)((byte*)s + 4))
        {
            byte* text = (byte*)s + 291;
            char* chars = (char*)text;
            // When the capacity word at +311 is above 7, the text is reached through the pointer
            // in the first word.
            if (*(uint*)(text + 20) > 7u)
            {
                chars = *(char**)text;
            }
            *pValue = chars;
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Tag 14 array: the string vector sits at +315.
    /// </summary>
    internal static void SetType14TextArray(DotNetNS.CPBValue* s, std.StringVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 14;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 315);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// For tag 14, returns the string vector at +315.
    /// </summary>
    internal static int GetType14TextArray(DotNetNS.CPBValue* s, std.StringVector** ppValue)
    {
        int result = 0; // value not returned
        if (14 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.StringVector*)((byte*)s + 315);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix form for tag 14, filling the vector at +315.
    /// </summary>
    internal static void SetType14TextMatrix(DotNetNS.CPBValue* s, std.StringVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 14;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.StringVector* target = (std.StringVector*)((byte*)s + 315);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            StringVectorAssignRange(target, (std.WideString*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 24));
        }
    }

    /// <summary>
    /// Stores one blob under tag 11 as a whole byte vector at +399. +16 is set to 0 because a
    /// single blob counts as one value even though it holds many bytes, and +20 is not written.
    /// </summary>
    internal static void SetBlob(DotNetNS.CPBValue* s, std.ByteVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 11;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        std.ByteVector* target = (std.ByteVector*)((byte*)s + 399);
        if (target != vctValue)
        {
            uint first = (uint)(*(int*)vctValue);
            // The count is the raw byte span, for example 4000 to 4064 gives 64 bytes.
            ByteVectorAssignRange(target, (byte*)first, (uint)(*(int*)((byte*)vctValue + 4)) - first);
        }
    }

    /// <summary>
    /// For tag 11, returns the holder's own byte vector at +399, not a copy.
    /// </summary>
    internal static int GetBlob(DotNetNS.CPBValue* s, std.ByteVector** ppValue)
    {
        int result = 0; // value not returned
        if (11 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.ByteVector*)((byte*)s + 399);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Also keyed on tag 11, so either blob getter succeeds whichever blob setter ran last. This
    /// one returns the vector of byte vectors at +411.
    /// </summary>
    internal static int GetBlobArray(DotNetNS.CPBValue* s, std.BlobVector** ppValue)
    {
        int result = 0; // value not returned
        if (11 == *(int*)((byte*)s + 4))
        {
            *ppValue = (std.BlobVector*)((byte*)s + 411);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Matrix of blobs under tag 11: each element is a whole byte vector, copied into the slot at
    /// +411, which starts right after the single blob's 12 bytes.
    /// </summary>
    internal static void SetBlobMatrix(DotNetNS.CPBValue* s, std.BlobVector* vctValue, uint lRows, uint lCols, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 11;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 20) = 2;
        *(int*)((byte*)s + 24) = (int)lRows;
        *(int*)((byte*)s + 28) = (int)lCols;
        *(int*)((byte*)s + 16) = 1;
        std.BlobVector* target = (std.BlobVector*)((byte*)s + 411);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            // A byte vector is three 4-byte words, so the span is divided by 12. For example, 36
            // bytes gives 3 blobs.
            BlobVectorAssignRange(target, (std.ByteVector*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 12));
        }
    }

    /// <summary>
    /// Stores a VARIANT under a fixed tag at +423, the last slot. The by-reference flag is always
    /// written as 0, whatever the caller holds.
    /// </summary>
    internal static void SetSqlca(DotNetNS.CPBValue* s, tagVARIANT* varSQLCA)
    {
        *(int*)((byte*)s + 4) = 16539;
        *(int*)((byte*)s + 8) = 0;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        tagVARIANT* target = (tagVARIANT*)((byte*)s + 423);
        // The slot always holds a valid VARIANT (zeroed when the holder is made), so the one an
        // earlier call copied in is cleared here and its owned memory freed.
        VariantClear(target);
        // The copy gives the holder its own VARIANT, so the caller keeps ownership of varSQLCA and
        // may clear it afterwards.
        VariantCopy(target, varSQLCA);
    }

    /// <summary>
    /// Returns a pointer to the VARIANT inside the holder. Its contents are replaced, and the old
    /// contents cleared, on the next SetSqlca call.
    /// </summary>
    internal static int GetSqlca(DotNetNS.CPBValue* s, tagVARIANT** ppSQLCA)
    {
        int result = 0; // value not returned
        if (16539 == *(int*)((byte*)s + 4))
        {
            *ppSQLCA = (tagVARIANT*)((byte*)s + 423);
            result = 1; // value returned
        }
        return result;
    }

    /// <summary>
    /// Returns the raw tag at +4 without any check, so callers can choose the getter whose tag
    /// matches before calling it.
    /// </summary>
    internal static int GetValueType(DotNetNS.CPBValue* s)
    {
        return *(int*)((byte*)s + 4);
    }
}
