/*
 * Turns a recognized CHECKIDENT RESEED into two Snowflake statements: a sequence that starts one
 * past the seed, and a CREATE OR REPLACE TABLE ... AS SELECT that rebuilds the table so its
 * identity column defaults to that sequence's NEXTVAL. TryBuild goes ahead only when the table
 * name is a plain identifier, the table symbol resolves with exactly one identity column, every
 * column can be re-declared, and the seed is an integer literal or an integral expression inside a
 * script node. Any rejection returns false with an empty statement list. The sequence is emitted
 * before the table because the rebuilt column's default refers to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Builds the Snowflake sequence and replacement table DDL that emulates
/// Transact-SQL CHECKIDENT ... RESEED.
/// </summary>
public static class TSqlCheckIdentReseedRewriteBuilder
{
    private const string SequenceSuffix = "_seq";
    private const string NextVal = "NEXTVAL";
    /// <summary>
    /// Fragments of the dynamic CREATE SEQUENCE text in BuildDynamicSequence; the computed start
    /// value is placed between the START WITH head and the INCREMENT BY tail.
    /// </summary>
    private const string CreateSequenceTextHead = "CREATE OR REPLACE SEQUENCE ";
    private const string StartWithTextHead = " START WITH ";
    private const string IncrementByTextTail = " INCREMENT BY 1";

    /// <summary>
    /// Constraint flags that the rebuilt column definition can carry; IsReproducible rejects a
    /// column with any flag outside this mask.
    /// </summary>
    private const SqlConstraintType ReproducibleConstraints
        = SqlConstraintType.Null
            | SqlConstraintType.PrimaryKey
            | SqlConstraintType.Check
            | SqlConstraintType.Default
            | SqlConstraintType.Identity;

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Builds the statements that replace the originating CHECKIDENT DBCC.
    /// </summary>
    /// <param name="reseed">The recognized checkident reseed target.</param>
    /// <param name="emittedSeed">The source seed expression already converted by the AnsiToSnow engine.</param>
    /// <param name="dataTypeMapper">The object that maps source data types to SnowFlake data types.</param>
    /// <param name="ctx">The active transformation context.</param>
    /// <param name="statements">The statements that implement the observable reseed behavior.</param>
    /// <returns>True when all source columns and properties are reproducible.</returns>
    public static bool TryBuild(
        TSqlCheckIdentReseed reseed,
        SqlExpr? emittedSeed,
        ISqlDataTypeMapper dataTypeMapper,
        TSqlToSnowContext ctx,
        out List<ISqlStatement> statements)
    {
        // Assigned first so that every false return leaves the caller with an empty list.
        statements = [];

        // The name is spliced into the sequence name and into raw dynamic SQL text, so only names
        // like Orders or _t1 pass; dbo.Orders or a name with spaces returns false.
        if (!IsSingleUnquotedIdentifier(reseed.TableName))
        {
            return false;
        }

        ITableSymbol? table = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(reseed.TableName);
        if (table is null || !TryFindIdentityColumn(table, out string identityColumn))
        {
            return false;
        }

        // Example: table Orders with identity column OrderId gives the sequence
        // Orders_OrderId_seq.
        string sequenceName = reseed.TableName + "_" + identityColumn + SequenceSuffix;
        // Columns are planned before the sequence is built, and both must succeed before anything
        // is added to the list.
        if (!TryPlanColumns(table, identityColumn, sequenceName, dataTypeMapper, ctx, out List<TSqlCheckIdentColumnPlan> columns)
            || !TryBuildSequenceStep(sequenceName, reseed.Seed, emittedSeed, ctx, out ISqlStatement? sequenceStep))
        {
            return false;
        }

        statements.Add(sequenceStep);
        statements.Add(BuildTableRecreate(reseed.TableName, columns));
        return true;
    }

    private static bool TryBuildSequenceStep(string sequenceName, SqlExpr sourceSeed, SqlExpr? emittedSeed, TSqlToSnowContext ctx,
        out ISqlStatement? sequenceStep)
    {
        // A literal seed yields a fixed start one past it: RESEED 100 gives START WITH 101.
        if (TryReadSeed(sourceSeed, out long currentValue))
        {
            sequenceStep = BuildSequence(sequenceName, currentValue + 1);
            return true;
        }

        // A non-literal seed needs an integral type and Snowflake Scripting output inside a script
        // node, because the sequence text is built and run with EXECUTE IMMEDIATE.
        if (emittedSeed is not null && IsIntegralSeed(sourceSeed, ctx) &&
            ctx.ShouldMigrateToSnowScript && ctx.IsInsideScriptNode())
        {
            sequenceStep = BuildDynamicSequence(sequenceName, emittedSeed);
            return true;
        }

        sequenceStep = null;
        return false;
    }

    private static SfCreateSequence BuildSequence(string sequenceName, long start)
    {
        SqlSequenceGeneratorStartWithOption startOption = Sql.SequenceGeneratorStartWithOption(
            Sql.SequenceGeneratorStartValue(
                Sql.SignedNumericLiteral(Sql.Literal(start.ToString(CultureInfo.InvariantCulture)))));
        SqlSequenceGeneratorIncrementByOption incrementOption = Sql.SequenceGeneratorIncrementByOption(
            Sql.SequenceGeneratorIncrement(Sql.SignedNumericLiteral(Sql.Literal("1"))));
        return Sf.CreateSequence(Sql.SimpleName(Sql.Ident(sequenceName)), Sql.OrReplace(), options: [startOption, incrementOption]);
    }

    private static SqlExecute BuildDynamicSequence(string sequenceName, SqlExpr seed)
    {
        // Concatenates the head text, the parenthesized seed + 1, and the increment tail. For a
        // seed of 41 the executed text has START WITH 42; the parentheses make the addition happen
        // before the concatenation.
        SqlLiteralExpr createTextHead = Sql.LiteralExpr(CreateSequenceTextHead + sequenceName + StartWithTextHead);
        SqlExpr nextSeed = Sql.Plus(seed, Sql.LiteralExpr(Sql.Literal("1")));
        SqlParenthesizedExpr nextSeedExpression = Sql.ParenthesizedExpr([nextSeed]);
        SqlConcatenation expression = Sql.Concatenation(
            Sql.Concatenation(createTextHead, nextSeedExpression),
            Sql.LiteralExpr(IncrementByTextTail));
        return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(expression));
    }

    private static bool IsIntegralSeed(SqlExpr seed, TSqlToSnowContext ctx)
    {
        IAnsiSymbolResolver? resolver = ctx.SymbolResolver;
        if (resolver is null)
        {
            return false;
        }

        // Adapts the resolver to the delegate shape that the type solver expects.
        ISymbol? symbolResolver(ISymbolKey key) => resolver.GetSymbol(key);
        SqlType? type = TSqlTypeSolver.Instance.GetType(seed, symbolResolver)?.Value;
        // Returns false when no type can be determined, so the dynamic path is not taken.
        return type is SqlType.Bit or SqlType.Int or SqlType.Bigint or SqlType.ExactNumeric;
    }

    /// <summary>
    /// Definitions and the select list come from the same plan in the same order, so each selected
    /// column of the old table feeds the matching column of the replacement.
    /// </summary>
    private static SqlCreateTable BuildTableRecreate(string tableName, List<TSqlCheckIdentColumnPlan> columns)
    {
        var definitions = new List<ISqlTableElement>();
        var selectExpressions = new List<SqlExpr>();
        foreach (TSqlCheckIdentColumnPlan column in columns)
        {
            definitions.Add(Sql.ColumnDefinition(
                Sql.SimpleName(Sql.Ident(column.Name)),
                column.DataType,
                [.. column.Options]));
            selectExpressions.Add(Sql.SingleNameExpr(Sql.Ident(column.Name)));
        }

        // Shape is CREATE OR REPLACE TABLE t (column definitions) AS SELECT c1, c2, ... FROM t,
        // which copies the existing rows into the new definition.
        return Sql.CreateTable(
            Sql.CreateTableStart(Sql.OrReplace()),
            Sql.SimpleName(Sql.Ident(tableName)),
            tableContentsSource: Sql.TableElementList(definitions),
            createTableOptions:
            [
                Sql.AsSubqueryClause(Sql.SubQuery(Sql.Select(Sql.SelectBody(columns: Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(selectExpressions.ToArray()),
                    selectBodyClauses: [Sql.FromClause(tables: Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(Sql.TableOrQueryFactor(Sql.SimpleName(Sql.Ident(tableName)))))]))))
            ]);
    }

    /// <summary>
    /// Scans every column and skips names that do not resolve to a column symbol; returns false
    /// when no column or more than one column carries the Identity flag.
    /// </summary>
    private static bool TryFindIdentityColumn(ITableSymbol table, out string identityColumn)
    {
        identityColumn = string.Empty;
        IImmutableList<string>? names = table.TypeElementNameList;
        if (names is null || names.Count == 0)
        {
            return false;
        }

        foreach (string name in names)
        {
            if (table.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) is not IColumnSymbol column)
            {
                continue;
            }

            if ((column.ConstraintTypes & SqlConstraintType.Identity) == 0)
            {
                continue;
            }

            if (identityColumn.Length > 0)
            {
                return false; // Ambiguous: more than one identity column.
            }

            identityColumn = name;
        }

        return identityColumn.Length > 0;
    }

    private static bool TryPlanColumns(ITableSymbol table, string identityColumn, string sequenceName,
        ISqlDataTypeMapper dataTypeMapper, TSqlToSnowContext ctx, out List<TSqlCheckIdentColumnPlan> columns)
    {
        columns = [];
        IImmutableList<string>? names = table.TypeElementNameList;
        // Table-level checks, indexes and composite primary keys are rejected because the rebuild
        // emits only column-level constraints.
        if (names is null || names.Count == 0 ||
            table.TableChecks is { Count: > 0 } ||
            table.Indexes is { Count: > 0 } ||
            table.PrimaryKeyColumns is { Count: > 1 })
        {
            return false;
        }

        foreach (string name in names)
        {
            // A single unresolved, non-reproducible or unmappable column rejects the whole table,
            // leaving a partial plan behind.
            if (table.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) is not IColumnSymbol column ||
                !IsReproducible(column) ||
                dataTypeMapper.Transform(Utils.TSqlTableValuedParameterFlattenBuilder.AstType(column.Type), ctx, false) is not SqlDataType dataType)
            {
                return false;
            }

            // Compared case-insensitively, so an identity name that differs in case from the
            // listed column name still matches.
            bool isIdentity = string.Equals(name, identityColumn, StringComparison.OrdinalIgnoreCase);
            columns.Add(new TSqlCheckIdentColumnPlan(name, dataType,
                BuildColumnOptions(column, isIdentity, sequenceName)));
        }

        return true;
    }

    private static List<ISqlColumnDefinitionOption> BuildColumnOptions(IColumnSymbol column, bool isIdentity,
        string sequenceName)
    {
        var options = new List<ISqlColumnDefinitionOption>();
        if (isIdentity)
        {
            // The identity column gets DEFAULT sequence.NEXTVAL in place of any default it had.
            options.Add(Sql.DefaultColumnConstraint(
                default(SqlConstraintNameDefinition?),
                Sql.DefaultClause(Sql.DefaultOptionExpression(
                    Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(Sql.Ident(sequenceName)),
                        Sql.SingleNameExpr(Sql.Ident(NextVal)))))));
        }
        else if (column.DefaultExpressionValue is SqlExpr defaultExpression)
        {
            options.Add(Sql.DefaultColumnConstraint(
                default(SqlConstraintNameDefinition?),
                Sql.DefaultClause(Sql.DefaultOptionExpression(defaultExpression))));
        }

        // A column carrying the Null flag is emitted with NOT NULL.
        if ((column.ConstraintTypes & SqlConstraintType.Null) != 0)
        {
            options.Add(Sql.NullColumnConstraint(default(SqlConstraintNameDefinition?), Sql.NotKeyword()));
        }

        // Emitted as a column-level PRIMARY KEY; TryPlanColumns has already ruled out composite
        // keys.
        if (column.IsPrimaryKey)
        {
            options.Add(Sql.UniqueColumnConstraint(Sql.PrimaryKey()));
        }

        return options;
    }

    private static bool IsReproducible(IColumnSymbol column)
    {
        // Rejects columns with no type, flags outside the mask, check predicates, foreign keys,
        // enumerated domains or a column format.
        if (column.Type is null || (column.ConstraintTypes & ~ReproducibleConstraints) != 0 ||
            column.CheckPredicate is not null || column.ForeignKeyReferencedTable is not null ||
            column.EnumDomainValues is { Count: > 0 } || !string.IsNullOrEmpty(column.ColumnFormatValue))
        {
            return false;
        }

        // Masking keeps only Default and Identity. Default alone requires a literal default;
        // Default with Identity, or neither flag, passes. For example, a Default-only column with
        // a function-call default fails here.
        return (column.ConstraintTypes & (SqlConstraintType.Default | SqlConstraintType.Identity)) != SqlConstraintType.Default
            || column.DefaultExpressionValue is SqlLiteralExpr;
    }

    /// <summary>
    /// The first character must be a letter or underscore and the rest letters, digits or
    /// underscores. char.IsLetter also accepts non-ASCII letters.
    /// </summary>
    private static bool IsSingleUnquotedIdentifier(string tableName) =>
        tableName.Length > 0
        && (tableName[0] == '_' || char.IsLetter(tableName[0]))
        && tableName.All(character => character == '_' || char.IsLetterOrDigit(character));

    private static bool TryReadSeed(SqlExpr seed, out long value)
    {
        value = 0;
        // NumberStyles.None rejects signs, decimal points and whitespace, so text such as 10.5
        // fails here and the seed falls to the dynamic path. A Decimal or Numeric literal is
        // accepted only when its text is all digits.
        return seed is SqlLiteralExpr { Literal: { } literal } &&
            literal.Kind is LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Numeric &&
            long.TryParse(literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
    }
}
