// Stand-in for MFC's CString (NativeString; `SimpleString` is its CSimpleStringT view): 4 bytes, a pointer to
// UTF-16 characters in the low arena, preceded as in MFC by a header: [-12] length, [-8] allocated length, [-4] refs
// (-1 for the shared empty string). Every string owns its buffer here (no sharing), so refs is 1.

internal unsafe partial class Module1
{
	private static char* stringNil;

	private static char* StringNil()
	{
		if (stringNil == null)
		{
			byte* block = (byte*)ArenaAllocate(20);
			*(int*)(block + 12) = -1;
			stringNil = (char*)(block + 16);
		}
		return stringNil;
	}

	private static int StringLength(char* text)
	{
		int length = 0;
		if (text != null) while (text[length] != '\0') length++;
		return length;
	}

	// Makes the string first + second (either may point into the string itself), then frees the old buffer.
	private static void StringBuild(NativeString* self, char* first, int firstLength, char* second, int secondLength)
	{
		int old = *(int*)self;
		int length = firstLength + secondLength;
		char* chars = StringNil();
		if (length > 0)
		{
			// The first header word, where MFC's CStringData keeps its string manager, is never
			// written in this stub.
			byte* block = (byte*)ArenaAllocate((uint)(16 + (length + 1) * 2));
			*(int*)(block + 4) = length;
			*(int*)(block + 8) = length;
			*(int*)(block + 12) = 1;
			chars = (char*)(block + 16);
			for (int i = 0; i < firstLength; i++) chars[i] = first[i];
			for (int i = 0; i < secondLength; i++) chars[firstLength + i] = second[i];
		}
		*(int*)self = (int)chars;
		if (old != 0 && *(int*)(old - 4) != -1) ArenaFree((byte*)old - 16);
	}

	// GetString / operator LPCWSTR
	internal static char* StringText(SimpleString* self) => *(int*)self == 0 ? StringNil() : (char*)*(int*)self;

	// GetLength
	internal static int StringLength(SimpleString* self) => *(int*)self == 0 ? 0 : *(int*)(*(int*)self - 12);

	// IsEmpty
	internal static bool StringIsEmpty(SimpleString* self) => StringLength(self) == 0;

	// Empty
	internal static void StringEmpty(SimpleString* self) => StringBuild((NativeString*)self, null, 0, null, 0);

	// CString()
	internal static void StringConstruct(NativeString* self) => *(int*)self = (int)StringNil();

	// ~CString
	internal static void DestroyString(NativeString* self)
	{
		int chars = *(int*)self;
		if (chars != 0 && *(int*)(chars - 4) != -1) ArenaFree((byte*)chars - 16);
		*(int*)self = (int)StringNil();
	}

	// operator=(const CString&); the target may also be zeroed raw memory (copy into new elements)
	internal static void ConstructCopy(NativeString* self, NativeString* other)
	{
		if (*(int*)self != *(int*)other || *(int*)self == 0) StringBuild(self, StringText((SimpleString*)other), StringLength((SimpleString*)other), null, 0);
	}

	// CString(const CString&)
	internal static void CopyConstructString(NativeString* self, NativeString* other)
	{
		*(int*)self = 0;
		ConstructCopy(self, other);
	}

	// operator=(LPCWSTR); the int form takes the characters' address as the tables keep it
	internal static void StringAssign(NativeString* self, char* text) => StringBuild(self, text, StringLength(text), null, 0);

	internal static void StringAssign(NativeString* self, int text) => StringAssign(self, (char*)text);

	// operator+=(LPCWSTR)
	internal static void StringAppend(NativeString* self, char* text) => StringBuild(self, StringText((SimpleString*)self), StringLength((SimpleString*)self), text, StringLength(text));

	// Compare (wcscmp) and CompareNoCase (wcsicmp)
	internal static int StringCompare(NativeString* self, char* text) => StringCompare(StringText((SimpleString*)self), text, false);

	internal static int StringCompareNoCase(NativeString* self, char* text) => StringCompare(StringText((SimpleString*)self), text, true);

	private static int StringCompare(char* left, char* right, bool ignoreCase)
	{
		for (int i = 0; ; i++)
		{
			char l = left[i], r = right[i];
			if (ignoreCase)
			{
				l = char.ToLowerInvariant(l);
				r = char.ToLowerInvariant(r);
			}
			if (l != r) return l < r ? -1 : 1;
			if (l == '\0') return 0;
		}
	}
}
