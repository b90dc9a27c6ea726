using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Prepares SQL Server <c>OUTER APPLY string_split</c> uses before code
/// generation.
/// </summary>
/// <remarks>
/// <para>
/// Claiming is limited to statements whose every read of the call's
/// correlation name is a plain qualified
/// <c>&lt;correlation&gt;.&lt;column&gt;</c> <i>inside the same select</i>
/// (a read in a nested subquery disqualifies), and whose columns the call
/// exposes. A read the rule cannot rewrite leaves the whole call untouched.
/// </para>
/// <para>
/// The claimed call is decorated, and each claimed read is decorated with its
/// lower-cased column name.
/// </para>
/// </remarks>
[System.ComponentModel.Composition.Export("PreProcessContract", typeof(global::Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlOuterApplyStringSplitPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // An apply can only hang off a FROM clause, so a select without one has nothing to claim.
        SqlFromClause fromClause = node.FromClause;
        if (fromClause == null)
        {
            return;
        }

        // Only calls nested in this statement's own relation are considered.
        var applyCalls = TSqlSelectOwnScope.Compounds(fromClause)
            .OfType<TSqlCrossOuterApplyClause>()
            .Select(TryRecognizeOuterApplyCall)
            .OfType<SqlTableValuedFunctionCall>()
            .ToList();
        if (applyCalls.Count == 0)
        {
            return;
        }

        // A wildcard or a name rebinding read would take split columns the rule cannot rewrite one
        // by one, so every call in the statement is skipped.
        if (TSqlSelectOwnScope.HasWildcardProjection(node) || OuterApplyStringSplitLowerer.ReadsRebindingName(node))
        {
            return;
        }

        foreach (var applyCall in applyCalls)
        {
            ClaimIfEveryReadIsRewritable(node, applyCall, ctx);
        }
    }

    /// <summary>
    /// A lowerable <c>OUTER APPLY string_split</c> call of this select's own
    /// relation, or null. The apply must be an OUTER apply whose table
    /// reference is a claimed call with a correlation name.
    /// </summary>
    private static SqlTableValuedFunctionCall TryRecognizeOuterApplyCall(TSqlCrossOuterApplyClause apply)
    {
        // CROSS apply drops outer rows that have no match, so only OUTER keeps the shape this
        // lowering expects.
        if (!string.Equals(apply.CrossOuter.Text, "Outer", StringComparison.OrdinalIgnoreCase) ||
            apply.TableReference2.HasValue == false ||
            apply.TableReference2.Value is not SqlTableValuedFunctionCall call ||
            !OuterApplyStringSplitLowerer.IsClaimedCall(call))
        {
            return null;
        }

        // Every read rewrite and the derived relation's alias need the name.
        return GetCorrelationName(call).Length > 0 ? call : null;
    }

    /// <summary>
    /// The call and its reads are claimed all at once or not at all, so half-rewritten statements
    /// never occur.
    /// </summary>
    private static void ClaimIfEveryReadIsRewritable(
        TSqlSelectBody node, SqlTableValuedFunctionCall call, TSqlPreProcessContext ctx)
    {
        var alias = GetCorrelationName(call);
        var readers = TSqlSelectOwnScope.Compounds(node)
            .OfType<TSqlQualifiedNameExpr>()
            .Where(name => IsQualifiedBy(name, alias))
            .ToList();

        // Counting every qualified read in all descendants against the own-scope reads catches any
        // read inside a nested subquery: the counts differ and the call is left alone.
        bool allRewritable =
            node.Descendants(false).OfType<TSqlQualifiedNameExpr>().Count(name => IsQualifiedBy(name, alias))
                == readers.Count
            && readers.All(reader => OuterApplyStringSplitLowerer.ExposesColumn(call, ColumnName(reader)));
        if (!allRewritable)
        {
            return;
        }

        TSqlOuterApplyStringSplitDecorations.SetLoweredOuterApplyStringSplit(call, ctx.ItemInstance);
        foreach (var reader in readers)
        {
            // The lower-cased name gives one spelling for both Value and VALUE; the last flag
            // records whether the read is projected under its own name.
            TSqlOuterApplyStringSplitDecorations.SetOuterApplyStringSplitColumn(
                reader, ctx.ItemInstance, ColumnName(reader).ToLowerInvariant(), TSqlSelectOwnScope.ProjectsItsOwnName(node, reader));
        }
    }

    private static bool IsQualifiedBy(TSqlQualifiedNameExpr name, string alias)
    {
        // Only a single-part qualifier matches, compared undelimited and case-insensitively, so
        // [S].value and s.value both count.
        return name.Left is TSqlSingleNameExpr qualifier &&
               TSqlIdentifierName.Undelimit(qualifier.GetName(NameFormat.Unspecified))
                   .Equals(alias, StringComparison.OrdinalIgnoreCase);
    }

    private static string ColumnName(TSqlQualifiedNameExpr reader)
    {
        return TSqlIdentifierName.Undelimit(reader.Right.GetName(NameFormat.Unspecified));
    }

    private static string GetCorrelationName(SqlTableFactor factor)
    {
        var asName = factor.GetOption<SqlAsCorrelationName>();
        // An empty string means there is no alias, and TryRecognizeOuterApplyCall rejects such
        // calls.
        return asName?.CorrelationName.HasValue == true
            ? TSqlIdentifierName.Undelimit(asName.CorrelationName.Value.GetName(NameFormat.Unspecified))
            : string.Empty;
    }
}
