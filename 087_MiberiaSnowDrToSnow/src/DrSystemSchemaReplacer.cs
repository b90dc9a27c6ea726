/*
 * Flags table references whose schema part is sys. Matching nodes get an issue decoration naming
 * the object, placed on their left, and are otherwise returned unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
	[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
	public class DrSystemSchemaReplacer : SingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, DrToSnowContext>
	{
		private const string SystemSchema = "sys";
		/// <summary>
		/// The quoted form is matched case-sensitively, whereas bare sys matches in any case.
		/// </summary>
		private const string QuotedSystemSchema = "\"sys\"";

		protected override bool IsApplicable(SqlTableOrQueryFactor node, DrToSnowContext ctx)
		{
			// The schema is the second-to-last name part, so both sys.t and db.sys.t match, while
			// a one-part name never does.
			var parts = node.TableOrQuery.Names.ToList();
			return parts.Count >= 2 &&
			       (parts[parts.Count - 2].Equals(SystemSchema, StringComparison.OrdinalIgnoreCase) ||
				       parts[parts.Count - 2].Equals(QuotedSystemSchema, StringComparison.Ordinal));
		}

		protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, DrToSnowContext ctx)
		{
			var objectName = node.TableOrQuery.GetName(NameFormat.SimpleQualified);
			EwiProcessor.AddEwiDecoration(node, ctx, IssueName.DrUnsupportedSystemSchema, CommentPos.Left, objectName);
			return node;
		}

	}
}
