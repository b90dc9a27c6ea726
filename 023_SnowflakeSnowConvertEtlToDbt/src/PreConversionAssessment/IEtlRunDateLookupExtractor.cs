using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// Extracts constant predicate records from a condition on a table.
/// </summary>
public interface IEtlRunDateLookupExtractor
{
    /// <summary>
    /// Pulls constant comparisons on the given table out of a condition. An empty list means none
    /// were found.
    /// </summary>
    IReadOnlyList<ConstantPredicateRecord> Extract(
        SqlExpr condition,
        string table,
        ILanguageMappings mappings
    );
}
