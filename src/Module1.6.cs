using System;
using DotNetNS;
using std;

internal unsafe partial class Module1
{
	internal static void va()
	{
		throw new InvalidOperationException("vector<T> too long");
	}
	/// <summary>
	/// Frees a block that a vector's storage came from. Blocks of 4096 bytes and more came through
	/// xt, which keeps the address @new returned 4 bytes below ptr.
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
	/// The capacity in items for _Newsize items of the given width, grown as ww grows: capacity +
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
			va();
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
	/// Appends *_Val to a vector of plain items and returns the new item. A full vector grows as ww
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
			VectorRelocate(s, (byte*)xq(capacity * width), capacity * width);
			last = *(int*)((byte*)s + 4);
		}
		*(T*)last = value;
		*(int*)((byte*)s + 4) = last + sizeof(T);
		return (T*)last;
	}
	internal unsafe static void afj(ez* s)
	{
		VectorFreeStorage(s);
	}
	/// <summary>
	/// Frees each byte vector, then the storage.
	/// </summary>
	internal unsafe static void afl(eu* s)
	{
		ep* end = (ep*)(*(int*)((byte*)s + 4));
		for (ep* item = (ep*)(*(int*)s); item != end; item = (ep*)((byte*)item + 12))
		{
			afp(item);
		}
		VectorFreeStorage(s);
	}
	internal unsafe static void afn(eq* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void afp(ep* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void aft(et* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void afv(es* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void afx(eo* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void afz(en* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void agb(em* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void agd(ek* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void agf(ej* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void agh(el* s)
	{
		VectorFreeStorage(s);
	}
	/// <summary>
	/// Frees the argument list's vector. The holders it points at are not its own.
	/// </summary>
	internal unsafe static void we(bs* s)
	{
		VectorFreeStorage(s);
	}
	internal unsafe static void ajj(em* s, uint* _First, uint _Newsize)
	{
		IntVectorAssignRange((eo*)s, (int*)_First, _Newsize);
	}
	internal unsafe static void ajn(ek* s, short* _First, uint _Newsize)
	{
		CharVectorAssignRange((eq*)s, (char*)_First, _Newsize);
	}
	internal unsafe static void ajr(ej* s, ushort* _First, uint _Newsize)
	{
		CharVectorAssignRange((eq*)s, (char*)_First, _Newsize);
	}
	/// <summary>
	/// The items are 4-byte holder addresses, copied as ints.
	/// </summary>
	internal unsafe static void ajv(el* s, CPBValue** _First, uint _Newsize)
	{
		IntVectorAssignRange((eo*)s, (int*)_First, _Newsize);
	}
	/// <summary>
	/// Destroys the byte vectors and frees the storage, then allocates room for at least _Newsize
	/// items; the vector is left empty.
	/// </summary>
	internal unsafe static void aku(eu* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 12u);
		afl(s);
		VectorRelocate(s, (byte*)atr((fa*)s, capacity), capacity * 12u);
	}
	internal unsafe static void akx(eq* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 2u);
		afn(s);
		VectorRelocate(s, (byte*)auc((cf*)s, capacity), capacity * 2u);
	}
	internal unsafe static void akz(ep* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 1u);
		afp(s);
		VectorRelocate(s, ats((fb*)s, capacity), capacity);
	}
	internal unsafe static void alf(et* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 8u);
		aft(s);
		VectorRelocate(s, (byte*)atu((fd*)s, capacity), capacity * 8u);
	}
	internal unsafe static void ali(es* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 4u);
		afv(s);
		VectorRelocate(s, (byte*)atv((fe*)s, capacity), capacity * 4u);
	}
	internal unsafe static void all(eo* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 4u);
		afx(s);
		VectorRelocate(s, (byte*)atw((ff*)s, capacity), capacity * 4u);
	}
	internal unsafe static void alo(en* s, uint _Newsize)
	{
		uint capacity = VectorGrowth(s, _Newsize, 8u);
		afz(s);
		VectorRelocate(s, (byte*)atx((fg*)s, capacity), capacity * 8u);
	}
	/// <summary>
	/// Copy-constructs _Count byte vectors from _First at raw storage _Dest and returns the end.
	/// </summary>
	internal unsafe static ep* ape(ep* _First, uint _Count, ep* _Dest, fa* _Al)
	{
		for (; _Count != 0u; _Count--)
		{
			ads(_Dest, _First);
			_First = (ep*)((byte*)_First + 12);
			_Dest = (ep*)((byte*)_Dest + 12);
		}
		return _Dest;
	}
	/// <summary>
	/// Assigns _Count byte vectors from _First over the live ones at _Dest and returns the end.
	/// </summary>
	internal unsafe static ep* apg(ep* _First, uint _Count, ep* _Dest)
	{
		for (; _Count != 0u; _Count--)
		{
			ByteVectorAssign(_Dest, _First);
			_First = (ep*)((byte*)_First + 12);
			_Dest = (ep*)((byte*)_Dest + 12);
		}
		return _Dest;
	}
	internal unsafe static char* api(char* _First, uint _Count, char* _Dest, cf* _Al)
	{
		return aui(_First, _First + _Count, _Dest);
	}
	internal unsafe static char* apk(char* _First, uint _Count, char* _Dest)
	{
		return aui(_First, _First + _Count, _Dest);
	}
	internal unsafe static byte* apn(byte* _First, uint _Count, byte* _Dest, fb* _Al)
	{
		return aum(_First, _First + _Count, _Dest);
	}
	internal unsafe static byte* app(byte* _First, uint _Count, byte* _Dest)
	{
		return aum(_First, _First + _Count, _Dest);
	}
	internal unsafe static double* apw(double* _First, uint _Count, double* _Dest, fd* _Al)
	{
		return aur(_First, _First + _Count, _Dest);
	}
	internal unsafe static double* apy(double* _First, uint _Count, double* _Dest)
	{
		return aur(_First, _First + _Count, _Dest);
	}
	internal unsafe static float* aqb(float* _First, uint _Count, float* _Dest, fe* _Al)
	{
		return auv(_First, _First + _Count, _Dest);
	}
	internal unsafe static float* aqd(float* _First, uint _Count, float* _Dest)
	{
		return auv(_First, _First + _Count, _Dest);
	}
	internal unsafe static long* aql(long* _First, uint _Count, long* _Dest, fg* _Al)
	{
		return avd(_First, _First + _Count, _Dest);
	}
	internal unsafe static long* aqn(long* _First, uint _Count, long* _Dest)
	{
		return avd(_First, _First + _Count, _Dest);
	}
	internal unsafe static short* arc(short* _First, uint _Count, short* _Dest)
	{
		return avp(_First, _First + _Count, _Dest);
	}
	/// <summary>
	/// BlobVectorResize past the capacity: the new items are empty byte vectors.
	/// </summary>
	internal unsafe static void apb(eu* s, uint _Newsize, _Value_init_tag* value)
	{
		uint oldSize = (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 12);
		uint capacity = VectorGrowth(s, _Newsize, 12u);
		byte* block = (byte*)atr((fa*)s, capacity);
		apc((ep*)(block + oldSize * 12u), _Newsize - oldSize, (fa*)s);
		VectorRelocate(s, block, capacity * 12u);
		*(int*)((byte*)s + 4) = (int)block + (int)(_Newsize * 12u);
	}
	/// <summary>
	/// Builds _Count empty byte vectors at raw storage _Last and returns the end.
	/// </summary>
	internal unsafe static ep* apc(ep* _Last, uint _Count, fa* _Al)
	{
		for (; _Count != 0u; _Count--)
		{
			awd(_Al, _Last);
			_Last = (ep*)((byte*)_Last + 12);
		}
		return _Last;
	}
	/// <summary>
	/// Fills the empty byte vector s with _Count bytes. _First and _Last point at the source's
	/// begin and end words.
	/// </summary>
	internal unsafe static void axh(ep* s, uint _Count, byte** _First, byte** _Last)
	{
		ByteVectorAssignRange(s, (byte*)(*(int*)_First), _Count);
	}
	internal unsafe static char* ber(eq* s, char* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static char* bes(eq* s, char* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static byte* beu(ep* s, byte* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static byte* bev(ep* s, byte* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static double* bfa(et* s, double* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static double* bfb(et* s, double* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static float* bfd(es* s, float* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static float* bfe(es* s, float* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static long* bfg(en* s, long* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static long* bfh(en* s, long* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static uint* bfj(em* s, uint* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static uint* bfk(em* s, uint* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static ushort* bfm(ek* s, ushort* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static ushort* bfn(ek* s, ushort* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static short* bfp(ej* s, short* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static short* bfq(ej* s, short* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static int* bfs(el* s, int* _Val)
	{
		return VectorPush(s, _Val);
	}
	internal unsafe static int* bft(el* s, int* _Val)
	{
		return VectorPush(s, _Val);
	}
	/// <summary>
	/// Appends a copy of t to a full blob vector (bep passes its end as _Whereptr) and returns the
	/// new item. The copy is built in the new block before the old one is freed, so t may be one
	/// of the vector's own items.
	/// </summary>
	internal unsafe static ep* bgb(eu* s, uint _Whereptr, ep* t)
	{
		uint size = (uint)((*(int*)((byte*)s + 4) - *(int*)s) / 12);
		uint capacity = VectorGrowth(s, size + 1u, 12u);
		byte* block = (byte*)atr((fa*)s, capacity);
		ep* item = ads((ep*)(block + size * 12u), t);
		VectorRelocate(s, block, capacity * 12u);
		*(int*)((byte*)s + 4) += 12;
		return item;
	}
	/// <summary>
	/// Appends the holder address *_Val, read as its 4 low bytes, to the argument list's vector.
	/// </summary>
	internal unsafe static void wi(bs* s, IPBValue** _Val)
	{
		VectorPush(s, (int*)_Val);
	}
}
