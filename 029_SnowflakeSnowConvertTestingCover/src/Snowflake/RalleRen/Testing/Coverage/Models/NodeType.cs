/*
 * Names node kinds as plain strings, grouped into root, statement, branch, DML, dynamic SQL and
 * flow-control kinds. IsBranch reports whether a kind belongs to the branch set. Any string
 * outside that set, including an unknown kind, counts as not a branch.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testing.Coverage.Models
{
    /// <summary>
    /// Constants for node type discriminators (open string, not enum,
    /// to allow new node types in future schema versions).
    /// </summary>
    public static class NodeType
    {
        // Root
        public const string DDL_PROCEDURE = "DDL_PROCEDURE";

        // Statement-level
        public const string DDL_CREATE_TABLE = "DDL_CREATE_TABLE";
        public const string DDL_DROP_TABLE = "DDL_DROP_TABLE";
        public const string DDL_ALTER_TABLE = "DDL_ALTER_TABLE";
        public const string DDL_CREATE_INDEX = "DDL_CREATE_INDEX";
        public const string DDL_TRUNCATE = "DDL_TRUNCATE";

        // Branch
        public const string IF_THEN = "IF_THEN";
        public const string IF_ELSEIF = "IF_ELSEIF";
        public const string IF_ELSE = "IF_ELSE";
        public const string LOOP_BODY = "LOOP_BODY";
        public const string EXCEPTION_HANDLER = "EXCEPTION_HANDLER";

        // DML
        public const string DML_INSERT = "DML_INSERT";
        public const string DML_UPDATE = "DML_UPDATE";
        public const string DML_DELETE = "DML_DELETE";
        public const string DML_MERGE = "DML_MERGE";
        public const string DQL_SELECT = "DQL_SELECT";

        // Dynamic SQL
        public const string DYNAMIC_SQL = "DYNAMIC_SQL";

        // Flow control
        public const string THROW = "THROW";
        public const string RAISERROR = "RAISERROR";

        /// <summary>
        /// The root DDL_PROCEDURE is in this set along with the branch kinds. The default comparer
        /// is ordinal and case-sensitive, so "if_then" does not match.
        /// </summary>
        private static readonly HashSet<string> BranchNodeTypes = new()
        {
            DDL_PROCEDURE,
            IF_THEN, IF_ELSEIF, IF_ELSE, LOOP_BODY, EXCEPTION_HANDLER
        };

        /// <summary>
        /// Returns false for null and for any string not listed in the set, such as DML_INSERT.
        /// </summary>
        public static bool IsBranch(string nodeType) => BranchNodeTypes.Contains(nodeType);
    }
}
