/*
 * Drives the invoker library end to end, playing the part of a native host. It fetches the
 * invoker's function table once and then calls each method by slot number through typed function
 * pointers, passing handles, pinned strings and value holders the library makes. Main runs the
 * Account walk once per mode and then the error and unload cases, while DriveAccount does the
 * property, element and event steps on one object handle. Every helper goes through s_invoker and
 * s_table, so both must be set before any call. Each step prints its name and integer result.
 */
using System;
using System.IO;
using System.Linq;
using DotNetInvokerNS;
using DotNetNS;

/// <summary>
/// Does the native host program's part, which can't be had here: gets the invoker, reaches every
/// method through its function table, builds holders and argument lists with the library's own
/// functions, reads results with its getters, and prints each step's result.
/// </summary>
internal static unsafe class Host
{
    /// <summary>
    /// Set once in Main and used by every helper; all calls pass it as their first argument.
    /// </summary>
    private static CDotNetInvoker* s_invoker;
    /// <summary>
    /// The invoker's function table; each index below selects one method, and the cast at each call
    /// site must match that method's parameters.
    /// </summary>
    private static void** s_table;

    private static void Main()
    {
        s_invoker = (CDotNetInvoker*)Module1.CreateDotNetInvoker();
        // The first 32-bit word of the invoker holds the address of its function table.
        s_table = (void**)*(int*)s_invoker;
        string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.dll");
        // The same walk is run in mode 0 and then in mode 1, so the Account prints show each
        // domain's name.
        for (int mode = 0; mode < 2; mode++)
        {
            Console.WriteLine("== mode " + mode + (0 == mode ? " (default domain)" : " (separate AppDomain)"));
            // Slot 0 only makes an empty assembly handle; the Call on slot 2 loads the file into
            // it in the given mode.
            ulong assembly = ((delegate*<CDotNetInvoker*, ulong>)s_table[0])(s_invoker);
            Print("load Sample.dll", Call(2, assembly, sample, mode));
            ulong account = DriveAccount(assembly);
            ((delegate*<CDotNetInvoker*, ulong, void>)s_table[18])(s_invoker, account);
            // Shows how a property set is answered once the object behind the handle has been
            // cleared.
            Console.WriteLine("CleanUp, then " + Text(16, account) + " -> Owner: " + SetProperty(account, "Owner", Holder("late")));
            ((delegate*<CDotNetInvoker*, ulong, void>)s_table[6])(s_invoker, account);
            // Text returns an empty string when the library hands back no text, so empty quotes
            // mean nothing was left.
            Console.WriteLine("destroyed; class name now: \"" + Text(16, account) + "\"");
            ((delegate*<CDotNetInvoker*, ulong, void>)s_table[1])(s_invoker, assembly);
        }
        Console.WriteLine("== errors and unloading");
        ulong missing = ((delegate*<CDotNetInvoker*, ulong>)s_table[0])(s_invoker);
        // The failed load leaves its message on the assembly handle, which slot 4 reads back.
        Print("load /no/such/Missing.dll", Call(2, missing, "/no/such/Missing.dll", 0));
        Console.WriteLine("  error text: " + Text(4, missing));
        ulong loaded = Load(sample, 0);
        // An unknown class name fails inside CreateInstance, and its message is kept on the
        // assembly handle rather than the object handle.
        Print("create Sample.NoSuchClass", Create(loaded, "Sample.NoSuchClass", ((delegate*<CDotNetInvoker*, ulong>)s_table[5])(s_invoker)));
        Console.WriteLine("  error text: " + Text(4, loaded));
        ((delegate*<CDotNetInvoker*, void>)s_table[17])(s_invoker);
        Console.WriteLine("UnLoad");
        ulong again = ((delegate*<CDotNetInvoker*, ulong>)s_table[5])(s_invoker);
        Print("after UnLoad, load in mode 1 and create", Create(Load(sample, 1), "Sample.Account", again));
        Console.WriteLine("  " + Text(16, again));
    }

    /// <summary>
    /// Returns the object handle still live, so Main can CleanUp and destroy it.
    /// </summary>
    private static ulong DriveAccount(ulong assembly)
    {
        ulong account = ((delegate*<CDotNetInvoker*, ulong>)s_table[5])(s_invoker);
        // Create always passes the arguments "Ada" and 42, which fit Account(string, int).
        Print("create Sample.Account(\"Ada\", 42)", Create(assembly, "Sample.Account", account));
        Console.WriteLine("  class " + Text(16, account) + " from " + Path.GetFileName(Text(15, account)));

        Print("set Owner (string)", SetProperty(account, "Owner", Holder("Ada Lovelace")));
        // One holder is reused for the next five sets, and each setter overwrites its content
        // before the call.
        CPBValue* value = Module1.CreateValue();
        // An int of 1000 goes to the long Balance property, so the library must widen it when
        // setting.
        Module1.SetType2(value, 1000, 0);
        Print("set Balance (int for a long)", SetProperty(account, "Balance", value));
        Module1.SetBoolean(value, 1, 0);
        Print("set Active (bool)", SetProperty(account, "Active", value));
        fixed (char* text = "2024-02-29 13:45:00")
        {
            Module1.SetType14Text(value, text, 0);
        }
        Print("set Opened (DateTime text)", SetProperty(account, "Opened", value));
        fixed (char* text = "0.035")
        {
            Module1.SetType5Text(value, text, 0);
        }
        Print("set Rate (decimal text)", SetProperty(account, "Rate", value));
        Module1.DestroyValue(value);

        value = Module1.CreateValue();
        // Raw storage from the library's allocator is initialised in place as a vector before
        // anything is pushed.
        std.DoubleVector* doubles = Module1.DoubleVectorInit((std.DoubleVector*)Module1.@new(12));
        // d takes 0.5 and 1.5 and stops at 2.5, so Scores becomes a two-element array.
        for (double d = 0.5; d < 2; d++)
        {
            Module1.DoubleVectorPushBack(doubles, &d);
        }
        Module1.SetDoubleArray(value, doubles, 0);
        Print("set Scores (double[])", SetProperty(account, "Scores", value));
        Module1.DestroyValue(value);
        value = Module1.CreateValue();
        std.ValueVector* ints = Module1.ValueVectorInit((std.ValueVector*)Module1.@new(12));
        // Six ints, 1 to 6, are pushed and then shaped as 2 rows by 3 columns, which replaces the
        // 2x2 Grid.
        for (int i = 1; i <= 6; i++)
        {
            Module1.ValueVectorPushBack(ints, &i);
        }
        Module1.SetType2Matrix(value, ints, 2, 3, 0);
        Print("set Grid (int matrix 2x3)", SetProperty(account, "Grid", value));
        Module1.DestroyValue(value);
        // The vectors are tidied only after the holders built from them are gone.
        Module1.DoubleVectorTidy(doubles);
        Module1.ValueVectorTidy(ints);

        value = Module1.CreateValue();
        Module1.SetNull(value);
        // Note takes a null string; the next three sets are expected to fail on an unknown name,
        // on Id (which has only a getter) and on a missing holder.
        Print("set Note (null)", SetProperty(account, "Note", value));
        Print("set NoSuchProperty", SetProperty(account, "NoSuchProperty", value));
        Print("set Id (read-only)", SetProperty(account, "Id", value));
        Print("set Owner with no holder", SetProperty(account, "Owner", null));
        Module1.DestroyValue(value);

        value = Module1.CreateValue();
        Module1.SetType2(value, 9, 0);
        // The int 9 is fitted to double for Scores, so Scores[1] goes from 1.5 to 9.
        Print("set Scores[1] = 9", Element(10, account, "Scores", value, 1));
        // Index [1, 0] exists only because Grid is now 2x3.
        Print("set Grid[1, 0] = 9", Element(12, account, "Grid", value, 1, 0));
        Module1.DestroyValue(value);
        GetElement("get Scores[1]", account, "Scores", 1);
        GetElement("get Grid[1, 0]", account, "Grid", 1, 0);
        // Scores has two elements at this point, so index 5 throws, giving -2 and an error text on
        // the object.
        GetElement("get Scores[5]", account, "Scores", 5);
        Console.WriteLine("  error text: " + Text(14, account));
        // Id holds an int rather than an array, so the read fails with the 'is no array' message.
        GetElement("get Id[0] (no array)", account, "Id", 0);
        Console.WriteLine("  error text: " + Text(14, account));
        // Items has 16 elements, so every one is read back, including arrays and a Partner object.
        for (int i = 0; i < 16; i++)
        {
            GetElement("get Items[" + i + "]", account, "Items", i);
        }

        fixed (char* id = "OnChange")
        {
            for (int i = 0; i < 2; i++)
            {
                // Each registration and removal is made twice, so the output shows how a repeated
                // ID is answered.
                Print("register OnChange", ((delegate*<CDotNetInvoker*, ulong, ulong, char*, int>)s_table[7])(s_invoker, account, 0x1234, id));
            }
            for (int i = 0; i < 2; i++)
            {
                Print("unregister OnChange", ((delegate*<CDotNetInvoker*, ulong, char*, int>)s_table[8])(s_invoker, account, id));
            }
        }
        return account;
    }

    /// <summary>
    /// The load result is not checked; callers see any failure only through later calls.
    /// </summary>
    private static ulong Load(string path, int mode)
    {
        ulong assembly = ((delegate*<CDotNetInvoker*, ulong>)s_table[0])(s_invoker);
        Call(2, assembly, path, mode);
        return assembly;
    }

    /// <summary>
    /// Covers every slot whose arguments are a handle, a string and an int; the string is pinned
    /// only for the duration of the call.
    /// </summary>
    private static int Call(int slot, ulong handle, string text, int number)
    {
        fixed (char* chars = text)
        {
            return ((delegate*<CDotNetInvoker*, ulong, char*, int, int>)s_table[slot])(s_invoker, handle, chars, number);
        }
    }

    private static int Create(ulong assembly, string className, ulong target)
    {
        CPBArgumentList* arguments = Module1.CreateArgumentList();
        IPBValue* name = (IPBValue*)Holder("Ada");
        CPBValue* number = Module1.CreateValue();
        Module1.SetType2(number, 42, 0);
        IPBValue* numberValue = (IPBValue*)number;
        // The argument vector sits 4 bytes into the argument list, the same offset CreateInstance
        // reads; each entry is stored as a holder pointer.
        Module1.ArgumentVectorPushBack((std.ArgumentVector*)((byte*)arguments + 4), &name);
        Module1.ArgumentVectorPushBack((std.ArgumentVector*)((byte*)arguments + 4), &numberValue);
        int result;
        fixed (char* chars = className)
        {
            result = ((delegate*<CDotNetInvoker*, ulong, char*, ulong, IPBArgumentList*, int>)s_table[3])(
                s_invoker, assembly, chars, target, (IPBArgumentList*)arguments);
        }
        // The list is destroyed first and the two holders are freed separately after it.
        Module1.DestroyArgumentList(arguments);
        Module1.DestroyValue((CPBValue*)name);
        Module1.DestroyValue(number);
        return result;
    }

    private static int SetProperty(ulong target, string name, CPBValue* value)
    {
        fixed (char* chars = name)
        {
            return ((delegate*<CDotNetInvoker*, ulong, char*, IPBValue*, int>)s_table[9])(s_invoker, target, chars, (IPBValue*)value);
        }
    }

    private static int Element(int slot, ulong target, string name, CPBValue* value, params int[] index)
    {
        fixed (char* chars = name)
        {
            // One index selects the one-dimensional signature, and two select the two-dimensional
            // one, with the row index first.
            return 1 == index.Length
                ? ((delegate*<CDotNetInvoker*, ulong, char*, int, IPBValue*, int>)s_table[slot])(s_invoker, target, chars, index[0], (IPBValue*)value)
                : ((delegate*<CDotNetInvoker*, ulong, char*, int, int, IPBValue*, int>)s_table[slot])(s_invoker, target, chars, index[0], index[1], (IPBValue*)value);
        }
    }

    /// <summary>
    /// Prints the result and the element read back, then frees the holder the library made for it.
    /// </summary>
    private static void GetElement(string step, ulong target, string name, params int[] index)
    {
        IPBValue* value = null;
        int result;
        fixed (char* chars = name)
        {
            // Slot 11 reads a one-dimensional element and slot 13 a two-dimensional one; both
            // write a new holder pointer on success.
            result = 1 == index.Length
                ? ((delegate*<CDotNetInvoker*, ulong, char*, int, IPBValue**, int>)s_table[11])(s_invoker, target, chars, index[0], &value)
                : ((delegate*<CDotNetInvoker*, ulong, char*, int, int, IPBValue**, int>)s_table[13])(s_invoker, target, chars, index[0], index[1], &value);
        }
        Print(step, result);
        // On failure no holder is written and value stays null, so nothing is shown or freed.
        if (null != value)
        {
            Console.WriteLine("  value: " + Show((CPBValue*)value));
            Module1.DestroyValue((CPBValue*)value);
        }
    }

    /// <summary>
    /// Returns a new holder that the caller must free.
    /// </summary>
    private static CPBValue* Holder(string text)
    {
        CPBValue* value = Module1.CreateValue();
        fixed (char* chars = text)
        {
            Module1.SetString(value, chars, 0);
        }
        return value;
    }

    /// <summary>
    /// The text behind slot 4 (assembly error), 14 (object error), 15 (assembly path) or 16 (class
    /// name) for a handle.
    /// </summary>
    private static string Text(int slot, ulong handle)
    {
        char* text = null;
        ((delegate*<CDotNetInvoker*, ulong, char**, void>)s_table[slot])(s_invoker, handle, &text);
        // A null text pointer becomes an empty string instead of throwing.
        return null == text ? "" : new string(text);
    }

    private static string Show(CPBValue* value)
    {
        short s; ushort us; int i; uint ui; long l; float f; double d; byte b; char c; char* t; std.ValueVector* items;
        int code = Module1.GetValueType(value);
        if (0 != Module1.GetIsArray(value))
        {
            // Only int arrays are listed element by element; arrays of any other type code show
            // just that code.
            if (2 != code || 0 == Module1.GetType2Array(value, &items))
            {
                return "array of type code " + code;
            }
            // The vector's first word holds the address of its first int.
            int* first = (int*)*(int*)items;
            // Builds a list of ValueVectorSize indices and reads each element through first.
            string list = string.Join(", ", new int[Module1.ValueVectorSize(items)].Select((_, n) => first[n]));
            // A two-dimensional holder also reports rows and columns; for example, the 2x2 Items
            // grid prints as "int matrix 2x2" followed by its four values.
            return 2 == Module1.GetArrayDimension(value)
                ? "int matrix " + Module1.GetRows(value) + "x" + Module1.GetCols(value) + " [" + list + "]"
                : "int array [" + list + "]";
        }
        switch (code)
        {
            case 1: Module1.GetInt16(value, &s); return "short " + s;
            case 9: Module1.GetUInt16(value, &us); return "ushort " + us;
            case 2: Module1.GetType2(value, &i); return "int " + i;
            case 10: Module1.GetUInt32(value, &ui); return "uint " + ui;
            case 20: Module1.GetInt64(value, &l); return "long " + l;
            case 3: Module1.GetSingle(value, &f); return "float " + f;
            case 4: Module1.GetDouble(value, &d); return "double " + d;
            // The bool is read into an int, so it prints as a number.
            case 7: Module1.GetBoolean(value, &i); return "bool " + i;
            case 21: Module1.GetByte(value, &b); return "byte " + b;
            case 18: Module1.GetChar(value, &c); return "char '" + c + "'";
            case 6: Module1.GetString(value, &t); return "string \"" + new string(t) + "\"";
            case 5: Module1.GetType5Text(value, &t); return "decimal text \"" + new string(t) + "\"";
            case 14: Module1.GetType14Text(value, &t); return "DateTime text \"" + new string(t) + "\"";
            // This type code carries an object handle, whose class name is then looked up through
            // slot 16.
            case 16749:
                ulong handle = Module1.GetUInt64Value(value);
                return "object handle " + handle + ", class " + Text(16, handle);
        }
        // Any code without a case above falls through to a plain type-code line.
        return "type code " + code;
    }

    private static void Print(string step, long result)
    {
        Console.WriteLine(step + " -> " + result);
    }
}
