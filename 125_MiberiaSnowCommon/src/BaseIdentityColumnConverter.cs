/*
 * Gives identity-column converters two helpers. The first is a pre-order search that reports
 * whether a syntax tree holds any SqlGeneratedAsIdentity node. The second turns one table
 * constraint of a CREATE TABLE into a standalone ALTER TABLE ... ADD statement and moves the
 * constraint's comments onto it. The two share no state and can be called in any order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;

namespace Miberia.Snow.Common;

public abstract class BaseIdentityColumnConverter
{
    protected BaseIdentityColumnConverter()
    {
    }

    /// <summary>
    /// Identity columns consist of "GENERATED AS IDENTITY" and start with in the
    /// column level resulting in a source-to-source conversion.
    /// This method checks if the node has such columns.
    /// </summary>
    protected virtual bool ShouldAddCreateSequenceOrAlterTable(ICompound node)
    {
        var isApplicable = false;
        // The callback sets the captured isApplicable and stops the visitor at the first match, so
        // no later node is visited.
        Searcher<SearchState> searcher = new()
        {
            Spec = RSpec<ReplaceState>.New((SqlGeneratedAsIdentity ics, SearchState state) =>
            {
                isApplicable = true;
                state.Visitor.Stop(true);
            })
        };

        searcher.Execute(node, Traversal.PreOrder);

        return isApplicable;
    }

    protected SqlAlterTableStatement CreateAlterTable(SqlCreateTable table, SqlEmit sql, ISqlTableElement key)
    {
        // The cast throws if key is any other kind of table element, so callers may pass only
        // constraint definitions.
        var columnTableConstraintDef = (SqlTableConstraintDefinition)key;
        var constraintComments = CommentUtils.CutNodeComments(ref columnTableConstraintDef, EmbeddedCommentsBehavior.All);
        var constraintPlaceHolder = sql.TableConstraintDefinition(
                    columnTableConstraintDef.TableConstraint,
                    columnTableConstraintDef.ConstraintNameDefinition.Value,
                    columnTableConstraintDef.ConstraintCharacteristics);
        var addColumn = sql.AddColumnTableElement(constraintPlaceHolder);
        var constraintComment = new Comments(
            constraintComments[CommentPos.Right],
            constraintComments[CommentPos.Below],
            constraintComments[CommentPos.Left],
            constraintComments[CommentPos.Above]);
        // Builds ALTER TABLE <table name> ADD <constraint> as a single action with no parentheses,
        // and hangs the comments cut from the constraint on the new statement.
        var alterTable = sql.AlterTableStatement(
            Sequence.Create<SqlName, SqlComma>(table.TableName),
            Sequence.Create<SqlAlterTableAction>(sql.AddTableElement(column: true, lpar: false,
                elements: Sequence.Create<SqlAddColumnElement, SqlComma>(addColumn), rpar: false)),
            constraintComment);
        CommentUtils.PreserveComments(columnTableConstraintDef, alterTable);
        return alterTable;
    }
}
