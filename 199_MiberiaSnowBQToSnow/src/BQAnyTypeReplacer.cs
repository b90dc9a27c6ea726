/*
 * Rewrites a BQAnyType node into a SQL variant type, but only while the code unit being converted
 * is a function.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using System.ComponentModel.Composition;
using static Miberia.BQ.Sql.Ast.BQEmit;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQAnyTypeReplacer : SingleReplaceAstDelegate<BQAnyType, SqlVariantType, BQToSnowContext>
{
    protected override bool IsApplicable(
        BQAnyType node,
        BQToSnowContext context)
    {
        var currentCodeUnit = context.CodeUnitInformationHierarchy.GetCurrentCodeUnit();
        // A null current code unit makes this comparison false, so the node is not replaced.
        return currentCodeUnit?.Type == "FUNCTION";
    }

    protected override SqlVariantType NewNode(
        BQAnyType node,
        BQToSnowContext ctx)
    {
        return Sql.VariantType();
    }
}
