/*
 * Declares the Oracle SQL helper scripts that build a PACKAGE_CURSOR schema, its two tables, its
 * functions and its procedures, and records which objects each script needs before it. The
 * constructor fills Helpers with eleven DatabaseObjectsHelper entries. Each entry is keyed by
 * SQLObjectId and linked through DependsOn to the ids it needs. The schema is the only entry with
 * no dependencies. The two tables and _APPLY_PARAMS depend on the schema, and every other function
 * or procedure depends on one or both tables and sometimes _APPLY_PARAMS. RegisterAsUsed copies
 * the whole list into the base HelperFilesManager's UsedHelpers once per instance, whichever
 * caller comes first, and later calls do nothing. MEF exports the class both as
 * IUsedHelpersInventory and as its own type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using Miberia.Common.Contracts;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Owns the SQL helper files for package cursors (the schema, its tables, functions
    /// and procedures) and the objects each of them depends on.
    /// </summary>
    [Export(typeof(IUsedHelpersInventory))]
    [Export(typeof(PackageCursorHelperManager))]
    public class PackageCursorHelperManager : HelperFilesManager<DatabaseObjectsHelper>
    {
        /// <summary>
        /// Identifier of the bridge procedure that creates a cursor definition.
        /// </summary>
        public const string CreateCursorProcedure = "PACKAGE_CURSOR.CREATE_CURSOR";

        /// <summary>
        /// Identifier of the bridge function that returns a cursor definition.
        /// </summary>
        public const string GetCursorDefinitionFunction = "PACKAGE_CURSOR.GET_CURSOR_DEFINITION";

        /// <summary>
        /// These ids are private. They appear only as SQLObjectId values and DependsOn entries
        /// inside this class, while the bridge ids around them are public constants.
        /// </summary>
        private const string ApplyParamsFunction = "PACKAGE_CURSOR._APPLY_PARAMS";
        /// <summary>
        /// The root of the dependency graph: every other helper reaches it, either directly or
        /// through a table or _APPLY_PARAMS.
        /// </summary>
        private const string Schema = "PACKAGE_CURSOR";
        private const string CursorDefinitionTable = "PACKAGE_CURSOR.CURSOR_DEFINITION";
        private const string CursorInstanceTable = "PACKAGE_CURSOR.CURSOR_INSTANCE";
        private const string GetRowCountFunction = "PACKAGE_CURSOR.GET_ROW_COUNT";

        /// <summary>
        /// Identifier of the bridge function that reports whether a cursor is open.
        /// </summary>
        public const string IsCursorOpenFunction = "PACKAGE_CURSOR.IS_CURSOR_OPEN";

        /// <summary>
        /// Identifier of the bridge procedure that opens a cursor.
        /// </summary>
        public const string OpenCursorProcedure = "PACKAGE_CURSOR.OPEN_CURSOR";

        /// <summary>
        /// Identifier of the bridge procedure that closes a cursor.
        /// </summary>
        public const string CloseCursorProcedure = "PACKAGE_CURSOR.CLOSE_CURSOR";

        /// <summary>
        /// Identifier of the bridge procedure that fetches a row from a cursor.
        /// </summary>
        public const string FetchCursorProcedure = "PACKAGE_CURSOR.FETCH_CURSOR";

        /// <summary>
        /// It is 0 until RegisterAsUsed first runs and 1 afterwards. It is an int because
        /// Interlocked.Exchange offers no bool overload.
        /// </summary>
        private int _registered;

        /// <summary>
        /// MEF builds the instance through this constructor. AllowDefault lets composition succeed
        /// without an IObjectTaggingProvider, and in that case null is passed to the base.
        /// </summary>
        [ImportingConstructor]
        public PackageCursorHelperManager([Import(AllowDefault = true)] IObjectTaggingProvider objectTaggingProvider = null) : base(objectTaggingProvider)
        {
            // DependsOn sets use the same constants as SQLObjectId, so each entry matches another
            // helper's id in this list exactly. For example, OPEN_CURSOR names both tables and
            // _APPLY_PARAMS, and _APPLY_PARAMS names the schema.
            Helpers = new List<DatabaseObjectsHelper>
            {
                new DatabaseObjectsHelper("PACKAGE_CURSOR_SCHEMA.sql", SourceLanguage.Oracle)
                {
                    // SQLObjectType holds the upper-case SQL object kind. The only kinds used here
                    // are SCHEMA, TABLE, FUNCTION and PROCEDURE.
                    SQLObjectId = Schema,
                    SQLObjectType = "SCHEMA"
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_CURSOR_DEFINITION.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = CursorDefinitionTable,
                    SQLObjectType = "TABLE",
                    DependsOn = new HashSet<string> {Schema}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_CURSOR_INSTANCE.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = CursorInstanceTable,
                    SQLObjectType = "TABLE",
                    DependsOn = new HashSet<string> {Schema}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_APPLY_PARAMS.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = ApplyParamsFunction,
                    SQLObjectType = "FUNCTION",
                    DependsOn = new HashSet<string> {Schema}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_GET_CURSOR_DEFINITION.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = GetCursorDefinitionFunction,
                    SQLObjectType = "FUNCTION",
                    DependsOn = new HashSet<string>
                    {
                        CursorDefinitionTable,
                        ApplyParamsFunction
                    }
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_GET_ROW_COUNT.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = GetRowCountFunction,
                    SQLObjectType = "FUNCTION",
                    DependsOn = new HashSet<string> {CursorInstanceTable}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_IS_CURSOR_OPEN.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = IsCursorOpenFunction,
                    SQLObjectType = "FUNCTION",
                    DependsOn = new HashSet<string> {CursorInstanceTable}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_CLOSE_CURSOR.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = CloseCursorProcedure,
                    SQLObjectType = "PROCEDURE",
                    DependsOn = new HashSet<string> {CursorInstanceTable}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_FETCH_CURSOR.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = FetchCursorProcedure,
                    SQLObjectType = "PROCEDURE",
                    DependsOn = new HashSet<string> {CursorInstanceTable}
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_OPEN_CURSOR.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = OpenCursorProcedure,
                    SQLObjectType = "PROCEDURE",
                    DependsOn = new HashSet<string>
                    {
                        CursorDefinitionTable,
                        CursorInstanceTable,
                        ApplyParamsFunction
                    }
                },
                new DatabaseObjectsHelper("PACKAGE_CURSOR_CREATE_CURSOR.sql", SourceLanguage.Oracle)
                {
                    SQLObjectId = CreateCursorProcedure,
                    SQLObjectType = "PROCEDURE",
                    DependsOn = new HashSet<string>
                    {
                        CursorDefinitionTable,
                        CursorInstanceTable
                    }
                }
            };
        }

        public override string HelpersFolderName => "UDF Helpers";
        /// <summary>
        /// Get-only: the list is assigned once in the constructor and always holds the same eleven
        /// helpers.
        /// </summary>
        public override IList<DatabaseObjectsHelper> Helpers { get; }

        /// <summary>
        /// Registers the helpers as used, only the first time it is called.
        /// </summary>
        public void RegisterAsUsed()
        {
            // Exchange writes 1 and returns the previous value as one atomic step. Among repeated
            // or concurrent callers exactly one sees 0 and goes on, and every other call returns
            // at once, even while that first call is still adding helpers.
            if (Interlocked.Exchange(ref _registered, 1) != 0)
            {
                return;
            }
            // Adds every helper in list order. UsedHelpers belongs to the base class.
            foreach (var helper in Helpers)
                UsedHelpers.Add(helper);
        }
    }
}
