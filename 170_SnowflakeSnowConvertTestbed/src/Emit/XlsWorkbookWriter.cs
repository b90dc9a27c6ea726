using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// A one-sheet legacy <c>.xls</c> workbook whose every cell is text: BIFF8 records in a compound file, written without a spreadsheet dependency. The sheet is named as given; Excel caps names at 31 characters, and a name one cannot hold fails the write rather than truncating. At most 256 columns are written, and a shared string continuation never splits a character.
/// </summary>
internal sealed class XlsWorkbookWriter
{
   internal const int MaxColumns = 256;

   /// <summary>
   /// The longest a sheet name may be, as characters.
   /// </summary>
   internal const int MaxSheetNameLength = 31;

   private const string WorkbookStreamName = "Workbook";
   /// <summary>
   /// Limit for one record's body; longer shared string data spills into CONTINUE records.
   /// </summary>
   private const int MaxRecordBody = 8224;
   private const ushort CellStyleIndex = 15;
   private const ushort UnicodeCodePage = 1200;
   private const ushort BofRecord = 2057;
   private const ushort EofRecord = 10;
   private const ushort CodePageRecord = 66;
   private const ushort Window1Record = 61;
   private const ushort FontRecord = 49;
   private const ushort XfRecord = 224;
   private const ushort StyleRecord = 659;
   private const ushort BoundSheetRecord = 133;
   private const ushort SstRecord = 252;
   private const ushort ContinueRecord = 60;
   private const ushort DimensionsRecord = 512;
   private const ushort RowRecord = 520;
   private const ushort LabelSstRecord = 253;
   private const ushort Window2Record = 574;

   private static readonly char[] SheetNameForbidden = [':', '\\', '/', '?', '*', '[', ']'];

   /// <summary>
   /// What is wrong with naming a sheet this, as the sentence the error names it by; null when the name is writable.
   /// </summary>
   internal static string? UnwritableSheetName(string sheet)
   {
      // An empty name is refused as well as one over 31 characters.
      if (sheet.Length is var length && (length > MaxSheetNameLength || length == 0))
      {
         return $"is not 1 to {MaxSheetNameLength} characters long";
      }

      if (sheet.IndexOfAny(SheetNameForbidden) >= 0)
      {
         return "holds a character a sheet name cannot (: \\ / ? * [ ])";
      }

      // An apostrophe is only refused at either end; inside the name it is allowed.
      return sheet.StartsWith('\'') || sheet.EndsWith('\'') ? "starts or ends with an apostrophe" : null;
   }

   internal byte[] Write(string sheet, IReadOnlyList<string> columns)
   {
      if (UnwritableSheetName(sheet) is { } problem)
      {
         throw new ArgumentException($"Sheet name '{sheet}' {problem}.", nameof(sheet));
      }

      // Columns past 256 are dropped silently, not rejected.
      IReadOnlyList<string> header = new List<string>(columns.Take(MaxColumns));
      // Each distinct text is stored once; cells refer to it by its position here.
      var strings = header.Distinct(StringComparer.Ordinal).ToList();
      var index = strings.Select((text, position) => (text, position)).ToDictionary(pair => pair.text, pair => pair.position, StringComparer.Ordinal);

      var globals = GlobalsHead();

      // The sheet's offset is patched in once the globals' length is known; the 4 is the sheet record's own header.
      byte[] boundSheet = [.. new byte[6], .. ShortString(sheet)];
      byte[] sharedAndEnd = [.. SharedStrings(strings, header.Count), .. Record(EofRecord, Array.Empty<byte>())];

      // The sheet substream begins right after the globals, so its offset is the globals' total
      // length, counting the 4-byte header Record adds to the sheet record.
      var globalsLength = globals.Length + 4 + boundSheet.Length + sharedAndEnd.Length;
      // Written over the first four zero bytes of the sheet record's body, after every length it
      // depends on is fixed.
      BinaryPrimitives.WriteUInt32LittleEndian(boundSheet, (uint)globalsLength);

      var result = new List<byte>();
      result.AddRange(globals);
      result.AddRange(Record(BoundSheetRecord, boundSheet));
      result.AddRange(sharedAndEnd);
      result.AddRange(Worksheet(header, index));
      return new CompoundFileWriter().Write(WorkbookStreamName, [.. result]);
   }

   /// <summary>
   /// The globals' head: BOF, code page, window properties, fonts, formats and the normal style.
   /// </summary>
   private static byte[] GlobalsHead()
   {
      // Arial/10: points as 1/20 pt.
      var font = Record(FontRecord, [.. UInt16s(200, 0, 0x7FFF, 400, 0), 0, 0, 0, 0, .. ShortString("Arial")]);

      // Fifteen style formats, then the one cell format every cell uses.
      var styleFormatXf = Xf(isStyle: true);
      var body = new List<byte>();
      body.AddRange(Bof(0x0005));
      body.AddRange(Record(CodePageRecord, UInt16s(UnicodeCodePage)));
      // The values come in the order Window1 lays them out; the last is the tab bar width.
      body.AddRange(Record(Window1Record, UInt16s(0, 0, 16335, 10830, 56, 0, 0, 1, 600)));

      // The same font four times, filling the default font slots.
      for (var i = 0; i < 4; i++)
      {
         body.AddRange(font);
      }

      // One cell format follows, so the cells' style index 15 points at it.
      body.AddRange(Enumerable.Repeat(styleFormatXf, 15).SelectMany(xf => xf));
      body.AddRange(Xf());
      body.AddRange(Record(StyleRecord, [.. UInt16s(0x8000), 0x00, 0xFF]));

      return body.ToArray();
   }

   private static byte[] Worksheet(IReadOnlyList<string> header, Dictionary<string, int> index)
   {
      // At most 256 columns, so the count fits a ushort.
      var width = (ushort)header.Count;
      var body = new List<byte>(Bof(0x0010));
      // An empty header gives an empty range: zero rows and zero width.
      body.AddRange(Record(DimensionsRecord, [.. UInt32s(0, (uint)(width > 0 ? 1 : 0)), .. UInt16s(0, width, 0)]));
      if (width > 0)
      {
         // No row record is written when there are no cells.
         body.AddRange(Record(RowRecord, [.. UInt16s(0, 0, width, 0xFF, 0, 0), .. UInt32s(0x000F_0100)]));
      }

      for (var column = 0; column < header.Count; column++)
      {
         // Every cell sits in row 0; index always holds the text, because it was built from the
         // same header.
         body.AddRange(Record(LabelSstRecord, [.. UInt16s(0, (ushort)column, CellStyleIndex), .. UInt32s((uint)index[header[column]])]));
      }

      body.AddRange(Record(Window2Record, [.. UInt16s(0x06B6, 0, 0, 64, 0, 0, 0), .. UInt32s(0)]));
      body.AddRange(Record(EofRecord, Array.Empty<byte>()));
      return body.ToArray();
   }

   /// <summary>
   /// The shared string table as an SST record and its CONTINUE records, a fresh one starting whenever the body would outgrow one record.
   /// </summary>
   private static byte[] SharedStrings(IReadOnlyList<string> strings, int references)
   {
      // A character's bytes need one whole character or none of it - an odd body length breaks every later string in the run.
      var runs = new List<List<byte>> { new(UInt32s((uint)references, (uint)strings.Count)) };
      foreach (var text in strings)
      {
         // One character above 0xFF makes the whole string two bytes per character; otherwise it
         // is written as Latin-1, one byte each.
         var wide = text.Any(character => character > 0xFF);
         var unit = wide ? 2 : 1;
         var bytes = wide ? Encoding.Unicode.GetBytes(text) : Encoding.Latin1.GetBytes(text);
         // A string's 3-byte header and its first character must fit; if not, it starts in a fresh
         // CONTINUE record.
         if (MaxRecordBody - runs[^1].Count < 3 + unit)
         {
            runs.Add([]);
         }

         var run = runs[^1];
         // The header counts characters, not bytes.
         run.AddRange(UInt16s((ushort)text.Length).Concat(new[] { wide ? (byte)1 : (byte)0 }));
         for (var written = 0; ;)
         {
            // Rounded down to whole characters; with 8224 bytes free and a unit of 2, a chunk
            // takes 8224 bytes, then 8223 free would give 8222.
            var chunk = Math.Min((MaxRecordBody - run.Count) / unit * unit, bytes.Length - written);
            run.AddRange(bytes.AsSpan(written, chunk));
            written += chunk;
            if (written == bytes.Length)
            {
               break;
            }

            // A string that runs on restarts its next record with the wide-flag byte, before any
            // further text.
            runs.Add([wide ? (byte)1 : (byte)0]);
            run = runs[^1];
         }
      }

      // Only the first run is the SST; every later run is a CONTINUE record.
      return [.. runs.SelectMany((body, position) => Record(position == 0 ? SstRecord : ContinueRecord, body.ToArray()))];
   }

   private static byte[] Bof(ushort substreamType) => Record(BofRecord, [.. UInt16s(0x0600, substreamType, 0x0DBB, 0x07CC), .. UInt32s(0, 6)]);

   /// <summary>
   /// An extended format with the general number format and the first font: a style format, or a locked cell format on the normal style.
   /// </summary>
   private static byte[] Xf(bool isStyle = false)
   {
      // Style formats carry parent 0xFFF and the style bit; a cell format is only locked.
      var parent = isStyle ? (ushort)0xFFF5 : (ushort)1;
      var flag = isStyle ? (byte)0xF4 : (byte)0xF8;
      return Record(
         XfRecord,
         [.. UInt16s(0, 0, parent), 0x20, 0, 0, flag, .. UInt32s(0, 0), .. UInt16s(0x20C0)]);
   }

   /// <summary>
   /// A byte-length-prefixed string's bytes: the character count, the wide flag and the body.
   /// </summary>
   private static byte[] ShortString(string text)
   {
      var wide = text.Any(character => character > 0xFF);
      // The length is a single byte, so a sheet name's 31-character cap keeps it in range.
      return [(byte)text.Length, wide ? (byte)1 : (byte)0, .. wide ? Encoding.Unicode.GetBytes(text) : Encoding.Latin1.GetBytes(text)];
   }

   /// <summary>
   /// A body over 65535 bytes would not fit the ushort length; callers keep bodies within
   /// MaxRecordBody.
   /// </summary>
   private static byte[] Record(ushort type, byte[] body) => [.. UInt16s(type, (ushort)body.Length), .. body];

   private static byte[] UInt16s(params ushort[] values)
   {
      var bytes = new byte[values.Length * 2];
      for (var i = 0; i < values.Length; i++)
      {
         BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(i * 2), values[i]);
      }

      return bytes;
   }

   private static byte[] UInt32s(params uint[] values)
   {
      var bytes = new byte[values.Length * 4];
      for (var i = 0; i < values.Length; i++)
      {
         BinaryPrimitives.WriteUInt32LittleEndian(bytes.AsSpan(i * 4), values[i]);
      }

      return bytes;
   }
}
