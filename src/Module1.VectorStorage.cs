using System;
using DotNetNS;
using std;

internal unsafe partial class Module1
{
	internal static void VectorXlength()
	{
		throw new InvalidOperationException("vector<T> too long");
	}
	/// <summary>
	/// Frees a block that a vector's storage came from. Blocks of 4096 bytes and more came through
	/// AllocateAligned, which keeps the address @new returned 4 bytes below ptr.
	/// </summary>
	internal unsafe static void DeallocateStorage(void* ptr, uint bytes)
	{
		if (ptr != null)
		{
			if (bytes >= 4096u)
			{
				delete((void*)(*(int*)((byte*)ptr - 4)), bytes + 35u);
			}
			else
			{
				delete(ptr, bytes);
			}
		}
	}
	/// <summary>
	/// Frees the storage of any vector, capacity end minus begin bytes, and leaves three zero
	/// words. Items that own storage must be destroyed first.
	/// </summary>
	internal unsafe static void VectorFreeStorage(void* s)
	{
		int begin = *(int*)s;
		DeallocateStorage((void*)begin, (uint)(*(int*)((byte*)s + 8) - begin));
		*(int*)s = 0;
		*(int*)((byte*)s + 4) = 0;
		*(int*)((byte*)s + 8) = 0;
	}
	/// <summary>
	/// The capacity in items for _Newsize items of the given width, grown as ArgumentVectorCalculateGrowth grows: capacity +
	/// capacity / 2, or _Newsize when that is larger, up to the largest count whose byte size fits
	/// (at most 2147483647).
	/// </summary>
	internal unsafe static uint VectorGrowth(void* s, uint _Newsize, uint width)
	{
		uint max = 4294967295u / width;
		if (max > 2147483647u)
		{
			max = 2147483647u;
		}
		if (_Newsize > max)
		{
			VectorXlength();
		}
		uint capacity = (uint)(*(int*)((byte*)s + 8) - *(int*)s) / width;
		if (capacity > max - (capacity >> 1))
		{
			return max;
		}
		capacity += capacity >> 1;
		if (capacity < _Newsize)
		{
			return _Newsize;
		}
		return capacity;
	}
	/// <summary>
	/// Moves the items byte for byte to block, which has room for capacityBytes, frees the old
	/// storage without destroying the items, and makes block the vector's storage.
	/// </summary>
	internal unsafe static void VectorRelocate(void* s, byte* block, uint capacityBytes)
	{
		int begin = *(int*)s;
		int size = *(int*)((byte*)s + 4) - begin;
		memmove(block, (void*)begin, (uint)size);
		DeallocateStorage((void*)begin, (uint)(*(int*)((byte*)s + 8) - begin));
		*(int*)s = (int)block;
		*(int*)((byte*)s + 4) = (int)block + size;
		*(int*)((byte*)s + 8) = (int)block + (int)capacityBytes;
	}
	/// <summary>
	/// Appends *_Val to a vector of plain items and returns the new item. A full vector grows as ArgumentVectorCalculateGrowth
	/// says. The value is read before the storage moves, so _Val may point into the vector.
	/// </summary>
	internal unsafe static T* VectorPush<T>(void* s, T* _Val) where T : unmanaged
	{
		T value = *_Val;
		int last = *(int*)((byte*)s + 4);
		if (last == *(int*)((byte*)s + 8))
		{
			uint width = (uint)sizeof(T);
			uint capacity = VectorGrowth(s, (uint)(last - *(int*)s) / width + 1u, width);
			VectorRelocate(s, (byte*)AllocateBytes(capacity * width), capacity * width);
			last = *(int*)((byte*)s + 4);
		}
		*(T*)last = value;
		*(int*)((byte*)s + 4) = last + sizeof(T);
		return (T*)last;
	}
	internal unsafe static void UInt64VectorFreeStorage(UInt64Vector* s)
	{
		VectorFreeStorage(s);
	}
	/// <summary>
	/// Frees each byte vector, then the storage.
	/// </summary>
	internal unsafe static void BlobVectorFreeStorage(BlobVector* s)
	{
		ByteVector* end = (ByteVector*)(*(int*)((byte*)s + 4));
		for (ByteVector* item = (ByteVector*)(*(int*)s); item != end; item = (ByteVector*)((byte*)item + 12))
		{
			ByteVectorFreeStorage(item);
		}
		VectorFreeStorage(s);
	}
	internal unsafe static void CharVectorFreeStorage(CharVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void ByteVectorFreeStorage(ByteVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void DoubleVectorFreeStorage(DoubleVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void FloatVectorFreeStorage(FloatVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void IntVectorFreeStorage(IntVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void LongVectorFreeStorage(LongVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void UIntVectorFreeStorage(UIntVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void UShortVectorFreeStorage(UShortVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void ShortVectorFreeStorage(ShortVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void ValueVectorFreeStorage(ValueVector* s)
	{
		VectorFreeStorage(s);
	}
	/// <summary>
	/// Frees the argument list's vector. The holders it points at are not its own.
	/// </summary>
	internal unsafe static void ArgumentVectorFreeStorage(ArgumentVector* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void UIntVectorAssignRange(UIntVector* s, uint* _First, uint _Newsize)
	{
		IntVectorAssignRange((IntVector*)s, (int*)_First, _Newsize);
	}
	internal unsafe static void UShortVectorAssignRange(UShortVector* s, short* _First, uint _Newsize)
	{
		CharVectorAssignRange((CharVector*)s, (char*)_First, _Newsize);
	}
	internal unsafe static void ShortVectorAssignRange(ShortVector* s, ushort* _First, uint _Newsize)
	{
		CharVectorAssignRange((CharVector*)s, (char*)_First, _Newsize);
	}
	/// <summary>
	/// The items are 4-byte holder addresses, copied as ints.
	/// </summary>
	internal unsafe static void ValueVectorAssignRange(ValueVector* s, CPBValue** _First, uint _Newsize)
	{
		IntVectorAssignRange((IntVector*)s, (int*)_First, _Newsize);
	}
	/// <summary>
	/// Destroys the byte vectors and frees the storage, then allocates room for at least _Newsize
	/// items; the vector is left empty.
	/// </summary>
	internal unsafe static void BlobVectorClearAndReserve(BlobVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 12u);
		BlobVectorFreeStorage(s);
		VectorRelocate(s, (byte*)BlobAllocatorAllocate((BlobAllocator*)s, capacity), capacity * 12u);
	}
	internal unsafe static void CharVectorClearAndReserve(CharVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 2u);
		CharVectorFreeStorage(s);
		VectorRelocate(s, (byte*)CharAllocatorAllocate((CharAllocator*)s, capacity), capacity * 2u);
	}
	internal unsafe static void ByteVectorClearAndReserve(ByteVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 1u);
		ByteVectorFreeStorage(s);
		VectorRelocate(s, ByteAllocatorAllocate((ByteAllocator*)s, capacity), capacity);
	}
	internal unsafe static void DoubleVectorClearAndReserve(DoubleVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 8u);
		DoubleVectorFreeStorage(s);
		VectorRelocate(s, (byte*)DoubleAllocatorAllocate((DoubleAllocator*)s, capacity), capacity * 8u);
	}
	internal unsafe static void FloatVectorClearAndReserve(FloatVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 4u);
		FloatVectorFreeStorage(s);
		VectorRelocate(s, (byte*)FloatAllocatorAllocate((FloatAllocator*)s, capacity), capacity * 4u);
	}
	internal unsafe static void IntVectorClearAndReserve(IntVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 4u);
		IntVectorFreeStorage(s);
		VectorRelocate(s, (byte*)IntAllocatorAllocate((IntAllocator*)s, capacity), capacity * 4u);
	}
	internal unsafe static void LongVectorClearAndReserve(LongVector* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 8u);
		LongVectorFreeStorage(s);
		VectorRelocate(s, (byte*)LongAllocatorAllocate((LongAllocator*)s, capacity), capacity * 8u);
	}
	/// <summary>
	/// Copy-constructs _Count byte vectors from _First at raw storage _Dest and returns the end.
	/// </summary>
	internal unsafe static ByteVector* BlobUninitializedCopyCount(ByteVector* _First, uint _Count, ByteVector* _Dest, BlobAllocator* _Al)
	{
		for (; _Count != 0u; _Count--)
		{
			ByteVectorCopyConstruct(_Dest, _First);
			_First = (ByteVector*)((byte*)_First + 12);
			_Dest = (ByteVector*)((byte*)_Dest + 12);
		}
		return _Dest;
	}
	/// <summary>
	/// Assigns _Count byte vectors from _First over the live ones at _Dest and returns the end.
	/// </summary>
	internal unsafe static ByteVector* BlobCopyCount(ByteVector* _First, uint _Count, ByteVector* _Dest)
	{
		for (; _Count != 0u; _Count--)
		{
			ByteVectorAssign(_Dest, _First);
			_First = (ByteVector*)((byte*)_First + 12);
			_Dest = (ByteVector*)((byte*)_Dest + 12);
		}
		return _Dest;
	}
	internal unsafe static char* CharUninitializedCopyCount(char* _First, uint _Count, char* _Dest, CharAllocator* _Al)
	{
		return CharCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static char* CharCopyCount(char* _First, uint _Count, char* _Dest)
	{
		return CharCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static byte* ByteUninitializedCopyCount(byte* _First, uint _Count, byte* _Dest, ByteAllocator* _Al)
	{
		return ByteCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static byte* ByteCopyCount(byte* _First, uint _Count, byte* _Dest)
	{
		return ByteCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static double* DoubleUninitializedCopyCount(double* _First, uint _Count, double* _Dest, DoubleAllocator* _Al)
	{
		return DoubleCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static double* DoubleCopyCount(double* _First, uint _Count, double* _Dest)
	{
		return DoubleCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static float* FloatUninitializedCopyCount(float* _First, uint _Count, float* _Dest, FloatAllocator* _Al)
	{
		return FloatCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static float* FloatCopyCount(float* _First, uint _Count, float* _Dest)
	{
		return FloatCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static long* LongUninitializedCopyCount(long* _First, uint _Count, long* _Dest, LongAllocator* _Al)
	{
		return LongCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static long* LongCopyCount(long* _First, uint _Count, long* _Dest)
	{
		return LongCopyMemmove(_First, _First + _Count, _Dest);
	}
	internal unsafe static short* ShortCopyMemmoveCount(short* _First, uint _Count, short* _Dest)
	{
		return ShortCopyMemmove(_First, _First + _Count, _Dest);
	}
	/// <summary>
	/// BlobVectorResize past the capacity: the new items are empty byte vectors.
	/// </summary>
	internal unsafe static void BlobVectorResizeReallocate(BlobVector* s, uint _Newsize, _Value_init_tag* value)
	{
		uint oldSize = (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 12);
		uint capacity = VectorGrowth(s, _Newsize, 12u);
		byte* block = (byte*)BlobAllocatorAllocate((BlobAllocator*)s, capacity);
		BlobUninitializedValueConstructCount((ByteVector*)(block + oldSize * 12u), _Newsize - oldSize, (BlobAllocator*)s);
		VectorRelocate(s, block, capacity * 12u);
		*(int*)((byte*)s + 4) = (int)block + (int)(_Newsize * 12u);
	}
	/// <summary>
	/// Builds _Count empty byte vectors at raw storage _Last and returns the end.
	/// </summary>
	internal unsafe static ByteVector* BlobUninitializedValueConstructCount(ByteVector* _Last, uint _Count, BlobAllocator* _Al)
	{
		for (; _Count != 0u; _Count--)
		{
			BlobAllocatorConstructEmpty(_Al, _Last);
			_Last = (ByteVector*)((byte*)_Last + 12);
		}
		return _Last;
	}
	/// <summary>
	/// Fills the empty byte vector s with _Count bytes. _First and _Last point at the source's
	/// begin and end words.
	/// </summary>
	internal unsafe static void ByteVectorConstructCount(ByteVector* s, uint _Count, byte** _First, byte** _Last)
	{
		ByteVectorAssignRange(s, (byte*)(*(int*)_First), _Count);
	}
	internal unsafe static char* CharVectorEmplaceOneAtBack(CharVector* s, char* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static char* CharVectorEmplaceOneAtBackMove(CharVector* s, char* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static byte* ByteVectorEmplaceOneAtBack(ByteVector* s, byte* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static byte* ByteVectorEmplaceOneAtBackMove(ByteVector* s, byte* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static double* DoubleVectorEmplaceOneAtBack(DoubleVector* s, double* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static double* DoubleVectorEmplaceOneAtBackMove(DoubleVector* s, double* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static float* FloatVectorEmplaceOneAtBack(FloatVector* s, float* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static float* FloatVectorEmplaceOneAtBackMove(FloatVector* s, float* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static long* LongVectorEmplaceOneAtBack(LongVector* s, long* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static long* LongVectorEmplaceOneAtBackMove(LongVector* s, long* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static uint* UIntVectorEmplaceOneAtBack(UIntVector* s, uint* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static uint* UIntVectorEmplaceOneAtBackMove(UIntVector* s, uint* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static ushort* UShortVectorEmplaceOneAtBack(UShortVector* s, ushort* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static ushort* UShortVectorEmplaceOneAtBackMove(UShortVector* s, ushort* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static short* ShortVectorEmplaceOneAtBack(ShortVector* s, short* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static short* ShortVectorEmplaceOneAtBackMove(ShortVector* s, short* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static int* ValueVectorEmplaceOneAtBack(ValueVector* s, int* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static int* ValueVectorEmplaceOneAtBackMove(ValueVector* s, int* _Val)
	{
		return VectorPush(s, _Val);
	}
	/// <summary>
	/// Appends a copy of t to a full blob vector (BlobVectorEmplaceBack passes its end as _Whereptr) and returns the
	/// new item. The copy is built in the new block before the old one is freed, so t may be one
	/// of the vector's own items.
	/// </summary>
	internal unsafe static ByteVector* BlobVectorEmplaceReallocate(BlobVector* s, uint _Whereptr, ByteVector* t)
	{
		uint size = (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 12);
		uint capacity = VectorGrowth(s, size + 1u, 12u);
		byte* block = (byte*)BlobAllocatorAllocate((BlobAllocator*)s, capacity);
		ByteVector* item = ByteVectorCopyConstruct((ByteVector*)(block + size * 12u), t);
		VectorRelocate(s, block, capacity * 12u);
		*(int*)((byte*)s + 4) += 12;
		return item;
	}
	/// <summary>
	/// Appends the holder address *_Val, read as its 4 low bytes, to the argument list's vector.
	/// </summary>
	internal unsafe static void ArgumentVectorEmplaceOneAtBack(ArgumentVector* s, IPBValue** _Val)
	{
		VectorPush(s, (int*)_Val);
	}
}
