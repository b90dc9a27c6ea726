/*
 * Dynamic SQL analysis scope: tests unary plus nodes, lists every variable's evaluation result by
 * name, and records branch-cap collapses by assignment id.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

public interface IDynamicSqlScope
{
    bool IsCharacterUnaryPlus(SqlPositive node);
    IReadOnlyDictionary<string, IExpressionEvalResult> GetAllVariables();
    void RecordBranchCapCollapse(int originAssignmentId);
}
