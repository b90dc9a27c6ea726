/*
 * Rewrites calls selected under the SPLIT_TO_ARRAY key into SPLIT calls, and is exported for the
 * Nz, RS, GP and Pg to Snow conversions. A one-argument call gets the comma delimiter appended as
 * a second argument; any other call is passed to Copy with the SPLIT name.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using ExtensionalDelegates = Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Nz->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(ExtensionalDelegates.IExtensibleAstDelegate))]
public class PgSplitToArrayReplacer
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
{
    /// <summary>
    /// The delimiter added when the call supplies only the string to split.
    /// </summary>
    private const string CommaDelimiter = ",";

    protected override object SelectionKey => "SPLIT_TO_ARRAY";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        var splitToArrayFunction = Sql.SingleNameExpr((SqlIdent)"SPLIT");

        var additionalArgument = Sql.Argument(Sql.SignedNumericLiteral((SqlLiteral)CommaDelimiter, null));
        var splitToArrayArguments = new List<SqlArgumentBase> { arguments[0], additionalArgument };

        // For example, SPLIT_TO_ARRAY(col) becomes SPLIT(col, ','), while a call that already
        // names its delimiter keeps its own arguments.
        if (node.ArgumentList.Arguments.Count == 1)
        {
            return Sql.FunctionExpr(
                splitToArrayFunction,
                Sql.ArgumentList(splitToArrayArguments));
        }
        else
        {
            return node.Copy(splitToArrayFunction, null, ctx);
        }
    }
}
