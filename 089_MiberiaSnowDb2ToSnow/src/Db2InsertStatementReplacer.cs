/*
 * Flags INSERT statements whose target resolves to a view: the statement gets an
 * UpdatableViewModifiedToTable issue, is marked as an invalid top-level object, and has its
 * children skipped. Other inserts pass through unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2InsertStatementReplacer : Db2TopLevelQueryReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement>
{
	/// <summary>
	/// Always returns true with the original node as the result; only the decorations differ.
	/// </summary>
	protected override bool ReplaceTopLevel(SqlInsertStatement node, Db2ToSnowContext ctx, out SqlInsertStatement result)
	{
		result = node;

		if (IsReferencingView(node, ctx))
		{
			EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UpdatableViewModifiedToTable);
			Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
		}

		return true;
	}

	protected override void InitTopLevelDependencies(SqlInsertStatement node, Db2ToSnowContext ctx)
	{
		if (IsReferencingView(node, ctx))
		{
			ctx.Visitor.SkipChildren(false);
		}
	}

	private bool IsReferencingView(SqlInsertStatement node, Db2ToSnowContext ctx)
	{
		// Only INSERT INTO bodies with a named target are checked, and anything else counts as not
		// a view.
		if ((node.Body is not SqlInsertIntoBody insertIntoBody) || insertIntoBody.InsertionTarget is not SqlInsertionTargetName insertName)
		{
			return false;
		}

		// The target is looked up by its full name, including any qualifier as written.
		return ctx.SymbolResolver.IsView(insertName.InsertionTarget.GetName(NameFormat.FullName));
	}
}
