/*
 * Translates the T-SQL OBJECTPROPERTY properties IsTable, IsUserTable, IsView and
 * TableHasPrimaryKey into a CASE expression that queries INFORMATION_SCHEMA views. Callers check
 * Maps first; Build then sends the property to the type check or the primary-key check. Both build
 * EXISTS subqueries from equality conditions on schema and name, then pass a "does not apply"
 * predicate and a "holds" predicate to Decide, which yields NULL, 1 or 0. A missing schema is
 * matched against CURRENT_SCHEMA(), and names are emitted as quoted string literals. No state is
 * kept between calls.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

public static class TSqlObjectPropertyMetadataSql
{
    /// <summary>
    /// Compared case-insensitively by both Maps and Build, so "tablehasprimarykey" is also
    /// answered.
    /// </summary>
    public const string TableHasPrimaryKey = "TableHasPrimaryKey";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private const string InformationSchema = "INFORMATION_SCHEMA";
    private const string TablesView = "TABLES";
    private const string ProceduresView = "PROCEDURES";
    private const string FunctionsView = "FUNCTIONS";
    private const string SequencesView = "SEQUENCES";
    private const string TableConstraintsView = "TABLE_CONSTRAINTS";
    private const string TableSchemaColumn = "TABLE_SCHEMA";
    private const string TableNameColumn = "TABLE_NAME";
    private const string ProcedureSchemaColumn = "PROCEDURE_SCHEMA";
    private const string ProcedureNameColumn = "PROCEDURE_NAME";
    private const string FunctionSchemaColumn = "FUNCTION_SCHEMA";
    private const string FunctionNameColumn = "FUNCTION_NAME";
    private const string SequenceSchemaColumn = "SEQUENCE_SCHEMA";
    private const string SequenceNameColumn = "SEQUENCE_NAME";
    private const string TableTypeColumn = "TABLE_TYPE";
    private const string ConstraintTypeColumn = "CONSTRAINT_TYPE";
    private const string BaseTableType = "BASE TABLE";
    private const string ViewType = "VIEW";
    private const string PrimaryKeyConstraint = "PRIMARY KEY";

    /// <summary>
    /// Every view where a named object can be found, each with its own schema and name columns; the
    /// type check treats an object absent from all four as nonexistent.
    /// </summary>
    private static readonly (string View, string SchemaColumn, string NameColumn)[] ObjectCatalogs =
    [
        (TablesView, TableSchemaColumn, TableNameColumn),
        (ProceduresView, ProcedureSchemaColumn, ProcedureNameColumn),
        (FunctionsView, FunctionSchemaColumn, FunctionNameColumn),
        (SequencesView, SequenceSchemaColumn, SequenceNameColumn)
    ];

    /// <summary>
    /// Maps each type property to the TABLE_TYPE value it requires; IsTable and IsUserTable both
    /// require 'BASE TABLE'.
    /// </summary>
    private static readonly FrozenDictionary<string, string> TypeCheckProperties =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["IsTable"] = BaseTableType,
            ["IsUserTable"] = BaseTableType,
            ["IsView"] = ViewType
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Whether OBJECTPROPERTY names a property this class can answer.
    /// </summary>
    public static bool Maps(string propertyName)
    {
        // Returning early keeps a null or empty name away from the dictionary lookup.
        if (string.IsNullOrEmpty(propertyName))
        {
            return false;
        }
        return TypeCheckProperties.ContainsKey(propertyName)
            || propertyName.Equals(TableHasPrimaryKey, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns null for any property that Maps would reject, so the caller can keep the call
    /// unchanged.
    /// </summary>
    public static SqlExpr? Build(string propertyName, string? schemaName, string objectName)
    {
        if (TypeCheckProperties.TryGetValue(propertyName, out var tableType))
        {
            return BuildTypeCheck(schemaName, objectName, tableType);
        }
        if (propertyName.Equals(TableHasPrimaryKey, StringComparison.OrdinalIgnoreCase))
        {
            return BuildPrimaryKeyCheck(schemaName, objectName);
        }
        return null;
    }

    private static SqlExpr BuildTypeCheck(string? schemaName, string objectName, string tableType)
    {
        // An object found in none of the catalogs gives NULL; otherwise the table type decides.
        List<SqlExpr> operandDoesNotApply = new();
        // Adds one NOT EXISTS per catalog. A procedure name makes the AND false, and the TABLES
        // check then fails, so IsTable of a procedure gives 0 rather than NULL.
        foreach (var catalog in ObjectCatalogs)
        {
            operandDoesNotApply.Add(Sql.Not(Present(catalog, schemaName, objectName)));
        }

        // A TABLES row with the same schema and name whose TABLE_TYPE equals the type the property
        // requires.
        var matchesType = Conditions(TableSchemaColumn, TableNameColumn, schemaName, objectName);
        matchesType.Add(Sql.Eql(Sql.SingleNameExpr(TableTypeColumn), StringLiteral(tableType)));

        return Decide(AndAll(operandDoesNotApply), Exists(TablesView, matchesType));
    }

    private static SqlExpr BuildPrimaryKeyCheck(string? schemaName, string objectName)
    {
        // Anything but a base table gives NULL; a table answers by whether it has a primary key.
        var isTable = Conditions(TableSchemaColumn, TableNameColumn, schemaName, objectName);
        isTable.Add(Sql.Eql(Sql.SingleNameExpr(TableTypeColumn), StringLiteral(BaseTableType)));

        // TABLE_CONSTRAINTS uses the same TABLE_SCHEMA and TABLE_NAME column names as TABLES, so
        // the same constants serve both views.
        var hasPrimaryKey = Conditions(TableSchemaColumn, TableNameColumn, schemaName, objectName);
        hasPrimaryKey.Add(Sql.Eql(Sql.SingleNameExpr(ConstraintTypeColumn), StringLiteral(PrimaryKeyConstraint)));

        // A view named V is not a base table and gives NULL. A base table with no PRIMARY KEY
        // constraint gives 0, and one with a primary key gives 1.
        return Decide(Sql.Not(Exists(TablesView, isTable)), Exists(TableConstraintsView, hasPrimaryKey));
    }

    /// <summary>
    /// NULL when the property does not apply, otherwise 1 when it holds and 0 when it does not.
    /// </summary>
    private static SqlExpr Decide(SqlExpr doesNotApply, SqlExpr holds) =>
        Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(
            Sql.CaseWhen(doesNotApply, Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
            Sql.CaseWhen(holds, NumberLiteral("1")),
            Sql.CaseElse(NumberLiteral("0"))));

    /// <summary>
    /// Returns a new mutable list each time, so callers can append their own type or constraint
    /// condition without affecting one another.
    /// </summary>
    private static List<SqlExpr> Conditions(string schemaColumn, string nameColumn, string? schemaName, string objectName) =>
    [
        Sql.Eql(Sql.SingleNameExpr(schemaColumn), SchemaExpr(schemaName)),
        Sql.Eql(Sql.SingleNameExpr(nameColumn), StringLiteral(objectName))
    ];

    /// <summary>
    /// An unqualified name is looked up in the session's current schema through a CURRENT_SCHEMA()
    /// call with no arguments.
    /// </summary>
    private static SqlExpr SchemaExpr(string? schemaName) =>
        schemaName is null
            ? Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_SCHEMA"), Sql.ArgumentList())
            : StringLiteral(schemaName);

    private static SqlExpr Present((string View, string SchemaColumn, string NameColumn) catalog, string? schemaName, string objectName) =>
        Exists(catalog.View, Conditions(catalog.SchemaColumn, catalog.NameColumn, schemaName, objectName));

    /// <summary>
    /// Builds EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.&lt;view&gt; WHERE c1 AND c2 ...), with the
    /// conditions joined by AndAll.
    /// </summary>
    private static SqlExpr Exists(string view, IReadOnlyList<SqlExpr> conditions)
    {
        List<SqlFromElement> fromElements =
        [
            Sql.TableOrQueryFactor(Sql.DotName(Sql.SimpleName(InformationSchema), Sql.SimpleName(view)), null)
        ];
        var from = Sql.FromClause(true, fromElements);
        List<SqlExpr> selectList = [NumberLiteral("1")];
        List<SqlSelectBodyClause> clauses = [from, Sql.WhereClause(AndAll(conditions))];

        return Sql.ExistsPredicate(Sql.SubQuery(Sql.Select(Sql.SelectBody(null, selectList, clauses)),
            true, true));
    }

    /// <summary>
    /// Requires at least one condition, because conditions[0] is read unguarded. Every caller here
    /// passes two or more. The result nests to the left, for example ((a AND b) AND c).
    /// </summary>
    private static SqlExpr AndAll(IReadOnlyList<SqlExpr> conditions)
    {
        var combined = conditions[0];
        for (var index = 1; index < conditions.Count; index++)
        {
            combined = Sql.And(combined, conditions[index]);
        }
        return combined;
    }

    /// <summary>
    /// Doubles embedded quotes before wrapping, so O'Brien becomes 'O''Brien'.
    /// </summary>
    private static SqlExpr StringLiteral(string value) =>
        Sql.LiteralExpr(Sql.Literal("'" + value.Replace("'", "''") + "'", LiteralKind.StringLiteral));

    private static SqlExpr NumberLiteral(string value) =>
        Sql.LiteralExpr(Sql.Literal(value, LiteralKind.Number));
}
