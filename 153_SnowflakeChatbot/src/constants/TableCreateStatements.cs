/*
 * Holds the Snowflake CREATE OR REPLACE TABLE scripts for the documentation table and the
 * assessment inventory tables, plus two lookups that tie them together. AssessmentFiles maps an
 * assessment file name to a table key, and Tables maps that key to its script. Both build their
 * keys from the upper-cased field name, which matches the table name written in each script:
 * IOFilesInventory.json gives IOFILESINVENTORIES, whose script creates table IOFILESINVENTORIES.
 * TableColumns is a settable map from table name to a column description, which the private
 * GetTableColumns turns into a column list. Both lookups are built lazily on first read.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;

namespace Snowflake.Chatbot.constants
{
    /// <summary>
    /// Each script uses create or replace, so running it again drops the existing table and its
    /// rows. The primary keys are declared but not enforced on standard Snowflake tables, so
    /// duplicate key values are not rejected at load time. DOCUMENTATIONMETADATA's EMBEDDING column
    /// is VECTOR(FLOAT,768) because GET_CHATBOT_RESPONSE compares it with the 768-value output of
    /// EMBED_TEXT_768.
    /// </summary>
    public class TableCreateStatements
    {
        // Table DocumentationMetadata
        public static readonly string DocumentationMetadata = @"create or replace TABLE DOCUMENTATIONMETADATA (
	ID CHAR(36) NOT NULL,
	DOCUMENTATION_ID CHAR(5),
	DOCUMENTATION_NAME NCHAR(100),
	DOCUMENTATION_TITLE NCHAR(300),
	DOCUMENTATION_URL NVARCHAR(1024),
	DOCUMENTATION_TEXT VARCHAR,
	EMBEDDING VECTOR(FLOAT,768),
	primary key (ID)
);";

        /// <summary>
        /// The declared key is the pair TARGETID and SOURCEID, while most inventory tables use a
        /// single CHAR(36) ID. Most also carry EXECUTIONID CHAR(12), the key type of
        /// TOOLEXECUTIONS.
        /// </summary>
        public static readonly string ArtifactDependencyInventories = @"create or replace TABLE ARTIFACTDEPENDENCYINVENTORIES (
	TARGETID CHAR(36) NOT NULL,
	SOURCEID CHAR(36) NOT NULL,
	DEPENDSON CHAR(36),
	DEPENDSONSTATUS VARCHAR,
	DEPENDSONTYPE VARCHAR,
	SOURCEFILENAME VARCHAR,
	SOURCEFILETYPE CHAR(12),
	SOURCEPROJECTID CHAR(36),
	SOURCERELATIVEPATH VARCHAR,
	ASSOCIATIONTYPE VARCHAR,
	FILEEXTENSION VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	ASSOCIATEDWIRT VARCHAR,
	ARTIFACTINDEX NUMBER,
	ISPUBLICPREVIEWSUPPORTED VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (TARGETID, SOURCEID)
    );";

        /// <summary>
        /// DETAILEDREPORTCONTENT is VARIANT, so it holds semi-structured values such as JSON rather
        /// than plain text.
        /// </summary>
        public static readonly string TechnicalDiscoveryInventory = @"create or replace TABLE TECHNICALDISCOVERYINVENTORY (
	TDDUPLICATEID CHAR(36) NOT NULL,
	TECHNICALDISCOVERYID CHAR(5) NOT NULL,
	TECHNICALDISCOVERY NVARCHAR(300),
	REPORTREALTIVEPATH VARCHAR,
	REQUIREDDOCLINKS NVARCHAR,
	LEVEL2QUESTIONS NVARCHAR,
	FILENAMES NVARCHAR,
	DETAILEDREPORTCONTENT VARIANT,
	EXECUTIONID CHAR(12),
	primary key (TDDUPLICATEID)
);

";

        /// <summary>
        /// Rows are keyed by ID and tied to a source through SOURCEID, which has the same CHAR(36)
        /// type used for SOURCEID across the inventories.
        /// </summary>
        public static readonly string CheckpointsInventories = @"create or replace TABLE CHECKPOINTSINVENTORIES (
	ID CHAR(36) NOT NULL,
	CHECKPOINTLOCATION VARCHAR,
	CHECKPOINTNAME VARCHAR,
	STEMARELATIVEPOSITION NUMBER,
	SOURCEID CHAR(36),
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// DATAFRAMEID is BIGINT while DATAFRAMERELATIVEID is DOUBLE, so only the relative id can
        /// hold fractional values.
        /// </summary>
        public static readonly string DataframesInventories = @"create or replace TABLE DATAFRAMESINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID CHAR(45),
	PARENTCELLID CHAR(45),
	ISGLOBALVIEW BOOLEAN,
	DATAFRAMEID BIGINT,
	DATAFRAMELINENUMBER NUMBER,
	DATAFRAMENAME VARCHAR,
	DATAFRAMEPROPERTIES VARCHAR,
	ISREFERENCED BOOLEAN,
	ISTEMPORARY BOOLEAN,
	DATAFRAMERELATIVEID DOUBLE,
	DATAFRAMEVALUES VARCHAR,
	PROJECTID CHAR(36),
	SOURCEID CHAR(36),
	SOURCERELATIVEPATH VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	TIMERANGE VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        public static readonly string DbxElementsInventories = @"create or replace TABLE DBXELEMENTSINVENTORIES (
	ID CHAR(36) NOT NULL,
	BROADCASTING VARCHAR,
	CACHING VARCHAR,
	CELLID VARCHAR,
	COLUMNS VARCHAR,
	DATAFRAMEID BIGINT,
	EXECFORDBXEXISTS NUMBER,
	EXECTYPE VARCHAR,
	EXECUTIONPOINTID VARCHAR,
	EXPRESSION VARCHAR,
	FORMAT VARCHAR,
	FRAMEID BIGINT,
	FUNCTIONNAME VARCHAR,
	HASSCHEMAORCOLUMNS VARCHAR,
	OPERATIONTYPE VARCHAR,
	OPTIONS VARCHAR,
	PAPPLYLAMBDAPRESENT VARCHAR,
	PARAMETERS VARCHAR,
	REFERENCEDFRAME NUMBER,
	REFERNCEDFRAME NUMBER,
	RELATIVEORIGINUSAGEID VARCHAR,
	SCHEMASTRING VARCHAR,
	SOURCEID CHAR(36),
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	TABLENAME VARCHAR,
	VALIDNODE VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// Holds one row per EXECUTION_ID, the declared key, which is spelled with an underscore
        /// unlike the EXECUTIONID columns elsewhere. When the model says the generated query does
        /// not fit, GET_CHATBOT_RESPONSE selects REPORT_TEXT from this table by execution id into a
        /// single variable.
        /// </summary>
        public static readonly string DetailedReports = @"create or replace TABLE DETAILEDREPORTS (
	ID CHAR(36) NOT NULL,
	EXECUTION_ID CHAR(12) NOT NULL,
	REPORT_TEXT VARIANT,
	primary key (EXECUTION_ID)
);";
        public static readonly string ExecutionFlowInventories = @"create or replace TABLE EXECUTIONFLOWINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID VARCHAR,
	PARENTCELLID VARCHAR,
	ASSCIATEDCELLS VARCHAR,
	CELLRANKING NUMBER,
	FRAMEMETHODNAME VARCHAR,
	PARENTNODEID VARCHAR,
	ROOTNODEID VARCHAR,
	SUBTREE VARCHAR,
	RELATIVEINDENTLEVEL NUMBER,
	RELATIVEORIGINUSAGEID VARCHAR,
	RELATIVEPARENTFRAME VARCHAR,
	RELATIVEPARENTTABLE VARCHAR,
	RELATIVEPOSITION NUMBER,
	SOURCEID CHAR(36),
	SOURCETECHNOLOGY VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	TABLEMETHODNAME VARCHAR,
	USEDDATABRICKSDBXREAD VARCHAR,
	USEDDATABRICKSDBXWRITE VARCHAR,
	USEDDBUTILSFSREAD VARCHAR,
	USEDDBUTILSFSWRITE VARCHAR,
	USEDNATIVEMETHODS VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        public static readonly string ImportUsagesInventories = @"create or replace TABLE IMPORTUSAGESINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID VARCHAR,
	CODE VARCHAR,
	IMPORTTYPEDESCRIPTION VARCHAR,
	ISIMPORTCORRECT VARCHAR,
	ISPROBLEMATIC VARCHAR,
	ORIGINPACKAGENAME VARCHAR,
	PACKAGENAME VARCHAR,
	RELATIVEPOSITION NUMBER,
	SOURCEID CHAR(36),
	SOURCETECHNOLOGY VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// FILEINFO is VARIANT, the only semi-structured column here; the rest of the file details
        /// are kept as VARCHAR text.
        /// </summary>
        public static readonly string InputFilesInventories = @"create or replace TABLE INPUTFILESINVENTORIES (
	ID CHAR(36) NOT NULL,
	FILEID VARCHAR,
	FILEPROPERTIES VARCHAR,
	FILEPROPERTYID VARCHAR,
	FILEVALUES VARCHAR,
	INPUTCOLUMNS VARCHAR,
	FILERETURNOPERATION VARCHAR,
	HAsINFERSCHEMA VARCHAR,
	PARTITIONCOLUMNS VARCHAR,
	PARTITIONVALUCAST VARCHAR,
	READERALIAS VARCHAR,
	FILEINFO VARIANT,
	READER VARCHAR,
	READEROPERATIONS VARCHAR,
	READERRELATIVEPOSITION NUMBER,
	SOURCEID CHAR(36),
	STIFULENAME VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// Keyed by FILEID, a VARCHAR, rather than the CHAR(36) ID that most inventories use.
        /// </summary>
        public static readonly string IoFilesInventories = @"create or replace TABLE IOFILESINVENTORIES (
	FILEID VARCHAR NOT NULL,
	FILEDELTAFORMAT VARCHAR,
	FILEDELTAOPERATION VARCHAR,
	FILEDELTAPATH VARCHAR,
	FILEEXTENSION VARCHAR,
	FILEFORMAT VARCHAR,
	FILELINK VARCHAR,
	FILEMODE VARCHAR,
	FILEMODIFIEDTIMESTAMP VARCHAR,
	FILENAME VARCHAR,
	FILEORIGINALPATH VARCHAR,
	FILEOTHEROPERATIONS VARCHAR,
	FILEPATH VARCHAR,
	FILEPATHMIGRATED VARCHAR,
	FILEPATHOWNER VARCHAR,
	FILESIZE NUMBER,
	FILESPARKOPERATION VARCHAR,
	FILEVALUE VARCHAR,
	ISFILEUPDATED VARCHAR,
	SOURCEID CHAR(36),
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	VALUE VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (FILEID)
);";
        /// <summary>
        /// AssessmentFiles sends both Issues_Connect.json and Issues.json to this one table.
        /// </summary>
        public static readonly string IssuesConnect = @"create or replace TABLE ISSUESCONNECT (
	ID CHAR(36) NOT NULL,
	ACTIONCODE VARCHAR,
	COMMENT VARCHAR,
	CONVERSIONTOOLSTATUS VARCHAR,
	DESCRIPTION VARCHAR,
	ERRORORWARNING VARCHAR,
	FIXED VARCHAR,
	FIXEDSTATUS VARCHAR,
	IMPACTAREA VARCHAR,
	ISSUETITLE VARCHAR,
	FIRSTFILENAME VARCHAR,
	FIRSTFILEID VARCHAR,
	FIRSTLINENUMBER NUMBER,
	ISSUETYPE VARCHAR,
	LANGUAGE VARCHAR,
	MODULE VARCHAR,
	PROJECTID CHAR(36),
	SECONDFILENAME VARCHAR,
	SECONDFILEID VARCHAR,
	SECONDLINENUMBER NUMBER,
	SEVERITYLEVEL VARCHAR,
	SOURCEID CHAR(36),
	STEMAILR VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	TECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        public static readonly string JoinsInventories = @"create or replace TABLE JOINSINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID VARCHAR,
	PARENTCELLID VARCHAR,
	CODE VARCHAR,
	COMPLEX VARCHAR,
	HASINLINEPREDICATE VARCHAR,
	JOINTYPE VARCHAR,
	PREDICATES VARCHAR,
	RELATIVEPOSITION NUMBER,
	RELATIVETABLE VARCHAR,
	SOURCEID CHAR(36),
	SOURCETECHNOLOGY VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// Both ID and CELLID are NOT NULL, though only ID is the declared key.
        /// </summary>
        public static readonly string NotebookCellsInventories = @"create or replace TABLE NOTEBOOKCELLSINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID VARCHAR NOT NULL,
	CELLCODE VARCHAR,
	CELLLANGUAGE VARCHAR,
	CELLOUDATION VARCHAR,
	CELLOUTPUT VARCHAR,
	CELLRELATIVEPOSITION NUMBER,
	CELLTYPE VARCHAR,
	CELLWORKLOADTYPE VARCHAR,
	CODEABSTRACTION VARCHAR,
	EXECUTIONGROUP VARCHAR,
	SOURCEID CHAR(36),
	SOURCERELATIVEPATH VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// The declared key is FILEEXTENSION, so the table is laid out as one row per file
        /// extension.
        /// </summary>
        public static readonly string NotebookSizeInventories = @"create or replace TABLE NOTEBOOKSIZEINVENTORIES (
	FILEEXTENSION VARCHAR NOT NULL,
	CELLCODE VARCHAR,
	CELLCOMMENTS VARCHAR,
	CELLEMPTY VARCHAR,
	CELLHASMAGICCOMMAND VARCHAR,
	CELLTODOCOMMENTS VARCHAR,
	CODELINES NUMBER,
	CODE VARCHAR,
	FILETYPE VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (FILEEXTENSION)
);";
        public static readonly string PackagesInventories = @"create or replace TABLE PACKAGESINVENTORIES (
	ID CHAR(36) NOT NULL,
	PACKAGENAME VARCHAR,
	PACKAGENAMEWITHVERSION VARCHAR,
	PACKAGETYPE VARCHAR,
	PACKAGEVERSION VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// Keyed by INDEXID instead of ID, with CELLID and PARENTCELLID widened to CHAR(75).
        /// </summary>
        public static readonly string PandasUsagesInventories = @"create or replace TABLE PANDASUSAGESINVENTORIES (
	INDEXID CHAR(36) NOT NULL,
	CELLID CHAR(75),
	PARENTCELLID CHAR(75),
	ISGLOBALVIEW VARCHAR,
	PANDASELEMENTID BIGINT,
	PANDASLINENUMBER NUMBER,
	PANDASNAME VARCHAR,
	PANDASPROPERTIES VARCHAR,
	PANDASREFERENCED VARCHAR,
	ISTEMPORARY VARCHAR,
	PANDASRELATIVEID DOUBLE,
	PANDASVALUES VARCHAR,
	PROJECTID CHAR(36),
	SOURCEID CHAR(36),
	SOURCERELATIVEPATH VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	TIMERANGE VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (INDEXID)
);";
        public static readonly string SparkUsagesInventories = @"create or replace TABLE SPARKUSAGESINVENTORIES (
	ID CHAR(36) NOT NULL,
	GLOBALVIEW VARCHAR,
	PARENTELEMENTID BIGINT,
	RELATIVEPOSITION NUMBER,
	SPARKCODE VARCHAR,
	SPARKCOLUMNNAMES VARCHAR,
	SPARKCOLUMNNAMETYPE VARCHAR,
	SPARKDATAFRAME VARCHAR,
	SPARKELEMENTID BIGINT,
	SPARKEXPRESSION VARCHAR,
	USEDMETHODCALLNAME VARCHAR,
	VALUESRSVD VARCHAR,
	VALUESVALID VARCHAR,
	FILEPATH VARCHAR,
	SOURCEID CHAR(36),
	STREAMING VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        public static readonly string SqlEmbeddedUsageInventories = @"create or replace TABLE SQLEMBEDDEDUSAGEINVENTORIES (
	ID CHAR(36) NOT NULL,
	ISDBXQUERYEXECUTION VARCHAR,
	ISNEEDTOREVIEWFROMCALLSPERSPECTIVE VARCHAR,
	ISPERFORMANCEISSUE VARCHAR,
	ISPREDICATEEMBEDDED VARCHAR,
	RELATIVEPOSITION NUMBER,
	SINGLEOROMULTIQUERY VARCHAR,
	SQLCODE VARCHAR,
	SQLCODELINENUMBER NUMBER,
	SQLCODEOPERATIONTYPE VARCHAR,
	SQLDESCRIPTION VARCHAR,
	SQLERRORPARSINGORNOT VARCHAR,
	SQLFUNCTIONNAME VARCHAR,
	SQLPARSETIME NUMBER,
	SQLSTATEMENTTYPE VARCHAR,
	SQLTYPE VARCHAR,
	SQLVALIDQUERY VARCHAR,
	SQLWARNINGPARSINGORNOT VARCHAR,
	SOURCEID CHAR(36),
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        public static readonly string SqlFunctionsInventories = @"create or replace TABLE SQLFUNCTIONSINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID VARCHAR,
	CODE VARCHAR,
	FUNCTIONCALL VARCHAR,
	FUNCTIONTYPE VARCHAR,
	PARENTCELLID VARCHAR,
	RELATIVEPOSITION NUMBER,
	SOURCEID CHAR(36),
	SOURCERELATIVEPATH VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	SUPPORTED VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        public static readonly string ThirdPartyUsagesInventories = @"create or replace TABLE THIRDPARTYUSAGESINVENTORIES (
	ID CHAR(36) NOT NULL,
	CELLID VARCHAR,
	PARENTCELLID VARCHAR,
	ELEMENTID BIGINT,
	PARENTELEMENTID BIGINT,
	TYPE VARCHAR,
	RELATIVEPOSITION NUMBER,
	SOURCEID CHAR(36),
	SOURCERELATIVEPATH VARCHAR,
	SUBTECHNOLOGY VARCHAR,
	SYSTEM VARCHAR,
	SOURCETECHNOLOGY VARCHAR,
	TIMERANGE VARCHAR,
	EXECUTIONID CHAR(12),
	primary key (ID)
);";
        /// <summary>
        /// Keyed by EXECUTIONID, the CHAR(12) value that the inventories carry in their own
        /// EXECUTIONID column and that DETAILEDREPORTS stores as EXECUTION_ID.
        /// </summary>
        public static readonly string ToolExecutions = @"create or replace TABLE TOOLEXECUTIONS (
	EXECUTIONID CHAR(12) NOT NULL,
	DESTINATIONDIRECTORY VARCHAR,
	FEATURELIST VARCHAR,
	INPUTDIRECTORY VARCHAR,
	SNOWCONVERTSTARTTIMESTAMP DATE,
	SNOWCONVERTVERSION VARCHAR,
	VIEWNAME VARCHAR,
	WORKLOADDESCRIPTION VARCHAR,
	EXECUTIONTIME VARCHAR,
	ASSESMENTPROCESSID CHAR(36),
	primary key (EXECUTIONID)
);";

        // Table File Names
        private static readonly Lazy<IReadOnlyDictionary<string, string>> assessmentFiles = new(() => new Dictionary<string, string>
        {
            ["ArtifactDependencyInventory.json"] = nameof(ArtifactDependencyInventories).ToUpper(),
            ["CheckpointsInventory.json"] = nameof(CheckpointsInventories).ToUpper(),
            ["DataFramesInventory.json"] = nameof(DataframesInventories).ToUpper(),
            ["DbxElementsInventory.json"] = nameof(DbxElementsInventories).ToUpper(),
            ["ExecutionFlowInventory.json"] = nameof(ExecutionFlowInventories).ToUpper(),
            ["ImportUsagesInventory.json"] = nameof(ImportUsagesInventories).ToUpper(),
            ["InputFilesInventory.json"] = nameof(InputFilesInventories).ToUpper(),
            ["IOFilesInventory.json"] = nameof(IoFilesInventories).ToUpper(),
            ["Issues_Connect.json"] = nameof(IssuesConnect).ToUpper(),
            ["Issues.json"] = nameof(IssuesConnect).ToUpper(),
            ["JoinsInventory.json"] = nameof(JoinsInventories).ToUpper(),
            ["NotebookCellsInventory.json"] = nameof(NotebookCellsInventories).ToUpper(),
            ["NotebookSizeInventory.json"] = nameof(NotebookSizeInventories).ToUpper(),
            ["PackagesInventory.json"] = nameof(PackagesInventories).ToUpper(),
            ["PandasUsagesInventory.json"] = nameof(PandasUsagesInventories).ToUpper(),
            ["SparkUsagesInventory.json"] = nameof(SparkUsagesInventories).ToUpper(),
            ["SqlEmbeddedUsageInventory.json"] = nameof(SqlEmbeddedUsageInventories).ToUpper(),
            ["SqlFunctionsInventory.json"] = nameof(SqlFunctionsInventories).ToUpper(),
            ["ThirdPartyUsagesInventory.json"] = nameof(ThirdPartyUsagesInventories).ToUpper(),
            ["tool_execution.json"] = nameof(ToolExecutions).ToUpper(),
            ["DetailedReport.docx"] = nameof(DetailedReports).ToUpper(),
            ["TechnicalDiscoveryInventory.json"] = nameof(TechnicalDiscoveryInventory).ToUpper(),
        });
        /// <summary>
        /// Looks up an assessment file name and returns a key of Tables; every value here is such a
        /// key. Matching is exact and case-sensitive with the default string comparer, so
        /// iofilesinventory.json misses where IOFilesInventory.json hits. The two issue files share
        /// ISSUESCONNECT, DetailedReport.docx is the only non-JSON file, and DOCUMENTATIONMETADATA
        /// has no file. The [key] = value initializers assign through the indexer, so a repeated
        /// file name would replace the earlier entry instead of throwing.
        /// </summary>
        public static IReadOnlyDictionary<string, string> AssessmentFiles => assessmentFiles.Value;

        // Table Names
        private static readonly Lazy<IReadOnlyDictionary<string, string>> tables = new(() => new Dictionary<string, string>
        {
            [nameof(DocumentationMetadata).ToUpper()] = DocumentationMetadata,
            [nameof(ArtifactDependencyInventories).ToUpper()] = ArtifactDependencyInventories,
            [nameof(CheckpointsInventories).ToUpper()] = CheckpointsInventories,
            [nameof(DataframesInventories).ToUpper()] = DataframesInventories,
            [nameof(DbxElementsInventories).ToUpper()] = DbxElementsInventories,
            [nameof(DetailedReports).ToUpper()] = DetailedReports,
            [nameof(ExecutionFlowInventories).ToUpper()] = ExecutionFlowInventories,
            [nameof(ImportUsagesInventories).ToUpper()] = ImportUsagesInventories,
            [nameof(InputFilesInventories).ToUpper()] = InputFilesInventories,
            [nameof(IoFilesInventories).ToUpper()] = IoFilesInventories,
            [nameof(IssuesConnect).ToUpper()] = IssuesConnect,
            [nameof(JoinsInventories).ToUpper()] = JoinsInventories,
            [nameof(NotebookCellsInventories).ToUpper()] = NotebookCellsInventories,
            [nameof(NotebookSizeInventories).ToUpper()] = NotebookSizeInventories,
            [nameof(PackagesInventories).ToUpper()] = PackagesInventories,
            [nameof(PandasUsagesInventories).ToUpper()] = PandasUsagesInventories,
            [nameof(SparkUsagesInventories).ToUpper()] = SparkUsagesInventories,
            [nameof(SqlEmbeddedUsageInventories).ToUpper()] = SqlEmbeddedUsageInventories,
            [nameof(SqlFunctionsInventories).ToUpper()] = SqlFunctionsInventories,
            [nameof(ThirdPartyUsagesInventories).ToUpper()] = ThirdPartyUsagesInventories,
            [nameof(ToolExecutions).ToUpper()] = ToolExecutions,
            [nameof(TechnicalDiscoveryInventory).ToUpper()] = TechnicalDiscoveryInventory
        });
        /// <summary>
        /// Looks up an upper-cased table name and returns its create script; the map is built on
        /// first read with Lazy's thread-safe default. Callers must pass the upper-case name:
        /// Tables["IOFILESINVENTORIES"] works, while Tables["IoFilesInventories"] throws
        /// KeyNotFoundException because the default comparer is case-sensitive.
        /// </summary>
        public static IReadOnlyDictionary<string, string> Tables => tables.Value;

        // Table Columns
        public static Dictionary<string, Dictionary<string, object>> TableColumns { get; set; }
        /// <summary>
        /// Builds a column list for a table from TableColumns, writing each column as its name then
        /// its type and separating entries with a comma and newline. For columns [{name: ID, type:
        /// CHAR(36)}, {name: CODE, type: VARCHAR}] it returns ID CHAR(36), a newline, then CODE
        /// VARCHAR. A table with no entry, an entry without columns, or an empty column array all
        /// yield an empty string.
        /// </summary>
        private static string GetTableColumns(string tableName)
        {
            // The name is upper-cased before lookup, so TableColumns has to be keyed by upper-case
            // names, as Tables is, for any match. TableColumns has no initializer here and has to
            // be assigned before this runs.
            if (!TableColumns.TryGetValue(tableName.ToUpper(), out var tableDefinition))
                return string.Empty;

            // Each table entry is itself a dictionary whose columns key holds the column list;
            // other keys in the entry are ignored.
            if (!tableDefinition.TryGetValue("columns", out var columns))
                return string.Empty;

            // The cast only succeeds when the stored value is exactly a Dictionary<string,
            // object>[] array; a list or any other collection throws InvalidCastException. Each
            // element must have both name and type keys, or the indexer throws
            // KeyNotFoundException. A null name or type prints as nothing in the interpolation.
            return string.Join(",\n", ((Dictionary<string, object>[])columns)
                .Select(columnTuple => $"{columnTuple["name"]} {columnTuple["type"]}"));
        }
    }

}
