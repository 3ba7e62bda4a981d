/*
 * Pointer-level helpers that read and write fields at fixed byte offsets: copy, assign and compare
 * routines for several record types, walkers and lookups for pointer-linked lists, bounds-checked
 * accessors for arrays, and a temporary buffer that uses inline or heap storage. Record fields sit
 * at offsets from 4 upward. Every Assign-style method returns early when both pointers are the
 * same object and otherwise copies field by field, and the NotEquals-style methods negate the
 * matching equality test. List nodes shown here all keep the next link at offset 0 and the payload
 * at offset 8, and the GetNext-style walkers return the payload while moving the caller's position
 * to the next node, which becomes null after the last one. Scan results become NetworkEntry
 * objects that are either newly allocated or looked up by name, and entry arrays and word arrays
 * are stored to or loaded from an Archive, with a flag bit in the archive choosing the direction.
 */
using System;

internal partial class Module1 {
    /// <summary>
    /// Bubble-sorts the array in place. Each pass calls NameArraySwapIfOutOfOrder for every index
    /// from 0 to count-2 and ORs its results into changed. Another pass runs while any call in the
    /// previous pass returned nonzero. With a count of 3, each pass visits indices 0 and 1, and
    /// sorting ends after the first pass in which both calls return 0.
    /// </summary>
    internal static unsafe void NameArraySort(d9* self) {
        int index, changed;
        // The element count is the int at offset 8, so last is the highest index. It is -1 for an
        // empty array.
        int last = *(int*)((nint)self + 8) - 1;
        do {
            changed = 0;
            index = 0;
            // With zero or one element there is nothing to compare. This break leaves the outer
            // loop directly, and because changed was just reset, no further pass follows.
            if (0 >= last) {
                break;
            }
            do {
                changed = changed | NameArraySwapIfOutOfOrder(self, index);
                index = index + 1;
                // The bound is re-read from offset 8 on every step, so the pass follows the
                // array's current count rather than the value read at the start of the pass.
                last = *(int*)((nint)self + 8) - 1;
            } while (index < last);
        } while (changed != 0);
    }

    /// <summary>
    /// Elements are 4-byte string slots in a buffer whose address is stored at offset 4, and the
    /// count is stored at offset 8. For example, index 2 writes into the slot at buffer+8. An index
    /// below 0 or at or above the count goes to ThrowInvalidArgument, and the array never grows.
    /// </summary>
    internal static unsafe void StringArraySetAt(StringArray* self, int index, NativeString* value) {
        if (index >= 0 && index < *(int*)((nint)self + 8)) {
            // ConstructCopy fills the existing slot from value. The caller's string is left as the
            // source of the copy.
            ConstructCopy((NativeString*)(index * 4 + *(int*)((nint)self + 4)), value);
            return;
        }
        ThrowInvalidArgument();
    }

    /// <summary>
    /// Uses the same bounds check and slot arithmetic as StringArraySetAt, but returns the slot's
    /// address so the caller can read it or write to it in place.
    /// </summary>
    internal static unsafe NativeString* hpr(StringArray* self, int index) {
        if (index >= 0 && index < *(int*)((nint)self + 8)) {
            return (NativeString*)(index * 4 + *(int*)((nint)self + 4));
        }
        ThrowInvalidArgument();
        return null;
    }

    internal static unsafe int StringArrayGetUpperBound(StringArray* self) {
        // Returns count-1, so an empty array yields -1. Loops of the form index <= upper bound
        // then run zero times.
        return *(int*)((nint)self + 8) - 1;
    }

    /// <summary>
    /// The eso is passed to PtrListRemoveAll as a PtrList, so its layout must begin with the
    /// PtrList fields.
    /// </summary>
    internal static unsafe void ProfileRecordListRemoveAll(eso* self) {
        PtrListRemoveAll((PtrList*)self);
    }

    internal static unsafe void RecordListRemoveAll(fsl* self) {
        PtrListRemoveAll((PtrList*)self);
    }

    /// <summary>
    /// The self-assignment check avoids copying each string onto itself. Returning self lets
    /// callers chain assignments.
    /// </summary>
    internal static unsafe any* ProfileRecordAssign(any* self, any* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ProfileRecordCopy(self, other);
        return self;
    }

    /// <summary>
    /// Copies four ints at offsets 4 to 16, six strings at 20 to 40, an int at 44, strings at 48
    /// and 52, and ints at 56 and 60. Offset 0 is not touched. Strings are copied with
    /// ConstructCopy, while ints are plain assignments.
    /// </summary>
    internal static unsafe void ProfileRecordCopy(any* self, any* other) {
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        ConstructCopy((NativeString*)((nint)self + 20), (NativeString*)((nint)other + 20));
        ConstructCopy((NativeString*)((nint)self + 24), (NativeString*)((nint)other + 24));
        ConstructCopy((NativeString*)((nint)self + 28), (NativeString*)((nint)other + 28));
        ConstructCopy((NativeString*)((nint)self + 32), (NativeString*)((nint)other + 32));
        ConstructCopy((NativeString*)((nint)self + 36), (NativeString*)((nint)other + 36));
        ConstructCopy((NativeString*)((nint)self + 40), (NativeString*)((nint)other + 40));
        *(int*)((nint)self + 44) = *(int*)((nint)other + 44);
        ConstructCopy((NativeString*)((nint)self + 48), (NativeString*)((nint)other + 48));
        ConstructCopy((NativeString*)((nint)self + 52), (NativeString*)((nint)other + 52));
        *(int*)((nint)self + 56) = *(int*)((nint)other + 56);
        *(int*)((nint)self + 60) = *(int*)((nint)other + 60);
    }

    /// <summary>
    /// Returns 1 only when every field copied by ProfileRecordCopy is equal, with strings compared
    /// through StringEqualsString. The &amp;&amp; chain stops at the first mismatch, so the order
    /// of the checks affects only speed, not the result.
    /// </summary>
    internal static unsafe int ProfileRecordEquals(any* self, any* other) {
        if (*(int*)((nint)self + 4) == *(int*)((nint)other + 4) && *(int*)((nint)self + 8) == *(int*)((nint)other + 8) && *(int*)((nint)self + 12) == *(int*)((nint)other + 12) && *(int*)((nint)self + 16) == *(int*)((nint)other + 16) && StringEqualsString((NativeString*)((nint)self + 20), (NativeString*)((nint)other + 20)) && StringEqualsString((NativeString*)((nint)self + 24), (NativeString*)((nint)other + 24)) && StringEqualsString((NativeString*)((nint)self + 28), (NativeString*)((nint)other + 28)) && StringEqualsString((NativeString*)((nint)self + 32), (NativeString*)((nint)other + 32)) && StringEqualsString((NativeString*)((nint)self + 36), (NativeString*)((nint)other + 36)) && StringEqualsString((NativeString*)((nint)self + 40), (NativeString*)((nint)other + 40)) && *(int*)((nint)self + 44) == *(int*)((nint)other + 44) && StringEqualsString((NativeString*)((nint)self + 48), (NativeString*)((nint)other + 48)) && *(int*)((nint)self + 60) == *(int*)((nint)other + 60) && StringEqualsString((NativeString*)((nint)self + 52), (NativeString*)((nint)other + 52)) && *(int*)((nint)self + 56) == *(int*)((nint)other + 56)) {
            return 1;
        }
        return 0;
    }

    internal static unsafe int ProfileRecordNotEquals(any* self, any* other) {
        return ProfileRecordEquals(self, other) == 0 ? 1 : 0;
    }

    /// <summary>
    /// A looser comparison than ProfileRecordEquals. It skips the strings at 20, 24 and 52 and the
    /// ints at 56 and 60. Two records that differ only in those fields still match here.
    /// ProfileListContains uses this test.
    /// </summary>
    internal static unsafe int ProfileRecordMatches(any* self, any* other) {
        if (*(int*)((nint)self + 4) == *(int*)((nint)other + 4) && *(int*)((nint)self + 8) == *(int*)((nint)other + 8) && *(int*)((nint)self + 12) == *(int*)((nint)other + 12) && *(int*)((nint)self + 16) == *(int*)((nint)other + 16) && StringEqualsString((NativeString*)((nint)self + 28), (NativeString*)((nint)other + 28)) && StringEqualsString((NativeString*)((nint)self + 32), (NativeString*)((nint)other + 32)) && StringEqualsString((NativeString*)((nint)self + 36), (NativeString*)((nint)other + 36)) && StringEqualsString((NativeString*)((nint)self + 40), (NativeString*)((nint)other + 40)) && *(int*)((nint)self + 44) == *(int*)((nint)other + 44) && StringEqualsString((NativeString*)((nint)self + 48), (NativeString*)((nint)other + 48))) {
            return 1;
        }
        return 0;
    }

    internal static unsafe eso* ProfileListGetRecords(bhk* self) {
        // The returned list is embedded in the bhk at offset 4, not stored behind a pointer.
        // Changes made through it therefore change the bhk itself.
        return (eso*)((nint)self + 4);
    }

    /// <summary>
    /// Calls ProfileListRebuild first, then walks the node chain from the pointer at offset 8. That
    /// pointer is offset 4 of the embedded list returned by ProfileListGetRecords. Each stored
    /// record is tested against item with ProfileRecordMatches. The result is 1 at the first match
    /// and 0 if the chain ends without one, including when the list is empty.
    /// </summary>
    internal static unsafe int ProfileListContains(bhk* self, any* item) {
        Position* node;
        int found = 0;
        ProfileListRebuild(self);
        node = (Position*)*(int*)((nint)self + 8);
        if (node != null) {
            do {
                PtrList.Node* entry = (PtrList.Node*)node;
                if ((nint)node == 0) {
                    ThrowInvalidArgument();
                }
                // The next link is read before the payload is tested, so node already points to
                // the following entry when the break is taken.
                node = (Position*)*(int*)node;
                // Each node stores a record pointer at offset 8, which is dereferenced and passed
                // as self to the comparison.
                if (ProfileRecordMatches((any*)*(int*)((nint)entry + 8), item) != 0) {
                    found = 1;
                    break;
                }
            } while ((nint)node != 0);
        }
        return found;
    }

    internal static unsafe Position* ProfileRecordListAddTail(eso* self, any* item) {
        // Returns the Position of the new tail node. Callers can keep it for RecordListInsertAfter
        // or the GetAt helpers.
        return PtrListAddTail((PtrList*)self, (void*)item);
    }

    /// <summary>
    /// Iterator step. Reads the current node from *position, moves *position to that node's next
    /// link at offset 0, and returns the record pointer stored at offset 8. After the last node,
    /// *position becomes null, which ends a caller's loop. A null position throws.
    /// </summary>
    internal static unsafe any* RecordListGetNext(fsl* self, Position** position) {
        PtrList.Node* node = (PtrList.Node*)*(int*)position;
        if ((nint)node == 0) {
            ThrowInvalidArgument();
        }
        *(int*)position = *(int*)node;
        return (any*)*(int*)((nint)node + 8);
    }

    /// <summary>
    /// Returns the address of the payload slot rather than its value, so a caller can replace the
    /// stored pointer in place. A null position throws.
    /// </summary>
    internal static unsafe any** RecordListGetAt(fsl* self, Position* position) {
        if ((nint)position == 0) {
            ThrowInvalidArgument();
        }
        return (any**)((nint)position + 8);
    }

    internal static unsafe Position* RecordListInsertAfter(fsl* self, Position* position, any* item) {
        return PtrListInsertAfter((PtrList*)self, position, (void*)item);
    }

    /// <summary>
    /// Uses the same payload-slot arithmetic as RecordListGetAt, but for an untyped PtrList.
    /// </summary>
    internal static unsafe void** PtrListGetAt(PtrList* self, Position* position) {
        if ((nint)position == 0) {
            ThrowInvalidArgument();
        }
        return (void**)((nint)position + 8);
    }

    internal static unsafe int c(al7* self) {
        // The al7 begins with a string at offset 0, and this returns 1 when that string is not
        // empty.
        return !StringIsEmpty((SimpleString*)self) ? 1 : 0;
    }

    /// <summary>
    /// An empty stored string never matches, even when text is also empty. The StringCompare step
    /// runs only for a non-empty value and counts as a match only when it returns 0.
    /// </summary>
    internal static unsafe int a(al7* self, NativeString* text) {
        if (!StringIsEmpty((SimpleString*)self) && StringCompare((NativeString*)self, StringText((SimpleString*)text)) == 0) {
            return 1;
        }
        return 0;
    }

    internal static unsafe void hxs(al7* self) {
        StringEmpty((SimpleString*)self);
    }

    /// <summary>
    /// The Timestamp is embedded at offset 4, directly after the string at offset 0.
    /// </summary>
    internal static unsafe Timestamp* b(al7* self) {
        return (Timestamp*)((nint)self + 4);
    }

    internal static unsafe NativeString* a(al7* self) {
        return (NativeString*)self;
    }

    /// <summary>
    /// Only the low byte of the flags is read, so mask bits above bit 7 can never match. The result
    /// is 1 if any bit of mask is set. For example, flags 0x04 with mask 0x05 gives 1, and with
    /// mask 0x02 gives 0.
    /// </summary>
    internal static unsafe int ProfileFlagsTestMask(ProfileFlags* self, ProfileFlags.a* flags, uint mask) {
        int result;
        if ((*(byte*)flags & mask) == 0u) {
            result = 0;
        } else {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// ORs the low eight bits of mask into the flags byte. Bits already set stay set.
    /// </summary>
    internal static unsafe void ProfileFlagsSetMask(ProfileFlags* self, ProfileFlags.a* flags, uint mask) {
        *(sbyte*)flags = (sbyte)(*(byte*)flags | (byte)mask);
    }

    /// <summary>
    /// ~mask is truncated to a byte, so only mask bits 0 to 7 are cleared. The other bits in the
    /// flags byte are kept.
    /// </summary>
    internal static unsafe void ProfileFlagsClearMask(ProfileFlags* self, ProfileFlags.a* flags, uint mask) {
        *(sbyte*)flags = (sbyte)(*(byte*)flags & ~mask);
    }

    internal static unsafe void a(h5* self) {
        StringMapRemoveAll((StringMap*)self);
    }

    internal static unsafe void hxv(al7* self) {
        DestroyString((NativeString*)self);
    }

    /// <summary>
    /// Checks the flag with value 1 through ProfileFlagsIsSet.
    /// </summary>
    internal static unsafe int g(ProfileFlags* self) {
        return ProfileFlagsIsSet(self, 1);
    }

    internal static unsafe int d(ProfileFlags* self) {
        return ProfileFlagsLoad(self);
    }

    /// <summary>
    /// Loading and storing both pass the string at offset 8 of the ProfileFlags, so
    /// ProfileFlagsStore writes to the same place that this method reads from.
    /// </summary>
    internal static unsafe int ProfileFlagsLoadInto(ProfileFlags* self, ProfileFlags.a* flags) {
        return ProfileFlagsRead(self, flags, (NativeString*)((nint)self + 8));
    }

    internal static unsafe int ProfileFlagsStore(ProfileFlags* self, ProfileFlags.a* flags) {
        return ProfileFlagsWrite(self, flags, (NativeString*)((nint)self + 8));
    }

    /// <summary>
    /// On return, value receives the pointer stored under key, typed as an al7. The int result is
    /// whatever StringMapLookup returns.
    /// </summary>
    internal static unsafe int a(h5* self, char* key, al7** value) {
        return StringMapLookup((StringMap*)self, key, (void**)value);
    }

    internal static unsafe long a(fur* self) {
        return *(long*)self;
    }

    /// <summary>
    /// Resets the 64-bit value to 0 and returns self so the call can be chained.
    /// </summary>
    internal static unsafe fur* hyd(fur* self) {
        *(long*)self = 0;
        return self;
    }

    internal static unsafe fur* a(fur* self, long value) {
        *(long*)self = value;
        return self;
    }

    /// <summary>
    /// Self-guarded assignment for fqo: three strings at offsets 4, 8 and 12, then ints at 16 and
    /// 20. c below does the same copy without the self check.
    /// </summary>
    internal static unsafe fqo* e(fqo* self, fqo* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        ConstructCopy((NativeString*)((nint)self + 12), (NativeString*)((nint)other + 12));
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
        return self;
    }

    internal static unsafe void c(fqo* self, fqo* other) {
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        ConstructCopy((NativeString*)((nint)self + 12), (NativeString*)((nint)other + 12));
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)self + 20) = *(int*)((nint)other + 20);
    }

    /// <summary>
    /// Returns 1 when the three strings agree under StringCompareNoCase and both ints are equal.
    /// This covers exactly the fields that e and c copy.
    /// </summary>
    internal static unsafe int b(fqo* self, fqo* other) {
        if (StringCompareNoCase((NativeString*)((nint)self + 4), StringText((SimpleString*)((nint)other + 4))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 8), StringText((SimpleString*)((nint)other + 8))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 12), StringText((SimpleString*)((nint)other + 12))) == 0 && *(int*)((nint)self + 16) == *(int*)((nint)other + 16) && *(int*)((nint)self + 20) == *(int*)((nint)other + 20)) {
            return 1;
        }
        return 0;
    }

    internal static unsafe int a(fqo* self, fqo* other) {
        return b(self, other) == 0 ? 1 : 0;
    }

    internal static unsafe ProfileSettings* ProfileSettingsAssign(ProfileSettings* self, ProfileSettings* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ProfileSettingsCopy(self, other);
        return self;
    }

    internal static unsafe int ProfileSettingsNotEquals(ProfileSettings* self, ProfileSettings* other) {
        return ProfileSettingsEquals(self, other) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns the int at offset 12 of the ds6.
    /// </summary>
    internal static unsafe int hsf(ds6* self) {
        return *(int*)((nint)self + 12);
    }

    /// <summary>
    /// Walker step like RecordListGetNext, except the fqo is stored inside the node at offset 8.
    /// The returned pointer therefore addresses the node's own copy, not a separately allocated
    /// object.
    /// </summary>
    internal static unsafe fqo* hqd(ds6* self, Position** position) {
        ds6.a* node = (ds6.a*)*(int*)position;
        *(int*)position = *(int*)node;
        return (fqo*)((nint)node + 8);
    }

    internal static unsafe cjp* c(cjp* self, cjp* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        a(self, other);
        return self;
    }

    /// <summary>
    /// Copies an int at 4, a string at 8, ints at 12 and 16, and strings at 20, 24, 36, 40, 28 and
    /// 32. Each field is handled once, so the order of the string copies does not change the
    /// result.
    /// </summary>
    internal static unsafe void a(cjp* self, cjp* other) {
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        *(int*)((nint)self + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        ConstructCopy((NativeString*)((nint)self + 20), (NativeString*)((nint)other + 20));
        ConstructCopy((NativeString*)((nint)self + 24), (NativeString*)((nint)other + 24));
        ConstructCopy((NativeString*)((nint)self + 36), (NativeString*)((nint)other + 36));
        ConstructCopy((NativeString*)((nint)self + 40), (NativeString*)((nint)other + 40));
        ConstructCopy((NativeString*)((nint)self + 28), (NativeString*)((nint)other + 28));
        ConstructCopy((NativeString*)((nint)self + 32), (NativeString*)((nint)other + 32));
    }

    internal static unsafe int hye(cjp* self, cjp* other) {
        // The string at 8 uses StringCompareNoCase, the string at 20 uses StringCompare, and those
        // at 24, 28 and 32 use StringEqualsString. The strings at 36 and 40 are copied by a but
        // are not compared here, so two cjp values that differ only there count as equal.
        if (*(int*)((nint)self + 4) == *(int*)((nint)other + 4) && StringCompareNoCase((NativeString*)((nint)self + 8), StringText((SimpleString*)((nint)other + 8))) == 0 && *(int*)((nint)self + 16) == *(int*)((nint)other + 16) && StringCompare((NativeString*)((nint)self + 20), StringText((SimpleString*)((nint)other + 20))) == 0 && StringEqualsString((NativeString*)((nint)self + 24), (NativeString*)((nint)other + 24)) && StringEqualsString((NativeString*)((nint)self + 28), (NativeString*)((nint)other + 28)) && StringEqualsString((NativeString*)((nint)self + 32), (NativeString*)((nint)other + 32)) && *(int*)((nint)self + 12) == *(int*)((nint)other + 12)) {
            return 1;
        }
        return 0;
    }

    internal static unsafe int hyf(cjp* self, cjp* other) {
        return hye(self, other) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Same field copy as a(dk3), which follows, with a self-assignment check added: an int at 4,
    /// strings at 8 and 12, and an int at 16.
    /// </summary>
    internal static unsafe dk3* c(dk3* self, dk3* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        ConstructCopy((NativeString*)((nint)self + 12), (NativeString*)((nint)other + 12));
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
        return self;
    }

    internal static unsafe void a(dk3* self, dk3* other) {
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        ConstructCopy((NativeString*)((nint)self + 12), (NativeString*)((nint)other + 12));
        *(int*)((nint)self + 16) = *(int*)((nint)other + 16);
    }

    /// <summary>
    /// Compares the same four fields that the copy handles, using StringCompareNoCase for both
    /// strings.
    /// </summary>
    internal static unsafe int hyg(dk3* self, dk3* other) {
        if (*(int*)((nint)self + 4) == *(int*)((nint)other + 4) && StringCompareNoCase((NativeString*)((nint)self + 8), StringText((SimpleString*)((nint)other + 8))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 12), StringText((SimpleString*)((nint)other + 12))) == 0 && *(int*)((nint)self + 16) == *(int*)((nint)other + 16)) {
            return 1;
        }
        return 0;
    }

    internal static unsafe int hyh(dk3* self, dk3* other) {
        return hyg(self, other) == 0 ? 1 : 0;
    }

    /// <summary>
    /// ServiceSettings has a single string, at offset 4, and that string is all that assignment,
    /// copy and comparison involve.
    /// </summary>
    internal static unsafe ServiceSettings* ServiceSettingsAssign(ServiceSettings* self, ServiceSettings* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        return self;
    }

    internal static unsafe void ServiceSettingsCopy(ServiceSettings* self, ServiceSettings* other) {
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
    }

    internal static unsafe int ServiceSettingsEquals(ServiceSettings* self, ServiceSettings* other) {
        return StringCompareNoCase((NativeString*)((nint)self + 4), StringText((SimpleString*)((nint)other + 4))) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Repeats the comparison from ServiceSettingsEquals instead of calling it, and returns its
    /// inverse.
    /// </summary>
    internal static unsafe int ServiceSettingsNotEquals(ServiceSettings* self, ServiceSettings* other) {
        int result;
        if (StringCompareNoCase((NativeString*)((nint)self + 4), StringText((SimpleString*)((nint)other + 4))) == 0) {
            result = 0;
        } else {
            result = 1;
        }
        return result;
    }

    internal static unsafe AdapterSettings* AdapterSettingsAssign(AdapterSettings* self, AdapterSettings* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        return self;
    }

    internal static unsafe void AdapterSettingsCopy(AdapterSettings* self, AdapterSettings* other) {
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
    }

    /// <summary>
    /// Both strings must agree under StringCompareNoCase for the result to be 1.
    /// </summary>
    internal static unsafe int AdapterSettingsEquals(AdapterSettings* self, AdapterSettings* other) {
        if (StringCompareNoCase((NativeString*)((nint)self + 4), StringText((SimpleString*)((nint)other + 4))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 8), StringText((SimpleString*)((nint)other + 8))) == 0) {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// By De Morgan's law, this returns 1 when either string differs, which is always the inverse
    /// of AdapterSettingsEquals.
    /// </summary>
    internal static unsafe int AdapterSettingsNotEquals(AdapterSettings* self, AdapterSettings* other) {
        int result;
        if (StringCompareNoCase((NativeString*)((nint)self + 4), StringText((SimpleString*)((nint)other + 4))) != 0 || StringCompareNoCase((NativeString*)((nint)self + 8), StringText((SimpleString*)((nint)other + 8))) != 0) {
            result = 1;
        } else {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Self-guarded copy of the four strings at offsets 4 to 16. c(dv2) below does the same copy
    /// without the check.
    /// </summary>
    internal static unsafe dv2* e(dv2* self, dv2* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        ConstructCopy((NativeString*)((nint)self + 12), (NativeString*)((nint)other + 12));
        ConstructCopy((NativeString*)((nint)self + 16), (NativeString*)((nint)other + 16));
        return self;
    }

    internal static unsafe void c(dv2* self, dv2* other) {
        ConstructCopy((NativeString*)((nint)self + 4), (NativeString*)((nint)other + 4));
        ConstructCopy((NativeString*)((nint)self + 8), (NativeString*)((nint)other + 8));
        ConstructCopy((NativeString*)((nint)self + 12), (NativeString*)((nint)other + 12));
        ConstructCopy((NativeString*)((nint)self + 16), (NativeString*)((nint)other + 16));
    }

    /// <summary>
    /// All four strings must agree under StringCompareNoCase. The first mismatch ends the
    /// &amp;&amp; chain.
    /// </summary>
    internal static unsafe int b(dv2* self, dv2* other) {
        if (StringCompareNoCase((NativeString*)((nint)self + 4), StringText((SimpleString*)((nint)other + 4))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 8), StringText((SimpleString*)((nint)other + 8))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 12), StringText((SimpleString*)((nint)other + 12))) == 0 && StringCompareNoCase((NativeString*)((nint)self + 16), StringText((SimpleString*)((nint)other + 16))) == 0) {
            return 1;
        }
        return 0;
    }

    internal static unsafe int a(dv2* self, dv2* other) {
        return b(self, other) == 0 ? 1 : 0;
    }

    internal static unsafe ConnectionSettings* ConnectionSettingsAssign(ConnectionSettings* self, ConnectionSettings* other) {
        if ((nint)self == (nint)other) {
            return self;
        }
        ConnectionSettingsCopy(self, other);
        return self;
    }

    internal static unsafe int ConnectionSettingsNotEquals(ConnectionSettings* self, ConnectionSettings* other) {
        return ConnectionSettingsEquals(self, other) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns the int at offset 12 of the s4.
    /// </summary>
    internal static unsafe int hsc(s4* self) {
        return *(int*)((nint)self + 12);
    }

    /// <summary>
    /// Returns the first node pointer stored at offset 4, which is null when no node is linked
    /// there.
    /// </summary>
    internal static unsafe Position* hsd(s4* self) {
        return (Position*)*(int*)((nint)self + 4);
    }

    /// <summary>
    /// Walker step that returns the dv2 stored inside the node at offset 8 and advances *position
    /// to the next link. hyi below is identical.
    /// </summary>
    internal static unsafe dv2* a(s4* self, Position** position) {
        s4.a* node = (s4.a*)*(int*)position;
        *(int*)position = *(int*)node;
        return (dv2*)((nint)node + 8);
    }

    internal static unsafe dv2* hyi(s4* self, Position** position) {
        s4.a* node = (s4.a*)*(int*)position;
        *(int*)position = *(int*)node;
        return (dv2*)((nint)node + 8);
    }

    /// <summary>
    /// Allocates 112 bytes and runs NetworkConstruct on them. If NetworkConstruct throws,
    /// constructed stays false and the finally block hands the memory to CleanupFailedConstruction
    /// with OperatorDelete, so it is released. If OperatorNew returns null, no construction happens
    /// and null is returned.
    /// </summary>
    internal static unsafe e4q* NetworkCreateObject() {
        NetworkEntry* memory = (NetworkEntry*)OperatorNew(112u);
        bool constructed = false;
        NetworkEntry* result;
        try {
            if ((nint)memory != 0) {
                result = NetworkConstruct(memory);
                constructed = true;
            } else {
                result = null;
                constructed = true;
            }
        } finally {
            if (!constructed) {
                CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
            }
        }
        return (e4q*)result;
    }

    internal static unsafe RuntimeClass* NetworkGetRuntimeClass() {
        return NetworkClass();
    }

    /// <summary>
    /// Returns null for a null source. Otherwise the target entry is either newly constructed, when
    /// createNew is nonzero, or found with NetworkFindByName using the string at offset 4 of the
    /// source. If the lookup finds nothing, no field is written and null is returned.
    /// </summary>
    internal static unsafe NetworkEntry* ScanResultToNetwork(bf1* source, int createNew) {
        NetworkEntry* result;
        if ((nint)source == 0) {
            return null;
        }
        if (createNew != 0) {
            NetworkEntry* memory = (NetworkEntry*)OperatorNew(112u);
            bool constructed = false;
            NetworkEntry* created;
            try {
                if ((nint)memory != 0) {
                    created = NetworkConstruct(memory);
                    constructed = true;
                } else {
                    created = null;
                    constructed = true;
                }
            } finally {
                if (!constructed) {
                    CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
                }
            }
            result = created;
        } else {
            // The name string at offset 4 of the source is the lookup key. The matching entry, if
            // any, is updated in place by the copies below.
            result = NetworkFindByName(StringText((SimpleString*)((nint)source + 4)));
        }
        if ((nint)result != 0) {
            ConstructCopy((NativeString*)((nint)result + 12), (NativeString*)((nint)source + 8));
            *(short*)((nint)result + 20) = (short)(*(int*)((nint)source + 16) << 8);
            ConstructCopy((NativeString*)((nint)result + 76), (NativeString*)((nint)source + 20));
            *(byte*)((nint)result + 72) = *(byte*)((nint)source + 12);
            *(byte*)((nint)result + 73) = *(byte*)((nint)source + 13);
        }
        return result;
    }

    /// <summary>
    /// Follows the same create-or-find steps as ScanResultToNetwork, but reads from a source with a
    /// different layout and also fills the byte at 40 and the channel list.
    /// </summary>
    internal static unsafe NetworkEntry* ScanResult11aToNetwork(fr3* source, int createNew) {
        NetworkEntry* result;
        if ((nint)source == 0) {
            return null;
        }
        if (createNew != 0) {
            NetworkEntry* memory = (NetworkEntry*)OperatorNew(112u);
            bool constructed = false;
            NetworkEntry* created;
            try {
                if ((nint)memory != 0) {
                    created = NetworkConstruct(memory);
                    constructed = true;
                } else {
                    created = null;
                    constructed = true;
                }
            } finally {
                if (!constructed) {
                    CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
                }
            }
            result = created;
        } else {
            result = NetworkFindByName(StringText((SimpleString*)((nint)source + 4)));
        }
        if ((nint)result != 0) {
            ConstructCopy((NativeString*)((nint)result + 12), (NativeString*)((nint)source + 8));
            *(short*)((nint)result + 20) = (short)(*(int*)((nint)source + 76) << 8 | 1);
            *(byte*)((nint)result + 72) = *(byte*)((nint)source + 12);
            *(byte*)((nint)result + 73) = *(byte*)((nint)source + 13);
            *(sbyte*)((nint)result + 40) = (sbyte)(*(int*)((nint)source + 72));
            // The channel list is embedded in the entry at offset 84, and its contents come from
            // the string list at offset 16 of the source.
            ChannelListAddFromStrings((ChannelList*)((nint)result + 84), (StringList*)((nint)source + 16));
        }
        return result;
    }

    internal static unsafe NetworkEntry* b(ushort* self) {
        return NetworkFindByWideName(self);
    }

    /// <summary>
    /// Resets the list to empty by zeroing the head at 4, the field at 8, the count at 12 and the
    /// free-list head at 16. It also releases the block chain stored at offset 20.
    /// </summary>
    internal static unsafe void ChannelListRemoveAll(ChannelList* self) {
        ChannelList.a* node = (ChannelList.a*)*(int*)((nint)self + 4);
        if ((nint)node != 0) {
            do {
                node = (ChannelList.a*)*(int*)node;
            } while ((nint)node != 0);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        // The chain pointer is zeroed right after it is freed, so a second RemoveAll passes 0
        // rather than the released chain.
        PlexFreeDataChain(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    internal static unsafe Position* ChannelListGetHeadPosition(ChannelList* self) {
        // Returns null when the list is empty, because RemoveAll zeroes this head pointer.
        return (Position*)*(int*)((nint)self + 4);
    }

    /// <summary>
    /// Returns the address of the ushort stored inside the node at offset 8, then moves *position
    /// to the next node.
    /// </summary>
    internal static unsafe ushort* ChannelListGetNext(ChannelList* self, Position** position) {
        ChannelList.a* node = (ChannelList.a*)*(int*)position;
        *(int*)position = *(int*)node;
        return (ushort*)((nint)node + 8);
    }

    /// <summary>
    /// A null start searches from the head. Otherwise the search begins at the node after start, so
    /// repeated calls that pass back the previous result find later matches. The result is the
    /// Position of the first node whose ushort equals *value, or null if there is none. A null
    /// value throws.
    /// </summary>
    internal static unsafe Position* ChannelListFind(ChannelList* self, ushort* value, Position* start) {
        ChannelList.a* node;
        if ((nint)start == 0) {
            node = (ChannelList.a*)*(int*)((nint)self + 4);
        } else {
            node = (ChannelList.a*)*(int*)start;
        }
        while ((nint)node != 0) {
            ushort* key = (ushort*)((nint)node + 8);
            if ((nint)key == 0 || (nint)value == 0) {
                ThrowInvalidArgument();
                return (Position*)node;
            }
            if (*key == *value) {
                return (Position*)node;
            }
            node = (ChannelList.a*)*(int*)node;
        }
        return null;
    }

    /// <summary>
    /// Writes the character count as a prefix and then the characters at two bytes each. For
    /// example, a string of 3 characters writes a count of 3 followed by 6 bytes of text.
    /// </summary>
    internal static unsafe Archive* ArchiveWriteString(Archive* archive, NativeString* text) {
        ArchiveWriteStringLength(archive, (uint)StringLength((SimpleString*)text), 1);
        ArchiveWrite(archive, (void*)StringText((SimpleString*)text), (uint)(StringLength((SimpleString*)text) << 1));
        return archive;
    }

    internal static unsafe int NetworkArrayGetSize(fnc* self) {
        return *(int*)((nint)self + 8);
    }

    /// <summary>
    /// Releases the element buffer at offset 4 and zeroes the pointer. It also zeroes the size at 8
    /// and the int at 12, leaving an empty array with no storage.
    /// </summary>
    internal static unsafe void NetworkArrayRemoveAll(fnc* self) {
        uint data = (uint)(*(int*)((nint)self + 4));
        if (data != 0u) {
            OperatorDeleteArray(data);
            *(int*)((nint)self + 4) = 0;
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    /// <summary>
    /// Elements are 8 bytes wide in the buffer at offset 4. Index 3 addresses buffer+24. An index
    /// outside 0 to size-1 throws.
    /// </summary>
    internal static unsafe NetworkEntry.a* NetworkArrayElementAt(fnc* self, int index) {
        if (index >= 0 && index < *(int*)((nint)self + 8)) {
            return (NetworkEntry.a*)(index * 8 + *(int*)((nint)self + 4));
        }
        ThrowInvalidArgument();
        return null;
    }

    /// <summary>
    /// Bit 0 of the int at offset 24 of the archive selects the direction: clear stores, set loads.
    /// When storing, the count is written before the elements. When loading, the count is read and
    /// the array is resized before the elements are read, so the buffer holds that many elements
    /// before SerializeNetworkElements fills it.
    /// </summary>
    internal static unsafe void NetworkArraySerialize(fnc* self, Archive* archive) {
        if ((*(int*)((nint)archive + 24) & 1) == 0) {
            ArchiveWriteCount(archive, (uint)(*(int*)((nint)self + 8)));
        } else {
            uint count = ArchiveReadCount(archive);
            ArraySetSize(self, (int)count, -1);
        }
        SerializeNetworkElements(archive, (NetworkEntry.a*)*(int*)((nint)self + 4), *(int*)((nint)self + 8));
    }

    /// <summary>
    /// The buffer keeps its data pointer at offset 0 and inline storage from offset 4. The pointer
    /// is zeroed first, and CharTempBufferAllocate then decides where it points.
    /// </summary>
    internal static unsafe dlf* CharTempBufferConstruct(dlf* self, uint count) {
        *(int*)self = 0;
        CharTempBufferAllocate(self, count);
        return self;
    }

    /// <summary>
    /// Heap memory is freed only when the pointer is not the inline address at self+4. Storage
    /// inside the object itself is never passed to Free.
    /// </summary>
    internal static unsafe void CharTempBufferDestruct(dlf* self) {
        if (*(int*)self != (nint)self + 4) {
            CharTempBufferFreeHeap(self);
        }
    }

    internal static unsafe sbyte* CharTempBufferGetData(dlf* self) {
        return (sbyte*)*(int*)self;
    }

    /// <summary>
    /// The wide-character version of CharTempBufferConstruct. Its count is in characters and is
    /// converted to bytes during allocation.
    /// </summary>
    internal static unsafe bn2* WideTempBufferConstruct(bn2* self, uint count) {
        *(int*)self = 0;
        WideTempBufferAllocate(self, count);
        return self;
    }

    internal static unsafe void WideTempBufferDestruct(bn2* self) {
        if (*(int*)self != (nint)self + 4) {
            WideTempBufferFreeHeap(self);
        }
    }

    internal static unsafe char* WideTempBufferGetData(bn2* self) {
        return (char*)*(int*)self;
    }

    /// <summary>
    /// The count is widened to 64 bits before the limit check. Because a uint never exceeds
    /// 4294967295, the check always passes for this byte-sized buffer, and the value goes through
    /// unchanged as the size.
    /// </summary>
    internal static unsafe sbyte* CharTempBufferAllocate(dlf* self, uint count) {
        uint size = default;
        ulong requested = count;
        if (requested <= 4294967295ul) {
            size = (uint)requested;
        } else {
            AtlThrow(-2147024809);
        }
        return CharTempBufferAllocateBytes(self, size);
    }

    internal static unsafe void CharTempBufferFreeHeap(dlf* self) {
        Free(*(int*)self);
    }

    /// <summary>
    /// Multiplying by 2 in 64 bits catches sizes that would wrap in 32 bits. A count of 0x80000000
    /// gives 0x100000000 bytes, which is over the limit and goes to AtlThrow. A count of 64 gives
    /// 128 bytes.
    /// </summary>
    internal static unsafe char* WideTempBufferAllocate(bn2* self, uint count) {
        uint size = default;
        ulong requested = count * 2ul;
        if (requested <= 4294967295ul) {
            size = (uint)requested;
        } else {
            AtlThrow(-2147024809);
        }
        return WideTempBufferAllocateBytes(self, size);
    }

    internal static unsafe void WideTempBufferFreeHeap(bn2* self) {
        Free(*(int*)self);
    }

    /// <summary>
    /// Requests of up to 128 bytes use the inline storage at self+4, and larger ones go to the
    /// heap. For example, 128 chars stay inline and 129 go to the heap.
    /// </summary>
    internal static unsafe sbyte* CharTempBufferAllocateBytes(dlf* self, uint size) {
        if (size > 128u) {
            CharTempBufferAllocateHeap(self, size);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (sbyte*)*(int*)self;
    }

    /// <summary>
    /// The same 128-byte threshold applies here in bytes, so 64 wide characters (128 bytes) stay
    /// inline and 65 (130 bytes) go to the heap.
    /// </summary>
    internal static unsafe char* WideTempBufferAllocateBytes(bn2* self, uint size) {
        if (size > 128u) {
            WideTempBufferAllocateHeap(self, size);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (char*)*(int*)self;
    }

    /// <summary>
    /// A null result from Malloc goes to AtlThrow with an error code. Otherwise the block becomes
    /// the buffer's data pointer, and CharTempBufferDestruct later frees it because it differs from
    /// self+4.
    /// </summary>
    internal static unsafe void CharTempBufferAllocateHeap(dlf* self, uint size) {
        sbyte* buffer = (sbyte*)Malloc(size);
        if (buffer == null) {
            AtlThrow(-2147024882);
        }
        *(int*)self = (int)buffer;
    }

    internal static unsafe void WideTempBufferAllocateHeap(bn2* self, uint size) {
        char* buffer = (char*)Malloc(size);
        if (buffer == null) {
            AtlThrow(-2147024882);
        }
        *(int*)self = (int)buffer;
    }

    /// <summary>
    /// Pushes the node onto the free list at offset 16 by writing the old free-list head into the
    /// node's link word at offset 0. It then decrements the count at 12. When the count reaches 0,
    /// ChannelListRemoveAll resets all list fields and releases the block chain.
    /// </summary>
    internal static unsafe void ChannelListFreeNode(ChannelList* self, ChannelList.a* node) {
        *(int*)node = *(int*)((nint)self + 16);
        *(int*)((nint)self + 16) = (int)node;
        *(int*)((nint)self + 12) = *(int*)((nint)self + 12) - 1;
        if (*(int*)((nint)self + 12) == 0) {
            ChannelListRemoveAll(self);
        }
    }

    /// <summary>
    /// Returns 1 when the two ushort values are equal and 0 otherwise. A null pointer on either
    /// side throws.
    /// </summary>
    internal static unsafe int CompareWordElements(ushort* left, ushort* right) {
        if ((nint)left == 0 || (nint)right == 0) {
            ThrowInvalidArgument();
        }
        return *left == *right ? 1 : 0;
    }

    /// <summary>
    /// A nonzero count with null data throws, while a count of 0 with null data is accepted and
    /// moves nothing. The direction comes from bit 0 of the archive int at offset 24.
    /// </summary>
    internal static unsafe void SerializeWordElements(Archive* archive, ushort* data, int count) {
        if (count != 0 && (nint)data == 0) {
            ThrowInvalidArgument();
        }
        uint remaining = (uint)count;
        ushort* cursor = data;
        if ((*(int*)((nint)archive + 24) & 1) == 0) {
            while (remaining > 0u) {
                // Chunks are capped at 1073741823 elements so that chunk * 2 fits in a uint:
                // 1073741823 * 2 = 2147483646. For example, a count of 5 moves as one 10-byte
                // chunk.
                uint chunk = remaining < 1073741823u ? remaining : 1073741823u;
                ArchiveWrite(archive, (void*)cursor, chunk * 2u);
                remaining = remaining - chunk;
                cursor = cursor + chunk;
            }
        } else {
            while (remaining > 0u) {
                uint chunk = remaining < 1073741823u ? remaining : 1073741823u;
                uint bytes = chunk * 2u;
                // A read that returns fewer bytes than requested raises an archive exception with
                // codes 3 and 0, and the loop stops instead of continuing past the short read.
                if (ArchiveRead(archive, (void*)cursor, bytes) != bytes) {
                    ThrowArchiveException(3, 0);
                    break;
                }
                remaining = remaining - chunk;
                cursor = cursor + chunk;
            }
        }
    }

    /// <summary>
    /// Forwards to NetworkArrayElementAt, so the same bounds check and 8-byte element arithmetic
    /// apply.
    /// </summary>
    internal static unsafe NetworkEntry.a* NetworkArrayGetAt(fnc* self, int index) {
        return NetworkArrayElementAt(self, index);
    }
}
