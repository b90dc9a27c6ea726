/*
 * Exported under the "T12->SqlSnow" contract as a delegate for T12 comparison nodes
 * (TdEvaluationOperation). Each hook of the base delegate forwards to the shared
 * TdEvaluationOperationHelper, passing the node's Left and Right where needed, so behaviour
 * matches the ANSI comparison replacer.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Delegate to transform MEF components.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdEvaluationOperationReplacer : TdSingleReplaceAstDelegate<TdEvaluationOperation, SqlExpr, T12ToSnowReplacerContext>
	{
		private readonly TdEvaluationOperationHelper evaluationOperationHelper;

		[ImportingConstructor]
		public TdEvaluationOperationReplacer(
			[Import(AllowDefault = true)] TdEvaluationOperationHelper evaluationOperationHelper)
		{
			this.evaluationOperationHelper = evaluationOperationHelper;
		}

		protected override void BeforeChildren(TdEvaluationOperation node, T12ToSnowReplacerContext ctx)
		{
			evaluationOperationHelper.BeforeChildren(node, node.Left, node.Right, ctx);
		}

		protected override bool IsApplicable(TdEvaluationOperation node, T12ToSnowReplacerContext context)
		{
			// Only the left operand is checked, and the right operand plays no part in
			// applicability.
			return evaluationOperationHelper.IsApplicable(node.Left, context);
		}

		protected override SqlExpr NewNode(TdEvaluationOperation node, T12ToSnowReplacerContext ctx)
		{
			// Resolves to the TdEvaluationOperation overload, which keeps the alias for equality
			// and inequality.
			return evaluationOperationHelper.ReplaceEvaluationOperation(node, ctx);
		}
	}
}
