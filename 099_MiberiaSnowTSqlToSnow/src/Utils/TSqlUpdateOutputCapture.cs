/*
 * Rewrites a T-SQL UPDATE that has a single OUTPUT INTO clause into four statements. The first
 * copies the key columns and referenced deleted columns of the affected rows into a pre-image
 * table. The second is the UPDATE without its OUTPUT clause. The third inserts the OUTPUT values
 * into the INTO target by joining the pre-image back to the updated table on the keys. The fourth
 * drops the pre-image table. ReadProfile is the single gate both public methods use, so
 * IsRewritable and BuildStatements accept the same statements.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Snow.TSqlToSnow.Utils;

[Export(typeof(ITSqlUpdateOutputCapture))]
public class TSqlUpdateOutputCapture : ITSqlUpdateOutputCapture
{
    /// <summary>
    /// Name of the pre-image table that BuildPreImage creates, the join reads, and the last
    /// statement drops.
    /// </summary>
    const string PreImageTable = "UPDATE_OUT";
    /// <summary>
    /// Pre-image columns are numbered from 1 by their position in the captured list, giving
    /// DELETED_1, DELETED_2 and so on.
    /// </summary>
    const string PreImageColumnPrefix = "DELETED_";

    /// <summary>
    /// Every column and table name comparison in this class goes through this comparer, so name
    /// matching follows the T-SQL symbol key rules rather than ordinal string equality.
    /// </summary>
    static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

    readonly ITSqlTableNameConverter tableNameConverter;
    readonly TSqlToSnowNameTransformer nameTransformer;
    readonly SqlEmit sql = SqlEmit.Instance;

    /// <summary>
    /// Facts read from the pristine statement. NullableKeys runs parallel to KeyColumns, one flag
    /// per key, and picks the comparison used for that key in the join.
    /// </summary>
    sealed record UpdateCaptureProfile(
        TSqlOutputIntoTarget Target,
        List<TSqlOutputItem> Items,
        IReadOnlyList<string> KeyColumns,
        List<bool> NullableKeys);

    [ImportingConstructor]
    public TSqlUpdateOutputCapture(
        ITSqlTableNameConverter tableNameConverter,
        TSqlToSnowNameTransformer nameTransformer)
    {
        this.tableNameConverter = tableNameConverter;
        this.nameTransformer = nameTransformer;
    }

    /// <summary>
    /// The check is shared with BuildStatements, so a true result means that method can still
    /// return null only if the converted statement's target is not a single name.
    /// </summary>
    public bool IsRewritable(TSqlUpdateStatement node, TSqlToSnowContext ctx)
    {
        return ReadProfile(node, ctx) is not null;
    }

    public ISqlTopLevelStatement[] BuildStatements(
        TSqlUpdateStatement pristine,
        SqlUpdateStatement converted,
        TSqlToSnowContext ctx)
    {
        var profile = ReadProfile(pristine, ctx);
        // The converted statement is checked again because BuildStatements reads its target name,
        // alias and options, not those of the pristine tree.
        if (profile is null || converted.TargetTable.Count != 1 ||
            converted.TargetTable.First is not SqlUpdateTargetName { NameTarget: { } targetName })
        {
            return null;
        }

        SqlName alias = null;
        if (converted.AsCorrelationName is { CorrelationName.HasValue: true } correlation)
        {
            alias = correlation.CorrelationName.Value;
        }
        // Column references use the alias when one exists, because once a table is aliased the
        // bare table name can no longer qualify its columns.
        var qualifier = alias ?? targetName;
        var fromClause = converted.UpdateOptions.OfType<SqlUpdateFromOption>()
            .FirstOrDefault()?.FromClause;
        var whereClause = converted.UpdateOptions.OfType<SqlUpdateWhereOption>()
            .FirstOrDefault()?.WhereClause;

        // Keys come first, so key i is always at pre-image index i, which the key join relies on.
        // Deleted columns that are already keys are not added twice. For example, keys [Id] with
        // deleted Name and Id give [Id, Name], stored as DELETED_1 and DELETED_2.
        var captured = new List<string>(profile.KeyColumns);
        foreach (var item in profile.Items.Where(item => item.Kind == TSqlOutputItemKind.DeletedColumn))
        {
            var name = ColumnName(item);
            if (!captured.Any(column => NameComparer.Equals(column, name)))
            {
                captured.Add(name);
            }
        }

        var preImage = BuildPreImage(
            captured, targetName, alias, qualifier, fromClause, whereClause);

        // Only the OUTPUT clause option is removed; the FROM, WHERE and other options stay, so the
        // UPDATE still touches the same rows.
        var update = converted.Copy(
            null, null, null,
            Sequence.Create(converted.UpdateOptions.Where(
                option => option is not TSqlUpdateOutputClauseOption).ToList()),
            ctx);

        var outputColumns = new List<SqlExpr>();
        foreach (var item in profile.Items)
        {
            switch (item.Kind)
            {
                // A deleted value is read from the pre-image at the index it was captured under;
                // in the example above, deleted.Name becomes UPDATE_OUT.DELETED_2.
                case TSqlOutputItemKind.DeletedColumn:
                    var name = ColumnName(item);
                    outputColumns.Add(PreImageColumn(
                        captured.FindIndex(column => NameComparer.Equals(column, name))));
                    break;
                // Inserted values are read from the target table itself, which is correct only
                // because the insert runs after the update.
                case TSqlOutputItemKind.InsertedColumn:
                    outputColumns.Add(Column(qualifier, ColumnName(item)));
                    break;
                default:
                    outputColumns.Add(item.Value);
                    break;
            }
        }

        // Keys are ANDed in order and paired by index with the pre-image columns. ReadProfile
        // guarantees at least one key, so index 0 always exists.
        var keyMatch = KeyEquality(
            Column(qualifier, profile.KeyColumns[0]),
            PreImageColumn(0),
            profile.NullableKeys[0]);
        for (var index = 1; index < profile.KeyColumns.Count; index++)
        {
            var next = KeyEquality(
                Column(qualifier, profile.KeyColumns[index]),
                PreImageColumn(index),
                profile.NullableKeys[index]);
            keyMatch = sql.And(keyMatch, next);
        }
        var select = sql.Select(
            sql.SelectBody(
                null,
                outputColumns,
                new List<SqlSelectBodyClause>
                {
                    sql.FromClause(true, new List<SqlFromElement>
                    {
                        sql.TableOrQueryFactor(PreImageName()),
                        TargetFactor(targetName, alias)
                    }),
                    sql.WhereClause(keyMatch)
                }));

        var insert = BuildInsert(profile.Target, select, ctx);

        // The order matters: the pre-image must be taken before the update changes the rows, and
        // the insert must run after it so that it sees the new values.
        return
        [
            preImage,
            update,
            insert,
            TSqlOutputCaptureStatementBuilder.DropIfExists(PreImageName())
        ];
    }

    static UpdateCaptureProfile ReadProfile(TSqlUpdateStatement node, TSqlToSnowContext ctx)
    {
        // A TOP clause is rejected, as is any target other than a single named table.
        if (node is null or
            { TopClause.HasValue: true } ||
            !TSqlDecorations.GetDmlOutputUnitAdmitsCapture(node, ctx.ItemInstance) ||
            node.TargetTable.Count != 1 ||
            node.TargetTable.First is not SqlUpdateTargetName { NameTarget: { } targetName })
        {
            return null;
        }
        var options = node.UpdateOptions.OfType<TSqlUpdateOutputClauseOption>().ToList();
        if (options.Count != 1 ||
            TSqlOutputClauseReader.ReadIntoTarget(options[0].OutputClause) is not { } target)
        {
            return null;
        }

        var outputClause = options[0].OutputClause;
        // ReadItem can return something other than a TSqlOutputItem. The count comparison below
        // rejects the statement if any item could not be read.
        var items = outputClause.ColumnList.Select(TSqlOutputClauseReader.ReadItem)
            .OfType<TSqlOutputItem>().ToList();
        if (items.Count == 0 || items.Count != outputClause.ColumnList.Count)
        {
            return null;
        }

        var keyColumns = TSqlDecorations.GetDmlOutputKeyColumns(node, ctx.ItemInstance);
        // If the update changed a key column, the post-update join could not find the matching
        // pre-image rows.
        if (keyColumns is not { Count: > 0 } || !AssignsOnlyNonKeyColumns(node, keyColumns))
        {
            return null;
        }
        var facts = TSqlDecorations.GetDmlOutputSourceProfile(node, ctx.ItemInstance);
        if (facts is null)
        {
            return null;
        }

        var intoName = target.Table.GetName(NameFormat.PlainName);
        // An INTO target that is also the updated table or one of the FROM tables would be read
        // and written by the same rewrite, so it is refused.
        if (NameComparer.Equals(intoName, targetName.GetName(NameFormat.PlainName)) ||
            facts.FromTables.Any(table => NameComparer.Equals(intoName, table)))
        {
            return null;
        }
        // If the updated table appears more than once in FROM, it would be unclear which instance
        // the update targets.
        if (facts.FromTables.Count(table => NameComparer.Equals(table, facts.UpdatedTable)) > 1)
        {
            return null;
        }
        // When there is no column list, the insert relies on position, so the target must take
        // exactly one value per output item.
        if (target.Columns.Count == 0 &&
           !TSqlOutputClauseReader.TakesEveryValueByPosition(target.Table, items.Count, ctx))
        {
            return null;
        }
        if (facts.HasCurrentOf)
        {
            return null;
        }
        var nullableKeyColumns = TSqlDecorations.GetDmlOutputNullableKeyColumns(
            node, ctx.ItemInstance);
        // One flag per key, in key order. A key listed as nullable gets the null-safe comparison
        // in KeyEquality.
        var nullableKeys = keyColumns.Select(key => nullableKeyColumns.Any(
            column => NameComparer.Equals(column, key))).ToList();

        return new UpdateCaptureProfile(target, items, keyColumns, nullableKeys);
    }

    static string ColumnName(TSqlOutputItem item)
    {
        return item.Value is TSqlSingleNameExpr name ? name.GetName(NameFormat.PlainName) : string.Empty;
    }

    /// <summary>
    /// Returns false for any SET element that is not a named column assignment, for any assignment
    /// to a variable (an '@' name), and for any assignment to a key column.
    /// </summary>
    static bool AssignsOnlyNonKeyColumns(
        TSqlUpdateStatement node,
        IReadOnlyList<string> keyColumns)
    {
        foreach (var element in node.SetClause.SetClauseList)
        {
            if (element is not TSqlUpdateSetExprElement { Name: { } name })
            {
                return false;
            }
            var column = LastPart(name).GetName(NameFormat.PlainName);
            if (column.StartsWith('@') || keyColumns.Any(key => NameComparer.Equals(key, column)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Follows the right side of dotted names, so a multi-part name such as schema.table.column
    /// compares as just column.
    /// </summary>
    static SqlName LastPart(SqlName name)
    {
        return name is SqlDotName dotName ? LastPart(dotName.Right) : name;
    }

    ISqlTopLevelStatement BuildPreImage(
        List<string> captured,
        SqlName targetName,
        SqlName alias,
        SqlName qualifier,
        SqlFromClause fromClause,
        SqlWhereClause whereClause)
    {
        // Each captured column is aliased to its positional pre-image name, so the same index can
        // be used later to read it back.
        var columns = new List<SqlExpr>();
        for (var index = 0; index < captured.Count; index++)
        {
            columns.Add(sql.ExprAlias(
                Column(qualifier, captured[index]),
                sql.AsClause(PreImageColumnName(index), true)));
        }

        // The target comes first, followed by the original FROM tables and WHERE clause. The
        // pre-image therefore selects the same rows the update will change.
        var tables = new List<SqlFromElement> { TargetFactor(targetName, alias) };
        if (fromClause is not null)
        {
            tables.AddRange(fromClause.Tables);
        }
        var bodyClauses = new List<SqlSelectBodyClause>
        {
            sql.FromClause(true, tables)
        };
        if (whereClause is not null)
        {
            bodyClauses.Add(whereClause);
        }

        // DISTINCT removes duplicate target rows produced by joins in the FROM tables, so each
        // captured key set appears only once.
        var body = sql.SelectBody(
            new List<ISqlSelectBodyStartOption> { sql.SetQuantifierDistinct() }, columns, bodyClauses);
        var select = sql.Select(body);
        return TSqlOutputCaptureStatementBuilder.CreateTemporaryTableAs(PreImageName(), select);
    }

    SqlInsertStatement BuildInsert(TSqlOutputIntoTarget target, SqlSelect select, TSqlToSnowContext ctx)
    {
        // An empty INTO column list produces an empty list here, which leaves the insert to fill
        // the target by position.
        var columns = target.Columns.Select(column => nameTransformer.Transform(column)
            .ToNameExpr()).Cast<SqlExpr>().ToList();
        return TSqlOutputCaptureStatementBuilder.InsertSelect(
            tableNameConverter.Convert(target.Table, ctx, false), columns, select);
    }

    SqlExpr KeyEquality(SqlExpr targetColumn, SqlExpr preImageColumn, bool nullable)
    {
        if (!nullable)
        {
            return sql.Eql(targetColumn, preImageColumn);
        }
        // A key that may be NULL uses EQUAL_NULL instead of '=', because '=' never matches NULL to
        // NULL and those rows would drop out of the output.
        return sql.FunctionExpr(
            sql.SingleNameExpr(sql.Ident("EQUAL_NULL")),
            sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
            {
                sql.Argument(targetColumn),
                sql.Argument(preImageColumn)
            })));
    }

    SqlFromElement TargetFactor(SqlName targetName, SqlName alias)
    {
        if (alias is null)
        {
            return sql.TableOrQueryFactor(targetName);
        }
        return sql.TableOrQueryFactor(
            targetName,
            Sequence.Create<ISqlTableFactorOption>(new List<ISqlTableFactorOption>
            {
                sql.AsCorrelationName(false, alias)
            }));
    }

    SqlExpr Column(SqlName qualifier, string column)
    {
        // The column name goes through the same name transformer as the rest of the converted
        // statement, so it matches how the target's columns are named after conversion.
        var name = nameTransformer.Transform(sql.SimpleName(sql.Ident(column)));
        return sql.DotName(qualifier, name).ToNameExpr();
    }

    SqlExpr PreImageColumn(int index)
    {
        return sql.DotName(PreImageName(), PreImageColumnName(index)).ToNameExpr();
    }

    SqlSimpleName PreImageColumnName(int index)
    {
        return sql.SimpleName(sql.Ident($"{PreImageColumnPrefix}{index + 1}"));
    }

    SqlSimpleName PreImageName()
    {
        return sql.SimpleName(sql.Ident(PreImageTable));
    }
}
