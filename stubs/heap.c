/*
 * Stand-in for the C runtime heap and OLEAUT32's VARIANT calls that DotNetInvoker's decompiled
 * code calls (operator new/delete, new[]/delete[], _invalid_parameter_noinfo_noreturn,
 * VariantInit, VariantCopy, VariantClear). The library's layouts keep addresses in 32-bit
 * words, so every block handed out here lies below 2 GB: one region is mapped low on first use
 * and blocks are carved from it, with freed blocks kept on a list per power-of-two size class.
 * VariantCopy copies plain values and references; a VARIANT that owns a string, an array, a
 * record or an object is refused with DISP_E_BADVARTYPE, since there is no OLE automation here.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

#define REGION_SIZE (512u << 20)
#define HEADER 16u
#define CLASSES 32

static char *region, *region_next, *region_end;
static void *free_lists[CLASSES];
static pthread_mutex_t heap_lock = PTHREAD_MUTEX_INITIALIZER;

static int map_region(void)
{
    /* Try a few low addresses until one is free; the whole region must end below 2 GB. */
    for (uintptr_t at = 0x10000000u; at + REGION_SIZE <= 0x80000000u; at += 0x08000000u) {
        void *p = mmap((void *)at, REGION_SIZE, PROT_READ | PROT_WRITE,
                       MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE, -1, 0);
        if (p == (void *)at) {
            region = region_next = p;
            region_end = region + REGION_SIZE;
            return 1;
        }
        if (p != MAP_FAILED)
            munmap(p, REGION_SIZE);
    }
    return 0;
}

static unsigned size_class(size_t size)
{
    unsigned c = 0;
    while (((size_t)HEADER << c) < size + HEADER)
        c++;
    return c;
}

void *cpp_new(unsigned size)
{
    unsigned c = size_class(size);
    char *block = NULL;
    if (c >= CLASSES)
        return NULL;
    pthread_mutex_lock(&heap_lock);
    if (region || map_region()) {
        if (free_lists[c]) {
            block = free_lists[c];
            free_lists[c] = *(void **)block;
        } else if ((size_t)(region_end - region_next) >= ((size_t)HEADER << c)) {
            block = region_next;
            region_next += (size_t)HEADER << c;
        }
    }
    pthread_mutex_unlock(&heap_lock);
    if (!block)
        return NULL;
    *(unsigned *)block = c;
    return block + HEADER;
}

void cpp_delete(void *p, unsigned size)
{
    (void)size;
    if (!p)
        return;
    char *block = (char *)p - HEADER;
    unsigned c = *(unsigned *)block;
    pthread_mutex_lock(&heap_lock);
    *(void **)block = free_lists[c];
    free_lists[c] = block;
    pthread_mutex_unlock(&heap_lock);
}

void *cpp_new_array(unsigned size) { return cpp_new(size); }

void cpp_delete_array(void *p) { cpp_delete(p, 0); }

void _invalid_parameter_noinfo_noreturn(void) { abort(); }

/* VARIANT: a 2-byte type at 0, three reserved words, the value in the 8 bytes at +8. */
typedef struct { unsigned short vt, r1, r2, r3; unsigned char data[8]; } VARIANT;

#define VT_BSTR 8
#define VT_DISPATCH 9
#define VT_VARIANT 12
#define VT_UNKNOWN 13
#define VT_RECORD 36
#define VT_ARRAY 0x2000
#define VT_BYREF 0x4000
#define DISP_E_BADVARTYPE ((int)0x80020008)

void VariantInit(VARIANT *v) { v->vt = 0; }

int VariantClear(VARIANT *v)
{
    memset(v, 0, sizeof *v);
    return 0;
}

int VariantCopy(VARIANT *dest, const VARIANT *src)
{
    unsigned short vt = src->vt;
    VariantClear(dest);
    if (!(vt & VT_BYREF) && ((vt & VT_ARRAY) || vt == VT_BSTR || vt == VT_DISPATCH ||
                             vt == VT_VARIANT || vt == VT_UNKNOWN || vt == VT_RECORD))
        return DISP_E_BADVARTYPE;
    *dest = *src;
    return 0;
}
