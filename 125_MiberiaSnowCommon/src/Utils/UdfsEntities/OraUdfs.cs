/*
 * Registers the Oracle set of helper SQL routines as a MEF-exported LanguageUdf. Each UdfHelper
 * pairs a routine name with the .sql script that holds it, the SourceLanguage.Oracle tag and a
 * shouldCreateUdf flag, which is true for every entry here. Some entries also carry a
 * UdfDependencies set that names other routines by the exact name string given to their own
 * UdfHelper. Those names reach both into this list and into SharedUdfs (DATE_TO_JULIAN_DAYS_UDF,
 * VARCHAR_TO_TIMESTAMP_UDF). The list is built in the constructor of each instance and exposed
 * through Helpers beside the Language string.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities
{
    using System.ComponentModel.Composition;
    /// <summary>
    /// The Export attribute publishes this class under the LanguageUdf contract, so a MEF catalog
    /// importing LanguageUdf instances discovers it alongside the sibling exports. Without an
    /// ImportingConstructor attribute, MEF needs the public parameterless constructor below to
    /// create it.
    /// </summary>
    [Export(typeof(LanguageUdf))]
    public class OraUdfs : LanguageUdf
    {
        /// <summary>
        /// Expression-bodied, so the literal is produced on every read rather than stored. Among
        /// the sibling exports this spelling is what sets the Oracle set apart from PostgreSQL,
        /// RedShift, SSIS, Sybase and the shared set.
        /// </summary>
        public override string Language => "Oracle";
        /// <summary>
        /// Getter-only auto-property: only the constructor can assign it, so the list reference is
        /// fixed after construction, though List&lt;T&gt; itself still accepts adds and removes.
        /// Position in the list follows the initializer, not dependencies. For example, TO_CHAR_UDF
        /// sits second yet depends on FULL_DAY_NAME_UDF listed fourth, so any creation order has to
        /// come from UdfDependencies rather than from index.
        /// </summary>
        public override List<UdfHelper> Helpers { get; }
        /// <summary>
        /// Several routines share one script. The twelve UTL_FILE entries whose file is
        /// UTL_FILE_RUNTIME.sql (ENSURE_INFRA, FILE_EXISTS, FCLOSE, FCLOSE_ALL, FOPEN, GET_LINE,
        /// GET_HANDLE, IS_OPEN, REMOVE_FILE, STAGE_PATH, UNLOAD, VALIDATE_PATH) all point at that
        /// same file. FFLUSH, FGETATTR, FREMOVE, FRENAME, PUT, NEW_LINE and PUT_LINE each name
        /// their own. Dotted routine names appear in file names with the dot turned into an
        /// underscore, e.g. DBMS_OUTPUT.PUT_LINE_UDP to DBMS_OUTPUT_PUT_LINE_UDP.sql, and
        /// HTP._APPEND_UDP to HTP__APPEND_UDP.sql with a doubled underscore.
        /// </summary>
        public OraUdfs()
        {
            // Following the sets by hand, UTL_FILE.PUT_LINE_UDP needs PUT_UDP, NEW_LINE_UDP and
            // UNLOAD_UDP. UNLOAD_UDP adds GET_HANDLE_UDP, STAGE_PATH_UDF and VALIDATE_PATH_UDP,
            // and VALIDATE_PATH_UDP in turn needs STAGE_PATH_UDF again, giving seven routines in
            // all. Every HTP entry depends on HTP._APPEND_UDP and OWA_UTIL.GET_PAGE_UDP, and
            // neither of those declares dependencies. The sets in this list form no cycle. A name
            // added to a set must match the target's first constructor argument exactly, dots
            // included.
            Helpers = new()
        {
            new UdfHelper ( "YEAR_NAME_UDF", "YEAR_NAME_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "TO_CHAR_UDF", "TO_CHAR_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "FULL_DAY_NAME_UDF", "DATE_TO_JULIAN_DAYS_UDF", "YEAR_NAME_UDF" }
            },
            new UdfHelper ( "FULL_DAY_NAME_UDF", "FULL_DAY_NAME_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "BFILENAME_UDF", "BFILENAME_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "CLOSE_BULK_CURSOR_UDP", "CLOSE_BULK_CURSOR_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "CAST_MULTISET_UDF", "CAST_MULTISET_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "DATE_TO_RR_FORMAT_UDF", "DATE_TO_RR_FORMAT_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "DATEADD_UDF", "DATEADD_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "VARCHAR_TO_TIMESTAMP_UDF" }
            },
            new UdfHelper ( "DATEDIFF_UDF", "DATEDIFF_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "DATEADD_UDF" }
            },
            new UdfHelper ( "DBMS_OUTPUT.PUT_LINE_UDP", "DBMS_OUTPUT_PUT_LINE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "DBMS_OUTPUT.PUT_UDP", "DBMS_OUTPUT_PUT_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "DBMS_OUTPUT.NEW_LINE_UDP", "DBMS_OUTPUT_NEW_LINE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "DBMS_RANDOM.VALUE_UDF", "DBMS_RANDOM_VALUE_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "FETCH_BULK_COLLECTION_RECORDS_UDP", "FETCH_BULK_COLLECTION_RECORDS_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "FETCH_BULK_COLLECTIONS_UDP", "FETCH_BULK_COLLECTIONS_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "FETCH_BULK_RECORD_COLLECTIONS_UDP", "FETCH_BULK_RECORD_COLLECTIONS_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "INIT_CURSOR_UDF", "INIT_CURSOR_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "CAST_DATE_UDF", "CAST_DATE_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "JSON_VALUE_UDF", "JSON_VALUE_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "JULIAN_TO_GREGORIAN_DATE_UDF", "JULIAN_TO_GREGORIAN_DATE_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "OPEN_BULK_CURSOR_UDP", "OPEN_BULK_CURSOR_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "REGEXP_LIKE_UDF", "REGEXP_LIKE_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "TIMESTAMP_DIFF_UDF", "TIMESTAMP_DIFF_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "TO_NUMBER_UDF", "TO_NUMBER_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "UPDATE_PACKAGE_VARIABLE_STATE_UDP", "UPDATE_PACKAGE_VARIABLE_STATE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true),
            new UdfHelper ( "UTL_FILE.ENSURE_INFRA_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "UTL_FILE.FILE_EXISTS_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.ENSURE_INFRA_UDP", "UTL_FILE.VALIDATE_PATH_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FCLOSE_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.GET_HANDLE_UDP", "UTL_FILE.UNLOAD_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FCLOSE_ALL_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.FCLOSE_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FFLUSH_UDP", "UTL_FILE_FFLUSH_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.UNLOAD_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FGETATTR_UDP", "UTL_FILE_FGETATTR_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.ENSURE_INFRA_UDP", "UTL_FILE.STAGE_PATH_UDF", "UTL_FILE.VALIDATE_PATH_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FOPEN_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.ENSURE_INFRA_UDP", "UTL_FILE.FILE_EXISTS_UDP", "UTL_FILE.REMOVE_FILE_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FREMOVE_UDP", "UTL_FILE_FREMOVE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.ENSURE_INFRA_UDP", "UTL_FILE.REMOVE_FILE_UDP" }
            },
            new UdfHelper ( "UTL_FILE.FRENAME_UDP", "UTL_FILE_FRENAME_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.ENSURE_INFRA_UDP", "UTL_FILE.FILE_EXISTS_UDP", "UTL_FILE.REMOVE_FILE_UDP", "UTL_FILE.VALIDATE_PATH_UDP" }
            },
            new UdfHelper ( "UTL_FILE.GET_LINE_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.GET_HANDLE_UDP" }
            },
            new UdfHelper ( "UTL_FILE.GET_HANDLE_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "UTL_FILE.IS_OPEN_UDF", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "UTL_FILE.REMOVE_FILE_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.FILE_EXISTS_UDP" }
            },
            new UdfHelper ( "UTL_FILE.STAGE_PATH_UDF", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "UTL_FILE.UNLOAD_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.GET_HANDLE_UDP", "UTL_FILE.STAGE_PATH_UDF", "UTL_FILE.VALIDATE_PATH_UDP" }
            },
            new UdfHelper ( "UTL_FILE.VALIDATE_PATH_UDP", "UTL_FILE_RUNTIME.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.STAGE_PATH_UDF" }
            },
            new UdfHelper ( "UTL_FILE.PUT_UDP", "UTL_FILE_PUT_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.GET_HANDLE_UDP" }
            },
            new UdfHelper ( "UTL_FILE.NEW_LINE_UDP", "UTL_FILE_NEW_LINE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.GET_HANDLE_UDP" }
            },
            new UdfHelper ( "UTL_FILE.PUT_LINE_UDP", "UTL_FILE_PUT_LINE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true )
            {
                UdfDependencies = new HashSet<string> { "UTL_FILE.PUT_UDP", "UTL_FILE.NEW_LINE_UDP", "UTL_FILE.UNLOAD_UDP" }
            },
            new UdfHelper ( "ASCIISTR_UDF", "ASCIISTR_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
        new UdfHelper ( "HTP._APPEND_UDP", "HTP__APPEND_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "OWA_UTIL.GET_PAGE_UDP", "OWA_UTIL_GET_PAGE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "OWA_UTIL.INIT_CGI_ENV_UDP", "OWA_UTIL_INIT_CGI_ENV_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ),
            new UdfHelper ( "HTP.P_UDP", "HTP_P_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.PRINT_UDP", "HTP_PRINT_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.BR_UDP", "HTP_BR_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.TITLE_UDP", "HTP_TITLE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.TABLEDATA_UDP", "HTP_TABLEDATA_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.TABLEROWOPEN_UDP", "HTP_TABLEROWOPEN_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.TABLEROWCLOSE_UDP", "HTP_TABLEROWCLOSE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.TABLECLOSE_UDP", "HTP_TABLECLOSE_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "HTP.FORMHIDDEN_UDP", "HTP_FORMHIDDEN_UDP.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "HTP._APPEND_UDP", "OWA_UTIL.GET_PAGE_UDP" } },
            new UdfHelper ( "OWA_UTIL.GET_OWA_SERVICE_PATH_UDF", "OWA_UTIL_GET_OWA_SERVICE_PATH_UDF.sql", SourceLanguage.Oracle, shouldCreateUdf: true ) { UdfDependencies = new HashSet<string> { "OWA_UTIL.INIT_CGI_ENV_UDP" } }
        };
        }
    }
}
