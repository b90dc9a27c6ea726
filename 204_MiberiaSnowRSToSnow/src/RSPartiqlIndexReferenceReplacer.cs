/*
 * Replaces a single name that RSDecorations maps to a PartiQL index reference with
 * correlation.INDEX. The correlation name comes from the decoration, not from the node's own text,
 * so a name decorated with x becomes x.INDEX.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSPartiqlIndexReferenceReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override bool IsApplicable(SqlSingleNameExpr node, RSToSnowContext context)
	{
		// A null or empty decoration means the name is not an index reference, so the node is left
		// unchanged.
		return !string.IsNullOrEmpty(RSDecorations.GetPartiqlIndexReference(node, context.ItemInstance));
	}

	protected override SqlExpr NewNode(SqlSingleNameExpr node, RSToSnowContext ctx)
	{
		// IsApplicable has already rejected null, which is why the null-forgiving operator is
		// used. The lookup is repeated because NewNode receives only the node and the context.
		string correlationName = RSDecorations.GetPartiqlIndexReference(node, ctx.ItemInstance)!;
		return Sql.QualifiedNameExpr(Sql.SingleNameExpr(correlationName), Sql.SingleNameExpr("INDEX"));
	}
}
