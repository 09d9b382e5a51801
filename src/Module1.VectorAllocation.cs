/*
 * Provides the raw memory helpers behind vector-like buffers of bytes, chars, 2-, 4- and 8-byte
 * numbers, 12-byte ByteVector elements and 24-byte WideString elements, plus the entry point that
 * routes .NET arrays into IPBValue data. Each AllocateAtLeast helper reads the count and calls its
 * Allocate method. That method checks the count against the largest value whose byte size fits in
 * a uint, then sends 4096 bytes or more to AllocateAligned, smaller sizes to new, and zero to
 * null. Backout objects keep start, end and allocator words: EmplaceBack methods build at the end
 * and advance it, and Release moves start onto end so a later destroy has nothing left to walk.
 * The copy helpers call memmove with byte sizes and return the end of the destination, and every
 * layout here stores pointers as 32-bit ints at offsets 0, 4 and 8.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Forwards to ShortCopyMemmoveCount with the same source, count and destination; any copy rules are those of
    /// ShortCopyMemmoveCount.
    /// </summary>
    internal static unsafe short* ShortCopyCountUnchecked(short* _First, uint _Count, short* _Dest)
    {
        return ShortCopyMemmoveCount(_First, _Count, _Dest);
    }

    /// <summary>
    /// Returns its argument unchanged. Like the other Forward, Move, Unfancy and AddressOf helpers
    /// in this file, it does no copy or conversion: the pointer passed in is the pointer handed
    /// back.
    /// </summary>
    internal static unsafe int** IntPointerForward(int** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies _Count ints from _First to _Dest and returns the address just past the last copied
    /// int. The allocator plays no part, so _Dest must already have room for _Count ints. Example:
    /// a _Count of 3 moves 12 bytes and returns _Dest plus 3 ints.
    /// </summary>
    internal static unsafe int* IntUninitializedCopyCount(int* _First, uint _Count, int* _Dest, std.ValueAllocator* _Al)
    {
        IntCopyMemmoveCount(_First, _Count, _Dest);
        // The end pointer is computed again as _Dest plus _Count * 4 bytes rather than taken from
        // the result of IntCopyMemmoveCount. Both give the same address.
        return (int*)((int)(_Count * 4U) + (int)_Dest);
    }

    /// <summary>
    /// The iterator here is a plain pointer, so unwrapping it is one dereference of _It.
    /// </summary>
    internal static unsafe int* IntGetUnwrapped(int** _It)
    {
        return *_It;
    }

    internal static unsafe int* IntCopyMemmoveCount(int* _First, uint _Count, int* _Dest)
    {
        // Shifting left by 2 turns the int count into a byte count. For example, 5 ints become 20
        // bytes. memmove allows the source and destination ranges to overlap.
        uint num = _Count << 2;
        memmove(_Dest, _First, num);
        // The result is _Dest advanced by the byte count, one past the last int written. For 5
        // ints that is _Dest plus 20 bytes.
        return (int*)((int)num + (int)_Dest);
    }

    /// <summary>
    /// Forwards to IntCopyMemmoveCount, so the same byte-count rule and returned end apply.
    /// </summary>
    internal static unsafe int* IntCopyCountUnchecked(int* _First, uint _Count, int* _Dest)
    {
        return IntCopyMemmoveCount(_First, _Count, _Dest);
    }

    internal static unsafe std.CharAllocator* CharAllocatorForward(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates one char more than the requested capacity and leaves *_Capacity equal to its value
    /// on entry. Example: a capacity of 15 is raised to 16, CharAllocatorAllocate receives 16, and
    /// the value is then brought back to 15.
    /// </summary>
    internal static unsafe char* StringAllocateForCapacity(std.CharAllocator* _Al, uint* _Capacity)
    {
        *_Capacity += 1;
        uint num = *_Capacity;
        char* result = CharAllocatorAllocate(_Al, num);
        *_Capacity += unchecked((uint)(-1));
        return result;
    }

    /// <summary>
    /// Stores the char pointer held at s into the slot _Obj. Only the pointer is copied, not the
    /// chars it points to.
    /// </summary>
    internal static unsafe void CharPointerConstruct(char** _Obj, char** s)
    {
        *_Obj = *s;
    }

    internal static unsafe std.ByteVector* ByteVectorUnfancy(std.ByteVector* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the element at _Ptr to ByteVectorFreeStorage. The 12-byte element itself stays where
    /// it is; only what it holds is handed on.
    /// </summary>
    internal static unsafe void BlobAllocatorDestroy(std.BlobAllocator* __unnamed000, std.ByteVector* _Ptr)
    {
        ByteVectorFreeStorage(_Ptr);
    }

    internal static unsafe std.WideString* StringUnfancy(std.WideString* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe char** CharPointerAddressOf(char** _Val)
    {
        return _Val;
    }

    internal static unsafe std.WideString* StringAddressOfConst(std.WideString* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the requested count through the pointer and allocates exactly that many elements.
    /// *_Count is never raised, so the caller's count still matches the storage. Every
    /// AllocateAtLeast helper in this file reads *_Count the same way without writing to it.
    /// </summary>
    internal static unsafe std.ByteVector* BlobAllocatorAllocateAtLeast(std.BlobAllocator* _Al, uint* _Count)
    {
        return BlobAllocatorAllocate(_Al, *_Count);
    }

    /// <summary>
    /// Count is in chars. The length check and the 2-byte multiply happen in CharAllocatorAllocate.
    /// </summary>
    internal static unsafe char* CharAllocatorAllocateAtLeast(std.CharAllocator* _Al, uint* _Count)
    {
        return CharAllocatorAllocate(_Al, *_Count);
    }

    /// <summary>
    /// Byte allocation. A count of 4096 or more goes through AllocateAligned. A smaller nonzero count goes
    /// through new. A zero count returns null without allocating.
    /// </summary>
    internal static unsafe byte* ByteAllocatorAllocateAtLeast(std.ByteAllocator* _Al, uint* _Count)
    {
        uint num = *_Count;
        byte* result = null;
        byte* result2;
        // A request of exactly 4096 bytes takes the aligned path, while 4095 bytes takes new.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return result2;
    }

    /// <summary>
    /// Count is in 24-byte string elements, not bytes. The limit check and multiply happen in
    /// StringAllocatorAllocate.
    /// </summary>
    internal static unsafe std.WideString* StringAllocatorAllocateAtLeast(std.StringAllocator* _Al, uint* _Count)
    {
        return StringAllocatorAllocate(_Al, *_Count);
    }

    /// <summary>
    /// Count is in doubles, and DoubleAllocatorAllocate turns it into bytes with its own limit.
    /// </summary>
    internal static unsafe double* DoubleAllocatorAllocateAtLeast(std.DoubleAllocator* _Al, uint* _Count)
    {
        return DoubleAllocatorAllocate(_Al, *_Count);
    }

    internal static unsafe float* FloatAllocatorAllocateAtLeast(std.FloatAllocator* _Al, uint* _Count)
    {
        return FloatAllocatorAllocate(_Al, *_Count);
    }

    internal static unsafe int* IntAllocatorAllocateAtLeast(std.IntAllocator* _Al, uint* _Count)
    {
        return IntAllocatorAllocate(_Al, *_Count);
    }

    internal static unsafe long* LongAllocatorAllocateAtLeast(std.LongAllocator* _Al, uint* _Count)
    {
        return LongAllocatorAllocate(_Al, *_Count);
    }

    internal static unsafe uint* UIntAllocatorAllocateAtLeast(std.UIntAllocator* _Al, uint* _Count)
    {
        return UIntAllocatorAllocate(_Al, *_Count);
    }

    internal static unsafe ushort* UShortAllocatorAllocateAtLeast(std.UShortAllocator* _Al, uint* _Count)
    {
        return UShortAllocatorAllocate(_Al, *_Count);
    }

    internal static unsafe short* ShortAllocatorAllocateAtLeast(std.ShortAllocator* _Al, uint* _Count)
    {
        return ShortAllocatorAllocate(_Al, *_Count);
    }

    /// <summary>
    /// Count is in 4-byte elements, and ValueAllocatorAllocate applies the 1073741823 limit.
    /// </summary>
    internal static unsafe int* ValueAllocatorAllocateAtLeast(std.ValueAllocator* _Al, uint* _Count)
    {
        return ValueAllocatorAllocate(_Al, *_Count);
    }

    /// <summary>
    /// Runs ByteVectorFreeStorage on s first. The storage is freed with size 12 only when bit 0 of A_0 is set. s is
    /// returned either way, so the caller must not use it as a live object after a delete.
    /// </summary>
    internal static unsafe void* ByteVectorDeletingDestructor(std.ByteVector* s, uint A_0)
    {
        ByteVectorFreeStorage(s);
        if ((A_0 & 1U) != 0U)
        {
            delete(s, 12U);
        }
        return s;
    }

    /// <summary>
    /// The object holds three ints: offset 0 is the start, offset 4 is the current end, and offset
    /// 8 is the allocator. This writes the current end into the start slot and returns it. The same
    /// layout applies to ShortBackoutRelease, UShortBackoutRelease, UIntBackoutRelease, LongBackoutRelease, IntBackoutRelease, FloatBackoutRelease, DoubleBackoutRelease, StringBackoutRelease, ByteBackoutRelease, CharBackoutRelease and BlobBackoutRelease.
    /// </summary>
    internal static unsafe int* ValueBackoutRelease(std.ValueBackout* s)
    {
        // Offset 4 holds the current end. Copying it into offset 0 makes the recorded range empty,
        // so any later step that walks from start to end has nothing to visit.
        int* result = *(int**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    /// <summary>
    /// Does nothing. A backout that was never released leaves its filled ints as they are. The
    /// Short, UShort, UInt, Long, Int, Float, Double, Byte and Char destroy methods are empty in
    /// the same way; only BlobBackoutDestroy walks its range.
    /// </summary>
    internal static unsafe void ValueBackoutDestroy(std.ValueBackout* s)
    {
    }

    /// <summary>
    /// Starts and end both point at _Dest, so the filled range begins empty. _Al_ is kept at offset
    /// 8. The same pattern is repeated in ShortBackoutInit, UShortBackoutInit, UIntBackoutInit, LongBackoutInit, IntBackoutInit, FloatBackoutInit, DoubleBackoutInit, StringBackoutInit, ByteBackoutInit, CharBackoutInit and BlobBackoutInit.
    /// </summary>
    internal static unsafe std.ValueBackout* ValueBackoutInit(std.ValueBackout* s, int* _Dest, std.ValueAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    /// <summary>
    /// Same release step for 2-byte elements. The stored end is already an address, so no element
    /// size enters the computation.
    /// </summary>
    internal static unsafe short* ShortBackoutRelease(std.ShortBackout* s)
    {
        short* result = *(short**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void ShortBackoutDestroy(std.ShortBackout* s)
    {
    }

    internal static unsafe std.ShortBackout* ShortBackoutInit(std.ShortBackout* s, short* _Dest, std.ShortAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe ushort* UShortBackoutRelease(std.UShortBackout* s)
    {
        ushort* result = *(ushort**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void UShortBackoutDestroy(std.UShortBackout* s)
    {
    }

    internal static unsafe std.UShortBackout* UShortBackoutInit(std.UShortBackout* s, ushort* _Dest, std.UShortAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe uint* UIntBackoutRelease(std.UIntBackout* s)
    {
        uint* result = *(uint**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void UIntBackoutDestroy(std.UIntBackout* s)
    {
    }

    internal static unsafe std.UIntBackout* UIntBackoutInit(std.UIntBackout* s, uint* _Dest, std.UIntAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe long* LongBackoutRelease(std.LongBackout* s)
    {
        long* result = *(long**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void LongBackoutDestroy(std.LongBackout* s)
    {
    }

    internal static unsafe std.LongBackout* LongBackoutInit(std.LongBackout* s, long* _Dest, std.LongAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe int* IntBackoutRelease(std.IntBackout* s)
    {
        int* result = *(int**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void IntBackoutDestroy(std.IntBackout* s)
    {
    }

    internal static unsafe std.IntBackout* IntBackoutInit(std.IntBackout* s, int* _Dest, std.IntAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe float* FloatBackoutRelease(std.FloatBackout* s)
    {
        float* result = *(float**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void FloatBackoutDestroy(std.FloatBackout* s)
    {
    }

    internal static unsafe std.FloatBackout* FloatBackoutInit(std.FloatBackout* s, float* _Dest, std.FloatAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe double* DoubleBackoutRelease(std.DoubleBackout* s)
    {
        double* result = *(double**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void DoubleBackoutDestroy(std.DoubleBackout* s)
    {
    }

    internal static unsafe std.DoubleBackout* DoubleBackoutInit(std.DoubleBackout* s, double* _Dest, std.DoubleAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    /// <summary>
    /// After release, start and end both hold the address just past the last string copied in by
    /// StringBackoutEmplaceBackCopy.
    /// </summary>
    internal static unsafe std.WideString* StringBackoutRelease(std.StringBackout* s)
    {
        std.WideString* result = *(std.WideString**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe std.StringBackout* StringBackoutInit(std.StringBackout* s, std.WideString* _Dest, std.StringAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe byte* ByteBackoutRelease(std.ByteBackout* s)
    {
        byte* result = *(byte**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void ByteBackoutDestroy(std.ByteBackout* s)
    {
    }

    internal static unsafe std.ByteBackout* ByteBackoutInit(std.ByteBackout* s, byte* _Dest, std.ByteAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe char* CharBackoutRelease(std.CharBackout* s)
    {
        char* result = *(char**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void CharBackoutDestroy(std.CharBackout* s)
    {
    }

    internal static unsafe std.CharBackout* CharBackoutInit(std.CharBackout* s, char* _Dest, std.CharAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    /// <summary>
    /// After this, BlobBackoutDestroy sees start equal to end and returns without calling
    /// ByteVectorFreeStorage, so the ByteVectors built since BlobBackoutInit keep their storage.
    /// Without the release, destroying the backout passes each of them to ByteVectorFreeStorage.
    /// </summary>
    internal static unsafe std.ByteVector* BlobBackoutRelease(std.BlobBackout* s)
    {
        std.ByteVector* result = *(std.ByteVector**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    /// <summary>
    /// Runs ByteVectorFreeStorage on each 12-byte element from the start pointer up to, but not including, the
    /// current end pointer. An empty range, where start equals end, returns at once. The loop exits
    /// only when the step lands exactly on the end, so the range must be a whole multiple of 12
    /// bytes.
    /// </summary>
    internal static unsafe void BlobBackoutDestroy(std.BlobBackout* s)
    {
        // ptr is the end read from offset 4 and ptr2 is the start read from offset 0. Only ptr2
        // advances while the loop runs.
        std.ByteVector* ptr = *(std.ByteVector**)((void*)((int)s + 4));
        std.ByteVector* ptr2 = *(std.ByteVector**)s;
        if (ptr2 == ptr)
        {
            return;
        }
        do
        {
            ByteVectorFreeStorage(ptr2);
            // The step of 12 bytes is the size of one std.ByteVector element, the same size used by BlobAllocatorAllocate
            // and BlobGetSizeOfN.
            ptr2 = (std.ByteVector*)((int)ptr2 + 12);
        }
        while (ptr2 != ptr);
    }

    internal static unsafe std.BlobBackout* BlobBackoutInit(std.BlobBackout* s, std.ByteVector* _Dest, std.BlobAllocator* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    /// <summary>
    /// Allocates room for _Count 12-byte elements. 357913941 is the largest count whose 12-byte
    /// product fits in a uint, because 357913941 * 12 = 4294967292. Any larger count reaches VectorXlength
    /// before the multiply.
    /// </summary>
    internal static unsafe std.ByteVector* BlobAllocatorAllocate(std.BlobAllocator* s, uint _Count)
    {
        if (_Count > 357913941U)
        {
            VectorXlength();
        }
        uint num = _Count * 12U;
        byte* result = null;
        byte* result2;
        // Requests of 4096 bytes or more go through AllocateAligned, smaller ones through new. A request of
        // zero bytes yields null. Example: 400 elements make 4800 bytes and go to AllocateAligned, while 10
        // elements make 120 bytes and go to new.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (std.ByteVector*)result2;
    }

    /// <summary>
    /// Takes a byte count directly, so no length check is needed: every uint count is already a
    /// valid byte size. 4096 or more goes to AllocateAligned, 1 to 4095 goes to new, and 0 gives
    /// null.
    /// </summary>
    internal static unsafe byte* ByteAllocatorAllocate(std.ByteAllocator* s, uint _Count)
    {
        byte* result = null;
        byte* result2;
        if (_Count >= 4096U)
        {
            result2 = (byte*)AllocateAligned(_Count);
        }
        else
        {
            if (_Count != 0U)
            {
                result = (byte*)@new(_Count);
            }
            result2 = result;
        }
        return result2;
    }

    /// <summary>
    /// Allocates room for _Count 24-byte elements. 178956970 is the largest count whose product
    /// fits in a uint: 178956970 * 24 = 4294967280, while one more gives 4294967304.
    /// </summary>
    internal static unsafe std.WideString* StringAllocatorAllocate(std.StringAllocator* s, uint _Count)
    {
        if (_Count > 178956970U)
        {
            VectorXlength();
        }
        uint num = _Count * 24U;
        byte* result = null;
        byte* result2;
        // Example: 170 strings need 4080 bytes and go to new, while 171 need 4104 bytes and go to
        // AllocateAligned.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (std.WideString*)result2;
    }

    /// <summary>
    /// 8-byte elements. 536870911 * 8 = 4294967288 is the largest such product that fits in a uint,
    /// so any larger count reaches VectorXlength first.
    /// </summary>
    internal static unsafe double* DoubleAllocatorAllocate(std.DoubleAllocator* s, uint _Count)
    {
        if (_Count > 536870911U)
        {
            VectorXlength();
        }
        uint num = _Count * 8U;
        byte* result = null;
        byte* result2;
        // 512 doubles make exactly 4096 bytes and take the aligned path, while 511 make 4088 bytes
        // and take new.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (double*)result2;
    }

    /// <summary>
    /// Allocates room for 4-byte elements. The limit 1073741823 equals 0xFFFFFFFF / 4. IntAllocatorAllocate, UIntAllocatorAllocate and
    /// ValueAllocatorAllocate use the same rule.
    /// </summary>
    internal static unsafe float* FloatAllocatorAllocate(std.FloatAllocator* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            VectorXlength();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        // 1024 floats are 4096 bytes and go to AllocateAligned, while 1023 floats are 4092 bytes
        // and go to new.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (float*)result2;
    }

    /// <summary>
    /// Same 4-byte rule as FloatAllocatorAllocate. A zero count returns null, so an empty int
    /// buffer has a null start.
    /// </summary>
    internal static unsafe int* IntAllocatorAllocate(std.IntAllocator* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            VectorXlength();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (int*)result2;
    }

    /// <summary>
    /// Allocates room for 8-byte longs, with the same 536870911 limit as DoubleAllocatorAllocate.
    /// </summary>
    internal static unsafe long* LongAllocatorAllocate(std.LongAllocator* s, uint _Count)
    {
        if (_Count > 536870911U)
        {
            VectorXlength();
        }
        uint num = _Count * 8U;
        byte* result = null;
        byte* result2;
        // Example: 600 longs make 4800 bytes and go to AllocateAligned, while 100 longs make 800
        // bytes and go to new.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (long*)result2;
    }

    /// <summary>
    /// Same 4-byte limit and size split as IntAllocatorAllocate, with only the returned pointer
    /// type differing.
    /// </summary>
    internal static unsafe uint* UIntAllocatorAllocate(std.UIntAllocator* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            VectorXlength();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (uint*)result2;
    }

    /// <summary>
    /// Allocates room for 2-byte elements. The limit 2147483647 equals 0xFFFFFFFF / 2. ShortAllocatorAllocate and CharAllocatorAllocate
    /// use the same rule.
    /// </summary>
    internal static unsafe ushort* UShortAllocatorAllocate(std.UShortAllocator* s, uint _Count)
    {
        if (_Count > 2147483647U)
        {
            VectorXlength();
        }
        uint num = _Count * 2U;
        byte* result = null;
        byte* result2;
        // 2048 elements are exactly 4096 bytes and go to AllocateAligned, while 2047 are 4094
        // bytes and go to new.
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (ushort*)result2;
    }

    /// <summary>
    /// Same 2-byte limit and split as UShortAllocatorAllocate.
    /// </summary>
    internal static unsafe short* ShortAllocatorAllocate(std.ShortAllocator* s, uint _Count)
    {
        if (_Count > 2147483647U)
        {
            VectorXlength();
        }
        uint num = _Count * 2U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (short*)result2;
    }

    /// <summary>
    /// Same 4-byte limit and split as IntAllocatorAllocate, used by the Value helpers.
    /// </summary>
    internal static unsafe int* ValueAllocatorAllocate(std.ValueAllocator* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            VectorXlength();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (int*)result2;
    }

    /// <summary>
    /// Same 2-byte rule as UShortAllocatorAllocate. StringAllocateForCapacity reaches this method
    /// with one more than the requested capacity.
    /// </summary>
    internal static unsafe char* CharAllocatorAllocate(std.CharAllocator* s, uint _Count)
    {
        if (_Count > 2147483647U)
        {
            VectorXlength();
        }
        uint num = _Count * 2U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)AllocateAligned(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (char*)result2;
    }

    /// <summary>
    /// The iterator is a plain pointer, so unwrapping it reads the ByteVector pointer stored at
    /// _It.
    /// </summary>
    internal static unsafe std.ByteVector* ByteVectorGetUnwrapped(std.ByteVector** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Writes an empty ByteVector with all three words zero into the slot at the current end. It
    /// then advances the end by 12 bytes so the new element falls inside the range
    /// BlobBackoutDestroy walks. No capacity check is made here.
    /// </summary>
    internal static unsafe void BlobBackoutEmplaceBackEmpty(std.BlobBackout* s)
    {
        std.ByteVector* ptr = (std.ByteVector*)(*(int*)((void*)((int)s + 4)));
        *(int*)ptr = 0;
        *(int*)((void*)((int)ptr + 4)) = 0;
        *(int*)((void*)((int)ptr + 8)) = 0;
        *(int*)((void*)((int)s + 4)) += 12;
    }

    /// <summary>
    /// Builds a copy of t in the slot at the end through ByteVectorCopyConstruct, then advances the end by 12 bytes. No
    /// capacity check is made here.
    /// </summary>
    internal static unsafe void BlobBackoutEmplaceBackCopy(std.BlobBackout* s, std.ByteVector* t)
    {
        ByteVectorCopyConstruct(*(std.ByteVector**)((void*)((int)s + 4)), t);
        *(int*)((void*)((int)s + 4)) += 12;
    }

    /// <summary>
    /// The byte distance between _First and _Last is what gets copied. Example: 4 chars make 8
    /// bytes, and the result is _Dest plus 4 chars.
    /// </summary>
    internal static unsafe char* CharCopyMemmove(char* _First, char* _Last, char* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (char*)((int)num + (int)_Dest);
    }

    internal static unsafe char* CharToAddress(char** _Val)
    {
        return *_Val;
    }

    internal static unsafe byte* ByteUnfancy(byte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// For bytes the pointer difference already equals the byte count. num therefore serves both as
    /// the memmove size and as the step to the returned end.
    /// </summary>
    internal static unsafe byte* ByteCopyMemmove(byte* _First, byte* _Last, byte* _Dest)
    {
        uint num = (uint)(_Last - _First);
        memmove(_Dest, _First, (uint)_Last - (uint)_First);
        return (int)num + _Dest;
    }

    internal static unsafe byte* ByteToAddress(byte** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Copies t into the slot at the end with StringCopyConstruct, then advances the end by one 24-byte element.
    /// </summary>
    internal static unsafe void StringBackoutEmplaceBackCopy(std.StringBackout* s, std.WideString* t)
    {
        StringCopyConstruct(*(std.WideString**)((void*)((int)s + 4)), t);
        *(int*)((void*)((int)s + 4)) += 24;
    }

    internal static unsafe double* DoubleUnfancy(double* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// The size passed to memmove is the raw address difference in bytes, not an element count. The
    /// result is therefore _Dest plus that many bytes. The same holds for FloatCopyMemmove, IntCopyMemmove, LongCopyMemmove, UIntCopyMemmove, UShortCopyMemmove,
    /// ShortCopyMemmove and ValueCopyMemmove.
    /// </summary>
    internal static unsafe double* DoubleCopyMemmove(double* _First, double* _Last, double* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        // Example: copying 3 doubles moves 24 bytes and returns _Dest plus 24 bytes, the address
        // just past the third double.
        return (double*)((int)num + (int)_Dest);
    }

    internal static unsafe double* DoubleToAddress(double** _Val)
    {
        return *_Val;
    }

    internal static unsafe float* FloatUnfancy(float* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe float* FloatCopyMemmove(float* _First, float* _Last, float* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (float*)((int)num + (int)_Dest);
    }

    internal static unsafe float* FloatToAddress(float** _Val)
    {
        return *_Val;
    }

    internal static unsafe int* IntUnfancy(int* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Range form of IntCopyMemmoveCount. The byte size comes from the two pointers instead of
    /// count &lt;&lt; 2, and the same ints give the same end address.
    /// </summary>
    internal static unsafe int* IntCopyMemmove(int* _First, int* _Last, int* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (int*)((int)num + (int)_Dest);
    }

    internal static unsafe int* IntToAddress(int** _Val)
    {
        return *_Val;
    }

    internal static unsafe long* LongUnfancy(long* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe long* LongCopyMemmove(long* _First, long* _Last, long* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (long*)((int)num + (int)_Dest);
    }

    internal static unsafe long* LongToAddress(long** _Val)
    {
        return *_Val;
    }

    internal static unsafe uint* UIntUnfancy(uint* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe uint* UIntCopyMemmove(uint* _First, uint* _Last, uint* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (uint*)((int)num + (int)_Dest);
    }

    internal static unsafe uint* UIntToAddress(uint** _Val)
    {
        return *_Val;
    }

    internal static unsafe ushort* UShortUnfancy(ushort* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe ushort* UShortCopyMemmove(ushort* _First, ushort* _Last, ushort* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (ushort*)((int)num + (int)_Dest);
    }

    internal static unsafe ushort* UShortToAddress(ushort** _Val)
    {
        return *_Val;
    }

    internal static unsafe short* ShortUnfancy(short* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe short* ShortCopyMemmove(short* _First, short* _Last, short* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (short*)((int)num + (int)_Dest);
    }

    internal static unsafe short* ShortToAddress(short** _Val)
    {
        return *_Val;
    }

    internal static unsafe int* ValueUnfancy(int* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Same range copy as IntCopyMemmove, for the Value element type.
    /// </summary>
    internal static unsafe int* ValueCopyMemmove(int* _First, int* _Last, int* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (int*)((int)num + (int)_Dest);
    }

    internal static unsafe int* ValueToAddress(int** _Val)
    {
        return *_Val;
    }

    internal static unsafe char** CharPointerForward(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the byte size of _Count 12-byte elements. Any count above 357913941 reaches VectorXlength
    /// first, because the product would not fit in a uint.
    /// </summary>
    internal static uint BlobGetSizeOfN(uint _Count)
    {
        if (_Count > 357913941U)
        {
            VectorXlength();
        }
        // Example: 10 elements give 120 bytes, the same size BlobAllocatorAllocate requests for 10
        // elements.
        return _Count * 12U;
    }

    /// <summary>
    /// With an element size of 1 the byte size is the count itself, so no bound check is made.
    /// </summary>
    internal static uint ByteGetSizeOfN(uint _Count)
    {
        return _Count;
    }

    /// <summary>
    /// Returns the byte size for 24-byte elements, with the same wrap guard as StringAllocatorAllocate.
    /// </summary>
    internal static uint StringGetSizeOfN(uint _Count)
    {
        if (_Count > 178956970U)
        {
            VectorXlength();
        }
        // Example: 3 strings give 72 bytes.
        return _Count * 24U;
    }

    /// <summary>
    /// Shifting left by 3 multiplies by 8. 536870911 &lt;&lt; 3 = 4294967288 is the largest result
    /// that fits in a uint, so larger counts reach VectorXlength first.
    /// </summary>
    internal static uint EightByteGetSizeOfN(uint _Count)
    {
        if (_Count > 536870911U)
        {
            VectorXlength();
        }
        return _Count << 3;
    }

    /// <summary>
    /// 2147483647 &lt;&lt; 1 = 4294967294 is the largest doubled count that fits in a uint. Any
    /// count above it reaches VectorXlength before the shift.
    /// </summary>
    internal static uint TwoByteGetSizeOfN(uint _Count)
    {
        if (_Count > 2147483647U)
        {
            VectorXlength();
        }
        return _Count << 1;
    }

    internal static unsafe std.ByteVector* ByteVectorMove(std.ByteVector* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves t into the slot at the end through ByteVectorMoveConstruct, which leaves t empty, then advances the end by
    /// 12 bytes.
    /// </summary>
    internal static unsafe void BlobBackoutEmplaceBackMove(std.BlobBackout* s, std.ByteVector* t)
    {
        ByteVectorMoveConstruct(*(std.ByteVector**)((void*)((int)s + 4)), t);
        *(int*)((void*)((int)s + 4)) += 12;
    }

    /// <summary>
    /// Writes the same three zero words as BlobBackoutEmplaceBackEmpty but moves no end pointer, so
    /// the caller keeps track of where _Ptr sits.
    /// </summary>
    internal static unsafe void BlobAllocatorConstructEmpty(std.BlobAllocator* __unnamed000, std.ByteVector* _Ptr)
    {
        *(int*)_Ptr = 0;
        *(int*)((void*)((int)_Ptr + 4)) = 0;
        *(int*)((void*)((int)_Ptr + 8)) = 0;
    }

    internal static unsafe std.ByteVector* ByteVectorForward(std.ByteVector* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds _Ptr from s through ByteVectorCopyConstruct, which first sets _Ptr empty and then
    /// fills it from the byte range of s.
    /// </summary>
    internal static unsafe void BlobAllocatorConstructCopy(std.BlobAllocator* __unnamed000, std.ByteVector* _Ptr, std.ByteVector* s)
    {
        ByteVectorCopyConstruct(_Ptr, s);
    }

    internal static unsafe char* CharForward(char* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one char through a 2-byte short, so the bit pattern moves unchanged.
    /// </summary>
    internal static unsafe void CharAllocatorConstructCopy(std.CharAllocator* __unnamed000, char* _Ptr, char* s)
    {
        *(short*)_Ptr = *(short*)s;
    }

    internal static unsafe byte* ByteForward(byte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies a single byte from s into _Ptr.
    /// </summary>
    internal static unsafe void ByteAllocatorConstructCopy(std.ByteAllocator* __unnamed000, byte* _Ptr, byte* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe std.WideString* StringForward(std.WideString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the 24-byte string at _Ptr as a copy of s through StringCopyConstruct.
    /// </summary>
    internal static unsafe void StringAllocatorConstructCopy(std.StringAllocator* __unnamed000, std.WideString* _Ptr, std.WideString* s)
    {
        StringCopyConstruct(_Ptr, s);
    }

    internal static unsafe double* DoubleForward(double* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DoubleAllocatorConstructCopy(std.DoubleAllocator* __unnamed000, double* _Ptr, double* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe float* FloatForward(float* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void FloatAllocatorConstructCopy(std.FloatAllocator* __unnamed000, float* _Ptr, float* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe int* IntForward(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void IntAllocatorConstructCopy(std.IntAllocator* __unnamed000, int* _Ptr, int* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe long* LongForward(long* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void LongAllocatorConstructCopy(std.LongAllocator* __unnamed000, long* _Ptr, long* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe uint* UIntForward(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the 4-byte value through an int, so the bit pattern moves unchanged.
    /// </summary>
    internal static unsafe void UIntAllocatorConstructCopy(std.UIntAllocator* __unnamed000, uint* _Ptr, uint* s)
    {
        *(int*)_Ptr = *(int*)s;
    }

    internal static unsafe ushort* UShortForward(ushort* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void UShortAllocatorConstructCopy(std.UShortAllocator* __unnamed000, ushort* _Ptr, ushort* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe short* ShortForward(short* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ShortAllocatorConstructCopy(std.ShortAllocator* __unnamed000, short* _Ptr, short* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe int* ValueForward(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ValueAllocatorConstructCopy(std.ValueAllocator* __unnamed000, int* _Ptr, int* s)
    {
        *_Ptr = *s;
    }

    /// <summary>
    /// Copy constructor for the 12-byte element. The element is set to empty first so that ByteVectorConstructCount
    /// starts from a known state. It is then filled with the bytes from _Right's start up to
    /// _Right's end.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ByteVector* ByteVectorCopyConstruct(std.ByteVector* s, std.ByteVector* _Right)
    {
        *(int*)s = 0;
        *(int*)((void*)((int)s + 4)) = 0;
        *(int*)((void*)((int)s + 8)) = 0;
        // ptr is the address of the end word at offset 4 of _Right. The count is end minus start
        // in bytes: a start of 0x1000 and an end of 0x1010 give 16. The addresses of both words
        // are passed on.
        std.ByteVector* ptr = (std.ByteVector*)((int)_Right + 4);
        ByteVectorConstructCount(s, *(uint*)ptr - *(uint*)_Right, (byte**)_Right, (byte**)ptr);
        return s;
    }

    /// <summary>
    /// Returns s itself, so a copy keeps using the same allocator object. _Al does not enter the
    /// result.
    /// </summary>
    internal static unsafe std.ByteAllocator* ByteAllocatorSelectOnCopy(std.ByteAllocator* s, std.ByteAllocator* _Al)
    {
        return s;
    }

    internal static unsafe std.CharAllocator* CharAllocatorSelectOnCopy(std.CharAllocator* s, std.CharAllocator* _Al)
    {
        return s;
    }

    /// <summary>
    /// Copy construction of a byte allocator writes nothing and returns s.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ByteAllocator* ByteAllocatorInitCopy(std.ByteAllocator* s, std.ByteAllocator* A_0)
    {
        return s;
    }

    internal static unsafe std.ByteVector* ByteVectorForwardMove(std.ByteVector* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void BlobAllocatorConstructMove(std.BlobAllocator* __unnamed000, std.ByteVector* _Ptr, std.ByteVector* s)
    {
        ByteVectorMoveConstruct(_Ptr, s);
    }

    /// <summary>
    /// Zeroes the three pointer words, so the pair starts with no storage. The allocator argument
    /// does not enter the stored words.
    /// </summary>
    internal static unsafe std.BytePair* BytePairInitWithAllocator(std.BytePair* s, std._One_then_variadic_args_t __unnamed000, std.ByteAllocator* _Val1)
    {
        *(int*)s = 0;
        *(int*)((void*)((int)s + 4)) = 0;
        *(int*)((void*)((int)s + 8)) = 0;
        return s;
    }

    internal static unsafe void ByteVectorTidyGuardDestroy(std.ByteVectorTidyGuard* s)
    {
        // The first word of the guard holds the address of a ByteVector, or zero. A zero guard
        // frees nothing; otherwise that vector goes to ByteVectorFreeStorage.
        uint num = *(uint*)s;
        if (num != 0U)
        {
            ByteVectorFreeStorage((std.ByteVector*)num);
        }
    }

    /// <summary>
    /// A capacity above 2147483647 goes to StringXlength before StringReallocate is reached.
    /// </summary>
    internal static unsafe void StringGrow(std.ByteVector* s, uint _Newcapacity)
    {
        if (_Newcapacity > 2147483647U)
        {
            StringXlength();
        }
        StringReallocate((std.WideString*)s, _Newcapacity);
    }

    /// <summary>
    /// Takes over the three pointer words of _Right and leaves each of them zero. All three are
    /// read and cleared before any write to s, with the values held in locals in between.
    /// </summary>
    internal static unsafe std.ByteVector* ByteVectorMoveConstruct(std.ByteVector* s, std.ByteVector* _Right)
    {
        byte* ptr = *(byte**)((void*)((int)_Right + 8));
        *(int*)((void*)((int)_Right + 8)) = 0;
        byte* ptr2 = *(byte**)((void*)((int)_Right + 4));
        *(int*)((void*)((int)_Right + 4)) = 0;
        byte* ptr3 = *(byte**)_Right;
        *(int*)_Right = 0;
        *(int*)s = (int)ptr3;
        *(int*)((void*)((int)s + 4)) = (int)ptr2;
        *(int*)((void*)((int)s + 8)) = (int)ptr;
        return s;
    }

    internal static unsafe std.ByteAllocator* ByteAllocatorMove(std.ByteAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe byte** BytePointerForwardConst(byte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the bytes from _First up to _Last into _Dest and returns the address after the last
    /// byte. The allocator takes no part. Example: a 10-byte range returns _Dest plus 10.
    /// </summary>
    internal static unsafe byte* ByteUninitializedCopy(byte* _First, byte* _Last, byte* _Dest, std.ByteAllocator* _Al)
    {
        int num = (int)(_Last - _First);
        memmove(_Dest, _First, (uint)num);
        return num + _Dest;
    }

    internal static unsafe std.ByteAllocator* ByteAllocatorForward(std.ByteAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the old pointer at _Val and stores the pointer held at _New_val in its place. The
    /// old value is read before the store, so it is returned even when both arguments refer to the
    /// same word.
    /// </summary>
    internal static unsafe byte* BytePointerExchange(byte** _Val, void** _New_val)
    {
        byte* result = *_Val;
        *(int*)_Val = (int)(*_New_val);
        return result;
    }

    internal static unsafe std.BytePair* BytePairInitWithPointers(std.BytePair* s, std._One_then_variadic_args_t __unnamed000, std.ByteAllocator* _Val1, byte** t, byte** @as, byte** by)
    {
        *(int*)s = (int)(*t);
        *(int*)((void*)((int)s + 4)) = (int)(*@as);
        *(int*)((void*)((int)s + 8)) = (int)(*by);
        return s;
    }

    /// <summary>
    /// Stores _First, _Last and _End at offsets 0, 4 and 8. ByteVectorCopyConstruct relies on this
    /// order when it reads offset 4 minus offset 0 as the byte count.
    /// </summary>
    internal static unsafe std.ByteVectorVal* ByteVectorValInit(std.ByteVectorVal* s, byte* _First, byte* _Last, byte* _End)
    {
        *(int*)s = (int)_First;
        *(int*)((void*)((int)s + 4)) = (int)_Last;
        *(int*)((void*)((int)s + 8)) = (int)_End;
        return s;
    }

    internal static unsafe byte** BytePointerForward(byte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns _Where unchanged and ignores the size, so construction through this overload uses
    /// memory the caller already holds.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, ae.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Hands back whatever GetSharedInvoker returns; no invoker is built here.
    /// </summary>
    internal static unsafe DotNetInvokerNS.IDotNetInvoker* CreateDotNetInvoker()
    {
        return GetSharedInvoker();
    }

    /// <summary>
    /// Hands back the held pointer and clears the slot, so AnsiBufferDestroy later passes null to DeleteArray rather than
    /// the pointer that was returned.
    /// </summary>
    internal static unsafe sbyte* AnsiBufferRelease(msclr.interop.details.AnsiBuffer* s)
    {
        sbyte* result = *(sbyte**)s;
        *(int*)s = 0;
        return result;
    }

    /// <summary>
    /// Returns the held pointer but leaves it in s, so AnsiBufferDestroy still passes it to
    /// DeleteArray.
    /// </summary>
    internal static unsafe sbyte* AnsiBufferGet(msclr.interop.details.AnsiBuffer* s)
    {
        return *(sbyte**)s;
    }

    /// <summary>
    /// Passes the first word to DeleteArray. After AnsiBufferRelease that word is zero.
    /// </summary>
    internal static unsafe void AnsiBufferDestroy(msclr.interop.details.AnsiBuffer* s)
    {
        DeleteArray(*(void**)s);
    }

    /// <summary>
    /// Stores the result of NewArray(_size) in the first word of s.
    /// </summary>
    internal static unsafe msclr.interop.details.AnsiBuffer* AnsiBufferInit(msclr.interop.details.AnsiBuffer* s, uint _size)
    {
        *(int*)s = (int)NewArray(_size);
        return s;
    }

    /// <summary>
    /// Same placement form as the overload above: _Where comes back unchanged and the size is
    /// ignored.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, w.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* @new(uint __unnamed000, void* _Where, y.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* @new(uint __unnamed000, void* _Where, r.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// A null pPBValue yields null rather than an empty CCSValue. Otherwise the value converted by
    /// GetObjectValue is placed in a new CCSValue.
    /// </summary>
    internal static unsafe DotNetInvokerNS.ICSValue CSValueOf(DotNetNS.IPBValue* pPBValue)
    {
        DotNetInvokerNS.ICSValue icsvalue = null;
        if (pPBValue == null)
        {
            return icsvalue;
        }
        icsvalue = new DotNetInvokerNS.CCSValue();
        // The value is converted before SetValue, so the new CCSValue holds the converted object
        // rather than the IPBValue pointer.
        object csValue = GetObjectValue(pPBValue);
        icsvalue.SetValue(csValue);
        return icsvalue;
    }

    /// <summary>
    /// objValue must be an Array, because the cast throws InvalidCastException otherwise. Rank 1
    /// goes to SetObjectArray and rank 2 to SetObjectMatrix. Any other rank returns without writing
    /// to pPBValue.
    /// </summary>
    internal static unsafe void SetObjectArrayOrMatrix(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        Array array = (Array)objValue;
        int rank = array.Rank;
        if (1 == rank)
        {
            SetObjectArray(objValue, pPBValue);
            return;
        }
        if (2 == rank)
        {
            SetObjectMatrix(objValue, pPBValue);
        }
    }

    internal static unsafe void SetObjectArray(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        // Types are compared with ==, so an array matches only its exact runtime type. int?[] and
        // int[] go to different handlers, and an array such as object[] matches no branch, leaving
        // pPBValue untouched.
        Type type = objValue.GetType();
        if (type == typeof(DateTime?[]))
        {
            SetNullableDateTimeArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(byte?[]))
        {
            SetNullableByteArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(byte[]))
        {
            SetByteArrayFromObject(objValue, pPBValue);
            return;
        }
        // A jagged byte[][] is a different type from byte[], so each byte array inside it goes to
        // SetBlobArrayFromObject rather than the plain byte handler.
        if (type == typeof(byte[][]))
        {
            SetBlobArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(char?[]))
        {
            SetNullableCharArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(short?[]))
        {
            SetNullableInt16ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(ushort?[]))
        {
            SetNullableUInt16ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(int?[]))
        {
            SetNullableInt32ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(uint?[]))
        {
            SetNullableUInt32ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(long?[]))
        {
            SetNullableInt64ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(ulong?[]))
        {
            SetNullableUInt64ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(float?[]))
        {
            SetNullableSingleArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(double?[]))
        {
            SetNullableDoubleArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(decimal?[]))
        {
            SetNullableDecimalArrayFromObject(objValue, pPBValue);
            return;
        }
        // string[] sits among the nullable tests. Because each test is exact, its position does
        // not change which handler runs.
        if (type == typeof(string[]))
        {
            SetStringArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(bool?[]))
        {
            SetNullableBooleanArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(DateTime[]))
        {
            SetDateTimeArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(char[]))
        {
            SetCharArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(short[]))
        {
            SetInt16ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(ushort[]))
        {
            SetUInt16ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(int[]))
        {
            SetInt32ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(uint[]))
        {
            SetUInt32ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(long[]))
        {
            SetInt64ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(ulong[]))
        {
            SetUInt64ArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(float[]))
        {
            SetSingleArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(double[]))
        {
            SetDoubleArrayFromObject(objValue, pPBValue);
            return;
        }
        if (type == typeof(decimal[]))
        {
            SetDecimalArrayFromObject(objValue, pPBValue);
            return;
        }
        // This is the last test; a type that fails it returns with nothing written.
        if (type == typeof(bool[]))
        {
            SetBooleanArrayFromObject(objValue, pPBValue);
        }
    }
}
