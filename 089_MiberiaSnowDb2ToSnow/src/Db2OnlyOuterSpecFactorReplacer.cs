/*
 * Handles ONLY and OUTER table specifications: ONLY(t) is unwrapped to a plain table or query
 * factor that keeps the node's options, while any other keyword keeps the node and gets an
 * OuterOnlyClauseRemoved issue naming that keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2OnlyOuterSpecFactorReplacer : SingleReplaceAstDelegate<SqlOnlyOuterSpecFactor, SqlTableFactor, Db2ToSnowContext>
{
	protected override SqlTableFactor NewNode(SqlOnlyOuterSpecFactor node, Db2ToSnowContext ctx)
	{
		SqlTableFactor replacement = node;
		// The comparison ignores case, so only(t) is unwrapped as well.
		if (string.Equals(node.OnlySpec.Keyword.Text, "ONLY", StringComparison.OrdinalIgnoreCase))
		{
			replacement = Sql.TableOrQueryFactor(node.OnlySpec.TableOrQueryName, node.Options);
		}
		else
		{
			EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.OuterOnlyClauseRemoved, CommentPos.After, node.OnlySpec.Keyword.Text);
		}
		return replacement;
	}
}
