/*
 * Turns a relative virtual address into a pointer at imageBase plus a file offset, using records
 * as a table of ranges. Without records, the address itself is the offset.
 */
using System;

internal static class ImportResolver
{
	private static readonly NativeLayouts.WideRecord[] records;

	public static readonly long imageBase;

	public static long GetImageBase()
	{
		return ImportResolver.imageBase;
	}

	public static IntPtr ResolveRva(uint rva)
	{
		uint offset = 0u;
		if (ImportResolver.records == null)
		{
			offset = rva;
		}
		else
		{
			// The scan stops at the first record starting above rva, so records must be in
			// ascending VirtualAddress order.
			for (int i = 0; i < ImportResolver.records.Length; i++)
			{
				NativeLayouts.WideRecord record = ImportResolver.records[i];
				if (rva < record.VirtualAddress)
				{
					if (i == 0)
					{
						offset = rva;
					}
					break;
				}
				if (rva < record.VirtualAddress + record.VirtualSize)
				{
					// For example, a record at 8192 with VirtualSize 4096 and PointerToRawData 1024 maps
					// rva 8208 to 1040.
					offset = record.PointerToRawData + rva - record.VirtualAddress;
					break;
				}
			}
			// Zero also means no match, so rva 0, addresses in gaps between records and addresses
			// past the last record all throw.
			if (offset == 0u)
			{
				throw new BadImageFormatException();
			}
		}
		return new IntPtr(ImportResolver.imageBase + offset);
	}
}
