/*
 * Rewrites a nested compound statement into a SnowScript block with a DECLARE section and an END
 * keyword, but only when migrating to SnowScript. Procedure bodies and blocks with exception
 * handlers are skipped. BeforeChildren opens a prepare-pattern block and a declaration scope on
 * the tracker. NewNode builds the declare statement and then removes that scope. AfterChildren
 * leaves the prepare-pattern block.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSCompoundReplacer : TdSingleReplaceAstDelegate<SqlCompoundStat, SqlStat, T12ToSnowReplacerContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.Second;

	private readonly ITdDeclareStatementEmitter TdDeclareStatementEmitter;

	[ImportingConstructor]
	public TdToSSCompoundReplacer([Import(AllowDefault = true)] ITdDeclareStatementEmitter tdDeclareStatementEmitter) =>
		TdDeclareStatementEmitter = tdDeclareStatementEmitter;

	protected override bool IsApplicable(SqlCompoundStat node, T12ToSnowReplacerContext context) =>
		context.ShouldMigrateToSnowScript &&
		!Decorations.GetDecorationIsParentProcedureBody(node, context.ItemInstance) &&
		!Decorations.IsCompoundStatWithExceptionHandler(node, context.ItemInstance);

	protected override void AfterChildren(SqlCompoundStat node, T12ToSnowReplacerContext ctx)
	{
		ctx.LeavePreparePatternAnonymousBlock();
		base.AfterChildren(node, ctx);
	}

	protected override void BeforeChildren(SqlCompoundStat node, T12ToSnowReplacerContext ctx)
	{
		ctx.EnterPreparePatternAnonymousBlock();
		ctx.ProcedureDeclarationItemTracker.CreateScope();
	}

	protected override SqlStat NewNode(SqlCompoundStat node, T12ToSnowReplacerContext ctx)
	{
		// The declare statement is built while this block's tracker scope still exists; the scope
		// is removed right after.
		var declareStatement = TdDeclareStatementEmitter.GetSnowScriptDeclareStatement(ctx);
		ctx.ProcedureDeclarationItemTracker.RemoveScope();

		Sequence<ISqlStatement> body = Sequence.Create<ISqlStatement>(EmptyBranchGuard.EnsureNonEmpty(node.Statements, ctx.ItemInstance));

		// Snowflake SQL requires a statement between BEGIN and END within SnowScript anonymous blocks.
		// Treat the block as empty when no statements or only SfEmptyQuery; if we just condition
		// with Any() here without also emitting the NULL statement, SF compilation fails with
		// "Unexpected 'END'".
		bool isEffectivelyEmpty = node.Statements.Count == 0 ||
			node.Statements.All(statement => statement is SfEmptyQuery);
		// For example, a block holding only two SfEmptyQuery statements gets a body of one NULL
		// statement, which replaces whatever the guard produced.
		if (isEffectivelyEmpty)
			body = Sequence.Create<ISqlStatement>(Sf.Stat(Sql.NullStatement(), true));

		// Comments attached to the source END are carried onto the new END keyword.
		SqlKeyword end = Sql.Keyword(Miberia.AnsiSql.AST.Keyword.End_).AddOriginalComments(CommentUtils.ExtractAtomComments(node.End_), ctx);
		return Sf.CompoundStatWithEnd(declareStatement, body, end);
	}
}
