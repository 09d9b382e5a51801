/*
 * Round-trips .NET values through a native value holder from Module1, checking the type code,
 * shape and null marks the holder records. Each test creates a holder, fills it with
 * SetObjectValue or SetObjectArrayOrMatrix, reads it back with GetObjectValue and destroys it in a
 * finally block. Array cases come from a table of six-item samples per element kind, which is
 * expanded into 1-D, 2 x 3 and nullable forms. Further facts cover invariant decimal and date
 * texts, a VARIANT stored into a property, and objects that travel as instance handles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using DotNetNS;
using Xunit;
using M = Module1;

public unsafe class ConversionTests
{
    /// <summary>
    /// 1234560 ticks is 0.123456 s, so DayText ends in .123456 and needs all six fractional digits.
    /// </summary>
    static readonly DateTime Day = new DateTime(2024, 2, 29, 23, 59, 58).AddTicks(1234560);
    const string DayText = "2024-02-29 23:59:58.123456";

    // One 1-D sample of six per element kind, what GetObjectValue gives back for it, and its type code. The
    // matrix (2 x 3) and nullable forms are made from these.
    static readonly (Array Sent, Array Back, int Code)[] Kinds =
    {
        (new short[] { short.MinValue, -2, 0, 3, 400, short.MaxValue }, null, 1),
        (new ushort[] { 0, 1, 2, 300, 40000, ushort.MaxValue }, null, 9),
        (new[] { int.MinValue, -70001, 0, 5, 123456, int.MaxValue }, null, 2),
        (new[] { 0u, 1u, 2u, 70000u, 4000000000u, uint.MaxValue }, null, 10),
        (new[] { long.MinValue, -5000000000000L, 0L, 6L, 1L << 40, long.MaxValue }, null, 20),
        (new[] { 0UL, 1UL, 2UL, (ulong)long.MaxValue, (ulong)long.MaxValue + 1, ulong.MaxValue },
            new[] { 0L, 1L, 2L, long.MaxValue, long.MinValue, -1L }, 20),
        (new[] { float.MinValue, -1.25f, 0f, 0.5f, 3e10f, float.MaxValue }, null, 3),
        (new[] { double.MinValue, -2.5e300, 0d, 1 / 3d, 7e-300, double.MaxValue }, null, 4),
        (new[] { true, false, false, true, true, false }, null, 7),
        (new[] { 'a', '\0', 'Z', '\u4E2D', '7', '\uFFFF' }, null, 18),
        (new byte[] { 0, 1, 2, 127, 200, 255 }, null, 21),
        (new[] { "", "six", "seven c", "eight ch", "a text with more than seven chars", "\u4E2D" }, null, 6),
        (new[] { decimal.MinValue, -1234.5m, 0m, 0.0001m, 1.10m, decimal.MaxValue }, null, 5),
        (new[] { DateTime.MinValue, Day, Day.Date, new DateTime(1900, 1, 1, 0, 0, 0, 1), Day.AddYears(-100),
            new DateTime(9999, 12, 31, 23, 59, 59) }, null, 14),
    };

    /// <summary>
    /// Item i goes to row i / 3, column i % 3, so item 4 lands at [1, 1]; only the first six items
    /// are read.
    /// </summary>
    static Array Matrix(Array a)
    {
        Array m = Array.CreateInstance(a.GetType().GetElementType(), 2, 3);
        for (int i = 0; i < 6; i++) m.SetValue(a.GetValue(i), i / 3, i % 3);
        return m;
    }

    // The same items as an array of the nullable type, with item 1 null.
    static Array WithNull(Array a)
    {
        // Nullable<T> needs a value type, so Arrays calls this only for value-type samples.
        Array n = Array.CreateInstance(typeof(Nullable<>).MakeGenericType(a.GetType().GetElementType()), a.Length);
        for (int i = 0; i < a.Length; i++) n.SetValue(i == 1 ? null : a.GetValue(i), i);
        return n;
    }

    /// <summary>
    /// Back falls back to Sent where the table leaves it null, so only the ulong rows expect other
    /// values: the long with the same bits, e.g. (ulong)long.MaxValue + 1 as long.MinValue and
    /// ulong.MaxValue as -1.
    /// </summary>
    public static IEnumerable<object[]> Arrays()
    {
        foreach (var (sent, back, code) in Kinds)
        {
            yield return new object[] { sent, back ?? sent, code };
            yield return new object[] { Matrix(sent), Matrix(back ?? sent), code };
            if (sent.GetType().GetElementType().IsValueType)
            {
                yield return new object[] { WithNull(sent), WithNull(back ?? sent), code };
                yield return new object[] { Matrix(WithNull(sent)), Matrix(WithNull(back ?? sent)), code };
            }
        }
        // The 5000-byte blob is stored through AllocateAligned.
        byte[][] blobs = { new byte[] { 1, 2, 3 }, new byte[0], Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray(),
            new byte[] { 255 }, new byte[] { 0, 0 }, new byte[] { 9 } };
        // Blobs of 3, 0, 5000, 1, 2 and 1 bytes as code 11; byte[] is a reference type, so these
        // get no nullable rows.
        yield return new object[] { blobs, blobs, 11 };
        yield return new object[] { Matrix(blobs), Matrix(blobs), 11 };
    }

    [Theory, MemberData(nameof(Arrays))]
    public void ArrayComesBackThroughAylAndBci(Array sent, Array back, int code)
    {
        CPBValue* h = M.CreateValue();
        try
        {
            M.SetObjectArrayOrMatrix(sent, (IPBValue*)h);
            Assert.Equal(code, M.GetValueType(h));
            Assert.Equal(sent.Rank, M.GetArrayDimension(h));
            if (sent.Rank == 2)
            {
                Assert.Equal(new[] { 2u, 3u }, new[] { M.GetRows(h), M.GetCols(h) });
            }
            // WithNull put the null at item 1, which Matrix places at row 0, column 1, so for the
            // matrix the vector's item 1 is the null one only if cells are listed row by row.
            if (Nullable.GetUnderlyingType(sent.GetType().GetElementType()) != null)
            {
                // The null element is an item holder with its null word and the type code set.
                std.ValueVector* items = null;
                M.GetArrayValue(h, &items);
                Assert.Equal((uint)sent.Length, M.ValueVectorSize(items));
                CPBValue* item = (CPBValue*)*M.ValueVectorItemAt(items, 1);
                Assert.Equal(new[] { 1, code }, new[] { M.GetIsNull(item), M.GetValueType(item) });
            }
            // The result must match in runtime type, per-dimension lengths and items in
            // enumeration order, so nullable samples must come back as nullable arrays and
            // matrices as matrices.
            Array got = (Array)M.GetObjectValue((IPBValue*)h);
            Assert.Equal(back.GetType(), got.GetType());
            Assert.Equal(Enumerable.Range(0, back.Rank).Select(back.GetLength), Enumerable.Range(0, got.Rank).Select(got.GetLength));
            Assert.Equal(back.Cast<object>(), got.Cast<object>());
        }
        finally
        {
            M.DestroyValue(h);
        }
    }

    /// <summary>
    /// As with arrays, ulong.MaxValue - 1 comes back as -2L; an int[] given to SetObjectValue
    /// reports code 2, and null gives code 0.
    /// </summary>
    public static IEnumerable<object[]> Scalars() => new[]
    {
        new object[] { (short)-12, (short)-12, 1 },
        new object[] { (ushort)60001, (ushort)60001, 9 },
        new object[] { -70000, -70000, 2 },
        new object[] { 4000000001u, 4000000001u, 10 },
        new object[] { -5000000000000L, -5000000000000L, 20 },
        new object[] { ulong.MaxValue - 1, -2L, 20 },
        new object[] { 1.25f, 1.25f, 3 },
        new object[] { -2.5e300, -2.5e300, 4 },
        new object[] { true, true, 7 },
        new object[] { (byte)201, (byte)201, 21 },
        new object[] { '\u4E2D', '\u4E2D', 18 },
        new object[] { "a text with more than seven chars", "a text with more than seven chars", 6 },
        new object[] { -1234.5m, -1234.5m, 5 },
        new object[] { Day, Day, 14 },
        new object[] { new[] { 1, 2 }, new[] { 1, 2 }, 2 },
        new object[] { null, null, 0 },
    };

    [Theory, MemberData(nameof(Scalars))]
    public void ValueComesBackThroughSetObjectValueAndBci(object sent, object back, int code)
    {
        CPBValue* h = M.CreateValue();
        try
        {
            M.SetObjectValue(sent, (IPBValue*)h);
            // The null flag must be 1 only for the null row.
            Assert.Equal(new[] { code, sent == null ? 1 : 0 }, new[] { M.GetValueType(h), M.GetIsNull(h) });
            Assert.Equal(back, M.GetObjectValue((IPBValue*)h));
        }
        finally
        {
            M.DestroyValue(h);
        }
    }

    [Fact]
    public void DecimalAndDateTimeTravelAsInvariantTexts()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // Under de-DE, -1234.5 would print with a decimal comma, so the expected texts show that
        // the holder's texts do not follow the thread's culture; the finally block restores it.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        CPBValue* h = M.CreateValue();
        try
        {
            char* text;
            M.SetObjectValue(-1234.5m, (IPBValue*)h);
            M.GetType5Text(h, &text);
            Assert.Equal("-1234.5", new string(text));
            M.SetObjectValue(Day, (IPBValue*)h);
            M.GetType14Text(h, &text);
            Assert.Equal(DayText, new string(text));
            // Codes 12 and 13 read back as DateTime too.
            fixed (char* t = DayText)
            {
                M.SetType12Text(h, t, 0);
                Assert.Equal(Day, M.GetObjectValue((IPBValue*)h));
                M.SetType13Text(h, t, 0);
                Assert.Equal(Day, M.GetObjectValue((IPBValue*)h));
            }
        }
        finally
        {
            M.DestroyValue(h);
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SqlcaArrivesInAnObjectPropertyAsItsVariantsValue()
    {
        ulong gadget = DotNetInvoker.Tests.Invoker.NewGadget(0, out _);
        CPBValue* h = M.CreateValue();
        long[] variant = { 3, 42 }; // VT_I4 and its value
        fixed (long* p = variant)
        {
            // The two longs lay out a VARIANT: type tag in the word at offset 0, value at offset
            // 8.
            M.SetSqlca(h, (tagVARIANT*)p);
        }
        // The holder is destroyed before Tag is read, so the object must keep 42 on its own.
        Assert.Equal(1, DotNetInvoker.Tests.Invoker.SetProperty(gadget, "Tag", h));
        M.DestroyValue(h);
        Assert.Equal(42, DotNetInvoker.Tests.Invoker.Read(gadget).Tag);
    }

    [Fact]
    public void OtherObjectTravelsAsHandle()
    {
        object sent = new StringBuilder("kept");
        CPBValue* h = M.CreateValue();
        try
        {
            M.SetObjectValue(sent, (IPBValue*)h);
            // A StringBuilder has no code of its own, so it travels as code 16749 and must come
            // back as the same instance, not a copy.
            Assert.Equal(16749, M.GetValueType(h));
            Assert.Same(sent, M.GetObjectValue((IPBValue*)h));
        }
        finally
        {
            // The holder's 64-bit value is the instance manager's key for the object, removed here
            // before the holder is destroyed.
            DotNetInvokerNS.CRealInstanceManager.Remove(M.GetUInt64Value(h));
            M.DestroyValue(h);
        }
    }
}
