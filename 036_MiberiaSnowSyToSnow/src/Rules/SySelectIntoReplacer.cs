/*
 * Extends the TSql select-into rule so that a Sy INTO clause marks the table being created as
 * temporal before the base logic runs.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.SyToSnow;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Snow.TSqlToSnow.Tables;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SySelectIntoReplacer : TSqlSelectIntoReplacer
    {
        protected override void BeforeChildren(SqlSelect node, TSqlToSnowContext ctx, ref CreateTableContextStruct localCtx)
        {
            // The OR-assignment keeps a true value that is already set and can only add the flag.
            localCtx.IsTemporal |= node.SelectBody.IntoClause is SyInto;

            base.BeforeChildren(node, ctx, ref localCtx);
        }

    }
}
