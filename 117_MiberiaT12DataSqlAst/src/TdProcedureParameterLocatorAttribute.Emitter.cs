/*
 * Rebuilds the node through TdEmit after ctx.Apply has run on LocatorIndication, so the replacer's
 * substitutions reach the new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdProcedureParameterLocatorAttribute
	{
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateProcedureParameterLocatorAttribute(ctx.Apply(LocatorIndication));
		}
	}
}
