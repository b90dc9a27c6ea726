/*
 * Adds an issue comment naming the language to each SET LANGUAGE statement and skips every other
 * SET option.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetLanguagePreprocess : BaseSearchAstDelegate<TSqlSimpleSetStatement, TSqlPreProcessContext>
    {
		public const string LanguageOption = "LANGUAGE";

		protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
		{
			if (!node.IsOption(LanguageOption))
			{
				return;
			}

			// Comments are pruned before printing, so the issue shows only the argument's own
			// text, with surrounding whitespace trimmed.
			var name = CommentsManager.PruneComments(node.Argument)
			   .PrettyPrint()
			   .Trim();

			node.SetIssueCodeForComment(ctx.ItemInstance, IssueName.SetLanguageChanged, name);
		}
    }
}
