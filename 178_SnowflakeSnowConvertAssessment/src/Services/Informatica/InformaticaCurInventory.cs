using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Assessment.Services.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica
{
    /// <summary>
    /// Helpers over the CUR for the Informatica assessment: the inventory the assessment analyzes and
    /// converts (mirrors <c>InventoryPolicy.WholeInventory</c>, without an assessment project), shared with
    /// the equivalent-code generation step so both keep the same scope.
    /// </summary>
    internal static class InformaticaCurInventory
    {
        public static IReadOnlyList<CodeUnit> Units(IEnumerable<CodeUnit> units)
        {
            ArgumentNullException.ThrowIfNull(units);
            // The collection-expression spread materializes the filter once, so callers can
            // enumerate the result repeatedly without re-running it.
            return [.. units.Where(IsInventoryUnit)];
        }

        public static bool IsInventoryUnit(CodeUnit unit) =>
            IsKnownUnit(unit) && unit.IsMissing != true && unit.InScope != false;

        /// <summary>
        /// The CUR paths of the inventory units, distinct and <b>case-insensitively</b> matched (the paths
        /// come from different sources, like the user-supplied package list and the extracted archive).
        /// </summary>
        public static IReadOnlyList<string> KnownPaths(IEnumerable<CodeUnit> units)
        {
            ArgumentNullException.ThrowIfNull(units);
            // Unlike Units, missing and out-of-scope units are kept here; paths differing only in
            // case collapse to the first one seen.
            return [.. units.Where(IsKnownUnit).Select(SsisCurInventory.PackagePath).Distinct(StringComparer.OrdinalIgnoreCase)];
        }

        /// <summary>
        /// A ParserType 5 Mapping, identified by its native <see cref="ObjectType"/> tag. The <c>Category</c>
        /// extended property <c>normalize_path</c> writes back onto a Mapping's Source is NOT the source
        /// category (it reads <c>MAPPING_FILE</c>) and must never be treated as one.
        /// </summary>
        public static bool IsMapping(CodeUnit unit) => unit.Source?.ObjectType == ObjectType.Mapping;

        // Only the native Informatica source (ParserType 5 units, of the ETL kind the registry builder
        // writes): an SSIS unit—or an unknown platform—sharing that kind has no CustomElement inventory
        // row in this assessment.
        private static bool IsKnownUnit(CodeUnit unit) =>
            unit.Kind == CodeUnitKind.Etl
            && unit.Source?.Platform == SourcePlatform.InformaticaPowerCenter
            && !string.IsNullOrWhiteSpace(SsisCurInventory.PackagePath(unit));
    }
}
