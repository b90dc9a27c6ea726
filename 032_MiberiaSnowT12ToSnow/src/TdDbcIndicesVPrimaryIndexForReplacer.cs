/*
 * Replaces a FOR statement with a commented-out query carrying a DbcIndicesVPrimaryIndexTable
 * issue, exported for the T12->SqlSnow pipeline. The replacement happens only when SnowScript
 * migration is on and the node has primary-index rebuild targets decorated on it.
 * CollectPrimaryIndexTargets finds these target names by matching a FOR query that reads a table
 * IsDbcIndicesV accepts. It also requires loop-body assignments that build text containing
 * "PRIMARY INDEX" from the cursor variable. NewNode records each decorated target in the context,
 * then marks the replacement as inert for CONTINUE-handler coverage.
 */
namespace Miberia.Snow.T12ToSnow;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;
using Miberia.T12Data.Sql.Ast;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDbcIndicesVPrimaryIndexForReplacer : TdSingleReplaceAstDelegate<SqlForStatement, ISqlStatement, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.PreAddNewDefinesTranslation;

    protected override void BeforeChildren(SqlForStatement node, T12ToSnowReplacerContext ctx)
    {
        // False is passed, so the visitor is not told to skip the loop's children before
        // replacement.
        ctx.Visitor.SkipChildren(false);
    }

    protected override bool IsApplicable(SqlForStatement node, T12ToSnowReplacerContext context)
    {
        if (!context.ShouldMigrateToSnowScript)
            return false;

        // Applicability reads the decorated targets rather than recomputing them, so a null or
        // empty target list leaves the loop untouched.
        var targets = TdDecorations.GetPrimaryIndexRebuildTargets(node, context.ItemInstance);
        return targets != null && targets.Count > 0;
    }

    internal static List<string> CollectPrimaryIndexTargets(SqlForStatement node)
    {
        var targets = new List<string>();
        // Returns an empty list when the body is not a query body or the query reads no table
        // IsDbcIndicesV accepts.
        if (node.ForBody is not SqlForQueryBody queryBody || !ReadsDbcIndicesV(queryBody))
            return targets;

        foreach (var assignment in PrimaryIndexAssignments(node))
            targets.Add(assignment.Left.GetName(NameFormat.Source));

        return targets;
    }

    protected override ISqlStatement NewNode(SqlForStatement node, T12ToSnowReplacerContext ctx)
    {
        // Every descendant compound has its back-propagation id set to 0 for this item instance
        // before the loop is replaced.
        foreach (ICompound d in node.DescendentCompounds())
            d.SetBackPropId(ctx.ItemInstance, 0);

        var targets = TdDecorations.GetPrimaryIndexRebuildTargets(node, ctx.ItemInstance);
        if (targets != null)
        {
            // Each target is recorded in the context before the statement is commented out.
            foreach (var target in targets)
                ctx.RememberRemovedPrimaryIndexDynamicSqlTarget(target);
        }

        var statement = node.CommentOutSqlNodeWithEwiAsQuery(node, ctx, IssueName.DbcIndicesVPrimaryIndexTable, string.Empty);
        var result = Sf.Stat(statement);
        // The replacement is marked inert, and its facts state that it evaluates nothing that can
        // raise and is accounted for.
        TdDecorations.SetContinueHandlerCoverageKind(result, ctx.ItemInstance, ContinueHandlerCoverageKind.Inert);
        TdDecorations.SetContinueHandlerFacts(
            result,
            ctx.ItemInstance,
            TdContinueHandlerFacts.EvaluatesNothingThatCanRaise
            | TdContinueHandlerFacts.Accounted);
        return result;
    }

    private static IEnumerable<TdAssignmentStat> PrimaryIndexAssignments(SqlForStatement node)
    {
        if (node.LoopBody is not SqlForDoLoopBody body)
            yield break;

        // A loop with no cursor name cannot be matched, and only the first name is used.
        if (!node.NameList.Names.Any())
            yield break;

        var forVariableName = CursorVariableName(node.NameList.Names.First);
        // Only the loop body's direct statements are scanned, so an assignment nested inside
        // another statement is not found.
        foreach (var statement in body.Statements)
        {
            var assignment = AssignmentOf(statement);
            if (assignment is not null
                && BuildsPrimaryIndexText(assignment)
                && ReferencesForVariable(assignment, forVariableName))
            {
                yield return assignment;
            }
        }
    }

    private static bool ReadsDbcIndicesV(SqlForQueryBody queryBody)
    {
        foreach (var compound in queryBody.DescendentCompounds())
        {
            if (compound is ISqlSingleTableReference singleTableReference
                && TdDbcIndicesVPrimaryIndexRead.IsDbcIndicesV(
                    singleTableReference.GetBaseTableName()))
            {
                return true;
            }
        }

        return false;
    }

    private static TdAssignmentStat? AssignmentOf(ISqlStatement statement)
    {
        if (statement is TdAssignmentStat assignment)
            return assignment;

        // One level of termination wrapper is unwrapped to reach the assignment it holds.
        return statement is ISqlStatementWithTermination terminated
            && terminated.GetStatement() is TdAssignmentStat inner
            ? inner
            : null;
    }

    private static bool BuildsPrimaryIndexText(TdAssignmentStat assignment)
    {
        foreach (var compound in assignment.DescendentCompounds())
        {
            // Only string, NlString and NLiteral literals are checked; other literal kinds are
            // skipped.
            if (compound is not SqlLiteralExpr { Literal: { Kind: Miberia.AnsiSql.AST.LiteralKind.String
                                                                       or Miberia.AnsiSql.AST.LiteralKind.NlString
                                                                       or Miberia.AnsiSql.AST.LiteralKind.NLiteral } } literal)
            {
                continue;
            }

            // The raw literal must contain the phrase itself, ignoring case. 'primary index('
            // matches, but 'PRIMARY ' || 'INDEX' split across two literals does not.
            if (literal.GetLiteral(LiteralFormat.Raw).Contains(
                    PrimaryIndexText,
                    StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static bool ReferencesForVariable(
        TdAssignmentStat assignment,
        string forVariableName)
    {
        foreach (var compound in assignment.DescendentCompounds())
        {
            // Delimiters are stripped from both names, so "R".ColumnName matches cursor variable r
            // regardless of case.
            if (compound is SqlQualifiedNameExpr qualified
                && CommonUtils.StripIdentifierDelimiters(qualified.Left.GetName(NameFormat.Source))
                    .Equals(forVariableName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static string CursorVariableName(SqlName name)
        => CommonUtils.StripIdentifierDelimiters(name.GetName(NameFormat.Source));

    private const string PrimaryIndexText = "PRIMARY INDEX";
}
