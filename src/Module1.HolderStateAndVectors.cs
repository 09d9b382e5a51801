using System.Runtime.InteropServices;
using DotNetNS;
using std;

internal partial class Module1
{
	internal unsafe static void SetValueType(CPBValue* s, int iType)
	{
		*(int*)((byte*)s + 4) = iType;
	}
	internal unsafe static int GetIsRef(CPBValue* s)
	{
		return *(int*)((byte*)s + 8);
	}
	internal unsafe static int GetIsNull(CPBValue* s)
	{
		return *(int*)((byte*)s + 12);
	}
	internal unsafe static int GetIsArray(CPBValue* s)
	{
		return *(int*)((byte*)s + 16);
	}
	internal unsafe static void SetIsArray(CPBValue* s, int bArray)
	{
		*(int*)((byte*)s + 16) = bArray;
	}
	internal unsafe static void SetIsRef(CPBValue* s, int bIsRef)
	{
		*(int*)((byte*)s + 8) = bIsRef;
	}
	internal unsafe static void SetNull(CPBValue* s)
	{
		*(int*)((byte*)s + 12) = 1;
	}
	/// <summary>
	/// Copies the array items from vArrayNull into the list at +32. Passing the same list does
	/// nothing. The count is (end - begin) / 4, one pointer per item, which fits 32-bit pointers.
	/// </summary>
	internal unsafe static void SetArrayValue(CPBValue* s, ValueVector* vArrayNull)
	{
		ValueVector* values = (ValueVector*)((byte*)s + 32);
		if (values != vArrayNull)
		{
			int first;
			first = *(int*)vArrayNull;
			ValueVectorAssignRange(values, (CPBValue**)first, (uint)(*(int*)((byte*)vArrayNull + 4) - first >> 2));
		}
	}
	/// <summary>
	/// Sets *ppValue to the list at +32 and returns 1 only when the array flag at +16 is set.
	/// Otherwise it returns 0 and leaves *ppValue unchanged.
	/// </summary>
	internal unsafe static int GetArrayValue(CPBValue* s, ValueVector** ppValue)
	{
		int result;
		if (*(int*)((byte*)s + 16) != 0)
		{
			*(int*)ppValue = (int)((byte*)s + 32);
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}
	internal unsafe static int GetArrayDimension(CPBValue* s)
	{
		return *(int*)((byte*)s + 20);
	}
	internal unsafe static int IsOneDimensional(CPBValue* s)
	{
		return (*(int*)((byte*)s + 20) == 1) ? 1 : 0;
	}
	/// <summary>
	/// Any nonzero argument stores shape 1 and zero stores 0. Clearing the flag therefore also
	/// clears a two-dimensional shape.
	/// </summary>
	internal unsafe static void SetOneDimensional(CPBValue* s, int bOneDimensional)
	{
		if (bOneDimensional != 0)
		{
			*(int*)((byte*)s + 20) = 1;
		}
		else
		{
			*(int*)((byte*)s + 20) = 0;
		}
	}
	internal unsafe static int IsTwoDimensional(CPBValue* s)
	{
		return (*(int*)((byte*)s + 20) == 2) ? 1 : 0;
	}
	/// <summary>
	/// Any nonzero argument stores shape 2 and zero stores 0. Clearing the flag therefore also
	/// clears a one-dimensional shape.
	/// </summary>
	internal unsafe static void SetTwoDimensional(CPBValue* s, int bTwoDimensional)
	{
		if (bTwoDimensional != 0)
		{
			*(int*)((byte*)s + 20) = 2;
		}
		else
		{
			*(int*)((byte*)s + 20) = 0;
		}
	}
	internal unsafe static uint GetRows(CPBValue* s)
	{
		return (uint)(*(int*)((byte*)s + 24));
	}
	internal unsafe static uint GetCols(CPBValue* s)
	{
		return (uint)(*(int*)((byte*)s + 28));
	}
	/// <summary>
	/// Sets the type, reference, null and array words at +4 to +16. It leaves the shape words and
	/// the value storage untouched.
	/// </summary>
	internal unsafe static void InitValue(CPBValue* s, int nDataType, int bIsRef, int bIsNuLL, int bIsAarray)
	{
		*(int*)((byte*)s + 4) = nDataType;
		*(int*)((byte*)s + 8) = bIsRef;
		*(int*)((byte*)s + 12) = bIsNuLL;
		*(int*)((byte*)s + 16) = bIsAarray;
	}
	/// <summary>
	/// Writes the type, reference and null flags and the shape, and always sets the array flag at
	/// +16 to 1.
	/// </summary>
	internal unsafe static void InitArrayValue(CPBValue* s, int nDataType, int bIsRef, int bIsNuLL, int nArrayDimensional, uint lRows, uint lCols)
	{
		*(int*)((byte*)s + 4) = nDataType;
		*(int*)((byte*)s + 8) = bIsRef;
		*(int*)((byte*)s + 12) = bIsNuLL;
		*(int*)((byte*)s + 20) = nArrayDimensional;
		*(int*)((byte*)s + 24) = (int)lRows;
		*(int*)((byte*)s + 28) = (int)lCols;
		*(int*)((byte*)s + 16) = 1;
	}
	/// <summary>
	/// Marks the value as a plain scalar with type code 16749: not null and not an array. The 64
	/// bits are stored at +439, which is not 8-byte aligned. GetUInt64Value reads the same offset.
	/// </summary>
	internal unsafe static void SetUInt64Value(CPBValue* s, ulong uiValue, int bIsRef)
	{
		*(int*)((byte*)s + 4) = 16749;
		*(int*)((byte*)s + 8) = bIsRef;
		*(int*)((byte*)s + 12) = 0;
		*(int*)((byte*)s + 16) = 0;
		*(long*)((byte*)s + 439) = (long)uiValue;
	}
	internal unsafe static ulong GetUInt64Value(CPBValue* s)
	{
		return (ulong)(*(long*)((byte*)s + 439));
	}
	/// <summary>
	/// Each list is three 32-bit words: begin, end and capacity end. The size is (end - begin)
	/// divided by the item width. Here the width is 8, so 24 bytes give 3.
	/// </summary>
	internal unsafe static uint UInt64VectorSize(UInt64Vector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 3);
	}
	internal unsafe static void UInt64VectorTidy(UInt64Vector* s)
	{
		UInt64VectorFreeStorage(s);
	}
	/// <summary>
	/// Sets begin, end and capacity to zero, which gives an empty list that owns no storage.
	/// Calling it on a list that owns storage drops that storage without freeing it.
	/// </summary>
	internal unsafe static UInt64Vector* UInt64VectorInit(UInt64Vector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Items here are 12 bytes, so the count needs a real division rather than a shift.
	/// </summary>
	internal unsafe static uint BlobVectorSize(BlobVector* s)
	{
		return (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 12);
	}
	/// <summary>
	/// Assigning a list to itself returns at once, so the list is never rebuilt from its own
	/// storage.
	/// </summary>
	internal unsafe static BlobVector* BlobVectorAssign(BlobVector* s, BlobVector* right)
	{
		BlobVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			BlobVectorAssignRange(s, (ByteVector*)first, (uint)((*(int*)((byte*)right + 4) - first) / 12));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void BlobVectorTidy(BlobVector* s)
	{
		BlobVectorFreeStorage(s);
	}
	internal unsafe static BlobVector* BlobVectorInit(BlobVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint CharVectorSize(CharVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 1);
	}
	internal unsafe static CharVector* CharVectorAssign(CharVector* s, CharVector* right)
	{
		CharVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			CharVectorAssignRange(s, (char*)first, (uint)(*(int*)((byte*)right + 4) - first >> 1));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void CharVectorTidy(CharVector* s)
	{
		CharVectorFreeStorage(s);
	}
	internal unsafe static CharVector* CharVectorInit(CharVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint ByteVectorSize(ByteVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s);
	}
	internal unsafe static ByteVector* ByteVectorAssign(ByteVector* s, ByteVector* right)
	{
		ByteVector* result;
		if (s != right)
		{
			uint first;
			first = (uint)(*(int*)right);
			ByteVectorAssignRange(s, (byte*)first, (uint)(*(int*)((byte*)right + 4)) - first);
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void ByteVectorTidy(ByteVector* s)
	{
		ByteVectorFreeStorage(s);
	}
	internal unsafe static ByteVector* ByteVectorInit(ByteVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Each item is a 24-byte string record.
	/// </summary>
	internal unsafe static uint StringVectorSize(StringVector* s)
	{
		return (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 24);
	}
	internal unsafe static StringVector* StringVectorAssign(StringVector* s, StringVector* right)
	{
		StringVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			// Copies the count of 24-byte items from the source range with StringVectorAssignRange.
			StringVectorAssignRange(s, (WideString*)first, (uint)((*(int*)((byte*)right + 4) - first) / 24));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void StringVectorTidy(StringVector* s)
	{
		StringVectorFreeStorage(s);
	}
	internal unsafe static StringVector* StringVectorInit(StringVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint DoubleVectorSize(DoubleVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 3);
	}
	internal unsafe static DoubleVector* DoubleVectorAssign(DoubleVector* s, DoubleVector* right)
	{
		DoubleVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			DoubleVectorAssignRange(s, (double*)first, (uint)(*(int*)((byte*)right + 4) - first >> 3));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void DoubleVectorTidy(DoubleVector* s)
	{
		DoubleVectorFreeStorage(s);
	}
	internal unsafe static DoubleVector* DoubleVectorInit(DoubleVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint FloatVectorSize(FloatVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static FloatVector* FloatVectorAssign(FloatVector* s, FloatVector* right)
	{
		FloatVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			FloatVectorAssignRange(s, (float*)first, (uint)(*(int*)((byte*)right + 4) - first >> 2));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void FloatVectorTidy(FloatVector* s)
	{
		FloatVectorFreeStorage(s);
	}
	internal unsafe static FloatVector* FloatVectorInit(FloatVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint IntVectorSize(IntVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static IntVector* IntVectorAssign(IntVector* s, IntVector* right)
	{
		IntVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			IntVectorAssignRange(s, (int*)first, (uint)(*(int*)((byte*)right + 4) - first >> 2));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void IntVectorTidy(IntVector* s)
	{
		IntVectorFreeStorage(s);
	}
	internal unsafe static IntVector* IntVectorInit(IntVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint LongVectorSize(LongVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 3);
	}
	internal unsafe static LongVector* LongVectorAssign(LongVector* s, LongVector* right)
	{
		LongVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			LongVectorAssignRange(s, (long*)first, (uint)(*(int*)((byte*)right + 4) - first >> 3));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void LongVectorTidy(LongVector* s)
	{
		LongVectorFreeStorage(s);
	}
	internal unsafe static LongVector* LongVectorInit(LongVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint UIntVectorSize(UIntVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static UIntVector* UIntVectorAssign(UIntVector* s, UIntVector* right)
	{
		UIntVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			UIntVectorAssignRange(s, (uint*)first, (uint)(*(int*)((byte*)right + 4) - first >> 2));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void UIntVectorTidy(UIntVector* s)
	{
		UIntVectorFreeStorage(s);
	}
	internal unsafe static UIntVector* UIntVectorInit(UIntVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint UShortVectorSize(UShortVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 1);
	}
	internal unsafe static UShortVector* UShortVectorAssign(UShortVector* s, UShortVector* right)
	{
		UShortVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			UShortVectorAssignRange(s, (short*)first, (uint)(*(int*)((byte*)right + 4) - first >> 1));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void UShortVectorTidy(UShortVector* s)
	{
		UShortVectorFreeStorage(s);
	}
	internal unsafe static UShortVector* UShortVectorInit(UShortVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint ShortVectorSize(ShortVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 1);
	}
	internal unsafe static ShortVector* ShortVectorAssign(ShortVector* s, ShortVector* right)
	{
		ShortVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			ShortVectorAssignRange(s, (ushort*)first, (uint)(*(int*)((byte*)right + 4) - first >> 1));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void ShortVectorTidy(ShortVector* s)
	{
		ShortVectorFreeStorage(s);
	}
	internal unsafe static ShortVector* ShortVectorInit(ShortVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Items are 4-byte value pointers.
	/// </summary>
	internal unsafe static uint ValueVectorSize(ValueVector* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static ValueVector* ValueVectorAssign(ValueVector* s, ValueVector* right)
	{
		ValueVector* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			ValueVectorAssignRange(s, (CPBValue**)first, (uint)(*(int*)((byte*)right + 4) - first >> 2));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void ValueVectorTidy(ValueVector* s)
	{
		ValueVectorFreeStorage(s);
	}
	internal unsafe static ValueVector* ValueVectorInit(ValueVector* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Sets the string to the single char ch. The length at +16 becomes 1 and a terminating null
	/// follows the char. When the capacity word at +20 is above 7, the text lives behind the
	/// pointer stored at the start. Otherwise it lives inline in the first bytes.
	/// </summary>
	internal unsafe static WideString* StringAssignChar(WideString* s, [MarshalAs(UnmanagedType.U2)] char ch)
	{
		*(int*)((byte*)s + 16) = 1;
		char* buffer = (char*)s;
		// A capacity of 7 or less means the text is stored inline. Eight UTF-16 slots hold at most
		// 7 chars plus the null.
		if ((uint)(*(int*)((byte*)s + 20)) > 7u)
		{
			buffer = (char*)(*(int*)s);
		}
		*buffer = ch;
		buffer[1] = '\0';
		return s;
	}
	internal unsafe static void StringAllocDestroy(WideStringPair* value)
	{
	}
	internal unsafe static void StringValDestroy(WideStringVal* value)
	{
	}
	internal unsafe static BlobAllocator* BlobVectorGetAl(BlobVector* value)
	{
		return (BlobAllocator*)value;
	}
	internal unsafe static BlobAllocator* BlobVectorGetAlConst(BlobVector* value)
	{
		return (BlobAllocator*)value;
	}
	internal unsafe static CharAllocator* CharVectorGetAl(CharVector* value)
	{
		return (CharAllocator*)value;
	}
	internal unsafe static CharAllocator* CharVectorGetAlConst(CharVector* value)
	{
		return (CharAllocator*)value;
	}
	internal unsafe static ByteAllocator* ByteVectorGetAl(ByteVector* value)
	{
		return (ByteAllocator*)value;
	}
	internal unsafe static ByteAllocator* ByteVectorGetAlConst(ByteVector* value)
	{
		return (ByteAllocator*)value;
	}
	internal unsafe static StringAllocator* StringVectorGetAl(StringVector* value)
	{
		return (StringAllocator*)value;
	}
	internal unsafe static StringAllocator* StringVectorGetAlConst(StringVector* value)
	{
		return (StringAllocator*)value;
	}
	internal unsafe static DoubleAllocator* DoubleVectorGetAl(DoubleVector* value)
	{
		return (DoubleAllocator*)value;
	}
	internal unsafe static DoubleAllocator* DoubleVectorGetAlConst(DoubleVector* value)
	{
		return (DoubleAllocator*)value;
	}
	internal unsafe static FloatAllocator* FloatVectorGetAl(FloatVector* value)
	{
		return (FloatAllocator*)value;
	}
	internal unsafe static FloatAllocator* FloatVectorGetAlConst(FloatVector* value)
	{
		return (FloatAllocator*)value;
	}
	internal unsafe static IntAllocator* IntVectorGetAl(IntVector* value)
	{
		return (IntAllocator*)value;
	}
	internal unsafe static IntAllocator* IntVectorGetAlConst(IntVector* value)
	{
		return (IntAllocator*)value;
	}
	internal unsafe static LongAllocator* LongVectorGetAl(LongVector* value)
	{
		return (LongAllocator*)value;
	}
	internal unsafe static LongAllocator* LongVectorGetAlConst(LongVector* value)
	{
		return (LongAllocator*)value;
	}
	internal unsafe static UIntAllocator* UIntVectorGetAl(UIntVector* value)
	{
		return (UIntAllocator*)value;
	}
	internal unsafe static UIntAllocator* UIntVectorGetAlConst(UIntVector* value)
	{
		return (UIntAllocator*)value;
	}
	internal unsafe static UShortAllocator* UShortVectorGetAl(UShortVector* value)
	{
		return (UShortAllocator*)value;
	}
	internal unsafe static UShortAllocator* UShortVectorGetAlConst(UShortVector* value)
	{
		return (UShortAllocator*)value;
	}
	internal unsafe static ShortAllocator* ShortVectorGetAl(ShortVector* value)
	{
		return (ShortAllocator*)value;
	}
	internal unsafe static ShortAllocator* ShortVectorGetAlConst(ShortVector* value)
	{
		return (ShortAllocator*)value;
	}
	internal unsafe static ValueAllocator* ValueVectorGetAl(ValueVector* value)
	{
		return (ValueAllocator*)value;
	}
	internal unsafe static ValueAllocator* ValueVectorGetAlConst(ValueVector* value)
	{
		return (ValueAllocator*)value;
	}
	internal unsafe static CharAllocator* StringGetAl(WideString* value)
	{
		return (CharAllocator*)value;
	}
	/// <summary>
	/// Resets the string to empty inline storage: length 0, capacity 7, and a null in the first
	/// slot. Any heap buffer the string held is not released here.
	/// </summary>
	internal unsafe static void StringTidyInit(WideString* s)
	{
		*(int*)((byte*)s + 16) = 0;
		*(int*)((byte*)s + 20) = 7;
		*(char*)s = '\0';
	}
	internal unsafe static void StringBufferDestroy(WideStringVal._Bxty* value)
	{
	}
	internal unsafe static void CharTraitsAssign(char* left, char* right)
	{
		*left = *right;
	}
	internal unsafe static UInt64Allocator* UInt64VectorGetAl(UInt64Vector* value)
	{
		return (UInt64Allocator*)value;
	}
	/// <summary>
	/// On a tie it returns left. It returns a pointer to one of its arguments, not a copy of the
	/// value.
	/// </summary>
	internal unsafe static uint* MaxOf(uint* left, uint* right)
	{
		uint* result;
		if (*left >= *right)
		{
			result = left;
		}
		else
		{
			result = right;
		}
		return result;
	}
	internal unsafe static BlobAllocator* BlobPairGetFirst(BlobPair* value)
	{
		return (BlobAllocator*)value;
	}
	internal unsafe static BlobAllocator* BlobPairGetFirstConst(BlobPair* value)
	{
		return (BlobAllocator*)value;
	}
	internal unsafe static CharAllocator* CharPairGetFirst(CharPair* value)
	{
		return (CharAllocator*)value;
	}
	internal unsafe static CharAllocator* CharPairGetFirstConst(CharPair* value)
	{
		return (CharAllocator*)value;
	}
	internal unsafe static ByteAllocator* BytePairGetFirst(BytePair* value)
	{
		return (ByteAllocator*)value;
	}
	internal unsafe static ByteAllocator* BytePairGetFirstConst(BytePair* value)
	{
		return (ByteAllocator*)value;
	}
	internal unsafe static StringAllocator* StringPairGetFirst(StringPair* value)
	{
		return (StringAllocator*)value;
	}
	internal unsafe static StringAllocator* StringPairGetFirstConst(StringPair* value)
	{
		return (StringAllocator*)value;
	}
	internal unsafe static DoubleAllocator* DoublePairGetFirst(DoublePair* value)
	{
		return (DoubleAllocator*)value;
	}
	internal unsafe static DoubleAllocator* DoublePairGetFirstConst(DoublePair* value)
	{
		return (DoubleAllocator*)value;
	}
	internal unsafe static FloatAllocator* FloatPairGetFirst(FloatPair* value)
	{
		return (FloatAllocator*)value;
	}
	internal unsafe static FloatAllocator* FloatPairGetFirstConst(FloatPair* value)
	{
		return (FloatAllocator*)value;
	}
	internal unsafe static IntAllocator* IntPairGetFirst(IntPair* value)
	{
		return (IntAllocator*)value;
	}
	internal unsafe static IntAllocator* IntPairGetFirstConst(IntPair* value)
	{
		return (IntAllocator*)value;
	}
	internal unsafe static LongAllocator* LongPairGetFirst(LongPair* value)
	{
		return (LongAllocator*)value;
	}
	internal unsafe static LongAllocator* LongPairGetFirstConst(LongPair* value)
	{
		return (LongAllocator*)value;
	}
	internal unsafe static UIntAllocator* UIntPairGetFirst(UIntPair* value)
	{
		return (UIntAllocator*)value;
	}
	internal unsafe static UIntAllocator* UIntPairGetFirstConst(UIntPair* value)
	{
		return (UIntAllocator*)value;
	}
	internal unsafe static UShortAllocator* UShortPairGetFirst(UShortPair* value)
	{
		return (UShortAllocator*)value;
	}
	internal unsafe static UShortAllocator* UShortPairGetFirstConst(UShortPair* value)
	{
		return (UShortAllocator*)value;
	}
	internal unsafe static ShortAllocator* ShortPairGetFirst(ShortPair* value)
	{
		return (ShortAllocator*)value;
	}
	internal unsafe static ShortAllocator* ShortPairGetFirstConst(ShortPair* value)
	{
		return (ShortAllocator*)value;
	}
	internal unsafe static ValueAllocator* ValuePairGetFirst(ValuePair* value)
	{
		return (ValueAllocator*)value;
	}
	internal unsafe static ValueAllocator* ValuePairGetFirstConst(ValuePair* value)
	{
		return (ValueAllocator*)value;
	}
	internal unsafe static CharAllocator* StringAllocGetAl(WideStringPair* value)
	{
		return (CharAllocator*)value;
	}
	internal unsafe static void StringValOrphanAll(WideStringVal* s)
	{
	}
	/// <summary>
	/// Reports whether the text is stored behind a pointer, which is true when the capacity at +20
	/// exceeds 7.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringValLargeMode(WideStringVal* s)
	{
		bool result;
		if ((uint)(*(int*)((byte*)s + 20)) > 7u)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}
	/// <summary>
	/// Counts UTF-16 units up to the first null. An empty string returns 0. The byte distance is
	/// halved; for example, a 6-byte span gives 3.
	/// </summary>
	internal unsafe static uint CharTraitsLength(char* _First)
	{
		char* ptr = _First;
		if (*(short*)_First != 0)
		{
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
		}
		return (uint)(int)((long)ptr - (long)_First >> 1);
	}
	internal unsafe static UInt64Allocator* UInt64PairGetFirst(UInt64Pair* value)
	{
		return (UInt64Allocator*)value;
	}
	/// <summary>
	/// _Count is in chars and is shifted left to get bytes, so 5 chars copy 10 bytes. memmove
	/// allows the two ranges to overlap.
	/// </summary>
	internal unsafe static char* CharTraitsCopy(char* _First1, char* _First2, uint _Count)
	{
		memmove(_First1, _First2, _Count << 1);
		return _First1;
	}
	internal unsafe static UInt64Pair* UInt64PairInit(UInt64Pair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Resizes the list to newSize items of 12 bytes each. An equal size does nothing. A smaller
	/// size passes the dropped tail to ByteVectorFreeStorage. A larger size beyond capacity calls BlobVectorResizeReallocate; within
	/// capacity it builds the new items after the old end with BlobUninitializedValueConstructCount.
	/// </summary>
	internal unsafe static void BlobVectorResize(BlobVector* s, uint newSize, _Value_init_tag* value)
	{
		int last = *(int*)((byte*)s + 4);
		int begin = *(int*)s;
		uint oldSize = (uint)((last - begin) / 12);
		if (newSize < oldSize)
		{
			int newLast = (int)(newSize * 12u) + begin;
			ByteVector* end = (ByteVector*)last;
			ByteVector* current = (ByteVector*)newLast;
			if (current != end)
			{
				do
				{
					ByteVectorFreeStorage(current);
					current = (ByteVector*)((byte*)current + 12);
				}
				while (current != end);
			}
			*(int*)((byte*)s + 4) = newLast;
		}
		else if (newSize > oldSize)
		{
			// Capacity is (cap - begin) / 12. For example, with begin 0x1000 and cap 0x1030 there
			// is room for 4 items.
			if (newSize > (uint)((*(int*)((byte*)s + 8) - begin) / 12))
			{
				BlobVectorResizeReallocate(s, newSize, value);
			}
			else
			{
				ByteVector* end = (ByteVector*)last;
				*(int*)((byte*)s + 4) = (int)BlobUninitializedValueConstructCount(end, newSize - oldSize, (BlobAllocator*)s);
			}
		}
	}
	internal unsafe static BlobVector* MoveBlobVector(BlobVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void BlobAllocatorCopy(BlobAllocator* left, BlobAllocator* right)
	{
	}
	/// <summary>
	/// Makes this list hold _Newsize items copied from _First, each item 12 bytes. When capacity is
	/// too small it calls BlobVectorClearAndReserve and then BlobUninitializedCopyCount on the fresh storage. Otherwise it reuses the storage in
	/// place.
	/// </summary>
	internal unsafe static void BlobVectorAssignRange(BlobVector* s, ByteVector* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)((*(int*)((byte*)s + 8) - begin) / 12))
		{
			BlobVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)BlobUninitializedCopyCount(_First, _Newsize, (ByteVector*)(*(int*)s), (BlobAllocator*)s);
		}
		else
		{
			int last = *(int*)((byte*)s + 4);
			uint oldSize = (uint)((last - begin) / 12);
			if (_Newsize <= oldSize)
			{
				// This branch shrinks within capacity. It copies the first _Newsize items over the
				// front, then passes each item in [newLast, old end) to ByteVectorFreeStorage before moving the end
				// pointer. That order means nothing past the new end is left holding storage.
				int newLast = (int)(_Newsize * 12u) + begin;
				BlobCopyCount(_First, _Newsize, (ByteVector*)begin);
				ByteVector* end = (ByteVector*)(*(int*)((byte*)s + 4));
				ByteVector* current = (ByteVector*)newLast;
				if (current != end)
				{
					do
					{
						ByteVectorFreeStorage(current);
						current = (ByteVector*)((byte*)current + 12);
					}
					while (current != end);
				}
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				// This branch grows within capacity. The existing items are reassigned one by one,
				// and then the remaining _Newsize - oldSize items are built after the old end by
				// BlobUninitializedCopyCount. For example, with oldSize 2 and _Newsize 5, two items are reassigned and
				// three are appended.
				ByteVector* current = (ByteVector*)begin;
				if (current != (ByteVector*)last)
				{
					do
					{
						// Skipping an item whose source is itself keeps an item from being
						// assigned over its own storage.
						if (current != _First)
						{
							uint first = (uint)(*(int*)_First);
							ByteVectorAssignRange(current, (byte*)first, (uint)(*(int*)((byte*)_First + 4)) - first);
						}
						current = (ByteVector*)((byte*)current + 12);
						_First = (ByteVector*)((byte*)_First + 12);
					}
					while (current != (ByteVector*)(*(int*)((byte*)s + 4)));
				}
				*(int*)((byte*)s + 4) = (int)BlobUninitializedCopyCount(_First, _Newsize - oldSize, (ByteVector*)(*(int*)((byte*)s + 4)), (BlobAllocator*)s);
			}
		}
	}
	internal unsafe static BlobPair* BlobPairInit(BlobPair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static CharVector* MoveCharVector(CharVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void CharAllocatorCopy(CharAllocator* left, CharAllocator* right)
	{
	}
	/// <summary>
	/// Same three-way plan as the 12-byte list, for 2-byte chars: reallocate with CharVectorClearAndReserve when capacity
	/// is too small, overwrite in place when shrinking, or overwrite oldSize chars and append the
	/// rest with CharUninitializedCopyCount. Plain chars need no per-item teardown when the list shrinks.
	/// </summary>
	internal unsafe static void CharVectorAssignRange(CharVector* s, char* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 1))
		{
			CharVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)CharUninitializedCopyCount(_First, _Newsize, (char*)(*(int*)s), (CharAllocator*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 1);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 2u) + begin;
				CharCopyCount(_First, _Newsize, (char*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				// Copies the first oldSize chars, then moves _First past them so that CharUninitializedCopyCount appends
				// only the new tail.
				CharCopyCount(_First, oldSize, (char*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)CharUninitializedCopyCount(_First, _Newsize - oldSize, (char*)(*(int*)((byte*)s + 4)), (CharAllocator*)s);
			}
		}
	}
	internal unsafe static CharPair* CharPairInit(CharPair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static ByteVector* MoveByteVector(ByteVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void ByteAllocatorCopy(ByteAllocator* left, ByteAllocator* right)
	{
	}
	/// <summary>
	/// Byte version of the assign plan. Sizes are raw byte differences, so there is no shift. For
	/// example, begin 0x2000 and end 0x2005 give oldSize 5.
	/// </summary>
	internal unsafe static void ByteVectorAssignRange(ByteVector* s, byte* _First, uint _Newsize)
	{
		uint begin = (uint)(*(int*)s);
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - (int)begin))
		{
			ByteVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)ByteUninitializedCopyCount(_First, _Newsize, (byte*)(*(int*)s), (ByteAllocator*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4)) - begin;
			if (_Newsize <= oldSize)
			{
				byte* ptr = (byte*)(begin + _Newsize);
				ByteCopyCount(_First, _Newsize, (byte*)begin);
				*(int*)((byte*)s + 4) = (int)ptr;
			}
			else
			{
				ByteCopyCount(_First, oldSize, (byte*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)ByteUninitializedCopyCount(_First, _Newsize - oldSize, (byte*)(*(int*)((byte*)s + 4)), (ByteAllocator*)s);
			}
		}
	}
	internal unsafe static BytePair* BytePairInit(BytePair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static StringVector* MoveStringVector(StringVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void StringAllocatorCopy(StringAllocator* left, StringAllocator* right)
	{
	}
	internal unsafe static StringPair* StringPairInit(StringPair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static DoubleVector* MoveDoubleVector(DoubleVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void DoubleAllocatorCopy(DoubleAllocator* left, DoubleAllocator* right)
	{
	}
	/// <summary>
	/// Eight-byte version of the assign plan. Counts are byte differences shifted right by 3.
	/// </summary>
	internal unsafe static void DoubleVectorAssignRange(DoubleVector* s, double* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 3))
		{
			DoubleVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)DoubleUninitializedCopyCount(_First, _Newsize, (double*)(*(int*)s), (DoubleAllocator*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 3);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 8u) + begin;
				DoubleCopyCount(_First, _Newsize, (double*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				DoubleCopyCount(_First, oldSize, (double*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)DoubleUninitializedCopyCount(_First, _Newsize - oldSize, (double*)(*(int*)((byte*)s + 4)), (DoubleAllocator*)s);
			}
		}
	}
	internal unsafe static DoublePair* DoublePairInit(DoublePair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static FloatVector* MoveFloatVector(FloatVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void FloatAllocatorCopy(FloatAllocator* left, FloatAllocator* right)
	{
	}
	/// <summary>
	/// Four-byte version of the assign plan. Counts are byte differences shifted right by 2.
	/// </summary>
	internal unsafe static void FloatVectorAssignRange(FloatVector* s, float* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 2))
		{
			FloatVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)FloatUninitializedCopyCount(_First, _Newsize, (float*)(*(int*)s), (FloatAllocator*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 2);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 4u) + begin;
				FloatCopyCount(_First, _Newsize, (float*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				FloatCopyCount(_First, oldSize, (float*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)FloatUninitializedCopyCount(_First, _Newsize - oldSize, (float*)(*(int*)((byte*)s + 4)), (FloatAllocator*)s);
			}
		}
	}
	internal unsafe static FloatPair* FloatPairInit(FloatPair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static IntVector* MoveIntVector(IntVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void IntAllocatorCopy(IntAllocator* left, IntAllocator* right)
	{
	}
	/// <summary>
	/// Four-byte int version of the assign plan, with the same shift by 2.
	/// </summary>
	internal unsafe static void IntVectorAssignRange(IntVector* s, int* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 2))
		{
			IntVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)IntUninitializedCopyCount(_First, _Newsize, (int*)(*(int*)s), (ValueAllocator*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 2);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 4u) + begin;
				IntCopyMemmoveCount(_First, _Newsize, (int*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				IntCopyMemmoveCount(_First, oldSize, (int*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)IntUninitializedCopyCount(_First, _Newsize - oldSize, (int*)(*(int*)((byte*)s + 4)), (ValueAllocator*)s);
			}
		}
	}
	internal unsafe static IntPair* IntPairInit(IntPair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static LongVector* MoveLongVector(LongVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void LongAllocatorCopy(LongAllocator* left, LongAllocator* right)
	{
	}
	/// <summary>
	/// Eight-byte long version of the assign plan, with the same shift by 3.
	/// </summary>
	internal unsafe static void LongVectorAssignRange(LongVector* s, long* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 3))
		{
			LongVectorClearAndReserve(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)LongUninitializedCopyCount(_First, _Newsize, (long*)(*(int*)s), (LongAllocator*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 3);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 8u) + begin;
				LongCopyCount(_First, _Newsize, (long*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				LongCopyCount(_First, oldSize, (long*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)LongUninitializedCopyCount(_First, _Newsize - oldSize, (long*)(*(int*)((byte*)s + 4)), (LongAllocator*)s);
			}
		}
	}
	internal unsafe static LongPair* LongPairInit(LongPair* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static UIntVector* MoveUIntVector(UIntVector* _Val)
	{
		return _Val;
	}
	internal unsafe static void UIntAllocatorCopy(UIntAllocator* left, UIntAllocator* right)
	{
	}
}
