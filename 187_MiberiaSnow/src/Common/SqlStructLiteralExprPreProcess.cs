/*
 * Annotates struct literal expressions with their nesting level and gives each field expression a
 * location path built from the manager's nesting control plus the field's index. When the struct
 * type carries field definitions, fields are paired positionally with them to record each field's
 * name and data type. Entering pushes a nesting level that ExitNode pops, so entry and exit must
 * stay balanced for nested structs.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlStructLiteralExprPreProcess
    : BaseSearchAstDelegate<SqlStructLiteralExpr, PreProcessContext>
{
    protected override void EnterNodeLogic(SqlStructLiteralExpr node, PreProcessContext ctx)
    {
        // Copies the parent's referenced item onto this node first, when the manager's current
        // entry has a non-empty one.
        PreserveReferenceDecoration(node, ctx);

        var decorationStructLocation = Decorations.GetDecorationStructLocation(node, ctx.ItemInstance);

        // A struct already located by an enclosing struct passes the last index of that path, so
        // [0, 2] passes 2; a struct with no location passes 0.
        var lastLocation = decorationStructLocation.Any() ? decorationStructLocation.Last() : 0;

        ctx.StructPreprocessManager.EnterStructNestingLevel(lastLocation);

        Decorations.SetDecorationStructNestingLevel(node, ctx.ItemInstance,
            ctx.StructPreprocessManager.Current.CurrentNestingLevel);

        var index = 0;

        if (node.StructType.StructDefinition.HasValue)
        {
            // Zip stops at the shorter sequence, so extra values or extra field definitions are
            // left undecorated.
            foreach (var (expr, value) in node.StructTuple.Expr.Zip(node.StructType.StructDefinition.Value.Expressions))
            {
                // For example, nesting control [1] with index 2 gives the location [1, 2].
                decorationStructLocation =
                [
                    .. ctx.StructPreprocessManager.Current.NestingControl,
                    index
                ];

                Decorations.SetDecorationStructLocation(expr, decorationStructLocation, ctx.ItemInstance);
                // A field without a name records an empty referenced-item name.
                Decorations.SetDecorationReferencedItem(expr, value.FieldName.Value?.GetName(NameFormat.SimpleQualified) ?? string.Empty, ctx.ItemInstance);
                Decorations.SetDecorationReferencedItemDataType(expr, value.DataType, ctx.ItemInstance);

                index++;
            }
        }
        else
        {
            foreach (var expr in node.StructTuple.Expr)
            {
                decorationStructLocation =
                [
                    .. ctx.StructPreprocessManager.Current.NestingControl,
                    index
                ];

                Decorations.SetDecorationStructLocation(expr, decorationStructLocation, ctx.ItemInstance);
                index++;
            }
        }

        // Only structs at nesting level 0 increment the count; nested structs do not.
        if (ctx.StructPreprocessManager.Current.CurrentNestingLevel == 0)
        {
            ctx.StructPreprocessManager.Current.ActualInsertValuesStructCount++;
        }
    }

    protected override void ExitNode(SqlStructLiteralExpr node, PreProcessContext ctx)
    {
        ctx.StructPreprocessManager.ExitStructNestingLevel();
    }

    private void PreserveReferenceDecoration(SqlStructLiteralExpr node, PreProcessContext ctx)
    {
        if(!string.IsNullOrEmpty(ctx.StructPreprocessManager.Current.ParentReferencedItem))
            Decorations.SetDecorationReferencedItem(node, ctx.StructPreprocessManager.Current.ParentReferencedItem, ctx.ItemInstance);
    }
}
