/*
 * During preprocessing, collects the labels of a DDL object that has options and records them on
 * the current item. Labels are read only when given as an array literal, and each parenthesized
 * element yields one label with repeated quotes removed. A present configuration option is also
 * marked as allowing label transformation. Non-option objects, CREATE TABLE with a table-creation
 * alternative as its contents source, and labels in any other form are skipped.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow.Utils;

namespace Miberia.Snow.BQToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class BQObjectWithLabelsPreProcess : BaseSearchAstDelegate<SqlDataDefinitionLanguage, BQToSnowPreProcessContext>
{
    protected override void Visit(SqlDataDefinitionLanguage node, BQToSnowPreProcessContext ctx)
    {
        if (node is not ISqlObjectWithOptions objectWithOptions)
        {
            return;
        }

        if (ShouldCommentLabels(objectWithOptions))
        {
            return;
        }

        var label = objectWithOptions.GetLabels();

        if (label is not SqlArgument argument)
        {
            return;
        }

        if (argument.Expr is not BQArrayLiteralExpr arrayLiteralExpr)
        {
            return;
        }

        // Elements that are not parenthesized are dropped, so an array with none of them records
        // an empty list.
        List<string> labelExprList = arrayLiteralExpr.Expressions.Where(x => x is SqlParenthesizedExpr).Select(x =>
        {
            return LiteralEmitterUtils.RemoveMultipleQuotes(((SqlParenthesizedExpr)x).GetLabel().value);
        }).ToList();

        BQOptions configOption = objectWithOptions.GetConfigurationOption<BQOptions>();
        if (configOption is not null)
        {
            BQDecorations.AllowLabelsTransformation(configOption, ctx.ItemInstance);
        }

        objectWithOptions.SetObjectLabels(ctx.ItemInstance, labelExprList);
    }

    private static bool ShouldCommentLabels(ISqlObjectWithOptions node)
    {
        if (node is SqlCreateTable createTable)
        {
            Option<ISqlTableContentsSource?> optionTableContentsSource = createTable.TableContentsSource;
            return optionTableContentsSource.Value is ISqlTableCreationAlternative;
        }

        return false;
    }
}
