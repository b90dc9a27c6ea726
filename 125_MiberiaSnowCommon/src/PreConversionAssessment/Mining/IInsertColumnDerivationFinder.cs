using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Extracts each INSERT target column's derivation -- the source SELECT's output row per accepted origin cell, MERGE ON key pairs, or accepted unconditional assignment UPDATE SET per work table origin cell -- resolving each to source-column lineage when one exists.
/// </summary>
public interface IInsertColumnDerivationFinder
{
    /// <summary>
    /// Extracts derivation records for every target column an accepted source could supply.
    /// </summary>
    /// <param name="targetTable">The SELECT INTO target name, used to recognize the direct temp target-walk assignment.</param>
    /// <param name="columns">The target's inserted columns (index offset + ordinal positions).</param>
    /// <param name="insert">The INSERT's position.</param>
    /// <param name="ctx">Assessment context.</param>
    /// <returns>One record per resolvable derivation cell, one per ON pair, or one per unconditional assignment pair.</returns>
    IReadOnlyList<InsertColumnDerivationRecord> Find(string targetTable, IReadOnlyList<InsertedColumn> columns, StatementPosition insert, PreConversionAssessmentContext ctx);
}
