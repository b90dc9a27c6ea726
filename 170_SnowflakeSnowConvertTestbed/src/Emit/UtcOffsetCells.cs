using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// The UTC-qualification rule for a CSV cell as it is written: a cell of an offset-bearing <c>timestamp</c> column whose text carries no zone ends with the <c>+00:00</c> that stated instant has. It is one rule for both data paths, so the sample rows and the standing data can never carry the same instant in two spellings.
/// </summary>
internal static class UtcOffsetCells
{
   /// <summary>
   /// The columns whose cells the rule applies to: the candidate's offset-bearing datetime columns, keyed by stripped name; null when there are none.
   /// </summary>
   internal static IReadOnlyList<bool>? ColumnFlags(
      IReadOnlyList<string> header,
      IReadOnlyList<ColumnState> columns)
   {
      // Names are compared stripped and case-insensitively on both sides, so a quoted header name
      // still meets its column.
      var offsetBearing = new HashSet<string>(
         columns.Where(c => c.IsDatetime && DateTimeText.IsOffsetBearing(c.Type)).Select(c => IdentifierNormalizer.StripPart(c.Name)),
         StringComparer.OrdinalIgnoreCase);
      // Without offset-bearing columns no header is scanned, and callers get null, the "leave rows
      // alone" signal.
      if (offsetBearing.Count == 0)
      {
         return null;
      }

      var flags = header.Select(name => offsetBearing.Contains(IdentifierNormalizer.StripPart(name))).ToArray();
      // A header naming none of those columns also yields null, so Apply copies nothing for it.
      return flags.Contains(true) ? flags : null;
   }

   /// <summary>
   /// The row with the rule applied: flagged cells without a zone get <c>+00:00</c>; null flags mean the row as given.
   /// </summary>
   internal static IReadOnlyList<string> Apply(IReadOnlyList<string> row, IReadOnlyList<bool>? flags)
   {
      if (flags is null)
      {
         return row;
      }

      // The input row is never mutated; a new array is filled.
      var fixedRow = new string[row.Count];
      for (var position = 0; position < row.Count; position++)
      {
         var value = row[position];
         // A row longer than the flags leaves its extra cells untouched; empty cells stay empty
         // rather than becoming a bare "+00:00".
         var gets = position < flags.Count && flags[position] && !string.IsNullOrEmpty(value) && !DateTimeText.EndsWithOffset(value);
         // For example, "2024-01-02 03:04:05" becomes "2024-01-02 03:04:05+00:00", while a value
         // already ending in an offset is kept.
         fixedRow[position] = gets ? value + "+00:00" : value;
      }
      return fixedRow;
   }
}
