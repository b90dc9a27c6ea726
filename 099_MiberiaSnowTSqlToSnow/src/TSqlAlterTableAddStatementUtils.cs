/*
 * Rewrites a T-SQL ALTER TABLE into a list of Snowflake ALTER TABLE statements, one per added
 * element or dropped column, and attaches issue decorations where the source cannot be expressed
 * as is. TransformAlterActions is the entry point. If a drop action is present, every drop element
 * goes through ProcessAlterDropAction. Otherwise each add element has NOT FOR REPLICATION removed,
 * is wrapped by CreateNewAlterTable and is checked for default, graph or check-constraint issues.
 * After the add pass, single-column statements whose computed column is flagged unsupported are
 * either commented out in favour of a workaround view or, when no view can be built, only
 * decorated. The caller's local context carries the missing-table and IF EXISTS flags through the
 * add pass, and the shared context records which tables already have a workaround view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Contexts;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exported through MEF so the dependencies below are supplied by the importing constructor rather
/// than created here.
/// </summary>
[Export]
public class TSqlAlterTableAddStatementUtils
{
    /// <summary>
    /// Shared emitter singletons used to build Snowflake and generic SQL nodes for the rewritten
    /// statements.
    /// </summary>
    private readonly SfEmit sf = SfEmit.Instance;
    private readonly SqlEmit sql = SqlEmit.Instance;
    private readonly IEwiProcessor ewiProcessor;
    /// <summary>
    /// Consulted only for dropped constraints, to find referenced names that the symbol information
    /// does not know.
    /// </summary>
    private readonly ITSqlDroppedConstraintTargetIndex droppedConstraintTargets;
    private readonly IObjectTaggingProvider objectTaggingProvider;
    /// <summary>
    /// Receives the workaround view built for unsupported computed columns, keyed by the target
    /// table's base name.
    /// </summary>
    private readonly ICreateViewManager createViewManager;
    private readonly ITSqlToSnowCanonicalNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlAlterTableAddStatementUtils(
        IEwiProcessor ewiProcessor,
        ITSqlDroppedConstraintTargetIndex droppedConstraintTargets,
        IObjectTaggingProvider objectTaggingProvider,
        ICreateViewManager createViewManager,
        ITSqlToSnowCanonicalNameTransformer nameTransformer)
    {
        this.ewiProcessor = ewiProcessor;
        this.droppedConstraintTargets = droppedConstraintTargets;
        this.objectTaggingProvider = objectTaggingProvider;
        this.createViewManager = createViewManager;
        this.nameTransformer = nameTransformer;
    }

    /// <summary>
    /// Returns the replacement statements for one ALTER TABLE; localContext is by ref so the flags
    /// set here reach GetInvalidTableConstraint for every add element.
    /// </summary>
    public List<ISqlTopLevelStatement> TransformAlterActions(SqlAlterTableStatement alterTable,
        ref TSqlAlterTableAddLocalContext localContext, TSqlToSnowContext ctx)
    {
        // Set before any element is processed because a default constraint on a table recorded as
        // missing gets a binding issue and stays uncommented, instead of being commented out.
        localContext.HasMissingDependencies = HasMissingTable(alterTable, ctx);
        localContext.IfExistsNeeded = TSqlDecorations.GetIfExistsNeeded(alterTable, ctx.ItemInstance);
        var statements = new List<ISqlTopLevelStatement>();
        // Only the first drop action is used, and its presence makes the whole statement a drop:
        // any add actions in the same statement are not processed.
        var dropTableAction = alterTable.AlterTableAction.FirstOrDefault(x => x is SqlDropTableAction) as SqlDropTableAction;
        if (dropTableAction is not null)
        {
            return ProcessDropColumn(dropTableAction, alterTable, ctx, statements);
        }

        // Without a drop, the first action is cast to an add action and each element to an
        // add-column element; any other shape fails at the cast. For example, ADD c1 INT,
        // CONSTRAINT d DEFAULT 0 FOR c2 yields two statements.
        foreach (var addAction in ((SqlAddTableElement)alterTable.AlterTableAction.FirstOrDefault()).Elements)
        {
            var newStatements = ProcessAlterAction((SqlAddColumnTableElement)addAction, alterTable, ref localContext, ctx);
            statements.AddRange(newStatements);
        }

        // Runs after all add statements exist, because it needs the full list both to find
        // unsupported computed columns and to collect the other newly added column names for the
        // view.
        MoveUnsupportedComputedColumnsToWorkaroundView(alterTable, statements, ctx);
        // Cleared after the add pass so the flag read by
        // AddCheckConstraintSemanticDifferenceIfNeeded does not carry over into the next ALTER
        // TABLE; the drop path returns before this line.
        ctx.HasWithNoCheckClauseRemoved = false;
        return statements;
    }

    /// <summary>
    /// Splits unsupported computed ADD COLUMN actions out of a multi-action ALTER TABLE into a VIEW
    /// over the target table. Supported actions remain on the ALTER TABLE so a combined statement such as
    /// <c>ADD A AS DATEDIFF(...) PERSISTED, CONSTRAINT c1 CHECK(...)</c> still emits the supported part.
    /// </summary>
    private void MoveUnsupportedComputedColumnsToWorkaroundView(
        SqlAlterTableStatement alterTable,
        List<ISqlTopLevelStatement> statements,
        TSqlToSnowContext ctx)
    {
        var unsupportedAdds = new List<(SqlAlterTableStatement Statement, SfComputedColumnDefinition Add, UnsupportedComputedColumnReason Reason)>();
        foreach (var addStatement in statements.OfType<SqlAlterTableStatement>())
        {
            // Null for any statement not shaped as exactly one added element, so drop statements
            // and constraint-only adds are skipped.
            var computedColumnAdd = GetAddedComputedColumn(addStatement);
            if (computedColumnAdd is null)
            {
                continue;
            }

            var unsupportedReason = TSqlDecorations.GetAlterAddUnsupportedComputedColumnReason(computedColumnAdd, ctx.ItemInstance);
            if (unsupportedReason is not null)
            {
                unsupportedAdds.Add((addStatement, computedColumnAdd, unsupportedReason.Value));
            }
        }

        if (unsupportedAdds.Count == 0)
        {
            return;
        }

        // Only the first table name is resolved; a missing name or an unresolved symbol leads to
        // the decorate-only branch below.
        var targetTableName = alterTable.TableName.FirstOrDefault();
        var tableSymbol = targetTableName is null
            ? null
            : ctx.SymbolResolver.GetSymbol<ITableSymbol>(targetTableName.GetName(NameFormat.Base));
        // A table gets at most one workaround view per context. If the table is unknown or already
        // mapped, each unsupported add receives an UnsupportedStatement issue with its column name
        // and reason, and the statement is left in place.
        if (tableSymbol is null || ctx.ComputedColumnWorkaroundViewMappings.Contains(tableSymbol.Key))
        {
            foreach (var (statement, computedColumnAdd, reason) in unsupportedAdds)
            {
                ewiProcessor.AddEwiDecoration(statement, ctx, IssueName.UnsupportedStatement,
                    CommentPos.AtTopOfStatement, [
                        computedColumnAdd.ColumnName.GetName(NameFormat.Base),
                        SqlUnsupportedComputedColumnHelper.GetReasonsDescription([reason])
                    ]);
            }

            return;
        }

        // Unsupported columns are excluded from the plain column list because the view supplies
        // them as computed expressions instead.
        var tableColumnNames = new HashSet<string>(
            unsupportedAdds.Select(add => add.Add.ColumnName.GetName(NameFormat.CanonicalName)),
            TSqlSystemTablesUtilities.IdentifierComparer);
        var otherColumnNames = new List<string>();
        var seenOtherColumnNames = new HashSet<string>(TSqlSystemTablesUtilities.IdentifierComparer);
        // Columns from the table symbol come first, converted to the form used in column
        // definitions, followed by columns added in this statement. Duplicates are dropped by the
        // identifier comparer while first-seen order is kept. Example: symbol columns A, B and
        // adds C (unsupported) and D give [A, B, D].
        foreach (var columnName in tableSymbol.TypeElementNameList.Select(ToColumnDefinitionName)
                     .Concat(statements.OfType<SqlAlterTableStatement>()
                         .Select(GetAddedColumnName)
                         .OfType<string>()))
        {
            if (tableColumnNames.Contains(columnName))
            {
                continue;
            }

            if (seenOtherColumnNames.Add(columnName))
            {
                otherColumnNames.Add(columnName);
            }
        }

        // The view is built over the target table from the plain column list plus each unsupported
        // column's base name and its computed expression.
        var workaroundView = SqlUnsupportedComputedColumnHelper.EmitWorkaroundView(
            targetTableName,
            otherColumnNames,
            unsupportedAdds
                .Select(add => (add.Add.ColumnName.GetName(NameFormat.Base), add.Add.ComputedColumnExpr))
                .ToList(),
            ctx,
            objectTaggingProvider);

        // Recorded before the view is registered, so later statements against the same table take
        // the decorate-only branch.
        ctx.ComputedColumnWorkaroundViewMappings.Add(tableSymbol.Key);
        createViewManager.AddView(workaroundView, targetTableName.GetName(NameFormat.Base));

        var workaroundViewTargetName = workaroundView.ViewName.GetName(NameFormat.Base);
        // The reasons are deduplicated through a set, so every commented-out statement carries the
        // same combined description of all reasons found.
        var reasonsDescription = SqlUnsupportedComputedColumnHelper.GetReasonsDescription(
            unsupportedAdds.Select(add => add.Reason).ToHashSet());
        foreach (var (statement, _, _) in unsupportedAdds)
        {
            ewiProcessor.AddEwiDecoration(statement, ctx,
                IssueName.UnsupportedStatementAlterAddingComputedColumnItem40,
                CommentPos.AtTopOfStatement, [workaroundViewTargetName, reasonsDescription]);

            // Each moved statement is commented out after being decorated, because the view now
            // provides the column.
            PrettyPrinter.CommentOut(ctx.ItemInstance, statement);
        }
    }

    /// <summary>
    /// Puts a source column name through quoting, canonical-case transformation and reserved-word
    /// wrapping, so symbol names match the form of names taken from emitted column definitions.
    /// </summary>
    private string ToColumnDefinitionName(string sourceColumnName)
    {
        var transformed = nameTransformer.TransformNameStringWithCanonicalCase(
            TSqlNonAsciiIdentReplacer.QuoteIfRequired(sourceColumnName));
        return TSqlToSnowNameTransformer.WrapReservedNameForColumnDefinition(
            sql.SimpleName(TSqlEmit.Instance.Ident(transformed))).GetName(NameFormat.Base);
    }

    private static SfComputedColumnDefinition? GetAddedComputedColumn(SqlAlterTableStatement statement)
    {
        return GetAddedElement(statement) as SfComputedColumnDefinition;
    }

    private static string? GetAddedColumnName(SqlAlterTableStatement statement)
    {
        return GetAddedElement(statement) switch
        {
            SfComputedColumnDefinition computed => computed.ColumnName.GetName(NameFormat.CanonicalName),
            SqlColumnDefinition column => column.ColumnName.GetName(NameFormat.CanonicalName),
            _ => null
        };
    }

    /// <summary>
    /// Matches only a statement with exactly one action that is an add action holding exactly one
    /// add-column element, which is the shape CreateNewAlterTable produces; everything else returns
    /// null.
    /// </summary>
    private static ISqlTableElement? GetAddedElement(SqlAlterTableStatement statement)
    {
        if (statement.AlterTableAction is
            {
                Count: 1,
                First: SqlAddTableElement
                {
                    Elements: { Count: 1, First: SqlAddColumnTableElement addColumn }
                }
            })
        {
            return addColumn.Element;
        }

        return null;
    }

    /// <summary>
    /// Processes drop table actions
    /// </summary>
    /// <param name="dropTableAction">The found SqlDropTableAction instance</param>
    /// <param name="alterTable">Alter table statement context</param>
    /// <param name="ctx">The current context</param>
    /// <param name="statements">The statements to add the new alter sentence</param>
    /// <returns>The statements with the new generated alter sentence</returns>
    private List<ISqlTopLevelStatement> ProcessDropColumn(SqlDropTableAction dropTableAction,
        SqlAlterTableStatement alterTable, TSqlToSnowContext ctx,
        List<ISqlTopLevelStatement> statements)
    {
        // Each drop element may expand into several statements, and all of them are appended to
        // the caller's list in element order.
        foreach (var node in dropTableAction.ColumnName)
        {
            var sentences = ProcessAlterDropAction(node, alterTable, ctx);
            statements.AddRange(sentences);
        }

        return statements;
    }

    /// <summary>
    /// It processes alter table add column actions and returns the new alter table statements.
    /// </summary>
    /// <param name="addElement">Element node</param>
    /// <param name="alterTable">Alter table context</param>
    /// <param name="localContext">Local context of evaluation</param>
    /// <param name="ctx">The TSql context</param>
    /// <returns>The new list of statements</returns>
    private List<ISqlTopLevelStatement> ProcessAlterAction(
        SqlAddColumnTableElement addElement,
        SqlAlterTableStatement alterTable,
        ref TSqlAlterTableAddLocalContext localContext,
        TSqlToSnowContext ctx
    )
    {
        // Done first so the ALTER built next already carries the stripped constraint.
        addElement = StripNotForReplicationFromCheckConstraint(addElement, ctx);
        var newAlterTableAddStatement = CreateNewAlterTable(addElement, alterTable, localContext.IfExistsNeeded);
        var result = new List<ISqlTopLevelStatement>();
        // An invalid-action issue and the check-constraint semantic-difference issue are mutually
        // exclusive; the issue takes precedence.
        var issueAction = GetInvalidActionIssue(addElement, ref localContext);
        if (issueAction is not null)
        {
            AddEwiAlterTable(newAlterTableAddStatement, issueAction.Value, ctx);
        }
        else
        {
            AddCheckConstraintSemanticDifferenceIfNeeded(addElement, newAlterTableAddStatement, ctx);
        }

        // Always one statement per element, whether or not it was decorated or commented out.
        result.Add(newAlterTableAddStatement);
        return result;
    }

    /// <summary>
    /// Snowflake ALTER TABLE ADD CHECK CONSTRAINT has no NOT FOR REPLICATION clause, so strip it from
    /// the check constraint definition.
    /// </summary>
    private static SqlAddColumnTableElement StripNotForReplicationFromCheckConstraint(
        SqlAddColumnTableElement addElement, TSqlToSnowContext ctx)
    {
        // Applies only to a table constraint definition wrapping a T-SQL check constraint whose
        // NOT FOR REPLICATION option has a value; any other element is returned as given.
        if (addElement.Element is not SqlTableConstraintDefinition { TableConstraint: TSqlCheckConstraintDefinition
            {
                NotforReplication.HasValue: true
            } checkConstraint })
        {
            return addElement;
        }

        // The change is rebuilt at each of three levels, check constraint, constraint definition
        // and add element, with the context passed as the token tracker source.
        var newCheckConstraint = checkConstraint.Copy(
            notforReplication: Option.Empty,
            trackerTokenSource: ctx
        );

        var newConstraintDefinition = ((SqlTableConstraintDefinition)addElement.Element).Copy(
            tableConstraint: newCheckConstraint,
            trackerTokenSource: ctx
        );

        return addElement.Copy(newConstraintDefinition, ctx);
    }

    /// <summary>
    /// Process the alter drop action for the table generating a proper statement
    /// </summary>
    /// <param name="element">Element in the current alter</param>
    /// <param name="alterTable">Table altered in the drop</param>
    /// <param name="ctx">The TSql context</param>
    /// <returns>A list of statements depending on what is dropped in the alter table</returns>
    private List<ISqlTopLevelStatement> ProcessAlterDropAction(SqlDropTableElement element,
        SqlAlterTableStatement alterTable, TSqlToSnowContext ctx)
    {
        var result = new List<ISqlTopLevelStatement>();
        // A column drop is split per column. For example, DROP COLUMN a, b becomes two ALTER TABLE
        // statements, each dropping one column with its own existence clause.
        if (element is TSqlDropColumnDefinition drop)
        {
            foreach (var sqlName in drop.ColumnName)
            {
                var newDrop = TSqlEmit.Instance.DropColumnDefinition(true,
                    ifExists: SqlEmit.Instance.IfNotExists(), columnName: new[] { sqlName }
                );

                var newDropStatements = SqlEmit.Instance.DropTableAction(columnName: Sequence.Create<SqlDropTableElement, SqlComma>(newDrop));
                // Every split drop is emitted with the existence clause built from IfNotExists
                // with not set to false, regardless of the caller's IfExistsNeeded flag.
                var alterTableSf = sf.AlterTableStatement(ifExists: sql.IfNotExists(not: false),
                    tableName: alterTable.TableName, alterTableAction: Sequence.Create<SqlAlterTableAction>(newDropStatements));
                result.Add(alterTableSf);
            }
            return result;
        }

        var dropElement = element;
        // A T-SQL constraint drop loses its IF EXISTS and index options before being placed in the
        // new statement.
        if (element is TSqlDropTableConstraintDefinition c)
        {
            var newC = c.Copy(ifExists: Option.Empty, withIndexOption: Option.Empty, trackerTokenSource: ctx);
            dropElement = newC;
        }

        var dropStatements = SqlEmit.Instance.DropTableAction(columnName: Sequence.Create<SqlDropTableElement, SqlComma>(dropElement));
        var alterTableSf1 = sf.AlterTableStatement(ifExists: sql.IfNotExists(not: false),
            tableName: alterTable.TableName, alterTableAction: Sequence.Create<SqlAlterTableAction>(dropStatements));

        // The type test uses the original element. When the dropped-constraint index reports names
        // it cannot find, they are attached as the issue's arguments, with an empty default schema
        // if no resolver is present.
        if (element is SqlDropTableConstraintDefinition dropConstraintDefinition &&
            droppedConstraintTargets.TryGetMissingNames(
                alterTable.TableName.FirstOrDefault(),
                dropConstraintDefinition, ctx.SymbolResolver?.DefaultSchema ?? string.Empty,
                out var missingNames))
        {
            ewiProcessor.AddEwiDecoration(alterTableSf1, ctx, IssueName.DroppedMissingObjectOrConstraint,
                CommentPos.AtTopOfStatement, missingNames);
        }

        result.Add(alterTableSf1);
        return result;
    }


    /// <summary>
    /// True when the first table name of the statement appears among the missing objects recorded
    /// on the statement's decoration.
    /// </summary>
    private bool HasMissingTable(SqlAlterTableStatement alterTable, TSqlToSnowContext ctx)
    {
        var decoration = alterTable.GetMissingObjects(ctx.ItemInstance);
        var tableName = alterTable.TableName.FirstOrDefault();
        return TSqlMissingObjectNameRemover.ContainsRecordedObject(decoration, tableName);
    }

    /// <summary>
    /// Create new table statement
    /// </summary>
    /// <param name="node">New add element</param>
    /// <param name="alterTable">Alter table added statement</param>
    /// <param name="ifExistsNeeded">Whether the new statement needs IF EXISTS</param>
    /// <returns>The new alter table statement</returns>
    private SqlAlterTableStatement CreateNewAlterTable(SqlAddColumnElement node,
        SqlAlterTableStatement alterTable, bool ifExistsNeeded)
    {
        // The new statement keeps the original add action's other properties but holds only this
        // one element.
        var addElement = Sequence.Create<SqlAddColumnElement, SqlComma>(node);
        var newElements = (TSqlAddTableElement)alterTable.AlterTableAction.FirstOrDefault();
        var newActions = Sequence.Create<SqlAlterTableAction>(
                (SqlAlterTableAction)
                newElements.Copy(elements: addElement));

        // Without IF EXISTS the original statement is copied with the single action; otherwise a
        // fresh Snowflake statement is built from the table name and action alone.
        if (!ifExistsNeeded)
        {
            return alterTable.Copy(alterTableAction: newActions);
        }

        return sf.AlterTableStatement(
            ifExists: sql.IfNotExists(not: false), tableName: alterTable.TableName,
            alterTableAction: newActions);
    }

    /// <summary>
    /// Adds the EWI of the issue to the alter table and comments it out when required.
    /// </summary>
    /// <param name="alterTable">The alter table statement</param>
    /// <param name="issueAction">The issue and a flag to comment out the statement</param>
    /// <param name="ctx">The TSql context</param>
    private void AddEwiAlterTable(SqlAlterTableStatement alterTable,
        (IssueName Item1, bool) issueAction, TSqlToSnowContext ctx)
    {
        // The issue is always attached; commenting out depends on the flag returned by
        // GetInvalidTableConstraint.
        ewiProcessor.AddEwiDecoration(alterTable, ctx, issueAction.Item1, CommentPos.AtTopOfStatement);
        if (issueAction.Item2)
        {
            PrettyPrinter.CommentOut(ctx.ItemInstance, alterTable);
        }
    }

    /// <summary>
    /// Adds the check constraint semantic difference EWI when a supported check constraint is added.
    /// </summary>
    private void AddCheckConstraintSemanticDifferenceIfNeeded(
        SqlAddColumnTableElement addElement,
        SqlAlterTableStatement newAlterTableAddStatement,
        TSqlToSnowContext ctx)
    {
        // Only supported T-SQL check constraints qualify; a constraint flagged unsupported for
        // this item gets no semantic-difference issue.
        if (addElement.Element is not SqlTableConstraintDefinition { TableConstraint: TSqlCheckConstraintDefinition checkConstraint }
            || checkConstraint.IsUnsupportedCheckConstraint(ctx.ItemInstance))
        {
            return;
        }

        // Skipped when a WITH NOCHECK clause was removed from the statement being processed.
        if (ctx.HasWithNoCheckClauseRemoved)
        {
            return;
        }

        // The issue argument names the enclosing object kind: STORED PROCEDURE or USER-DEFINED
        // FUNCTION inside procedural code, otherwise ALTER TABLE.
        if (ctx.IsInsideProceduralObject)
        {
            var objectTypeName = ctx.IsInsideProcedure
                ? "STORED PROCEDURE"
                : "USER-DEFINED FUNCTION";
            ewiProcessor.AddEwiDecoration(newAlterTableAddStatement, ctx, IssueName.CheckConstraintSemanticDifference,
                CommentPos.AtTopOfStatement, [objectTypeName]);
            return;
        }

        ewiProcessor.AddEwiDecoration(newAlterTableAddStatement, ctx, IssueName.CheckConstraintSemanticDifference,
                CommentPos.AtTopOfStatement, ["ALTER TABLE"]);
    }

    /// <summary>
    /// Returns the issue action
    /// </summary>
    /// <param name="node">Element to evaluate</param>
    /// <returns>Type issue and flag if must be commented</returns>
    private (IssueName, bool)? GetInvalidActionIssue(SqlAddColumnTableElement node,
        ref TSqlAlterTableAddLocalContext localContext)
    {
        // Column definitions produce no issue here; only table constraint definitions are
        // inspected.
        if (node.Element is SqlTableConstraintDefinition definitionElement)
        {
            return GetInvalidTableConstraint(definitionElement.TableConstraint, ref localContext);
        }

        return null;
    }

    /// <summary>
    /// returns the issue for invalid constraint definition elements
    /// </summary>
    /// <param name="node">Element to evaluate</param>
    /// <returns>The issue and a flag to comment out the statement</returns>
    private (IssueName, bool)? GetInvalidTableConstraint(SqlTableConstraint node,
        ref TSqlAlterTableAddLocalContext localContext)
    {
        switch (node)
        {
            // Default constraints on a table with missing dependencies get a binding issue and
            // stay active; otherwise they get AlterAddDefaultElement and are commented out.
            case TSqlDefaultConstraintDefinition:
                return localContext.HasMissingDependencies
                    ? (IssueName.BindingMissingAlterAddDefaultElement, false)
                    : (IssueName.AlterAddDefaultElement, true);
            // Connection (graph) constraints always get BindingMissingGraph and are not commented
            // out; other constraint kinds return no issue.
            case TSqlConnectionConstraint:
                return (IssueName.BindingMissingGraph, false);
        }

        return null;
    }
}
