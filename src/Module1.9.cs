using System;
using DotNetInvokerNS;

internal unsafe partial class Module1
{
    /// <summary>
    /// The invoker that CreateDotNetInvoker hands out: its one word is the address of the function
    /// table, whose void* slots hold, in this order:
    ///  0 bmp  new assembly handle            10 bnb  set a 1-D array element
    ///  1 bmq  drop an assembly handle        11 bnc  get a 1-D array element
    ///  2 bmr  load an assembly (mode 0/1)    12 bnd  set a 2-D array element
    ///  3 bms  create an instance             13 bne  get a 2-D array element
    ///  4 bmt  assembly error text            14 bnf  object error text
    ///  5 bmu  new object handle              15 GetAssemblyPath
    ///  6 bmv  destroy an object handle       16 GetClassName
    ///  7 bmx  register an event object       17 UnLoad
    ///  8 bmy  unregister an event object     18 CleanUp
    ///  9 bmz  set a property
    /// </summary>
    internal static CDotNetInvoker* so = CreateInvoker();

    internal static CDotNetInvoker* CreateInvoker()
    {
        void** table = (void**)@new(19 * 8);
        table[0] = (void*)(delegate*<CDotNetInvoker*, ulong>)&bmp;
        table[1] = (void*)(delegate*<CDotNetInvoker*, ulong, void>)&bmq;
        table[2] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, int>)&bmr;
        table[3] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, ulong, DotNetNS.IPBArgumentList*, int>)&bms;
        table[4] = (void*)(delegate*<CDotNetInvoker*, ulong, char**, void>)&bmt;
        table[5] = (void*)(delegate*<CDotNetInvoker*, ulong>)&bmu;
        table[6] = (void*)(delegate*<CDotNetInvoker*, ulong, void>)&bmv;
        table[7] = (void*)(delegate*<CDotNetInvoker*, ulong, ulong, char*, int>)&bmx;
        table[8] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int>)&bmy;
        table[9] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, DotNetNS.IPBValue*, int>)&bmz;
        table[10] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, DotNetNS.IPBValue*, int>)&bnb;
        table[11] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, DotNetNS.IPBValue**, int>)&bnc;
        table[12] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, int, DotNetNS.IPBValue*, int>)&bnd;
        table[13] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, int, DotNetNS.IPBValue**, int>)&bne;
        table[14] = (void*)(delegate*<CDotNetInvoker*, ulong, char**, void>)&bnf;
        table[15] = (void*)(delegate*<CDotNetInvoker*, ulong, char**, void>)&GetAssemblyPath;
        table[16] = (void*)(delegate*<CDotNetInvoker*, ulong, char**, void>)&GetClassName;
        table[17] = (void*)(delegate*<CDotNetInvoker*, void>)&UnLoad;
        table[18] = (void*)(delegate*<CDotNetInvoker*, ulong, void>)&CleanUp;
        int* invoker = (int*)@new(4);
        *invoker = (int)table;
        return (CDotNetInvoker*)invoker;
    }

    /// <summary>
    /// Copies strText into the wide string at pString, made on first use, and returns its text,
    /// which the host reads until the next copy into the same string.
    /// </summary>
    internal static char* HostText(ref IntPtr pString, string strText)
    {
        if (IntPtr.Zero == pString)
        {
            pString = (IntPtr)@new(24);
            StringTidyInit((std.br*)pString);
        }
        fixed (char* chars = strText ?? "")
        {
            return StringText(StringAssign((std.br*)pString, chars, (uint)(strText ?? "").Length));
        }
    }
}
