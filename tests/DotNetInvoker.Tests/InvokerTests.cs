/*
 * Tests the invoker returned by CreateDotNetInvoker by calling its function-table slots directly:
 * loading assemblies, creating objects, writing properties and array elements, registering ids,
 * cleanup and unloading. Invoker wraps each slot, turns .NET values into holders with
 * SetObjectValue and destroys every holder it made once the call returns. Gadget is the class
 * loaded from this test assembly; most tests run in modes 0 and 1, and mode 1 objects live in the
 * separate domain that UnLoad ends. Results are checked as status codes, error texts from the text
 * slots, and Gadget copies read through the instance manager.
 */
using System;
using DotNetInvokerNS;
using DotNetNS;
using Xunit;

// UnLoad ends the separate domain that other tests' objects live in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DotNetInvoker.Tests
{
    /// <summary>
    /// The class the tests load from this assembly. Serializable, so a test can read a copy of an
    /// instance that lives in the separate domain.
    /// </summary>
    [Serializable]
    public class Gadget
    {
        /// <summary>
        /// Create passes "g" and an int 7 here, so the int must be widened to long.
        /// </summary>
        public Gadget(string name, long size) { Name = name; Size = size; }
        public string Name { get; set; }
        public long Size { get; set; }
        public bool On { get; set; }
        public DateTime Made { get; set; }
        public decimal Price { get; set; }
        public object Tag { get; set; }
        public long[] Sizes { get; set; } = { 1, 2, 3 };
        public double[,] Grid { get; set; } = { { 1, 2 }, { 3, 4 } };
        public int Id { get { return 1; } }
        /// <summary>
        /// A write-only setter that always throws, with the value in its message, for the
        /// error-text test.
        /// </summary>
        public int Fragile { set { throw new InvalidOperationException("fragile " + value); } }
        /// <summary>
        /// Five items of different kinds; the last has no value code and comes back as a handle.
        /// </summary>
        public object[] Items { get; } = { 5, "five", new[] { 1, 2 }, new[,] { { 1 }, { 2 } }, new System.Text.StringBuilder() };
    }

    /// <summary>
    /// Every call goes through the function table of the invoker that CreateDotNetInvoker returns.
    /// </summary>
    internal static unsafe class Invoker
    {
        /// <summary>
        /// Created once and shared by every test in the process.
        /// </summary>
        private static readonly CDotNetInvoker* s_invoker = (CDotNetInvoker*)Module1.CreateDotNetInvoker();
        /// <summary>
        /// The invoker's first 4-byte word is the address of its function table; each wrapper below
        /// casts one slot to the signature it needs.
        /// </summary>
        private static void** Table { get { return (void**)*(int*)s_invoker; } }
        public static readonly string GadgetPath = typeof(Gadget).Assembly.Location;

        /// <summary>
        /// Slot 0 makes an empty assembly handle and slot 5 an empty object handle for Create to
        /// fill.
        /// </summary>
        public static ulong NewAssembly() { return ((delegate*<CDotNetInvoker*, ulong>)Table[0])(s_invoker); }
        public static ulong NewObject() { return ((delegate*<CDotNetInvoker*, ulong>)Table[5])(s_invoker); }
        public static void Drop(ulong assembly) { ((delegate*<CDotNetInvoker*, ulong, void>)Table[1])(s_invoker, assembly); }
        public static void Destroy(ulong h) { ((delegate*<CDotNetInvoker*, ulong, void>)Table[6])(s_invoker, h); }
        public static void CleanUp(ulong h) { ((delegate*<CDotNetInvoker*, ulong, void>)Table[18])(s_invoker, h); }
        public static void UnLoad() { ((delegate*<CDotNetInvoker*, void>)Table[17])(s_invoker); }

        public static int Load(ulong h, string path, int mode)
        {
            fixed (char* p = path) return ((delegate*<CDotNetInvoker*, ulong, char*, int, int>)Table[2])(s_invoker, h, p, mode);
        }

        public static int Create(ulong assembly, string className, ulong target, params object[] args)
        {
            // Each argument becomes a holder appended to the argument vector at offset 4 of the
            // list.
            CPBArgumentList* list = Module1.CreateArgumentList();
            foreach (object IntGetUnwrapped in args)
            {
                IPBValue* value = (IPBValue*)Value(IntGetUnwrapped);
                Module1.ArgumentVectorPushBack((std.ArgumentVector*)((byte*)list + 4), &value);
            }
            int result;
            fixed (char* p = className)
                result = ((delegate*<CDotNetInvoker*, ulong, char*, ulong, IPBArgumentList*, int>)Table[3])(s_invoker, assembly, p, target, (IPBArgumentList*)list);
            // The holders are read back from the vector as 4-byte addresses and destroyed after
            // the call, so the invoker must not hold on to them.
            for (int i = 0; i < args.Length; i++)
                Module1.DestroyValue((CPBValue*)*(int*)Module1.ArgumentVectorAt((std.ArgumentVector*)((byte*)list + 4), (uint)i));
            Module1.DestroyArgumentList(list);
            return result;
        }

        /// <summary>
        /// A Gadget made in this mode: its assembly handle and its object handle.
        /// </summary>
        public static ulong NewGadget(int mode, out ulong assembly)
        {
            assembly = NewAssembly();
            // Loading and creating are asserted here, so a failure in either stops the calling
            // test at setup.
            Assert.Equal(1, Load(assembly, GadgetPath, mode));
            ulong gadget = NewObject();
            Assert.Equal(1, Create(assembly, typeof(Gadget).FullName, gadget, "g", 7));
            return gadget;
        }

        /// <summary>
        /// Fetches the object by handle from the instance manager; for a mode 1 object this is a
        /// copy, so changing it leaves the object as it was.
        /// </summary>
        public static Gadget Read(ulong h) { return (Gadget)((CDotNetObjectReal)CRealInstanceManager.Get(h)).GetDotNetClass(); }

        public static CPBValue* Value(object value)
        {
            // The caller owns the returned holder and must destroy it.
            CPBValue* holder = Module1.CreateValue();
            Module1.SetObjectValue(value, (IPBValue*)holder);
            return holder;
        }

        public static int SetProperty(ulong h, string name, CPBValue* value)
        {
            fixed (char* p = name) return ((delegate*<CDotNetInvoker*, ulong, char*, IPBValue*, int>)Table[9])(s_invoker, h, p, (IPBValue*)value);
        }

        public static int Set(ulong h, string name, object value)
        {
            CPBValue* holder = Value(value);
            int result = SetProperty(h, name, holder);
            Module1.DestroyValue(holder);
            return result;
        }

        public static int SetElement(ulong h, string name, object value, params int[] index)
        {
            CPBValue* holder = Value(value);
            int result;
            // One index selects the 1-D slot 10; otherwise slot 12 takes the first two indexes.
            fixed (char* p = name)
                result = 1 == index.Length
                    ? ((delegate*<CDotNetInvoker*, ulong, char*, int, IPBValue*, int>)Table[10])(s_invoker, h, p, index[0], (IPBValue*)holder)
                    : ((delegate*<CDotNetInvoker*, ulong, char*, int, int, IPBValue*, int>)Table[12])(s_invoker, h, p, index[0], index[1], (IPBValue*)holder);
            Module1.DestroyValue(holder);
            return result;
        }

        /// <summary>
        /// The element as the holder the library returns carries it, read back through GetObjectValue.
        /// </summary>
        public static int GetElement(ulong h, string name, out object value, params int[] index)
        {
            IPBValue* holder = null;
            int result;
            fixed (char* p = name)
                result = 1 == index.Length
                    ? ((delegate*<CDotNetInvoker*, ulong, char*, int, IPBValue**, int>)Table[11])(s_invoker, h, p, index[0], &holder)
                    : ((delegate*<CDotNetInvoker*, ulong, char*, int, int, IPBValue**, int>)Table[13])(s_invoker, h, p, index[0], index[1], &holder);
            // Handles (code 16749) come back as the raw 64-bit value, other values as .NET
            // objects, and a null holder as null; the holder the library returned is destroyed
            // here.
            value = null == holder ? null : (16749 == Module1.GetValueType((CPBValue*)holder) ? Module1.GetUInt64Value((CPBValue*)holder) : Module1.GetObjectValue(holder));
            if (null != holder) Module1.DestroyValue((CPBValue*)holder);
            return result;
        }

        public static int Register(ulong h, ulong native, string id)
        {
            fixed (char* p = id) return ((delegate*<CDotNetInvoker*, ulong, ulong, char*, int>)Table[7])(s_invoker, h, native, p);
        }

        public static int UnRegister(ulong h, string id)
        {
            fixed (char* p = id) return ((delegate*<CDotNetInvoker*, ulong, char*, int>)Table[8])(s_invoker, h, p);
        }

        /// <summary>
        /// The text of slot 4 (assembly error), 14 (object error), 15 (assembly path), 16 (class name).
        /// </summary>
        public static string Text(int slot, ulong h)
        {
            // A slot with no text leaves the pointer null, which becomes a null string, as after
            // Destroy.
            char* text = null;
            ((delegate*<CDotNetInvoker*, ulong, char**, void>)Table[slot])(s_invoker, h, &text);
            return null == text ? null : new string(text);
        }
    }

    public class AssemblyAndObjectTests
    {
        [Theory, InlineData(0), InlineData(1)]
        public void LoadCreateAndDescribe(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out ulong assembly);
            // Slot 16 gives the full class name and slot 15 the assembly path.
            Assert.Equal(typeof(Gadget).FullName, Invoker.Text(16, gadget));
            Assert.Equal(Invoker.GadgetPath, Invoker.Text(15, gadget));
            Gadget real = Invoker.Read(gadget);
            Assert.Equal("g", real.Name);
            Assert.Equal(7, real.Size);
        }

        [Theory, InlineData(0), InlineData(1)]
        public void LoadAndCreateFailuresGiveErrorText(int mode)
        {
            ulong assembly = Invoker.NewAssembly();
            // A missing file gives a negative status and leaves a non-empty error text on the
            // assembly.
            Assert.True(Invoker.Load(assembly, "/no/such/Missing.dll", mode) < 0);
            Assert.NotEmpty(Invoker.Text(4, assembly));
            // assembly is replaced by a freshly loaded one for the Create checks.
            Invoker.NewGadget(mode, out assembly);
            Assert.True(Invoker.Create(assembly, "No.Such.Class", Invoker.NewObject()) < 0);
            Assert.Contains("No.Such.Class", Invoker.Text(4, assembly));
            // One argument for a two-argument constructor fails.
            Assert.True(Invoker.Create(assembly, typeof(Gadget).FullName, Invoker.NewObject(), "only one") < 0);
            // 999999 was never issued as an object handle, so Create returns -1, the same status a
            // dropped assembly gives below.
            Assert.Equal(-1, Invoker.Create(assembly, typeof(Gadget).FullName, 999999));
            Invoker.Drop(assembly);
            Assert.Equal(-1, Invoker.Load(assembly, Invoker.GadgetPath, mode));
        }

        [Theory, InlineData(0), InlineData(1)]
        public void CleanUpAndDestroy(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            // After CleanUp the handle still exists but Set returns -5; after Destroy it is
            // unknown, with no class name and status -1.
            Invoker.CleanUp(gadget);
            Assert.Equal(-5, Invoker.Set(gadget, "Name", "x"));
            Invoker.Destroy(gadget);
            Assert.Null(Invoker.Text(16, gadget));
            Assert.Equal(-1, Invoker.Set(gadget, "Name", "x"));
        }

        [Theory, InlineData(0), InlineData(1)]
        public void RegisterAndUnRegister(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            string id = "event" + mode;
            // Registering the same id twice gives -51; unregistering an id that is gone gives -52.
            Assert.Equal(1, Invoker.Register(gadget, 0x1234, id));
            Assert.Equal(-51, Invoker.Register(gadget, 0x5678, id));
            Assert.Equal(1, Invoker.UnRegister(gadget, id));
            Assert.Equal(-52, Invoker.UnRegister(gadget, id));
        }

        [Fact]
        public void UnLoadThenLoadAgain()
        {
            ulong before = Invoker.NewGadget(1, out _);
            // Only mode 1 objects are made here, since UnLoad ends their domain.
            Invoker.UnLoad();
            // The object made before lived in the domain that UnLoad ended.
            bool unloaded = false;
            try
            {
                Invoker.Read(before);
            }
            catch (AppDomainUnloadedException)
            {
                unloaded = true;
            }
            Assert.True(unloaded);
            // Mode 1 works again after UnLoad, in a fresh domain.
            ulong after = Invoker.NewGadget(1, out _);
            Assert.Equal(1, Invoker.Set(after, "Name", "again"));
            Assert.Equal("again", Invoker.Read(after).Name);
        }
    }

    public class ArrayElementTests
    {
        [Theory, InlineData(0), InlineData(1)]
        public void SetAndGetElements(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            // Writing int 9 into the long[] reads back as 9L, and writing 7 at row 1, column 0 of
            // the double grid reads back as 7.0, replacing 3.
            Assert.Equal(1, Invoker.SetElement(gadget, "Sizes", 9, 1));
            Assert.Equal(1, Invoker.GetElement(gadget, "Sizes", out object size, 1));
            Assert.Equal(9L, size);
            Assert.Equal(1, Invoker.SetElement(gadget, "Grid", 7, 1, 0));
            Assert.Equal(1, Invoker.GetElement(gadget, "Grid", out object cell, 1, 0));
            Assert.Equal(7.0, cell);
            Assert.Equal(new long[] { 1, 9, 3 }, Invoker.Read(gadget).Sizes);
        }

        [Theory, InlineData(0), InlineData(1)]
        public void ElementsOfEveryKind(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            // A fresh Gadget supplies the expected items; items 0 to 3 are compared by value,
            // arrays item by item.
            object[] expected = new Gadget("x", 0).Items;
            for (int i = 0; i < expected.Length - 1; i++)
            {
                Assert.Equal(1, Invoker.GetElement(gadget, "Items", out object item, i));
                Assert.Equal(expected[i], item);
            }
            // Item 4, a StringBuilder, comes back as a handle whose class name slot 16 reports.
            Assert.Equal(1, Invoker.GetElement(gadget, "Items", out object handle, 4));
            Assert.Equal(typeof(System.Text.StringBuilder).FullName, Invoker.Text(16, (ulong)handle));
        }

        [Theory, InlineData(0), InlineData(1)]
        public void ElementFailuresGiveErrorText(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            // Index 3 is past the end of the three-item Sizes; each failure returns -2 and leaves
            // its reason in the object error text at slot 14.
            Assert.Equal(-2, Invoker.GetElement(gadget, "Sizes", out _, 3));
            Assert.Contains("bounds", Invoker.Text(14, gadget));
            Assert.Equal(-2, Invoker.SetElement(gadget, "Name", "x", 0));
            Assert.Contains("no array", Invoker.Text(14, gadget));
            Assert.Equal(-2, Invoker.SetElement(gadget, "Nothing", 1, 0, 0));
            Assert.Contains("Nothing", Invoker.Text(14, gadget));
        }
    }

    public class PropertyTests
    {
        [Theory, InlineData(0), InlineData(1)]
        public void SetPropertiesOfEveryKind(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            DateTime made = new DateTime(2024, 2, 29, 13, 45, 1);
            // The lower-case name still reaches Name, so property names match without regard to
            // case.
            Assert.Equal(1, Invoker.Set(gadget, "name", "Ada"));
            // ints are widened: 12 to 12L, int[] to long[] and the 1 x 3 int matrix to double[,].
            Assert.Equal(1, Invoker.Set(gadget, "Size", 12));
            Assert.Equal(1, Invoker.Set(gadget, "On", true));
            Assert.Equal(1, Invoker.Set(gadget, "Made", made));
            Assert.Equal(1, Invoker.Set(gadget, "Price", 12.5m));
            Assert.Equal(1, Invoker.Set(gadget, "Sizes", new[] { 4, 5 }));
            Assert.Equal(1, Invoker.Set(gadget, "Grid", new[,] { { 1, 2, 3 } }));
            Gadget real = Invoker.Read(gadget);
            Assert.Equal(new object[] { "Ada", 12L, true, made, 12.5m }, new object[] { real.Name, real.Size, real.On, real.Made, real.Price });
            Assert.Equal(new long[] { 4, 5 }, real.Sizes);
            Assert.Equal(new double[,] { { 1, 2, 3 } }, real.Grid);
            // A null value clears Name.
            Assert.Equal(1, Invoker.Set(gadget, "Name", null));
            Assert.Null(Invoker.Read(gadget).Name);
        }

        [Theory, InlineData(0), InlineData(1)]
        public unsafe void SetPropertyErrors(int mode)
        {
            ulong gadget = Invoker.NewGadget(mode, out _);
            // Status per failure: -11 unknown property, -18 read-only property, -13 null holder,
            // and -2 when the setter throws, whose message becomes the error text, or when the
            // text is not a number.
            Assert.Equal(-11, Invoker.Set(gadget, "Nothing", 1));
            Assert.Equal(-18, Invoker.Set(gadget, "Id", 1));
            Assert.Equal(-13, Invoker.SetProperty(gadget, "Name", null));
            Assert.Equal(-2, Invoker.Set(gadget, "Fragile", 3));
            Assert.Equal("fragile 3", Invoker.Text(14, gadget));
            Assert.Equal(-2, Invoker.Set(gadget, "Size", "not a number"));
        }

        [Theory]
        [InlineData(typeof(long), typeof(long), 1)]
        [InlineData(typeof(object), typeof(int), 1)]
        [InlineData(typeof(long), typeof(int), 2)]
        [InlineData(typeof(int?), typeof(double), 2)]
        [InlineData(typeof(long[]), typeof(int[]), 3)]
        [InlineData(typeof(double[,]), typeof(int[,]), 3)]
        [InlineData(typeof(long[]), typeof(int[,]), 0)]
        [InlineData(typeof(Gadget), typeof(int), 0)]
        public void FitRules(Type target, Type source, int fit)
        {
            // Each row gives the fit that must come back: 1 for the same type or an object target,
            // 2 for scalars that convert, 3 for arrays of the same rank whose items convert, 0 for
            // a rank mismatch or an unrelated class.
            Assert.Equal(fit, CArgumentHelper.ObjectTypeIsEqualWithFuzzy(target, source));
        }
    }
}
