/*
 * Holds one ready-made SQL INSERT statement per analysis-output table. Each statement adds a
 * single row to a documentation_metadata table, pairing an uppercase table name with a block of
 * plain-text column documentation. The statements are string constants, so they are fixed at
 * compile time and need no setup before use. A lazily built dictionary maps each constant's C#
 * name to its text and is exposed through a static read-only property. Callers can reference a
 * constant directly or enumerate all statements by key. Nothing here opens a connection or runs
 * SQL; executing the text is left to whoever reads it.
 */
using System.Collections.Generic;

namespace Snowflake.Chatbot.constants;

/// <summary>
/// The class is only a container: it has no instance state, and every member is a const string or
/// static. Adding a table means adding a const and a matching entry in the dictionary below. A
/// const without an entry can still be used by name, but code that walks Inserts will not see it.
/// </summary>
public class TableDocumentationMetadataInsertStatements
{
    /// <summary>
    /// The statement follows the shape shared by every constant here: a two-column INSERT with one
    /// VALUES tuple, the table name as the first single-quoted literal and the description as the
    /// second. Because the C# literal is verbatim, its line breaks and the four-space indentation
    /// of the field lines become part of the stored text, and the line endings match those of this
    /// source file. In a verbatim literal each pair of double quotes yields one, so """" yields two
    /// double-quote characters; SQL keeps them unchanged inside a single-quoted string, giving
    /// ""supported"" in the stored text.
    /// </summary>
    public const string DbxElementsInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('DBXELEMENTSINVENTORIES',
 'This DBXELEMENTSINVENTORIES table lists the DBX elements found inside notebooks.
    Element: The DBX element name.
    ProjectId: Name of the project (root directory the tool was run on)
    FileId: File where the element was found and the relative path to that file.
    Count: The number of times that element shows up in a single line.
    Category: The element category.
    Kind: A category for each element.  These could include Function or Magic.
    Line: The line number in the source files where the element was found.
    PackageName: The name of the package where the element was found.
    Supported: Whether this reference is """"supported"""" or not. Values:  True/False.
    Automated: Whether or not the tool can automatically convert it. Values:  True/False.
    Status: The categorization of each element. The options are Rename, Direct, Helper, Transformation, WorkAround, NotSupported, NotDefined.
    SessionId: Unique identifier for each run of the tool.
    SnowConvertCoreVersion: The version number for the core code process of the tool.
    CellId: If this element was found in a notebook file, the numbered location of the cell where this element was in the file.
    ExecutionId: The unique identifier for this execution of the SMA.'
);";

    /// <summary>
    /// The row for ARTIFACTDEPENDENCYINVENTORIES documents the dependency columns, including paired
    /// list and count columns such as IndirectDependencies and TotalIndirectDependencies. This text
    /// contains no apostrophes or double quotes, so it needs no escaping in either C# or SQL.
    /// Adding one later would require doubling it, as the other constants do.
    /// </summary>
    public const string ArtifactDependencyInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('ARTIFACTDEPENDENCYINVENTORIES',
 'The ARTIFACTDEPENDENCYINVENTORIES table lists the artifact dependencies of each file analyzed by the SMA. This inventory allows the user to determine which artifacts are needed for the file to work properly in Snowflake
The following are considered artifacts: a third-party library, SQL entity, source of a read or write operation, and another source code file in the workload
ExecutionId: the identifier of the execution
FileId: the identifier of the source code file
Dependency: the artifact dependency that the current file has
Type: the type of the artifact dependency
Success: If the artifact needs any intervention, it shows FALSE; otherwise, it shows TRUE
StatusDetail: the status of the artifact dependency, based on the type
Arguments: an extra data of the artifact dependency, based on the type
Location: the collection of cell ID and line number where the artifact dependency is being used in the source code file
IndirectDependencies: A list of other files that this file relies on, even if not directly
TotalIndirectDependencies: The total count of these indirect dependencies.
DirectParents: A list of files that directly use this file
TotalDirectParents: The total count of these direct parent files
IndirectParents: A list of files that use this file indirectly (through other files)
TotalIndirectParents: The total count of these indirect parent files.'
);";

    /// <summary>
    /// The CHECKPOINTSINVENTORIES row describes ModeNumber with bracketed values, Schema [1] and
    /// DataFrame [2]. The brackets are ordinary characters inside the SQL string literal and have
    /// no special meaning to C# or SQL here.
    /// </summary>
    public const string CheckpointsInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('CHECKPOINTSINVENTORIES',
 'The CHECKPOINTSINVENTORIES table lists the generated checkpoints for the user workload, these checkpoints are completely capable to be used in the Checkpoints Feature from the Snowflake Extension.
Name: The checkpoint name (using the format described before).
FileId: the relative path of the file (starting from the input folder the user chose in the SMA tool).
CellId: the number of cell where the DataFrame operation was found inside a notebook file.
Line: line number where the DataFrame operation was found.
ColumnLine: the column number where the DataFrame operation was found.
TypeCheckpoint: the use case of the checkpoints (Collection or Validation).
DataFrameName: The name of the DataFrame.
LocationAssignment: The assignment number of the DataFrame name.
Enabled: Indicates whether the checkpoint is enabled (True or False).
ModeNumber: The mode number of the collection (Schema [1] or DataFrame [2]).
SampleDataframe: The sample of the DataFrame.
EntryPoint: The entry point that guide the flow to execute the checkpoint.
ExecutionId: the execution id.'
);";

    /// <summary>
    /// The semicolon mentioned in the RelatedDataFrames line is inside the quoted literal, so SQL
    /// treats it as text. Only the final ); closes the statement.
    /// </summary>
    public const string DataframesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('DATAFRAMESINVENTORIES',
 'The DATAFRAMESINVENTORIES table lists the dataframes assignments found in order to be used to generate checkpoints for the user workload.
FullName: The full name of the DataFrame.
Name: The simple name of the variable of the DataFrame.
FileId: The relative path of the file (starting from the input folder the user chose in the SMA tool).
CellId: The number of cells where the DataFrame operation was found inside a notebook file.
Line: The line number where the DataFrame operation was found.
ColumnLine: The column number where the DataFrame operation was found.
AssignmentNumber: The number of assignments for this particular identifier (not symbol) in the file.
RelevantFunction: The relevant function why this was collected.
RelatedDataFrames: The full qualified name of the DataFrame(s) involved in the operation (separated by semicolon).
EntryPoints: it will be empty for this phase. In a later phase, it will be filled.
ExecutionId: the execution id.'
);";

    /// <summary>
    /// The EXECUTIONFLOWINVENTORIES row lists caller and invoked scopes with their types. As in the
    /// other texts, an opening description is followed by one line per column in the form Name:
    /// description.
    /// </summary>
    public const string ExecutionFlowInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('EXECUTIONFLOWINVENTORIES',
 'The EXECUTIONFLOWINVENTORIES lists the relations between the different workload scopes, based on the function calls found. This inventory main purpose is to serve as the base for the entry points identification.
Caller: The full name of the scope where the call was found.
CallerType: The type of the scope where the call was found. This can be: Function, Class, or Module.
Invoked: The full name of the element that was called.
InvokedType: The type of the element. This can be: Function or Class.
FileId: The relative path of the file. (Starting from the input folder the user chose in the SMA tool)
CellId: The cell number where the call was found inside a notebook file, if applies.
Line: The line number where the call was found.
ColumnLine: The column number where the call was found.
ExecutionId: The execution id.'
);";

    /// <summary>
    /// The IMPORTUSAGESINVENTORIES text says Kind is always empty and marks Automated and Status as
    /// deprecated. It uses the same """" escape as the DBX constant, so IsSnowparkAnacondaSupported
    /// is described with ""supported"" in the stored text.
    /// </summary>
    public const string ImportUsagesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('IMPORTUSAGESINVENTORIES',
 'The IMPORTUSAGESINVENTORIES table has all the referenced import calls in the codebase. An import is classified as an external library that gets imported in at any point in the file.
Element: is the unique name for the actual spark reference.
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: the number of times that element shows up in a single line.
Alias: the alias of the element (if any).
Kind: null/empty value because all elements are imports.
Line: the line number in the source files where the element was found..
PackageName: the name of the package where the element was found.
IsSnowparkAnacondaSupported: Whether this reference is """"supported"""" or not. Values:  True/False.
Automated: null/empty. This column is deprecated.
Status: value Invalid. This column is deprecated.
Statement: the code where the element was used.  [NOTE: This column is not sent via telemetry.]
SessionId: Unique identifier for each run of the tool.
SnowConvertCoreVersion: the version number for the core code process of the tool
SnowparkVersion: the version of snowpark API available for the specified technology and run of the tool.
ElementPackage: the package name where the imported element is declared (when available).
CellId: if this element was found in a notebook file, the numbered location of the cell where this element was in the file.
ExecutionId: the unique identifier for this execution of the SMA.
Origin: category of the import reference. Possible values are BuiltIn, ThirdPartyLib, or blank.
FullName: It represents the correct full path for the current element.'
);";

    /// <summary>
    /// Two escapes are in use here. First, file''s becomes file's in the stored row, because a
    /// doubled single quote inside a single-quoted SQL literal stands for one quote. Second,
    /// """"Successful"""" becomes ""Successful"" after C# reduces each pair of double quotes.
    /// Removing the SQL doubling would end the SQL literal early and break the statement; removing
    /// the C# doubling would end the C# literal and break the build.
    /// </summary>
    public const string InputFilesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('INPUTFILESINVENTORIES',
 'Similar to the files inventory, the INPUTFILESINVENTORIES table has a list of every file by filetype and size.
Element: filename (same as FileId)
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: count of files with that filename
SessionId: Unique identifier for each session of the tool.
Extension: the file''s extension
Technology: the source file''s technology based on extension
Bytes: size of the file in bytes
CharacterLength: count of characters in the file
LinesOfCode: lines of code in the file
ParserResult: """"Successful"""" if the cell was fully parsed, """"Error"""" if it was not parsed.
ExecutionId: The unique identifier for this execution of the SMA.'
);";

    /// <summary>
    /// The IOFILESINVENTORIES row documents read and write locations, with Mode given in the text
    /// as Read or Write. Column names keep their own casing, such as isLiteral in lower camel case,
    /// because they are plain words inside the description, not identifiers the statement uses.
    /// </summary>
    public const string IoFilesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('IOFILESINVENTORIES',
 'The IOFILESINVENTORIES table lists all external elements that are being read from or written to in the codebase.
Element: the file, variable, or other element being read or written
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: count of files with that filename
isLiteral: if the read/write location was in a literal
Format: if the SMA can determine the format of the element (such as csv, json, etc.)
FormatType: if the format above is specific
Mode: value will be Read or Write depending on whether there is a reader or writer
Supported: Whether this operation is supported in Snowpark
Line: the line in the file where the read or write occurs
SessionId: Unique identifier for each session of the tool
OptionSettings: if a parameter is defined in the element, it will be listed here
CellId: cell id where that element was in that FileId (if in a notebook, null otherwise)
ExecutionId: Unique identifier for each run of the tool'
);";

    /// <summary>
    /// Unlike most of the other texts, this one speaks directly to a reader choosing a table: it
    /// lists the questions the table answers and spells out WHERE filters. The filter values use
    /// doubled single quotes, so ''NotSupported'' is stored as 'NotSupported' and the stored
    /// sentence reads WHERE Category = 'NotSupported', a valid SQL predicate. These WHERE clauses
    /// are only text inside the literal; the INSERT itself has no filter.
    /// </summary>
    public const string IssuesConnect = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('ISSUESCONNECT',
 'The ISSUESCONNECT table stores all conversion issues, errors, warnings, and problems found during code analysis. Use this table to answer questions about: How many issues were found? How many errors? How many warnings? How many NotSupported items? How many conversion problems? What issues exist? This table contains every issue, error, warning, and conversion problem discovered in the codebase during assessment.
Code: is the unique code for the issues reported by the tool .
Description: the text describing the issue and the name of the spark reference when applies.
Category: the classification of each issue. The options are Warning, Conversion Error, and Parser Error, Helper, Transformation, WorkAround, NotSupported, NotDefined. Use this column to filter by issue type. To find NotSupported items, filter WHERE Category = ''NotSupported''. To find warnings, filter WHERE Category = ''Warning''. To find conversion errors, filter WHERE Category = ''Conversion Error''.
NodeType: the name associated to the syntax node where the  issue was found.
FileId: file where the spark reference was found and the relative path to that file.
ProjectId: name of the project (root directory the tool was run on)
Line: the line number in the source file where the issue was found.
ColumnLine: the column position in the source file where the issue was found.
ExecutionId: The unique identifier for this execution of the SMA.'
);";

    /// <summary>
    /// The JOINSINVENTORIES row describes isSelfJoin, HasLeftAlias and HasRightAlias as TRUE or
    /// FALSE. These are words within the description, not SQL boolean values, since the whole text
    /// is one string literal.
    /// </summary>
    public const string JoinsInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('JOINSINVENTORIES',
 'The JOINSINVENTORIES table has an inventory of all dataframe joins done in that codebase.
Element: line number where the join begins (and ends, if not on a single line)
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: count of files with that filename
isSelfJoin: TRUE if the join is a self join, FALSE if not
HasLeftAlias: TRUE if the join has a left alias, FALSE if not
HasRightAlias: TRUE if the join has a right alias, FALSE if not
Line: line number where the join begins
SessionId: Unique identifier for each session of the tool
CellId: cell id where that element was in that FileId (if in a notebook, null otherwise)
ExecutionId: Unique identifier for each run of the tool'
);";

    /// <summary>
    /// The NOTEBOOKCELLSINVENTORIES text uses the same """" escape for the ParsingResult values,
    /// giving ""Successful"" and ""Error"" in the stored row.
    /// </summary>
    public const string NotebookCellsInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('NOTEBOOKCELLSINVENTORIES',
 'The NOTEBOOKCELLSINVENTORIES table  gives an inventory of all cells in a notebook based on the source code for each cell and the lines of code in that cell.
Element: source language (Python, Scala, or SQL)
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: count of files with that filename
CellId: cell id where that element was in that FileId (if in a notebook, null otherwise)
Arguments: null (this field will be empty)
LOC: lines of code in that cell
Size: count of characters in that cell
SupportedStatus: TRUE, unless the element (source language) is not supported by the SMA tool (FALSE)
ParsingResult: """"Successful"""" if the cell was fully parsed, """"Error"""" if it was not parsed.
ExecutionId: Unique identifier for each run of the tool'
);";

    /// <summary>
    /// The NOTEBOOKSIZEINVENTORIES row documents per-language line counts. Its text states that
    /// PythonLOC, ScalaLOC and SqlLOC will be 0 for non-notebook files and that Line will be empty.
    /// </summary>
    public const string NotebookSizeInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('NOTEBOOKSIZEINVENTORIES',
 'The NOTEBOOKSIZEINVENTORIES table lists the size in lines of code of different source languages present in notebook files.
Element: filename (for this spreadsheet, it is the same as the FileId)
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: count of files with that filename
PythonLOC: Python lines of code present in notebook cells (will be 0 for non-notebook files)
ScalaLOC: Scala lines of code present in notebook cells (will be 0 for non-notebook files)
SqlLOC: SQL lines of code present in notebook cells (will be 0 for non-notebook files)
Line: null (this field will be empty)
SessionId: Unique identifier for each session of the tool.
ExecutionId: Unique identifier for each run of the tool.'
);";

    /// <summary>
    /// The PACKAGESINVENTORIES row documents five columns: Element, ProjectId, FileId, Count and
    /// ExecutionId.
    /// </summary>
    public const string PackagesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('PACKAGESINVENTORIES',
 'The PACKAGESINVENTORIES table has
Element: is the name of the package.
ProjectId: name of the project (root directory t tablehe tool was run on)
FileId: file where package was found and the relative path to that file.
Count: the number of times that element shows up in a single line.
ExecutionId: Unique identifier for each run of the tool.'
);";

    /// <summary>
    /// The text opens with a [Python Only] tag, which is stored as part of the description. It
    /// lists the same Status vocabulary as the DBX and Spark rows (Rename, Direct, Helper,
    /// Transformation, WorkAround, NotSupported, NotDefined) and adds a PandasVersion column.
    /// </summary>
    public const string PandasUsagesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('PANDASUSAGESINVENTORIES',
 '[Python Only] The PANDASUSAGESINVENTORIES table lists every reference to the Pandas API present in the scanned codebase.
Element: is the unique name for the actual pandas reference.
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: the number of times that element shows up in a single line.
Alias: the alias of the element (applies just for import elements).
Kind: a category for each element.  These could include Class, Variable, Function, Import and others.
Line: the line number in the source files where the element was found..
PackageName: the name of the package where the element was found.
Supported: Whether this reference is """"supported"""" or not. Values:  True/False.
Automated: Whether or not the tool can automatically convert it. Values:  True/False.
Status: the categorization of each element.  The options are Rename, Direct, Helper, Transformation, WorkAround, NotSupported, NotDefined.
Statement: how that element was used. [NOTE: This column is not sent via telemetry.]
SessionId: Unique identifier for each run of the tool.
SnowConvertCoreVersion: the version number for the core code process of the tool
SnowparkVersion: the version of Snowpark API available for the specified technology and run of the tool.
PandasVersion: version number of the pandas API that was used to identify elements in this codebase
CellId: cell id where that element was in that FileId (if in a notebook, null otherwise)
ExecutionId: Unique identifier for each run of the tool.'
);";

    /// <summary>
    /// Beyond the fields it shares with the Pandas row, the SPARKUSAGESINVENTORIES row adds
    /// IsSnowparkConnectSupported. Its Supported line uses the same """" escape, storing
    /// ""supported"".
    /// </summary>
    public const string SparkUsagesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('SPARKUSAGESINVENTORIES',
 'The SPARKUSAGESINVENTORIES table shows the exact location and usage for each reference to the Spark API. This information is used to build the Readiness Score.
Element: is the unique name for the actual spark reference.
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: the number of times that element shows up in a single line.
Alias: the alias of the element (applies just for import elements).
Kind: a category for each element.  These could include Class, Variable, Function, Import and others.
Line: the line number in the source files where the element was found..
PackageName: the name of the package where the element was found.
Supported: Whether this reference is """"supported"""" or not. Values:  True/False.
Automated: Whether or not the tool can automatically convert it. Values:  True/False.
Status: the categorization of each element.  The options are Rename, Direct, Helper, Transformation, WorkAround, NotSupported, NotDefined.
Statement: the code where the element was used.  [NOTE: This column is not sent via telemetry.]
SessionId: Unique identifier for each run of the tool.
SnowConvertCoreVersion: the version number for the core code process of the tool
SnowparkVersion: the version of Snowpark API available for the specified technology and run of the tool.
CellId: if this element was found in a notebook file, the numbered location of the cell where this element was in the file.
ExecutionId: the unique identifier for this execution of the SMA.
IsSnowparkConnectSupported: Indicates whether this reference is supported by Snowpark Connect.
ExecutionId: Unique identifier for each run of the tool.'
);";

    /// <summary>
    /// The SQLEMBEDDEDUSAGEINVENTORIES row gives example element kinds and ParsingStatus values in
    /// parentheses. It also documents the HasLiteral, HasVariable, HasFunction and HasInterpolation
    /// flags for each SQL element.
    /// </summary>
    public const string SqlEmbeddedUsageInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('SQLEMBEDDEDUSAGEINVENTORIES',
 'The SQLEMBEDDEDUSAGEINVENTORIES table has a count of SQL keywords present in sql spark elements.
Element: Name for the code element where the SQL was found (e.g., SqlFromClause, SqlSelect, SqlSelectBody, SqlSignedNumericLiteral).
ProjectId: Name of the project (root directory the tool was run on).
FileId: File where the SQL reference was found and the relative path to that file.
Count: The number of times that element shows up in a single line.
ExecutionId: Unique identifier for each run of the tool.
LibraryName: Name of the library being used.
HasLiteral: Indicates whether the element contains literals.
HasVariable: Indicates whether the element contains variables.
HasFunction: Indicates whether the element contains functions.
ParsingStatus: Indicates the parsing status (e.g., Success, Failed, Partial).
HasInterpolation: Indicates whether the element contains interpolations.
CellId: The notebook cell ID.
Line: The line number where that element occurs. Column: The column number where that element occurs.'
);";

    /// <summary>
    /// The THIRDPARTYUSAGESINVENTORIES text says that, in Python, PackageName is the concatenation
    /// of ProjectId and FileId. That rule exists only as documentation; nothing in this class
    /// computes it.
    /// </summary>
    public const string ThirdPartyUsagesInventories = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('THIRDPARTYUSAGESINVENTORIES',
 'The THIRDPARTYUSAGESINVENTORIES table has
Element: is the unique name for the third party reference.
ProjectId: name of the project (root directory the tool was run on)
FileId: file where the spark reference was found and the relative path to that file.
Count: the number of times that element shows up in a single line.
Alias: the alias of the element (if any).
Kind: categorization of the element such as variable, type, function, or class.
Line: the line number in the source files where the element was found.
PackageName: package name for the element (concatenation of ProjectId and FileId in Python).
Statement: the code where the element was used.  [NOTE: This column is not sent via telemetry.]
SessionId: Unique identifier for each session of the tool.
CellId: cell id where that element was in that FileId (if in a notebook, null otherwise)
ExecutionId: Unique identifier for each execution of the tool.'
);";

    /// <summary>
    /// The TOOLEXECUTIONS row documents each run of the tool, with StartTime and EndTime described
    /// as timestamps and two ToolName values given.
    /// </summary>
    public const string ToolExecutions = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('TOOLEXECUTIONS',
 'The TOOLEXECUTIONS table has
ExecutionId: Unique identifier for each run of the tool.
ToolName: the name of the tool. Values: PythonSnowConvert SparkSnowConvert (scala tool)
ToolVersion: the version number of the tool.
AssemblyName: the name of the code processor (essentially, a longer version of the ToolName)
LogFile: whether a log file was sent on an exception/failure
FinalResult: where the tool stopped if there was an exception/failure
ExceptionReport: if an exception report was sent on an exception/failure
StartTime: The timestamp for when the tool started executing.
EndTime: The timestamp for when the tool stopped executing.
SystemName: The serial number of the machine where the tool was executing (this is only used for troubleshooting and license validation purposes).
ExecutionId: Unique identifier for each execution of the tool.'
);";

    /// <summary>
    /// Unlike the others, this description lists nine fixed questions, each with the exact value to
    /// match in a question column, written between backticks such as `Cloud Platform`. Backticks
    /// need no escaping in either the verbatim C# string or the SQL literal, so they reach the
    /// stored row unchanged. The closing sentence limits the table to these 9 questions and points
    /// to ISSUESCONNECT for issues. Editing the list therefore means keeping the number in that
    /// sentence in step.
    /// </summary>
    public const string TechnicalDiscoveryInventory = @"INSERT INTO documentation_metadata (table_name, documentation_text)
VALUES
('TECHNICALDISCOVERYINVENTORY',
 'The TECHNICALDISCOVERYINVENTORY table stores user-provided answers to technical discovery questions about the project setup and environment. This table does NOT contain code analysis results, issues, errors, warnings, or conversion problems - use ISSUESCONNECT for those. This table ONLY stores answers to these specific questions:
1. What data sources are being referenced in this codebase?  and to find the answer the where should filter the question column with the value `Data Source`
2. How do you typically move data in and out of your source system?  and to find the answer the where should filter the question column with the value `Move Data`
3. What is your primary cloud platform?  and to find the answer the where should filter the question column with the value `Cloud Platform`
4. What cloud regions are in consideration for this workload?  and to find the answer the where should filter the question column with the value `Cloud Region`
5. If you have Spark code, what version of Spark does this workload use?  and to find the answer the where should filter the question column with the value `Spark Version`
6. If you have Python code, what version of Python are you using?  and to find the answer the where should filter the question column with the value `Python Version`
7. If you have Scala code, what version of Scala are you using?  and to find the answer the where should filter the question column with the value `Scala Version`
8. Are you using any governance tools for this workload?  and to find the answer the where should filter the question column with the value `Governance Tool`
9. Do you have any existing unit tests for this?  and to find the answer the where should filter the question column with the value `Unit Tests`
If the question is not one of these 9 specific questions above, do not use this table.'
);";

    /// <summary>
    /// Builds the name-to-statement map on first access to Inserts rather than when the type loads.
    /// The Lazy constructor that takes only a factory uses ExecutionAndPublication mode, so
    /// concurrent first readers wait for a single build and all get the same dictionary. Keys are
    /// the C# constant names, such as "IssuesConnect", not the uppercase table names such as
    /// ISSUESCONNECT inside the SQL. The default comparer is case-sensitive, so "issuesconnect"
    /// finds nothing. Entries use indexer assignment, so a repeated key would replace the earlier
    /// value instead of throwing.
    /// </summary>
    private static readonly System.Lazy<IReadOnlyDictionary<string, string>> inserts = new(() =>
        new Dictionary<string, string>
        {
            ["DbxElementsInventories"] = DbxElementsInventories,
            ["ArtifactDependencyInventories"] = ArtifactDependencyInventories,
            ["CheckpointsInventories"] = CheckpointsInventories,
            ["DataframesInventories"] = DataframesInventories,
            ["ExecutionFlowInventories"] = ExecutionFlowInventories,
            ["ImportUsagesInventories"] = ImportUsagesInventories,
            ["InputFilesInventories"] = InputFilesInventories,
            ["IoFilesInventories"] = IoFilesInventories,
            ["IssuesConnect"] = IssuesConnect,
            ["JoinsInventories"] = JoinsInventories,
            ["NotebookCellsInventories"] = NotebookCellsInventories,
            ["NotebookSizeInventories"] = NotebookSizeInventories,
            ["PackagesInventories"] = PackagesInventories,
            ["PandasUsagesInventories"] = PandasUsagesInventories,
            ["SparkUsagesInventories"] = SparkUsagesInventories,
            ["SqlEmbeddedUsageInventories"] = SqlEmbeddedUsageInventories,
            ["ThirdPartyUsagesInventories"] = ThirdPartyUsagesInventories,
            ["ToolExecutions"] = ToolExecutions,
            ["TechnicalDiscoveryInventory"] = TechnicalDiscoveryInventory
    });

    /// <summary>
    /// Returns the lazily built map. The first call triggers construction, and later calls return
    /// the same instance. A lookup through the indexer with an unknown key throws
    /// KeyNotFoundException, so callers that may pass other names can use TryGetValue instead.
    /// Enumerating the map yields all 19 statements, one per constant, in an order the code does
    /// not guarantee.
    /// </summary>
    public static IReadOnlyDictionary<string, string> Inserts => inserts.Value;
}
