/*
 * Replaces each read of an @-variable inside a function body with the expression that yields its
 * value. Applicability and replacement consult the same sources in the same order: a
 * table-function scope, then a fold scope, then the variables tracked by the CTE name manager or
 * the variable inlining. For tracked variables, NewNode prefers an inlined value, then an owner or
 * entry value recorded for an assignment self-read, and otherwise emits a column access on the CTE
 * holding the variable and records the read. A read on the left side of an assignment is not
 * replaced in any branch. Issue decorations mark chained inlined values and unresolved self-reads.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using SelveDor.Lineage;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionAtNameExprReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlEmbeddedInFunctionContext>
{
    /// <summary>
    /// Maps a source variable name to its target name, used both when testing applicability and
    /// when building the access.
    /// </summary>
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
    [ImportingConstructor]
    public TSqlFunctionAtNameExprReplacer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlEmbeddedInFunctionContext context)
    {
        var tableFunctionScope = context.TableFunctionScope;
        if (tableFunctionScope is not null)
        {
            // When a table-function scope exists it alone decides, so a name it does not bind is
            // left alone even if a declared variable matches.
            return tableFunctionScope.BindsVariable(node.GetName(NameFormat.ObjectCaseUnquotedSensitive))
                && !TSqlDecorations.IsLeft(node, context.ItemInstance);
        }

        var foldScope = context.FoldScope;
        if (foldScope is not null && foldScope.Binds(node.GetName(NameFormat.ObjectCaseUnquotedSensitive)))
        {
            return !TSqlDecorations.IsLeft(node, context.ItemInstance);
        }

        // A variable counts as declared when the CTE name manager maps its transformed name to an
        // object or when the inlining can resolve it.
        var varName = ProcedureVariableTransformationProvider.TransformName(Sql.SimpleName(node.Name.Text), context);
        var isDeclaredVariable = context.CteNameManager.VariableObject.ContainsKey(varName)
            || IsInlinedRead(varName, context, out _);
        return isDeclaredVariable && !TSqlDecorations.IsLeft(node, context.ItemInstance);
    }

    protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlEmbeddedInFunctionContext ctx)
    {
        var scope = ctx.TableFunctionScope;
        if (scope is not null)
        {
            return scope.ResolveVariable(node.GetName(NameFormat.ObjectCaseUnquotedSensitive));
        }

        var foldScope = ctx.FoldScope;
        if (foldScope is not null && foldScope.Binds(node.GetName(NameFormat.ObjectCaseUnquotedSensitive)))
        {
            // When the context carries an original TSqlAtNameExpr, that node is resolved instead
            // of the current one.
            return ctx.OriginalNode is TSqlAtNameExpr original
                ? foldScope.Resolve(original)
                : foldScope.Resolve(node);
        }

        var variableName = ProcedureVariableTransformationProvider.TransformName(Sql.SimpleName(node.Name), ctx);

        SqlExpr valueNode;

        // Inlined reads return at once, skipping CTE access, read recording and the self-read
        // check; the flag passed is true when the read sits directly under a binary or unary
        // operator.
        if (IsInlinedRead(variableName, ctx, out var inlining))
        {
            return inlining.Resolve(variableName, ctx.Parent is SqlBinaryOperation || ctx.Parent is SqlUnaryExpr);
        }

        // Computed before the lookups; readsAssignmentTarget turns true only when a recorded owner
        // or entry value supplies the value, which suppresses the self-read issue below.
        var isSelfRead = IsSelfReadingAssignment(node, ctx);
        var readsAssignmentTarget = false;

        // A recorded owner takes precedence over an entry value; the access is emitted against
        // that owner and the read is credited to it.
        if (TryGetPreviousOwner(node, ctx, out var cteOwner))
        {
            readsAssignmentTarget = true;
            valueNode = ctx.CteNameManager.EmitCteVariableAccessNode(variableName, cteOwner);
            ctx.CteColumnReads.AddRead(variableName, cteOwner);
        }
        else if (TryGetEntryValue(node, ctx, out var entryValue))
        {
            readsAssignmentTarget = true;
            valueNode = entryValue;
        }
        else
        {
            // Inside an IF, a read of a variable held by the CTE currently being built becomes a
            // bare name instead of a CTE column access, and no read is recorded.
            if (ReadsTheCteBeingBuiltInsideIf(variableName, ctx))
            {
                valueNode = TSql.SingleNameExpr(variableName);
            }
            else
            {
                valueNode = ctx.CteNameManager.EmitCteVariableAccessNode(variableName);
                RecordTheColumnThisReadResolvesAgainst(variableName, ctx);
                // Inside the main RETURN, when the inlining requires a chain report and this
                // variable carries a chained value, the emitted access is marked with the inlining
                // issue.
                if (ctx.IsInsideMainReturn && ctx.VariableInlining is { RequiresChainReport: true } exprInlining
                    && exprInlining.CarriesChainedValue(variableName))
                {
                    EwiProcessor.AddEwiDecoration(valueNode, ctx, IssueName.TsqlFunctionVariableInlining, CommentPos.Above, variableName);
                }
            }
        }
        // A self-read that found neither a recorded owner nor an entry value keeps one of the
        // fallback accesses and is marked as a read during assignment.
        if (isSelfRead && !readsAssignmentTarget)
        {
            EwiProcessor.AddEwiDecoration(valueNode, ctx, IssueName.TsqlFunctionReadDuringAssign, CommentPos.Above, variableName);
        }
        return valueNode;
    }

    /// <summary>
    /// Credits the column this read resolves against with one more read.
    /// </summary>
    private static void RecordTheColumnThisReadResolvesAgainst(string name, TSqlEmbeddedInFunctionContext ctx)
    {
        // A variable the CTE name manager maps to no object is not credited.
        if (ctx.CteNameManager.VariableObject.TryGetValue(name, out var binding))
        {
            ctx.CteColumnReads.AddRead(name, binding);
        }
    }

    /// <summary>
    /// Whether a read of this name is resolved by the variable inlining
    /// (<see cref="TSqlFunctionVariableInlining"/>), taken only inside the main RETURN expression
    /// and never when the read would close a resolution cycle.
    /// </summary>
    private static bool IsInlinedRead(string name, TSqlEmbeddedInFunctionContext context, [NotNullWhen(true)] out TSqlFunctionVariableInlining? inlining)
    {
        // All three must hold: inside the main RETURN, inlining enabled, and the name resolvable
        // by it.
        if (context.IsInsideMainReturn
            && context.VariableInlining is { ShouldInline: true } candidate
            && candidate.CanResolve(name))
        {
            // A read that would close a cycle falls back to the non-inlined path in NewNode, and
            // in IsApplicable counts as declared only through VariableObject.
            if (candidate.ClosesResolutionCycle(name))
            {
                inlining = null;
                return false;
            }
            inlining = candidate;
            return true;
        }

        inlining = null;
        return false;
    }

    /// <summary>
    /// Whether a read inside an IF resolves to the object that is currently being built.
    /// </summary>
    private static bool ReadsTheCteBeingBuiltInsideIf(string name, TSqlEmbeddedInFunctionContext ctx)
    {
        // Outside an IF, inside the main RETURN, or with no current object, the answer is false.
        if (!ctx.IsInsideIf || ctx.IsInsideMainReturn || ctx.CteNameManager.CurrentObject is null)
        {
            return false;
        }
        // The declaring object comes from the current object's entry in FunctionObjectNames and
        // the target from the variable's entry in VariableObject; if either is missing the answer
        // is false.
        ctx.CteNameManager.FunctionObjectNames.TryGetValue(ctx.CteNameManager.CurrentObject, out var declaringObject);
        ctx.CteNameManager.VariableObject.TryGetValue(name, out var resolvedTo);
        if (declaringObject is null || resolvedTo is null)
        {
            return false;
        }
        return declaringObject.Name.Equals(resolvedTo);
    }

    /// <summary>
    /// Whether this read is a self-read of an assignment or of a compound assignment, checked on
    /// the original node first and then on the node itself.
    /// </summary>
    private static bool IsSelfReadingAssignment(TSqlAtNameExpr node, TSqlEmbeddedInFunctionContext ctx)
    {
        if (ctx.OriginalNode is TSqlAtNameExpr original
            && (TSqlDecorations.IsAssignmentSelfRead(original, ctx.ItemInstance) || ctx.CompoundAssignments.IsSelfRead(original)))
        {
            return true;
        }
        return TSqlDecorations.IsAssignmentSelfRead(node, ctx.ItemInstance) || ctx.CompoundAssignments.IsSelfRead(node);
    }

    /// <summary>
    /// Looks up the owner recorded for a self-read of an assignment's target.
    /// </summary>
    private static bool TryGetPreviousOwner(TSqlAtNameExpr node, TSqlEmbeddedInFunctionContext ctx, [NotNullWhen(true)] out string? owner)
        => TryGetRecordedForRead(ctx.AssignmentSelfReadOwners, node, ctx, out owner);

    /// <summary>
    /// Looks up the entry value recorded for this read.
    /// </summary>
    private static bool TryGetEntryValue(TSqlAtNameExpr node, TSqlEmbeddedInFunctionContext ctx, [NotNullWhen(true)] out SqlExpr? entryValue)
        => TryGetRecordedForRead(ctx.AssignmentEntryValues, node, ctx, out entryValue);

    /// <summary>
    /// Looks a read up by its original node first, then by the node itself.
    /// </summary>
    private static bool TryGetRecordedForRead<T>(Dictionary<IAst, T> recorded, TSqlAtNameExpr node, TSqlEmbeddedInFunctionContext ctx, [NotNullWhen(true)] out T? value) where T : class
    {
        // The current node is reached only when there is no original TSqlAtNameExpr or the
        // original has no entry.
        if (ctx.OriginalNode is TSqlAtNameExpr original && recorded.TryGetValue(original, out value))
        {
            return true;
        }
        return recorded.TryGetValue(node, out value);
    }
}
