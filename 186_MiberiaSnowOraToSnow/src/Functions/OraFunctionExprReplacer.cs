/*
 * Exported through MEF as an "Ora->Snow" AST delegate, this class rewrites function calls by
 * dispatching each one to a per-function replacer. GetSelectionKeys supplies the function names
 * used as selection keys. IsApplicable first rejects functions that come from built-in packages.
 * It then tries the IsApplicables predicates in order and records the index of the first match in
 * the local context. NewNode runs the TransformationRules entry at that same index. So the two
 * lists are tied together purely by position, and the local context carries the chosen index from
 * the check to the rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraFunctionExprReplacer : OraSingleReplaceAstDelegate<
    SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext, OraFunctionExprReplacerLocalContext>
{
    /// <summary>
    /// Imported with AllowDefault = true, so composition assigns null when no
    /// IOraBuiltInPackageUtils export is available.
    /// </summary>
    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

    [ImportingConstructor]
    public OraFunctionExprReplacer(
        [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils
    ) : base()
    {
        OraBuiltInPackageUtils = oraBuiltInPackageUtils;
    }

    /// <summary>
    /// These names are returned as selection keys. They are not consulted in IsApplicable, where
    /// the predicates alone decide which replacer runs.
    /// </summary>
    private static readonly object[] SupportedFunctions =
    [
        "TO_CHAR", "CONCAT", "MONTHS_BETWEEN", "EMPTY_CLOB", "EMPTY_BLOB", "FROM_TZ",
        // interchanging the name of functions
        "INSTR", "INSTRB", "INSTRC", "INSTR2", "INSTR4", "REGEXP_REPLACE", "REGEXP_SUBSTR",
        "STANDARD_HASH", "SUBSTRB", "SUBSTRC", "SUBSTR2", "SUBSTR4", "TO_CHAR", "TO_CLOB",
        "UNISTR", "TO_NCHAR",
        // condition
        "REGEXP_LIKE",
        // treat interior set_quantifier call in function as SqlArgumentBase result so we need to update
        "ANY_VALUE", "BIT_AND_AGG", "BIT_OR_AGG", "BIT_XOR_AGG", "VARIANCE"
    ];

    /// <summary>
    /// Order matters: IsApplicable stops at the first predicate that returns true, so when two
    /// predicates accept the same node, the earlier one wins. Entry i must correspond to
    /// TransformationRules entry i.
    /// </summary>
    private static readonly List<Func<SqlFunctionExpr, OraToSnowContext, bool>> IsApplicables =
    [
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraConcatFunctionReplacer.IsApplicable(node, ctx), // CONCAT
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRenameFunctionReplacer.IsApplicable(node, ctx), // To_CHAR,
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraFromTZFunctionReplacer.IsApplicable(node, ctx), // FROM_TZ
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraInstrFunctionReplacer.IsApplicable(node, ctx), // INSTR
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRegexpReplaceFunctionReplacer.IsApplicable(node, ctx),
        // REGEXP_REPLACE
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRegexpSubstrFunctionReplacer.IsApplicable(node, ctx),
        // REGEXP_SUBSTR
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraSubstrFunctionReplacer.IsApplicable(node, ctx), // SUBSTR1
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraToCharFunctionReplacer.IsApplicable(node, ctx), //TO_CHAR
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraToClobFunctionReplacer.IsApplicable(node, ctx), // TO_CLOB
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraUnistrFunctionReplacer.IsApplicable(node, ctx), // UNISTR
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraToNcharFunctionReplacer.IsApplicable(node, ctx),// TO_NCHAR
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRegexpLikeConditionReplacer.IsApplicable(node, ctx), // REGEXP_LIKE
        // treat interior set_quantifier call in function as SqlArgumentBase result so we need to update
        (SqlFunctionExpr node, OraToSnowContext ctx) =>
            OraSetQuantifierFunctionReplacer.IsApplicable(node, ctx), //ANY_VALUE BIT_AND_AGG BIT_OR_AGG BIT_XOR_AGG VARIANCE
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraStandardHashFunctionReplacer.IsApplicable(node, ctx)
        ];

    /// <summary>
    /// Indexed by the Position stored in IsApplicable. Adding, removing or reordering an entry here
    /// without the same change in IsApplicables sends nodes to the wrong replacer, or past the end
    /// of the list.
    /// </summary>
    private static readonly List<Func<SqlFunctionExpr, OraToSnowContext, SqlFunctionExpr>> TransformationRules =
    [
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraConcatFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRenameFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraFromTZFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraInstrFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRegexpReplaceFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRegexpSubstrFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraSubstrFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraToCharFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraToClobFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraUnistrFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraToNcharFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraRegexpLikeConditionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraSetQuantifierFunctionReplacer.Replace(node, ctx),
        (SqlFunctionExpr node, OraToSnowContext ctx) => OraStandardHashFunctionReplacer.Replace(node, ctx)
        ];

    protected override object[] GetSelectionKeys()
    {
        return SupportedFunctions;
    }

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context,
        out OraFunctionExprReplacerLocalContext localCtx)
    {
        // The local context is created even when the method returns false, because the out
        // parameter must be assigned on every path.
        localCtx = new OraFunctionExprReplacerLocalContext();
        // Calls resolved to a built-in package are left alone, even when their name matches a
        // supported function.
        if (OraBuiltInPackageUtils.IsFunctionFromBuiltInPkg(node, context))
        {
            return false;
        }

        var index = 0;
        foreach (var isApplicable in IsApplicables)
        {
            if (isApplicable(node, context))
            {
                // Stores the zero-based predicate index. For example, FROM_TZ fails the CONCAT
                // predicate (0) and the rename predicate (1) and matches at 2, so Position becomes
                // 2.
                localCtx.Position = index;
                return true;
            }
            index++;
        }
        // If no predicate matches, the node is not rewritten, and Position keeps its default
        // value.
        return false;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx, ref OraFunctionExprReplacerLocalContext localCtx)
    {
        // Continuing the FROM_TZ example, Position 2 selects OraFromTZFunctionReplacer.Replace.
        return TransformationRules[localCtx.Position].Invoke(node, ctx);
    }
}
