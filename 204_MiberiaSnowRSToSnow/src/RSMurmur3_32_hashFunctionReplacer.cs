/*
 * Replaces each MURMUR3_32_HASH call with an invocation of MURMUR3_32_HASH_UDF, which it obtains
 * from the context's UDF manager, and passes the original argument list along unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
	[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
	public class RSMurmur3_32_hashFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
	{
		/// <summary>
		/// nameof yields the constant's own name, so the selection key is the text MURMUR3_32_HASH.
		/// </summary>
		private const string MURMUR3_32_HASH = nameof(MURMUR3_32_HASH);

		protected override object SelectionKey
		{ get { return MURMUR3_32_HASH; } }

		protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
		{
			return ctx.UdfManager.GetUdfInvocation(
				"MURMUR3_32_HASH_UDF",
				node.ArgumentList,
				ctx
			);
		}
	}
}
