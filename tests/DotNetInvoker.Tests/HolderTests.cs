using System;
using System.Collections.Generic;
using System.Linq;
using DotNetNS;
using Xunit;
using M = Module1;

public unsafe class HolderTests
{
    delegate void Push(CPBValue* src, void* v, int i);
    delegate void SetS(CPBValue* s);
    delegate int GetS(CPBValue* s); // 1: value read back, 0: refused with the output untouched, -1: wrong

    // Set, Mat and Read are the array setter, matrix setter and array getter, as void* (see DESIGN.md).
    class Kind { public int Code, Off, Size; public Push P; public void* Set, Mat, Read; public SetS Put; public GetS Get; }

    static int Word(void* s, int off) => *(int*)((byte*)s + off);
    static int Item(void* vector, int i) => Word((void*)Word(vector, 0), i * 4);
    static string Str(std.br* s) => new string(M.StringText(s), 0, Word(s, 16));
    static string T(int i) => new string((char)('a' + i), i % 7 * 3); // 0 to 18 chars
    static int R(int r, bool untouched, bool matched) => r == 0 && untouched ? 0 : r == 1 && matched ? 1 : -1;
    static int Rd<T>(delegate*<CPBValue*, T*, int> get, CPBValue* s, T want) where T : unmanaged
    {
        T x = default;
        int r = get(s, &x);
        return R(r, x.Equals(default(T)), x.Equals(want));
    }

    // Compares two vectors item by item: 24-byte items as strings, 12-byte items as blobs.
    static bool Same(void* a, void* b, int size)
    {
        int n = Word(a, 4) - Word(a, 0);
        if (n != Word(b, 4) - Word(b, 0)) return false;
        for (int i = 0; i < n; i += size == 24 || size == 12 ? size : 1)
        {
            byte* x = (byte*)Word(a, 0) + i, y = (byte*)Word(b, 0) + i;
            if (size == 24 ? Str((std.br*)x) != Str((std.br*)y) : size == 12 ? !Same(x, y, 1) : *x != *y) return false;
        }
        return true;
    }

    static void SetP(CPBValue* s, int c, char* t) =>
        (c == 6 ? &M.SetString : c == 5 ? &M.SetType5Text : c == 12 ? &M.SetType12Text : c == 13 ? (delegate*<CPBValue*, char*, int, void>)&M.SetType13Text : &M.SetType14Text)(s, t, 1);
    static void SetT(CPBValue* s, int code, string text) { fixed (char* t = text) SetP(s, code, t); }
    static char* GetP(CPBValue* s, int c, out int r)
    {
        char* p = (char*)1;
        r = (c == 6 ? &M.GetString : c == 5 ? &M.GetType5Text : c == 12 ? &M.GetType12Text : c == 13 ? (delegate*<CPBValue*, char**, int>)&M.GetType13Text : &M.GetType14Text)(s, &p);
        return p;
    }
    static int GetT(CPBValue* s, int code, string text) { char* p = GetP(s, code, out int r); return R(r, p == (char*)1, r == 1 && new string(p) == text); }

    static Kind A<V>(int code, int off, int size, delegate*<CPBValue*, V*, int, void> set, delegate*<CPBValue*, V*, uint, uint, int, void> mat,
        delegate*<CPBValue*, V**, int> read, Push p) where V : unmanaged => new Kind { Code = code, Off = off, Size = size, P = p, Set = set, Mat = mat, Read = read };
    static void Set(Kind k, CPBValue* s, void* v, int r) => ((delegate*<CPBValue*, void*, int, void>)k.Set)(s, v, r);
    static int Read(Kind k, CPBValue* s, void** pp) => ((delegate*<CPBValue*, void**, int>)k.Read)(s, pp);
    static Kind S(int code, SetS set, GetS get) => new Kind { Code = code, Put = set, Get = get };
    static Kind Tx(int code, string text) => S(code, s => SetT(s, code, text), s => GetT(s, code, text));
    static void PushText(CPBValue* h, void* v, int i) { SetT(h, 6, T(i)); M.bdw((std.er*)v, (std.br*)((byte*)h + 255)); }

    static readonly Kind[] Arrays =
    {
        A<std.ej>(1, 46, 2, &M.yh, &M.yj, &M.yi, (h, v, i) => { short x = (short)(i * 1000 - 2500); M.bej((std.ej*)v, &x); }),
        A<std.ek>(9, 60, 2, &M.yn, &M.yp, &M.yo, (h, v, i) => { ushort x = (ushort)(60000 + i); M.beh((std.ek*)v, &x); }),
        A<std.el>(2, 76, 4, &M.yt, &M.SetType2Matrix, &M.yu, (h, v, i) => { int x = i * -70001; M.bel((std.el*)v, &x); }),
        A<std.em>(10, 92, 4, &M.SetUInt32Array, &M.SetUInt32Matrix, &M.GetUInt32Array, (h, v, i) => { uint x = 4000000000u + (uint)i; M.bef((std.em*)v, &x); }),
        A<std.en>(20, 112, 8, &M.SetInt64Array, &M.SetInt64Matrix, &M.GetInt64Array, (h, v, i) => { long x = (long)i << 40 | 7; M.bed((std.en*)v, &x); }),
        // The int vector at +128 has the 4-byte layout of el, so bel builds it.
        A<std.eo>(19, 128, 4, &M.SetInt32Array, &M.SetInt32Matrix, &M.GetInt32Array, (h, v, i) => { int x = i * 12345; M.bel((std.el*)v, &x); }),
        A<std.es>(3, 144, 4, &M.SetSingleArray, &M.SetSingleMatrix, &M.GetSingleArray, (h, v, i) => { float x = i * 1.5f; M.bea((std.es*)v, &x); }),
        A<std.et>(4, 164, 8, &M.SetDoubleArray, &M.SetDoubleMatrix, &M.GetDoubleArray, (h, v, i) => { double x = i / 3.0; M.bdy((std.et*)v, &x); }),
        A<std.el>(7, 216, 4, &M.SetBooleanArray, &M.SetBooleanMatrix, &M.GetBooleanArray, (h, v, i) => { int x = i & 1; M.bel((std.el*)v, &x); }),
        A<std.ep>(21, 229, 1, &M.SetByteArray, &M.SetByteMatrix, &M.GetByteArray, (h, v, i) => { byte x = (byte)(250 + i); M.bdu((std.ep*)v, &x); }),
        A<std.eq>(18, 243, 2, &M.SetCharArray, &M.SetCharMatrix, &M.GetCharArray, (h, v, i) => { char x = (char)(0x4E00 + i); M.bds((std.eq*)v, &x); }),
        A<std.er>(6, 279, 24, &M.SetStringArray, &M.SetStringMatrix, &M.GetStringArray, PushText),
        A<std.er>(5, 200, 24, &M.SetType5TextArray, &M.SetType5TextMatrix, &M.GetType5TextArray, PushText),
        A<std.er>(12, 351, 24, &M.SetType12TextArray, &M.SetType12TextMatrix, &M.GetType12TextArray, PushText),
        A<std.er>(13, 387, 24, &M.SetType13TextArray, &M.SetType13TextMatrix, &M.GetType13TextArray, PushText),
        A<std.er>(14, 315, 24, &M.SetType14TextArray, &M.SetType14TextMatrix, &M.GetType14TextArray, PushText),
        // Blob i is the scratch byte vector at +399 after i + 1 pushes.
        A<std.eu>(11, 411, 12, &M.SetBlobArray, &M.SetBlobMatrix, &M.GetBlobArray, (h, v, i) => { byte b = (byte)(i * 9); M.bdu((std.ep*)((byte*)h + 399), &b); M.bdq((std.eu*)v, (std.ep*)((byte*)h + 399)); }),
    };

    static readonly Kind[] Scalars =
    {
        S(1, s => M.yf(s, -12, 1), s => Rd<short>(&M.yg, s, -12)),
        S(9, s => M.yl(s, 60001, 1), s => Rd<ushort>(&M.ym, s, 60001)),
        S(2, s => M.yr(s, -70000, 1), s => Rd<int>(&M.ys, s, -70000)),
        S(10, s => M.SetUInt32(s, 4000000001u, 1), s => Rd<uint>(&M.GetUInt32, s, 4000000001u)),
        S(20, s => M.SetInt64(s, -5000000000000L, 1), s => Rd<long>(&M.GetInt64, s, -5000000000000L)),
        S(19, s => M.SetInt32(s, 123456, 1), s => Rd<int>(&M.GetInt32, s, 123456)),
        S(3, s => M.SetSingle(s, 1.25f, 1), s => Rd<float>(&M.GetSingle, s, 1.25f)),
        S(4, s => M.SetDouble(s, -2.5e300, 1), s => Rd<double>(&M.GetDouble, s, -2.5e300)),
        S(7, s => M.SetBoolean(s, 1, 1), s => Rd<int>(&M.GetBoolean, s, 1)),
        S(21, s => M.SetByte(s, 201, 1), s => Rd<byte>(&M.GetByte, s, 201)),
        S(18, s => M.SetChar(s, '\u4E2D', 1), s => Rd<char>(&M.GetChar, s, '\u4E2D')),
        S(11, s => { for (byte b = 1; b < 4; b++) M.bdu((std.ep*)((byte*)s + 229), &b); M.SetBlob(s, (std.ep*)((byte*)s + 229), 1); },
            s => { std.ep* p = (std.ep*)1; int r = M.GetBlob(s, &p); return R(r, p == (std.ep*)1, r == 1 && p == (byte*)s + 399 && Same(p, (byte*)s + 229, 1) && Word(p, 4) - Word(p, 0) == 3); }),
        Tx(6, "six"), Tx(5, "1.5"), Tx(12, ""), Tx(13, "13:00"), Tx(14, "7 chars"),
        S(16539, s => { long[] v = { 3, 42 }; fixed (long* p = v) M.SetSqlca(s, (tagVARIANT*)p); },
            s => { tagVARIANT* p = (tagVARIANT*)1; int r = M.GetSqlca(s, &p); return R(r, p == (tagVARIANT*)1, r == 1 && *(short*)p == 3 && Word(p, 8) == 42); }),
        S(16749, s => M.SetUInt64Value(s, 0xFEDCBA9876543210UL, 1), s => M.GetUInt64Value(s) == 0xFEDCBA9876543210UL ? 1 : -1),
    };

    public static IEnumerable<object[]> ArrayCodes => Arrays.Select(k => new object[] { k.Code });

    [Fact]
    public void StringVectorAppendsCopiesOfItsOwnItemsAcrossGrowth()
    {
        CPBValue* h = M.CreateValue();
        std.er* v = (std.er*)((byte*)h + 279);
        SetT(h, 6, "first item, on the heap");
        M.bdw(v, (std.br*)((byte*)h + 255));
        for (int i = 1; i < 8; i++)
        {
            // Each source is an item of v, so a full vector must copy it before freeing the old storage.
            if (i % 2 == 0) Assert.True(M.bey(v, M.bdv(v, (uint)i - 1)) == M.bdv(v, (uint)i)); else M.bdw(v, M.bdv(v, 0));
        }
        Assert.Equal(8u, M.StringVectorSize(v));
        for (uint i = 0; i < 8; i++) Assert.Equal("first item, on the heap", Str(M.bdv(v, i)));
        Assert.True(M.StringText(M.bdv(v, 0)) != M.StringText(M.bdv(v, 7)));
        M.DestroyValue(h);
    }

    [Theory]
    [InlineData(6)] [InlineData(5)] [InlineData(12)] [InlineData(13)] [InlineData(14)]
    public void TextSetterKeepsLongThenShortTextAndItsOwnSuffix(int code)
    {
        CPBValue* s = M.CreateValue();
        SetT(s, code, "2024-01-31 23:59:59.1234567");
        Assert.Equal(1, GetT(s, code, "2024-01-31 23:59:59.1234567"));
        SetT(s, code, "short");
        Assert.Equal(1, GetT(s, code, "short"));
        SetP(s, code, GetP(s, code, out _) + 2);
        Assert.Equal(1, GetT(s, code, "ort"));
        M.DestroyValue(s);
    }

    [Fact]
    public void EveryScalarReadsBackAndEveryOtherCodesGetterRefuses()
    {
        foreach (var k in Scalars)
        {
            CPBValue* s = M.CreateValue();
            M.SetNull(s);
            M.SetIsArray(s, 1);
            k.Put(s);
            Assert.Equal(new[] { k.Code, k.Code == 16539 ? 0 : 1, 0, 0, 1 }, new[] { M.GetValueType(s), Word(s, 8), Word(s, 12), Word(s, 16), k.Get(s) });
            // 16749 has no type check, so its getter is not asked to refuse.
            foreach (var o in Scalars.Where(o => o.Code != k.Code && o.Code != 16749)) Assert.True(o.Get(s) == 0, o.Code + " read a " + k.Code);
            M.DestroyValue(s);
        }
    }

    [Theory]
    [MemberData(nameof(ArrayCodes))]
    public void ArrayAndMatrixKeepItemsShapeAndTheirOwnBuffer(int code)
    {
        Kind k = Arrays.First(x => x.Code == code), other = Arrays.First(x => x.Code != code);
        CPBValue* six = M.CreateValue(), three = M.CreateValue(), s = M.CreateValue();
        void* v = (byte*)six + k.Off, w = (byte*)three + k.Off, slot = (byte*)s + k.Off, got = null, untouched = (void*)1;
        for (int i = 0; i < 6; i++) k.P(six, v, i);
        for (int i = 10; i < 13; i++) k.P(three, w, i);
        M.SetNull(s);
        Set(k, s, v, 1); // new storage
        int read = Read(k, s, &got), refused = Read(other, s, &untouched);
        Assert.Equal(new[] { 6 * k.Size, 3 * k.Size, code, 1, 0, 1, 1, 1, 0 },
            new[] { Word(v, 4) - Word(v, 0), Word(w, 4) - Word(w, 0), Word(s, 4), Word(s, 8), Word(s, 12), Word(s, 16), Word(s, 20), read, refused });
        Assert.True(got == slot && untouched == (void*)1 && Same(slot, v, k.Size));
        ((delegate*<CPBValue*, void*, uint, uint, int, void>)k.Mat)(s, w, 1, 3, 0); // fewer items, in place
        Assert.Equal(new[] { code, 0, 1, 2, 1, 3 }, new[] { Word(s, 4), Word(s, 8), Word(s, 16), Word(s, 20), (int)M.GetRows(s), (int)M.GetCols(s) });
        Assert.True(Same(slot, w, k.Size));
        Set(k, s, v, 0); // more items, within capacity
        Assert.True(Same(slot, v, k.Size));
        Set(k, s, slot, 0);
        Assert.True(Same(slot, v, k.Size));
        M.DestroyValue(six);
        M.DestroyValue(three);
        M.DestroyValue(s);
    }

    [Fact]
    public void ItemListHoldsNestedHoldersAndNulls()
    {
        CPBValue* s = M.CreateValue(), src = M.CreateValue(), a = M.CreateValue(), b = M.CreateValue();
        M.SetInt32(a, 7, 0);
        SetT(b, 6, "nested text on the heap");
        foreach (int h in new[] { (int)a, 0, (int)b }) { int x = h; M.bel((std.el*)((byte*)src + 76), &x); }
        M.SetArrayValue(s, (std.el*)((byte*)src + 76));
        std.el* list = (std.el*)1;
        Assert.Equal(0, M.GetArrayValue(s, &list));
        Assert.True(list == (std.el*)1);
        M.InitArrayValue(s, 2, 0, 0, 1, 3, 0);
        M.SetArrayValue(s, (std.el*)((byte*)s + 32));
        Assert.Equal(new[] { 1, 3, (int)a, 0, (int)b }, new[] { M.GetArrayValue(s, &list), (int)M.ValueVectorSize(list), Item(list, 0), Item(list, 1), Item(list, 2) });
        Assert.True(list == (byte*)s + 32 && GetT(b, 6, "nested text on the heap") == 1);
        M.DestroyValue(src);
        M.DestroyValue(s);
    }
}
