/*
 * Replaces unqualified ROWID name references. If row-id conversion is enabled, the name has a
 * known locator table, and the registry says that table needs SC_ROW_UID, ROWID becomes a bare
 * SC_ROW_UID identifier. Otherwise it is decorated as unsupported. Outside a select list it stays
 * in place; inside a select list it becomes an empty string literal aliased with the ROWID name.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowIdPseudocolumnReplacer : OraSingleReplaceAstDelegate<SqlExprName, SqlExpr, OraToSnowContext>
    {
        private const string RowId = "ROWID";

        /// <summary>
        /// Injected through the importing constructor. Its EnableRowIdConversion flag gates the
        /// SC_ROW_UID path.
        /// </summary>
        private readonly OraConversionService conversionService;
        /// <summary>
        /// Passed to RequiresScRowUid to decide whether the locator table carries SC_ROW_UID.
        /// </summary>
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraRowIdPseudocolumnReplacer(OraConversionService conversionService,
                                            RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        protected override bool IsApplicable(SqlExprName node, OraToSnowContext context)
        {
            // Matches any letter case, such as rowid or RowId. Names whose parent is a member
            // access are excluded.
            return node.GetName(NameFormat.Emit).Equals(RowId, StringComparison.OrdinalIgnoreCase)
                && context.Parent is not SqlMemberAccessExpr;
        }

        protected override SqlExpr NewNode(SqlExprName node, OraToSnowContext ctx)
        {
            var locatorTarget = OraDecorations.GetRowIdLocatorTargetTable(node, ctx.ItemInstance);
            if (conversionService.EnableRowIdConversion
                && locatorTarget is not null
                && OraRowIdConversionUtils.RequiresScRowUid(
                    CommonUtils.EmitSqlName(locatorTarget), ctx, rowIdLocatorTablesRegistry))
            {
                // ROWID resolves against a source that carries the SC_ROW_UID column,
                // so it is emitted as a bare SC_ROW_UID identifier expression.
                return Sql.SingleNameExpr(Sql.Ident("SC_ROW_UID"))
                          .Copy(null, ctx);
            }

            // Fallback: the source is unknown, the conversion is disabled, or the source does not
            // carry SC_ROW_UID. The original alias-augmented expression is emitted.
            if (ctx.Parent is not SqlSelectBody)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RowidPseudocolumnNotSupported);
                return node;
            }
            // For SELECT ROWID FROM t, this emits an empty string literal aliased as ROWID, so the
            // output column keeps its name.
            var exprAlias = Sql.ExprAlias(Sql.LiteralExpr(Sql.Literal(string.Empty)),
                Sql.AsClause(Sql.SimpleName(Sql.Ident(node.GetName(NameFormat.Emit))), true));
            EwiProcessor.AddEwiDecoration(exprAlias, ctx, IssueName.RowidPseudocolumnNotSupported);
            return exprAlias;
        }
    }
}
