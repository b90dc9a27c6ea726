/*
 * Replaces global temporary scopes on SQL tables in the T12->SqlSnow export: a SqlTemporaryScope
 * that reports IsGlobalTemporary gets null as its new node. Any other scope is not matched.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdGlobalTableScopeReplacer : TdSingleReplaceAstDelegate<SqlTemporaryScope, SqlTemporaryScope, T12ToSnowReplacerContext>
	{
		protected override bool IsApplicable(SqlTemporaryScope node, T12ToSnowReplacerContext context)
		{
			return node.IsGlobalTemporary();
		}

		protected override SqlTemporaryScope NewNode(SqlTemporaryScope node, T12ToSnowReplacerContext ctx)
		{
            return null;
		}
	}
}
