/*
 * Declares enums naming alternative keywords within AST nodes, a table of code-unit category
 * labels, and the enums for coverage kinds and traits. The keyword enums use explicit,
 * non-sequential numbers. A keyword that appears in several enums carries the same number in each,
 * for example Alter is 11, written 0x0B in two of them, and Column is 88, written 0x58 in one.
 */
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The members are not in numeric order and none of them is zero, so default(ActionKeywordEnum)
    /// is an unnamed value. A switch over this enum needs a default branch.
    /// </summary>
    public enum ActionKeywordEnum
    {
        Usage = 606,
        Under = 594,
        All = 9,
        Alter = 11,
    }

    public enum AdvancedFunctionKeyword
    {
        Current_Catalog = 123,
        Current_Member = 125,
        Current_Path = 126,
        Current_Role = 127,
        Current_Schema = 128,
        Current_User = 131,
        Session_User = 507,
        System_User = 545,
        User = 608,
    }

    public enum AllOrDistinct
    {
        All = 9,
        Distinct = 169,
    }

    /// <summary>
    /// Hex and decimal literals are mixed across these enums, for example 0x06 is 6 and 0x1FD is
    /// 509. Compare the numbers, not their spelling, when checking a keyword against another enum.
    /// </summary>
    public enum AlterActionKeyword
    {
        Add = 0x06,
        Alter = 0x0B,
        Drop = 0xAE,
        Set = 0x1FD,
    }

    public enum AlterModify
    {
        Alter = 0x0B,
        Modify = 0x152,
    }

    public enum AlterRenameElement
    {
        Column = 0x58,
        Constraint = 0x6C,
    }

    public enum AsInKeyword
    {
        As = 0x15,
        In = 0xFD,
    }

    public enum AsIsKeywords
    {
        /// <summary>
        /// This member is spelled Aas, while AsInKeyword names the same value 0x15 As. Converting
        /// between the two by name fails, but a numeric cast works.
        /// </summary>
        Aas = 0x15,
        Is = 0x115,
    }

    public enum AssignOperators
    {
        /// <summary>
        /// Equal shares the number 11 with Alter in the keyword enums. A cast from this enum into
        /// one of those enums yields Alter instead of an error, because C# enum casts never check
        /// the value.
        /// </summary>
        Equal = 11,
        ColonAssign = 74,
    }

    public enum AsymmetricSymmetricKeyword
    {
        Asymmetric = 0x1A,
        Symmetric = 0x21E,
    }

    public enum BeginStartKeywords
    {
        Begin = 37,
        Start = 529,
    }

    public enum BernoulliSystemKeyword
    {
        Bernoulli = 38,
        System = 546,
    }

    public enum ByQueryKeywordEnum
    {
        Table = 548,
        Lateral = 290,
        Array = 20,
        Multiset = 344,
    }

    public enum CascadeRestrictKeyword
    {
        Cascade = 59,
        Restrict = 468,
    }

    public enum CharCharacterKeyword
    {
        Char = 67,
        Character = 70,
    }

    /// <summary>
    /// These labels are const, so C# copies each string into every assembly that uses it at compile
    /// time. Changing a value means rebuilding those assemblies. Some labels contain spaces or a
    /// slash, as in SESSION / BATCH CONTROL.
    /// </summary>
    public static class CodeUnitCategories
    {
        public const string AnonymousBlock = "ANONYMOUS BLOCK";
        public const string Constraint = "CONSTRAINT";
        public const string Constant = "CONSTANT";
        public const string Cursors = "CURSORS";
        public const string DATABASE = "DATABASE";
        public const string DbLink = "DBLINK";
        public const string DCL = "DCL";
        public const string DML = "DML";
        public const string DQL = "DQL";
        public const string Exception = "EXCEPTION";
        public const string ExternalTable = "EXTERNAL TABLE";
        public const string FileFormat = "FILE FORMAT";
        public const string FlowControl = "FLOW CONTROL";
        public const string Function = "FUNCTION";
        public const string Index = "INDEX";
        public const string JoinIndex = "JOIN INDEX";
        public const string Macro = "MACRO";
        public const string MaterializedView = "MATERIALIZED VIEW";
        public const string Other = "OTHER";
        public const string OutOfScope = "OUT OF SCOPE";
        public const string Package = "PACKAGE";
        public const string PackageBody = "PACKAGE BODY";
        public const string Pragma = "PRAGMA";
        public const string Procedure = "PROCEDURE";
        public const string Schema = "SCHEMA";
        public const string Script = "SCRIPT";
        public const string Sequence = "SEQUENCE";
        public const string SessionBatchControl = "SESSION / BATCH CONTROL";
        public const string Synonym = "SYNONYM";
        public const string Table = "TABLE";
        public const string Transaction = "TRANSACTION";
        public const string Trigger = "TRIGGER";
        public const string Type = "TYPE";
        public const string TypeBody = "TYPE BODY";
        public const string Variable = "VARIABLE";
        public const string View = "VIEW";
        public const string Wrapped = "WRAPPED";
    }

    public enum ColumnKeywords
    {
        Column = 88,
        Columns = 89,
    }

    public enum ComputationalOperationKeyword
    {
        Avg = 33,
        Max = 319,
        Min = 331,
        Sum = 541,
        Every = 191,
        Any = 15,
        Some = 517,
        Count = 118,
        Stddev_Pop = 533,
        Stddev_Samp = 534,
        Var_Samp = 614,
        Var_Pop = 613,
        Collect = 86,
        Fusion = 226,
        Intersection = 272,
    }

    public enum ConditionHandler
    {
        Continue = 0x71,
        Exit = 0xC9,
        Undo = 0x253,
    }

    public enum ConditionHandlerValue
    {
        SqlException = 526,
        SqlWarning = 528,
        /// <summary>
        /// Others (398) and Other (646) are separate members with different numbers, so a test for
        /// one does not match the other.
        /// </summary>
        Others = 398,
        Other = 646,
    }

    public enum ConditionalUnconditionalKeyword
    {
        Conditional = 0x62,
        Unconditional = 0x250,
    }

    public enum ContinueRestartKeyword
    {
        Continue = 0x71,
        Restart = 0x1D3,
    }

    public enum CoverageKind
    {
        /// <summary>
        /// The kinds are numbered 0 to 19 without gaps, so the default value is DDL_PROCEDURE.
        /// These are plain values and, unlike CoverageTraits, do not combine.
        /// </summary>
        DDL_PROCEDURE = 0,
        IF_THEN = 1,
        IF_ELSEIF = 2,
        IF_ELSE = 3,
        LOOP_BODY = 4,
        EXCEPTION_HANDLER = 5,
        DML_INSERT = 6,
        DML_UPDATE = 7,
        DML_DELETE = 8,
        DML_MERGE = 9,
        DQL_SELECT = 10,
        DYNAMIC_SQL = 11,
        THROW = 12,
        RAISERROR = 13,
        DDL_CREATE_TABLE = 14,
        DDL_DROP_TABLE = 15,
        DDL_ALTER_TABLE = 16,
        DDL_CREATE_INDEX = 17,
        DDL_TRUNCATE = 18,
        CALL = 19,
    }

    /// <summary>
    /// Each trait is its own bit, so traits combine with bitwise OR. For example, Branch | Query is
    /// 9. A new trait needs the next unused power of two, which is 256.
    /// </summary>
    [System.Flags]
    public enum CoverageTraits
    {
        /// <summary>
        /// Because None is zero, x.HasFlag(CoverageTraits.None) is true for every x. Test for "no
        /// traits" with x == CoverageTraits.None instead.
        /// </summary>
        None = 0,
        Branch = 1,
        Root = 2,
        WritesTable = 4,
        Query = 8,
        Opaque = 16,
        ContextOnly = 32,
        // 125's conversion mapping: a node no entry claims, and an access scan that gathers the target tables of
        // the nodes nested in it.
        Unclaimable = 64,
        RecordsTargets = 128,
    }

    public enum CrossOuter
    {
        Cross = 120,
        Outer = 400,
    }

    public enum DateTimeValueFunctionKeyword
    {
        /// <summary>
        /// The declaration order does not follow the numbers: Localtime (303) is listed between
        /// Current_Time (129) and Current_Timestamp (130).
        /// </summary>
        Current_Date = 124,
        Current_Time = 129,
        Localtime = 303,
        Current_Timestamp = 130,
        Localtimestamp = 304,
    }
}
