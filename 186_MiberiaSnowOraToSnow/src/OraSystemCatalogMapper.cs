/*
 * Maps Oracle data dictionary view names to INFORMATION_SCHEMA views and their columns for the
 * ISystemCatalogMapper contract. The static constructor fills a case-insensitive set of table
 * views and a case-insensitive immutable dictionary whose values come from the private factories,
 * and EquivalenceMapping exposes that dictionary. Two internal predicates test a name against the
 * table views or against the user-indexes view. All state is static and stays fixed once the
 * static constructor ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.Snow.Common;
using SC = Miberia.Snow.Common.ISystemCatalogMapper;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Mapper for Oracle data dictionary views to Snowflake equivalents.
    /// Maps system catalog objects and their columns between the two systems.
    /// </summary>
    public sealed partial class OraSystemCatalogMapper : ISystemCatalogMapper
    {
        /// <summary>
        /// Shared by IsScopedThroughDerivedTable and the Mapping key, so both use one spelling.
        /// </summary>
        private const string UserIndexesView = "USER_INDEXES";
        /// <summary>
        /// Holds the same three names that Mapping sends to TablesMapping, so the two must be kept
        /// in step.
        /// </summary>
        private static readonly HashSet<string> TablesDictionaryViews;
        private static readonly ImmutableDictionary<string, SC.ObjectMapping> Mapping;
        internal static readonly OraSystemCatalogMapper Instance;

        /// <summary>
        /// The match ignores case: USER_TABLES or user_tables gives true, and ALL_TAB_COLUMNS gives
        /// false.
        /// </summary>
        internal static bool IsTablesDictionaryView(string objectName) =>
            TablesDictionaryViews.Contains(objectName);

        /// <summary>
        /// True only for USER_INDEXES in any letter case; objectName must not be null, because
        /// Equals is called on it.
        /// </summary>
        internal static bool IsScopedThroughDerivedTable(string objectName) =>
            objectName.Equals(UserIndexesView, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Wraps the names as a read-only list so one Oracle column could map to several targets;
        /// every shown entry maps to exactly one.
        /// </summary>
        static IReadOnlyList<string> Cols(params string[] columns) => columns;

        /// <summary>
        /// Each factory call builds a fresh mapping, so keys that share a factory get separate
        /// instances; column keys match case-insensitively.
        /// </summary>
        static SC.ObjectMapping TablesMapping() => new(
            targetObject: "INFORMATION_SCHEMA.TABLES",
            columnsMapping: new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["OWNER"] = Cols("TABLE_SCHEMA"),
                ["TABLE_NAME"] = Cols("TABLE_NAME"),
            },
            issue: Issues.IssueName.Parsing);

        static SC.ObjectMapping ColumnsMapping() => new(
            targetObject: "INFORMATION_SCHEMA.COLUMNS",
            columnsMapping: new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["OWNER"] = Cols("TABLE_SCHEMA"),
                ["TABLE_NAME"] = Cols("TABLE_NAME"),
                ["COLUMN_NAME"] = Cols("COLUMN_NAME"),
                ["DATA_TYPE"] = Cols("DATA_TYPE"),
                ["DATA_LENGTH"] = Cols("CHARACTER_MAXIMUM_LENGTH"),
                ["DATA_PRECISION"] = Cols("NUMERIC_PRECISION"),
                ["DATA_SCALE"] = Cols("NUMERIC_SCALE"),
                ["NULLABLE"] = Cols("IS_NULLABLE"),
                ["COLUMN_ID"] = Cols("ORDINAL_POSITION"),
                ["DATA_DEFAULT"] = Cols("COLUMN_DEFAULT"),
            },
            issue: Issues.IssueName.Parsing);

        static SC.ObjectMapping ViewsMapping() => new(
            targetObject: "INFORMATION_SCHEMA.VIEWS",
            columnsMapping: new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["OWNER"] = Cols("TABLE_SCHEMA"),
                ["VIEW_NAME"] = Cols("TABLE_NAME"),
                ["TEXT"] = Cols("VIEW_DEFINITION"),
            },
            issue: Issues.IssueName.Parsing);

        /// <summary>
        /// INCREMENT_BY maps to a target that already includes double quotes, which makes it a
        /// quoted identifier.
        /// </summary>
        static SC.ObjectMapping SequencesMapping() => new(
            targetObject: "INFORMATION_SCHEMA.SEQUENCES",
            columnsMapping: new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["SEQUENCE_OWNER"] = Cols("SEQUENCE_SCHEMA"),
                ["SEQUENCE_NAME"] = Cols("SEQUENCE_NAME"),
                ["MIN_VALUE"] = Cols("MINIMUM_VALUE"),
                ["MAX_VALUE"] = Cols("MAXIMUM_VALUE"),
                ["INCREMENT_BY"] = Cols("\"INCREMENT\""),
            },
            issue: Issues.IssueName.Parsing);

        static SC.ObjectMapping ConstraintsMapping() => new(
            targetObject: "INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
            columnsMapping: new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["OWNER"] = Cols("CONSTRAINT_SCHEMA"),
                ["CONSTRAINT_NAME"] = Cols("CONSTRAINT_NAME"),
                ["TABLE_NAME"] = Cols("TABLE_NAME"),
            },
            issue: Issues.IssueName.Parsing);

        /// <summary>
        /// Tagged Native1016 where the other factories use Parsing; OWNER and TABLE_OWNER both map
        /// to TABLE_SCHEMA.
        /// </summary>
        static SC.ObjectMapping IndexesMapping() => new(
            targetObject: "INFORMATION_SCHEMA.INDEXES",
            columnsMapping: new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["OWNER"] = Cols("TABLE_SCHEMA"),
                ["INDEX_NAME"] = Cols("NAME"),
                ["TABLE_OWNER"] = Cols("TABLE_SCHEMA"),
                ["TABLE_NAME"] = Cols("TABLE_NAME"),
            },
            issue: Issues.IssueName.Native1016);

        /// <summary>
        /// Reads the static field on each access rather than holding a copy.
        /// </summary>
        public ImmutableDictionary<string, SC.ObjectMapping> EquivalenceMapping => Mapping;

        static OraSystemCatalogMapper()
        {
            TablesDictionaryViews = new(StringComparer.OrdinalIgnoreCase)
            {
                "ALL_TABLES",
                "DBA_TABLES",
                "USER_TABLES",
            };

            // Instance is built before Mapping is assigned; EquivalenceMapping still sees the
            // dictionary because it reads Mapping when called, not during construction.
            Instance = new OraSystemCatalogMapper();
            // Add returns a new dictionary each time and keys compare case-insensitively, so the
            // eleven view names must stay distinct ignoring case.
            Mapping = ImmutableDictionary.Create<string, SC.ObjectMapping>(StringComparer.OrdinalIgnoreCase)
                .Add("ALL_TABLES", TablesMapping())
                .Add("DBA_TABLES", TablesMapping())
                .Add("USER_TABLES", TablesMapping())
                .Add("ALL_TAB_COLUMNS", ColumnsMapping())
                .Add("DBA_TAB_COLUMNS", ColumnsMapping())
                .Add("ALL_VIEWS", ViewsMapping())
                .Add("ALL_SEQUENCES", SequencesMapping())
                .Add("ALL_CONSTRAINTS", ConstraintsMapping())
                .Add("ALL_INDEXES", IndexesMapping())
                .Add("DBA_INDEXES", IndexesMapping())
                .Add(UserIndexesView, IndexesMapping());
        }
    }
}
