using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Populates <c>AssessmentContractData["DynamicInsertStatements"]</c>
/// with T-SQL INSERT statements selected by
/// TSqlBaseDynamicStatementCollector.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicInsertStatementCollector
    : TSqlBaseDynamicStatementCollector<SqlInsertStatement>
{
    /// <summary>
    /// Only the key is supplied here. Which inserts count as dynamic is decided by the base
    /// collector.
    /// </summary>
    protected override string Key => "DynamicInsertStatements";
}
