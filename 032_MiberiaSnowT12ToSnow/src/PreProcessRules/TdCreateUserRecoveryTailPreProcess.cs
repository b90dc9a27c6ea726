using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcessRules;

/// <summary>
/// Marks the error-recovery statement that follows an unterminated CREATE USER
/// inside a dynamic SQL block and comments it out, so the recovery tail does not
/// reach the output as bare SQL.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCreateUserRecoveryTailPreProcess : BaseSearchAstDelegate<TdsStatementSColon, T12PreProcessContext>
{
	/// <summary>
	/// Commenting out can span several statements: while a tail statement has no terminator, the
	/// awaiting flag stays set, so the next error statement is also commented out.
	/// </summary>
	protected override void Visit(TdsStatementSColon node, T12PreProcessContext ctx)
	{
		if (!ctx.DynamicSqlBlock.IsInside)
			return;

		if (ctx.Parent is not TdsUnit parentUnit)
			return;

		// The flag is kept on the parent unit because the CREATE USER and its tail are siblings in
		// that unit.
		if (TdDecorations.IsAwaitingCreateUserRecoveryTail(parentUnit, ctx.ItemInstance))
		{
			if (node.Statement is TdsStatementSColon recoveryTail && recoveryTail.IsError)
			{
				TdDecorations.MarkAsCreateUserRecoveryTail(node, ctx.ItemInstance);
				// The recovery tail arrives as an error-recovery statement; emit it
				// as a SQL remark so the output still compiles.
				Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node, default);
				Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);
				TdDecorations.SetAwaitingCreateUserRecoveryTail(parentUnit, ctx.ItemInstance,
					!node.HasTerminationToken());
				return;
			}

			// A statement that is not an error ends the tail, and then it gets its own CREATE USER
			// check below.
			TdDecorations.SetAwaitingCreateUserRecoveryTail(parentUnit, ctx.ItemInstance, false);
		}

		// Only a CREATE USER without a terminating semicolon starts waiting for a recovery tail.
		TdDecorations.SetAwaitingCreateUserRecoveryTail(parentUnit, ctx.ItemInstance,
			node.Statement is TdCreateUser && !node.HasTerminationToken());
	}
}
