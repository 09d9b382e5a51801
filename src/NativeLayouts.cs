/*
 * Gives each native object of the module a C# name and a byte size so Module1 can pass typed
 * pointers, while Module1 reads and writes every field at a byte offset. The sizes must match the
 * counts Module1 uses: CreateValue allocates 447 bytes for a CPBValue, CreateArgumentList
 * allocates 16, strings sit 24 bytes apart and blob items 12. Same-sized types are cast into one
 * another to share helpers; for example, UIntVector and ValueVector both go through
 * IntVectorAssignRange. Each vector's storage is released by DeallocateStorage, using its begin
 * and capacity-end words.
 */
using System.Runtime.InteropServices;

// Native layouts of the 32-bit module, used only through pointers: each is sized as in the
// 32-bit build, and the code reads and writes their words by offset.

namespace std
{
    // Vectors: begin, end and end of capacity, three 4-byte words.
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ByteVector { }
    /// <summary>
    /// Items are 2-byte chars. UShortVector and ShortVector are filled through
    /// CharVectorAssignRange by a cast, so all three must keep one layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CharVector { }
    /// <summary>
    /// Items are 24-byte WideStrings that own storage, so StringVectorFreeStorage destroys each one
    /// before freeing the block. Capacity is capacity-end minus begin, divided by 24.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct StringVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct FloatVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct DoubleVector { }
    /// <summary>
    /// Items are 12-byte ByteVectors that own storage, so BlobVectorFreeStorage frees each one's
    /// bytes before the outer block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct BlobVector { }
    /// <summary>
    /// Items are 8 bytes wide, as LongVectorClearAndReserve sizes them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct LongVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct IntVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UIntVector { }
    /// <summary>
    /// Items are 4-byte holder addresses copied as ints. In a holder's +32 list, DestroyValue
    /// destroys each non-zero one before freeing the list itself.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ValueVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UShortVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ShortVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UInt64Vector { }
    /// <summary>
    /// Holds IPBValue addresses pushed as 4-byte ints, and freeing it leaves the holders alone.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ArgumentVector { }

    // Wide string: 16-byte buffer, length at +16, capacity at +20.
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct WideString { }
    /// <summary>
    /// Same 24 bytes as WideString, viewed by StringValLargeMode to decide whether StringText reads
    /// the text in place or at the address in the first word.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct WideStringVal
    {
        /// <summary>
        /// Room for eight 2-byte chars. StringReallocate ORs the requested capacity with 7, and in
        /// large mode StringTidyDeallocate frees (capacity + 1) * 2 bytes, e.g. 30 bytes for
        /// capacity 14.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Bxty { }
    }

    // Allocators and tags carry no data.
    internal struct WideStringPair { }
    /// <summary>
    /// Since allocators hold no data, Module1 passes the vector's own address cast to the allocator
    /// type, as in StringAllocatorAllocate((StringAllocator*)s, newCapacity).
    /// </summary>
    internal struct ArgumentAllocator { }
    internal struct CharAllocator { }
    internal struct BlobAllocator { }
    internal struct ByteAllocator { }
    internal struct StringAllocator { }
    internal struct DoubleAllocator { }
    internal struct FloatAllocator { }
    internal struct IntAllocator { }
    internal struct LongAllocator { }
    internal struct UIntAllocator { }
    internal struct UShortAllocator { }
    internal struct ShortAllocator { }
    internal struct ValueAllocator { }
    internal struct UInt64Allocator { }
    internal struct _Zero_then_variadic_args_t { }
    internal struct _One_then_variadic_args_t { }
    /// <summary>
    /// BlobVectorResizeReallocate takes a pointer to this tag but never reads it.
    /// </summary>
    internal struct _Value_init_tag { }
    internal struct _Container_base0 { }
    internal struct _Fake_allocator { }
    internal struct _Fake_proxy_ptr_impl { }

    // Allocator-and-vector pairs, and the three-word backouts used while filling raw storage.
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct BlobPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CharPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct BytePair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct StringPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct DoublePair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct FloatPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct IntPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct LongPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UIntPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UShortPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ShortPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ValuePair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UInt64Pair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct cg { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ArgumentPair { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct VectorVal { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ArgumentBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ByteVectorVal { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ValueBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ShortBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UShortBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct UIntBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct LongBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct IntBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct FloatBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct DoubleBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct StringBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ByteBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CharBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct BlobBackout { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ByteVectorTidyGuard { }

    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct exception_ptr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Iterator_base12 { }
}

namespace DotNetNS
{
    // The value holder: a vtable word, then +4 type code, +8 by-ref, +12 null, +16 array,
    // +20 dimensions, +24 rows, +28 cols, +32 the item holder list, and from +44 one slot per kind
    // of value, at the offsets its setter and getter in Module1 use.
    [StructLayout(LayoutKind.Sequential, Size = 447)] public struct CPBValue { }
    /// <summary>
    /// ArgumentVectorEmplaceOneAtBack reads the IPBValue pointer stored at an IPBValue** as a
    /// 4-byte int and appends that int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPBValue { }
    // The argument list: a vtable word, then the vector of IPBValue pointers at +4.
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CPBArgumentList { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct IPBArgumentList { }
}

namespace DotNetInvokerNS
{
    // The invoker: one word, the address of its function table (Module1.InvokerTable.cs).
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDotNetInvoker { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDotNetInvoker { }
}

namespace CrtImplementationDetails
{
    internal enum Progress { NotStarted, Started, Finished }
}

namespace msclr.interop.details
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AnsiBuffer { }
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

/// <summary>
/// The holder keeps one at +423. The zeroing in CreateValue leaves it with type VT_EMPTY, and
/// DestroyValue releases it with VariantClear before deleting the holder.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
