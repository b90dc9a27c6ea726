/*
 * Lowers a T-SQL IF whose arms are turned into CASE options and added to the caller's slot. The IF
 * arm and each ELSE IF become a WHEN option, with the condition in the condition slot and the
 * arm's statements in the expression slot. An ELSE arm becomes the ELSE option. RecordEntryReads
 * runs only when the context names a variable set inside the IF. It then collects that IF's
 * condition reads, adds the self-reads of qualifying single-SET arms, and hands them all to the
 * injected recorder.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>
/// Exported through MEF under this contract name, so it is picked up by name among
/// IIfStatementTargetManager implementations.
/// </summary>
[Export("SinglelineIfStatement", typeof(IIfStatementTargetManager))]
public class SingleLineIfStatementTargetManager : IfStatementTargetManager
{
    /// <summary>
    /// The recorder decides whether an arm's SET stores an unchanged value, supplies that SET's
    /// self-reads, and receives the final read list.
    /// </summary>
    private readonly ITSqlVariableEntryReadRecorder entryReadRecorder;

    [ImportingConstructor]
    public SingleLineIfStatementTargetManager(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
        ITSqlVariableEntryReadRecorder entryReadRecorder)
        : base(procedureVariableTransformationProvider)
    {
        this.entryReadRecorder = entryReadRecorder;
    }

    public override void AddIf(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var caseWhenBuilder = new SqlCaseWhen.Builder();
        // SqlDefaults.DefaultCondition is passed along as the default for the condition slot.
        node.ConditionalExpression.SetTarget(caseWhenBuilder.GetConditionSlot(), SqlDefaults.DefaultCondition, ctx);
        node.Statements.SetTarget(caseWhenBuilder.GetExprSlot(), ctx);
        target.AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(caseWhenBuilder);
    }

    public override void AddElseIf(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // Each ELSE IF becomes one WHEN, in source order, so the CASE tests them in the same order
        // T-SQL did.
        foreach (var elseIf in node.ElseIf)
        {
            var caseWhenBuilder = new SqlCaseWhen.Builder();
            elseIf.ConditionalExpression.SetTarget(caseWhenBuilder.GetConditionSlot(), SqlDefaults.DefaultCondition, ctx);
            elseIf.Statements.SetTarget(caseWhenBuilder.GetExprSlot(), ctx);
            target.AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(caseWhenBuilder);
        }
    }

    public override void AddElse(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // With no ELSE arm, no ELSE option is added.
        if (!node.Else.HasValue) return;
        var caseElseBuilder = new SqlCaseElse.Builder();
        node.Else.Value.Statements.SetTarget(caseElseBuilder.GetExprSlot(), ctx);
        target.AddCaseOptionWithBuilder<SqlCaseElse, SqlCaseElse.Builder>(caseElseBuilder);
    }

    protected override void RecordEntryReads(SqlBaseIf node, string variable, string? previousOwner,
        TSqlFunctionToSqlContext ctx)
    {
        // Nothing is recorded unless the context holds the variable being set inside this IF.
        if (ctx.SetValueInsideIfStatement is not { } sourceVariable) return;

        // The reads are materialized into a list so each arm below can append its self-reads to
        // it.
        var reads = TSqlDecorations.GetConditionReadsOfSetVariable(node, ctx.ItemInstance).ToList();
        AddArmSelfReads(node.Statements, sourceVariable, variable, reads, ctx);
        foreach (var elseIf in node.ElseIf)
            AddArmSelfReads(elseIf.Statements, sourceVariable, variable, reads, ctx);
        if (node.Else.HasValue) AddArmSelfReads(node.Else.Value.Statements, sourceVariable, variable, reads, ctx);
        // The recorder receives the condition reads plus every arm's self-reads, together with the
        // previous owner.
        entryReadRecorder.Record(reads, sourceVariable, variable, previousOwner, ctx);
    }

    /// <summary>
    /// Shared static comparer built on TSqlSymbolKeyFactory, so variable names are matched by
    /// symbol-key rules rather than raw string equality.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

    // The one statement an arm runs that self-references its own arm variable: its prior value is the arm entry.
    private void AddArmSelfReads(Sequence<ISqlStatement> statements, string sourceVariableName, string variable,
        List<TSqlAtNameExpr> reads, TSqlFunctionToSqlContext ctx)
    {
        // An arm with zero statements, or with two or more, adds no reads.
        if (statements.Count != 1) return;
        if (statements[0] is not TSqlStat { Stat: TSqlSetLocalVariableStatement setStatement }) return;
        // The arm's SET must target the source variable, compared by its internal name form.
        if (!NameComparer.Equals(sourceVariableName, setStatement.VariableName.GetName(NameFormat.Internal))) return;
        // A SET with no stored value in the context's compound assignments is skipped.
        if (ctx.CompoundAssignments.StoredValue(setStatement) is not { } storedValue) return;
        if (!entryReadRecorder.StoresUnchanged(setStatement, storedValue, variable, ctx)) return;
        reads.AddRange(entryReadRecorder.SelfReadsOf(setStatement, ctx));
    }
}
