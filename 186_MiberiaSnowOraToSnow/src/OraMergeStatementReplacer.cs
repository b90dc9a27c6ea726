using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
	/// <summary>
	/// Oracle MERGE JOIN SQL to Snowflake equivalent statement function
	/// </summary>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraMergeStatementReplacer : OraTopLevelQueryReplaceAstDelegate<OraMergeStatement, SqlMergeStatement>
	{
		private readonly OraConversionService conversionService;
		private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

		[ImportingConstructor]
		public OraMergeStatementReplacer(OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
		{
			this.conversionService = conversionService;
			this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
		}

        /// <summary>
        /// MERGE INTO (  table name | view name | subquery  ) [ t_alias ]
		/// USING \{ table name | view name | subquery | join } [ t_alias ]
		/// ON ( condition_sql)
		/// 
		/// [ merge update clause}
		/// [ merge insert clause }
		/// 
		/// [ merge delete clause } -- Snowflake do not have the merge delete clause
		/// [ error logging clause }
		/// 
		/// t_alias -- Snowflake <Merge target table alias allows multiple assignment forms.
		///
		/// Often, the target and source tables reference a common identifier, as illustrated by the following examples.
		///
        /// -- Correlated on source values
		/// MERGE INTO my_data dest
		/// 	USING new_data src
		/// 	ON dest.id = src.id
		/// 	WHEN MATCHED THEN UPDATE SET dest.value = src.value
		/// 	WHEN NOT MATCHED THEN INSERT (id, value) VALUES (src.id, src.value);
		///
		/// MERGE INTO my_data AS dest
		/// 	USING new_data AS src
		/// 	ON dest.id = src.id
		/// WHEN MATCHED THEN
		/// 	UPDATE SET dest.deleted = true
		/// 	DELETE WHERE src.deleted = true
		/// WHEN NOT MATCHED THEN
		/// 	INSERT (id, name, value)
		/// 	values (src.id, src.name, src.value);
		///
        /// -- Does not reference the target table directly
		/// MERGE INTO target
		/// 	USING tmp ON TRUE
		/// 	WHEN NOT MATCHED THEN INSERT (id, name) VALUES (tmp.id, tmp.name);
		///
		/// </summary>
		/// <param name="node"></param>
		/// <param name="ctx"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		protected override bool ReplaceTopLevel(OraMergeStatement node, OraToSnowContext ctx, out SqlMergeStatement result)
		{
			bool needWarning = false;

			bool hasFold = TryFoldInlineViewTarget(node, ctx, out SqlMergeTarget newTarget, out SqlExpr newSearchCondition);

			var targetForRebuild = hasFold ? newTarget : node.Target;

			IReadOnlyList<string> targetColumnsForRowUid = Array.Empty<string>();

			// Declared user columns are gathered only for a bare-name target that needs the
			// row-uid conversion. For a folded subquery target, the check runs on the base table
			// name.
			if (conversionService.EnableRowIdConversion
				&& targetForRebuild is SqlMergeTargetName targetName
				&& OraRowIdConversionUtils.RequiresScRowUid(targetName.Name, ctx, rowIdLocatorTablesRegistry))
			{
				targetColumnsForRowUid = OraRowIdConversionUtils.GetDeclaredUserColumns(targetName.Name, ctx);
			}

			var mergeOperation = GetMergeOperation(node.MergeOperation, targetColumnsForRowUid, ref needWarning);

			// When a fold happened, both the target and the ON condition are replaced. Otherwise
			// only the merge operations change.
			result = hasFold
				? node.Copy(
					true,
					newTarget,
					searchCondition: newSearchCondition,
					mergeOperation: mergeOperation,
					trackerTokenSource: ctx)
				: node.Copy(
					true,
					mergeOperation: mergeOperation,
					trackerTokenSource: ctx);

			if (needWarning)
			{
				// One warning is added per statement, however many branches set needWarning.
				EwiProcessor.AddEwiDecoration(result, ctx, IssueName.MergeStatamentMayDoNotWorkAsExpected, default, $"{node.MergeOperation}");
			}

			return true; // Replacement done.
		}


		/// <summary>
		/// Snowflake's MERGE does not accept a table expression on the target side
		/// (`MERGE INTO (subquery)` is a parse error). When the target is an inline
		/// view/parenthesized subquery, try to collapse it into its bare base table
		/// and fold the inner WHERE into the outer ON search condition. Returns false
		/// when the shape doesn't qualify, leaving the caller to ship as-is.
		/// </summary>
		private bool TryFoldInlineViewTarget(
			OraMergeStatement node,
			OraToSnowContext ctx,
			out SqlMergeTarget newTarget,
			out SqlExpr newSearchCondition)
		{
			newTarget = null;
			newSearchCondition = null;

			if (!(node.Target is SqlMergeTargetQuery targetQuery))
			{
				return false;
			}

			var rawSelect = UnwrapSelect(targetQuery.TargetQuery.QueryExpression);
			if (rawSelect is null)
			{
				return false;
			}

			var selectBody = rawSelect.SelectBody;

			// Bail on shapes that change row count or row visibility: any row that
			// differs under those transformations wouldn't be reachable by address
			// after the fold, so the MERGE result would diverge from source.
			if (selectBody.GroupByClause is not null
				|| selectBody.HavingClause is not null
				|| rawSelect.OrderBy.HasValue
				|| rawSelect.ResultOffset.HasValue
				|| rawSelect.FetchFirstClause.HasValue
				|| HasDistinct(selectBody.StartOptions)
				|| !IsPlainColumnProjection(selectBody.Columns))
			{
				return false;
			}

			var fromClause = selectBody.FromClause;
			// Only a single FROM element qualifies. Joins or comma lists keep the subquery target.
			if (fromClause is null || fromClause.Tables.Count != 1)
			{
				return false;
			}

			if (!TryGetSingleTable(fromClause.Tables.First, out var baseName, out var innerAlias))
			{
				return false;
			}

			var targetAlias = GetTargetAlias(node, baseName);

			// Inner-side qualifiers — these become redundant once we fold and need rewriting.
			var innerQualifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{
				baseName.GetName(NameFormat.Original),
			};
			if (innerAlias is not null)
			{
				innerQualifiers.Add(innerAlias.GetName(NameFormat.Original));
			}

			var innerWhere = selectBody.WhereClause;
			if (innerWhere is null)
			{
				// With no inner WHERE, the outer ON is kept as it is.
				newSearchCondition = node.SearchCondition;
			}
			else
			{
				// A null result means some node in the WHERE could not be requalified. In that
				// case no fold happens and the out values stay null.
				var requalified = RequalifyPredicate(innerWhere.Condition, targetAlias, innerQualifiers, ctx);
				if (requalified is null)
				{
					return false;
				}

				newSearchCondition = CombineSearchCondition(node.SearchCondition, requalified);
			}

			newTarget = Sql.MergeTargetName(baseName);
			return true;
		}


		private SqlSelect UnwrapSelect(ISqlQuery query)
		{
			// Peels nested query wrappers until a plain SELECT is reached. Set operations and
			// other shapes return null.
			while (true)
			{
				switch (query)
				{
					case SqlSelect select:
						return select;
					case ISqlNestedQuery nested:
						query = nested.GetInnerQuery();
						continue;
					default:
						return null;
				}
			}
		}


		private bool TryGetSingleTable(SqlFromElement table, out SqlName baseName, out ISqlName innerAlias)
		{
			// Needs a single-table reference that resolves to a base table name. The alias may be
			// null.
			if (table is ISqlSingleTableReference single
				&& single.GetBaseTableName() is { } name)
			{
				baseName = name;
				innerAlias = single.GetTableAlias();
				return true;
			}

			baseName = null;
			innerAlias = null;
			return false;
		}


		private bool HasDistinct(Sequence<ISqlSelectBodyStartOption> startOptions)
		{
			return startOptions.Any(startOption => startOption is SqlSetQuantifierDistinct);
		}


		/// <summary>
		/// Column projection that's safe to drop the outer wrap for — every selected
		/// expression must be a plausible single-row source column reference. Bail on
		/// arithmetic, constants, function calls, etc., even if they don't filter rows:
		/// the contract for folding is "the rowset is the same set of columns by name",
		/// and tightening the rule keeps the rewrite defensible.
		/// </summary>
		private bool IsPlainColumnProjection(Sequence<SqlExpr, SqlComma> columns)
		{
			// An element is accepted only if it implements ISqlSelectAllColumns. That element must
			// also be a star or a single name.
			return columns.All(column => column is ISqlSelectAllColumns star
				&& (star.HasAsterisk || column is SqlSingleNameExpr));
		}


		/// <summary>
		/// Preserve the outer alias if Oracle wrote one (`MERGE INTO (subq) AS alias`),
		/// otherwise fall back to the unqualified table name.
		/// </summary>
		private string GetTargetAlias(OraMergeStatement node, SqlName baseName)
		{
			// Both the optional clause and its name must be present. An AS with no name falls back
			// to the table name.
			if (node.AsCorrelationName.HasValue
				&& node.AsCorrelationName.Value.CorrelationName.HasValue)
			{
				return node.AsCorrelationName.Value.CorrelationName.Value.GetName(NameFormat.Original);
			}

			return baseName.GetName(NameFormat.Original);
		}


		/// <summary>
		/// Splice the inner WHERE onto the existing outer ON. Parenthesize the existing
		/// condition only when it isn't already a paren expr — Oracle's grammar typically
		/// wraps the ON, but a hand-written MERGE could omit it and we don't want to
		/// invent a paren that wasn't there to begin with.
		/// </summary>
		private SqlExpr CombineSearchCondition(SqlExpr existingCondition, SqlExpr foldedPredicate)
		{
			var left = existingCondition is SqlParenthesizedExpr
				? existingCondition
				: Parenthesize(existingCondition);

			// Example: ON a = b with WHERE x > 1 becomes ((a = b) AND (x > 1)).
			return Parenthesize(Sql.And(left, Parenthesize(foldedPredicate)));
		}


		private SqlExpr Parenthesize(SqlExpr expr)
		{
			return Sql.ParenthesizedExpr(new List<SqlExpr> { expr });
		}


		/// <summary>
		/// Re-qualify column references inside an inner WHERE against the outer merge alias.
		/// Mirrors Ora's serializer shape (Left/Right + operator) so additional binary
		/// operators flow through the same path. Returns null on unhandled node types; the
		/// caller bails the whole rewrite when that happens.
		/// </summary>
		private SqlExpr RequalifyPredicate(SqlExpr expr, string targetAlias, ISet<string> innerQualifiers, OraToSnowContext ctx)
		{
			switch (expr)
			{
				case SqlParenthesizedExpr paren:
				{
					var inner = new List<SqlExpr>();
					foreach (var item in paren.Expr)
					{
						var requalified = RequalifyPredicate(item, targetAlias, innerQualifiers, ctx);
						if (requalified is null)
						{
							return null;
						}
						inner.Add(requalified);
					}
					return Sql.ParenthesizedExpr(inner);
				}

				case SqlBinaryOperation binaryOperation:
				{
					var left = RequalifyPredicate(binaryOperation.Left, targetAlias, innerQualifiers, ctx);
					var right = RequalifyPredicate(binaryOperation.Right, targetAlias, innerQualifiers, ctx);
					if (left is null || right is null)
					{
						return null;
					}
					return binaryOperation.Copy(left, right, ctx);
				}

				// Any bare name is treated as a column and qualified, including names that may not
				// belong to the inner table.
				case SqlSingleNameExpr singleName:
					// `COL` -> `target.COL`. Bare identifiers were originally resolved
					// against the inner FROM, so after the fold they need explicit
					// qualification against the outer alias.
					return QualifyColumn(targetAlias, singleName.GetName(NameFormat.Original));

				case SqlMemberAccessExpr memberAccess:
					if (memberAccess.Owner is not ISqlName owner)
					{
						// Out of spec for Oracle, but a subquery walk could land here.
						return null;
					}

					// An owner outside the inner table name and alias refers to something else,
					// such as the source. It is returned unchanged.
					if (!innerQualifiers.Contains(owner.GetName(NameFormat.Original)))
					{
						return memberAccess;
					}

					return QualifyColumn(targetAlias, memberAccess.Member.GetName(NameFormat.Original));

				case SqlQualifiedNameExpr qualified:
					if (!innerQualifiers.Contains(qualified.Left.GetName(NameFormat.Original)))
					{
						return qualified;
					}

					return QualifyColumn(targetAlias, qualified.Right.GetName(NameFormat.Original));

				// Only literals pass through. Function calls, IN lists, subqueries and similar
				// nodes return null, which cancels the fold.
				default:
					// Constant / literal nodes pass through unchanged.
					if (expr is ISqlLiteral)
					{
						return expr;
					}

					return null;
			}
		}


		private SqlExpr QualifyColumn(string targetAlias, string columnName)
		{
			return Sql.QualifiedNameExpr(
				Sql.SingleNameExpr(Sql.Ident(targetAlias)),
				Sql.SingleNameExpr(Sql.Ident(columnName)));
		}


		private Sequence<ISqlMergeMatchOperation> GetMergeOperation(Sequence<ISqlMergeMatchOperation> operations, IReadOnlyList<string> targetColumns, ref bool needWarning)
		{
			var newMergeOperation = new List<ISqlMergeMatchOperation>();

			// Every operation is cast to SqlMergeWhenMatchedClause, so any other element type
			// throws here. A clause whose spec is neither update nor insert is dropped from the
			// output.
			foreach (SqlMergeWhenMatchedClause whenMatchedClause in operations)
			{
				if (whenMatchedClause.MergeQuerySpecification is OraMergeUpdateSpecification updateSpec)
				{
					BuildWhenMatchedClauseWithUpdateSpec(updateSpec, ref newMergeOperation, ref needWarning);
				}
				else if (whenMatchedClause.MergeQuerySpecification is SqlMergeInsertSpecification insertSpec)
				{
					BuildWhenMatchedClauseWithInsertSpec(insertSpec, targetColumns, ref newMergeOperation, ref needWarning);
				}
			}

			return newMergeOperation.ToArray();
		}


		/// <summary>
		///  When MATCHED THEN UPDATE — Also can specify DELETE clause #210
		/// </summary>
		/// <param name="updateSpecification"></param>
		/// <param name="newMergeOperation"></param>
		/// <param name="needWarning"></param>
		private void BuildWhenMatchedClauseWithUpdateSpec(OraMergeUpdateSpecification updateSpecification, ref List<ISqlMergeMatchOperation> newMergeOperation, ref bool needWarning)
		{
			SqlMergeWhenMatchedClause whenMatchedClause = Sql.MergeWhenMatchedClause(updateSpecification, null);
			SqlMergeUpdateSpecification updateSpec = Sql.MergeUpdateSpecification(updateSpecification.SetClauseList);

			// The DELETE branch goes into the list ahead of the UPDATE branch, so it is evaluated
			// first. The Oracle DELETE WHERE condition becomes that branch's AND condition. Both
			// branches test only the original condition, not the row after the update.
			if (updateSpecification.DeleteWhereClause.HasValue)
			{
				needWarning = true;
				SqlMergeDeleteSpecification deleteSpec = Sql.MergeDeleteSpecification();
				var deleteMergeWhenMatchedClause = Sql.MergeWhenMatchedClause(deleteSpec, null, null, true, updateSpecification.DeleteWhereClause.Value.Condition);
				// The merge clause is rebuilt from the plain update spec built above. That spec
				// holds only the SET list, so the Oracle WHERE and DELETE parts are left out of
				// it.
				whenMatchedClause = Sql.MergeWhenMatchedClause(updateSpec, null);
				newMergeOperation.Add(deleteMergeWhenMatchedClause);
			}

			// An Oracle UPDATE ... WHERE becomes the AND condition of the WHEN MATCHED clause.
			// Setting needWarning here adds a decoration to the statement.
			if (updateSpecification.WhereClause.HasValue)
			{
				needWarning = true;
				whenMatchedClause = Sql.MergeWhenMatchedClause(updateSpec, null, null, true, updateSpecification.WhereClause.Value.Condition);
			}

			newMergeOperation.Add(whenMatchedClause);
		}


		/// <summary>
		/// When NOT MATCHED THEN INSERT - a WHERE condition becomes the clause's AND condition
		/// </summary>
		/// <param name="insertSpecification"></param>
		/// <param name="targetColumns"></param>
		/// <param name="newMergeOperation"></param>
		/// <param name="needWarning"></param>
		private void BuildWhenMatchedClauseWithInsertSpec(SqlMergeInsertSpecification insertSpecification, IReadOnlyList<string> targetColumns, ref List<ISqlMergeMatchOperation> newMergeOperation, ref bool needWarning)
		{
			var newInsertSpecification = insertSpecification;

			// Snowflake does not allow INSERT specifications without a column list.
			// If Oracle omits the column list, add one so it matches the table shape.
			if (!insertSpecification.Columns.HasValue && targetColumns.Any())
			{
				newInsertSpecification = Sql.MergeInsertSpecification(
					insertSpecification.Body,
					OraRowIdConversionUtils.CreateInsertColumnList(targetColumns),
					insertSpecification.OverrideClause.Value,
					(SqlWhereClause)insertSpecification.WhereClause);
			}

			SqlMergeWhenMatchedClause whenMatchedClause = Sql.MergeWhenMatchedClause(
				newInsertSpecification,
				not: Sql.NotKeyword());

			// The WHERE is moved out of the insert spec and becomes the clause's AND condition.
			// The condition is read from the original specification, which is the same WHERE that
			// gets copied when a column list is added.
			if (newInsertSpecification.WhereClause.HasValue)
			{
				needWarning = true;
				var noCond = Sql.MergeInsertSpecification(newInsertSpecification.Body, (SqlInsertColumnList)newInsertSpecification.Columns, null, null);
				whenMatchedClause = Sql.MergeWhenMatchedClause(noCond, Sql.NotKeyword(), null, true, insertSpecification.WhereClause.Value.Condition);
			}

			newMergeOperation.Add(whenMatchedClause);
		}
	}
}
