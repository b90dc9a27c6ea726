  /*
   * Selects function calls whose name matches OTRANSLATE in any letter case and rewrites each one
   * as a copy with the name changed to TRANSLATE. The other two Copy parameters are passed as
   * null.
   */
  using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Renames OTRANSLATE calls to TRANSLATE, keeping their arguments.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdOtranslateFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string OTranslate = "otranslate";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // The name comes from the shared utility, and the comparison ignores case, so "OTRANSLATE"
        // and "OTranslate" both match.
        return FunctionArgumentUtils.GetFunctionName(node).Equals(OTranslate, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        return node.Copy(SqlEmit.Instance.SingleNameExpr("TRANSLATE"), null, null);
    }
}
