/*
 * Rebuilds the CREATE TABLE statements of a converted unit so they can be emitted together with
 * extra statements placed before or after them. AddSequenceStatAndModifyCreateTable decides
 * whether any processing is needed. If it is, every reduced statement goes through
 * UnitTableProcessing. That method rebuilds a semicolon-terminated CREATE TABLE from its element
 * list with BuildFinalTable. AddProcessedStatements then chooses between the rebuilt table with
 * its surrounding statements and the original statement. Statements that are not tables pass
 * through unchanged, and the input order is kept.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Assessment.Decorations;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Constants;
using SnowFlake.Common.Script.Ast;
using System.Numerics;



namespace Miberia.Snow.T12ToSnow
{
	[Export]
	public class TdIdentityColumnConverter : BaseIdentityColumnConverter
	{
		static readonly SfEmit Sf = SfEmit.Instance;
		static readonly SqlEmit Sql = SqlEmit.Instance;
		static readonly TdsEmit Tds = TdsEmit.Instance;

		[ImportingConstructor]
		public TdIdentityColumnConverter()
		{
		}

		public Sequence<IScriptStat> AddSequenceStatAndModifyCreateTable(TdsUnit node, List<IScriptStat> reducedStatements, T12ToSnowReplacerContext ctx)
		{
			var finalStatements = new List<IScriptStat>();
			// Reads the alter-table constraints recorded for the original node from the item's
			// decoration. When no entry exists, alterTableConstraints stays null.
			ctx.ItemInstance.GetDecoration<Dictionary<SqlTableConstraintDefinition, string>>(637393831586627005L).TryGetValue((ICompound)ctx.OriginalNode, out var alterTableConstraints);

			// Processing runs when the base class asks for a sequence or alter table, or when
			// constraints were found. Otherwise the reduced statements are returned as they are.
			if (ShouldAddCreateSequenceOrAlterTable(node) || alterTableConstraints != null)
			{
				UnitStatementsProcessing(ctx, reducedStatements, finalStatements, alterTableConstraints);

				return Sequence.Create(finalStatements);
			}
			return reducedStatements;
		}

		protected void UnitStatementsProcessing(T12ToSnowReplacerContext ctx,
												IEnumerable<IScriptStat> reducedStats,
												List<IScriptStat> finalStatements,
												Dictionary<SqlTableConstraintDefinition,string> alterTableConstraints)
		{
			foreach (var stat in reducedStats)
			{
				UnitTableProcessing(stat, finalStatements, ctx, alterTableConstraints);
			}
		}

		/* Adds the passed statement, if there are statements inside of the lists, the method adds them correctly
		 */
		private void AddProcessedStatements(IScriptStat stat,
											List<IScriptStat> finalStatements,
											List<IScriptStat> beforeStatements,
											SqlCreateTable finalCreateTable,
											List<IScriptStat> afterStatements)
		{
			// The rebuilt table is emitted only when at least one surrounding list has entries, in
			// the order before statements, re-wrapped table, after statements. With both lists
			// empty, the original statement object is kept.
			if ((beforeStatements.Count > 0) || (afterStatements.Count > 0))
			{
				finalStatements.AddRange(beforeStatements);
				finalStatements.Add(CreateStatSColonFromTable(finalCreateTable));
				finalStatements.AddRange(afterStatements);
				return;
			}

			finalStatements.Add(stat);
		}

		private SqlCreateTable BuildFinalTable(
			SqlCreateTable.Builder createTableBuilder,
			List<ISqlTableElement> elementList,
			T12ToSnowReplacerContext ctx,
			int topologicalLevelDecoration)
		{
			SqlTableElementList newTableElementsContent = Sql.TableElementList(elementList.ToSeq<ISqlTableElement, SqlComma>());
			// When the builder already holds a contents source, that element list is copied with
			// the new elements instead of being built fresh. The as-cast expects the source to be
			// a SqlTableElementList.
			if (createTableBuilder.TableContentsSource != null)
			{
				newTableElementsContent = (createTableBuilder.TableContentsSource as SqlTableElementList)
														.Copy(elementList.ToSeq<ISqlTableElement, SqlComma>());
			}
			createTableBuilder.TableContentsSource = newTableElementsContent;
			var finalCreateTable = createTableBuilder.Build();
			// The topological level read from the original table is set on the rebuilt node, so
			// both report the same level to the assessment.
			AssessmentDecorations.SetDecorationTopologicalLevel(finalCreateTable, ctx.ItemInstance, topologicalLevelDecoration);
			return finalCreateTable;
		}

		private void UnitTableProcessing(IScriptStat stat,
										List<IScriptStat> finalStatements,
										T12ToSnowReplacerContext ctx,
										Dictionary<SqlTableConstraintDefinition, string> alterTableConstraints)
		{
			// All three patterns must match: a semicolon statement, holding a CREATE TABLE, whose
			// contents are an element list. A CREATE TABLE with any other contents source falls
			// through to the plain add below.
			if (stat is TdsStatementSColon statementSColon &&
				statementSColon.Statement is SqlCreateTable createTabStatement &&
				createTabStatement.TableContentsSource.Value is SqlTableElementList tableElementList)
			{
				var TopologicalLevelDecoration = AssessmentDecorations.GetDecorationTopologicalLevel(createTabStatement, ctx.ItemInstance);
				// The builder starts from the original statement, and the context is passed as its
				// copy tracker token.
				var createTableBuilder = new SqlCreateTable.Builder(createTabStatement) { CopyTrackerToken = ctx };
				var elementList = tableElementList.TableElements.ToList();
				var beforeStatements = new List<IScriptStat>();
				var afterStatements = new List<IScriptStat>();
				var finalCreateTable = BuildFinalTable(
					createTableBuilder,
					elementList,
					ctx,
					TopologicalLevelDecoration);
				AddProcessedStatements(
					stat,
					finalStatements,
					beforeStatements,
					finalCreateTable,
					afterStatements);
				return;
			}

			// Statements that do not match are appended unchanged, which keeps their position
			// relative to the tables.
			finalStatements.Add(stat);
		}

		private TdsStatementSColon CreateStatSColonFromTable(IScriptTopLevelElement query)
		{
			return Tds.StatementSColon(query, true);
		}
	}
}
