/*
 * Expands a MERGE whose first operation is RSMergeRemoveDuplicates into follow-up statements. The
 * helper recognises such merges. Given a DELETE, it yields that DELETE followed by INSERT INTO the
 * target SELECT * FROM the source. The replacer gates on the merge shape, asks the injected helper
 * for the statement list and wraps each statement back into a terminated statement through RSEmit.
 * The helper is optional in composition. When it is absent, or when the statement is not a
 * PgDelete, the node is returned unchanged.
 */
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Script.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;

namespace Miberia.Snow.RSToSnow
{
    [Export]
    public class MergeRemoveDuplicatesTransformationHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// True only for a non-null merge into a plain target name, using a table reference, whose
        /// first merge operation is RSMergeRemoveDuplicates.
        /// </summary>
        public static bool IsRemoveDuplicatesMerge(SqlMergeStatement merge) => 
            merge != null && merge.Target is SqlMergeTargetName 
            && merge.MergeUsing is SqlMergeUsingTableReference 
            && merge.MergeOperation.First is RSMergeRemoveDuplicates;

        public static Sequence<ISqlUsingItem, SqlComma> GetDeleteUsingItems(SqlMergeStatement merge)
        {
            var deleteUsingItem = merge.MergeUsing as SqlMergeUsingTableReference;
            // Gives a one-item USING list holding the merge source table, or an empty list when
            // the source is not a table reference.
            return deleteUsingItem != null ? Sequence.Create<ISqlUsingItem, SqlComma>(deleteUsingItem.TableReference) :
                Sequence<ISqlUsingItem, SqlComma>.Empty;
        }

        public IEnumerable<ISqlTopLevelStatement> GetReplacement(PgDelete delete)
        {
            // The DELETE is yielded before any check, so it is always the first element, even when
            // null. An INSERT follows only when both FROM and USING are present.
            yield return delete;
            if (delete == null || !delete.FromClause.HasValue || !delete.UsingClause.HasValue)
            {
                yield break;
            }
            // Only the first FROM table and the first USING item are used. If either has another
            // node type, no INSERT is emitted.
            var target = delete.FromClause
                .Value.Tables.FirstOrDefault() as SqlTableOrQueryFactor;
            var source = (delete.UsingClause
                .Value.Arguments.FirstOrDefault()) as SqlFromElement;
            if (target != null && source != null)
            {
                yield return CreateInsertStatement(target.TableOrQuery, source);
            }
        }

        private static SqlInsertStatement CreateInsertStatement(SqlName targetName, SqlFromElement source)
        {
            // Builds INSERT INTO target SELECT * FROM source. For example, target t and source s
            // give INSERT INTO t SELECT * FROM s.
            SqlInsertionTargetName insertionTarget = Sql.InsertionTargetName(targetName);
            Sequence<SqlSelectBodyClause> clauses =
                Sequence.Create<SqlSelectBodyClause>(
                Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(source), default(Comments)));
            SqlSelectBody selectBody = Sql.SelectBody(null,
                Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")), clauses);
            SqlSelect select = Sql.Select(selectBody, null, null, null, default(Comments));
            SqlInsertValuesSubQuery subQuery = Sql.InsertValuesSubQuery(select, null, null, null);
            return Sql.InsertStatement(Sql.InsertStartKeyword(default(Comments)),
                Sql.InsertIntoBody(insertionTarget, true, subQuery, default(Comments)));
        }
    }

    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSEmbeddedMergeRemoveDuplicatesDependenciesReplacer : MultiReplaceAstDelegate<ISqlStatementWithTermination, ISqlStatementWithTermination, RSToSnowContext>
    {
        private readonly MergeRemoveDuplicatesTransformationHelper MergeTransformationHelper;

        /// <summary>
        /// AllowDefault lets composition succeed without a helper export, leaving the field null.
        /// </summary>
        [ImportingConstructor]
        public RSEmbeddedMergeRemoveDuplicatesDependenciesReplacer([Import(AllowDefault = true)] MergeRemoveDuplicatesTransformationHelper mergeTransformationHelper) 
        {
            this.MergeTransformationHelper = mergeTransformationHelper;
        }

        protected override bool IsApplicable(ISqlStatementWithTermination node, RSToSnowContext context)
        {
            return (node.GetStatement() is SqlMergeStatement merge) && MergeRemoveDuplicatesTransformationHelper.IsRemoveDuplicatesMerge(merge);
        }
        protected override ISqlStatementWithTermination[] NewNodes(ISqlStatementWithTermination node, RSToSnowContext ctx)
        {
            if (!(node.GetStatement() is PgDelete delete))
            {
                return new[] { node };
            }
            if (MergeTransformationHelper == null)
            {
                return new[] { node };
            }
            // Each yielded statement is re-emitted as a terminated statement, so one input node
            // becomes one or two outputs.
            return MergeTransformationHelper.GetReplacement(delete)
                .Select(stat => RSEmit.Instance.Stat((ISqlStatement)stat, true))
                .ToArray();
        }
    }
}
