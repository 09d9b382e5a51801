using System;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Forwards to arc with the same source, count and destination; any copy rules are those of
    /// arc.
    /// </summary>
    internal static unsafe short* ard(short* _First, uint _Count, short* _Dest)
    {
        return arc(_First, _Count, _Dest);
    }

    internal static unsafe int** are(int** _Arg)
    {
        int** result = _Arg;
        return result;
    }

    /// <summary>
    /// Copies _Count ints from _First to _Dest and returns the address just past the last int
    /// written. _Al is not used. Example: _Count 5 at _Dest 0x1000 returns 0x1014.
    /// </summary>
    internal static unsafe int* arf(int* _First, uint _Count, int* _Dest, std.fk* _Al)
    {
        arh(_First, _Count, _Dest);
        // The end pointer is computed again as _Dest plus _Count * 4 bytes rather than taken from
        // the result of arh. Both give the same address.
        return (int*)((int)(_Count * 4U) + (int)_Dest);
    }

    internal static unsafe int* arg(int** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Byte-wise move of _Count ints, so source and destination may overlap. The return value
    /// points one past the last int written.
    /// </summary>
    internal static unsafe int* arh(int* _First, uint _Count, int* _Dest)
    {
        // Shifting by 2 turns an int count into a byte count, for example 10 ints into 40 bytes.
        // The shift drops high bits when _Count is 0x40000000 or more.
        uint num = _Count << 2;
        memmove(_Dest, _First, num);
        return (int*)((int)num + (int)_Dest);
    }

    internal static unsafe int* ari(int* _First, uint _Count, int* _Dest)
    {
        return arh(_First, _Count, _Dest);
    }

    internal static unsafe std.cf* arj(std.cf* _Arg)
    {
        std.cf* result = _Arg;
        return result;
    }

    /// <summary>
    /// The element count is raised by one only for the allocation, then lowered again. Example:
    /// capacity 15 allocates 16 chars (32 bytes), and *_Capacity reads 15 again on return.
    /// </summary>
    internal static unsafe char* ark(std.cf* _Al, uint* _Capacity)
    {
        *_Capacity += 1;
        uint num = *_Capacity;
        char* result = auc(_Al, num);
        *_Capacity += unchecked((uint)(-1));
        return result;
    }

    internal static unsafe void arl(char** _Obj, char** s)
    {
        *_Obj = *s;
    }

    internal static unsafe std.ep* arm(std.ep* _Ptr)
    {
        std.ep* result = _Ptr;
        return result;
    }

    internal static unsafe void arn(std.fa* __unnamed000, std.ep* _Ptr)
    {
        afp(_Ptr);
    }

    internal static unsafe std.br* aro(std.br* _Ptr)
    {
        std.br* result = _Ptr;
        return result;
    }

    internal static unsafe char** arq(char** _Val)
    {
        char** result = _Val;
        return result;
    }

    internal static unsafe std.br* arr(std.br* _Val)
    {
        std.br* result = _Val;
        return result;
    }

    internal static unsafe std.ep* ars(std.fa* _Al, uint* _Count)
    {
        return atr(_Al, *_Count);
    }

    internal static unsafe char* art(std.cf* _Al, uint* _Count)
    {
        return auc(_Al, *_Count);
    }

    /// <summary>
    /// Byte allocation. A count of 4096 or more goes through xt. A smaller nonzero count goes
    /// through new. A zero count returns null without allocating.
    /// </summary>
    internal static unsafe byte* aru(std.fb* _Al, uint* _Count)
    {
        uint num = *_Count;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe std.br* arv(std.fc* _Al, uint* _Count)
    {
        return att(_Al, *_Count);
    }

    internal static unsafe double* arw(std.fd* _Al, uint* _Count)
    {
        return atu(_Al, *_Count);
    }

    internal static unsafe float* arx(std.fe* _Al, uint* _Count)
    {
        return atv(_Al, *_Count);
    }

    internal static unsafe int* ary(std.ff* _Al, uint* _Count)
    {
        return atw(_Al, *_Count);
    }

    internal static unsafe long* arz(std.fg* _Al, uint* _Count)
    {
        return atx(_Al, *_Count);
    }

    internal static unsafe uint* asa(std.fh* _Al, uint* _Count)
    {
        return aty(_Al, *_Count);
    }

    internal static unsafe ushort* asb(std.fi* _Al, uint* _Count)
    {
        return atz(_Al, *_Count);
    }

    internal static unsafe short* asc(std.fj* _Al, uint* _Count)
    {
        return aua(_Al, *_Count);
    }

    internal static unsafe int* asd(std.fk* _Al, uint* _Count)
    {
        return aub(_Al, *_Count);
    }

    /// <summary>
    /// Runs afp on s first. The storage is freed with size 12 only when bit 0 of A_0 is set. s is
    /// returned either way, so the caller must not use it as a live object after a delete.
    /// </summary>
    internal static unsafe void* ase(std.ep* s, uint A_0)
    {
        afp(s);
        if ((A_0 & 1U) != 0U)
        {
            delete(s, 12U);
        }
        return s;
    }

    /// <summary>
    /// The object holds three ints: offset 0 is the start, offset 4 is the current end, and offset
    /// 8 is the allocator. This writes the current end into the start slot and returns it. The same
    /// layout applies to asj, asm, asp, ass, asv, asy, atb, ate, ath, atk and atn.
    /// </summary>
    internal static unsafe int* asg(std.gx* s)
    {
        int* result = *(int**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void ash(std.gx* s)
    {
    }

    /// <summary>
    /// Starts and end both point at _Dest, so the filled range begins empty. _Al_ is kept at offset
    /// 8. The same pattern is repeated in asl, aso, asr, asu, asx, ata, atd, atg, atj, atm and atp.
    /// </summary>
    internal static unsafe std.gx* asi(std.gx* s, int* _Dest, std.fk* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe short* asj(std.gy* s)
    {
        short* result = *(short**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void ask(std.gy* s)
    {
    }

    internal static unsafe std.gy* asl(std.gy* s, short* _Dest, std.fj* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe ushort* asm(std.gz* s)
    {
        ushort* result = *(ushort**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void asn(std.gz* s)
    {
    }

    internal static unsafe std.gz* aso(std.gz* s, ushort* _Dest, std.fi* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe uint* asp(std.ha* s)
    {
        uint* result = *(uint**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void asq(std.ha* s)
    {
    }

    internal static unsafe std.ha* asr(std.ha* s, uint* _Dest, std.fh* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe long* ass(std.hb* s)
    {
        long* result = *(long**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void ast(std.hb* s)
    {
    }

    internal static unsafe std.hb* asu(std.hb* s, long* _Dest, std.fg* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe int* asv(std.hc* s)
    {
        int* result = *(int**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void asw(std.hc* s)
    {
    }

    internal static unsafe std.hc* asx(std.hc* s, int* _Dest, std.ff* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe float* asy(std.hd* s)
    {
        float* result = *(float**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void asz(std.hd* s)
    {
    }

    internal static unsafe std.hd* ata(std.hd* s, float* _Dest, std.fe* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe double* atb(std.he* s)
    {
        double* result = *(double**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void atc(std.he* s)
    {
    }

    internal static unsafe std.he* atd(std.he* s, double* _Dest, std.fd* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe std.br* ate(std.hf* s)
    {
        std.br* result = *(std.br**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe std.hf* atg(std.hf* s, std.br* _Dest, std.fc* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe byte* ath(std.hg* s)
    {
        byte* result = *(byte**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void ati(std.hg* s)
    {
    }

    internal static unsafe std.hg* atj(std.hg* s, byte* _Dest, std.fb* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe char* atk(std.hh* s)
    {
        char* result = *(char**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    internal static unsafe void atl(std.hh* s)
    {
    }

    internal static unsafe std.hh* atm(std.hh* s, char* _Dest, std.cf* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    internal static unsafe std.ep* atn(std.hi* s)
    {
        std.ep* result = *(std.ep**)((void*)((int)s + 4));
        *(int*)s = (int)result;
        return result;
    }

    /// <summary>
    /// Runs afp on each 12-byte element from the start pointer up to, but not including, the
    /// current end pointer. An empty range, where start equals end, returns at once. The loop exits
    /// only when the step lands exactly on the end, so the range must be a whole multiple of 12
    /// bytes.
    /// </summary>
    internal static unsafe void ato(std.hi* s)
    {
        std.ep* ptr = *(std.ep**)((void*)((int)s + 4));
        std.ep* ptr2 = *(std.ep**)s;
        if (ptr2 == ptr)
        {
            return;
        }
        do
        {
            afp(ptr2);
            // The step of 12 bytes is the size of one std.ep element, the same size used by atr
            // and avw.
            ptr2 = (std.ep*)((int)ptr2 + 12);
        }
        while (ptr2 != ptr);
    }

    internal static unsafe std.hi* atp(std.hi* s, std.ep* _Dest, std.fa* _Al_)
    {
        *(int*)s = (int)_Dest;
        *(int*)((void*)((int)s + 4)) = (int)_Dest;
        *(int*)((void*)((int)s + 8)) = (int)_Al_;
        return s;
    }

    /// <summary>
    /// Allocates room for _Count 12-byte elements. 357913941 is the largest count whose 12-byte
    /// product fits in a uint, because 357913941 * 12 = 4294967292. Any larger count reaches va
    /// before the multiply.
    /// </summary>
    internal static unsafe std.ep* atr(std.fa* s, uint _Count)
    {
        if (_Count > 357913941U)
        {
            va();
        }
        uint num = _Count * 12U;
        byte* result = null;
        byte* result2;
        // Requests of 4096 bytes or more go through xt, smaller ones through new. A request of
        // zero bytes yields null. Example: 400 elements make 4800 bytes and go to xt, while 10
        // elements make 120 bytes and go to new.
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (std.ep*)result2;
    }

    /// <summary>
    /// Byte elements need no overflow check, because the count already equals the byte size.
    /// </summary>
    internal static unsafe byte* ats(std.fb* s, uint _Count)
    {
        byte* result = null;
        byte* result2;
        if (_Count >= 4096U)
        {
            result2 = (byte*)xt(_Count);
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
    /// Allocates room for 24-byte elements. 178956970 * 24 = 4294967280 is the last product that
    /// fits in a uint.
    /// </summary>
    internal static unsafe std.br* att(std.fc* s, uint _Count)
    {
        if (_Count > 178956970U)
        {
            va();
        }
        uint num = _Count * 24U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
        }
        else
        {
            if (num != 0U)
            {
                result = (byte*)@new(num);
            }
            result2 = result;
        }
        return (std.br*)result2;
    }

    /// <summary>
    /// Allocates room for 8-byte doubles. The limit 536870911 equals 0xFFFFFFFF / 8, so the product
    /// cannot wrap.
    /// </summary>
    internal static unsafe double* atu(std.fd* s, uint _Count)
    {
        if (_Count > 536870911U)
        {
            va();
        }
        uint num = _Count * 8U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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
    /// Allocates room for 4-byte elements. The limit 1073741823 equals 0xFFFFFFFF / 4. atw, aty and
    /// aub use the same rule.
    /// </summary>
    internal static unsafe float* atv(std.fe* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            va();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe int* atw(std.ff* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            va();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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
    /// Allocates room for 8-byte longs, with the same 536870911 limit as atu.
    /// </summary>
    internal static unsafe long* atx(std.fg* s, uint _Count)
    {
        if (_Count > 536870911U)
        {
            va();
        }
        uint num = _Count * 8U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe uint* aty(std.fh* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            va();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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
    /// Allocates room for 2-byte elements. The limit 2147483647 equals 0xFFFFFFFF / 2. aua and auc
    /// use the same rule.
    /// </summary>
    internal static unsafe ushort* atz(std.fi* s, uint _Count)
    {
        if (_Count > 2147483647U)
        {
            va();
        }
        uint num = _Count * 2U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe short* aua(std.fj* s, uint _Count)
    {
        if (_Count > 2147483647U)
        {
            va();
        }
        uint num = _Count * 2U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe int* aub(std.fk* s, uint _Count)
    {
        if (_Count > 1073741823U)
        {
            va();
        }
        uint num = _Count * 4U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe char* auc(std.cf* s, uint _Count)
    {
        if (_Count > 2147483647U)
        {
            va();
        }
        uint num = _Count * 2U;
        byte* result = null;
        byte* result2;
        if (num >= 4096U)
        {
            result2 = (byte*)xt(num);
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

    internal static unsafe std.ep* aue(std.ep** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Zeroes the three words of the slot at the current end, then moves the end forward by one
    /// 12-byte element. The caller must have reserved that slot in advance, because the end is
    /// advanced without any capacity check.
    /// </summary>
    internal static unsafe void auf(std.hi* s)
    {
        std.ep* ptr = (std.ep*)(*(int*)((void*)((int)s + 4)));
        *(int*)ptr = 0;
        *(int*)((void*)((int)ptr + 4)) = 0;
        *(int*)((void*)((int)ptr + 8)) = 0;
        *(int*)((void*)((int)s + 4)) += 12;
    }

    /// <summary>
    /// Builds a copy of t in the slot at the end through ads, then advances the end by 12 bytes. No
    /// capacity check is made here.
    /// </summary>
    internal static unsafe void aug(std.hi* s, std.ep* t)
    {
        ads(*(std.ep**)((void*)((int)s + 4)), t);
        *(int*)((void*)((int)s + 4)) += 12;
    }

    /// <summary>
    /// Copies the bytes from _First up to _Last into _Dest, allowing overlap. The return value is
    /// the end of the written range. Example: 6 chars is 12 bytes, so the result is _Dest + 12
    /// bytes.
    /// </summary>
    internal static unsafe char* aui(char* _First, char* _Last, char* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (char*)((int)num + (int)_Dest);
    }

    internal static unsafe char* auj(char** _Val)
    {
        return *_Val;
    }

    internal static unsafe byte* auk(byte* _Ptr)
    {
        byte* result = _Ptr;
        return result;
    }

    /// <summary>
    /// Same byte range move for bytes. The pointer difference is in elements, and for bytes that is
    /// equal to the byte count.
    /// </summary>
    internal static unsafe byte* aum(byte* _First, byte* _Last, byte* _Dest)
    {
        uint num = (uint)(_Last - _First);
        memmove(_Dest, _First, (uint)_Last - (uint)_First);
        return (int)num + _Dest;
    }

    internal static unsafe byte* aun(byte** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Copies t into the slot at the end with afg, then advances the end by one 24-byte element.
    /// </summary>
    internal static unsafe void auo(std.hf* s, std.br* t)
    {
        afg(*(std.br**)((void*)((int)s + 4)), t);
        *(int*)((void*)((int)s + 4)) += 24;
    }

    internal static unsafe double* aup(double* _Ptr)
    {
        double* result = _Ptr;
        return result;
    }

    /// <summary>
    /// The size passed to memmove is the raw address difference in bytes, not an element count. The
    /// result is therefore _Dest plus that many bytes. The same holds for auv, auz, avd, avh, avl,
    /// avp and avt.
    /// </summary>
    internal static unsafe double* aur(double* _First, double* _Last, double* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (double*)((int)num + (int)_Dest);
    }

    internal static unsafe double* aus(double** _Val)
    {
        return *_Val;
    }

    internal static unsafe float* aut(float* _Ptr)
    {
        float* result = _Ptr;
        return result;
    }

    internal static unsafe float* auv(float* _First, float* _Last, float* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (float*)((int)num + (int)_Dest);
    }

    internal static unsafe float* auw(float** _Val)
    {
        return *_Val;
    }

    internal static unsafe int* aux(int* _Ptr)
    {
        int* result = _Ptr;
        return result;
    }

    internal static unsafe int* auz(int* _First, int* _Last, int* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (int*)((int)num + (int)_Dest);
    }

    internal static unsafe int* ava(int** _Val)
    {
        return *_Val;
    }

    internal static unsafe long* avb(long* _Ptr)
    {
        long* result = _Ptr;
        return result;
    }

    internal static unsafe long* avd(long* _First, long* _Last, long* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (long*)((int)num + (int)_Dest);
    }

    internal static unsafe long* ave(long** _Val)
    {
        return *_Val;
    }

    internal static unsafe uint* avf(uint* _Ptr)
    {
        uint* result = _Ptr;
        return result;
    }

    internal static unsafe uint* avh(uint* _First, uint* _Last, uint* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (uint*)((int)num + (int)_Dest);
    }

    internal static unsafe uint* avi(uint** _Val)
    {
        return *_Val;
    }

    internal static unsafe ushort* avj(ushort* _Ptr)
    {
        ushort* result = _Ptr;
        return result;
    }

    internal static unsafe ushort* avl(ushort* _First, ushort* _Last, ushort* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (ushort*)((int)num + (int)_Dest);
    }

    internal static unsafe ushort* avm(ushort** _Val)
    {
        return *_Val;
    }

    internal static unsafe short* avn(short* _Ptr)
    {
        short* result = _Ptr;
        return result;
    }

    internal static unsafe short* avp(short* _First, short* _Last, short* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (short*)((int)num + (int)_Dest);
    }

    internal static unsafe short* avq(short** _Val)
    {
        return *_Val;
    }

    internal static unsafe int* avr(int* _Ptr)
    {
        int* result = _Ptr;
        return result;
    }

    internal static unsafe int* avt(int* _First, int* _Last, int* _Dest)
    {
        uint num = (uint)((int)_Last - (int)_First);
        memmove(_Dest, _First, num);
        return (int*)((int)num + (int)_Dest);
    }

    internal static unsafe int* avu(int** _Val)
    {
        return *_Val;
    }

    internal static unsafe char** avv(char** _Arg)
    {
        char** result = _Arg;
        return result;
    }

    /// <summary>
    /// Returns the byte size of _Count 12-byte elements. Any count above 357913941 reaches va
    /// first, because the product would not fit in a uint.
    /// </summary>
    internal static uint avw(uint _Count)
    {
        if (_Count > 357913941U)
        {
            va();
        }
        return _Count * 12U;
    }

    internal static uint avx(uint _Count)
    {
        uint result = _Count;
        return result;
    }

    /// <summary>
    /// Returns the byte size for 24-byte elements, with the same wrap guard as att.
    /// </summary>
    internal static uint avy(uint _Count)
    {
        if (_Count > 178956970U)
        {
            va();
        }
        return _Count * 24U;
    }

    /// <summary>
    /// A shift of 3 multiplies by 8, and the guard keeps the result below 2^32.
    /// </summary>
    internal static uint avz(uint _Count)
    {
        if (_Count > 536870911U)
        {
            va();
        }
        return _Count << 3;
    }

    /// <summary>
    /// A shift of 1 multiplies by 2, for 2-byte elements.
    /// </summary>
    internal static uint awa(uint _Count)
    {
        if (_Count > 2147483647U)
        {
            va();
        }
        return _Count << 1;
    }

    internal static unsafe std.ep* awb(std.ep* _Arg)
    {
        std.ep* result = _Arg;
        return result;
    }

    /// <summary>
    /// Moves t into the slot at the end through brk, which leaves t empty, then advances the end by
    /// 12 bytes.
    /// </summary>
    internal static unsafe void awc(std.hi* s, std.ep* t)
    {
        brk(*(std.ep**)((void*)((int)s + 4)), t);
        *(int*)((void*)((int)s + 4)) += 12;
    }

    /// <summary>
    /// Puts the element into its empty state of three null words.
    /// </summary>
    internal static unsafe void awd(std.fa* __unnamed000, std.ep* _Ptr)
    {
        *(int*)_Ptr = 0;
        *(int*)((void*)((int)_Ptr + 4)) = 0;
        *(int*)((void*)((int)_Ptr + 8)) = 0;
    }

    internal static unsafe std.ep* awe(std.ep* _Arg)
    {
        std.ep* result = _Arg;
        return result;
    }

    internal static unsafe void awf(std.fa* __unnamed000, std.ep* _Ptr, std.ep* s)
    {
        ads(_Ptr, s);
    }

    internal static unsafe char* awg(char* _Arg)
    {
        char* result = _Arg;
        return result;
    }

    internal static unsafe void awh(std.cf* __unnamed000, char* _Ptr, char* s)
    {
        *(short*)_Ptr = *(short*)s;
    }

    internal static unsafe byte* awi(byte* _Arg)
    {
        byte* result = _Arg;
        return result;
    }

    internal static unsafe void awj(std.fb* __unnamed000, byte* _Ptr, byte* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe std.br* awk(std.br* _Arg)
    {
        std.br* result = _Arg;
        return result;
    }

    internal static unsafe void awl(std.fc* __unnamed000, std.br* _Ptr, std.br* s)
    {
        afg(_Ptr, s);
    }

    internal static unsafe double* awm(double* _Arg)
    {
        double* result = _Arg;
        return result;
    }

    internal static unsafe void awn(std.fd* __unnamed000, double* _Ptr, double* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe float* awo(float* _Arg)
    {
        float* result = _Arg;
        return result;
    }

    internal static unsafe void awp(std.fe* __unnamed000, float* _Ptr, float* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe int* awq(int* _Arg)
    {
        int* result = _Arg;
        return result;
    }

    internal static unsafe void awr(std.ff* __unnamed000, int* _Ptr, int* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe long* aws(long* _Arg)
    {
        long* result = _Arg;
        return result;
    }

    internal static unsafe void awt(std.fg* __unnamed000, long* _Ptr, long* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe uint* awu(uint* _Arg)
    {
        uint* result = _Arg;
        return result;
    }

    internal static unsafe void awv(std.fh* __unnamed000, uint* _Ptr, uint* s)
    {
        *(int*)_Ptr = *(int*)s;
    }

    internal static unsafe ushort* aww(ushort* _Arg)
    {
        ushort* result = _Arg;
        return result;
    }

    internal static unsafe void awx(std.fi* __unnamed000, ushort* _Ptr, ushort* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe short* awy(short* _Arg)
    {
        short* result = _Arg;
        return result;
    }

    internal static unsafe void awz(std.fj* __unnamed000, short* _Ptr, short* s)
    {
        *_Ptr = *s;
    }

    internal static unsafe int* axa(int* _Arg)
    {
        int* result = _Arg;
        return result;
    }

    internal static unsafe void axb(std.fk* __unnamed000, int* _Ptr, int* s)
    {
        *_Ptr = *s;
    }

    /// <summary>
    /// Copy constructor for the 12-byte element. The element is set to empty first so that axh
    /// starts from a known state. It is then filled with the bytes from _Right's start up to
    /// _Right's end.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ep* ads(std.ep* s, std.ep* _Right)
    {
        *(int*)s = 0;
        *(int*)((void*)((int)s + 4)) = 0;
        *(int*)((void*)((int)s + 8)) = 0;
        std.ep* ptr = (std.ep*)((int)_Right + 4);
        // The byte count is the end pointer minus the start pointer of _Right, taken from offsets
        // 4 and 0.
        axh(s, *(uint*)ptr - *(uint*)_Right, (byte**)_Right, (byte**)ptr);
        return s;
    }

    internal static unsafe std.fb* axc(std.fb* s, std.fb* _Al)
    {
        std.fb* result = s;
        return result;
    }

    internal static unsafe std.cf* axd(std.cf* s, std.cf* _Al)
    {
        std.cf* result = s;
        return result;
    }

    [SpecialName]
    internal static unsafe std.fb* ala(std.fb* s, std.fb* A_0)
    {
        std.fb* result = s;
        return result;
    }

    internal static unsafe std.ep* axe(std.ep* _Arg)
    {
        std.ep* result = _Arg;
        return result;
    }

    internal static unsafe void axf(std.fa* __unnamed000, std.ep* _Ptr, std.ep* s)
    {
        brk(_Ptr, s);
    }

    internal static unsafe std.fo* axg(std.fo* s, std._One_then_variadic_args_t __unnamed000, std.fb* _Val1)
    {
        *(int*)s = 0;
        *(int*)((void*)((int)s + 4)) = 0;
        *(int*)((void*)((int)s + 8)) = 0;
        return s;
    }

    internal static unsafe void axj(std.hj* s)
    {
        uint num = *(uint*)s;
        if (num != 0U)
        {
            afp((std.ep*)num);
        }
    }

    /// <summary>
    /// A capacity above 2147483647 goes to amn before amo is reached.
    /// </summary>
    internal static unsafe void axk(std.ep* s, uint _Newcapacity)
    {
        if (_Newcapacity > 2147483647U)
        {
            amn();
        }
        amo((std.br*)s, _Newcapacity);
    }

    /// <summary>
    /// Transfers ownership of the three words from _Right to s. _Right ends as three nulls, so only
    /// s releases the buffer afterward. Each word is read before it is cleared.
    /// </summary>
    internal static unsafe std.ep* brk(std.ep* s, std.ep* _Right)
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

    internal static unsafe std.fb* axl(std.fb* _Arg)
    {
        std.fb* result = _Arg;
        return result;
    }

    internal static unsafe byte** axm(byte** _Arg)
    {
        byte** result = _Arg;
        return result;
    }

    /// <summary>
    /// _Al is not used. The copy is a plain overlapping-safe byte move, and the return value is
    /// _Dest plus the byte count.
    /// </summary>
    internal static unsafe byte* axn(byte* _First, byte* _Last, byte* _Dest, std.fb* _Al)
    {
        int num = (int)(_Last - _First);
        memmove(_Dest, _First, (uint)num);
        return num + _Dest;
    }

    internal static unsafe std.fb* axo(std.fb* _Arg)
    {
        std.fb* result = _Arg;
        return result;
    }

    /// <summary>
    /// Swaps in a new pointer value and returns the one it replaced. The caller then owns the
    /// returned pointer.
    /// </summary>
    internal static unsafe byte* axp(byte** _Val, void** _New_val)
    {
        byte* result = *(byte**)_Val;
        *(int*)_Val = (int)(*_New_val);
        return result;
    }

    internal static unsafe std.fo* axq(std.fo* s, std._One_then_variadic_args_t __unnamed000, std.fb* _Val1, byte** t, byte** @as, byte** by)
    {
        *(int*)s = (int)(*t);
        *(int*)((void*)((int)s + 4)) = (int)(*@as);
        *(int*)((void*)((int)s + 8)) = (int)(*by);
        return s;
    }

    /// <summary>
    /// Stores the three pointers: first at offset 0, last at offset 4, end at offset 8.
    /// </summary>
    internal static unsafe std.gc* aky(std.gc* s, byte* _First, byte* _Last, byte* _End)
    {
        *(int*)s = (int)_First;
        *(int*)((void*)((int)s + 4)) = (int)_Last;
        *(int*)((void*)((int)s + 8)) = (int)_End;
        return s;
    }

    internal static unsafe byte** axr(byte** _Arg)
    {
        byte** result = _Arg;
        return result;
    }

    /// <summary>
    /// Placement form that returns _Where unchanged, so no memory is allocated here. The overloads
    /// at 1264, 1269 and 1274 behave the same way.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, ae.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe DotNetInvokerNS.IDotNetInvoker* CreateDotNetInvoker()
    {
        return bmo();
    }

    /// <summary>
    /// Hands back the held pointer and clears the slot, so ayd later passes null to bpr rather than
    /// the pointer that was returned.
    /// </summary>
    internal static unsafe sbyte* ayb(msclr.interop.details.ia* s)
    {
        sbyte* result = *(sbyte**)s;
        *(int*)s = 0;
        return result;
    }

    internal static unsafe sbyte* ayc(msclr.interop.details.ia* s)
    {
        return *(sbyte**)s;
    }

    internal static unsafe void ayd(msclr.interop.details.ia* s)
    {
        bpr(*(void**)s);
    }

    /// <summary>
    /// Stores the result of bps(_size) in the first word of s.
    /// </summary>
    internal static unsafe msclr.interop.details.ia* aye(msclr.interop.details.ia* s, uint _size)
    {
        *(int*)s = (int)bps(_size);
        return s;
    }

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
    /// bci is placed in a new CCSValue.
    /// </summary>
    internal static unsafe DotNetInvokerNS.ICSValue ayi(DotNetNS.IPBValue* pPBValue)
    {
        DotNetInvokerNS.ICSValue icsvalue = null;
        if (pPBValue == null)
        {
            return icsvalue;
        }
        icsvalue = new DotNetInvokerNS.CCSValue();
        object csValue = bci(pPBValue);
        icsvalue.SetValue(csValue);
        return icsvalue;
    }

    /// <summary>
    /// objValue must be an Array, because the cast throws otherwise. Only rank 1 and rank 2 are
    /// converted. Any other rank returns without writing to pPBValue.
    /// </summary>
    internal static unsafe void ayl(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        Array array = (Array)objValue;
        int rank = array.Rank;
        if (1 == rank)
        {
            aym(objValue, pPBValue);
            return;
        }
        if (2 == rank)
        {
            ayn(objValue, pPBValue);
        }
    }

    /// <summary>
    /// Matching is on the exact runtime type, so an array of a derived element type finds no
    /// branch. A type that matches no branch leaves pPBValue untouched.
    /// </summary>
    internal static unsafe void aym(object objValue, DotNetNS.IPBValue* pPBValue)
    {
        Type type = objValue.GetType();
        if (type == typeof(DateTime?[]))
        {
            bbc(objValue, pPBValue);
            return;
        }
        if (type == typeof(byte?[]))
        {
            azz(objValue, pPBValue);
            return;
        }
        if (type == typeof(byte[]))
        {
            bcn(objValue, pPBValue);
            return;
        }
        // A byte[][] array is a one-dimensional array whose elements are byte arrays, so it is
        // handled here and not by the rank-2 path.
        if (type == typeof(byte[][]))
        {
            bbv(objValue, pPBValue);
            return;
        }
        if (type == typeof(char?[]))
        {
            bbh(objValue, pPBValue);
            return;
        }
        if (type == typeof(short?[]))
        {
            bab(objValue, pPBValue);
            return;
        }
        if (type == typeof(ushort?[]))
        {
            bad(objValue, pPBValue);
            return;
        }
        if (type == typeof(int?[]))
        {
            baf(objValue, pPBValue);
            return;
        }
        if (type == typeof(uint?[]))
        {
            bah(objValue, pPBValue);
            return;
        }
        if (type == typeof(long?[]))
        {
            baj(objValue, pPBValue);
            return;
        }
        if (type == typeof(ulong?[]))
        {
            bak(objValue, pPBValue);
            return;
        }
        if (type == typeof(float?[]))
        {
            ban(objValue, pPBValue);
            return;
        }
        if (type == typeof(double?[]))
        {
            bap(objValue, pPBValue);
            return;
        }
        if (type == typeof(decimal?[]))
        {
            bat(objValue, pPBValue);
            return;
        }
        if (type == typeof(string[]))
        {
            bar(objValue, pPBValue);
            return;
        }
        if (type == typeof(bool?[]))
        {
            azx(objValue, pPBValue);
            return;
        }
        if (type == typeof(DateTime[]))
        {
            bcy(objValue, pPBValue);
            return;
        }
        if (type == typeof(char[]))
        {
            bcz(objValue, pPBValue);
            return;
        }
        if (type == typeof(short[]))
        {
            bco(objValue, pPBValue);
            return;
        }
        if (type == typeof(ushort[]))
        {
            bcp(objValue, pPBValue);
            return;
        }
        if (type == typeof(int[]))
        {
            bcq(objValue, pPBValue);
            return;
        }
        if (type == typeof(uint[]))
        {
            bcr(objValue, pPBValue);
            return;
        }
        if (type == typeof(long[]))
        {
            bcs(objValue, pPBValue);
            return;
        }
        if (type == typeof(ulong[]))
        {
            bct(objValue, pPBValue);
            return;
        }
        if (type == typeof(float[]))
        {
            bcu(objValue, pPBValue);
            return;
        }
        if (type == typeof(double[]))
        {
            bcv(objValue, pPBValue);
            return;
        }
        if (type == typeof(decimal[]))
        {
            bcx(objValue, pPBValue);
            return;
        }
        if (type == typeof(bool[]))
        {
            bcm(objValue, pPBValue);
        }
    }
}
