/*
 * Records the named constraints declared by CREATE TABLE and by ALTER TABLE ADD statements,
 * grouped per unqualified table name, together with the rewrite each one should get (Report,
 * DropNotNull or DropConstraint). The RegisterDefinitions overloads walk the statement, and each
 * constraint kind is classified and stored through RegisterDefinition into
 * ctx.DisabledConstraintDefinitions. Resolve reads that shared map later for an ALTER TABLE that
 * names a constraint, so a definition is only found if its table was registered first. Any name it
 * cannot find falls back to Report. The remaining helpers detect whether a constraint state
 * contains the DISABLE keyword.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Tables;

internal static class OraDisabledConstraintLookup
{
    /// <summary>
    /// Handles CREATE TABLE. It keys by the Simple form of the table name, while the ALTER paths
    /// key by the last name part, and both must produce the same key for Resolve to match them.
    /// </summary>
    internal static void RegisterDefinitions(SqlCreateTable create, OraToSnowContext ctx)
    {
        var tableName = create.TableName.GetName(NameFormat.Simple);
        if (string.IsNullOrEmpty(tableName))
            return;

        // Only an element list of columns and constraints is scanned. A missing or different table
        // contents source registers nothing.
        if (!create.TableContentsSource.HasValue
            || create.TableContentsSource.Value is not SqlTableElementList elementList)
            return;

        RegisterElements(elementList.TableElements, tableName, ctx);
    }

    /// <summary>
    /// Handles ALTER TABLE. Only ADD CONSTRAINT actions and ADD column clauses inside a
    /// column-clause sequence are registered, and every other action is ignored.
    /// </summary>
    internal static void RegisterDefinitions(OraAlterTableStatement alter, OraToSnowContext ctx)
    {
        var tableName = UnqualifiedTableName(alter.TableName);
        if (string.IsNullOrEmpty(tableName))
            return;

        foreach (var action in alter.AlterTableAction)
        {
            if (action is OraAddConstraint addConstraint)
            {
                RegisterAddedConstraint(addConstraint, tableName, ctx);
            }
            else if (action is OraColumnClausesActionSequence columnClausesActionSequence)
            {
                foreach (var item in columnClausesActionSequence.Items)
                {
                    if (item is OraAddColumnClause addColumn)
                        RegisterElements(addColumn.Columns, tableName, ctx);
                }
            }
        }
    }

    /// <summary>
    /// Finds the rewrite for the constraint named by an ALTER TABLE target. For example, after
    /// CREATE TABLE T (C NUMBER CONSTRAINT NN_C NOT NULL), an ALTER TABLE S.T naming nn_c returns
    /// DropNotNull with notNullColumn set to C, because the table key is the last name part and the
    /// constraint lookup ignores case.
    /// </summary>
    internal static OraDisabledConstraintRewrite Resolve(
        OraAlterTableStatement alter,
        OraConstraintTarget target,
        OraToSnowContext ctx,
        out SqlName notNullColumn)
    {
        notNullColumn = null;

        var name = target.Name.Name.GetName(NameFormat.Internal);
        var tableName = UnqualifiedTableName(alter.TableName);
        // An empty name, an unknown table or an unknown constraint all give Report. Unnamed
        // constraints are never stored, so they always end up here.
        if (string.IsNullOrEmpty(name)
            || string.IsNullOrEmpty(tableName)
            || !ctx.DisabledConstraintDefinitions.TryGetValue(tableName, out var constraints)
            || !constraints.TryGetValue(name, out var definition))
        {
            return OraDisabledConstraintRewrite.Report;
        }

        // notNullColumn is filled only for DropNotNull. It stays null for every other result,
        // including definitions stored without a column.
        if (definition.Rewrite == OraDisabledConstraintRewrite.DropNotNull)
            notNullColumn = definition.Column;

        return definition.Rewrite;
    }

    /// <summary>
    /// Returns true as soon as any column added by this ALTER TABLE has an Oracle inline constraint
    /// whose state contains DISABLE. ANSI column constraints have no state and are not checked.
    /// </summary>
    internal static bool OriginAddDroppedDisabledInlineConstraint(OraAlterTableStatement originalNode)
    {
        foreach (var action in originalNode.AlterTableAction)
        {
            if (action is not OraColumnClausesActionSequence columnClausesActionSequence)
                continue;

            foreach (var item in columnClausesActionSequence.Items)
            {
                if (item is not OraAddColumnClause addColumn)
                    continue;

                foreach (var element in addColumn.Columns)
                {
                    if (element is SqlColumnDefinition column && HasDisabledInlineConstraint(column))
                        return true;
                }
            }
        }

        return false;
    }

    internal static bool HasDisable(OraColumnInlineConstraint constraint)
    {
        return HasDisable(constraint.State);
    }

    private static bool HasDisabledInlineConstraint(SqlColumnDefinition column)
    {
        // A column with no options has no constraints to inspect.
        if (column.ColumnOptions == null)
            return false;

        foreach (var option in column.ColumnOptions)
        {
            if (option is not OraColumnConstraintSequence constraints)
                continue;

            foreach (var constraint in constraints.ColumnConstraint)
            {
                if (HasDisable(constraint))
                    return true;
            }
        }

        return false;
    }

    private static void RegisterAddedConstraint(
        OraAddConstraint addConstraint,
        string tableName,
        OraToSnowContext ctx)
    {
        // The constraint slot holds one of two alternatives. From the first, only a foreign key is
        // registered. The second supplies a list of out-of-line constraints, and each of them is
        // registered.
        if (addConstraint.Constraint.HasValue1)
        {
            if (addConstraint.Constraint.Value1 is OraForeignKeyConstraint foreignKey)
                RegisterForeignKey(foreignKey, tableName, ctx);
            return;
        }

        foreach (var constraint in addConstraint.Constraint.Value2.Constraints)
            RegisterOutOfLine(constraint, tableName, ctx);
    }

    private static void RegisterElements(
        IEnumerable<ISqlTableElement> elements,
        string tableName,
        OraToSnowContext ctx)
    {
        foreach (var element in elements)
        {
            // The first matching case wins, and elements that match none of these types are
            // skipped.
            switch (element)
            {
                case SqlColumnDefinition column:
                    RegisterColumn(column, tableName, ctx);
                    break;
                case OraOutOfLineConstraintProperty constraint:
                    RegisterOutOfLine(constraint.Item, tableName, ctx);
                    break;
                case OraForeignKeyConstraint foreignKey:
                    RegisterForeignKey(foreignKey, tableName, ctx);
                    break;
                case SqlTableConstraintDefinition tableConstraint:
                    RegisterTableConstraint(tableConstraint, tableName, ctx);
                    break;
            }
        }
    }

    private static void RegisterColumn(SqlColumnDefinition column, string tableName, OraToSnowContext ctx)
    {
        // A column with no options registers nothing.
        if (column.ColumnOptions == null)
            return;

        foreach (var option in column.ColumnOptions)
        {
            switch (option)
            {
                // Oracle inline constraints carry a state, so ClassifyInline can take DISABLE into
                // account. Every one is stored under the column's name.
                case OraColumnConstraintSequence sequence:
                    foreach (var constraint in sequence.ColumnConstraint)
                    {
                        RegisterDefinition(
                            constraint.ColumnConstraint.NameDefinition,
                            new OraDisabledConstraintDefinition(
                                ClassifyInline(constraint),
                                column.ColumnName),
                            tableName,
                            ctx);
                    }
                    break;
                // Plain ANSI column constraints have no state and are classified without it.
                case SqlColumnConstraint ansiConstraint:
                    RegisterDefinition(
                        ansiConstraint.NameDefinition,
                        new OraDisabledConstraintDefinition(
                            ClassifyAnsiColumnConstraint(ansiConstraint),
                            column.ColumnName),
                        tableName,
                        ctx);
                    break;
            }
        }
    }

    private static void RegisterOutOfLine(
        OraColumnOutOfLineConstraint constraint,
        string tableName,
        OraToSnowContext ctx)
    {
        // Out-of-line and table constraints are stored without a column, so Resolve never returns
        // a notNullColumn for them.
        RegisterDefinition(
            constraint.Constraint.ConstraintNameDefinition,
            new OraDisabledConstraintDefinition(
                ClassifyTableConstraint(constraint.Constraint.TableConstraint)),
            tableName,
            ctx);
    }

    private static void RegisterForeignKey(
        OraForeignKeyConstraint constraint,
        string tableName,
        OraToSnowContext ctx)
    {
        // A foreign key always maps to DropConstraint, whatever its state.
        RegisterDefinition(
            constraint.ConstraintName,
            new OraDisabledConstraintDefinition(OraDisabledConstraintRewrite.DropConstraint),
            tableName,
            ctx);
    }

    private static void RegisterTableConstraint(
        SqlTableConstraintDefinition constraint,
        string tableName,
        OraToSnowContext ctx)
    {
        RegisterDefinition(
            constraint.ConstraintNameDefinition,
            new OraDisabledConstraintDefinition(
                ClassifyTableConstraint(constraint.TableConstraint)),
            tableName,
            ctx);
    }

    /// <summary>
    /// Stores a definition under its constraint name, in the Internal name format that Resolve also
    /// uses. Constraints with no name, or a name that resolves to empty, are dropped.
    /// </summary>
    private static void RegisterDefinition(
        Zenletia.Common.AST.Option<SqlConstraintNameDefinition> nameDefinition,
        OraDisabledConstraintDefinition definition,
        string tableName,
        OraToSnowContext ctx)
    {
        if (!nameDefinition.HasValue)
            return;

        var name = nameDefinition.Value.Name.GetName(NameFormat.Internal);
        if (string.IsNullOrEmpty(name))
            return;

        // The per-table map is created on first use and compares constraint names ignoring case.
        if (!ctx.DisabledConstraintDefinitions.TryGetValue(tableName, out var constraints))
        {
            constraints = new Dictionary<string, OraDisabledConstraintDefinition>(StringComparer.OrdinalIgnoreCase);
            ctx.DisabledConstraintDefinitions[tableName] = constraints;
        }

        // A later definition with the same name replaces the earlier one, so the last statement
        // seen wins.
        constraints[name] = definition;
    }

    private static OraDisabledConstraintRewrite ClassifyInline(OraColumnInlineConstraint inline)
    {
        // An inline NOT NULL gives DropNotNull, unless its own state contains DISABLE, in which
        // case it gives Report. Every other inline constraint is classified by its constraint type
        // alone.
        if (inline.ColumnConstraint is SqlNullColumnConstraint nullConstraint
            && nullConstraint.Not.HasValue)
        {
            return HasDisable(inline.State)
                ? OraDisabledConstraintRewrite.Report
                : OraDisabledConstraintRewrite.DropNotNull;
        }

        return ClassifyColumnConstraint(inline.ColumnConstraint);
    }

    private static OraDisabledConstraintRewrite ClassifyAnsiColumnConstraint(SqlColumnConstraint constraint)
    {
        // An ANSI NOT NULL always gives DropNotNull. A NULL constraint without NOT falls through
        // and ends as Report.
        return constraint is SqlNullColumnConstraint nullConstraint
            && nullConstraint.Not.HasValue
                ? OraDisabledConstraintRewrite.DropNotNull
                : ClassifyColumnConstraint(constraint);
    }

    /// <summary>
    /// UNIQUE, CHECK and REFERENCES column constraints give DropConstraint, and any other kind
    /// gives Report.
    /// </summary>
    private static OraDisabledConstraintRewrite ClassifyColumnConstraint(SqlColumnConstraint constraint) => constraint switch
    {
        SqlUniqueColumnConstraint or SqlCheckColumnConstraint or SqlReferencesColumnConstraint
            => OraDisabledConstraintRewrite.DropConstraint,
        _ => OraDisabledConstraintRewrite.Report
    };

    /// <summary>
    /// Table-level UNIQUE, referential and CHECK constraints give DropConstraint, and anything else
    /// gives Report.
    /// </summary>
    private static OraDisabledConstraintRewrite ClassifyTableConstraint(SqlTableConstraint constraint) => constraint switch
    {
        SqlUniqueConstraintDefinition
            or SqlReferentialConstraintDefinition
            or SqlCheckConstraintDefinition => OraDisabledConstraintRewrite.DropConstraint,
        _ => OraDisabledConstraintRewrite.Report
    };

    /// <summary>
    /// Returns true if any state item is an ENABLE/DISABLE keyword whose text is DISABLE in any
    /// case. A missing state, or one holding only ENABLE, gives false.
    /// </summary>
    private static bool HasDisable(Zenletia.Common.AST.Option<OraConstraintState> state)
    {
        if (!state.HasValue)
            return false;

        foreach (var item in state.Value.Items)
        {
            if (item is OraConstraintStateEnableDisable enableDisable
                && enableDisable.EnableDisableKeyword.Text.Equals(
                    "DISABLE",
                    StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the last part of a dotted name. For example, the parts S, T give "T". An empty
    /// sequence gives an empty string, which the callers treat as "no table".
    /// </summary>
    private static string UnqualifiedTableName(Zenletia.Common.AST.Sequence<SqlName, SqlComma> names)
    {
        return names.Count == 0
            ? string.Empty
            : names[names.Count - 1].GetName(NameFormat.Simple);
    }
}
