using System;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Represents the possible datetime keywords that are used to specify time components or intervals
/// in ANSI SQL date/time operations. These keywords are used in various temporal expressions and
/// functions to manipulate or extract specific parts of date/time values.
/// 
/// The enumeration values correspond to internal keyword reference IDs.
/// </summary>
public enum DatetimeKeyword
{
    /// <summary>
    /// Represents a year, standard temporal unit
    /// </summary>
    Year = 641,
    /// <summary>
    /// Represents multiple years, used in interval specifications
    /// </summary>
    Years = 642,
    /// <summary>
    /// Represents a three-month quarter period
    /// </summary>
    Quarter = 442,
    /// <summary>
    /// Represents a month, standard temporal unit
    /// </summary>
    Month = 340,
    /// <summary>
    /// Represents multiple months, used in interval specifications
    /// </summary>
    Months = 341,
    /// <summary>
    /// Represents a week (7 days), standard temporal unit
    /// </summary>
    Week = 624,
    /// <summary>
    /// Represents multiple weeks, used in interval specifications
    /// </summary>
    Weeks = 625,
    /// <summary>
    /// Represents a day, fundamental temporal unit
    /// </summary>
    Day = 140,
    /// <summary>
    /// Represents multiple days, used in interval specifications
    /// </summary>
    Days = 141,
    /// <summary>
    /// Represents an hour, standard temporal unit
    /// </summary>
    Hour = 245,
    /// <summary>
    /// Represents multiple hours, used in interval specifications
    /// </summary>
    Hours = 246,
    /// <summary>
    /// Represents a minute, standard temporal unit
    /// </summary>
    Minute = 333,
    /// <summary>
    /// Represents multiple minutes, used in interval specifications
    /// </summary>
    Minutes = 334,
    /// <summary>
    /// Represents a second, basic temporal unit
    /// </summary>
    Second = 496,
    /// <summary>
    /// Represents multiple seconds, used in interval specifications
    /// </summary>
    Seconds = 497,
    /// <summary>
    /// Represents a millisecond (1/1000 of a second)
    /// </summary>
    Millisecond = 329,
    /// <summary>
    /// Represents multiple milliseconds, used in interval specifications
    /// </summary>
    Milliseconds = 330,
    /// <summary>
    /// Represents a microsecond (1/1000000 of a second)
    /// </summary>
    Microsecond = 327,
    /// <summary>
    /// Represents multiple microseconds, used in interval specifications
    /// </summary>
    Microseconds = 328
}/// <summary>
/// Defines whether the statement is an SQL variable declaration, or an SQL condition handling declaration
/// </summary>
public enum DeclareOrExceptionKeyword
{
    /// <summary>
    /// Indicates this is a variable declaration statement
    /// </summary>
    Declare = 146,
    /// <summary>
    /// Indicates this is a condition handling declaration
    /// </summary>
    Exception = 194,
}/// <summary>
/// Represents the possible keywords that dictate when a transaction is to be started.
/// </summary>
public enum DeferredImmediateKeyword
{
    /// <summary>
    /// Indicates that a transaction should be deferred until it is first used.
    /// </summary>
    Deferred = 151,
    /// <summary>
    /// Indicates that a transaction should be started immediately.
    /// </summary>
    Immediate = 250,
}

/// <summary>
/// Defines values for actions to do when encountering rows deletion
/// </summary>
public enum DeletePreserve
{
    /// <summary>
    /// Delete rows when deletion is encountered
    /// </summary>
    Delete = 155,
    /// <summary>
    /// Preserve rows when deletion is encountered
    /// </summary>
    Preserve = 433
}/// <summary>
/// Defines values for the search strategy of a recursive query
/// </summary>
public enum DepthBreadthKeyword
{
    /// <summary>
    /// Perform depth-first search
    /// </summary>
    Depth = 158,
    /// <summary>
    /// Perform breadth-first search
    /// </summary>
    Breadth = 049
}

/// <summary>
/// Indicates whether the statement is USING or INTO - representation of a keyword-like placeholder
/// </summary>
public enum Descript
{
    /// <summary>
    /// Indicates USING clause in an SQL statement
    /// </summary>
    Using = 610,
    /// <summary>
    /// Indicates INTO clause in an SQL statement
    /// </summary>
    Into = 274
}/// <summary>
/// Represents SQL diagnostics exception keywords used in condition information
/// </summary>
public enum DiagnosticsExceptionKeywords
{
    /// <summary>
    /// Reference ID for CLASS_ORIGIN condition attribute
    /// </summary>
    CLASS_ORIGIN = 76,
    /// <summary>
    /// Reference ID for CONDITION_IDENTIFIER condition attribute
    /// </summary>
    CONDITION_IDENTIFIER = 83,
    /// <summary>
    /// Reference ID for CONDITION_NUMBER condition attribute
    /// </summary>
    CONDITION_NUMBER = 99,
    /// <summary>
    /// Reference ID for MESSAGE_LENGTH condition attribute
    /// </summary>
    MESSAGE_LENGTH = 323,
    /// <summary>
    /// Reference ID for MESSAGE_TEXT condition attribute
    /// </summary>
    MESSAGE_TEXT = 325,
    /// <summary>
    /// Reference ID for RETURNED_SQLSTATE condition attribute
    /// </summary>
    RETURNED_SQLSTATE = 472,
    /// <summary>
    /// Reference ID for SUBCLASS_ORIGIN condition attribute
    /// </summary>
    SUBCLASS_ORIGIN = 539
}/// <summary>
/// Represents the possible directions for ordering (ASC for ascending or DESC for descending).
/// </summary>
public enum Direction
{
    /// <summary>
    /// Indicates ascending order.
    /// </summary>
    Asc = 22,
    /// <summary>
    /// Indicates descending order.
    /// </summary>
    Desc = 159,
}/// <summary>
/// Represents the kinds of elements that can be defined within an ASTree.
/// </summary>
public enum ElementKind
{
    /// <summary>
    /// The members carry no explicit values, so each takes its position from 0: Accept is 0,
    /// Aggregate is 1, and so on down the list. Inserting, removing or reordering a member shifts
    /// the number of every member after it. Any stored or compared integer form of a kind would
    /// then point at a different kind.
    /// </summary>
    Accept,
    Aggregate,
    Alter,
    AlterAggregate,
    AlterConstraint,
    AlterFunction,

    AlterExternalTable,
    AlterHashIndex,
    AlterIndex,
    AlterJoinIndex,
    AlterMaterializedView,
    AlterNickname,
    AlterPackage,
    AlterProtocol,
    AlterRole,
    AlterRoutine,
    AlterSchema,
    AlterSequence,
    AlterSession,
    AlterSynonym,
    AlterTable,
    AlterTrigger,
    AlterType,
    AlterView,
    AlterZone,
    Analyze,
    AnonymousBlock,
    Append,
    ArchiveLog,
    Attribute,
    Begin,
    BeginEnd,
    BeginTransaction,
    BeginDistributedTransaction,
    Break,
    Bteq,
    Btitle,
    BulkInsert,
    Call,
    CancelCommand,
    Change,
    Checkpoint,
    Clear,

    Close,
    Comment,
    Column,
    /// <summary>
    /// This member sits between Column and Commit even though its name does not fit the
    /// alphabetical run around it. Moving it to its sorted place would renumber every member from
    /// here down.
    /// </summary>
    PgsqlCommandOption,
    Commit,
    CommitTransaction,
    CommitWork,
    CommonTableExpression,
    Compute,
    Continue,
    CreateConstraint,
    CreateDatabase,
    CreateDatabaseLink,

    CreateExternalTable,
    CreateFunction,
    CreateIndex,
    CreateJoinIndex,
    CreateMacro,
    CreateMaterializedView,
    CreatePackage,
    CreatePackageBody,
    CreatePackageBodyFunction,
    CreatePackageBodyProcedure,
    CreateProcedure,
    CreateSchema,
    CreateDatasetSchema,
    CreateRole,
    CreateSequence,
    CreateStage,
    CreateStream,
    CreateSynonym,
    CreateTable,
    CreateTrigger,
    CreateType,
    CreateTypeBody,
    CreateView,
    ConstantDeclare,
    Cursor,
    Deallocate,
    Declare,
    DeclareCursor,
    Define,
    Delete,
    DistStyle,
    Disable,
    Drop,

    DropConstraint,
    DropExternalTable,
    DropFunction,
    DropIndex,
    DropJoinIndex,
    DropMacro,
    DropMaterializedView,
    DropPackage,
    DropProcedure,
    DropSequence,
    DropSynonym,
    DropTable,
    DropTrigger,
    DropType,
    DropVariable,
    DropView,
    DruidNativeQuery,
    Enable,
    EtlProcess,
    Execute,

    Exception,
    Exit,
    ExplainPlan,
    Fetch,
    Fload,
    For,
    Go,
    GotoLabel,
    Grant,
    Host,
    If,
    Insert,
    Iterate,
    Leave,
    LoadData,
    LockTable,
    Merge,
    Message,
    MissingObject,
    Mload,
    Open,
    OpenRowsetBulk,
    PackageType,
    Print,
    Pragma,
    Prompt,

    Raise,
    Raiserror,
    Reconfigure,
    RefreshMaterializedView,
    Remark,
    Rename,
    RenameObject,
    RenameTable,
    RenameTrigger,
    RenameView,
    Return,
    Returns,
    Revoke,
    Rollback,
    RollbackTransaction,
    RollbackWork,
    SaveTransaction,
    Select,
    Set,
    SetCatalog,
    Show,
    Spool,
    Start,
    Tablespace,
    Throw,

    Tpt,
    Tpump,
    TruncateTable,
    Unload,
    UnknownObject,
    Update,
    UpdateStatistics,
    Use,
    VariableDeclare,
    Waitfor,
    WheneverError,
    While,
    /// <summary>
    /// From here on, members follow While without alphabetical order. Adding new kinds at the end
    /// keeps the numbers of all earlier members unchanged.
    /// </summary>
    SnowflakeUdf,
    RunFile,
    CreateExternalFileFormat,
    AlterLogin,
    CreateLogin,
    /// <summary>
    /// Deny is the last member, so its value is 177: 185 numbered lines from Accept to here, minus
    /// the 7 blank ones, give 178 members counted from 0.
    /// </summary>
    Deny,
    // The element kinds of the ETL package model (037): a DTSX package, a data-flow component that
    // transforms rows, and a component that calls a SQL function.
    SsisPackage,
    Transformation,
    SqlFunction,
}/// <summary>
/// Defines constant categories for SQL elements used in the ASTree.
/// </summary>
public static class ElementsCategories
{
    /// <summary>
    /// These are const fields, so C# copies each string into any assembly that uses it when that
    /// assembly is compiled. Changing a value here affects another assembly only after that
    /// assembly is rebuilt.
    /// </summary>
    public const string COMMON_CLAUSE = "Common Clause";
    /// <summary>
    /// The casing of these labels varies and is kept exactly as written. DATABASE CONSOLE COMMANDS,
    /// DCL, DDL, DML and TPUMP are all capitals, while the rest use title case. An ordinal string
    /// comparison or lookup against a label only matches this exact text.
    /// </summary>
    public const string DATABASE_CONSOLE_COMMANDS = "DATABASE CONSOLE COMMANDS";
    public const string DATA_TYPE = "Data Type";
    public const string DCL = "DCL";
    public const string DDL = "DDL";
    public const string DDL_CONTENT = "DDL Content";
    public const string DML = "DML";
    /// <summary>
    /// The field name spells out the ampersand as AMPERSAND, while the label text itself contains
    /// the "&amp;" character.
    /// </summary>
    public const string FUNCTIONS_AMPERSAND_EXPRESSIONS = "Functions & Expressions";
    public const string MULTI_LOAD = "Multi Load";
    public const string OPERATOR = "Operator";
    public const string QUERY = "Query";
    public const string SET_OPERATOR = "Set Operator";
    public const string STATEMENT = "Statement";
    /// <summary>
    /// The field name spells out the dash as DASHSYMBOL, while the label text uses " - " with a
    /// space on each side. The three Statement sub-labels share the "Statement - " prefix, so they
    /// group after the plain "Statement" label when labels are sorted as text.
    /// </summary>
    public const string STATEMENT_DASHSYMBOL_CONTROL_OF_FLOW = "Statement - Control of Flow";
    public const string STATEMENT_DASHSYMBOL_CURSORS = "Statement - Cursors";
    public const string STATEMENT_DASHSYMBOL_TRANSACTION = "Statement - Transaction";
    public const string SYSTEM_VARIABLE = "System Variable";
    public const string TPUMP = "TPUMP";
}
