/*
 * Holds the outcome of planning a PostgreSQL INSERT ... ON CONFLICT translation: the inserted
 * column names, where the conflict-key columns sit among them, two generated helper names and
 * whether the update part reads a subquery. The nested serializer writes the five values in a
 * fixed order and rebuilds the plan through the constructor in that same order. The static helpers
 * recognise references to the "excluded" pseudo-table by comparing symbol keys rather than raw
 * strings.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Constants;

namespace Miberia.Snow.PgToSnow;

/// <summary>Whole-statement PostgreSQL ON CONFLICT translation.</summary>
public sealed class PgInsertOnConflictPlan
{
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    sealed class PgInsertOnConflictPlanSerializer : SerializerDelegate<PgInsertOnConflictPlan>
    {
        public override long Key { get { return 639288288000001001L; } }
        protected override PgInsertOnConflictPlan CreateObject(SerializerContext ctx)
        {
            // These reads must follow the order used in Serialize, because values are matched by
            // position and a change on one side assigns them to the wrong parameters.
            var insertColumns = ((List<string>)ctx.Read()!);
            var keyPositions = ((List<int>)ctx.Read()!);
            var rowsName = ((string)ctx.Read()!);
            var ordinalName = ((string)ctx.Read()!);
            var readsSubquery = ((bool)ctx.Read()!);
            return new(insertColumns, keyPositions, rowsName, ordinalName, readsSubquery);
        }
        protected override void Serialize(PgInsertOnConflictPlan node, SerializerContext ctx)
        {
            // ToList turns the read-only lists into List instances so the casts to List<string>
            // and List<int> in CreateObject succeed.
            ctx.Write(node.InsertColumns.ToList());
            ctx.Write(node.KeyPositions.ToList());
            ctx.Write(node.RowsName);
            ctx.Write(node.OrdinalName);
            ctx.Write(node.ReadsSubquery);
        }
        /// <summary>
        /// Left empty because CreateObject already sets every value through the constructor, and
        /// the properties are get-only.
        /// </summary>
        protected override void Deserialize(PgInsertOnConflictPlan node, SerializerContext ctx)
        {
        }
    }
    public const string ExcludedName = "excluded";
    public PgInsertOnConflictPlan(IReadOnlyList<string> insertColumns,
                                  IReadOnlyList<int> keyPositions,
                                  string rowsName,
                                  string ordinalName,
                                  bool readsSubquery)
    {
        InsertColumns = insertColumns;
        KeyPositions = keyPositions;
        RowsName = rowsName;
        OrdinalName = ordinalName;
        ReadsSubquery = readsSubquery;
    }

    public IReadOnlyList<string> InsertColumns { get; }
    /// <summary>
    /// Indexes into InsertColumns, one for each conflict-key column, in key order.
    /// </summary>
    public IReadOnlyList<int> KeyPositions { get; }
    public string RowsName { get; }
    public string OrdinalName { get; }
    public bool ReadsSubquery { get; }

    /// <summary>
    /// Matches only a two-part name whose first part has the same key as "excluded". For example,
    /// excluded.price sets column to "price" and returns true, while a bare name returns false and
    /// leaves column empty.
    /// </summary>
    public static bool IsExcludedReference(SqlExprName name, SqlSymbolKeyFactory keyFactory, out string column)
    {
        column = string.Empty;
        if (name is SqlQualifiedNameExpr { Left: SqlSingleNameExpr table,
                                            Right: SqlSingleNameExpr columnExpr } &&
            IsExcludedName(table.GetName(NameFormat.SimpleQualified), keyFactory))
        {
            column = columnExpr.GetName(NameFormat.Normalized);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Comparing factory keys makes the match follow the factory's case and quoting rules.
    /// </summary>
    public static bool IsExcludedName(string name, SqlSymbolKeyFactory keyFactory)
        => Equals(keyFactory.CreateKey(name), keyFactory.CreateKey(ExcludedName));
}
