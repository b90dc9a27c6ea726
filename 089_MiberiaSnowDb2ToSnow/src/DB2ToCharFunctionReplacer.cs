/*
 * Translates a two-argument DB2 TO_CHAR whose first argument resolves to a date, time, timestamp
 * or datetime type. The format literal and the input expression go to the shared format
 * transformer along with DB2-specific format information, and the transformer builds the
 * replacement expression. If the format holds elements the transformer cannot map, the result is
 * decorated with a format-not-supported issue that quotes the format.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.DB2.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Db2ToSnow.Utils;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class DB2ToCharFunctionReplacer
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, Db2ToSnowContext>
{
    private const int ArgumentsListSize = 2;
    protected override object SelectionKey => "TO_CHAR";
    static HashSet<SqlType> datetimeTypes = new HashSet<SqlType> { SqlType.Date, SqlType.Time, SqlType.Timestamp, SqlType.Datetime };
    protected override bool IsApplicable(SqlFunctionExpr node, Db2ToSnowContext context)
    {
        // TO_CHAR calls with any other argument count, or whose first argument type is unresolved
        // or not date-like, are left for other replacers.
        return node.ArgumentList.Arguments.Count == ArgumentsListSize &&
            IsFirstArgumentDatetime(node, context);

    }
    protected override SqlExpr NewNode(SqlFunctionExpr node, Db2ToSnowContext ctx)
    {
        // A first argument that is not a plain SqlArgument leaves the call untouched.
        if (node.ArgumentList.Arguments.First is not SqlArgument sqlArgument)
        {
            return node;
        }

        return ConvertToCharFunction(node, ctx, sqlArgument);
    }

    private SqlExpr ConvertToCharFunction(SqlFunctionExpr node, Db2ToSnowContext ctx, SqlArgument sqlArgument)
    {
        var inputExpression = FunctionArgumentUtils.GetExpression(sqlArgument);
        // Because of the two-argument rule, Count - 1 is always index 1, which is the format
        // string.
        var format = FunctionArgumentUtils.ExtractLiteralArgument(node, node.ArgumentList.Arguments.Count - 1);
        var provider = new Db2ToCharDateFormatInformation();
        return TransformWithProvider(inputExpression, format, ctx, provider);
    }

    private SqlExpr TransformWithProvider(SqlExpr inputExpression, string format, Db2ToSnowContext context, IToCharFormatTransformationsInformationProvider provider)
    {
        // Unsupported elements are detected on the source format before the transform, and the
        // issue is attached before the new expression.
        bool hasUnsupportedFormatElements = FormatTransformer.HasUnsupportedFormatElements(format, provider);
        SqlExpr sqlExpr = FormatTransformer.TransformFormat(format, inputExpression, provider, context);
        if (hasUnsupportedFormatElements)
        {
            EwiProcessor.AddEwiDecoration(sqlExpr, context.OriginalNode, context, IssueName.FormatNotSupported, CommentPos.Before, [format]);
        }

        return sqlExpr;
    }


    private bool IsFirstArgumentDatetime(SqlFunctionExpr node, Db2ToSnowContext context)
    {
        var argumentExpression = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);

        var typeSymbol = Db2TypeSolver.Instance.GetType(argumentExpression, key => context.SymbolResolver.GetSymbol(key));
        return typeSymbol != null && datetimeTypes.Contains(typeSymbol.Value);
    }
}
