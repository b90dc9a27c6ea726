using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Which INFORMATION_SCHEMA catalog holds a particular kind of object, and the columns
    /// OBJECT_ID's four-argument form needs to look it up: the view to read, the schema and
    /// name columns, and - when several classes of object share one view - the class column
    /// and the value it must equal. Where the class column is absent the view is already
    /// narrowed to a single kind of object (PROCEDURES holds only procedures, FUNCTIONS only
    /// functions and SEQUENCES only sequences), or every class in the view is accepted.
    /// </summary>
    public sealed record TSqlObjectIdCatalog(string View, string SchemaColumn, string NameColumn,
        string? ClassColumn = null, string? ClassValue = null);

    /// <summary>
    /// The catalogs OBJECT_ID's four-argument form can search, keyed by the type code the
    /// three-argument form accepts.
    /// </summary>
    public static class TSqlObjectIdCatalogs
    {
        /// <summary>The schema and name columns of the PROCEDURES catalog view.</summary>
        public const string ProcedureSchemaColumn = "PROCEDURE_SCHEMA";
        public const string ProcedureNameColumn = "PROCEDURE_NAME";
        private const string TablesView = "TABLES";
        private const string TableSchemaColumn = "TABLE_SCHEMA";
        private const string TableNameColumn = "TABLE_NAME";
        private const string TableTypeColumn = "TABLE_TYPE";
        private const string ConstraintsView = "TABLE_CONSTRAINTS";
        private const string ConstraintTypeColumn = "CONSTRAINT_TYPE";

        /// <summary>
        /// Contains in ForTemporaryObject compares records by value, so any catalog with this view,
        /// these columns and "BASE TABLE" triggers the temporary-table append, not only this
        /// instance.
        /// </summary>
        private static readonly TSqlObjectIdCatalog BaseTables = new(
            TablesView, TableSchemaColumn, TableNameColumn, TableTypeColumn, "BASE TABLE");
        /// <summary>
        /// No type code maps here. It is reached only through ForTemporaryObject, which adds it
        /// beside BaseTables so that a "U" lookup also finds local temporary tables.
        /// </summary>
        private static readonly TSqlObjectIdCatalog TemporaryTables = new(
            TablesView, TableSchemaColumn, TableNameColumn, TableTypeColumn, "LOCAL TEMPORARY");
        private static readonly TSqlObjectIdCatalog Views = new(
            TablesView, TableSchemaColumn, TableNameColumn, TableTypeColumn, "VIEW");
        /// <summary>
        /// This has no class column, so every TABLE_TYPE matches, local temporary tables included.
        /// AllClasses therefore needs no temporary catalog appended, and ForTemporaryObject leaves
        /// it unchanged because it does not equal BaseTables.
        /// </summary>
        private static readonly TSqlObjectIdCatalog AnyTableOrView = new(
            TablesView, TableSchemaColumn, TableNameColumn);
        private static readonly TSqlObjectIdCatalog Procedures = new(
            "PROCEDURES", ProcedureSchemaColumn, ProcedureNameColumn);
        private static readonly TSqlObjectIdCatalog Functions = new(
            "FUNCTIONS", "FUNCTION_SCHEMA", "FUNCTION_NAME");
        private static readonly TSqlObjectIdCatalog Sequences = new(
            "SEQUENCES", "SEQUENCE_SCHEMA", "SEQUENCE_NAME");
        /// <summary>
        /// This accepts every CONSTRAINT_TYPE and is used only by AllClasses. Typed constraint
        /// codes go through the filtered catalogs below instead.
        /// </summary>
        private static readonly TSqlObjectIdCatalog AnyConstraint = new(
            ConstraintsView, "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME");
        private static readonly TSqlObjectIdCatalog PrimaryKeys = new(
            ConstraintsView, "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", ConstraintTypeColumn, "PRIMARY KEY");
        private static readonly TSqlObjectIdCatalog ForeignKeys = new(
            ConstraintsView, "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", ConstraintTypeColumn, "FOREIGN KEY");
        private static readonly TSqlObjectIdCatalog UniqueConstraints = new(
            ConstraintsView, "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", ConstraintTypeColumn, "UNIQUE");
        private static readonly TSqlObjectIdCatalog CheckConstraints = new(
            ConstraintsView, "CONSTRAINT_SCHEMA", "CONSTRAINT_NAME", ConstraintTypeColumn, "CHECK");

        /// <summary>
        /// Type codes to catalogs. Scalar, table-valued, inline, CLR and aggregate function
        /// codes all resolve to the FUNCTIONS view.
        /// </summary>
        private static readonly Dictionary<string, TSqlObjectIdCatalog> ByTypeCode = new(StringComparer.OrdinalIgnoreCase)
        {
            ["U"] = BaseTables,
            ["V"] = Views,
            ["P"] = Procedures,
            ["PC"] = Procedures,
            ["FN"] = Functions,
            ["FS"] = Functions,
            ["IF"] = Functions,
            ["TF"] = Functions,
            ["FT"] = Functions,
            ["AF"] = Functions,
            ["SO"] = Sequences,
            ["PK"] = PrimaryKeys,
            ["F"] = ForeignKeys,
            ["UQ"] = UniqueConstraints,
            ["C"] = CheckConstraints,
        };

        /// <summary>
        /// The catalogs consulted when the type code is supplied as NULL and OBJECT_ID falls
        /// back to an ordinary object whatever its type.
        /// </summary>
        public static IReadOnlyList<TSqlObjectIdCatalog> AllClasses { get; } =
        [
            AnyTableOrView, Procedures, Functions, Sequences, AnyConstraint,
        ];

        /// <summary>
        /// Appends the temporary-table catalog whenever the query reaches the base-table one,
        /// so that a local temporary table is resolved as well. A query that does not search
        /// base tables is returned as given.
        /// </summary>
        public static IReadOnlyList<TSqlObjectIdCatalog> ForTemporaryObject(IReadOnlyList<TSqlObjectIdCatalog> catalogs) =>
            catalogs.Contains(BaseTables) ? [.. catalogs, TemporaryTables] : catalogs;

        /// <summary>Resolves a string OBJECT_ID type code, trimmed and case-insensitive, to its catalog.</summary>
        public static bool TryGetByTypeCode(string typeCode, out TSqlObjectIdCatalog? catalog)
        {
            // Every false return leaves catalog null, including a blank code that skips the
            // dictionary.
            catalog = null;
            // IsNullOrWhiteSpace also guards a null passed despite the non-nullable parameter.
            // Trimming lets " pk " match "PK" under the case-insensitive comparer. Codes with no
            // entry here, such as triggers, return false rather than falling back to AllClasses.
            return !string.IsNullOrWhiteSpace(typeCode)
                && ByTypeCode.TryGetValue(typeCode.Trim(), out catalog);
        }
    }
}
