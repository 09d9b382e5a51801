using System;

internal unsafe partial class Module1
{
    internal static std.WideString* StringCopyConstruct(std.WideString* s, std.WideString* _Right)
    {
        StringTidyInit(s);
        StringAssign(s, StringText(_Right), (uint)(*(int*)((byte*)_Right + 16)));
        return s;
    }

    /// <summary>
    /// Moves the text to a heap buffer of at least _Newcapacity chars plus the terminator. The
    /// buffer's 32-bit address goes in the first word and bytes 4 to 7 are zeroed, so a reader of
    /// the full-width pointer sees the same address.
    /// </summary>
    internal static void StringReallocate(std.WideString* s, uint _Newcapacity)
    {
        uint capacity = _Newcapacity | 7u;
        uint length = (uint)(*(int*)((byte*)s + 16));
        char* ptr = StringAllocateForCapacity((std.CharAllocator*)s, &capacity);
        CharTraitsCopy(ptr, StringText(s), length + 1);
        StringTidyDeallocate(s);
        *(int*)s = (int)ptr;
        *(int*)((byte*)s + 4) = 0;
        *(int*)((byte*)s + 16) = (int)length;
        *(int*)((byte*)s + 20) = (int)capacity;
    }

    internal static void StringXlength()
    {
        throw new InvalidOperationException("string too long");
    }

    /// <summary>
    /// ptr may point into the string's own text: the copy is a memmove and such a count never needs
    /// a larger buffer.
    /// </summary>
    internal static std.WideString* StringAssign(std.WideString* s, char* ptr, uint count)
    {
        if (count > (uint)(*(int*)((byte*)s + 20)))
        {
            StringGrow((std.ByteVector*)s, count);
        }
        char* text = StringText(s);
        CharTraitsCopy(text, ptr, count);
        text[count] = '\0';
        *(int*)((byte*)s + 16) = (int)count;
        return s;
    }

    internal static char* StringText(std.WideString* s)
    {
        if (StringValLargeMode((std.WideStringVal*)s))
        {
            return (char*)(*(int*)s);
        }
        return (char*)s;
    }

    internal static void StringTidyDeallocate(std.WideString* s)
    {
        if (StringValLargeMode((std.WideStringVal*)s))
        {
            DeallocateStorage((void*)(*(int*)s), (uint)(*(int*)((byte*)s + 20) + 1) * 2);
        }
        StringTidyInit(s);
    }

    /// <summary>
    /// Same plan as the other *VectorAssignRange functions for 24-byte strings: new storage when
    /// capacity is short, else reassign the live strings and build or destroy the rest.
    /// </summary>
    internal static void StringVectorAssignRange(std.StringVector* s, std.WideString* _First, uint _Newsize)
    {
        int begin = *(int*)s;
        uint capacity = (uint)((*(int*)((byte*)s + 8) - begin) / 24);
        if (_Newsize > capacity)
        {
            uint newCapacity = VectorGrowth(s, _Newsize, 24u);
            StringVectorFreeStorage(s);
            std.WideString* ptr = StringAllocatorAllocate((std.StringAllocator*)s, newCapacity);
            *(int*)s = (int)ptr;
            *(int*)((byte*)s + 8) = (int)ptr + (int)(newCapacity * 24u);
            for (uint i = 0; i < _Newsize; i++)
            {
                StringCopyConstruct((std.WideString*)((byte*)ptr + i * 24u), (std.WideString*)((byte*)_First + i * 24u));
            }
            *(int*)((byte*)s + 4) = (int)ptr + (int)(_Newsize * 24u);
        }
        else
        {
            int last = *(int*)((byte*)s + 4);
            uint oldSize = (uint)((last - begin) / 24);
            uint assigned = (_Newsize <= oldSize) ? _Newsize : oldSize;
            for (uint i = 0; i < assigned; i++)
            {
                std.WideString* current = (std.WideString*)(begin + (int)(i * 24u));
                std.WideString* source = (std.WideString*)((byte*)_First + i * 24u);
                if (current != source)
                {
                    StringAssign(current, StringText(source), (uint)(*(int*)((byte*)source + 16)));
                }
            }
            int newLast = begin + (int)(_Newsize * 24u);
            for (int item = newLast; item < last; item += 24)
            {
                StringTidyDeallocate((std.WideString*)item);
            }
            for (uint i = oldSize; i < _Newsize; i++)
            {
                StringCopyConstruct((std.WideString*)(begin + (int)(i * 24u)), (std.WideString*)((byte*)_First + i * 24u));
            }
            *(int*)((byte*)s + 4) = newLast;
        }
    }

    /// <summary>
    /// Destroys each string, frees the storage and leaves the vector empty.
    /// </summary>
    internal static void StringVectorFreeStorage(std.StringVector* s)
    {
        int begin = *(int*)s;
        if (begin != 0)
        {
            int last = *(int*)((byte*)s + 4);
            for (int item = begin; item != last; item += 24)
            {
                StringTidyDeallocate((std.WideString*)item);
            }
            DeallocateStorage((void*)begin, (uint)(*(int*)((byte*)s + 8) - begin));
            *(int*)s = 0;
            *(int*)((byte*)s + 4) = 0;
            *(int*)((byte*)s + 8) = 0;
        }
    }

    internal static std.WideString* StringVectorEmplaceBackWithCapacity(std.StringVector* s, std.WideString* _Val)
    {
        int last = *(int*)((byte*)s + 4);
        StringCopyConstruct((std.WideString*)last, _Val);
        *(int*)((byte*)s + 4) = last + 24;
        return (std.WideString*)last;
    }

    /// <summary>
    /// Inserts a copy of _Val at _Whereptr in a full vector: new storage with ArgumentVectorCalculateGrowth's growth, the new
    /// string built first (_Val may be one of the old items), then the old strings moved bytewise
    /// around it and the old storage freed.
    /// </summary>
    internal static std.WideString* StringVectorEmplaceReallocate(std.StringVector* s, uint _Whereptr, std.WideString* _Val)
    {
        int begin = *(int*)s;
        int last = *(int*)((byte*)s + 4);
        uint size = (uint)((last - begin) / 24);
        uint newCapacity = VectorGrowth(s, size + 1, 24u);
        std.WideString* ptr = StringAllocatorAllocate((std.StringAllocator*)s, newCapacity);
        uint before = _Whereptr - (uint)begin;
        std.WideString* result = (std.WideString*)((byte*)ptr + before);
        StringCopyConstruct(result, _Val);
        memmove(ptr, (void*)begin, before);
        memmove((byte*)result + 24, (void*)_Whereptr, (uint)last - _Whereptr);
        DeallocateStorage((void*)begin, (uint)(*(int*)((byte*)s + 8) - begin));
        *(int*)s = (int)ptr;
        *(int*)((byte*)s + 4) = (int)ptr + (int)((size + 1) * 24u);
        *(int*)((byte*)s + 8) = (int)ptr + (int)(newCapacity * 24u);
        return result;
    }

    internal static std.WideString* StringVectorEmplaceReallocateMove(std.StringVector* s, uint _Whereptr, std.WideString* _Val)
    {
        return StringVectorEmplaceReallocate(s, _Whereptr, _Val);
    }

    /// <summary>
    /// The one body behind the five single-text setters: code, flags and the text copied into the
    /// 24-byte string at offset.
    /// </summary>
    internal static void SetText(DotNetNS.CPBValue* s, int nType, int offset, char* lpValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = nType;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 0;
        StringAssign((std.WideString*)((byte*)s + offset), lpValue, CharTraitsLength(lpValue));
    }

    internal static void SetString(DotNetNS.CPBValue* s, char* lpValue, int bIsRef)
    {
        SetText(s, 6, 255, lpValue, bIsRef);
    }

    internal static void SetType5Text(DotNetNS.CPBValue* s, char* lpValue, int bIsRef)
    {
        SetText(s, 5, 176, lpValue, bIsRef);
    }

    internal static void SetType12Text(DotNetNS.CPBValue* s, char* lpValue, int bIsRef)
    {
        SetText(s, 12, 327, lpValue, bIsRef);
    }

    internal static void SetType13Text(DotNetNS.CPBValue* s, char* lpValue, int bIsRef)
    {
        SetText(s, 13, 363, lpValue, bIsRef);
    }

    internal static void SetType14Text(DotNetNS.CPBValue* s, char* lpValue, int bIsRef)
    {
        SetText(s, 14, 291, lpValue, bIsRef);
    }

    internal static void SetBlobArray(DotNetNS.CPBValue* s, std.BlobVector* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 11;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.BlobVector* target = (std.BlobVector*)((byte*)s + 411);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            BlobVectorAssignRange(target, (std.ByteVector*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 12));
        }
        *(int*)((byte*)s + 20) = 1;
    }

    /// <summary>
    /// A zeroed holder (empty vectors, scalar words 0, an empty VARIANT) with its five text slots
    /// set to empty strings.
    /// </summary>
    internal static DotNetNS.CPBValue* CreateValue()
    {
        DotNetNS.CPBValue* s = (DotNetNS.CPBValue*)@new(447);
        for (int i = 0; i < 447; i++)
        {
            ((byte*)s)[i] = 0;
        }
        StringTidyInit((std.WideString*)((byte*)s + 176));
        StringTidyInit((std.WideString*)((byte*)s + 255));
        StringTidyInit((std.WideString*)((byte*)s + 291));
        StringTidyInit((std.WideString*)((byte*)s + 327));
        StringTidyInit((std.WideString*)((byte*)s + 363));
        return s;
    }

    /// <summary>
    /// Frees every slot's storage, destroys the item holders in the +32 list (null items are
    /// skipped) and then the list, clears the VARIANT and deletes the holder.
    /// </summary>
    internal static void DestroyValue(DotNetNS.CPBValue* s)
    {
        ShortVectorTidy((std.ShortVector*)((byte*)s + 46));
        UShortVectorTidy((std.UShortVector*)((byte*)s + 60));
        ValueVectorTidy((std.ValueVector*)((byte*)s + 76));
        UIntVectorTidy((std.UIntVector*)((byte*)s + 92));
        LongVectorTidy((std.LongVector*)((byte*)s + 112));
        IntVectorTidy((std.IntVector*)((byte*)s + 128));
        FloatVectorTidy((std.FloatVector*)((byte*)s + 144));
        DoubleVectorTidy((std.DoubleVector*)((byte*)s + 164));
        StringTidyDeallocate((std.WideString*)((byte*)s + 176));
        StringVectorTidy((std.StringVector*)((byte*)s + 200));
        ValueVectorTidy((std.ValueVector*)((byte*)s + 216));
        ByteVectorTidy((std.ByteVector*)((byte*)s + 229));
        CharVectorTidy((std.CharVector*)((byte*)s + 243));
        StringTidyDeallocate((std.WideString*)((byte*)s + 255));
        StringVectorTidy((std.StringVector*)((byte*)s + 279));
        StringTidyDeallocate((std.WideString*)((byte*)s + 291));
        StringVectorTidy((std.StringVector*)((byte*)s + 315));
        StringTidyDeallocate((std.WideString*)((byte*)s + 327));
        StringVectorTidy((std.StringVector*)((byte*)s + 351));
        StringTidyDeallocate((std.WideString*)((byte*)s + 363));
        StringVectorTidy((std.StringVector*)((byte*)s + 387));
        ByteVectorTidy((std.ByteVector*)((byte*)s + 399));
        BlobVectorTidy((std.BlobVector*)((byte*)s + 411));
        for (int item = *(int*)((byte*)s + 32); item != *(int*)((byte*)s + 36); item += 4)
        {
            if (*(int*)item != 0)
            {
                DestroyValue((DotNetNS.CPBValue*)(*(int*)item));
            }
        }
        ValueVectorTidy((std.ValueVector*)((byte*)s + 32));
        VariantClear((tagVARIANT*)((byte*)s + 423));
        delete(s, 447);
    }

    internal static DotNetNS.CPBArgumentList* CreateArgumentList()
    {
        DotNetNS.CPBArgumentList* s = (DotNetNS.CPBArgumentList*)@new(16);
        *(int*)s = 0;
        ArgumentVectorInit((std.ArgumentVector*)((byte*)s + 4));
        return s;
    }

    /// <summary>
    /// Frees the list's storage only: the holders in it belong to the caller.
    /// </summary>
    internal static void DestroyArgumentList(DotNetNS.CPBArgumentList* s)
    {
        ArgumentVectorDestroy((std.ArgumentVector*)((byte*)s + 4));
        delete(s, 16);
    }
}
