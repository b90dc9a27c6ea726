/*
 * For each ENCRYPTBYKEY call matched by direct ASCII name, inspects the second argument. When that
 * argument is a plain name that the context says preserves encrypted plaintext width, the name is
 * marked as width-preserving plaintext. Every call, matched or not, still gets the base visit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlEncryptByKeyPlaintextWidthPreprocess
    : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    private const int PlaintextArgumentIndex = 1;

    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        if (TSqlFunctionIdentity.HasDirectAsciiName(node, "ENCRYPTBYKEY"))
        {
            var plaintextArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, PlaintextArgumentIndex);
            if (plaintextArgument is { Expr: ISqlName plaintextName }
                && ctx.PreservesEncryptedPlaintextWidth(plaintextName))
            {
                TSqlDecorations.MarkAsWidthPreservingEncryptionPlaintext(
                    plaintextName,
                    ctx.ItemInstance);
            }
        }

        base.Visit(node, ctx);
    }
}
