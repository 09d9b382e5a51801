using System;

internal unsafe partial class Module1
{
    internal static std.br* afg(std.br* s, std.br* _Right)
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
    internal static void amo(std.br* s, uint _Newcapacity)
    {
        uint capacity = _Newcapacity | 7u;
        uint length = (uint)(*(int*)((byte*)s + 16));
        char* ptr = ark((std.cf*)s, &capacity);
        CharTraitsCopy(ptr, StringText(s), length + 1);
        StringTidyDeallocate(s);
        *(int*)s = (int)ptr;
        *(int*)((byte*)s + 4) = 0;
        *(int*)((byte*)s + 16) = (int)length;
        *(int*)((byte*)s + 20) = (int)capacity;
    }

    internal static void amn()
    {
        throw new InvalidOperationException("string too long");
    }

    /// <summary>
    /// ptr may point into the string's own text: the copy is a memmove and such a count never needs
    /// a larger buffer.
    /// </summary>
    internal static std.br* StringAssign(std.br* s, char* ptr, uint count)
    {
        if (count > (uint)(*(int*)((byte*)s + 20)))
        {
            axk((std.ep*)s, count);
        }
        char* text = StringText(s);
        CharTraitsCopy(text, ptr, count);
        text[count] = '\0';
        *(int*)((byte*)s + 16) = (int)count;
        return s;
    }

    internal static char* StringText(std.br* s)
    {
        if (StringValLargeMode((std.cc*)s))
        {
            return (char*)(*(int*)s);
        }
        return (char*)s;
    }

    internal static void StringTidyDeallocate(std.br* s)
    {
        if (StringValLargeMode((std.cc*)s))
        {
            DeallocateStorage((void*)(*(int*)s), (uint)(*(int*)((byte*)s + 20) + 1) * 2);
        }
        StringTidyInit(s);
    }

    /// <summary>
    /// Same plan as the other *VectorAssignRange functions for 24-byte strings: new storage when
    /// capacity is short, else reassign the live strings and build or destroy the rest.
    /// </summary>
    internal static void aip(std.er* s, std.br* _First, uint _Newsize)
    {
        int begin = *(int*)s;
        uint capacity = (uint)((*(int*)((byte*)s + 8) - begin) / 24);
        if (_Newsize > capacity)
        {
            uint newCapacity = VectorGrowth(s, _Newsize, 24u);
            afr(s);
            std.br* ptr = att((std.fc*)s, newCapacity);
            *(int*)s = (int)ptr;
            *(int*)((byte*)s + 8) = (int)ptr + (int)(newCapacity * 24u);
            for (uint i = 0; i < _Newsize; i++)
            {
                afg((std.br*)((byte*)ptr + i * 24u), (std.br*)((byte*)_First + i * 24u));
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
                std.br* current = (std.br*)(begin + (int)(i * 24u));
                std.br* source = (std.br*)((byte*)_First + i * 24u);
                if (current != source)
                {
                    StringAssign(current, StringText(source), (uint)(*(int*)((byte*)source + 16)));
                }
            }
            int newLast = begin + (int)(_Newsize * 24u);
            for (int item = newLast; item < last; item += 24)
            {
                StringTidyDeallocate((std.br*)item);
            }
            for (uint i = oldSize; i < _Newsize; i++)
            {
                afg((std.br*)(begin + (int)(i * 24u)), (std.br*)((byte*)_First + i * 24u));
            }
            *(int*)((byte*)s + 4) = newLast;
        }
    }

    /// <summary>
    /// Destroys each string, frees the storage and leaves the vector empty.
    /// </summary>
    internal static void afr(std.er* s)
    {
        int begin = *(int*)s;
        if (begin != 0)
        {
            int last = *(int*)((byte*)s + 4);
            for (int item = begin; item != last; item += 24)
            {
                StringTidyDeallocate((std.br*)item);
            }
            DeallocateStorage((void*)begin, (uint)(*(int*)((byte*)s + 8) - begin));
            *(int*)s = 0;
            *(int*)((byte*)s + 4) = 0;
            *(int*)((byte*)s + 8) = 0;
        }
    }

    internal static std.br* bgp(std.er* s, std.br* _Val)
    {
        int last = *(int*)((byte*)s + 4);
        afg((std.br*)last, _Val);
        *(int*)((byte*)s + 4) = last + 24;
        return (std.br*)last;
    }

    /// <summary>
    /// Inserts a copy of _Val at _Whereptr in a full vector: new storage with ww's growth, the new
    /// string built first (_Val may be one of the old items), then the old strings moved bytewise
    /// around it and the old storage freed.
    /// </summary>
    internal static std.br* bgq(std.er* s, uint _Whereptr, std.br* _Val)
    {
        int begin = *(int*)s;
        int last = *(int*)((byte*)s + 4);
        uint size = (uint)((last - begin) / 24);
        uint newCapacity = VectorGrowth(s, size + 1, 24u);
        std.br* ptr = att((std.fc*)s, newCapacity);
        uint before = _Whereptr - (uint)begin;
        std.br* result = (std.br*)((byte*)ptr + before);
        afg(result, _Val);
        memmove(ptr, (void*)begin, before);
        memmove((byte*)result + 24, (void*)_Whereptr, (uint)last - _Whereptr);
        DeallocateStorage((void*)begin, (uint)(*(int*)((byte*)s + 8) - begin));
        *(int*)s = (int)ptr;
        *(int*)((byte*)s + 4) = (int)ptr + (int)((size + 1) * 24u);
        *(int*)((byte*)s + 8) = (int)ptr + (int)(newCapacity * 24u);
        return result;
    }

    internal static std.br* bgt(std.er* s, uint _Whereptr, std.br* _Val)
    {
        return bgq(s, _Whereptr, _Val);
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
        StringAssign((std.br*)((byte*)s + offset), lpValue, CharTraitsLength(lpValue));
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

    internal static void SetBlobArray(DotNetNS.CPBValue* s, std.eu* vctValue, int bIsRef)
    {
        *(int*)((byte*)s + 4) = 11;
        *(int*)((byte*)s + 8) = bIsRef;
        *(int*)((byte*)s + 12) = 0;
        *(int*)((byte*)s + 16) = 1;
        std.eu* target = (std.eu*)((byte*)s + 411);
        if (target != vctValue)
        {
            int first = *(int*)vctValue;
            BlobVectorAssignRange(target, (std.ep*)first, (uint)((*(int*)((byte*)vctValue + 4) - first) / 12));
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
        StringTidyInit((std.br*)((byte*)s + 176));
        StringTidyInit((std.br*)((byte*)s + 255));
        StringTidyInit((std.br*)((byte*)s + 291));
        StringTidyInit((std.br*)((byte*)s + 327));
        StringTidyInit((std.br*)((byte*)s + 363));
        return s;
    }

    /// <summary>
    /// Frees every slot's storage, destroys the item holders in the +32 list (null items are
    /// skipped) and then the list, clears the VARIANT and deletes the holder.
    /// </summary>
    internal static void DestroyValue(DotNetNS.CPBValue* s)
    {
        UShortVectorTidy((std.ej*)((byte*)s + 46));
        ShortVectorTidy((std.ek*)((byte*)s + 60));
        ValueVectorTidy((std.el*)((byte*)s + 76));
        UIntVectorTidy((std.em*)((byte*)s + 92));
        LongVectorTidy((std.en*)((byte*)s + 112));
        IntVectorTidy((std.eo*)((byte*)s + 128));
        FloatVectorTidy((std.es*)((byte*)s + 144));
        DoubleVectorTidy((std.et*)((byte*)s + 164));
        StringTidyDeallocate((std.br*)((byte*)s + 176));
        StringVectorTidy((std.er*)((byte*)s + 200));
        ValueVectorTidy((std.el*)((byte*)s + 216));
        ByteVectorTidy((std.ep*)((byte*)s + 229));
        CharVectorTidy((std.eq*)((byte*)s + 243));
        StringTidyDeallocate((std.br*)((byte*)s + 255));
        StringVectorTidy((std.er*)((byte*)s + 279));
        StringTidyDeallocate((std.br*)((byte*)s + 291));
        StringVectorTidy((std.er*)((byte*)s + 315));
        StringTidyDeallocate((std.br*)((byte*)s + 327));
        StringVectorTidy((std.er*)((byte*)s + 351));
        StringTidyDeallocate((std.br*)((byte*)s + 363));
        StringVectorTidy((std.er*)((byte*)s + 387));
        ByteVectorTidy((std.ep*)((byte*)s + 399));
        BlobVectorTidy((std.eu*)((byte*)s + 411));
        for (int item = *(int*)((byte*)s + 32); item != *(int*)((byte*)s + 36); item += 4)
        {
            if (*(int*)item != 0)
            {
                DestroyValue((DotNetNS.CPBValue*)(*(int*)item));
            }
        }
        ValueVectorTidy((std.el*)((byte*)s + 32));
        VariantClear((tagVARIANT*)((byte*)s + 423));
        delete(s, 447);
    }

    internal static DotNetNS.CPBArgumentList* CreateArgumentList()
    {
        DotNetNS.CPBArgumentList* s = (DotNetNS.CPBArgumentList*)@new(16);
        *(int*)s = 0;
        wc((std.bs*)((byte*)s + 4));
        return s;
    }

    /// <summary>
    /// Frees the list's storage only: the holders in it belong to the caller.
    /// </summary>
    internal static void DestroyArgumentList(DotNetNS.CPBArgumentList* s)
    {
        wb((std.bs*)((byte*)s + 4));
        delete(s, 16);
    }
}
