/*
 * Rewrites SUBSTRING and SUBSTR calls that use FROM/FOR keywords into plain comma-separated
 * argument lists, keeping the original function name. NewNode rebuilds the call through
 * ProcessFunctionSubstring and then marks the context's original node as transformed.
 * ProcessPostArguments pulls the start and length out of the composite first argument, and the
 * rebuilt call replaces the whole argument list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Replacer to transform PgSubsString to Snowflake because of syntax difference
/// </summary>
/// <remarks>
///Pg: substring(char_expression, start {FROM|,} length {FOR|,} length)
///Snow: substr(<char_expression> {FROM|,} {FOR|,} [ length ] )
/// </remarks>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgSubstringReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
{
    protected override object[] GetSelectionKeys() => ["SUBSTRING", "SUBSTR"];

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        var transformedFunction = ProcessFunctionSubstring(node);
        // Marking happens even when ProcessFunctionSubstring returns the call unchanged.
        ctx.OriginalNode.MarkTransformation(ctx);
        return transformedFunction;
    }

    private SqlFunctionExpr ProcessFunctionSubstring(SqlFunctionExpr function)
    {
        var charExpressionArgument = function.ArgumentList.Arguments.GetArgumentAt<SqlCompositeArgument>(0);
        // A call whose first argument is not composite, such as substring(s, 2, 3), is returned as
        // is.
        if (charExpressionArgument == null)
            return function;

        var postArgumentsGroup = ProcessPostArguments(charExpressionArgument);

        return Sql.FunctionExpr(function.Name, Sql.ArgumentList(Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(postArgumentsGroup)));
    }

    private List<SqlArgumentBase> ProcessPostArguments(SqlCompositeArgument compositeArgument)
    {
        SqlExpr forExprDefault = null;
        SqlExpr fromExprDefault = null;
        // If FOR or FROM appears more than once, the last one found wins.
        foreach (var argument in compositeArgument.PostArguments.Cast<ISqlPostArgument>())
        {
            if (argument is SqlForExprPostArgument forExpr)
            {
                forExprDefault = forExpr.Expr;
            }
            else if (argument is SqlFromExprPostArgument fromExprPostArgument)
            {
                fromExprDefault = fromExprPostArgument.Expr;
            }
        }
        if (fromExprDefault == null)
        {
            // Without FROM the start defaults to 0, so substring(s FOR 3) becomes substring(s, 0,
            // 3).
            fromExprDefault = Sql.SignedNumericLiteral(0);
        }
        List<SqlArgumentBase> list = [
            compositeArgument.Argument.Value,
            Sql.Argument(fromExprDefault)
        ];
        // Length is emitted only when FOR was given, so substring(s FROM 2) becomes substring(s,
        // 2).
        if (forExprDefault != null)
        {
            list.Add(Sql.Argument(forExprDefault));
        }
        return list;
    }
}
