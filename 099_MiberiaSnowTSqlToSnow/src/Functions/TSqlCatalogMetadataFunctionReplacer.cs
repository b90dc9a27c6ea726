/*
 * Abstract base for T-SQL function replacers that rewrite calls into references on mapped system
 * catalog sources, run at simple-replace priority. Subclasses use its helpers to check, through
 * the injected mapper and SystemColumnSourceScope, whether a column reference belongs to a mapped
 * built-in catalog view or table. They then find the target columns for a sibling column and build
 * a new column reference that keeps the original qualifier. The mapper is its only state and is
 * set once in the constructor.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public abstract class TSqlCatalogMetadataFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const string ObjectsTarget = "INFORMATION_SCHEMA.OBJECT_PRIVILEGES";
        private const string TablesTarget = "INFORMATION_SCHEMA.TABLES";

        private readonly ISystemCatalogMapper systemCatalogMapper;

        protected TSqlCatalogMetadataFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        public override PriorityLevel SCPriority => PriorityLevel.SimpleReplace;

        /// <summary>
        /// Maps the expression's own column by passing its simple name as the sibling column.
        /// </summary>
        protected bool TryGetMappedCatalogColumn(
            SqlExpr expression,
            TSqlToSnowContext ctx,
            out string sourceName,
            out IReadOnlyList<string> targets)
            => TryGetMappedSiblingColumn(expression, GetSimpleName(expression), ctx, out sourceName, out targets);

        /// <summary>
        /// Tries two routes: the symbol resolver's parent object for the column, then a built-in
        /// source hinted for the qualifier alias.
        /// </summary>
        protected bool TryGetMappedSiblingColumn(
            SqlExpr expression,
            string siblingColumn,
            TSqlToSnowContext ctx,
            out string sourceName,
            out IReadOnlyList<string> targets)
        {
            sourceName = string.Empty;
            targets = Array.Empty<string>();

            // Only single and qualified name expressions can be resolved; anything else returns
            // false.
            var columnName = expression switch
            {
                TSqlQualifiedNameExpr qualified => qualified.GetName(NameFormat.Original),
                TSqlSingleNameExpr single => single.GetName(NameFormat.Original),
                _ => string.Empty
            };

            if (string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            var parent = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(columnName)?.Parent
                as Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol;
            // The mapped source must also be the one this expression's qualifier queries in the
            // current scope.
            if (parent is not null &&
                systemCatalogMapper.IsBuiltinViewOrTable(parent) &&
                systemCatalogMapper.TryGetMapping(parent, out var resolvedMapping) &&
                resolvedMapping is not null &&
                SystemColumnSourceScope.QueriesMappedCatalogSource(ctx, systemCatalogMapper, resolvedMapping.TargetObject, GetQualifier(expression)))
            {
                // Once this route applies, its result is final, even when false; the alias-hint
                // route is not tried.
                return systemCatalogMapper.TryToMapColumn(parent, siblingColumn, out sourceName, out targets);
            }

            var qualifier = GetQualifier(expression);
            if (SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(ctx, systemCatalogMapper, qualifier, out var hintedSourceName) &&
                systemCatalogMapper.TryToMapColumn(hintedSourceName, siblingColumn, out targets))
            {
                // sourceName is set only on success, so it stays empty when false is returned.
                sourceName = hintedSourceName;
                return true;
            }

            return false;
        }

        protected bool TryGetObjectNameTarget(SqlExpr expression, TSqlToSnowContext ctx, out string targetColumn)
        {
            // Each pair names a mapped catalog source and the column holding object names in it.
            targetColumn = string.Empty;
            (string MappedSourceName, string ObjectNameColumn)[] candidates =
            [
                (ObjectsTarget, "OBJECT_NAME"),
                (TablesTarget, "TABLE_NAME"),
                ("INFORMATION_SCHEMA.COLUMNS", "TABLE_NAME")
            ];
            foreach (var candidate in candidates)
            {
                if (QueriesTarget(expression, ctx, candidate.MappedSourceName))
                {
                    // A second matching source makes the choice ambiguous, so the target is
                    // cleared and false returned.
                    if (!string.IsNullOrEmpty(targetColumn))
                    {
                        targetColumn = string.Empty;
                        return false;
                    }
                    targetColumn = candidate.ObjectNameColumn;
                }
            }
            // True only when exactly one candidate source is queried by the expression's
            // qualifier.
            return !string.IsNullOrEmpty(targetColumn);
        }

        private bool QueriesTarget(SqlExpr expression, TSqlToSnowContext ctx, string mappedSourceName)
        {
            return SystemColumnSourceScope.QueriesMappedCatalogSource(ctx, systemCatalogMapper, mappedSourceName, GetQualifier(expression));
        }

        /// <summary>
        /// For t.name this gives name; unsupported expressions give an empty string.
        /// </summary>
        protected static string GetSimpleName(SqlExpr expression) => expression switch
        {
            TSqlQualifiedNameExpr qualified => qualified.Right.GetName(NameFormat.Simple),
            TSqlSingleNameExpr single => single.GetName(NameFormat.Simple),
            _ => string.Empty
        };

        /// <summary>
        /// Unqualified expressions yield an empty qualifier, which is passed on to the scope
        /// checks.
        /// </summary>
        protected static string GetQualifier(SqlExpr expression) => expression is TSqlQualifiedNameExpr qualified
            ? qualified.Left.GetName(NameFormat.Original)
            : string.Empty;

        /// <summary>
        /// Compares names with ordinal, case-insensitive matching, so Sys.Tables equals SYS.TABLES.
        /// </summary>
        protected static bool SameCatalogParent(string left, string right)
            => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Keeps the original qualifier and swaps only the column, so t.name with TABLE_NAME
        /// becomes t.TABLE_NAME.
        /// </summary>
        protected static SqlExpr BuildSiblingColumn(SqlExpr source, string targetColumn)
        {
            if (source is TSqlQualifiedNameExpr qualified)
            {
                var qualifier = qualified.Left.GetName(NameFormat.Original);
                return Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr(targetColumn));
            }

            return Sql.SingleNameExpr(targetColumn);
        }
    }
}
