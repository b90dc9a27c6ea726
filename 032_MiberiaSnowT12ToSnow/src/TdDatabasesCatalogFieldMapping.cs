/*
 * Decides whether a field or qualifier in a query refers to the DATABASESV catalog view and, if
 * so, supplies its replacement name: DatabaseName becomes SCHEMA_NAME and the view's own qualifier
 * becomes SCHEMATA. Every method reads the current query context held by the replacer context,
 * including its qualifier-to-object map, its source qualifiers and its own reference names.
 * Qualifiers that belong to enclosing queries (correlated references) are resolved through
 * T12DbcInventory. Most public methods return false outside a query with context, and they check
 * this before calling GetQueryContext.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdDatabasesCatalogFieldMapping
    {
        private const string DatabasesV = "DATABASESV";
        private const string Schemata = "SCHEMATA";

        /// <summary>
        /// Only the fields listed here are renamed, and lookups ignore case, so "databasename" also
        /// maps to SCHEMA_NAME.
        /// </summary>
        private static readonly Dictionary<string, string> FieldNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "DatabaseName", "SCHEMA_NAME" }
        };

        /// <summary>
        /// Recognised columns of the view; unlike FieldNames, membership alone renames nothing and
        /// only marks a field as belonging to the catalog.
        /// </summary>
        private static readonly HashSet<string> ColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DatabaseName",
            "CreatorName",
            "OwnerName",
            "AccountName",
            "ProtectionType",
            "JournalFlag",
            "PermSpace",
            "SpoolSpace",
            "TempSpace",
            "CommentString",
            "CreateTimeStamp",
            "LastAlterName",
            "LastAlterTimeStamp",
            "DBKind",
            "AccessCount",
            "LastAccessTimeStamp",
            "DefaultMapName",
            "MapOverride",
            "IncrementalRestoreEnabled"
        };

        public static bool IsDatabasesCatalogObject(string objectName)
        {
            // The whole name must match, ignoring case, so a qualified form such as
            // "DBC.DatabasesV" returns false.
            return objectName.Equals(DatabasesV, StringComparison.OrdinalIgnoreCase);
        }

        public static bool TryMapUnqualified(string fieldName, T12ToSnowReplacerContext context, out string mappedName)
        {
            mappedName = string.Empty;

            // The field lookup runs first, so names that are not mapped never touch the query
            // context.
            if (!FieldNames.TryGetValue(fieldName, out string sqlsObject))
                return false;

            if (!context.IsWithinQueryWithContext())
                return false;

            if (!context.GetQueryContext().HasDatabasesCatalogObject)
                return false;

            mappedName = sqlsObject;
            return true;
        }

        /// <summary>
        /// Picks a qualifier for an unqualified catalog field only when the query also has a
        /// non-catalog source. Example: the map is {"d"→"DatabasesV", "t"→"TablesV"} and there are
        /// no source qualifiers; "t" counts as a real source, and "d" is the only alias, so the
        /// result is "d".
        /// </summary>
        public static bool TryQualifyUnqualified(T12ToSnowReplacerContext context, out string qualifier)
        {
            qualifier = string.Empty;

            if (!context.IsWithinQueryWithContext())
                return false;

            TdCurrentQueryContext queryContext = context.GetQueryContext();
            bool hasRealSource = queryContext.SourceQualifiers.Any();
            if (!hasRealSource)
            {
                // With no source qualifiers, any reference to a different catalog object still
                // counts as a real source.
                foreach (KeyValuePair<string, string> dbcReference in queryContext.DbcQualifierToObject)
                {
                    if (!IsDatabasesCatalogObject(dbcReference.Value))
                    {
                        hasRealSource = true;
                        break;
                    }
                }
            }

            // A query that reads only DATABASESV needs no qualifier, so the field stays
            // unqualified.
            if (!hasRealSource)
                return false;

            string firstAlias = string.Empty;
            int aliasCount = 0;
            foreach (KeyValuePair<string, string> dbcReference in queryContext.DbcQualifierToObject)
            {
                // Keys equal to the view name itself are not aliases; an unaliased reference
                // therefore leaves aliasCount at zero and falls through to SCHEMATA.
                if (IsDatabasesCatalogObject(dbcReference.Value) && !IsDatabasesCatalogObject(dbcReference.Key))
                {
                    firstAlias = dbcReference.Key;
                    aliasCount++;
                }
            }

            // With two or more aliases the choice would be ambiguous, so SCHEMATA is used instead;
            // firstAlias actually holds the last match but is read only when it is the sole one.
            if (aliasCount == 1)
            {
                qualifier = firstAlias;
                return true;
            }

            qualifier = Schemata;

            return true;
        }

        public static bool TryMapQualified(string fieldName, string qualifier, T12ToSnowReplacerContext context, out string mappedName)
        {
            mappedName = string.Empty;

            if (!FieldNames.TryGetValue(fieldName, out string sqlsObject))
                return false;

            // The qualifier may be local or belong to an enclosing query;
            // IsDatabasesCatalogQualifier handles both cases.
            if (!IsDatabasesCatalogQualifier(qualifier, context))
                return false;

            mappedName = sqlsObject;
            return true;
        }

        public static bool IsDatabasesCatalogColumn(string columnName) => ColumnNames.Contains(columnName);

        public static bool TryMapCorrelatedField(SqlSingleNameExpr node, T12ToSnowReplacerContext context, out string mappedName)
        {
            mappedName = string.Empty;

            // The correlation test runs before the name lookup, and short-circuiting leaves
            // sqlsObject unassigned on failure.
            if (!IsCorrelatedDatabasesCatalogField(node, context)
                || !FieldNames.TryGetValue(node.Name.Text, out string sqlsObject))
            {
                return false;
            }

            mappedName = sqlsObject;
            return true;
        }

        public static bool TryMapCorrelatedObjectQualifier(SqlSingleNameExpr node, T12ToSnowReplacerContext context, out string mappedName)
        {
            mappedName = string.Empty;

            SqlQualifiedNameExpr? parent = context.Parent as SqlQualifiedNameExpr;
            // Applies only when the node is the left part of a qualified name such as
            // DatabasesV.DatabaseName.
            if (parent?.Left != node || !context.IsWithinQueryWithContext())
                return false;

            string qualifier = node.Name.Text;
            // The qualifier must not be a reference of the current query and must resolve in a
            // visible outer query to the catalog view, so only the correlated use is rewritten.
            if (!IsDatabasesCatalogObject(qualifier)
                || IsOwnDbcQualifier(qualifier, context)
                || !T12DbcInventory.TryResolveVisibleDbcQualifier(qualifier, context, out string resolvedObject)
                || !IsDatabasesCatalogObject(resolvedObject))
            {
                return false;
            }

            mappedName = Schemata;
            return true;
        }

        public static bool IsEnclosingDatabasesCatalogPart(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            if (TryMapCorrelatedObjectQualifier(node, context, out _))
                return true;

            // Otherwise the node counts as part of an enclosing catalog reference when its field
            // qualifier belongs to an outer query and resolves to the view.
            return T12DbcInventory.TryGetFieldQualifier(node, context, out string qualifier)
                && !IsOwnDbcQualifier(qualifier, context)
                && IsCorrelatedDatabasesCatalogField(node, context);
        }

        public static bool IsDatabasesCatalogQualifiedField(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            SqlQualifiedNameExpr? parent = context.Parent as SqlQualifiedNameExpr;
            // Requires the parent's left side to be itself qualified, as in
            // DBC.DatabasesV.DatabaseName, and the parent to be recognised as a catalog reference.
            if (parent?.Right != node
                || parent.Left is not SqlQualifiedNameExpr dbcReference
                || !T12DbcInventory.IsDbcReference(parent, context))
            {
                return false;
            }

            return IsDatabasesCatalogQualifier(dbcReference.GetName(NameFormat.PlainTextSql), context);
        }

        public static bool IsUnresolvedNestedField(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            if (!context.IsWithinQueryWithContext())
                return false;

            string fieldName = node.Name.Text;
            // For a qualified field, it is unresolved if it correlates to the view but has no
            // entry in FieldNames.
            if (T12DbcInventory.TryGetFieldQualifier(node, context, out _))
                return IsCorrelatedDatabasesCatalogField(node, context) && !FieldNames.ContainsKey(fieldName);

            TdCurrentQueryContext queryContext = context.GetQueryContext();
            // For an unqualified catalog column, it is unresolved only if no catalog reference
            // here was translated but some visible query reads the view.
            if (IsDatabasesCatalogColumn(fieldName) && !queryContext.HasTranslatedDbcReference)
            {
                return context
                    .GetVisibleQueryContexts()
                    .Any(visible => visible.HasDatabasesCatalogObject);
            }

            return false;
        }

        public static bool IsDatabasesCatalogQualifier(string qualifier, T12ToSnowReplacerContext context)
        {
            if (!context.IsWithinQueryWithContext())
                return false;

            // A local mapping takes precedence; if the local object is not the view, outer queries
            // are never consulted even when they reuse the name.
            if (context.GetQueryContext().DbcQualifierToObject.TryGetValue(qualifier, out string objectName))
                return IsDatabasesCatalogObject(objectName);

            // Names that the current query itself declares are excluded before outer resolution,
            // so a local name cannot resolve to an outer object.
            return !IsOwnDbcQualifier(qualifier, context)
                && T12DbcInventory.TryResolveVisibleDbcQualifier(qualifier, context, out string resolvedObject)
                && IsDatabasesCatalogObject(resolvedObject);
        }

        private static bool IsOwnDbcQualifier(string qualifier, T12ToSnowReplacerContext context)
        {
            return context.GetQueryContext().DbcReferenceNames.Contains(qualifier);
        }

        private static bool IsCorrelatedDatabasesCatalogField(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            return T12DbcInventory.TryGetFieldQualifier(node, context, out string qualifier)
                && T12DbcInventory.TryResolveVisibleDbcQualifier(qualifier, context, out string objectName)
                && IsDatabasesCatalogObject(objectName);
        }
    }
}
