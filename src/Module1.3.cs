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
	internal unsafe static void SetArrayValue(CPBValue* s, el* vArrayNull)
	{
		el* values = (el*)((byte*)s + 32);
		if (values != vArrayNull)
		{
			int first;
			first = *(int*)vArrayNull;
			ajv(values, (CPBValue**)first, (uint)(*(int*)((byte*)vArrayNull + 4) - first >> 2));
		}
	}
	/// <summary>
	/// Sets *ppValue to the list at +32 and returns 1 only when the array flag at +16 is set.
	/// Otherwise it returns 0 and leaves *ppValue unchanged.
	/// </summary>
	internal unsafe static int GetArrayValue(CPBValue* s, el** ppValue)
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
	internal unsafe static uint UInt64VectorSize(ez* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 3);
	}
	internal unsafe static void UInt64VectorTidy(ez* s)
	{
		afj(s);
	}
	/// <summary>
	/// Sets begin, end and capacity to zero, which gives an empty list that owns no storage.
	/// Calling it on a list that owns storage drops that storage without freeing it.
	/// </summary>
	internal unsafe static ez* UInt64VectorInit(ez* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Items here are 12 bytes, so the count needs a real division rather than a shift.
	/// </summary>
	internal unsafe static uint BlobVectorSize(eu* s)
	{
		return (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 12);
	}
	/// <summary>
	/// Assigning a list to itself returns at once, so the list is never rebuilt from its own
	/// storage.
	/// </summary>
	internal unsafe static eu* BlobVectorAssign(eu* s, eu* right)
	{
		eu* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			BlobVectorAssignRange(s, (ep*)first, (uint)((*(int*)((byte*)right + 4) - first) / 12));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void BlobVectorTidy(eu* s)
	{
		afl(s);
	}
	internal unsafe static eu* BlobVectorInit(eu* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint CharVectorSize(eq* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 1);
	}
	internal unsafe static eq* CharVectorAssign(eq* s, eq* right)
	{
		eq* result;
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
	internal unsafe static void CharVectorTidy(eq* s)
	{
		afn(s);
	}
	internal unsafe static eq* CharVectorInit(eq* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint ByteVectorSize(ep* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s);
	}
	internal unsafe static ep* ByteVectorAssign(ep* s, ep* right)
	{
		ep* result;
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
	internal unsafe static void ByteVectorTidy(ep* s)
	{
		afp(s);
	}
	internal unsafe static ep* ByteVectorInit(ep* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Each item is a 24-byte string record.
	/// </summary>
	internal unsafe static uint StringVectorSize(er* s)
	{
		return (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 24);
	}
	internal unsafe static er* StringVectorAssign(er* s, er* right)
	{
		er* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			// Copies the count of 24-byte items from the source range with aip.
			aip(s, (br*)first, (uint)((*(int*)((byte*)right + 4) - first) / 24));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void StringVectorTidy(er* s)
	{
		afr(s);
	}
	internal unsafe static er* StringVectorInit(er* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint DoubleVectorSize(et* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 3);
	}
	internal unsafe static et* DoubleVectorAssign(et* s, et* right)
	{
		et* result;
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
	internal unsafe static void DoubleVectorTidy(et* s)
	{
		aft(s);
	}
	internal unsafe static et* DoubleVectorInit(et* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint FloatVectorSize(es* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static es* FloatVectorAssign(es* s, es* right)
	{
		es* result;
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
	internal unsafe static void FloatVectorTidy(es* s)
	{
		afv(s);
	}
	internal unsafe static es* FloatVectorInit(es* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint IntVectorSize(eo* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static eo* IntVectorAssign(eo* s, eo* right)
	{
		eo* result;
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
	internal unsafe static void IntVectorTidy(eo* s)
	{
		afx(s);
	}
	internal unsafe static eo* IntVectorInit(eo* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint LongVectorSize(en* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 3);
	}
	internal unsafe static en* LongVectorAssign(en* s, en* right)
	{
		en* result;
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
	internal unsafe static void LongVectorTidy(en* s)
	{
		afz(s);
	}
	internal unsafe static en* LongVectorInit(en* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint UIntVectorSize(em* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static em* UIntVectorAssign(em* s, em* right)
	{
		em* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			ajj(s, (uint*)first, (uint)(*(int*)((byte*)right + 4) - first >> 2));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void UIntVectorTidy(em* s)
	{
		agb(s);
	}
	internal unsafe static em* UIntVectorInit(em* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint ShortVectorSize(ek* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 1);
	}
	internal unsafe static ek* ShortVectorAssign(ek* s, ek* right)
	{
		ek* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			ajn(s, (short*)first, (uint)(*(int*)((byte*)right + 4) - first >> 1));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void ShortVectorTidy(ek* s)
	{
		agd(s);
	}
	internal unsafe static ek* ShortVectorInit(ek* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static uint UShortVectorSize(ej* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 1);
	}
	internal unsafe static ej* UShortVectorAssign(ej* s, ej* right)
	{
		ej* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			ajr(s, (ushort*)first, (uint)(*(int*)((byte*)right + 4) - first >> 1));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void UShortVectorTidy(ej* s)
	{
		agf(s);
	}
	internal unsafe static ej* UShortVectorInit(ej* s)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Items are 4-byte value pointers.
	/// </summary>
	internal unsafe static uint ValueVectorSize(el* s)
	{
		return (uint)(*(int*)((byte*)s + 4) - *(int*)s >> 2);
	}
	internal unsafe static el* ValueVectorAssign(el* s, el* right)
	{
		el* result;
		if (s != right)
		{
			int first;
			first = *(int*)right;
			ajv(s, (CPBValue**)first, (uint)(*(int*)((byte*)right + 4) - first >> 2));
			result = s;
		}
		else
		{
			result = s;
		}
		return result;
	}
	internal unsafe static void ValueVectorTidy(el* s)
	{
		agh(s);
	}
	internal unsafe static el* ValueVectorInit(el* s)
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
	internal unsafe static br* StringAssignChar(br* s, [MarshalAs(UnmanagedType.U2)] char ch)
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
	internal unsafe static void StringAllocDestroy(bx* value)
	{
	}
	internal unsafe static void StringValDestroy(cc* value)
	{
	}
	internal unsafe static fa* BlobVectorGetAl(eu* value)
	{
		return (fa*)value;
	}
	internal unsafe static fa* BlobVectorGetAlConst(eu* value)
	{
		return (fa*)value;
	}
	internal unsafe static cf* CharVectorGetAl(eq* value)
	{
		return (cf*)value;
	}
	internal unsafe static cf* CharVectorGetAlConst(eq* value)
	{
		return (cf*)value;
	}
	internal unsafe static fb* ByteVectorGetAl(ep* value)
	{
		return (fb*)value;
	}
	internal unsafe static fb* ByteVectorGetAlConst(ep* value)
	{
		return (fb*)value;
	}
	internal unsafe static fc* StringVectorGetAl(er* value)
	{
		return (fc*)value;
	}
	internal unsafe static fc* StringVectorGetAlConst(er* value)
	{
		return (fc*)value;
	}
	internal unsafe static fd* DoubleVectorGetAl(et* value)
	{
		return (fd*)value;
	}
	internal unsafe static fd* DoubleVectorGetAlConst(et* value)
	{
		return (fd*)value;
	}
	internal unsafe static fe* FloatVectorGetAl(es* value)
	{
		return (fe*)value;
	}
	internal unsafe static fe* FloatVectorGetAlConst(es* value)
	{
		return (fe*)value;
	}
	internal unsafe static ff* IntVectorGetAl(eo* value)
	{
		return (ff*)value;
	}
	internal unsafe static ff* IntVectorGetAlConst(eo* value)
	{
		return (ff*)value;
	}
	internal unsafe static fg* LongVectorGetAl(en* value)
	{
		return (fg*)value;
	}
	internal unsafe static fg* LongVectorGetAlConst(en* value)
	{
		return (fg*)value;
	}
	internal unsafe static fh* UIntVectorGetAl(em* value)
	{
		return (fh*)value;
	}
	internal unsafe static fh* UIntVectorGetAlConst(em* value)
	{
		return (fh*)value;
	}
	internal unsafe static fi* ShortVectorGetAl(ek* value)
	{
		return (fi*)value;
	}
	internal unsafe static fi* ShortVectorGetAlConst(ek* value)
	{
		return (fi*)value;
	}
	internal unsafe static fj* UShortVectorGetAl(ej* value)
	{
		return (fj*)value;
	}
	internal unsafe static fj* UShortVectorGetAlConst(ej* value)
	{
		return (fj*)value;
	}
	internal unsafe static fk* ValueVectorGetAl(el* value)
	{
		return (fk*)value;
	}
	internal unsafe static fk* ValueVectorGetAlConst(el* value)
	{
		return (fk*)value;
	}
	internal unsafe static cf* StringGetAl(br* value)
	{
		return (cf*)value;
	}
	/// <summary>
	/// Resets the string to empty inline storage: length 0, capacity 7, and a null in the first
	/// slot. Any heap buffer the string held is not released here.
	/// </summary>
	internal unsafe static void StringTidyInit(br* s)
	{
		*(int*)((byte*)s + 16) = 0;
		*(int*)((byte*)s + 20) = 7;
		*(char*)s = '\0';
	}
	internal unsafe static void StringBufferDestroy(cc._Bxty* value)
	{
	}
	internal unsafe static void CharTraitsAssign(char* left, char* right)
	{
		*(char*)left = *(char*)right;
	}
	internal unsafe static fl* UInt64VectorGetAl(ez* value)
	{
		return (fl*)value;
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
	internal unsafe static fa* BlobPairGetFirst(fm* value)
	{
		return (fa*)value;
	}
	internal unsafe static fa* BlobPairGetFirstConst(fm* value)
	{
		return (fa*)value;
	}
	internal unsafe static cf* CharPairGetFirst(fn* value)
	{
		return (cf*)value;
	}
	internal unsafe static cf* CharPairGetFirstConst(fn* value)
	{
		return (cf*)value;
	}
	internal unsafe static fb* BytePairGetFirst(fo* value)
	{
		return (fb*)value;
	}
	internal unsafe static fb* BytePairGetFirstConst(fo* value)
	{
		return (fb*)value;
	}
	internal unsafe static fc* StringPairGetFirst(fp* value)
	{
		return (fc*)value;
	}
	internal unsafe static fc* StringPairGetFirstConst(fp* value)
	{
		return (fc*)value;
	}
	internal unsafe static fd* DoublePairGetFirst(fq* value)
	{
		return (fd*)value;
	}
	internal unsafe static fd* DoublePairGetFirstConst(fq* value)
	{
		return (fd*)value;
	}
	internal unsafe static fe* FloatPairGetFirst(fr* value)
	{
		return (fe*)value;
	}
	internal unsafe static fe* FloatPairGetFirstConst(fr* value)
	{
		return (fe*)value;
	}
	internal unsafe static ff* IntPairGetFirst(fs* value)
	{
		return (ff*)value;
	}
	internal unsafe static ff* IntPairGetFirstConst(fs* value)
	{
		return (ff*)value;
	}
	internal unsafe static fg* LongPairGetFirst(ft* value)
	{
		return (fg*)value;
	}
	internal unsafe static fg* LongPairGetFirstConst(ft* value)
	{
		return (fg*)value;
	}
	internal unsafe static fh* UIntPairGetFirst(fu* value)
	{
		return (fh*)value;
	}
	internal unsafe static fh* UIntPairGetFirstConst(fu* value)
	{
		return (fh*)value;
	}
	internal unsafe static fi* ShortPairGetFirst(fv* value)
	{
		return (fi*)value;
	}
	internal unsafe static fi* ShortPairGetFirstConst(fv* value)
	{
		return (fi*)value;
	}
	internal unsafe static fj* UShortPairGetFirst(fw* value)
	{
		return (fj*)value;
	}
	internal unsafe static fj* UShortPairGetFirstConst(fw* value)
	{
		return (fj*)value;
	}
	internal unsafe static fk* ValuePairGetFirst(fx* value)
	{
		return (fk*)value;
	}
	internal unsafe static fk* ValuePairGetFirstConst(fx* value)
	{
		return (fk*)value;
	}
	internal unsafe static cf* StringAllocGetAl(bx* value)
	{
		return (cf*)value;
	}
	internal unsafe static void StringValOrphanAll(cc* s)
	{
	}
	/// <summary>
	/// Reports whether the text is stored behind a pointer, which is true when the capacity at +20
	/// exceeds 7.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringValLargeMode(cc* s)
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
	internal unsafe static fl* UInt64PairGetFirst(fy* value)
	{
		return (fl*)value;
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
	internal unsafe static fy* UInt64PairInit(fy* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	/// <summary>
	/// Resizes the list to newSize items of 12 bytes each. An equal size does nothing. A smaller
	/// size passes the dropped tail to afp. A larger size beyond capacity calls apb; within
	/// capacity it builds the new items after the old end with apc.
	/// </summary>
	internal unsafe static void BlobVectorResize(eu* s, uint newSize, _Value_init_tag* value)
	{
		int last = *(int*)((byte*)s + 4);
		int begin = *(int*)s;
		uint oldSize = (uint)((last - begin) / 12);
		if (newSize < oldSize)
		{
			int newLast = (int)(newSize * 12u) + begin;
			ep* end = (ep*)last;
			ep* current = (ep*)newLast;
			if (current != end)
			{
				do
				{
					afp(current);
					current = (ep*)((byte*)current + 12);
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
				apb(s, newSize, value);
			}
			else
			{
				ep* end = (ep*)last;
				*(int*)((byte*)s + 4) = (int)apc(end, newSize - oldSize, (fa*)s);
			}
		}
	}
	internal unsafe static eu* MoveBlobVector(eu* _Val)
	{
		return _Val;
	}
	internal unsafe static void BlobAllocatorCopy(fa* left, fa* right)
	{
	}
	/// <summary>
	/// Makes this list hold _Newsize items copied from _First, each item 12 bytes. When capacity is
	/// too small it calls aku and then ape on the fresh storage. Otherwise it reuses the storage in
	/// place.
	/// </summary>
	internal unsafe static void BlobVectorAssignRange(eu* s, ep* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)((*(int*)((byte*)s + 8) - begin) / 12))
		{
			aku(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)ape(_First, _Newsize, (ep*)(*(int*)s), (fa*)s);
		}
		else
		{
			int last = *(int*)((byte*)s + 4);
			uint oldSize = (uint)((last - begin) / 12);
			if (_Newsize <= oldSize)
			{
				// This branch shrinks within capacity. It copies the first _Newsize items over the
				// front, then passes each item in [newLast, old end) to afp before moving the end
				// pointer. That order means nothing past the new end is left holding storage.
				int newLast = (int)(_Newsize * 12u) + begin;
				apg(_First, _Newsize, (ep*)begin);
				ep* end = (ep*)(*(int*)((byte*)s + 4));
				ep* current = (ep*)newLast;
				if (current != end)
				{
					do
					{
						afp(current);
						current = (ep*)((byte*)current + 12);
					}
					while (current != end);
				}
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				// This branch grows within capacity. The existing items are reassigned one by one,
				// and then the remaining _Newsize - oldSize items are built after the old end by
				// ape. For example, with oldSize 2 and _Newsize 5, two items are reassigned and
				// three are appended.
				ep* current = (ep*)begin;
				if (current != (ep*)last)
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
						current = (ep*)((byte*)current + 12);
						_First = (ep*)((byte*)_First + 12);
					}
					while (current != (ep*)(*(int*)((byte*)s + 4)));
				}
				*(int*)((byte*)s + 4) = (int)ape(_First, _Newsize - oldSize, (ep*)(*(int*)((byte*)s + 4)), (fa*)s);
			}
		}
	}
	internal unsafe static fm* BlobPairInit(fm* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static eq* MoveCharVector(eq* _Val)
	{
		return _Val;
	}
	internal unsafe static void CharAllocatorCopy(cf* left, cf* right)
	{
	}
	/// <summary>
	/// Same three-way plan as the 12-byte list, for 2-byte chars: reallocate with akx when capacity
	/// is too small, overwrite in place when shrinking, or overwrite oldSize chars and append the
	/// rest with api. Plain chars need no per-item teardown when the list shrinks.
	/// </summary>
	internal unsafe static void CharVectorAssignRange(eq* s, char* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 1))
		{
			akx(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)api(_First, _Newsize, (char*)(*(int*)s), (cf*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 1);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 2u) + begin;
				apk(_First, _Newsize, (char*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				// Copies the first oldSize chars, then moves _First past them so that api appends
				// only the new tail.
				apk(_First, oldSize, (char*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)api(_First, _Newsize - oldSize, (char*)(*(int*)((byte*)s + 4)), (cf*)s);
			}
		}
	}
	internal unsafe static fn* CharPairInit(fn* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static ep* MoveByteVector(ep* _Val)
	{
		return _Val;
	}
	internal unsafe static void ByteAllocatorCopy(fb* left, fb* right)
	{
	}
	/// <summary>
	/// Byte version of the assign plan. Sizes are raw byte differences, so there is no shift. For
	/// example, begin 0x2000 and end 0x2005 give oldSize 5.
	/// </summary>
	internal unsafe static void ByteVectorAssignRange(ep* s, byte* _First, uint _Newsize)
	{
		uint begin = (uint)(*(int*)s);
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - (int)begin))
		{
			akz(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)apn(_First, _Newsize, (byte*)(*(int*)s), (fb*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4)) - begin;
			if (_Newsize <= oldSize)
			{
				byte* ptr = (byte*)(begin + _Newsize);
				app(_First, _Newsize, (byte*)begin);
				*(int*)((byte*)s + 4) = (int)ptr;
			}
			else
			{
				app(_First, oldSize, (byte*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)apn(_First, _Newsize - oldSize, (byte*)(*(int*)((byte*)s + 4)), (fb*)s);
			}
		}
	}
	internal unsafe static fo* BytePairInit(fo* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static er* MoveStringVector(er* _Val)
	{
		return _Val;
	}
	internal unsafe static void StringAllocatorCopy(fc* left, fc* right)
	{
	}
	internal unsafe static fp* StringPairInit(fp* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static et* MoveDoubleVector(et* _Val)
	{
		return _Val;
	}
	internal unsafe static void DoubleAllocatorCopy(fd* left, fd* right)
	{
	}
	/// <summary>
	/// Eight-byte version of the assign plan. Counts are byte differences shifted right by 3.
	/// </summary>
	internal unsafe static void DoubleVectorAssignRange(et* s, double* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 3))
		{
			alf(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)apw(_First, _Newsize, (double*)(*(int*)s), (fd*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 3);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 8u) + begin;
				apy(_First, _Newsize, (double*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				apy(_First, oldSize, (double*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)apw(_First, _Newsize - oldSize, (double*)(*(int*)((byte*)s + 4)), (fd*)s);
			}
		}
	}
	internal unsafe static fq* DoublePairInit(fq* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static es* MoveFloatVector(es* _Val)
	{
		return _Val;
	}
	internal unsafe static void FloatAllocatorCopy(fe* left, fe* right)
	{
	}
	/// <summary>
	/// Four-byte version of the assign plan. Counts are byte differences shifted right by 2.
	/// </summary>
	internal unsafe static void FloatVectorAssignRange(es* s, float* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 2))
		{
			ali(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)aqb(_First, _Newsize, (float*)(*(int*)s), (fe*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 2);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 4u) + begin;
				aqd(_First, _Newsize, (float*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				aqd(_First, oldSize, (float*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)aqb(_First, _Newsize - oldSize, (float*)(*(int*)((byte*)s + 4)), (fe*)s);
			}
		}
	}
	internal unsafe static fr* FloatPairInit(fr* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static eo* MoveIntVector(eo* _Val)
	{
		return _Val;
	}
	internal unsafe static void IntAllocatorCopy(ff* left, ff* right)
	{
	}
	/// <summary>
	/// Four-byte int version of the assign plan, with the same shift by 2.
	/// </summary>
	internal unsafe static void IntVectorAssignRange(eo* s, int* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 2))
		{
			all(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)arf(_First, _Newsize, (int*)(*(int*)s), (fk*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 2);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 4u) + begin;
				arh(_First, _Newsize, (int*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				arh(_First, oldSize, (int*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)arf(_First, _Newsize - oldSize, (int*)(*(int*)((byte*)s + 4)), (fk*)s);
			}
		}
	}
	internal unsafe static fs* IntPairInit(fs* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static en* MoveLongVector(en* _Val)
	{
		return _Val;
	}
	internal unsafe static void LongAllocatorCopy(fg* left, fg* right)
	{
	}
	/// <summary>
	/// Eight-byte long version of the assign plan, with the same shift by 3.
	/// </summary>
	internal unsafe static void LongVectorAssignRange(en* s, long* _First, uint _Newsize)
	{
		int begin = *(int*)s;
		if (_Newsize > (uint)(*(int*)((byte*)s + 8) - begin >> 3))
		{
			alo(s, _Newsize);
			*(int*)((byte*)s + 4) = (int)aql(_First, _Newsize, (long*)(*(int*)s), (fg*)s);
		}
		else
		{
			uint oldSize = (uint)(*(int*)((byte*)s + 4) - begin >> 3);
			if (_Newsize <= oldSize)
			{
				int newLast = (int)(_Newsize * 8u) + begin;
				aqn(_First, _Newsize, (long*)begin);
				*(int*)((byte*)s + 4) = newLast;
			}
			else
			{
				aqn(_First, oldSize, (long*)begin);
				_First += oldSize;
				*(int*)((byte*)s + 4) = (int)aql(_First, _Newsize - oldSize, (long*)(*(int*)((byte*)s + 4)), (fg*)s);
			}
		}
	}
	internal unsafe static ft* LongPairInit(ft* s, _Zero_then_variadic_args_t tag)
	{
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
		return s;
	}
	internal unsafe static em* MoveUIntVector(em* _Val)
	{
		return _Val;
	}
	internal unsafe static void UIntAllocatorCopy(fh* left, fh* right)
	{
	}
}
