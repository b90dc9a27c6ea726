/*
 * Static helpers for table handling when converting Oracle DDL: a case-insensitive set of Oracle
 * data dictionary names, routines that turn table elements into pretty-printed comment text and
 * attach pending comments to the next element pushed onto a stack, and lookups that walk the
 * context's parents to the nearest column definition to read its type or default value.
 * SaveMessageAndCommentedNode fills a caller-owned comment list that SaveNodeToStack later
 * empties, so both calls must share the same list.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public static class OraToSnowTableUtils
    {
        /// <summary>
        /// Table names from Oracle's built-in data dictionary that can be transmitted without changes
        /// </summary>
        public static readonly HashSet<string> RunableBuiltInTablesWithoutSchema = new(StringComparer.OrdinalIgnoreCase)
        {
            "ALL_ARGUMENTS", "ALL_CATALOG", "ALL_COL_COMMENTS", "ALL_CONS_COLUMNS", "ALL_CONSTRAINTS",
            "ALL_DB_LINKS", "ALL_ERRORS", "ALL_IND_COLUMNS", "ALL_INDEXES", "ALL_LOBS", "ALL_OBJECT_TABLES",
            "ALL_OBJECTS", "ALL_SEQUENCES", "ALL_SNAPSHOTS", "ALL_SOURCE", "ALL_SYNONYMS",
            "ALL_TAB_COL_STATISTICS", "ALL_TAB_COLUMNS", "ALL_TAB_COMMENTS", "ALL_TAB_PRIVS",
            "ALL_TABLES", "ALL_TRIGGER_COLS", "ALL_TRIGGERS", "ALL_TYPES", "ALL_UPDATABLE_COLUMNS",
            "ALL_USERS", "ALL_VIEWS",
            "AUDIT_ACTIONS",
            "DATABASE_COMPATIBLE_LEVEL", "DBA_DB_LINKS", "DBA_ERRORS", "DBA_OBJECTS", "DBA_ROLE_PRIVS",
            "DBA_ROLES", "DBA_SOURCE", "DBA_TAB_COLUMNS", "DBA_TAB_PRIVS", "DBA_TABLESPACES",
            "DBA_TRIGGERS", "DBA_TS_QUOTAS", "DBA_USERS", "DBA_VIEWS",
            "DICT_COLUMNS", "DICTIONARY",
            "GLOBAL_NAME",
            "MAP_OBJECT",
            "NLS_DATABASE_PARAMETERS", "NLS_INSTANCE_PARAMETERS", "NLS_SESSION_PARAMETERS",
            "OL$", "OL$HINTS", "OL$NODES",
            "PRODUCT_COMPONENT_VERSION",
            "ROLE_TAB_PRIVS",
            "SESSION_PRIVS", "SESSION_ROLES",
            "STMT_AUDIT_OPTION_MAP", "SYSTEM_PRIVILEGE_MAP",
            "TABLE_PRIVILEGE_MAP", "TABLE_PRIVILEGES",
            "USER_PRIVILEGE_MAP", "USER_TAB_COLUMNS",

            // Workload management (WLM_*)
            "WLM_CLASSIFIER_PLAN", "WLM_METRICS_STREAM", "WLM_MPA_STREAM", "WLM_VIOLATION_STREAM",

            "XS$CACHE_ACTIONS", "XS$CACHE_DELETE", "XS$VALIDATION_TABLE",
        };

        public static void SaveMessageAndCommentedNode(List<string> comments, ISqlTableElement element, Zenletia.Common.AST.AstLocatorToken locator)
        {
            // Appends the element's pretty-printed text to the caller's list; nothing is pushed
            // here.
            comments.Add(
                CommonUtils.PrettyPrint(
                    element,
                    locator,
                    true,
                    false,
                    null));
        }

        public static void SaveNodeToStack(
            Stack<ISqlTableElement> newList,
            List<string> comments,
            ISqlTableElement node)
        {
            // Comments are attached only when both the list and the stack hold something. When the
            // stack is empty, the node is pushed plain and the comments stay pending for a later
            // push. For example, the first node with two pending comments is pushed without them.
            if (comments.Any() &&
                newList.Any())
            {
                newList.Push(
                    NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(
                        comments,
                        node,
                        string.Empty,
                        false));

                // Cleared so the same comments are not attached to a later node again.
                comments.Clear();
            }
            else
            {
                newList.Push(node);
            }
        }

        public static SqlDataType GetParentColumnDefinitionType(OraToSnowContext context)
        {
            // Takes the nearest SqlColumnDefinition among the parents; with none, the
            // null-conditional leaves columnType without a value.
            Option<SqlDataType>? columnType = context
                .GetParents()
                .FirstOfType<SqlColumnDefinition>(context)
                ?.ColumnType;

            if (!columnType.HasValue)
            {
                return null;
            }

            return (SqlDataType)columnType.Value;
        }

        public static SqlExpr GetParentColumnDefinitionDefaultValue(OraToSnowContext context)
        {
            var columnDefinition = context.GetParents().FirstOfType<SqlColumnDefinition>(context);
            if (columnDefinition != null)
            {
                // Options are scanned in order and the first default with a clause wins. A default
                // constraint without a clause does not stop the scan.
                foreach (var option in columnDefinition.ColumnOptions)
                {
                    // Oracle maintains the 'DEFAULT' option inside a 'COLUMN_CONSTRAINT' (COLUMN_CONSTRAINT -> DEFAULT_COLUMN_CONSTRAINT)
                    var columnConstraint = (option as OraColumnConstraintSequence)?.ColumnConstraint.FirstOrDefault(x => x.ColumnConstraint is SqlDefaultColumnConstraint);

                    if (columnConstraint?.ColumnConstraint is SqlDefaultColumnConstraint constraintDefault)
                    {
                        if (constraintDefault.DefaultClause != null)
                        {
                            var defaultOption = constraintDefault.DefaultClause.DefaultOption;
                            // Yields null when the default option is not a
                            // SqlDefaultOptionExpression.
                            return (defaultOption.Value as SqlDefaultOptionExpression)?.ValueExpression;
                        }
                    }
                }
            }
            return null;
        }
    }
}
