/*
 * Connects a native caller to .NET objects through integer handles. Entry points look up assembly
 * and object wrappers in CRealInstanceManager and align each wrapper's AppDomain mode with the one
 * requested. They then hand the work to the wrapper and, when running in the default domain, pass
 * the result to a second wrapper created in another domain. SetObjectMatrix sends a
 * two-dimensional .NET array to a writer chosen by its exact runtime type. The many small pointer
 * helpers rebuild native vector operations over raw memory, treating each vector as three 32-bit
 * addresses: first element, end and capacity end. Push-back paths copy in place while capacity
 * remains and otherwise call a reallocating routine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security;
using DotNetNS;
using DotNetInvokerNS;
 
internal unsafe partial class Module1
{
	/// <summary>
	/// Bound to the C runtime's memmove, which copies p2 bytes from p1 to p0 and handles
	/// overlapping ranges; the UninitializedMove helpers below rely on it for bulk copies. Cdecl
	/// matches the C runtime's calling convention, and SuppressUnmanagedCodeSecurity skips the
	/// runtime's permission stack walk on each call.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void* memmove(void *p0, void *p1, uint p2);
	
	/// <summary>
	/// Dispatches on the exact runtime type of objValue, so only the listed rank-2 array types are
	/// written into pPBValue. Any other type, such as object[,] or a jagged array other than
	/// Byte[,][], falls through every branch and leaves pPBValue untouched. A null objValue throws
	/// at GetType.
	/// </summary>
	internal static void SetObjectMatrix(Object objValue, IPBValue* pPBValue)
    {
        Type fResult;

        fResult = objValue.GetType();

        // Type comparisons are exact equality, so at most one branch can match and the order of
        // the nullable and plain checks does not change the result.
        if (fResult == typeof(Nullable<DateTime>[,]))
            SetNullableDateTimeMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Byte>[,]))
            SetNullableByteMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Byte[,][]))
            SetBlobMatrixFromObject(objValue, pPBValue);
		else if (fResult == typeof(Nullable<Char>[,]))
            SetNullableCharMatrixFromObject(objValue, pPBValue);
		else if (fResult == typeof(Nullable<Int16>[,]))
            SetNullableInt16MatrixFromObject(objValue, pPBValue);
		else if (fResult == typeof(Nullable<UInt16>[,]))
            SetNullableUInt16MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Int32>[,]))
            SetNullableInt32MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<UInt32>[,]))
            SetNullableUInt32MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Int64>[,]))
            SetNullableInt64MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<UInt64>[,]))
            SetNullableUInt64MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Single>[,]))
            SetNullableSingleMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Double>[,]))
            SetNullableDoubleMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Decimal>[,]))
            SetNullableDecimalMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(String[,]))
            SetStringMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Boolean>[,]))
            SetNullableBooleanMatrixFromObject(objValue, pPBValue);

        else if (fResult == typeof(DateTime[,]))
            SetDateTimeMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Byte[,]))
            SetByteMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Char[,]))
            SetCharMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Int16[,]))
            SetInt16MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(UInt16[,]))
            SetUInt16MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Int32[,]))
            SetInt32MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(UInt32[,]))
            SetUInt32MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Int64[,]))
            SetInt64MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(UInt64[,]))
            SetUInt64MatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Single[,]))
            SetSingleMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Double[,]))
            SetDoubleMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Decimal[,]))
            SetDecimalMatrixFromObject(objValue, pPBValue);
        else if (fResult == typeof(Boolean[,]))
            SetBooleanMatrixFromObject(objValue, pPBValue);
    }


    /// <summary>
    /// Wraps an existing .NET instance and returns a handle for it, or 0 when nothing was
    /// registered.
    /// </summary>
    internal static UInt64 RegisterRealObject(Object objValue, Type type)
    {
        CDotNetObjectReal objReal;
        CDotNetObjectReal objDomain;
        UInt64 nHandle = 0;

        // Either argument being null returns 0 without creating a wrapper, so 0 serves as the
        // no-handle value.
        if (null != objValue &&
            (Type)null != type)
        {
            // The wrapper records the instance, the type's full name and the file its assembly was
            // loaded from, then CRealInstanceManager assigns the handle.
            objReal = new CDotNetObjectReal();
            objReal.SetDotNetClass(objValue);
            objReal.SetClassName(type.FullName);
            objReal.SetAssemblyPath(type.Assembly.Location);
            nHandle = CRealInstanceManager.Add(objReal);

            // In the default domain a second wrapper is created through CAppDomainContext in mode
            // 1, marked with the same mode, and given the original wrapper together with nHandle.
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                objDomain = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(1);
                objDomain.SetIsUseAppDomain(1);
                objDomain.TransferRealObjectToAppDomain(nHandle, objReal);
            }

            // The handle is returned whether or not the domain step ran.
            return nHandle;
        }

        return 0;
    }

    /// <summary>
    /// Reads the first-element address at offset 0 and adds _Pos times 12, the size of one
    /// ByteVector element; _Pos 2 gives first + 24. The index is not compared with the end, so _Pos
    /// must be below the element count.
    /// </summary>
    internal static std.ByteVector* BlobVectorItemAt(std.BlobVector* s, UInt32 _Pos)
	{
        return (std.ByteVector*)(*(Int32*)s + _Pos * 12);
	}

    /// <summary>
    /// Forwards to BlobVectorEmplaceBack and drops the returned element address.
    /// </summary>
    internal static void BlobVectorPushBack(std.BlobVector* s, std.ByteVector* _Val)
	{
		BlobVectorEmplaceBack(s, _Val);
		return;
	}

	/// <summary>
	/// Each char is two bytes, so the address is first + _Pos * 2; _Pos 5 gives first + 10.
	/// </summary>
	internal static char* CharVectorItemAt(std.CharVector* s, uint _Pos)
	{
        return (char*)(*(Int32*)s + _Pos * 2);
	}

	internal static void CharVectorPushBack(std.CharVector* s, char* _Val)
	{
		CharVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void CharVectorPushBackMove(std.CharVector* s, char* _Val)
	{
		CharVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	/// <summary>
	/// Byte elements need no scaling: the result is the first-element address plus _Pos.
	/// </summary>
	internal static byte* ByteVectorItemAt(std.ByteVector* s, uint _Pos)
	{
        Byte* p = (Byte*)*(Int32*)s;
        p += _Pos;
        return p;
	}

	internal static void ByteVectorPushBack(std.ByteVector* s, byte* _Val)
	{
		ByteVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void ByteVectorPushBackMove(std.ByteVector* s, byte* _Val)
	{
		ByteVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	internal static std.WideString* StringVectorItemAt(std.StringVector* s, uint _Pos)
	{
        // WideString elements take 24 bytes, so _Pos 3 gives first + 72.
        return (std.WideString*)(*(Int32*)s + _Pos * 24);
	}

	/// <summary>
	/// Offsets 4 and 8 are compared as the end and capacity-end addresses. When room remains, StringVectorEmplaceBackWithCapacity
	/// adds at the end; when the vector is full, StringVectorEmplaceReallocate is given the current end so it can grow.
	/// </summary>
	internal static void StringVectorPushBack(std.StringVector* s, std.WideString* _Val)
	{
		// Offsets are added to s as a 32-bit integer, and the stored end and capacity-end values
		// are read as 32-bit addresses.
		uint num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			StringVectorEmplaceBackWithCapacity(s, _Val);
			return;
		}
		// num, the current end, is the position the reallocating routine receives.
		StringVectorEmplaceReallocate(s, num, _Val);
		return;
	}

	internal static void StringVectorPushBackMove(std.StringVector* s, std.WideString* _Val)
	{
		StringVectorEmplaceBackMove(s, _Val);
		return;
	}

	/// <summary>
	/// Doubles are 8 bytes: _Pos 4 gives first + 32.
	/// </summary>
	internal static double* DoubleVectorItemAt(std.DoubleVector* s, uint _Pos)
	{
        return (double*)(*(Int32*)s + _Pos * 8);
	}

	internal static void DoubleVectorPushBack(std.DoubleVector* s, double* _Val)
	{
		DoubleVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void DoubleVectorPushBackMove(std.DoubleVector* s, double* _Val)
	{
		DoubleVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	/// <summary>
	/// Floats are 4 bytes: _Pos 4 gives first + 16.
	/// </summary>
	internal static float* FloatVectorItemAt(std.FloatVector* s, uint _Pos)
	{
        return (float*)(*(Int32*)s + _Pos * 4);
	}

	internal static void FloatVectorPushBack(std.FloatVector* s, float* _Val)
	{
		FloatVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void FloatVectorPushBackMove(std.FloatVector* s, float* _Val)
	{
		FloatVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	internal static Int32* IntVectorItemAt(std.IntVector* s, uint _Pos)
	{
        return (Int32*)(*(Int32*)s + _Pos * 4);
	}

	/// <summary>
	/// The stride is 8 bytes per Int64, while the first-element address itself is still read as 32
	/// bits.
	/// </summary>
	internal static Int64* LongVectorItemAt(std.LongVector* s, uint _Pos)
	{
		return (Int64*)(*(Int32*)s + _Pos * 8);
	}

	internal static void LongVectorPushBack(std.LongVector* s, long* _Val)
	{
		LongVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void LongVectorPushBackMove(std.LongVector* s, long* _Val)
	{
		LongVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	internal static uint* UIntVectorItemAt(std.UIntVector* s, uint _Pos)
	{
		return (uint*)(*(Int32*)s + _Pos * 4);
	}

	internal static void UIntVectorPushBack(std.UIntVector* s, uint* _Val)
	{
		UIntVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void UIntVectorPushBackMove(std.UIntVector* s, uint* _Val)
	{
		UIntVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	internal static ushort* UShortVectorItemAt(std.UShortVector* s, uint _Pos)
	{
		return (UInt16*)(*(Int32*)s + _Pos * 2);
	}

	internal static void UShortVectorPushBack(std.UShortVector* s, ushort* _Val)
	{
		UShortVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void UShortVectorPushBackMove(std.UShortVector* s, ushort* _Val)
	{
		UShortVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	internal static short* ShortVectorItemAt(std.ShortVector* s, uint _Pos)
	{
        return (Int16*)(*(Int32*)s + _Pos * 2);
	}

	internal static void ShortVectorPushBack(std.ShortVector* s, short* _Val)
	{
		ShortVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void ShortVectorPushBackMove(std.ShortVector* s, short* _Val)
	{
		ShortVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	/// <summary>
	/// Elements are treated as 4-byte Int32 values, so _Pos 3 gives first + 12.
	/// </summary>
	internal static Int32* ValueVectorItemAt(std.ValueVector* s, uint _Pos)
	{
        return (Int32*)(*(Int32*)s + _Pos * 4);
	}

	internal static void ValueVectorPushBack(std.ValueVector* s, int* _Val)
	{
		ValueVectorEmplaceOneAtBack(s, _Val);
		return;
	}

	internal static void ValueVectorPushBackMove(std.ValueVector* s, int* _Val)
	{
		ValueVectorEmplaceOneAtBackMove(s, _Val);
		return;
	}

	internal static void StringTakeContents(std.WideString* s, std.WideString* _Right)
	{
		return;
	}

	/// <summary>
	/// Appends *t to a vector of 12-byte elements. Offset 4 holds the end address and offset 8 the
	/// capacity end. When they differ there is spare room, so the element is copied in place and
	/// the end advances by 12. Otherwise the growing path BlobVectorEmplaceReallocate is taken.
	/// </summary>
	internal static std.ByteVector* BlobVectorEmplaceBack(std.BlobVector* s, std.ByteVector* t)
	{
        std.ByteVector** ptr;
        int result;
        uint num;
        // num is both the end address and, on the full path, the position handed to
        // BlobVectorEmplaceReallocate.
        num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			// ptr addresses the end field itself, so writing through it moves the vector's end.
			ptr = (std.ByteVector**)((Int32)s + 4);
			// The new element is copy-constructed from t into the raw slot at the current end.
			ByteVectorCopyConstruct((std.ByteVector*)(*(Int32*)ptr), t);
			// The old end is now the address of the new element and is what the method returns.
			result = *(Int32*)ptr;
			*(Int32*)ptr = result + 12;
			return (std.ByteVector*)result;
		}
		return BlobVectorEmplaceReallocate(s, num, t);
	}

	/// <summary>
	/// Returns its argument unchanged; for these element types a move is a plain copy, so the Move
	/// and Forward helpers below all hand back the same pointer.
	/// </summary>
	internal static char* CharMove(char* _Arg)
	{
		return _Arg;
	}

	internal static byte* ByteMove(byte* _Arg)
	{
		return _Arg;
	}

	internal static std.WideString* StringMove(std.WideString* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same decision as StringVectorPushBack, but it returns the address of the added element.
	/// </summary>
	internal static std.WideString* StringVectorEmplaceBack(std.StringVector* s, std.WideString* t)
	{
		uint num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			// Returns the slot address reported by the with-capacity path.
			return StringVectorEmplaceBackWithCapacity(s, t);
		}
		return StringVectorEmplaceReallocate(s, num, t);
	}

	/// <summary>
	/// Same append pattern for 24-byte elements. The element is copied at the end, the end moves by
	/// 24, and the full case goes to StringVectorEmplaceReallocateMove.
	/// </summary>
	internal static std.WideString* StringVectorEmplaceBackMove(std.StringVector* s, std.WideString* t)
	{
        std.WideString** ptr;
        int result;
        uint num;
        num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			ptr = (std.WideString**)((Int32)s + 4);
			// The element is built at the current end before the end field is advanced.
			StringCopyConstruct((std.WideString*)(*(Int32*)ptr), t);
			result = *(Int32*)ptr;
			*(Int32*)ptr = result + 24;
			return (std.WideString*)result;
		}
		return StringVectorEmplaceReallocateMove(s, num, t);
	}

	internal static double* DoubleMove(double* _Arg)
	{
		return _Arg;
	}

	internal static float* FloatMove(float* _Arg)
	{
		return _Arg;
	}

	internal static long* LongMove(long* _Arg)
	{
		return _Arg;
	}

	internal static uint* UIntMove(uint* _Arg)
	{
		return _Arg;
	}

	internal static ushort* UShortMove(ushort* _Arg)
	{
		return _Arg;
	}

	internal static short* ShortMove(short* _Arg)
	{
		return _Arg;
	}

	internal static int* IntMove(int* _Arg)
	{
		return _Arg;
	}

	internal static std.CharAllocator* CharAllocatorMove(std.CharAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the 32-bit pointer value stored at s into _Obj; the characters it points to are not
	/// copied.
	/// </summary>
	internal static void CharPointerConstructInPlace(char** _Obj, char** s)
	{
		*(Int32*)_Obj = *(Int32*)s;
		return;
	}

	internal static std.WideStringVal* StringValAddressOf(std.WideStringVal* _Val)
	{
		return _Val;
	}

	internal static std.WideStringVal* StringValAddressOfConst(std.WideStringVal* _Val)
	{
		return _Val;
	}

	internal static std.ByteVector* BlobForwardConst(std.ByteVector* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The caller must ensure the end differs from the capacity end, because this writes at the end
	/// without checking. It returns the old end: with end 0x2000 it returns 0x2000 and leaves the
	/// end at 0x200C.
	/// </summary>
	internal static std.ByteVector* BlobVectorEmplaceBackWithCapacity(std.BlobVector* s, std.ByteVector* t)
	{
		// The copy is made before the end moves, so if ByteVectorCopyConstruct throws, the end is
		// left where it was.
		ByteVectorCopyConstruct((std.ByteVector*)*(Int32*)((Int32)s + 4), t);
		int num = *(Int32*)((Int32)s + 4);
		int num2 = num;
		*(Int32*)((Int32)s + 4) = num + 12;
		return (std.ByteVector*)num2;
	}

	internal static char* CharForwardConst(char* _Arg)
	{
		return _Arg;
	}

	internal static char* CharForwardMove(char* _Arg)
	{
		return _Arg;
	}

	internal static byte* ByteForwardConst(byte* _Arg)
	{
		return _Arg;
	}

	internal static byte* ByteForwardMove(byte* _Arg)
	{
		return _Arg;
	}

	internal static std.WideString* StringForwardConst(std.WideString* _Arg)
	{
		return _Arg;
	}

	internal static std.WideString* StringForwardMove(std.WideString* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Like BlobVectorEmplaceBackWithCapacity but for 24-byte elements. It has the same precondition that spare capacity must
	/// exist.
	/// </summary>
	internal static std.WideString* StringVectorEmplaceBackWithCapacityMove(std.StringVector* s, std.WideString* t)
	{
		StringCopyConstruct((std.WideString*)*(Int32*)((Int32)s + 4), t);
		int num = *(Int32*)((Int32)s + 4);
		// num2 keeps the old end, which is the new element's address and the return value.
		int num2 = num;
		*(Int32*)((Int32)s + 4) = num + 24;
		return (std.WideString*)num2;
	}

	internal static double* DoubleForwardConst(double* _Arg)
	{
		return _Arg;
	}

	internal static double* DoubleForwardMove(double* _Arg)
	{
		return _Arg;
	}

	internal static float* FloatForwardConst(float* _Arg)
	{
		return _Arg;
	}

	internal static float* FloatForwardMove(float* _Arg)
	{
		return _Arg;
	}

	internal static long* LongForwardConst(long* _Arg)
	{
		return _Arg;
	}

	internal static long* LongForwardMove(long* _Arg)
	{
		return _Arg;
	}

	internal static uint* UIntForwardConst(uint* _Arg)
	{
		return _Arg;
	}

	internal static uint* UIntForwardMove(uint* _Arg)
	{
		return _Arg;
	}

	internal static ushort* UShortForwardConst(ushort* _Arg)
	{
		return _Arg;
	}

	internal static ushort* UShortForwardMove(ushort* _Arg)
	{
		return _Arg;
	}

	internal static short* ShortForwardConst(short* _Arg)
	{
		return _Arg;
	}

	internal static short* ShortForwardMove(short* _Arg)
	{
		return _Arg;
	}

	internal static int* IntForwardConst(int* _Arg)
	{
		return _Arg;
	}

	internal static int* IntForwardMove(int* _Arg)
	{
		return _Arg;
	}

	internal static char** CharPointerMove(char** _Arg)
	{
		return _Arg;
	}

	internal static void CharVectorOrphanRange(std.CharVector* s, char* A_0, char* A_1)
	{
		return;
	}

	internal static void ByteVectorOrphanRange(std.ByteVector* s, byte* A_0, byte* A_1)
	{
		return;
	}

	internal static void StringVectorOrphanRange(std.StringVector* s, std.WideString* A_0, std.WideString* A_1)
	{
		return;
	}

	internal static void DoubleVectorOrphanRange(std.DoubleVector* s, double* A_0, double* A_1)
	{
		return;
	}

	internal static void FloatVectorOrphanRange(std.FloatVector* s, float* A_0, float* A_1)
	{
		return;
	}

	internal static void LongVectorOrphanRange(std.LongVector* s, long* A_0, long* A_1)
	{
		return;
	}

	internal static void UIntVectorOrphanRange(std.UIntVector* s, uint* A_0, uint* A_1)
	{
		return;
	}

	internal static void UShortVectorOrphanRange(std.UShortVector* s, ushort* A_0, ushort* A_1)
	{
		return;
	}

	internal static void ShortVectorOrphanRange(std.ShortVector* s, short* A_0, short* A_1)
	{
		return;
	}

	internal static void ValueVectorOrphanRange(std.ValueVector* s, int* A_0, int* A_1)
	{
		return;
	}

	/// <summary>
	/// The allocator argument plays no part; construction is a ByteVector copy from s into _Ptr.
	/// </summary>
	internal static void BlobAllocatorConstruct(std.BlobAllocator* __unnamed000, std.ByteVector* _Ptr, std.ByteVector* s)
	{
		ByteVectorCopyConstruct(_Ptr, s);
		return;
	}

	/// <summary>
	/// Copies one 16-bit code unit; a C# char is two bytes, so the UInt16 view copies the whole
	/// value.
	/// </summary>
	internal static void CharConstructInPlace(char* _Obj, char* s)
	{
		*(UInt16*)_Obj = *(UInt16*)s;
		return;
	}

	internal static void CharAllocatorConstruct(std.CharAllocator* __unnamed000, char* _Ptr, char* s)
	{
		*(UInt16*)_Ptr = *(UInt16*)s;
		return;
	}

	/// <summary>
	/// Copies the bytes between _First and _Last to _Dest with memmove, so the ranges may overlap,
	/// and returns one past the last written element. For 3 chars the byte count is 6, 6 &gt;&gt; 1
	/// is 3, and the result is _Dest + 6.
	/// </summary>
	internal static char* CharUninitializedMove(char* _First, char* _Last, char* _Dest, std.CharAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        // Shifting and then multiplying rounds the byte count down to whole chars before adding it
        // to _Dest.
        return (char*)((Int32)(num >> 1) * 2 + (Int32)_Dest);
	}

	/// <summary>
	/// Reads the pointer stored at _It as a 32-bit value and returns it as the raw element address.
	/// </summary>
	internal static char* CharGetUnwrapped(char** _It)
	{
		return (char*)*(Int32*)_It;
	}

	internal static void CharConstructInPlaceMove(char* _Obj, char* s)
	{
		*(UInt16*)_Obj = *(UInt16*)s;
		return;
	}

	internal static void CharAllocatorConstructMove(std.CharAllocator* __unnamed000, char* _Ptr, char* s)
	{
		*(UInt16*)_Ptr = *(UInt16*)s;
		return;
	}

	internal static void ByteConstructInPlace(byte* _Obj, byte* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void ByteAllocatorConstruct(std.ByteAllocator* __unnamed000, byte* _Ptr, byte* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// With 1-byte elements the byte count equals the element count, so no rounding is needed; 5
	/// bytes starting at _First give _Dest + 5.
	/// </summary>
	internal static byte* ByteUninitializedMove(byte* _First, byte* _Last, byte* _Dest, std.ByteAllocator* _Al)
	{
        int num;
        num = (int)(_Last - _First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (byte*)(num + (Int32)_Dest);
	}

	internal static byte * ByteGetUnwrapped(byte** _It)
	{
		return (byte*)*(Int32*)_It;
	}

	internal static void ByteConstructInPlaceMove(byte* _Obj, byte* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void ByteAllocatorConstructMove(std.ByteAllocator* __unnamed000, byte* _Ptr, byte* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static std.WideString* StringGetUnwrapped(std.WideString** _It)
	{
		return (std.WideString*)*(Int32*)_It;
	}

	internal static void StringAllocatorConstruct(std.StringAllocator* __unnamed000, std.WideString* _Ptr, std.WideString* s)
	{
		StringCopyConstruct(_Ptr, s);
		return;
	}

	internal static void DoubleConstructInPlace(double* _Obj, double* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void DoubleAllocatorConstruct(std.DoubleAllocator* __unnamed000, double* _Ptr, double* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// 8-byte stride: a 24-byte range moves three doubles and returns _Dest + 24, and num &gt;&gt;
	/// 3 then * 8 drops any partial element.
	/// </summary>
	internal static double* DoubleUninitializedMove(double* _First, double* _Last, double* _Dest, std.DoubleAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (double*)((Int32)(num >> 3) * 8 + (Int32)_Dest);
	}

	internal static double* DoubleGetUnwrapped(double** _It)
	{
		return (double*)*(Int32*)_It;
	}

	internal static void DoubleConstructInPlaceMove(double* _Obj, double* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void DoubleAllocatorConstructMove(std.DoubleAllocator* __unnamed000, double* _Ptr, double* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void FloatConstructInPlace(float* _Obj, float* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void FloatAllocatorConstruct(std.FloatAllocator* __unnamed000, float* _Ptr, float* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// 4-byte stride: a 12-byte range moves three floats and returns _Dest + 12.
	/// </summary>
	internal static float* FloatUninitializedMove(float* _First, float* _Last, float* _Dest, std.FloatAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (float*)((Int32)(num >> 2) * 4 + (Int32)_Dest);
	}

	internal static float* FloatGetUnwrapped(float** _It)
	{
		return (float*)*(Int32*)_It;
	}

	internal static void FloatConstructInPlaceMove(float* _Obj, float* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void FloatAllocatorConstructMove(std.FloatAllocator* __unnamed000, float* _Ptr, float* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void LongConstructInPlace(long* _Obj, long* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void LongAllocatorConstruct(std.LongAllocator* __unnamed000, long* _Ptr, long* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Same steps as DoubleUninitializedMove with 8-byte long elements.
	/// </summary>
	internal static long* LongUninitializedMove(long* _First, long* _Last, long* _Dest, std.LongAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (long*)((Int32)(num >> 3) * 8 + (Int32)_Dest);
	}

	internal static long* LongGetUnwrapped(long** _It)
	{
		return (long*)*(Int32*)_It;
	}

	internal static void LongConstructInPlaceMove(long* _Obj, long* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void LongAllocatorConstructMove(std.LongAllocator* __unnamed000, long* _Ptr, long* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Copies the 4 bytes through an Int32 view; the bit pattern is unchanged, so values above
	/// Int32.MaxValue come through intact.
	/// </summary>
	internal static void UIntConstructInPlace(uint* _Obj, uint* s)
	{
		*(Int32*)_Obj = *(Int32*)s;
		return;
	}

	internal static void UIntAllocatorConstruct(std.UIntAllocator* __unnamed000, uint* _Ptr, uint* s)
	{
		*(Int32*)_Ptr = *(Int32*)s;
		return;
	}

	/// <summary>
	/// 4-byte stride: 16 bytes move four values and the result is _Dest + 16.
	/// </summary>
	internal static uint* UIntUninitializedMove(uint* _First, uint* _Last, uint* _Dest, std.UIntAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (uint*)((Int32)(num >> 2) * 4 + (Int32)_Dest);
	}

	internal static uint* UIntGetUnwrapped(uint** _It)
	{
		return (uint*)*(Int32*)_It;
	}

	internal static void UIntConstructInPlaceMove(uint* _Obj, uint* s)
	{
		*(Int32*)_Obj = *(Int32*)s;
		return;
	}

	internal static void UIntAllocatorConstructMove(std.UIntAllocator* __unnamed000, uint* _Ptr, uint* s)
	{
		*(Int32*)_Ptr = *(Int32*)s;
		return;
	}

	internal static void UShortConstructInPlace(ushort* _Obj, ushort* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void UShortAllocatorConstruct(std.UShortAllocator* __unnamed000, ushort* _Ptr, ushort* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// 2-byte stride: a 10-byte range moves five values and returns _Dest + 10.
	/// </summary>
	internal static ushort* UShortUninitializedMove(ushort* _First, ushort* _Last, ushort* _Dest, std.UShortAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (ushort*)((Int32)(num >> 1) * 2 + (Int32)_Dest);
	}

	internal static ushort* UShortGetUnwrapped(ushort** _It)
	{
		return (ushort*)*(Int32*)_It;
	}

	internal static void UShortConstructInPlaceMove(ushort* _Obj, ushort* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void UShortAllocatorConstructMove(std.UShortAllocator* __unnamed000, ushort* _Ptr, ushort* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void ShortConstructInPlace(short* _Obj, short* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void ShortAllocatorConstruct(std.ShortAllocator* __unnamed000, short* _Ptr, short* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Same 2-byte arithmetic as UShortUninitializedMove, for signed shorts.
	/// </summary>
	internal static short* ShortUninitializedMove(short* _First, short* _Last, short* _Dest, std.ShortAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (short*)((Int32)(num >> 1) * 2 + (Int32)_Dest);
	}

	internal static short* ShortGetUnwrapped(short** _It)
	{
		return (short*)*(Int32*)_It;
	}

	internal static void ShortConstructInPlaceMove(short* _Obj, short* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void ShortAllocatorConstructMove(std.ShortAllocator* __unnamed000, short* _Ptr, short* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void ValueConstructInPlace(int* _Obj, int* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void ValueAllocatorConstruct(std.ValueAllocator* __unnamed000, int* _Ptr, int* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// 4-byte stride for Int32 elements, as in UIntUninitializedMove.
	/// </summary>
	internal static int* ValueUninitializedMove(int* _First, int* _Last, int* _Dest, std.ValueAllocator* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (int*)((Int32)(num >> 2) * 4 + (Int32)_Dest);
	}

	internal static int* ValueGetUnwrapped(int** _It)
	{
		return (int*)*(Int32*)_It;
	}

	internal static void ValueConstructInPlaceMove(int* _Obj, int* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void ValueAllocatorConstructMove(std.ValueAllocator* __unnamed000, int* _Ptr, int* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Returns the pointer it was given; the AddressOf helpers that follow behave the same way.
	/// </summary>
	internal static char* CharAddressOf(char* _Val)
	{
		return _Val;
	}

	internal static byte* ByteAddressOf(byte* _Val)
	{
		return _Val;
	}

	internal static std.WideString* StringAddressOf(std.WideString* _Val)
	{
		return _Val;
	}

	internal static double* DoubleAddressOf(double* _Val)
	{
		return _Val;
	}

	internal static float* FloatAddressOf(float* _Val)
	{
		return _Val;
	}

	internal static long* LongAddressOf(long* _Val)
	{
		return _Val;
	}

	internal static uint* UIntAddressOf(uint* _Val)
	{
		return _Val;
	}

	internal static ushort* UShortAddressOf(ushort* _Val)
	{
		return _Val;
	}

	internal static short* ShortAddressOf(short* _Val)
	{
		return _Val;
	}

	internal static int* ValueAddressOf(int* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Placement form of new: returns _Where unchanged, so construction happens in memory the
	/// caller already owns, and the size argument does not matter. The three overloads differ only
	/// in the type of the tag parameter.
	/// </summary>
	internal static void* @new(uint __unnamed000, void* _Where, u.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal static void* @new(uint __unnamed000, void* _Where, o.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal static void* @new(uint __unnamed000, void* _Where, v.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Returns s_pInvoker reinterpreted as an IDotNetInvoker pointer.
	/// </summary>
	internal static IDotNetInvoker* GetSharedInvoker()
	{
		return (IDotNetInvoker*)s_pInvoker;
	}

	/// <summary>
	/// Creates an empty assembly object and returns its handle. The object starts in the default
	/// domain until LoadAssembly asks for another mode.
	/// </summary>
	internal static ulong CreateAssemblyHandle(CDotNetInvoker* s)
	{
        CDotNetAssemblyReal objReal = new CDotNetAssemblyReal();
        String strName;

        strName = Assembly.GetExecutingAssembly().GetName().FullName;
		// Later calls reach objReal only through this handle and CRealInstanceManager.Get.
		return CRealInstanceManager.Add(objReal);
	}

	/// <summary>
	/// Only drops the handle. No domain copy is removed here, unlike DestroyObjectHandle.
	/// </summary>
	internal static void DestroyAssemblyHandle(CDotNetInvoker* s, ulong nHandle)
	{
		// The handle goes straight to CRealInstanceManager.Remove without a lookup first.
		CRealInstanceManager.Remove(nHandle);
		return;
	}

	/// <summary>
	/// Returns -1 when nHandle is unknown, otherwise the result of Load. bIsAppdomain is compared
	/// by value with the wrapper's stored mode, so any differing value triggers a replacement.
	/// </summary>
	internal static int LoadAssembly(CDotNetInvoker* s, ulong nHandle, char* lpLibraryPath, int bIsAppdomain)
	{
        CDotNetAssemblyReal objReal;
        CDotNetObjectReal obj;
        int fResult = -1;

        objReal = (CDotNetAssemblyReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            // On a mode mismatch a fresh wrapper is created in the requested mode and stored under
            // the same handle. Whatever the replaced wrapper held can no longer be reached through
            // nHandle.
            if (objReal.GetIsUseAppDomain() != bIsAppdomain)
            {
                objReal = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetAssemblyReal>(bIsAppdomain);
                objReal.SetIsUseAppDomain(bIsAppdomain);
                CRealInstanceManager.Set(nHandle, objReal);
            }
           
            // The library path is passed as a raw pointer, so the native string must stay valid
            // for the duration of the call.
            fResult = objReal.Load((IntPtr)lpLibraryPath);

            // In the default domain the loaded wrapper and its handle are handed to a mode-1
            // object wrapper through TransferRealObjectToAppDomain; the Load result is returned
            // either way.
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                obj = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(1);
                obj.SetIsUseAppDomain(1);
                obj.TransferRealObjectToAppDomain(nHandle, objReal);
            }
        }

		return fResult;
	}

	/// <summary>
	/// Both handles must resolve, or -1 is returned and nothing changes.
	/// </summary>
	internal static int CreateClassInstance(CDotNetInvoker* s, ulong nHandle, char* lpClassName, ulong nDotNetObjectHandle, IPBArgumentList* pArgList)
	{
        CDotNetObjectReal objRealInstance;
        CDotNetAssemblyReal objReal;
        CDotNetObjectReal objNewInstance;
        int fResult = -1;

        objReal = (CDotNetAssemblyReal)CRealInstanceManager.Get(nHandle);
        objRealInstance = (CDotNetObjectReal)CRealInstanceManager.Get(nDotNetObjectHandle);

        if (null != objReal &&
            null != objRealInstance)
        {
            // The object wrapper takes on the assembly's domain mode. On a mismatch it is replaced
            // under nDotNetObjectHandle by a fresh wrapper in that mode, so both sides of
            // CreateInstance share one mode.
            if (objReal.GetIsUseAppDomain() != objRealInstance.GetIsUseAppDomain())
            {
                objRealInstance = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(objReal.GetIsUseAppDomain());
                objRealInstance.SetIsUseAppDomain(objReal.GetIsUseAppDomain());
                CRealInstanceManager.Set(nDotNetObjectHandle, objRealInstance);
            }

            // CreateInstance fills objRealInstance, using the class name and argument-list
            // pointers as given.
            fResult = objReal.CreateInstance((IntPtr)lpClassName, objRealInstance, (IntPtr)pArgList);
            // As in LoadAssembly, the object wrapper and its handle are handed to a mode-1 wrapper
            // when running in the default domain.
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                objNewInstance = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(1);
                objNewInstance.SetIsUseAppDomain(1);
                objNewInstance.TransferRealObjectToAppDomain(nDotNetObjectHandle, objRealInstance);
            }
        }

		return fResult;
	}

	/// <summary>
	/// Writes through pErrorText only when the handle resolves; otherwise the caller's pointer
	/// keeps its prior value.
	/// </summary>
	internal static void GetAssemblyErrorText(CDotNetInvoker* s, ulong nHandle, char** pErrorText)
	{
		CDotNetAssemblyReal objReal = (CDotNetAssemblyReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            objReal.GetErrorText((IntPtr)pErrorText);
        }

		return;
	}

	/// <summary>
	/// Creates an empty object wrapper. CreateClassInstance later gives it an instance and, if
	/// needed, replaces it to match the assembly's domain mode.
	/// </summary>
	internal static ulong CreateObjectHandle(CDotNetInvoker* s)
	{
		return CRealInstanceManager.Add(new CDotNetObjectReal());
	}

	internal static void DestroyObjectHandle(CDotNetInvoker* s, ulong nHandle)
	{
        // The lookup has to come before Remove, because the wrapper decides whether a domain copy
        // needs removing.
        CDotNetObjectReal obj = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != obj && obj.GetIsUseAppDomain() != 0)
        {
            // For a non-zero domain mode, the wrapper's RemoveDomainRealObject is called with the
            // handle before the local entry is dropped.
            obj.RemoveDomainRealObject(nHandle);
        }
		// Runs even when the handle was not found.
		CRealInstanceManager.Remove(nHandle);

		return;
	}

	/// <summary>
	/// Returns -1 for an unknown handle, otherwise RegisterObject's result. The handle itself is
	/// passed on along with the native object value and the registration key.
	/// </summary>
	internal static int RegisterEventObject(CDotNetInvoker* s, ulong nHandle, ulong nNativeObject, char* lpRegisterID)
	{
		int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.RegisterObject(nHandle, nNativeObject, (IntPtr)lpRegisterID);
        }

		return fResult;
	}

	/// <summary>
	/// Removes a registration by its key alone; -1 when the handle is unknown.
	/// </summary>
	internal static int UnRegisterEventObject(CDotNetInvoker* s, ulong nHandle, char* lpRegisterID)
	{
		int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.UnRegisterObject((IntPtr)lpRegisterID);
        }

		return fResult;
	}

	/// <summary>
	/// This setter and the element accessors below share one shape: look up the object wrapper,
	/// return -1 if it is missing, otherwise return the wrapper's own result. Names and value
	/// pointers pass through as IntPtr.
	/// </summary>
	internal static int SetObjectProperty(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, IPBValue* pValue)
	{
		int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.SetProperty((IntPtr)lpPropertyName, (IntPtr)pValue);
        }

		return fResult;
	}

	/// <summary>
	/// nIndex is forwarded unchanged, so its base and valid range are decided by
	/// SetOneDimensionalArrayProperty.
	/// </summary>
	internal static int SetArrayPropertyElement(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nIndex, IPBValue* pValue)
	{
        int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.SetOneDimensionalArrayProperty((IntPtr)lpPropertyName, nIndex, (IntPtr)pValue);
        }

		return fResult;
	}

	/// <summary>
	/// ppReturnValue is filled by the wrapper; for an unknown handle nothing is written and -1 is
	/// returned.
	/// </summary>
	internal static int GetArrayPropertyElement(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nIndex, IPBValue** ppReturnValue)
	{
        int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.GetOneDimensionalArrayProperty((IntPtr)lpPropertyName, nIndex, (IntPtr)ppReturnValue);
        }

		return fResult;
	}

	/// <summary>
	/// Both indexes are forwarded unchanged, first index then second.
	/// </summary>
	internal static int SetMatrixPropertyElement(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nFirstIndex, int nSecondIndex, IPBValue* pValue)
	{
        int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.SetTwoDimensionalArrayProperty((IntPtr)lpPropertyName, nFirstIndex, nSecondIndex, (IntPtr)pValue);
        }

		return fResult;
	}

	/// <summary>
	/// Mirrors SetMatrixPropertyElement, with the result written through ppReturnValue instead of
	/// read from a value.
	/// </summary>
	internal static int GetMatrixPropertyElement(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nFirstIndex, int nSecondIndex, IPBValue** ppReturnValue)
	{
        int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.GetTwoDimensionalArrayProperty((IntPtr)lpPropertyName, nFirstIndex, nSecondIndex, (IntPtr)ppReturnValue);
        }

		return fResult;
	}

	/// <summary>
	/// As with GetAssemblyErrorText, pErrorText is unchanged when the handle is not found.
	/// </summary>
	internal static void GetObjectErrorText(CDotNetInvoker* s, ulong nHandle, char** pErrorText)
	{
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            objReal.GetErrorText((IntPtr)pErrorText);
        }
	}
}
