/*
 * Checks the module's runtime helpers against their failure rules. It covers a bounded memory copy
 * and an error-code check that maps codes to exception types. It covers 32-bit multiplication with
 * overflow checks, in both a throwing form and a code-returning form. Temporary buffers keep up to
 * 128 bytes inline at offset 4 of a 136-byte object and go to the heap beyond that. Checked vector
 * indexing and iterators throw InvalidParameterException once they leave their container.
 */
using Xunit;

public unsafe class CoreRulesTests
{
	[Fact]
	public void MemcpySErrorsMapToTheirThrows()
	{
		int* source = (int*)Module1.OperatorNew(8u);
		int* target = (int*)Module1.OperatorNew(8u);
		source[0] = 7;
		source[1] = 9;
		// The destination and source sizes are both 8, so both ints are copied.
		Module1.CopyMemoryOrThrow(target, 8u, source, 8u);
		Assert.Equal(9, target[1]);
		// too small a destination (ERANGE): invalid argument
		Assert.Throws<InvalidArgException>(() => Module1.CopyMemoryOrThrow(target, 4u, source, 8u));
		// Code 80 passes back unchanged, while 12 and 5 throw different exception types.
		Assert.Equal(80, Module1.CrtErrorCheck(80));
		Assert.Throws<MemoryException>(() => Module1.CrtErrorCheck(12));
		Assert.Throws<InvalidArgException>(() => Module1.CrtErrorCheck(5));
	}

	[Fact]
	public void CheckedMultiplicationRefusesOverflow()
	{
		Assert.Equal(12u, Module1.AtlMultiplyThrow(3u, 4u));
		// 65536 × 65536 = 2^32 does not fit in 32 bits, so the product is refused and the failure
		// code travels in Result.
		AtlException thrown = Assert.Throws<AtlException>(() => Module1.AtlMultiplyThrow(65536u, 65536u));
		Assert.Equal(-2147024809, thrown.Result);
		uint product = 5;
		// The non-throwing form returns the same code and leaves the output at its old value of 5.
		// On success it returns 0 and stores 42.
		Assert.Equal(-2147024809, Module1.AtlMultiply(&product, 65536u, 65536u));
		Assert.Equal(5u, product);
		Assert.Equal(0, Module1.AtlMultiply(&product, 6u, 7u));
		Assert.Equal(42u, product);
		// the wide buffer's byte size overflows past 2^31 characters
		bn2* buffer = (bn2*)Module1.OperatorNew(136u);
		// 0x80000000 characters × 2 bytes = 2^32, which overflows the byte size.
		Assert.Equal(-2147024809, Assert.Throws<AtlException>(() => Module1.WideTempBufferAllocate(buffer, 0x80000000u)).Result);
	}

	[Fact]
	public void TemporaryBuffersUseTheInlineSpaceUpTo128Bytes()
	{
		dlf* small = (dlf*)Module1.OperatorNew(136u);
		Module1.CharTempBufferConstruct(small, 128u);
		// 128 bytes still fit, so the data pointer is the inline area at +4.
		Assert.Equal((nint)small + 4, (nint)Module1.CharTempBufferGetData(small));
		Module1.CharTempBufferDestruct(small);
		dlf* large = (dlf*)Module1.OperatorNew(136u);
		// 129 bytes do not fit, so the data comes from elsewhere: not null and not the inline
		// area.
		Module1.CharTempBufferConstruct(large, 129u);
		sbyte* memory = Module1.CharTempBufferGetData(large);
		Assert.True(memory != null && memory != (sbyte*)large + 4);
		Module1.CharTempBufferDestruct(large);
		// 65 characters are 130 bytes: no longer inline
		bn2* wide = (bn2*)Module1.OperatorNew(136u);
		Module1.WideTempBufferConstruct(wide, 65u);
		char* buffer = Module1.WideTempBufferGetData(wide);
		Assert.True(buffer != null && buffer != (char*)((byte*)wide + 4));
		Module1.WideTempBufferDestruct(wide);
	}

	[Fact]
	public void CheckedVectorsRefuseAnIndexPastTheEnd()
	{
		// vector<pn>: 16-byte elements between +12 and +16
		e2x* points = (e2x*)Module1.OperatorNew(24u);
		byte* elements = (byte*)Module1.OperatorNew(32u);
		*(int*)((byte*)points + 12) = (int)elements;
		*(int*)((byte*)points + 16) = *(int*)((byte*)points + 20) = (int)(elements + 32);
		Assert.Equal((nint)(elements + 16), (nint)Module1.b(points, 1u));
		// Index 2 equals the element count, so the check throws.
		Assert.Throws<InvalidParameterException>(() => Module1.b(points, 2u));
	}

	[Fact]
	public void CheckedIteratorsStepWithinTheirVectorAndRefuseAnotherContainer()
	{
		// vector<TrayFrame*>: its proxy at +0 points back at it, elements between +12 and +16
		int* vector = (int*)Module1.OperatorNew(24u);
		int* elements = (int*)Module1.OperatorNew(16u);
		vector[0] = (int)Module1.OperatorNew(4u);
		*(int*)vector[0] = (int)vector;
		vector[3] = (int)elements;
		vector[4] = (int)(elements + 4);
		int* first = (int*)Module1.OperatorNew(8u), second = (int*)Module1.OperatorNew(8u);
		Module1.TrayFrameIteratorConstruct((TrayFrameIterator*)first, (TrayFrame**)elements, (ContainerBase*)vector);
		Module1.TrayFrameIteratorConstruct((TrayFrameIterator*)second, (TrayFrame**)elements, (ContainerBase*)vector);
		// Advancing 4 from the start lands exactly on the end, which is allowed, and first[1]
		// holds the new position.
		Module1.TrayFrameIteratorAdvance((TrayFrameIterator*)first, 4);
		Assert.Equal((int)(elements + 4), first[1]);
		Assert.True(Module1.TrayFrameConstIteratorLess((TrayFrameConstIterator*)second, (TrayFrameConstIterator*)first));
		// One more step would pass the end, so it throws.
		Assert.Throws<InvalidParameterException>(() => Module1.TrayFrameIteratorAdvance((TrayFrameIterator*)first, 1));
		second[0] = (int)Module1.OperatorNew(4u);
		// The second iterator now carries a different proxy, so comparing it with the first is
		// refused.
		Assert.Throws<InvalidParameterException>(() => Module1.TrayFrameConstIteratorLess((TrayFrameConstIterator*)first, (TrayFrameConstIterator*)second));
	}
}
