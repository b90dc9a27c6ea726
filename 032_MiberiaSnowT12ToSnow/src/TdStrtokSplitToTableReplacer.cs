/*
 * Replaces a STRTOK_SPLIT_TO_TABLE node inside a query with context by a STRTOK_SPLIT_TO_TABLE
 * function call built from its second and third parenthesized values. BeforeChildren first
 * records, for each qualified-name value, whether its left part resolves to a table symbol, keyed
 * by its 1-based position among the qualified values. NewNode then uses those flags to rewrite
 * left parts. It stores the distinct left parts and the rewritten first value on the query
 * context. The shared argumentPosition counter is reset to 1 after each pass, and the flags must
 * be recorded before NewNode reads them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

[System.ComponentModel.Composition.ExportAttribute("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdStrtokSplitToTableReplacer : TdSingleReplaceAstDelegate<TdSplitToTable, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string FunctionName = "STRTOK_SPLIT_TO_TABLE";

    #region Configuration

    /// <summary>
    /// Running 1-based position among the qualified-name values only; BeforeChildren and
    /// TransformedTableReferences advance it in the same order.
    /// </summary>
    private int argumentPosition = 1;

    protected override bool IsApplicable(TdSplitToTable node, T12ToSnowReplacerContext context)
    {
        // NewNode and BeforeChildren write to GetQueryContext, so the node is only replaced inside
        // a query that has one.
        return context.IsWithinQueryWithContext();
    }

    #endregion Configuration

    #region Template Methods

    protected override void BeforeChildren(TdSplitToTable node, T12ToSnowReplacerContext ctx)
    {
        foreach (var item in ((SqlParenthesizedExpr)node.Values).Expr)
        {

            // Unqualified values take no position. For example, in (id, t.txt, ' ') only t.txt is
            // recorded, under key 1.
            if (item is ISqlName name && NameManipulationUtils.IsQualifiedName(name))
            {

                // A missing left part falls back to an empty name for the symbol lookup.
                var leftPart = ((SqlExprName)NameManipulationUtils.GetLeftPart(name))?.GetName(NameFormat.SimpleQualified) ?? string.Empty;
                var symbol = ctx.GetSymbol<ITableSymbol>(leftPart);

                if (symbol is not null)
                {
                    ctx.GetQueryContext().StrtokSplitToTableInformation.ParameterPositionIsTable.Add(argumentPosition++, true);
                }
                else
                {
                    ctx.GetQueryContext().StrtokSplitToTableInformation.ParameterPositionIsTable.Add(argumentPosition++, false);
                }
            }
        }

        argumentPosition = 1;
    }

    protected override SqlFunctionExpr NewNode(TdSplitToTable node, T12ToSnowReplacerContext ctx)
    {
        var em = SqlEmit.Instance;
        // Indexes 1 and 2 become the call's two arguments; the value at index 0 is stored on the
        // context by CollectValuesInformation instead.
        var firstExpression = GetTransformedExpression(ctx, ((SqlParenthesizedExpr)node.Values).Expr, 1);
        var secondExpression = GetTransformedExpression(ctx, ((SqlParenthesizedExpr)node.Values).Expr, 2);

        CollectValuesInformation(ctx, node);

        return em.FunctionExpr(em.SingleNameExpr(em.Ident(FunctionName, default)), em.ArgumentList(new List<SqlArgumentBase>() {
            em.Argument(firstExpression),
            em.Argument(secondExpression)}, default));
    }

    private void CollectValuesInformation(T12ToSnowReplacerContext ctx, TdSplitToTable node)
    {
        var expressions = ((SqlParenthesizedExpr)node.Values).Expr;
        // Rewrites the left parts of the qualified values, consuming the flags recorded by
        // BeforeChildren.
        var transformedArguments = TransformedTableReferences(ctx, expressions!);
        ctx.GetQueryContext().StrtokSplitToTableInformation.TableReferences = transformedArguments;
        ctx.GetQueryContext().StrtokSplitToTableInformation.FirstParameterExpression = GetTransformedExpression(ctx, expressions, 0);
    }

    private List<string> TransformedTableReferences(T12ToSnowReplacerContext ctx, IEnumerable<SqlExpr> items)
    {
        List<string> result = new List<string>();

        foreach (var item in items)
        {
            if (item is ISqlName name && NameManipulationUtils.IsQualifiedName(name))
            {
                // Each qualified value consumes the next flag, matching the order in which
                // BeforeChildren added them; a left part already collected is not added twice.
                var leftPart = GetConvertedLeftPart(ctx, name, ctx.GetQueryContext().StrtokSplitToTableInformation.ParameterPositionIsTable[argumentPosition++]);
                
                if(!result.Contains(leftPart))
                    result.Add(leftPart);
            }
        }
        argumentPosition = 1;
        
        return result;
    }

    /// <summary>
    /// Counts the qualified names at indexes 0 through index inclusive, giving the flag key. For
    /// example, in (a.id, x, b.txt) with index 2, a.id and b.txt count, so the key is 2.
    /// </summary>
    private static int QualifiedPosition(IEnumerable<SqlExpr> items, int index)
    {
        int position = 0, i = 0;
        foreach (var current in items)
        {
            if (i++ > index) break;
            if (current is ISqlName currentName && NameManipulationUtils.IsQualifiedName(currentName)) position++;
        }
        return position;
    }

    private SqlExpr GetTransformedExpression(T12ToSnowReplacerContext ctx, Sequence<SqlExpr, SqlComma> values, int index)
    {
        var item = values[index];
        if (item is ISqlName name && NameManipulationUtils.IsQualifiedName(name))
        {
            // Looks up the flag of the argument's own position among the qualified arguments.
            var leftPart = GetConvertedLeftPart(ctx, name, ctx.GetQueryContext().StrtokSplitToTableInformation.ParameterPositionIsTable[QualifiedPosition(values, index)]);
            var rightPart = NameManipulationUtils.GetRightPart(name).GetName(NameFormat.DotIdentifier);

            // The rewritten left part is rejoined with the column, e.g. t and txt give t.txt.
            leftPart = string.Join(".", leftPart, rightPart);
            return SqlEmit.Instance.SingleNameExpr(leftPart);
        }

        return item;
    }

    private string GetConvertedLeftPart(T12ToSnowReplacerContext ctx, ISqlName name,bool isTableReference)
    {
        string tableReference = string.Empty;

        SqlExprName leftPart = (SqlExprName)NameManipulationUtils.GetLeftPart(name);
        var leftName = leftPart.GetName(NameFormat.SimpleQualified);
        // An empty left name yields an empty reference.
        if (leftName != string.Empty)
        {
            var nameProvider = new TdNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName, ctx.CustomSchemaNameFromTag,
                ctx.UseExistingNameQualification, ctx.DisplaceDatabaseAsSchema);
            // Table references keep their name as written; other left parts are renamed by the
            // name provider using the context's schema and database settings.
            leftName = isTableReference ? leftName: nameProvider.GetNewName(leftPart, false).GetName(NameFormat.SimpleQualified);

            tableReference = leftName;
        }
        
        return tableReference;
    }

    #endregion Template Methods
}
