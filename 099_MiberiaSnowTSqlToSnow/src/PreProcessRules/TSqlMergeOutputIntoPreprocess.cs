/*
 * For MERGE statements, decorates the OUTPUT clause with a lowering kind when the MERGE is inside
 * a procedure. For OUTPUT INTO a table variable, it also records which merge actions feed that
 * target. The actions of the WHEN clauses are gathered, an @-named target is exempted from
 * single-access binding, and the action set is stored in the context's map under the target's
 * T-SQL name.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlMergeOutputIntoPreprocess :
	   BaseSearchAstDelegate<TSqlMergeStatement, TSqlPreProcessContext>
	{
		public override PriorityLevel SCPriority =>
			(PriorityLevel)(-10);

		protected override void Visit(TSqlMergeStatement node, TSqlPreProcessContext ctx)
		{
			SaveOutputLoweringKind(node, ctx);

			if (node.OutputClause is not { HasValue: true, Value.TableVariable: { HasValue: true } })
			{
				return;
			}

			// The sorted set keeps each merge action once, so two WHEN clauses with the same
			// action store one entry.
			SortedSet<MergeAction> ActionType = [];
			foreach (var mergeMatch in node.MergeOperation)
			{
				var matchClause = (SqlMergeWhenMatchedClause)mergeMatch;
				ActionType.Add(matchClause.MergeQuerySpecification.Type);
			}

			if (node.OutputClause.Value.TableVariable.Value is TSqlAtNameExpr atName)
			{
				TSqlBindingManager.Instance.IgnoreSingleAccessBinding(atName, ctx.ItemInstance);
			}
			var outputTable = node.OutputClause.Value.TableVariable.Value;
			// A target parsed as a function call is reduced to its name expression, so the map key
			// is the bare name.
			outputTable = outputTable is SqlFunctionExpr resolvedOutput ? resolvedOutput.Name.GetExpr() : outputTable;
			// Nothing is recorded when the context has no table map; a repeated name replaces the
			// earlier action set.
			if (ctx.MergeOutputTables != null)
			{
				ctx.MergeOutputTables[((ISqlName)outputTable).GetName(NameFormat.Tsql)] = ActionType;
			}
		}

		private static void SaveOutputLoweringKind(TSqlMergeStatement node, TSqlPreProcessContext ctx)
		{
			// Lowering kinds are assigned only inside procedures and only for a MERGE that has an
			// OUTPUT clause.
			if (!ctx.IsInsideProcedure || node.OutputClause is not { HasValue: true })
			{
				return;
			}

			// Sole row source needs an INSERT ancestor that TSqlMergeOutputShape accepts; Classify
			// then uses that and whether the OUTPUT target is positional.
			var isSoleRowSource = AncestorSearchExtensions.FirstOfType<SqlInsertStatement>(ctx.GetParents(), ctx) is { }
				insert && TSqlMergeOutputShape.IsSoleRowSourceOf(insert, node);
			var isPositional = TSqlMergeOutputIntoTarget.IsPositional(node.OutputClause.Value, ctx);
			var kind = TSqlMergeOutputShape.Classify(node, isSoleRowSource, isPositional);
			if (kind != TSqlMergeOutputLoweringKind.None)
			{
				TSqlDecorations.SetMergeOutputLoweringKind(node.OutputClause.Value, kind, ctx.ItemInstance);
				return;
			}

			// When no kind applies, a non-positional OUTPUT INTO that the DML-factor utilities
			// accept is marked instead.
			if (!isPositional && TSqlInsertIntoWithDmlFactorUtilities.IsOutputIntoApplicable(node))
			{
				TSqlDecorations.SetNonPositionalMergeOutputInto(node.OutputClause.Value, ctx.ItemInstance);
			}
		}
	}
}
