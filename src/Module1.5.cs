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
	/// Declared for the range-copy helpers below. memmove handles overlapping source and
	/// destination, which matters when elements shift inside one buffer.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void* memmove(void *p0, void *p1, uint p2);
	
	/// <summary>
	/// Copies a two-dimensional .NET array into pPBValue, choosing the converter by the array's
	/// exact runtime type. A type not listed here is silently ignored. A null objValue throws at
	/// GetType.
	/// </summary>
	internal static void ayn(Object objValue, IPBValue* pPBValue)
    {
        Type fResult;

        fResult = objValue.GetType();

        if (fResult == typeof(Nullable<DateTime>[,]))
            bbd(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Byte>[,]))
            bbx(objValue, pPBValue);
        else if (fResult == typeof(Byte[,][]))
            bbf(objValue, pPBValue);
		else if (fResult == typeof(Nullable<Char>[,]))
            bbe(objValue, pPBValue);
		else if (fResult == typeof(Nullable<Int16>[,]))
            bby(objValue, pPBValue);
		else if (fResult == typeof(Nullable<UInt16>[,]))
            bbz(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Int32>[,]))
            bca(objValue, pPBValue);
        else if (fResult == typeof(Nullable<UInt32>[,]))
            bcb(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Int64>[,]))
            bcc(objValue, pPBValue);
        else if (fResult == typeof(Nullable<UInt64>[,]))
            bcd(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Single>[,]))
            bce(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Double>[,]))
            bcf(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Decimal>[,]))
            bch(objValue, pPBValue);
        else if (fResult == typeof(String[,]))
            bcg(objValue, pPBValue);
        else if (fResult == typeof(Nullable<Boolean>[,]))
            bbw(objValue, pPBValue);

        else if (fResult == typeof(DateTime[,]))
            bdm(objValue, pPBValue);
        else if (fResult == typeof(Byte[,]))
            bdb(objValue, pPBValue);
        else if (fResult == typeof(Char[,]))
            bdn(objValue, pPBValue);
        else if (fResult == typeof(Int16[,]))
            bdc(objValue, pPBValue);
        else if (fResult == typeof(UInt16[,]))
            bdd(objValue, pPBValue);
        else if (fResult == typeof(Int32[,]))
            bde(objValue, pPBValue);
        else if (fResult == typeof(UInt32[,]))
            bdf(objValue, pPBValue);
        else if (fResult == typeof(Int64[,]))
            bdg(objValue, pPBValue);
        else if (fResult == typeof(UInt64[,]))
            bdh(objValue, pPBValue);
        else if (fResult == typeof(Single[,]))
            bdi(objValue, pPBValue);
        else if (fResult == typeof(Double[,]))
            bdj(objValue, pPBValue);
        else if (fResult == typeof(Decimal[,]))
            bdl(objValue, pPBValue);
        else if (fResult == typeof(Boolean[,]))
            bda(objValue, pPBValue);
    }


    /// <summary>
    /// Wraps objValue in a new real object and registers it, returning its handle. It returns 0
    /// when objValue or type is null, so 0 means no object.
    /// </summary>
    internal static UInt64 bdo(Object objValue, Type type)
    {
        CDotNetObjectReal objReal;
        CDotNetObjectReal objDomain;
        UInt64 nHandle = 0;

        if (null != objValue &&
            (Type)null != type)
        {
            objReal = new CDotNetObjectReal();
            objReal.SetDotNetClass(objValue);
            objReal.SetClassName(type.FullName);
            objReal.SetAssemblyPath(type.Assembly.Location);
            nHandle = CRealInstanceManager.Add(objReal);

            // From the default domain, the new object is also transferred under the same handle to
            // a helper in the separate domain. This keeps both sides resolving the handle to the
            // same object.
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                objDomain = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(1);
                objDomain.SetIsUseAppDomain(1);
                objDomain.TransferRealObjectToAppDomain(nHandle, objReal);
            }

            return nHandle;
        }

        return 0;
    }

    /// <summary>
    /// The first 32-bit field of the vector is the element base address, and elements are 12 bytes
    /// apart. For example, _Pos 3 gives base + 36. There is no bounds check.
    /// </summary>
    internal static std.ep* bdp(std.eu* s, UInt32 _Pos)
	{
        return (std.ep*)(*(Int32*)s + _Pos * 12);
	}

    internal static void bdq(std.eu* s, std.ep* _Val)
	{
		bep(s, _Val);
		return;
	}

	/// <summary>
	/// Elements are 2-byte chars, so _Pos 5 gives base + 10.
	/// </summary>
	internal static char* bdr(std.eq* s, uint _Pos)
	{
        return (char*)(*(Int32*)s + _Pos * 2);
	}

	internal static void bds(std.eq* s, char* _Val)
	{
		ber(s, _Val);
		return;
	}

	internal static void brm(std.eq* s, char* _Val)
	{
		bes(s, _Val);
		return;
	}

	internal static byte* bdt(std.ep* s, uint _Pos)
	{
        Byte* p = (Byte*)*(Int32*)s;
        p += _Pos;
        return p;
	}

	internal static void bdu(std.ep* s, byte* _Val)
	{
		beu(s, _Val);
		return;
	}

	internal static void brn(std.ep* s, byte* _Val)
	{
		bev(s, _Val);
		return;
	}

	/// <summary>
	/// Elements are 24 bytes apart, so _Pos 2 gives base + 48. Addresses are handled as 32-bit
	/// values throughout.
	/// </summary>
	internal static std.br* bdv(std.er* s, uint _Pos)
	{
        return (std.br*)(*(Int32*)s + _Pos * 24);
	}

	/// <summary>
	/// Offsets 4 and 8 are compared as the end and capacity-end addresses. When room remains, bgp
	/// adds at the end; when the vector is full, bgq is given the current end so it can grow.
	/// </summary>
	internal static void bdw(std.er* s, std.br* _Val)
	{
		uint num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			bgp(s, _Val);
			return;
		}
		bgq(s, num, _Val);
		return;
	}

	internal static void bro(std.er* s, std.br* _Val)
	{
		bey(s, _Val);
		return;
	}

	internal static double* bdx(std.et* s, uint _Pos)
	{
        return (double*)(*(Int32*)s + _Pos * 8);
	}

	internal static void bdy(std.et* s, double* _Val)
	{
		bfa(s, _Val);
		return;
	}

	internal static void brp(std.et* s, double* _Val)
	{
		bfb(s, _Val);
		return;
	}

	internal static float* bdz(std.es* s, uint _Pos)
	{
        return (float*)(*(Int32*)s + _Pos * 4);
	}

	internal static void bea(std.es* s, float* _Val)
	{
		bfd(s, _Val);
		return;
	}

	internal static void brq(std.es* s, float* _Val)
	{
		bfe(s, _Val);
		return;
	}

	internal static Int32* beb(std.eo* s, uint _Pos)
	{
        return (Int32*)(*(Int32*)s + _Pos * 4);
	}

	internal static Int64* bec(std.en* s, uint _Pos)
	{
		return (Int64*)(*(Int32*)s + _Pos * 8);
	}

	internal static void bed(std.en* s, long* _Val)
	{
		bfg(s, _Val);
		return;
	}

	internal static void brr(std.en* s, long* _Val)
	{
		bfh(s, _Val);
		return;
	}

	internal static uint* bee(std.em* s, uint _Pos)
	{
		return (uint*)(*(Int32*)s + _Pos * 4);
	}

	internal static void bef(std.em* s, uint* _Val)
	{
		bfj(s, _Val);
		return;
	}

	internal static void brs(std.em* s, uint* _Val)
	{
		bfk(s, _Val);
		return;
	}

	internal static ushort* beg(std.ek* s, uint _Pos)
	{
		return (UInt16*)(*(Int32*)s + _Pos * 2);
	}

	internal static void beh(std.ek* s, ushort* _Val)
	{
		bfm(s, _Val);
		return;
	}

	internal static void brt(std.ek* s, ushort* _Val)
	{
		bfn(s, _Val);
		return;
	}

	internal static short* bei(std.ej* s, uint _Pos)
	{
        return (Int16*)(*(Int32*)s + _Pos * 2);
	}

	internal static void bej(std.ej* s, short* _Val)
	{
		bfp(s, _Val);
		return;
	}

	internal static void bru(std.ej* s, short* _Val)
	{
		bfq(s, _Val);
		return;
	}

	internal static Int32* bek(std.el* s, uint _Pos)
	{
        return (Int32*)(*(Int32*)s + _Pos * 4);
	}

	internal static void bel(std.el* s, int* _Val)
	{
		bfs(s, _Val);
		return;
	}

	internal static void brv(std.el* s, int* _Val)
	{
		bft(s, _Val);
		return;
	}

	internal static void ben(std.br* s, std.br* _Right)
	{
		return;
	}

	/// <summary>
	/// Appends *t to a vector of 12-byte elements. Offset 4 holds the end address and offset 8 the
	/// capacity end. When they differ there is spare room, so the element is copied in place and
	/// the end advances by 12. Otherwise the growing path bgb is taken.
	/// </summary>
	internal static std.ep* bep(std.eu* s, std.ep* t)
	{
        std.ep** ptr;
        int result;
        uint num;
        num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			ptr = (std.ep**)((Int32)s + 4);
			ads((std.ep*)(*(Int32*)ptr), t);
			result = *(Int32*)ptr;
			*(Int32*)ptr = result + 12;
			return (std.ep*)result;
		}
		return bgb(s, num, t);
	}

	internal static char* beq(char* _Arg)
	{
		return _Arg;
	}

	internal static byte* bet(byte* _Arg)
	{
		return _Arg;
	}

	internal static std.br* bew(std.br* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same decision as bdw, but it returns the address of the added element.
	/// </summary>
	internal static std.br* bex(std.er* s, std.br* t)
	{
		uint num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			return bgp(s, t);
		}
		return bgq(s, num, t);
	}

	/// <summary>
	/// Same append pattern for 24-byte elements. The element is copied at the end, the end moves by
	/// 24, and the full case goes to bgt.
	/// </summary>
	internal static std.br* bey(std.er* s, std.br* t)
	{
        std.br** ptr;
        int result;
        uint num;
        num = (uint)(*(Int32*)((Int32)s + 4));
		if ((int)num != *(Int32*)((Int32)s + 8))
		{
			ptr = (std.br**)((Int32)s + 4);
			afg((std.br*)(*(Int32*)ptr), t);
			result = *(Int32*)ptr;
			*(Int32*)ptr = result + 24;
			return (std.br*)result;
		}
		return bgt(s, num, t);
	}

	internal static double* bez(double* _Arg)
	{
		return _Arg;
	}

	internal static float* bfc(float* _Arg)
	{
		return _Arg;
	}

	internal static long* bff(long* _Arg)
	{
		return _Arg;
	}

	internal static uint* bfi(uint* _Arg)
	{
		return _Arg;
	}

	internal static ushort* bfl(ushort* _Arg)
	{
		return _Arg;
	}

	internal static short* bfo(short* _Arg)
	{
		return _Arg;
	}

	internal static int* bfr(int* _Arg)
	{
		return _Arg;
	}

	internal static std.cf* bfu(std.cf* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer as a 32-bit value.
	/// </summary>
	internal static void bfw(char** _Obj, char** s)
	{
		*(Int32*)_Obj = *(Int32*)s;
		return;
	}

	internal static std.cc* bfx(std.cc* _Val)
	{
		return _Val;
	}

	internal static std.cc* bfy(std.cc* _Val)
	{
		return _Val;
	}

	internal static std.ep* bfz(std.ep* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Appends without checking capacity. The caller must already know that end and capacity end
	/// differ, or this writes past the buffer.
	/// </summary>
	internal static std.ep* bga(std.eu* s, std.ep* t)
	{
		ads((std.ep*)*(Int32*)((Int32)s + 4), t);
		int num = *(Int32*)((Int32)s + 4);
		int num2 = num;
		*(Int32*)((Int32)s + 4) = num + 12;
		return (std.ep*)num2;
	}

	internal static char* bgc(char* _Arg)
	{
		return _Arg;
	}

	internal static char* bgf(char* _Arg)
	{
		return _Arg;
	}

	internal static byte* bgi(byte* _Arg)
	{
		return _Arg;
	}

	internal static byte* bgl(byte* _Arg)
	{
		return _Arg;
	}

	internal static std.br* bgo(std.br* _Arg)
	{
		return _Arg;
	}

	internal static std.br* bgr(std.br* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Like bga but for 24-byte elements. It has the same precondition that spare capacity must
	/// exist.
	/// </summary>
	internal static std.br* bgs(std.er* s, std.br* t)
	{
		afg((std.br*)*(Int32*)((Int32)s + 4), t);
		int num = *(Int32*)((Int32)s + 4);
		int num2 = num;
		*(Int32*)((Int32)s + 4) = num + 24;
		return (std.br*)num2;
	}

	internal static double* bgu(double* _Arg)
	{
		return _Arg;
	}

	internal static double* bgx(double* _Arg)
	{
		return _Arg;
	}

	internal static float* bha(float* _Arg)
	{
		return _Arg;
	}

	internal static float* bhd(float* _Arg)
	{
		return _Arg;
	}

	internal static long* bhg(long* _Arg)
	{
		return _Arg;
	}

	internal static long* bhj(long* _Arg)
	{
		return _Arg;
	}

	internal static uint* bhm(uint* _Arg)
	{
		return _Arg;
	}

	internal static uint* bhp(uint* _Arg)
	{
		return _Arg;
	}

	internal static ushort* bhs(ushort* _Arg)
	{
		return _Arg;
	}

	internal static ushort* bhv(ushort* _Arg)
	{
		return _Arg;
	}

	internal static short* bhy(short* _Arg)
	{
		return _Arg;
	}

	internal static short* bib(short* _Arg)
	{
		return _Arg;
	}

	internal static int* bie(int* _Arg)
	{
		return _Arg;
	}

	internal static int* bih(int* _Arg)
	{
		return _Arg;
	}

	internal static char** bik(char** _Arg)
	{
		return _Arg;
	}

	internal static void bil(std.eq* s, char* A_0, char* A_1)
	{
		return;
	}

	internal static void bin(std.ep* s, byte* A_0, byte* A_1)
	{
		return;
	}

	internal static void bip(std.er* s, std.br* A_0, std.br* A_1)
	{
		return;
	}

	internal static void bir(std.et* s, double* A_0, double* A_1)
	{
		return;
	}

	internal static void bit(std.es* s, float* A_0, float* A_1)
	{
		return;
	}

	internal static void biv(std.en* s, long* A_0, long* A_1)
	{
		return;
	}

	internal static void bix(std.em* s, uint* A_0, uint* A_1)
	{
		return;
	}

	internal static void biz(std.ek* s, ushort* A_0, ushort* A_1)
	{
		return;
	}

	internal static void bjb(std.ej* s, short* A_0, short* A_1)
	{
		return;
	}

	internal static void bjd(std.el* s, int* A_0, int* A_1)
	{
		return;
	}

	internal static void bjf(std.fa* __unnamed000, std.ep* _Ptr, std.ep* s)
	{
		ads(_Ptr, s);
		return;
	}

	internal static void bjg(char* _Obj, char* s)
	{
		*(UInt16*)_Obj = *(UInt16*)s;
		return;
	}

	internal static void bjh(std.cf* __unnamed000, char* _Ptr, char* s)
	{
		*(UInt16*)_Ptr = *(UInt16*)s;
		return;
	}

	/// <summary>
	/// Copies the char range [_First, _Last) to _Dest and returns the address just past the copied
	/// range. For example, a 10-byte range is 5 chars and returns _Dest + 10. The shift and
	/// multiply round the byte count down to whole elements.
	/// </summary>
	internal static char* bji(char* _First, char* _Last, char* _Dest, std.cf* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (char*)((Int32)(num >> 1) * 2 + (Int32)_Dest);
	}

	/// <summary>
	/// Reads the iterator's stored address as a 32-bit value.
	/// </summary>
	internal static char* bjj(char** _It)
	{
		return (char*)*(Int32*)_It;
	}

	internal static void bjk(char* _Obj, char* s)
	{
		*(UInt16*)_Obj = *(UInt16*)s;
		return;
	}

	internal static void bjl(std.cf* __unnamed000, char* _Ptr, char* s)
	{
		*(UInt16*)_Ptr = *(UInt16*)s;
		return;
	}

	internal static void bjm(byte* _Obj, byte* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bjn(std.fb* __unnamed000, byte* _Ptr, byte* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Byte version of the range copy. It returns _Dest plus the byte count, so an empty range
	/// copies nothing and returns _Dest.
	/// </summary>
	internal static byte* bjo(byte* _First, byte* _Last, byte* _Dest, std.fb* _Al)
	{
        int num;
        num = (int)(_Last - _First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (byte*)(num + (Int32)_Dest);
	}

	internal static byte * bjp(byte** _It)
	{
		return (byte*)*(Int32*)_It;
	}

	internal static void bjq(byte* _Obj, byte* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bjr(std.fb* __unnamed000, byte* _Ptr, byte* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static std.br* bjv(std.br** _It)
	{
		return (std.br*)*(Int32*)_It;
	}

	internal static void bjw(std.fc* __unnamed000, std.br* _Ptr, std.br* s)
	{
		afg(_Ptr, s);
		return;
	}

	internal static void bjx(double* _Obj, double* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bjy(std.fd* __unnamed000, double* _Ptr, double* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Elements are 8 bytes, so a 24-byte range copies 3 doubles and returns _Dest + 24.
	/// </summary>
	internal static double* bjz(double* _First, double* _Last, double* _Dest, std.fd* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (double*)((Int32)(num >> 3) * 8 + (Int32)_Dest);
	}

	internal static double* bka(double** _It)
	{
		return (double*)*(Int32*)_It;
	}

	internal static void bkb(double* _Obj, double* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bkc(std.fd* __unnamed000, double* _Ptr, double* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void bkd(float* _Obj, float* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bke(std.fe* __unnamed000, float* _Ptr, float* s)
	{
		*_Ptr = *s;
		return;
	}

	/// <summary>
	/// Elements are 4 bytes, so a 12-byte range copies 3 floats and returns _Dest + 12.
	/// </summary>
	internal static float* bkf(float* _First, float* _Last, float* _Dest, std.fe* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (float*)((Int32)(num >> 2) * 4 + (Int32)_Dest);
	}

	internal static float* bkg(float** _It)
	{
		return (float*)*(Int32*)_It;
	}

	internal static void bkh(float* _Obj, float* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bki(std.fe* __unnamed000, float* _Ptr, float* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void bkj(long* _Obj, long* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bkk(std.fg* __unnamed000, long* _Ptr, long* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static long* bkl(long* _First, long* _Last, long* _Dest, std.fg* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (long*)((Int32)(num >> 3) * 8 + (Int32)_Dest);
	}

	internal static long* bkm(long** _It)
	{
		return (long*)*(Int32*)_It;
	}

	internal static void bkn(long* _Obj, long* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bko(std.fg* __unnamed000, long* _Ptr, long* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void bkp(uint* _Obj, uint* s)
	{
		*(Int32*)_Obj = *(Int32*)s;
		return;
	}

	internal static void bkq(std.fh* __unnamed000, uint* _Ptr, uint* s)
	{
		*(Int32*)_Ptr = *(Int32*)s;
		return;
	}

	internal static uint* bkr(uint* _First, uint* _Last, uint* _Dest, std.fh* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (uint*)((Int32)(num >> 2) * 4 + (Int32)_Dest);
	}

	internal static uint* bks(uint** _It)
	{
		return (uint*)*(Int32*)_It;
	}

	internal static void bkt(uint* _Obj, uint* s)
	{
		*(Int32*)_Obj = *(Int32*)s;
		return;
	}

	internal static void bku(std.fh* __unnamed000, uint* _Ptr, uint* s)
	{
		*(Int32*)_Ptr = *(Int32*)s;
		return;
	}

	internal static void bkv(ushort* _Obj, ushort* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bkw(std.fi* __unnamed000, ushort* _Ptr, ushort* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static ushort* bkx(ushort* _First, ushort* _Last, ushort* _Dest, std.fi* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (ushort*)((Int32)(num >> 1) * 2 + (Int32)_Dest);
	}

	internal static ushort* bky(ushort** _It)
	{
		return (ushort*)*(Int32*)_It;
	}

	internal static void bkz(ushort* _Obj, ushort* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bla(std.fi* __unnamed000, ushort* _Ptr, ushort* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void blb(short* _Obj, short* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void blc(std.fj* __unnamed000, short* _Ptr, short* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static short* bld(short* _First, short* _Last, short* _Dest, std.fj* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (short*)((Int32)(num >> 1) * 2 + (Int32)_Dest);
	}

	internal static short* ble(short** _It)
	{
		return (short*)*(Int32*)_It;
	}

	internal static void blf(short* _Obj, short* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void blg(std.fj* __unnamed000, short* _Ptr, short* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static void blh(int* _Obj, int* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void bli(std.fk* __unnamed000, int* _Ptr, int* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static int* blj(int* _First, int* _Last, int* _Dest, std.fk* _Al)
	{
        int num;
        num = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)num);
        return (int*)((Int32)(num >> 2) * 4 + (Int32)_Dest);
	}

	internal static int* blk(int** _It)
	{
		return (int*)*(Int32*)_It;
	}

	internal static void bll(int* _Obj, int* s)
	{
		*_Obj = *s;
		return;
	}

	internal static void blm(std.fk* __unnamed000, int* _Ptr, int* s)
	{
		*_Ptr = *s;
		return;
	}

	internal static char* bln(char* _Val)
	{
		return _Val;
	}

	internal static byte* blp(byte* _Val)
	{
		return _Val;
	}

	internal static std.br* blr(std.br* _Val)
	{
		return _Val;
	}

	internal static double* blt(double* _Val)
	{
		return _Val;
	}

	internal static float* blv(float* _Val)
	{
		return _Val;
	}

	internal static long* blx(long* _Val)
	{
		return _Val;
	}

	internal static uint* blz(uint* _Val)
	{
		return _Val;
	}

	internal static ushort* bmb(ushort* _Val)
	{
		return _Val;
	}

	internal static short* bmd(short* _Val)
	{
		return _Val;
	}

	internal static int* bmf(int* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Placement form: nothing is allocated, and construction happens at _Where, which is returned
	/// unchanged.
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
	/// Exposes the shared invoker instance through its interface pointer type.
	/// </summary>
	internal static IDotNetInvoker* bmo()
	{
		return (IDotNetInvoker*)so;
	}

	/// <summary>
	/// Creates an empty assembly object and returns its handle. The object starts in the default
	/// domain until bmr asks for another mode.
	/// </summary>
	internal static ulong bmp(CDotNetInvoker* s)
	{
        CDotNetAssemblyReal objReal = new CDotNetAssemblyReal();
        String strName;

        strName = Assembly.GetExecutingAssembly().GetName().FullName;
		return CRealInstanceManager.Add(objReal);
	}

	/// <summary>
	/// Only drops the handle. No domain copy is removed here, unlike bmv.
	/// </summary>
	internal static void bmq(CDotNetInvoker* s, ulong nHandle)
	{
		CRealInstanceManager.Remove(nHandle);
		return;
	}

	/// <summary>
	/// If the assembly object's domain mode differs from the one requested, a fresh object is made
	/// in that mode and the handle is rebound to it before Load. Anything the old object had loaded
	/// is no longer reachable through this handle.
	/// </summary>
	internal static int bmr(CDotNetInvoker* s, ulong nHandle, char* lpLibraryPath, int bIsAppdomain)
	{
        CDotNetAssemblyReal objReal;
        CDotNetObjectReal obj;
        int fResult = -1;

        // The cast throws InvalidCastException if the handle belongs to a different kind of
        // object. An unknown handle yields null and the result stays -1.
        objReal = (CDotNetAssemblyReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            if (objReal.GetIsUseAppDomain() != bIsAppdomain)
            {
                objReal = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetAssemblyReal>(bIsAppdomain);
                objReal.SetIsUseAppDomain(bIsAppdomain);
                CRealInstanceManager.Set(nHandle, objReal);
            }
           
            fResult = objReal.Load((IntPtr)lpLibraryPath);

            // From the default domain, the loaded assembly object is also handed to a helper
            // created in the separate domain (mode 1) under the same handle. Later calls made from
            // inside that domain can then resolve the handle.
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
	/// Creates an instance of the named class into the object behind nDotNetObjectHandle. It
	/// returns -1 without doing anything when either handle is unknown.
	/// </summary>
	internal static int bms(CDotNetInvoker* s, ulong nHandle, char* lpClassName, ulong nDotNetObjectHandle, IPBArgumentList* pArgList)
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
            // The target object must live in the same domain mode as the assembly. If it does not,
            // it is replaced by a new object in the assembly's mode, and the same handle now
            // points at the replacement.
            if (objReal.GetIsUseAppDomain() != objRealInstance.GetIsUseAppDomain())
            {
                objRealInstance = CAppDomainContext.GetInstance().CreateInstanceAndUnwrap<CDotNetObjectReal>(objReal.GetIsUseAppDomain());
                objRealInstance.SetIsUseAppDomain(objReal.GetIsUseAppDomain());
                CRealInstanceManager.Set(nDotNetObjectHandle, objRealInstance);
            }

            fResult = objReal.CreateInstance((IntPtr)lpClassName, objRealInstance, (IntPtr)pArgList);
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
	/// If the handle is unknown, pErrorText is left untouched, so the caller must initialise it.
	/// </summary>
	internal static void bmt(CDotNetInvoker* s, ulong nHandle, char** pErrorText)
	{
		CDotNetAssemblyReal objReal = (CDotNetAssemblyReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            objReal.GetErrorText((IntPtr)pErrorText);
        }

		return;
	}

	internal static ulong bmu(CDotNetInvoker* s)
	{
		return CRealInstanceManager.Add(new CDotNetObjectReal());
	}

	/// <summary>
	/// When the object uses the separate domain, its copy there is removed first, while the handle
	/// is still registered. The local handle is removed either way.
	/// </summary>
	internal static void bmv(CDotNetInvoker* s, ulong nHandle)
	{
        CDotNetObjectReal obj = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != obj && obj.GetIsUseAppDomain() != 0)
        {
            obj.RemoveDomainRealObject(nHandle);
        }
		CRealInstanceManager.Remove(nHandle);

		return;
	}

	/// <summary>
	/// All the property and registration wrappers below return -1 when the handle is unknown.
	/// Otherwise they pass through the object's own result code.
	/// </summary>
	internal static int bmx(CDotNetInvoker* s, ulong nHandle, ulong nNativeObject, char* lpRegisterID)
	{
		int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.RegisterObject(nHandle, nNativeObject, (IntPtr)lpRegisterID);
        }

		return fResult;
	}

	internal static int bmy(CDotNetInvoker* s, ulong nHandle, char* lpRegisterID)
	{
		int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.UnRegisterObject((IntPtr)lpRegisterID);
        }

		return fResult;
	}

	internal static int bmz(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, IPBValue* pValue)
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
	/// nIndex is passed as given. Range checking is left to the object.
	/// </summary>
	internal static int bnb(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nIndex, IPBValue* pValue)
	{
        int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.SetOneDimensionalArrayProperty((IntPtr)lpPropertyName, nIndex, (IntPtr)pValue);
        }

		return fResult;
	}

	internal static int bnc(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nIndex, IPBValue** ppReturnValue)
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
	/// The first and second indices are passed through in that order.
	/// </summary>
	internal static int bnd(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nFirstIndex, int nSecondIndex, IPBValue* pValue)
	{
        int fResult = -1;
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            fResult = objReal.SetTwoDimensionalArrayProperty((IntPtr)lpPropertyName, nFirstIndex, nSecondIndex, (IntPtr)pValue);
        }

		return fResult;
	}

	internal static int bne(CDotNetInvoker* s, ulong nHandle, char* lpPropertyName, int nFirstIndex, int nSecondIndex, IPBValue** ppReturnValue)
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
	/// As with bmt, pErrorText is unchanged when the handle is not found.
	/// </summary>
	internal static void bnf(CDotNetInvoker* s, ulong nHandle, char** pErrorText)
	{
        CDotNetObjectReal objReal = (CDotNetObjectReal)CRealInstanceManager.Get(nHandle);
        if (null != objReal)
        {
            objReal.GetErrorText((IntPtr)pErrorText);
        }
	}
}
