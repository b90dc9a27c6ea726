/*
 * Resolves the column operands of a joined filter's SQL condition into a string-keyed dictionary,
 * using a two-string operand function that the caller supplies.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

public interface IEtlJoinedFilterOperandResolver
{
    IReadOnlyDictionary<string, ResolvedColumnRef> Resolve(
        SqlExpr condition,
        EtlEmbeddedJoinedFilter joined,
        string database,
        Func<string, string, ResolvedColumnRef> operand);

    string ArtifactName(string table, string database);
}
