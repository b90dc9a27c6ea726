/*
 * Turns PL/SQL placeholder expressions into dynamic parameter specifications, running at high
 * priority among the Ora->Snow delegates.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraPlPlaceHolderExprReplacer : OraSingleReplaceAstDelegate<OraPlPlaceHolderExpr, SqlExpr, OraToSnowContext>
	{
      public override PriorityLevel SCPriority => PriorityLevel.High;

      protected override bool IsApplicable(OraPlPlaceHolderExpr node, OraToSnowContext context)
      {
         // Any one condition suffices: the node is a dynamic SQL bind parameter of the current
         // item, the context requests replacement of all placeholders, or the context was analyzed
         // for dynamic SQL.
         return node.IsDynamicSqlBindParameter(context.ItemInstance)
         || context.ReplaceOraPlPlaceHolderExpr
         || context.WasAnalyzedForDynamicSql();
      }

      protected override SqlExpr NewNode(OraPlPlaceHolderExpr node, OraToSnowContext ctx)
		{
         // Built with no arguments, so nothing from the placeholder's name is passed into it.
         var dynParam = Sql.DynamicParameterSpecification();
         // Copies decorations so issue markers and other metadata on the placeholder survive
         // on the new parameter.
         ctx.CurrentItem.SourceBuilder.CopyDecorations(dynParam, node);
         return dynParam;
		}
	}
}
