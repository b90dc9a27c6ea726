/*
 * Rewrites a bare name into a SqlHostParameterName wrapping that same name. This happens only when
 * PgBindingManager's shared instance reports the name as a binding for the context's current
 * ItemInstance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgSingleNameExprReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlHostParameterName, PgToSnowContext>
{
   protected override bool IsApplicable(SqlSingleNameExpr node, PgToSnowContext context)
   {
      return PgBindingManager.Instance.IsBinding(node, context.ItemInstance);
   }

   protected override SqlHostParameterName NewNode(SqlSingleNameExpr node, PgToSnowContext ctx)
   {
      return Sql.HostParameterName(node);
   }
}
