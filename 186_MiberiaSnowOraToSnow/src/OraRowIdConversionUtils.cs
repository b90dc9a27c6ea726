/*
 * Provides the helpers for converting Oracle RowId use to Snowflake. It decides whether a table
 * needs an added SC_ROW_UID column, builds that column as a UUID with a UUID_STRING() default and
 * NOT NULL, and builds expressions that exclude the column from a star select or wrap a value as
 * varchar or UUID. It also recognises references to the column. Table lookup goes through
 * ResolveTableSymbol, which accepts a symbol only when its name parts agree with the written name.
 * Column names come from the symbol's type element list or, if that is empty, from its column
 * symbols.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public static class OraRowIdConversionUtils
    {
        /// <summary>
        /// Column name compared with IsScRowUidColumn, so quoted or lower-case spellings of it
        /// count as the same column.
        /// </summary>
        public const string ScRowUidColumnName = "SC_ROW_UID";
        public const string UuidTypeName = "UUID";
        /// <summary>
        /// Variable name shared by the LET declaration and the SC_ROW_UID = :sc_row_uid_loc locator
        /// predicate.
        /// </summary>
        public const string LocatorBindVariableName = "sc_row_uid_loc";
        /// <summary>
        /// Length of the canonical text form of a UUID: 32 hex digits plus four hyphens.
        /// </summary>
        public const int ScRowUidTextWidth = 36;

        /// <summary>
        /// A table that already declares its own SC_ROW_UID never gets a second one. Otherwise the
        /// registry decides, and it is still asked when the table does not resolve, with a null
        /// symbol.
        /// </summary>
        public static bool RequiresScRowUid(SqlName tableName, OraToSnowContext ctx, RowIdLocatorTablesRegistry registry)
        {
            var tableSymbol = GetTableSymbol(tableName, ctx);
            if (tableSymbol is not null && HasUserOwnedScRowUid(tableSymbol))
            {
                return false;
            }

            return registry.RequiresScRowUid(tableSymbol);
        }

        public static SqlDataType CreateUuidDataType()
        {
            var emit = SqlEmit.Instance;
            // The type is emitted as a user-defined type named UUID, not as a built-in data type
            // node.
            return emit.UserDefinedType(emit.SimpleName(emit.Ident(UuidTypeName)));
        }

        /// <summary>
        /// Inserts a column definition immediately after the last existing column definition.
        /// </summary>
        public static void InsertAfterLastColumnDefinition(IList<ISqlTableElement> tableElements, SqlColumnDefinition column)
        {
            // Starting at 0 means a list with no column definitions gets the new column first.
            // Example: [col A, col B, PK constraint] gives insertIndex 2, so the column lands
            // before the constraint.
            var insertIndex = 0;
            for (var i = 0; i < tableElements.Count; i++)
            {
                if (tableElements[i] is SqlColumnDefinition)
                {
                    insertIndex = i + 1;
                }
            }

            tableElements.Insert(insertIndex, column);
        }

        public static SqlColumnDefinition CreateScRowUidColumn()
        {
            var emit = SqlEmit.Instance;
            // UUID_STRING is called with an empty argument list, so each row inserted without an
            // explicit value gets a generated UUID.
            var uuidStringCall = emit.FunctionExpr(emit.SingleNameExpr(emit.Ident("UUID_STRING")), emit.ArgumentList());
            var options = new List<ISqlColumnDefinitionOption>
            {
                emit.DefaultColumnConstraint(null, emit.DefaultClause(emit.DefaultOptionExpression(uuidStringCall))),
                emit.NullColumnConstraint(null, emit.NotKeyword())
            };

            return emit.ColumnDefinition(emit.SimpleName(emit.Ident(ScRowUidColumnName)), CreateUuidDataType(), options);
        }

        public static SqlExpr CreateAsteriskExcludingScRowUid(ISqlSelectAllColumns asterisk)
        {
            var emit = SqlEmit.Instance;
            // Builds EXCLUDE(SC_ROW_UID) and attaches it to the given asterisk, so a star
            // projection leaves out the generated column.
            var excludeCall = emit.FunctionExpr(emit.SingleNameExpr((SqlIdent)"EXCLUDE"),
                                               emit.ArgumentList(new[]
                                               {
                                                   emit.Argument(emit.SingleNameExpr((SqlIdent)ScRowUidColumnName))
                                               }));

            return SfEmit.Instance.SelectAsterisk(asterisk, excludeCall);
        }

        public static IReadOnlyList<string> GetDeclaredUserColumns(SqlName tableName, OraToSnowContext ctx)
        {
            var tableSymbol = GetTableSymbol(tableName, ctx);
            // An unresolved table yields an empty list, not null, so callers can iterate without a
            // check.
            return tableSymbol is null
                ? Array.Empty<string>()
                : GetColumnNames(tableSymbol).ToList();
        }

        public static SqlInsertColumnList CreateInsertColumnList(IEnumerable<string> columnNames)
        {
            var emit = SqlEmit.Instance;
            // Names keep their input order and become comma-separated single-name expressions.
            return emit.InsertColumnList(Sequence.Create<SqlExpr, SqlComma>(
                columnNames.Select(name => (SqlExpr)emit.SingleNameExpr((SqlIdent)name)).ToList()));
        }

        private static ITableSymbol? GetTableSymbol(SqlName tableName, OraToSnowContext ctx)
        {
            return ResolveTableSymbol(tableName, ctx.SymbolResolver, ctx.CurrentImplicitSchema);
        }

        internal static ITableSymbol? ResolveTableSymbol(SqlName tableName,
                                                         IAnsiSymbolResolver? resolver,
                                                         string? implicitSchema,
                                                         bool validateExplicitName = true)
        {
            // Without a resolver nothing can be looked up, so every name is treated as unresolved.
            if (resolver is null)
            {
                return null;
            }

            // The delimited source form feeds the second lookup, and the plain form is used to
            // build the schema and PUBLIC names below.
            var fullName = tableName.GetName(NameFormat.SourceCode | NameFormat.IdentifierDelimiters);
            var simpleName = tableName.GetName(NameFormat.Plain);
            // Lookup order: the SqlName node itself, then its source text, then (bare names only)
            // the implicit schema, then PUBLIC. The first candidate that passes
            // IsResolvedNameMatch wins.
            var exact = resolver.GetSymbol<ITableSymbol>(tableName);
            if (IsResolvedNameMatch(exact, tableName, validateExplicitName))
            {
                return exact;
            }

            var resolved = resolver.GetSymbol<ITableSymbol>(fullName);
            if (IsResolvedNameMatch(resolved, tableName, validateExplicitName))
            {
                return resolved;
            }

            // A written name whose source form differs from its plain form, such as HR.EMP against
            // EMP, stops here. Schema and PUBLIC fallbacks apply only to bare names.
            if (!string.Equals(fullName, simpleName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Bare table names in Oracle may resolve either in the current schema or as a public synonym.
            // When the implicit schema is known, prefer the current schema before falling back to PUBLIC.
            if (!string.IsNullOrEmpty(implicitSchema))
            {
                // Example: implicit schema HR and table EMP give the lookup key "HR.EMP".
                var schemaQualifiedResolved = resolver.GetSymbol<ITableSymbol>($"{implicitSchema}.{simpleName}");
                if (IsResolvedNameMatch(schemaQualifiedResolved, tableName, validateExplicitName))
                {
                    return schemaQualifiedResolved;
                }
            }

            var publicResolved = resolver.GetSymbol<ITableSymbol>($"PUBLIC.{simpleName}");
            return IsResolvedNameMatch(publicResolved, tableName, validateExplicitName) ? publicResolved : null;
        }

        private static bool IsResolvedNameMatch(ITableSymbol? tableSymbol, SqlName tableName, bool validateExplicitName)
        {
            // With validateExplicitName false, any non-null symbol is accepted whatever its name.
            return tableSymbol is not null && (!validateExplicitName || MatchesExplicitName(tableSymbol, tableName));
        }

        private static bool MatchesExplicitName(ITableSymbol tableSymbol, SqlName tableName)
        {
            // Parts are compared from the right with the Snowflake identifier comparer: the last
            // against the object name, the one before against the schema, and the third from the
            // end against the database. Example: EMP matches EMP in any schema, while HR.EMP also
            // needs schema HR. An empty part list never matches.
            var explicitNames = tableName.Names.ToList();
            if (explicitNames.Count == 0 ||
                !SnowflakeIdentifierComparer.Instance.Equals(tableSymbol.ObjectName, explicitNames[^1]))
            {
                return false;
            }

            if (explicitNames.Count >= 2 &&
                !SnowflakeIdentifierComparer.Instance.Equals(tableSymbol.SchemaName, explicitNames[^2]))
            {
                return false;
            }

            return explicitNames.Count < 3 ||
                   SnowflakeIdentifierComparer.Instance.Equals(tableSymbol.DatabaseName, explicitNames[^3]);
        }

        private static bool HasUserOwnedScRowUid(ITableSymbol tableSymbol)
        {
            return GetColumnNames(tableSymbol).Any(IsScRowUidColumn);
        }

        private static IEnumerable<string> GetColumnNames(ITableSymbol tableSymbol)
        {
            // A non-empty type element list takes priority; only when it is null or empty are the
            // column symbols read.
            var typeElementNames = tableSymbol.TypeElementNameList;
            if (typeElementNames is not null && typeElementNames.Count > 0)
            {
                return typeElementNames;
            }

            return tableSymbol.Symbols.OfType<IColumnSymbol>().Select(column => column.Name);
        }

        public static bool IsScRowUidExpr(SqlExpr expr)
        {
            // Unwrap an alias.
            var inner = expr is SqlExprAliasBase aliased ? aliased.Expr : expr;

            // After the alias is unwrapped, t.SC_ROW_UID is judged by its member name and a plain
            // name by itself. Any other expression, such as a function call, is never treated as
            // the column.
            return inner switch
            {
                SqlMemberAccessExpr memberAccess => IsScRowUidColumn(memberAccess.Member.GetName(NameFormat.Plain)),
                ISqlName name => IsScRowUidColumn(name.GetName(NameFormat.Plain)),
                _ => false
            };
        }

        /// <summary>Wraps a UUID expression as <c>TO_VARCHAR(expr)</c> so the result is a string column.</summary>
        public static SqlExpr WrapAsVarchar(SqlExpr expr)
        {
            var emit = SqlEmit.Instance;
            return emit.FunctionExpr(emit.SingleNameExpr((SqlIdent)"TO_VARCHAR"), emit.ArgumentList(new[] { emit.Argument(expr) }));
        }

        /// <summary>Wraps a UUID expression as <c>TO_UUID(TO_VARCHAR(expr))</c> so that the result
        /// is a proper Snowflake UUID.</summary>
        public static SqlExpr WrapAsUuid(SqlExpr expr)
        {
            var emit = SqlEmit.Instance;
            return emit.FunctionExpr(emit.SingleNameExpr((SqlIdent)"TO_UUID"), emit.ArgumentList(new[] { emit.Argument(WrapAsVarchar(expr)) }));
        }

        private static bool IsScRowUidColumn(string columnName)
        {
            // Delimiters are stripped before a case-insensitive compare, so "sc_row_uid" in quotes
            // and SC_ROW_UID both match.
            return string.Equals(CommonUtils.StripIdentifierDelimiters(columnName), ScRowUidColumnName,
                                 StringComparison.OrdinalIgnoreCase);
        }
    }
}
