/*
 * Turns a wrapped GET DIAGNOSTICS statement into one Snowflake assignment statement per requested
 * detail item, in source order. IsApplicable collects every information item, including those
 * inside exception clauses, and also the ROW_COUNT items that the decoration marks as following a
 * row-counting DML; it stores both in the local context struct that NewNodes later reads. Each
 * item that assigns to a plain name gets a right-hand side of SQLROWCOUNT, SQLSTATE, or SQLERRM
 * (which may be guarded by CUSTOM_SQLERRM). An item whose target is not a plain name, or whose
 * detail is unknown, becomes a commented-out statement carrying an unsupported-element issue.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using TDAst = Miberia.T12Data.Sql.Ast;
using SQLAst = Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;


namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSGetDiagnosticsReplacer : TdMultiReplaceAstDelegate<TDAst.TdStat, SQLAst.SqlStat, T12ToSnowReplacerContext, DiagnosticItemsContextStruct>
{
    private static readonly SQLAst.SqlEmit Sql = SQLAst.SqlEmit.Instance;
    private static readonly SnowFlake.Sql.Ast.SfEmit Sf = SnowFlake.Sql.Ast.SfEmit.Instance;

    private const string GetDiagnostics = "GET DIAGNOSTICS DETAIL FOR {0}";
    private const string NullString = "NULL";
    private const string SQLROWCOUNT = "SQLROWCOUNT";
    private const string SQLERRM = "SQLERRM";
    private const string CustomSQLerrm = "CUSTOM_SQLERRM";
    private const string RowCount = "ROW_COUNT";
    /// <summary>
    /// Lookup ignores case, so a detail written as message_text still matches. Only MESSAGE_TEXT is
    /// routed through GetExpressionToAssign; RETURNED_SQLSTATE becomes the plain name SQLSTATE.
    /// </summary>
    private static readonly Dictionary<string, string> SupportedDetails = new(StringComparer.OrdinalIgnoreCase)
    {
        { "MESSAGE_TEXT", "SQLERRM" },
        { "RETURNED_SQLSTATE", "SQLSTATE" }
    };

    public override PriorityLevel SCPriority => PriorityLevel.Default;

    /// <summary>
    /// Both item sets are computed for any statement, but the replacement applies only when at
    /// least one detail item was found. Any statement that is not GET DIAGNOSTICS therefore yields
    /// an empty list and is not replaced here.
    /// </summary>
    protected override bool IsApplicable(TDAst.TdStat node, T12ToSnowReplacerContext context, out DiagnosticItemsContextStruct localCtx)
    {
        localCtx = new DiagnosticItemsContextStruct();
        localCtx.DiagnosticItems = CalculateDiagnosticItems(node);
        localCtx.RowCountItems = CalculateRowCountItems(node, context);
        return localCtx.DiagnosticItems.Count > 0;
    }

    protected override SQLAst.SqlStat[] NewNodes(TDAst.TdStat node, T12ToSnowReplacerContext ctx, ref DiagnosticItemsContextStruct localCtx)
    {
        var stats = new List<SQLAst.SqlStat>();
        AddAssignmentStats(ctx, stats, localCtx.DiagnosticItems, localCtx.RowCountItems);
        return stats.ToArray();
    }

    #region Obtain relevant information

    private List<SQLAst.SqlInformationItem> CalculateDiagnosticItems(TDAst.TdStat node)
    {
        var items = new List<SQLAst.SqlInformationItem>();
        // For any other statement kind, the list stays empty.
        if (node.Stat is SQLAst.SqlGetDiagnosticsStatement stat)
        {
            ObtainInformationItem(stat, items);
        }
        return items;
    }

    /// <summary>
    /// Identifies ROW_COUNT items of a GET DIAGNOSTICS statement that follows
    /// a row-counting DML statement. Such items are assigned from the
    /// SQLROWCOUNT variable.
    /// </summary>
    private static HashSet<SQLAst.SqlInformationItem> CalculateRowCountItems(TDAst.TdStat node, T12ToSnowReplacerContext context)
    {
        // Reference equality makes the later Contains check match the exact item instance from
        // this statement, even when another item prints the same.
        var items = new HashSet<SQLAst.SqlInformationItem>(ReferenceEqualityComparer.Instance);
        if (node.Stat is not SQLAst.SqlGetDiagnosticsStatement stat)
        {
            return items;
        }
        // Without this decoration, ROW_COUNT items are still mapped later, but they carry an issue
        // decoration instead of being treated as confirmed row counts.
        if (TdDecorations.GetDecorationGetDiagnosticsFollowsRowCountingDml(stat, context.ItemInstance) == false)
        {
            return items;
        }
        foreach (var diagnosticsInfo in stat.DiagnosticsInformation)
        {
            if (diagnosticsInfo is SQLAst.SqlInformationItem info && IsRowCountDetail(info))
            {
                items.Add(info);
            }
        }
        return items;
    }

    private void ObtainInformationItem(SQLAst.SqlGetDiagnosticsStatement stat, List<SQLAst.SqlInformationItem> items)
    {
        foreach (var diagnosticsInfo in stat.DiagnosticsInformation)
        {
            // An exception clause adds its inner information item, so exception-level and
            // statement-level details are handled the same way afterwards.
            if (diagnosticsInfo is SQLAst.SqlGetDiagnosticsException exceptionInfo)
            {
                items.Add(exceptionInfo.InformationItem);
            }
            else if (diagnosticsInfo is SQLAst.SqlInformationItem info)
            {
                items.Add(info);
            }
        }
    }

    #endregion

    #region Create Sql Stats

    /// <summary>
    /// Branch order matters: confirmed row counts are checked first, then mapped details, then any
    /// other ROW_COUNT item, and everything else is commented out. Example: with a := MESSAGE_TEXT,
    /// b := ROW_COUNT (confirmed) and c := CLASS_ORIGIN, the output is a := SQLERRM-expression, b
    /// := SQLROWCOUNT, and a commented-out statement for c. That call returns 1.
    /// </summary>
    private int AddAssignmentStats(T12ToSnowReplacerContext ctx, List<SQLAst.SqlStat> stats, List<SQLAst.SqlInformationItem> items, HashSet<SQLAst.SqlInformationItem> rowCountItems)
    {
        bool isHelperStatFound = false;
        int unsupportedItemCount = 0;
        foreach (var item in items)
        {
            // This is null when the target is not a simple named parameter, and then every branch
            // below falls through to the unsupported case.
            var value = GetName(item.Left);
            SQLAst.SqlStat statement;
            if (value != null && rowCountItems.Contains(item))
            {
                statement = Sf.Stat(Sf.AssignStat(value, Sql.SingleNameExpr(SQLROWCOUNT)), true);
                isHelperStatFound = true;
            }
            else if (value != null && SupportedDetails.TryGetValue(item.Right.GetName(SQLAst.NameFormat.CaseInsensitive), out var sqlValue))
            {
                var exprVariable = sqlValue == SQLERRM ? GetExpressionToAssign(ctx) : Sql.SingleNameExpr(sqlValue);
                statement = Sf.Stat(Sf.AssignStat(value, exprVariable), true);
                if (isHelperStatFound == false) { isHelperStatFound = true; }
            }
            else if (value != null && IsRowCountDetail(item))
            {
                // This ROW_COUNT item was not confirmed to follow row-counting DML, so the same
                // SQLROWCOUNT assignment is flagged with the row-count-detail issue.
                statement = Sf.Stat(Sf.AssignStat(value, Sql.SingleNameExpr(SQLROWCOUNT)), true);
                EwiProcessor.AddEwiDecoration(statement, ctx, Miberia.Snow.Issues.IssueName.GetDiagnosticsRowCountDetail);
                isHelperStatFound = true;
            }
            else
            {
                unsupportedItemCount += 1;
                statement = CreateUnsupportedComments(ctx, ref isHelperStatFound, item);
            }
            stats.Add(statement);
        }
        return unsupportedItemCount;
    }

    /// <summary>
    /// Returns true when the detail item requests the DIAGNOSTICS row-count
    /// value (<c>ROW_COUNT</c>), so it can be rewritten to the shared
    /// <c>SQLROWCOUNT</c> variable.
    /// </summary>
    private static bool IsRowCountDetail(SQLAst.SqlInformationItem item)
    {
        // The detail's name is compared with ROW_COUNT regardless of letter case.
        return item.Right.GetName(SQLAst.NameFormat.CaseInsensitive)
            .Equals(RowCount, StringComparison.OrdinalIgnoreCase);
    }

    private SQLAst.SqlStat CreateUnsupportedComments(T12ToSnowReplacerContext ctx, ref bool firstStat, SQLAst.SqlInformationItem currentItem)
    {
        // For example, the detail CLASS_ORIGIN gives "GET DIAGNOSTICS DETAIL FOR CLASS_ORIGIN" as
        // the issue argument.
        var diagnosticsInfo = string.Format(GetDiagnostics, currentItem.Right.GetName(SQLAst.NameFormat.CaseInsensitive));
        if (firstStat == false)
        {
            firstStat = true;
        }
        // The whole item is commented out, and the issue's message names the unsupported detail.
        var comment = NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(currentItem, currentItem, ctx, Miberia.Snow.Issues.IssueName.SqlElementNotSupported, diagnosticsInfo);
        return Sf.Stat(comment);
    }

    private SQLAst.SqlName GetName(SQLAst.SqlSimpleValueSpecification spec)
    {
        if (spec is SQLAst.SqlSimpleValueSpecificationName specName)
        {
            // The parameter name is kept with its original casing as the assignment target.
            return Sql.SimpleName(specName.ParameterReference.GetName(SQLAst.NameFormat.CaseSensitive));
        }
        return null;
    }

    private SQLAst.SqlExpr GetExpressionToAssign(T12ToSnowReplacerContext context)
    {
        var sqlErrmExpr = Sql.SingleNameExpr(SQLERRM);
        // Without non-literal exception messages, plain SQLERRM is enough.
        if (context.ProcedureHasNonLiteralExceptionMessages is false)
        {
            return sqlErrmExpr;
        }
        // Builds IFF(EQUAL_NULL(SQLERRM, NULL), CUSTOM_SQLERRM, SQLERRM), so a message held in CUSTOM_SQLERRM
        // is used when SQLERRM is NULL.
        var eql = Sql.FunctionExpr(Sql.SingleNameExpr("EQUAL_NULL"), Sql.ArgumentList(
        new List<SQLAst.SqlArgumentBase>
        {
            Sql.Argument(sqlErrmExpr),
            Sql.Argument(Sql.LiteralExpr(NullString))
        }));
        // IFF takes the condition first, then the value used when it is true, then the value used
        // when it is false.
        var argList = Sql.ArgumentList(
        new List<SQLAst.SqlArgumentBase>
        {
            Sql.Argument(eql),
            Sql.Argument(Sql.SingleNameExpr(CustomSQLerrm)),
            Sql.Argument(sqlErrmExpr)
        });

        return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), argList);
    }

    #endregion
}
