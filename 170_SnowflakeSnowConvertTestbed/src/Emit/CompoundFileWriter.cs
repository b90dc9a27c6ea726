/*
 * Builds a compound file image in memory with a fixed layout: a header sector, then the user
 * stream's sectors from sector 0, then the FAT sectors, then one directory sector. Write sizes the
 * stream and the FAT first, because the header, the FAT and the directory entries all name sectors
 * whose numbers follow from those two counts. Sector n lives at byte offset 512 * (n + 1), since
 * the header fills the first 512 bytes.
 */
using System.Buffers.Binary;
using System.Text;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Writes a Compound File Binary (OLE/CFB) image holding a single user stream.
/// </summary>
/// <remarks>
/// The image has no mini-stream: a stream shorter than the mini-stream cutoff is padded up to it, so every stream is
/// stored in ordinary 512-byte sectors.
/// </remarks>
internal sealed class CompoundFileWriter
{
    private const int SectorSize = 512;

    /// <summary>
    /// Streams shorter than this would belong in the mini-stream; they are padded up to this size instead.
    /// </summary>
    private const int MiniStreamCutoff = 4096;

    private const int HeaderFatSlots = 109;
    private const int DirectoryEntrySize = 4 * SectorSize / 16;
    private const uint EndOfChain = 0xFFFFFFFE;
    private const uint FatSector = 0xFFFFFFFD;
    private const uint FreeSector = 0xFFFFFFFF;
    private const uint NoStream = 0xFFFFFFFF;
    private const byte StorageRoot = 5;
    private const byte StreamObject = 2;

    private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

    /// <summary>
    /// Seals <paramref name="stream"/> into a complete compound file holding a single user stream named
    /// <paramref name="streamName"/>, alongside the mandatory root storage entry.
    /// </summary>
    internal byte[] Write(string streamName, byte[] stream)
    {
        // Example: a 100-byte stream is padded to 4096 bytes, which is 8 sectors; a 5000-byte
        // stream keeps its length and rounds up to 10 sectors.
        int streamLength = Math.Max(stream.Length, MiniStreamCutoff);
        int streamSectors = (streamLength + SectorSize - 1) / SectorSize;

        // The value 128 also equals the number of FAT entries in one sector (512 / 4 bytes), and
        // that is the role it plays in the loop below.
        int directorySectors = DirectoryEntrySize;
        int fatSectors = 1;
        // Grows the FAT until it holds an entry for every stream sector, every FAT sector and the
        // directory sector; for 8 stream sectors, 8 + 1 + 1 = 10 fits one FAT sector.
        while (streamSectors + fatSectors + 1 > fatSectors * directorySectors)
        {
            fatSectors++;
        }

        // The header lists at most 109 FAT sectors, which caps the stream at 13,842 sectors.
        if (fatSectors > HeaderFatSlots)
        {
            throw new ArgumentException(
                $"A {stream.Length}-byte stream needs more FAT sectors than the header holds.",
                nameof(stream));
        }

        int totalSectors = streamSectors + fatSectors;

        // The array starts zeroed, so the padding past the stream data and every unwritten header
        // or entry field stay zero.
        var file = new byte[SectorSize * (1 + totalSectors + 1)];
        // The FAT starts right after the last stream sector, and the directory right after the
        // last FAT sector.
        WriteHeader(file.AsSpan(0, SectorSize), fatSectors, streamSectors, totalSectors);
        stream.CopyTo(file, SectorSize);
        WriteFat(file.AsSpan(SectorSize * (1 + streamSectors), SectorSize * fatSectors), streamSectors, fatSectors);

        Span<byte> directory = file.AsSpan(SectorSize * (1 + totalSectors), SectorSize);
        // There is no mini-stream, so the root's start is end-of-chain and its size is zero.
        WriteDirectoryEntry(Entry(directory, 0), "Root Entry", StorageRoot, child: 1, EndOfChain, size: 0);
        // The recorded size is the padded length, so a reader sees trailing zeros after data
        // shorter than 4096 bytes.
        WriteDirectoryEntry(Entry(directory, 1), streamName, StreamObject, child: NoStream, startSector: 0, (uint)streamLength);
        for (int empty = 2; empty < 4; empty++)
        {
            WriteDirectoryEntry(Entry(directory, empty), string.Empty, type: 0, child: NoStream, EndOfChain, size: 0);
        }

        return file;
    }

    private static Span<byte> Entry(Span<byte> directory, int index)
        => directory.Slice(index * DirectoryEntrySize, DirectoryEntrySize);

    private static void WriteHeader(Span<byte> header, int fatSectors, int firstFatSector, int directorySector)
    {
        Signature.CopyTo(header);
        // Minor version 0x3E, major version 3, the little-endian byte-order mark, 512-byte sectors
        // (2^9) and 64-byte mini sectors (2^6).
        BinaryPrimitives.WriteUInt16LittleEndian(header[24..], 0x003E);
        BinaryPrimitives.WriteUInt16LittleEndian(header[26..], 3);
        BinaryPrimitives.WriteUInt16LittleEndian(header[28..], 0xFFFE);
        BinaryPrimitives.WriteUInt16LittleEndian(header[30..], 9);
        BinaryPrimitives.WriteUInt16LittleEndian(header[32..], 6);
        BinaryPrimitives.WriteUInt32LittleEndian(header[44..], (uint)fatSectors);
        BinaryPrimitives.WriteUInt32LittleEndian(header[48..], (uint)directorySector);
        BinaryPrimitives.WriteUInt32LittleEndian(header[56..], MiniStreamCutoff);
        BinaryPrimitives.WriteUInt32LittleEndian(header[60..], EndOfChain);
        BinaryPrimitives.WriteUInt32LittleEndian(header[68..], EndOfChain);

        const int firstFatSectorOffset = 76;
        for (int slot = 0; slot < HeaderFatSlots; slot++)
        {
            // The FAT sectors are contiguous, so slot k names sector firstFatSector + k.
            uint sector = slot < fatSectors ? (uint)(firstFatSector + slot) : FreeSector;
            BinaryPrimitives.WriteUInt32LittleEndian(header[(firstFatSectorOffset + slot * sizeof(uint))..], sector);
        }
    }

    private static void WriteFat(Span<byte> fat, int dataSectors, int fatSectors)
    {
        // Example with 8 data sectors and 1 FAT sector: entries 0–6 point to the next sector, 7
        // ends the stream chain, 8 marks the FAT sector, 9 ends the directory chain, and 10–127
        // are free.
        for (int index = 0; index < fat.Length / sizeof(uint); index++)
        {
            uint value;
            if (index < dataSectors - 1)
            {
                value = (uint)(index + 1);
            }
            else if (index == dataSectors - 1)
            {
                value = EndOfChain;
            }
            else if (index < dataSectors + fatSectors)
            {
                value = FatSector;
            }
            else if (index == dataSectors + fatSectors)
            {
                value = EndOfChain;
            }
            else
            {
                value = FreeSector;
            }

            BinaryPrimitives.WriteUInt32LittleEndian(fat[(index * sizeof(uint))..], value);
        }
    }

    private static void WriteDirectoryEntry(
        Span<byte> entry,
        string name,
        byte type,
        uint child,
        uint startSector,
        uint size)
    {
        if (name.Length > 0)
        {
            // The length at offset 64 counts UTF-16 bytes, including the terminator; for example,
            // "Root Entry" gives 22.
            byte[] encoded = Encoding.Unicode.GetBytes(name + "\0");
            encoded.CopyTo(entry);
            BinaryPrimitives.WriteUInt16LittleEndian(entry[64..], (ushort)encoded.Length);
        }

        entry[66] = type;
        // Colour 1 is black, and both siblings stay empty.
        entry[67] = 1;
        BinaryPrimitives.WriteUInt32LittleEndian(entry[68..], NoStream);
        BinaryPrimitives.WriteUInt32LittleEndian(entry[72..], NoStream);
        BinaryPrimitives.WriteUInt32LittleEndian(entry[76..], child);
        BinaryPrimitives.WriteUInt32LittleEndian(entry[116..], startSector);
        BinaryPrimitives.WriteUInt32LittleEndian(entry[120..], size);
    }
}
