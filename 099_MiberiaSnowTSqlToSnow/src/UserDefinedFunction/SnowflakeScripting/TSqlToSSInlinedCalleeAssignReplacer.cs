using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Expands an assignment <c>value = &lt;scalar-udf&gt;(args)</c> inside a Snowflake Scripting UDF or
/// procedure body into the callee's pending statements, placed ahead of the rewritten assignment in a
/// compound statement. T-SQL forbids DML inside a scalar UDF, so the callee body is pure scalar
/// computation.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSInlinedCalleeAssignReplacer : TSqlToSSAssignReplacer
{
    /// <summary>
    /// Initializes a new instance with the required sibling services forwarded to the assignment base.
    /// </summary>
    [ImportingConstructor]
    public TSqlToSSInlinedCalleeAssignReplacer(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
        ITSqlRuntimeAssembledSqlLowerer runtimeAssembledSqlLowerer,
        IDynamicTSqlTransformationHelper dynamicSql)
        : base(procedureVariableTransformationProvider, runtimeAssembledSqlLowerer, dynamicSql)
    {
    }

    /// <summary>
    /// Outranks the generic assignment delegates so this delegate claims the node first and consumes the
    /// pending inlined-callee statements.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Applies when the base assignment lowering applies and the node holds an inlined scalar call in its
    /// value.
    /// </summary>
    protected override bool IsApplicable(TSqlSetLocalVariableStatement node, TSqlToSnowContext context)
        => base.IsApplicable(node, context)
            && TSqlDecorations.HoldsInlinedScalarUdfCalls(node, context.ItemInstance);

    /// <summary>
    /// Rewrites the assignment and, when inlined callee statements are pending, places them ahead of the
    /// rewritten assignment in a compound statement and clears the queue.
    /// </summary>
    protected override bool ReplaceTopLevel(TSqlSetLocalVariableStatement node, TSqlToSnowContext ctx, out SqlStat result)
    {
        bool applied = base.ReplaceTopLevel(node, ctx, out SqlStat assignResult);
        // The base rewrite runs before the queue is read, so statements it queues while lowering
        // the value are placed ahead of the assignment too.
        if (ctx.PendingInlinedCalleeStatements.Count == 0)
        {
            result = assignResult;
            return applied;
        }

        // Callee statements come first so the values they compute exist when the rewritten
        // assignment reads them.
        IList<ISqlStatement> statements = [.. ctx.PendingInlinedCalleeStatements, Sf.Stat(assignResult, true)];
        // Clearing here keeps a later assignment from repeating these statements; the result keeps
        // its own copy through the list just built.
        ctx.PendingInlinedCalleeStatements.Clear();
        // The compound statement lets one node stand where the single assignment stood.
        result = Sf.CompoundStat(null, null, Zenletia.Common.AST.Sequence.Create(statements), null, null);
        return applied;
    }
}
