/*
 * Exported under the "T12->SqlSnow" contract as a delegate for ANSI comparison nodes
 * (SqlEvaluationOperation) met while converting T12 code. It mirrors the T12 comparison replacer
 * hook for hook and forwards to the same helper, so both node families get the same decorations,
 * filters and case-sensitivity handling.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Common;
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
	public class TdSqlEvaluationOperationReplacer: TdSingleReplaceAstDelegate<SqlEvaluationOperation, SqlExpr, T12ToSnowReplacerContext>
	{
		private readonly TdEvaluationOperationHelper evaluationOperationHelper;

		[ImportingConstructor]
		public TdSqlEvaluationOperationReplacer(
			[Import(AllowDefault = true)] TdEvaluationOperationHelper evaluationOperationHelper)
		{
			this.evaluationOperationHelper = evaluationOperationHelper;
		}

		protected override void BeforeChildren(SqlEvaluationOperation node, T12ToSnowReplacerContext ctx)
		{
			// Passes the node itself as the compound that the helper decorates, together with its
			// two operands.
			evaluationOperationHelper.BeforeChildren(node, node.Left, node.Right, ctx);
		}

		protected override bool IsApplicable(SqlEvaluationOperation node, T12ToSnowReplacerContext context)
		{
			return evaluationOperationHelper.IsApplicable(node.Left, context);
		}

		protected override SqlExpr NewNode(SqlEvaluationOperation node, T12ToSnowReplacerContext ctx)
		{
			// Resolves to the SqlEvaluationOperation overload, and kinds it does not map come back
			// as the same node.
			return evaluationOperationHelper.ReplaceEvaluationOperation(node, ctx);
		}
	}
}
