/*
 * Rewrites three-argument INSERTSTR calls into INSERT by reordering the arguments and adding a
 * zero length.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.SyToSnow.Rules;

/// <summary>
/// Implements translation rule for INSERTSTR function
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class SyInsertStrFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
{
    private const string Insert = "INSERT";

    /// <summary>
    /// Other argument counts are left unchanged, since the index-based reordering below assumes
    /// exactly three.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, SyToSnowContext context)
        => node.ArgumentList.Arguments.Count == 3;

    protected override object[] GetSelectionKeys() => ["INSERTSTR"];

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
    {
        /*
         * SySintax: INSERTSTR (position, string, newString)
         * SnowSintax: INSERT (string, position, 0, newString)
        */

        var argsBuilder = node.ArgumentList.Arguments.ToBuilder();

        // Copying the string to the front shifts the rest, giving (string, position, string,
        // newString).
        argsBuilder.Insert(0, argsBuilder[1]);

        // Overwriting the duplicate string at index 2 yields (string, position, 0, newString).
        argsBuilder[2] = Sql.Argument(Sql.LiteralExpr(0));

        return node.Copy(Sql.SingleNameExpr(Insert), Sql.ArgumentList(argsBuilder.Build()), ctx);
    }
}
