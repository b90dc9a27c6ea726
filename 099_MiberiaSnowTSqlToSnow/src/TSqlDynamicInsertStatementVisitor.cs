/*
 * Collects the "DynamicInsertStatements" category for INSERT statements. The dynamic-statement
 * base receives the key. This class wraps each INSERT's children in a push and pop of
 * NestedStatementCategories on the shared context, and it runs at the MiningRequired priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Collects the <c>DynamicInsertStatements</c> category: INSERT statements issued through dynamic SQL.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicInsertStatementVisitor : TSqlBaseDynamicStatementVisitor<SqlInsertStatement>
{
    public override Common.PriorityLevel SCPriority => TSqlSearchAstDelegatePriority.MiningRequired;

    protected override string DynamicStatementKey => "DynamicInsertStatements";

    protected override void BeforeChildren(SqlInsertStatement node, TSqlPreConversionAssessmentContext ctx)
    {
        // This push must be matched by the pop in AfterChildren. Without the pop, the pushed entry
        // would stay in place for nodes after this statement.
        ctx.Push(default(NestedStatementCategories));
    }

    protected override void AfterChildren(SqlInsertStatement node, TSqlPreConversionAssessmentContext ctx)
    {
        ctx.Pop(default(NestedStatementCategories));
    }
}
