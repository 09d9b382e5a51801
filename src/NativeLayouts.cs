using System.Runtime.InteropServices;

// Native layouts of the 32-bit module, used only through pointers: each is sized as in the
// 32-bit build, and the code reads and writes their words by offset.

namespace std
{
    // Vectors: begin, end and end of capacity, three 4-byte words.
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ep { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct eq { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct er { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct es { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct et { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct eu { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct en { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct eo { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct em { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct el { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ek { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ej { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ez { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bs { }

    // Wide string: 16-byte buffer, length at +16, capacity at +20.
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct br { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct cc
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Bxty { }
    }

    // Allocators and tags carry no data.
    internal struct bx { }
    internal struct ce { }
    internal struct cf { }
    internal struct fa { }
    internal struct fb { }
    internal struct fc { }
    internal struct fd { }
    internal struct fe { }
    internal struct ff { }
    internal struct fg { }
    internal struct fh { }
    internal struct fi { }
    internal struct fj { }
    internal struct fk { }
    internal struct fl { }
    internal struct _Zero_then_variadic_args_t { }
    internal struct _One_then_variadic_args_t { }
    internal struct _Value_init_tag { }
    internal struct _Container_base0 { }
    internal struct _Fake_allocator { }
    internal struct _Fake_proxy_ptr_impl { }

    // Allocator-and-vector pairs, and the three-word backouts used while filling raw storage.
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fm { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fn { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fo { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fp { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fq { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fr { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fs { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ft { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fu { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fv { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fw { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fx { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fy { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct cg { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ch { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct cs { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct cz { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct gc { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct gx { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct gy { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct gz { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ha { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hb { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hc { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hd { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct he { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hf { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hg { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hh { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct hi { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hj { }

    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct exception_ptr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Iterator_base12 { }
}

namespace DotNetNS
{
    // The value holder: a vtable word, then +4 type code, +8 by-ref, +12 null, +16 array,
    // +20 dimensions, +24 rows, +28 cols, +32 the item holder list, and from +44 one slot per kind
    // of value, at the offsets its setter and getter in Module1 use.
    [StructLayout(LayoutKind.Sequential, Size = 447)] public struct CPBValue { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPBValue { }
    // The argument list: a vtable word, then the vector of IPBValue pointers at +4.
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CPBArgumentList { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPBArgumentList { }
}

namespace DotNetInvokerNS
{
    // The invoker: one word, the address of its function table (Module1.9.cs).
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDotNetInvoker { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDotNetInvoker { }
}

namespace b
{
    internal enum Progress { NotStarted, Started, Finished }
}

namespace msclr.interop.details
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ia { }
}

namespace c { internal struct __clr_placement_new_t { } }
namespace d { internal struct __clr_placement_new_t { } }
namespace ae { internal struct __clr_placement_new_t { } }
namespace w { internal struct __clr_placement_new_t { } }
namespace y { internal struct __clr_placement_new_t { } }
namespace r { internal struct __clr_placement_new_t { } }
namespace u { internal struct __clr_placement_new_t { } }
namespace o { internal struct __clr_placement_new_t { } }
namespace v { internal struct __clr_placement_new_t { } }

[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
