/*
 * Indexes table identities so a reference can be resolved against them. An exact match, ignoring
 * case, resolves at once; otherwise identities sharing the reference's last name part are filtered
 * by suffix agreement and sorted. The candidate count then picks the kind: none is NotMined, one
 * is NameMismatch, several are Ambiguous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// The standing test data's tables, squared against its profile's table references; suffix agreement matches a qualifier anchored at the schema or database part, not mid-name.
/// </summary>
internal sealed class TableReferenceIndex
{
   private readonly HashSet<string> _exact = new(StringComparer.OrdinalIgnoreCase);

   private readonly Dictionary<string, List<(string Identity, IReadOnlyList<string> Parts)>> _byLastPart =
      new(StringComparer.OrdinalIgnoreCase);

   internal TableReferenceIndex(IEnumerable<string> tableIdentities)
   {
      foreach (var tableIdentity in tableIdentities)
      {
         // A repeat of an identity already seen, ignoring case, is skipped, so no candidate list
         // holds it twice.
         if (!_exact.Add(tableIdentity))
         {
            continue;
         }

         var parts = IdentifierNormalizer.SplitQualifiedName(tableIdentity);
         if (!_byLastPart.TryGetValue(parts[^1], out var group))
         {
            _byLastPart[parts[^1]] = group = [];
         }

         group.Add((tableIdentity, parts));
      }
   }

   internal TableResolution Resolve(string reference)
   {
      if (_exact.Contains(reference))
      {
         return new TableResolution(TableResolutionKind.Resolved, [reference]);
      }

      var parts = IdentifierNormalizer.SplitQualifiedName(reference);
      // Grouping by last part limits the suffix check to same-named tables, and sorting keeps the
      // candidate order stable.
      var candidates = _byLastPart.TryGetValue(parts[^1], out var group)
         ? group.Where(t => IdentifierNormalizer.SameTableBySuffix(parts, t.Parts))
            .Select(t => t.Identity).Order(StringComparer.OrdinalIgnoreCase).ToList()
         : new List<string>();
      var kind = candidates.Count switch
      {
         0 => TableResolutionKind.NotMined,
         1 => TableResolutionKind.NameMismatch,
         _ => TableResolutionKind.Ambiguous
      };
      return new TableResolution(kind, candidates);
   }
}
