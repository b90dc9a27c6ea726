/*
 * Checks each error-free SELECT's INTO target twice: an unresolved package-state target gets its
 * own decoration, and a target that cannot be bound as a plain assignment name marks every
 * enclosing PL body.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Marks SELECT INTO statements whose target expression cannot be represented as a regular
    /// SnowScript assignment name.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraSelectIntoNonBindableTargetPreProcess : BaseSearchAstDelegate<SqlSelect, OraPreprocessContext>
    {
        protected override void Visit(SqlSelect node, OraPreprocessContext ctx)
        {
            if (node.IsError)
            {
                return;
            }

            // This check is independent of the one below, so a statement can be decorated by both.
            if (node.SelectBody?.IntoClause is { } intoClause &&
                OraSelectIntoTarget.TryGetUnresolvedPackageStateTarget(
                    intoClause,
                    ctx,
                    out SqlExpr packageTarget))
            {
                OraDecorations.SetUnresolvedPackageStateSelectIntoTarget(packageTarget, ctx.ItemInstance);
            }

            if (!OraSelectIntoTarget.TryGetNonBindable(
                    node,
                    ctx.SymbolResolver,
                    ctx.ItemInstance,
                    out SqlExpr targetExpr,
                    out OraSelectIntoTargetKind _))
            {
                return;
            }

            // Every enclosing OraPlBody is marked, not just the nearest, so outer blocks also know
            // a nested block contains such a target.
            foreach (OraPlBody containingBlock in ctx.GetParents().OfType<OraPlBody>())
            {
                OraDecorations.SetHasNonBindableSelectIntoTarget(containingBlock, ctx.ItemInstance);
            }
        }
    }
}
