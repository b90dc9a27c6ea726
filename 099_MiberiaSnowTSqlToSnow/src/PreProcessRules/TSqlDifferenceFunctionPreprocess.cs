using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Records the exact direct-function shape whose SQL Server behavior this tool has certified:
/// a direct <c>DIFFERENCE</c> call with exactly two ordinary arguments, none of them named and none
/// of them an asterisk.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDifferenceFunctionPreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        // Anything other than exactly two ordinary arguments leaves the call unregistered; for
        // example DIFFERENCE(a, b, c) or DIFFERENCE(*) is skipped.
        if (!TSqlDifferenceFunctionProof.HasDirectAsciiName(node) ||
            node.ArgumentList.Arguments.Count != 2 ||
            node.ArgumentList.Arguments.Any(argument => !IsOrdinaryScalarArgument(argument)))
            return;

        TSqlDecorations.RegisterDifferenceFunctionSource(node, ctx.ItemInstance, ctx.CurrentFileLocator);
    }

    /// <summary>
    /// A named argument (one with a colon) or an asterisk expression does not count as ordinary.
    /// </summary>
    private static bool IsOrdinaryScalarArgument(SqlArgumentBase argument)
        => argument is SqlArgument { Colon.HasValue: false } scalar &&
           scalar.Expr is not ISqlSelectAllColumns { HasAsterisk: true };
}
