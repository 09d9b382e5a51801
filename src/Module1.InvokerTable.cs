using System;
using DotNetInvokerNS;

internal unsafe partial class Module1
{
    /// <summary>
    /// The invoker that CreateDotNetInvoker hands out: its one word is the address of the function
    /// table, whose void* slots hold, in this order:
    ///  0 CreateAssemblyHandle     10 SetArrayPropertyElement
    ///  1 DestroyAssemblyHandle    11 GetArrayPropertyElement
    ///  2 LoadAssembly             12 SetMatrixPropertyElement
    ///  3 CreateClassInstance      13 GetMatrixPropertyElement
    ///  4 GetAssemblyErrorText     14 GetObjectErrorText
    ///  5 CreateObjectHandle       15 GetAssemblyPath
    ///  6 DestroyObjectHandle      16 GetClassName
    ///  7 RegisterEventObject      17 UnLoad
    ///  8 UnRegisterEventObject    18 CleanUp
    ///  9 SetObjectProperty
    /// </summary>
    internal static CDotNetInvoker* s_pInvoker = CreateInvoker();

    internal static CDotNetInvoker* CreateInvoker()
    {
        void** table = (void**)@new(19 * 8);
        table[0] = (void*)(delegate*<CDotNetInvoker*, ulong>)&CreateAssemblyHandle;
        table[1] = (void*)(delegate*<CDotNetInvoker*, ulong, void>)&DestroyAssemblyHandle;
        table[2] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, int>)&LoadAssembly;
        table[3] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, ulong, DotNetNS.IPBArgumentList*, int>)&CreateClassInstance;
        table[4] = (void*)(delegate*<CDotNetInvoker*, ulong, char**, void>)&GetAssemblyErrorText;
        table[5] = (void*)(delegate*<CDotNetInvoker*, ulong>)&CreateObjectHandle;
        table[6] = (void*)(delegate*<CDotNetInvoker*, ulong, void>)&DestroyObjectHandle;
        table[7] = (void*)(delegate*<CDotNetInvoker*, ulong, ulong, char*, int>)&RegisterEventObject;
        table[8] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int>)&UnRegisterEventObject;
        table[9] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, DotNetNS.IPBValue*, int>)&SetObjectProperty;
        table[10] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, DotNetNS.IPBValue*, int>)&SetArrayPropertyElement;
        table[11] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, DotNetNS.IPBValue**, int>)&GetArrayPropertyElement;
        table[12] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, int, DotNetNS.IPBValue*, int>)&SetMatrixPropertyElement;
        table[13] = (void*)(delegate*<CDotNetInvoker*, ulong, char*, int, int, DotNetNS.IPBValue**, int>)&GetMatrixPropertyElement;
        table[14] = (void*)(delegate*<CDotNetInvoker*, ulong, char**, void>)&GetObjectErrorText;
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
            StringTidyInit((std.WideString*)pString);
        }
        fixed (char* chars = strText ?? "")
        {
            return StringText(StringAssign((std.WideString*)pString, chars, (uint)(strText ?? "").Length));
        }
    }
}
