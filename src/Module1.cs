/*
 * Helpers that lay out and edit native C++-style structures (argument vectors, allocator wrappers,
 * typed value slots) through raw pointer arithmetic, with imports for the native runtime functions
 * they call. Addresses are read and written as 32-bit int values, so every layout here assumes
 * 4-byte pointers. A vector record is three words (first, last, end), and sizes and capacities are
 * byte differences shifted right by 2. Allocation goes through ArgumentAllocatorAllocate or
 * AllocateBytes, which send 4096 bytes and up to AllocateAligned and smaller sizes to @new. The
 * CPBValue setters write a type code, a by-ref flag and shape words, then a scalar or a vector
 * copy at a type-specific byte offset; the matching getters succeed only when the stored type code
 * matches.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using CrtImplementationDetails;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static Progress tk;

	[FixedAddressValueType]
	internal static int tm;

	[FixedAddressValueType]
	internal static Progress tn;

	[FixedAddressValueType]
	internal static int ts;

	[FixedAddressValueType]
	internal static Progress tt;

	[FixedAddressValueType]
	internal static bool tv;

	[FixedAddressValueType]
	internal static Progress tw;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static unsafe void* uj;

	[FixedAddressValueType]
	internal static int uk;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Win32 pointer encoding pair: a value from EncodePointer must go back through DecodePointer
	/// in the same process before it is used as an address.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void _invalid_parameter_noinfo_noreturn();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "_CxxThrowException", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int __CxxDetectRethrow(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcp140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__ExceptionPtrDestroy", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __ExceptionPtrDestroy(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[DllImport("DotNetInvokerStubs", CallingConvention = CallingConvention.Cdecl, EntryPoint = "cpp_delete")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void delete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_copy", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcp140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "XlengthError", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void XlengthError(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcp140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__ExceptionPtrCopy", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __ExceptionPtrCopy(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[DllImport("DotNetInvokerStubs", CallingConvention = CallingConvention.Cdecl, EntryPoint = "cpp_new")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void* @new(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int __CxxRegisterExceptionObject(void* p0, void* p1);


	/// <summary>
	/// Bound to the same cpp_delete entry point as delete, so this two-argument overload frees
	/// through the same stub as delete; the one-argument overload below uses cpp_delete_array.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[DllImport("DotNetInvokerStubs", CallingConvention = CallingConvention.Cdecl, EntryPoint = "cpp_delete")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void DeleteArray(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_destroy", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void __std_exception_destroy(__std_exception_data* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("OLEAUT32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantInit", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void VariantInit(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("OLEAUT32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantCopy", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("OLEAUT32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantClear", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int VariantClear(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WideCharToMultiByte", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[DllImport("DotNetInvokerStubs", CallingConvention = CallingConvention.Cdecl, EntryPoint = "cpp_new_array")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void* NewArray(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[DllImport("DotNetInvokerStubs", CallingConvention = CallingConvention.Cdecl, EntryPoint = "cpp_delete_array")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void DeleteArray(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "FreeLibrary", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int FreeLibrary(HINSTANCE__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "LoadLibraryW", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static HINSTANCE__* LoadLibraryW(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__current_exception_context", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void** __current_exception_context();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void terminate();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__current_exception", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void** __current_exception();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe extern static void* _getFiberPtrId();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void _cexit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void Sleep(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal extern static void __security_init_cookie();

	/// <summary>
	/// Placement form: no memory is allocated and the size is ignored; the caller's _Where comes
	/// back unchanged so an object can be built in storage it already owns.
	/// </summary>
	internal unsafe static void* @new(uint __unnamed000, void* _Where, d.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	internal static int IntMaxValue()
	{
		return int.MaxValue;
	}

	internal unsafe static void ExceptionPtrDestroy(std.exception_ptr* s)
	{
		__ExceptionPtrDestroy(s);
	}

	/// <summary>
	/// The two words of the target are cleared first so __ExceptionPtrCopy starts from an empty
	/// exception_ptr rather than from whatever bytes were there.
	/// </summary>
	[SpecialName]
	internal unsafe static std.exception_ptr* ExceptionPtrInitCopy(std.exception_ptr* s, std.exception_ptr* _Rhs)
	{
		((int*)s)[0] = 0;
		((int*)s)[1] = 0;
		__ExceptionPtrCopy(s, _Rhs);
		return s;
	}

	internal unsafe static void* DefaultAllocate(uint _Bytes)
	{
		return @new(_Bytes);
	}

	internal unsafe static void ContainerBaseOrphanAll(std._Container_base0* s)
	{
	}

	internal unsafe static void ContainerBaseAllocProxy(std._Container_base0* s, std._Fake_allocator* A_0)
	{
	}

	/// <summary>
	/// Copies only the first word from _Right; the second word is set to zero instead of copied,
	/// whereas IteratorBaseAssign copies the first word and leaves the second as it was.
	/// </summary>
	[SpecialName]
	internal unsafe static std._Iterator_base12* IteratorBaseInitCopy(std._Iterator_base12* s, std._Iterator_base12* _Right)
	{
		((int*)s)[1] = 0;
		*(int*)s = *(int*)_Right;
		return s;
	}

	internal unsafe static std._Iterator_base12* IteratorBaseAssign(std._Iterator_base12* s, std._Iterator_base12* _Right)
	{
		*(int*)s = *(int*)_Right;
		return s;
	}

	/// <summary>
	/// Words 1 and 2 of the argument list hold the first and last element pointers. C# binds minus
	/// tighter than shift, so the count is (last - first) &gt;&gt; 2; for first 0x1000 and last
	/// 0x100C that is 12 bytes, 3 entries.
	/// </summary>
	internal unsafe static int GetArgumentCount(DotNetNS.CPBArgumentList* s)
	{
		int* fields = (int*)s;
		return fields[2] - fields[1] >> 2;
	}

	/// <summary>
	/// No bounds check: the slot address is the first pointer plus _Pos * 4, so _Pos 3 gives first
	/// + 12 whether or not that lies before last.
	/// </summary>
	internal unsafe static DotNetNS.IPBValue** ArgumentVectorAt(std.ArgumentVector* s, uint _Pos)
	{
		return (DotNetNS.IPBValue**)(*(int*)s + (int)(_Pos * 4));
	}

	internal unsafe static uint ArgumentVectorSize(std.ArgumentVector* s)
	{
		// Size is last minus first over 4, which is the same rule as in GetArgumentCount but with the pointers
		// at offset 0.
		return (uint)(((int*)s)[1] - *(int*)s >> 2);
	}

	/// <summary>
	/// Resets last to first so the size becomes zero while the storage and capacity (end) stay as
	/// they were; no element is released, and the write is skipped when the vector is already
	/// empty.
	/// </summary>
	internal unsafe static void ArgumentVectorClear(std.ArgumentVector* s)
	{
		DotNetNS.IPBValue*** fields = (DotNetNS.IPBValue***)s;
		DotNetNS.IPBValue** _Myfirst = fields[0];
		if (_Myfirst != fields[1])
		{
			fields[1] = _Myfirst;
		}
	}

	internal unsafe static void ArgumentVectorPushBack(std.ArgumentVector* s, DotNetNS.IPBValue** _Val)
	{
		ArgumentVectorEmplaceOneAtBack(s, _Val);
	}

	internal unsafe static void ArgumentVectorDestroy(std.ArgumentVector* s)
	{
		ArgumentVectorFreeStorage(s);
	}

	/// <summary>
	/// All three words start at zero, so first, last and end are null and both size and capacity
	/// read as 0 until storage is allocated.
	/// </summary>
	internal unsafe static std.ArgumentVector* ArgumentVectorInit(std.ArgumentVector* s)
	{
		((int*)s)[0] = 0;
		((int*)s)[1] = 0;
		((int*)s)[2] = 0;
		return s;
	}

	/// <summary>
	/// The allocator is not a separate object; the vector's own address is reinterpreted as the
	/// allocator.
	/// </summary>
	internal unsafe static std.ArgumentAllocator* ArgumentVectorGetAl(std.ArgumentVector* s)
	{
		return (std.ArgumentAllocator*)s;
	}

	internal unsafe static std.ArgumentAllocator* ArgumentPairGetFirst(std.ArgumentPair* s)
	{
		return (std.ArgumentAllocator*)s;
	}

	internal unsafe static void ArgumentDestroyRange(DotNetNS.IPBValue** _First, DotNetNS.IPBValue** _Last, std.ArgumentAllocator* _Al)
	{
	}

	internal unsafe static std.ArgumentPair* ArgumentPairInit(std.ArgumentPair* s, std._Zero_then_variadic_args_t A_0)
	{
		((int*)s)[0] = 0;
		((int*)s)[1] = 0;
		((int*)s)[2] = 0;
		return s;
	}

	[SpecialName]
	internal unsafe static std.CharAllocator* CharAllocatorInitCopy(std.CharAllocator* s, std.CharAllocator* A_0)
	{
		return s;
	}

	[SpecialName]
	internal unsafe static std.cg* EmptyTypeInitCopy(std.cg* s, std.cg* A_0)
	{
		return s;
	}

	internal unsafe static std.VectorVal* VectorValInit(std.VectorVal* s)
	{
		((int*)s)[0] = 0;
		((int*)s)[1] = 0;
		((int*)s)[2] = 0;
		return s;
	}

	internal unsafe static std.ArgumentAllocator* ArgumentAllocatorInit(std.ArgumentAllocator* s)
	{
		return s;
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentForward(DotNetNS.IPBValue** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns a pointer to the smaller value, not the value itself; on a tie the left pointer is
	/// returned.
	/// </summary>
	internal unsafe static uint* MinOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal unsafe static void ArgumentVectorOrphanRange(std.ArgumentVector* s, DotNetNS.IPBValue** A_0, DotNetNS.IPBValue** A_1)
	{
	}

	/// <summary>
	/// Capacity is (end - first) &gt;&gt; 2, and growth adds half of it. With capacity 10 the
	/// proposal is 15; a _Newsize of 20 wins over that, while 12 gets 15. With capacity 0 the
	/// proposal is 0, so _Newsize is returned.
	/// </summary>
	internal unsafe static uint ArgumentVectorCalculateGrowth(std.ArgumentVector* s, uint _Newsize)
	{
		uint num = (uint)(((int*)s)[2] - *(int*)s >> 2);
		uint num2 = num >> 1;
		// Guard before the add: if capacity plus its half would pass the cap, the cap itself is
		// returned instead of an overflowed sum.
		if (num > 1073741823u - num2)
		{
			return 1073741823u;
		}
		uint num3 = num2 + num;
		uint result;
		if (num3 >= _Newsize)
		{
			result = num3;
		}
		else
		{
			result = _Newsize;
		}
		return result;
	}

	/// <summary>
	/// 1073741823 is the largest count whose size in 4-byte elements still fits a uint: 1073741823
	/// * 4 = 4294967292.
	/// </summary>
	internal unsafe static uint ArgumentVectorMaxSize(std.ArgumentVector* s)
	{
		return 1073741823u;
	}

	internal unsafe static std.ArgumentAllocator* ArgumentVectorGetAlConst(std.ArgumentVector* s)
	{
		return (std.ArgumentAllocator*)s;
	}

	internal unsafe static uint ArgumentVectorCapacity(std.ArgumentVector* s)
	{
		return (uint)(((int*)s)[2] - *(int*)s >> 2);
	}

	internal unsafe static uint ArgumentAllocatorMaxSize(std.ArgumentAllocator* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.ArgumentAllocator* ArgumentPairGetFirstConst(std.ArgumentPair* s)
	{
		return (std.ArgumentAllocator*)s;
	}

	internal unsafe static void ArgumentConstructInPlace(DotNetNS.IPBValue** _Obj, DotNetNS.IPBValue** s)
	{
		*_Obj = *s;
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentAllocatorAllocateAtLeast(std.ArgumentAllocator* _Al, uint* _Count)
	{
		return ArgumentAllocatorAllocate(_Al, *_Count);
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentUnfancy(DotNetNS.IPBValue** _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ArgumentAllocatorConstruct(std.ArgumentAllocator* __unnamed000, DotNetNS.IPBValue** _Ptr, DotNetNS.IPBValue** s)
	{
		*_Ptr = *s;
	}

	/// <summary>
	/// memmove copies the exact byte span, overlapping or not. The returned end rounds that span
	/// down to a multiple of 4, so a 12-byte span ends at _Dest + 12 and a 13-byte span would also
	/// end at _Dest + 12.
	/// </summary>
	internal unsafe static DotNetNS.IPBValue** ArgumentUninitializedMove(DotNetNS.IPBValue** _First, DotNetNS.IPBValue** _Last, DotNetNS.IPBValue** _Dest, std.ArgumentAllocator* _Al)
	{
		int num = (int)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, (uint)num);
		return (DotNetNS.IPBValue**)((byte*)_Dest + (num >> 2 << 2));
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentGetUnwrapped(DotNetNS.IPBValue*** _It)
	{
		return *_It;
	}

	/// <summary>
	/// Moves the second word (the running end) into the first and returns it, so the first word no
	/// longer marks where the range began.
	/// </summary>
	internal unsafe static DotNetNS.IPBValue** ArgumentBackoutRelease(std.ArgumentBackout* s)
	{
		DotNetNS.IPBValue** _Mylast = ((DotNetNS.IPBValue***)s)[1];
		*(DotNetNS.IPBValue***)s = _Mylast;
		return _Mylast;
	}

	internal unsafe static void ArgumentBackoutDestroy(std.ArgumentBackout* s)
	{
	}

	internal unsafe static std.ArgumentBackout* ArgumentBackoutInit(std.ArgumentBackout* s, DotNetNS.IPBValue** _Dest, std.ArgumentAllocator* _Al_)
	{
		((DotNetNS.IPBValue***)s)[0] = _Dest;
		((DotNetNS.IPBValue***)s)[1] = _Dest;
		((std.ArgumentAllocator**)s)[2] = _Al_;
		// Both pointers start at _Dest. ArgumentBackoutRelease later copies the second slot into the first and returns
		// it.
		return s;
	}

	/// <summary>
	/// Counts above the cap go to VectorXlength before the multiply, which keeps _Count * 4 within
	/// a uint on the path that continues.
	/// </summary>
	internal unsafe static DotNetNS.IPBValue** ArgumentAllocatorAllocate(std.ArgumentAllocator* s, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			VectorXlength();
		}
		uint num = _Count * 4;
		void* result;
		// Requests of 4096 bytes or more go through AllocateAligned, so the pointer returned does not start at
		// what @new returned but 4 bytes past a stored copy of that address. Smaller requests use
		// @new directly, and a count of zero returns null without allocating.
		if (num >= 4096u)
		{
			result = AllocateAligned(num);
		}
		else if (num != 0)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (DotNetNS.IPBValue**)result;
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentAddressOf(DotNetNS.IPBValue** _Val)
	{
		return _Val;
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentMove(DotNetNS.IPBValue** _Arg)
	{
		return _Arg;
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentCopyMemmove(DotNetNS.IPBValue** _First, DotNetNS.IPBValue** _Last, DotNetNS.IPBValue** _Dest)
	{
		uint num = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, num);
		// Unlike ArgumentUninitializedMove, the end is not rounded; it is _Dest plus the exact byte count.
		return (DotNetNS.IPBValue**)((byte*)_Dest + num);
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentToAddress(DotNetNS.IPBValue*** _Val)
	{
		return *_Val;
	}

	internal static uint ArgumentGetSizeOfN(uint _Count)
	{
		// Same cap as ArgumentAllocatorAllocate, so the byte count returned never wraps.
		if (_Count > 1073741823u)
		{
			VectorXlength();
		}
		return _Count << 2;
	}

	internal unsafe static void* AllocateBytes(uint _Bytes)
	{
		void* result;
		// Same size split as ArgumentAllocatorAllocate: AllocateAligned from 4096 bytes up, @new below that, and null for zero.
		if (_Bytes >= 4096u)
		{
			result = AllocateAligned(_Bytes);
		}
		else if (_Bytes != 0u)
		{
			result = @new(_Bytes);
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal unsafe static DotNetNS.IPBValue** ArgumentForwardMove(DotNetNS.IPBValue** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ArgumentAllocatorConstructMove(std.ArgumentAllocator* __unnamed000, DotNetNS.IPBValue** _Ptr, DotNetNS.IPBValue** s)
	{
		*_Ptr = *s;
	}

	internal unsafe static void* AllocateAligned(uint _Bytes)
	{
		uint num = _Bytes + 35u;
		// The sum wraps only when _Bytes + 35 passes uint.MaxValue, and then it is no larger than
		// _Bytes; that case goes to VectorXlength.
		if (num <= _Bytes)
		{
			VectorXlength();
		}
		uint num2 = (uint)@new(num);
		if (num2 != 0)
		{
			// The mask clears the low 5 bits, giving a 32-byte boundary. If @new returns 0x1004,
			// then 0x1004 + 35 = 0x1027 rounds down to 0x1020, and 0x1004 is stored at 0x101C. The
			// block ends at most at raw + _Bytes + 35, inside the request.
			void* result = (void*)(num2 + 35u & 4294967264u);
			*(int*)((byte*)result - 4) = (int)num2;
			return result;
		}
		// A null from @new is handed to the runtime's invalid-parameter handler; the null return
		// after it is reached only if that call comes back.
		_invalid_parameter_noinfo_noreturn();
		return null;
	}

	internal unsafe static void* @new(uint __unnamed000, void* _Where, c.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void ContainerBaseSwapProxy(std._Container_base0* s, std._Container_base0* A_0)
	{
	}

	internal unsafe static std._Fake_proxy_ptr_impl* FakeProxyInit(std._Fake_proxy_ptr_impl* s, std._Fake_allocator* A_0, std._Container_base0* A_1)
	{
		return s;
	}

	internal unsafe static void FakeProxyRelease(std._Fake_proxy_ptr_impl* s)
	{
	}

	/// <summary>
	/// Layout shared by the setters: int word 1 is the type code (1 here), word 2 the by-ref flag,
	/// word 3 is cleared and word 4 is 0 for a scalar or 1 for a vector. The short itself sits at
	/// byte 44.
	/// </summary>
	internal unsafe static void SetInt16(DotNetNS.CPBValue* s, short nValue, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 1;
		fields[2] = bIsRef;
		fields[3] = 0;
		fields[4] = 0;
		*(short*)((byte*)s + 44) = nValue;
	}

	/// <summary>
	/// Returns 1 and writes *pValue only when the type code is 1; otherwise it returns 0 and
	/// *pValue is left untouched.
	/// </summary>
	internal unsafe static int GetInt16(DotNetNS.CPBValue* s, short* pValue)
	{
		int num = 0;
		if (1 == ((int*)s)[1])
		{
			*pValue = *(short*)((byte*)s + 44);
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Same header as SetInt16 but with word 4 set to 1. The vector lives at byte 46, just past the
	/// 2-byte scalar slot at 44, and word 5 is set to 1 after the copy.
	/// </summary>
	internal unsafe static void SetInt16Array(DotNetNS.CPBValue* s, std.ShortVector* vctValue, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 1;
		fields[2] = bIsRef;
		fields[3] = 0;
		fields[4] = 1;
		std.ShortVector* ptr = (std.ShortVector*)((byte*)s + 46);
		// The copy is skipped when the source is this value's own vector. The element count is
		// (last - first) >> 1 for 2-byte items, so 8 bytes copy 4 shorts.
		if (ptr != vctValue)
		{
			int value = *(int*)vctValue;
			ShortVectorAssignRange(ptr, (ushort*)value, (uint)(((int*)vctValue)[1] - value >> 1));
		}
		fields[5] = 1;
	}

	/// <summary>
	/// Hands back a pointer into s rather than a copy, so it is valid only while s is. The check is
	/// on the type code alone, so a value set by SetInt16 also returns 1 here.
	/// </summary>
	internal unsafe static int GetInt16Array(DotNetNS.CPBValue* s, std.ShortVector** ppValue)
	{
		int num = 0;
		if (1 == ((int*)s)[1])
		{
			*ppValue = (std.ShortVector*)((byte*)s + 46);
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Word 5 is 2 and words 6 and 7 hold lRows and lCols exactly as passed; the number of elements
	/// copied comes from vctValue alone.
	/// </summary>
	internal unsafe static void SetInt16Matrix(DotNetNS.CPBValue* s, std.ShortVector* vctValue, uint lRows, uint lCols, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 1;
		fields[2] = bIsRef;
		fields[5] = 2;
		fields[6] = (int)lRows;
		fields[7] = (int)lCols;
		fields[4] = 1;
		std.ShortVector* ptr = (std.ShortVector*)((byte*)s + 46);
		if (ptr != vctValue)
		{
			int value = *(int*)vctValue;
			ShortVectorAssignRange(ptr, (ushort*)value, (uint)(((int*)vctValue)[1] - value >> 1));
		}
	}

	/// <summary>
	/// Same header layout as SetInt16 with type code 9; the unsigned scalar sits at byte 58.
	/// </summary>
	internal unsafe static void SetUInt16(DotNetNS.CPBValue* s, ushort unValue, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 9;
		fields[2] = bIsRef;
		fields[3] = 0;
		fields[4] = 0;
		*(ushort*)((byte*)s + 58) = unValue;
	}

	/// <summary>
	/// Succeeds only for type code 9; the returned value is read from byte 58.
	/// </summary>
	internal unsafe static int GetUInt16(DotNetNS.CPBValue* s, ushort* pValue)
	{
		int num = 0;
		if (9 == ((int*)s)[1])
		{
			*pValue = *(ushort*)((byte*)s + 58);
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Vector slot for code 9 is at byte 60, right after the scalar at 58. UShortVectorAssignRange
	/// takes a short pointer, but the count is still the byte span &gt;&gt; 1 for 2-byte items.
	/// </summary>
	internal unsafe static void SetUInt16Array(DotNetNS.CPBValue* s, std.UShortVector* vctValue, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 9;
		fields[2] = bIsRef;
		fields[3] = 0;
		fields[4] = 1;
		std.UShortVector* ptr = (std.UShortVector*)((byte*)s + 60);
		if (ptr != vctValue)
		{
			int value = *(int*)vctValue;
			UShortVectorAssignRange(ptr, (short*)value, (uint)(((int*)vctValue)[1] - value >> 1));
		}
		fields[5] = 1;
	}

	/// <summary>
	/// Like GetInt16Array, this returns the address of the stored vector for any value with code 9,
	/// scalar or not.
	/// </summary>
	internal unsafe static int GetUInt16Array(DotNetNS.CPBValue* s, std.UShortVector** ppValue)
	{
		int num = 0;
		if (9 == ((int*)s)[1])
		{
			*ppValue = (std.UShortVector*)((byte*)s + 60);
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Word 5 is 2 with rows and columns in words 6 and 7. Word 3 is not written here, and the copy
	/// is skipped when vctValue is the stored vector itself.
	/// </summary>
	internal unsafe static void SetUInt16Matrix(DotNetNS.CPBValue* s, std.UShortVector* vctValue, uint lRows, uint lCols, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 9;
		fields[2] = bIsRef;
		fields[5] = 2;
		fields[6] = (int)lRows;
		fields[7] = (int)lCols;
		fields[4] = 1;
		std.UShortVector* ptr = (std.UShortVector*)((byte*)s + 60);
		if (ptr != vctValue)
		{
			int value = *(int*)vctValue;
			UShortVectorAssignRange(ptr, (short*)value, (uint)(((int*)vctValue)[1] - value >> 1));
		}
	}

	/// <summary>
	/// Type code 2 with the int stored in word 18, which is byte 72.
	/// </summary>
	internal unsafe static void SetType2(DotNetNS.CPBValue* s, int nValue, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 2;
		fields[2] = bIsRef;
		fields[3] = 0;
		fields[4] = 0;
		fields[18] = nValue;
	}

	/// <summary>
	/// Succeeds only for type code 2 and reads the int from word 18.
	/// </summary>
	internal unsafe static int GetType2(DotNetNS.CPBValue* s, int* pValue)
	{
		int num = 0;
		if (2 == ((int*)s)[1])
		{
			*pValue = ((int*)s)[18];
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// The vector at byte 76 holds CPBValue pointers, so the count is the byte span &gt;&gt; 2; 16
	/// bytes copy 4 pointers, and word 5 is set to 1 afterwards.
	/// </summary>
	internal unsafe static void SetType2Array(DotNetNS.CPBValue* s, std.ValueVector* vctValue, int bIsRef)
	{
		int* fields = (int*)s;
		fields[1] = 2;
		fields[2] = bIsRef;
		fields[3] = 0;
		fields[4] = 1;
		std.ValueVector* ptr = (std.ValueVector*)((byte*)s + 76);
		if (ptr != vctValue)
		{
			int value = *(int*)vctValue;
			ValueVectorAssignRange(ptr, (DotNetNS.CPBValue**)value, (uint)(((int*)vctValue)[1] - value >> 2));
		}
		fields[5] = 1;
	}

	/// <summary>
	/// Returns the address of the stored pointer vector whenever the type code is 2, whether the
	/// value was set as a scalar or as an array.
	/// </summary>
	internal unsafe static int GetType2Array(DotNetNS.CPBValue* s, std.ValueVector** ppValue)
	{
		int num = 0;
		if (2 == ((int*)s)[1])
		{
			*ppValue = (std.ValueVector*)((byte*)s + 76);
			num = 1;
		}
		return num;
	}
}
