/*
 * Splits a PostgreSQL ALTER TABLE into one output statement per action. ProcessAlterAction unwraps
 * each action. An unsupported action becomes a copy of the original statement that holds only that
 * action and carries an EWI issue, and is commented out when required. A supported action becomes
 * a new single-action ALTER TABLE. An AlterTableLocalContext, passed by ref, moves from
 * LookingValidAlterTable to FirstValidAlterTable on the first valid action, and then to
 * FoundValidAlterTable once SetFirstValidAlterTablePosition records that action's index.
 * AddInheritanceWarning uses that index, so the position must be recorded before it is called.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.PgToSnow;

[Export]
public class PgAlterTableStatementUtils
{
    private readonly IEwiProcessor _ewiProcessor;
    private readonly IOutOfScopeCodeUnitCalculator _outOfScopeCodeUnitCalculator;

    /// <summary>
    /// The calculator is imported with AllowDefault, so it can be null; the null-conditional call
    /// when handling OWNER TO depends on this.
    /// </summary>
    [ImportingConstructor]
    public PgAlterTableStatementUtils(IEwiProcessor ewiProcessor, [Import(AllowDefault = true)] IOutOfScopeCodeUnitCalculator outOfScopeCodeUnitCalculator)
    {
        _ewiProcessor = ewiProcessor;
        _outOfScopeCodeUnitCalculator = outOfScopeCodeUnitCalculator;
    }

    public List<ICompound> AddInheritanceWarning(PgAlterTableStatement alterTable,
        List<ICompound> alterStatements,
        ToSnowContext ctx,
        ref AlterTableLocalContext localContext)
    {
        // The warning is added only when the statement has neither ONLY nor '*' and a valid
        // action's position has been recorded; otherwise the list comes back unchanged.
        if (HasInheritance(alterTable))
        {
            if (localContext.FirstValidAlterTable.Equals(PgLookForValidAlterTable.FoundValidAlterTable))
            {
                var position = localContext.PositionValidAlterTable;
                // The same recorded index selects both the output statement and the source action,
                // so alterStatements must keep the order of the original actions.
                var sqlAlterActionToEwi =
                    (ctx.OriginalNode as PgAlterTableStatement ?? GetAlterTableStatement(ctx))
                    .AlterTableAction[position];
                _ewiProcessor.AddEwiDecoration(
                    alterStatements[position],
                    sqlAlterActionToEwi,
                    ctx,
                    IssueName.InheritanceNotSupported);
            }
        }

        return alterStatements;
    }

    private PgAlterTableStatement GetAlterTableStatement(ToSnowContext ctx)
    {
        // The original node must be either the ALTER TABLE itself or a terminated statement
        // wrapping it; the cast below throws if the wrapped statement is of another type.
        if (ctx.OriginalNode is not IScriptStatWithTermination statWithTermination)
        {
            throw new ArgumentOutOfRangeException();
        }

        return (PgAlterTableStatement)statWithTermination.GetStat();
    }

    public SqlAlterTableStatement ProcessAlterAction(SqlAlterTableAction alterAction,
        PgAlterTableStatement alterTable,
        PgToSnowContext ctx,
        ref AlterTableLocalContext localContext)
    {
        // Actions wrapped in PgAlterTableActionElement are unwrapped first, so the issue checks
        // and the emitted statement see the inner action.
        var node = GetAction(alterAction);
        var issueAction = GetInvalidActionIssue(node);

        if (issueAction.HasValue)
        {
            // As this action is invalid we need to create a new statement containing only this action to
            // add an EWI issue for it.
            return CreateNewInvalidAlterTable(node, alterTable, issueAction.Value, ctx);
        }

        var newTable = CreateNewTable(node, alterTable);

        // The state changes only from LookingValidAlterTable, so later valid actions leave it as
        // it is.
        if (localContext.FirstValidAlterTable.Equals(PgLookForValidAlterTable.LookingValidAlterTable))
        {
            localContext.FirstValidAlterTable = PgLookForValidAlterTable.FirstValidAlterTable;
        }

        return newTable;
    }

    public void SetFirstValidAlterTablePosition(int position,
        ref AlterTableLocalContext localContext)
    {
        // This returns early unless a valid action was just seen, so only the first valid action's
        // position is stored and later calls cannot overwrite it.
        if (!localContext.FirstValidAlterTable.Equals(PgLookForValidAlterTable.FirstValidAlterTable))
        {
            return;
        }

        localContext.PositionValidAlterTable = position;
        localContext.FirstValidAlterTable = PgLookForValidAlterTable.FoundValidAlterTable;
    }

    public SqlAlterTableAction GetAction(SqlAlterTableAction node)
    {
        if (node is not PgAlterTableActionElement alterTableActionElement)
        {
            return node;
        }

        return alterTableActionElement.Action;
    }

    /// <summary>
    /// Checks if the 'ALTER TABLE' has neither "ONLY" nor '*'
    /// </summary>
    private bool HasInheritance(PgAlterTableStatement alterTable)
    {
        // For example, ALTER TABLE ONLY t or ALTER TABLE t * gives false, while a plain ALTER
        // TABLE t gives true.
        return !(alterTable.Only.HasValue || alterTable.Pointer.HasValue);
    }

    private SqlAlterTableStatement CreateNewTable(SqlAlterTableAction node, PgAlterTableStatement alterTable)
    {
        var nodeSequence = Zenletia.Common.AST.Sequence.Create(node);

        // Only the IF EXISTS flag and the table name are carried over; the other parts are passed
        // as null or default.
        return PgEmit.Instance.AlterTableStatement(alterTable.IfExists.Value, null, alterTable.TableName,
            null, nodeSequence, default);
    }

    private PgAlterTableStatement CreateNewInvalidAlterTable(SqlAlterTableAction node,
        PgAlterTableStatement alterTable,
        (IssueName name, bool commentOut) issueAction,
        ToSnowContext ctx)
    {
        var nodeSequence = Zenletia.Common.AST.Sequence.Create(node);
        // The copy keeps the original statement's other parts and swaps in a sequence holding only
        // the invalid action.
        var invalidAlterTable = alterTable.Copy(null, null, null, null, nodeSequence);

        // OWNER TO always gets an issue that names ALTER TABLE OWNER, is commented out, is marked
        // NotSupported for assessment, and is counted as out-of-scope lines when a calculator is
        // present.
        if (issueAction.name.Equals(IssueName.AlterTableOwnerNotSupported))
        {
            string actionStr = "ALTER TABLE OWNER";
            ctx.EwiProcessor.AddEwiDecoration(invalidAlterTable, ctx, issueAction.name, default, actionStr);
            PrettyPrinter.CommentOut(ctx.ItemInstance, invalidAlterTable, default);
            node.MarkTransformation(ctx, Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.NotSupported);
            _outOfScopeCodeUnitCalculator?.AddOutOfScopeLinesOfCode(invalidAlterTable, ctx.LocatorToken);
        }
        else
        {
            _ewiProcessor.AddEwiDecoration(invalidAlterTable, ctx, issueAction.name);

            // Exclusion and CHECK constraints carry a false flag, so they get an issue but stay in
            // the output as live code.
            if (issueAction.commentOut)
            {
                PrettyPrinter.CommentOut(ctx.ItemInstance, invalidAlterTable, default);
            }
        }
        
        return invalidAlterTable;
    }

    public (IssueName name, bool commentOut)? GetInvalidActionIssue(SqlAlterTableAction node)
    {
        if (node is PgAlterTableOwnerTo)
        {
            return (IssueName.AlterTableOwnerNotSupported, true);
        }

        // Only the first element of an ADD action is inspected; other elements do not affect the
        // result.
        if (node is SqlAddTableElement addTableElement &&
            addTableElement.Elements.FirstOrDefault() is PgAddColumnTableConstraint pgAddColumnTableConstraint)
        {
            return GetInvalidTableConstraint(pgAddColumnTableConstraint.TableConstraint.TableConstraint);
        }

        return null;
    }

    private static (IssueName name, bool commentOut)? GetInvalidTableConstraint(SqlTableConstraint node)
    {
        return node switch
        {
            PgExcludeConstraintDefinition => (IssueName.UnsupportedExclusionConstraintAlterTable, false),
            SqlCheckConstraintDefinition => (IssueName.ConstraintNotSupported, false),
            _ => null
        };
    }
}
