/*
 * Collects shared names and helpers for rewriting queries on T-SQL system catalogs. It holds the
 * source column names, type codes and catalog keys, and the INFORMATION_SCHEMA view, column and
 * value names they map onto. It also builds upper-cased name-equality predicates and tests which
 * column a comparison's left side ends in. Its main path is TryGetObjectIdLiteralNameParts. That
 * path checks that a comparison's right side is OBJECT_ID with one quoted literal argument and
 * reads the text between the quotes. GenerateNewColumnDefinition then splits that text into
 * database, schema and object parts by trying an ordered chain of name patterns.
 */
using System;
using System.Linq;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlSystemTablesUtilities
    {
        public const string ParentObjectIdName = "parent_object_id";
        public const string ReferencedObjectIdName = "referenced_object_id";
        public const string EquivalentSchemaColumn = "CONSTRAINT_SCHEMA";
        public const string EquivalentDatabaseColumn = "CONSTRAINT_CATALOG";
        public const string EquivalentTableName = "TABLE_NAME";
        public const string BaseTableType = "BASE TABLE";
        public const string TableTypeColumn = "TABLE_TYPE";
        public const string SourceObjectTypeColumn = "type";
        public const string SourceObjectIdColumn = "object_id";
        /// <summary>
        /// Single-letter object type codes; TryMapObjectTypeCodeToCatalogKey compares against these
        /// after upper-casing its input.
        /// </summary>
        public const string UserTableTypeCode = "U";
        public const string ViewTypeCode = "V";
        public const string ProcedureTypeCode = "P";
        /// <summary>
        /// Upper-case catalog keys returned by TryMapObjectTypeCodeToCatalogKey for the type codes
        /// above.
        /// </summary>
        public const string TablesCatalogKey = "SYS.TABLES";
        public const string ColumnsCatalogKey = "SYS.COLUMNS";
        public const string ViewsCatalogKey = "SYS.VIEWS";
        public const string ProceduresCatalogKey = "SYS.PROCEDURES";
        public const string SchemasCatalogKey = "SYS.SCHEMAS";
        public const string KeyConstraintsCatalogKey = "SYS.KEY_CONSTRAINTS";
        /// <summary>
        /// IsKeyConstraintsObject compares this against the symbol's object name through
        /// IdentifierComparer, not by raw string equality.
        /// </summary>
        public const string KeyConstraintsObjectName = "key_constraints";
        public const string ProceduresObjectName = "procedures";
        public const string ConstraintType = "CONSTRAINT_TYPE";
        public const string ForeignKeyType = "FOREIGN KEY";
        public const string PrimaryKeyType = "PRIMARY KEY";
        public const string UniqueType = "UNIQUE";
        public const string ColumnDefaultColumn = "COLUMN_DEFAULT";
        /// <summary>
        /// INFORMATION_SCHEMA views, with the column names and the YES/NO values those columns
        /// hold.
        /// </summary>
        public const string ReferentialConstraintsView = "INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS";
        public const string TableConstraintsView = "INFORMATION_SCHEMA.TABLE_CONSTRAINTS";
        public const string ColumnsView = "INFORMATION_SCHEMA.COLUMNS";
        public const string TablesView = "INFORMATION_SCHEMA.TABLES";
        public const string ViewsView = "INFORMATION_SCHEMA.VIEWS";
        public const string ConstraintNameColumn = "CONSTRAINT_NAME";
        public const string UniqueConstraintNameColumn = "UNIQUE_CONSTRAINT_NAME";
        public const string UniqueConstraintSchemaColumn = "UNIQUE_CONSTRAINT_SCHEMA";
        public const string UniqueConstraintCatalogColumn = "UNIQUE_CONSTRAINT_CATALOG";
        public const string TableSchemaColumn = "TABLE_SCHEMA";
        public const string ReferencedTableCatalogColumn = "TABLE_CATALOG";
        public const string ColumnNameColumn = "COLUMN_NAME";
        public const string OrdinalPositionColumn = "ORDINAL_POSITION";
        public const string IsNullableColumn = "IS_NULLABLE";
        public const string IsIdentityColumn = "IS_IDENTITY";
        public const string NumericScaleColumn = "NUMERIC_SCALE";
        public const string DatetimePrecisionColumn = "DATETIME_PRECISION";
        public const string ColumnKindColumn = "KIND";
        public const string VirtualColumnKind = "VIRTUAL_COLUMN";
        public const string YesValue = "YES";
        public const string NoValue = "NO";

        /// <summary>
        /// The symbol must implement ISqlQualifiedSymbol, or the cast throws; it matches only
        /// schema sys plus object key_constraints.
        /// </summary>
        public static bool IsKeyConstraintsObject(Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol symbol)
            => IdentifierComparer.Equals(((Miberia.AnsiSql.SymbolTable.Interfaces.ISqlQualifiedSymbol)symbol).SchemaName, "sys")
                && IdentifierComparer.Equals(((Miberia.AnsiSql.SymbolTable.Interfaces.ISqlQualifiedSymbol)symbol).ObjectName, KeyConstraintsObjectName);

        public static bool TryMapObjectTypeCodeToCatalogKey(
            string value,
            out string catalogKey)
        {
            // Outer quotes go first, then surrounding spaces, then case, so "'u '" becomes "U" and
            // maps to SYS.TABLES.
            switch (value.Trim('\'').Trim().ToUpperInvariant())
            {
                case UserTableTypeCode:
                    catalogKey = TablesCatalogKey;
                    return true;
                case ViewTypeCode:
                    catalogKey = ViewsCatalogKey;
                    return true;
                case ProcedureTypeCode:
                    catalogKey = ProceduresCatalogKey;
                    return true;
                // Any other code yields an empty key and false, so callers must check the result
                // before using catalogKey.
                default:
                    catalogKey = string.Empty;
                    return false;
            }
        }

        public static SqlEql GenerateNameEquality(SqlIdent columnName, string nameValue)
        {
            SqlExpr columnExpr = TSqlEmit.Instance.SingleNameExpr(columnName);
            // The value is upper-cased before it becomes a literal, so "dbo" is compared as DBO.
            string value = nameValue.ToUpperInvariant();
            SqlExpr nameExpr = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(value));
            return SqlEmit.Instance.Eql(
                columnExpr,
                nameExpr);
        }

        private static bool DoubleDotColumnNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific
            )
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // Handles "[db]..[obj]": a database and object with the schema left out, so schema
            // stays empty.
            if (name.Contains("]..["))
            {
                var code = name.Split("]..[", StringSplitOptions.None);
                // Splitting "[db]..[obj]" gives "[db" and "obj]"; this drops the leading bracket
                // and the next line cuts at the last bracket.
                database = code[0].Substring(1);
                objectSpecific = code[1].Remove(code[1].LastIndexOf(']'));
                return true;
            }
            return false;
        }

        private static bool SingleDotAndSquaredNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific
            )
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // Every out value was reset above, so a failed match leaves no partial parts behind
            // for the next matcher in the chain.
            if (!name.Contains("].["))
            {
                return false;
            }
            var code = name.Split("].[", StringSplitOptions.None);
            // "[db].[dbo].[T]" splits into three pieces and "[dbo].[T]" into two; any other count
            // falls through as no match.
            var isdatabaseCase = code.Length.Equals(3);
            var isSchemaCase = code.Length.Equals(2);
            if (isdatabaseCase)
            {
                database = code[0].Substring(1);
                schema = code[1];
                objectSpecific = code[2].Remove(code[2].LastIndexOf(']'));
                return true;
            }
            if (isSchemaCase)
            {
                schema = code[0].Substring(1);
                objectSpecific = code[1].Remove(code[1].LastIndexOf(']'));
                return true;
            }
            return false;
        }

        private static bool SquaredBracketsDividedNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific
            )
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // Accepts only a name that both starts with '[' and ends with ']'; the whole inner
            // text becomes the object part.
            if (name.IndexOf('[').Equals(0))
            {
                if (name.LastIndexOf(']').Equals(name.Length - 1))
                {
                    // With '[' at 0 and ']' at Length-1, the length Length-2 is the inner text:
                    // "[Orders]" gives Substring(1, 6) = "Orders".
                    objectSpecific = name.Substring(
                        name.IndexOf('[') + 1,
                        name.LastIndexOf(']') - 1);
                    return true;
                }
            }
            return false;
        }

        private static bool SingleDoubleDotColumnNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific
            )
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // Runs before the three-part dot split. "db..T" would otherwise split on '.' into
            // "db", "" and "T" and give an empty schema; here it gives database db and object T.
            if (name.Contains(".."))
            {
                var code = name.Split("..", StringSplitOptions.None);
                database = code[0];
                objectSpecific = code[1];
                return true;
            }
            return false;
        }

        private static bool SingleDotThreeColumnNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific
            )
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // "db.dbo.T" yields database db, schema dbo, object T; four or more parts fall through
            // to the later matchers.
            if (name.Split(".", StringSplitOptions.None).Length.Equals(3))
            {
                var code = name.Split(".", StringSplitOptions.None);
                database = code[0];
                schema = code[1];
                objectSpecific = code[2];
                return true;
            }
            return false;
        }

        private static bool SingleDotTwoColumnNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific)
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // "dbo.T" is read as schema plus object, with database left empty.
            if (name.Split(".", StringSplitOptions.None).Length.Equals(2))
            {
                var code = name.Split(".", StringSplitOptions.None);
                schema = code[0];
                objectSpecific = code[1];
                return true;
            }
            return false;
        }

        private static bool SingleNameColumnNameDefinitionCase(
            string name,
            out string database,
            out string schema,
            out string objectSpecific)
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            // The final fallback takes any non-empty text whole as the object name.
            if (!string.IsNullOrEmpty(name))
            {
                objectSpecific = name;
                return true;
            }
            return false;
        }

        public static bool GenerateNewColumnDefinition(
            string name,
            out string database,
            out string schema,
            out string objectSpecific)
        {
            // The matchers run in order and the first match wins. Each matcher resets all three
            // outputs first, so the results come only from the matcher that succeeded.
            return
                DoubleDotColumnNameDefinitionCase(name, out database, out schema, out objectSpecific) ||
                SingleDotAndSquaredNameDefinitionCase(name, out database, out schema, out objectSpecific) ||
                SquaredBracketsDividedNameDefinitionCase(name, out database, out schema, out objectSpecific) ||
                SingleDoubleDotColumnNameDefinitionCase(name, out database, out schema, out objectSpecific) ||
                SingleDotThreeColumnNameDefinitionCase(name, out database, out schema, out objectSpecific) ||
                SingleDotTwoColumnNameDefinitionCase(name, out database, out schema, out objectSpecific) ||
                SingleNameColumnNameDefinitionCase(name, out database, out schema, out objectSpecific);
        }

        /// <summary>
        /// Compares only the end token's text of the left operand with the column name, ignoring
        /// case.
        /// </summary>
        public static bool IsComparisonOnColumn(SqlEql node, string columnName)
            => node.Left.GetExpr().GetEnd().Text.Equals(columnName, StringComparison.OrdinalIgnoreCase);

        public static bool IsComparisonOnForeignKeyObjectId(SqlEql node)
        {
            return IsComparisonOnColumn(node, ParentObjectIdName)
                || IsComparisonOnColumn(node, ReferencedObjectIdName);
        }

        /// <summary>
        /// The index must be within the argument list; the result is the text of the argument's end
        /// token.
        /// </summary>
        public static string GetFunctionArgumentText(SqlFunctionExpr function, int index)
            => function.ArgumentList.Arguments[index].GetExpr().GetEnd().Text;

        /// <summary>
        /// Example: "x = OBJECT_ID('dbo.Orders')" gives schema dbo and object Orders with an empty
        /// database.
        /// </summary>
        public static bool TryGetObjectIdLiteralNameParts(
            SqlEql node,
            out string database,
            out string schema,
            out string objectSpecific
            )
        {
            database = string.Empty;
            schema = string.Empty;
            objectSpecific = string.Empty;
            if (node.Right is not SqlFunctionExpr function)
            {
                return false;
            }
            if (!IsCorrectPatternForObjectName(node))
            {
                return false;
            }
            //Check if the function has 1 Argument
            var hasFlag = function.ArgumentList != null && function.ArgumentList.Arguments.Count == 1;
            // OBJECT_ID with zero or several arguments is rejected before
            // IsNodeFunctionExprArgument reads the first argument.
            if (!hasFlag)
            {
                return false;
            }
            //Check if it is a literal argument
            if (IsNodeFunctionExprArgument(node, out var argumentExpr))
            {
                if (
                    argumentExpr != null &&
                    TryReadQuotedLiteralValue(argumentExpr.Literal.Text, out var newName))
                {
                    // A parse that leaves the object part empty counts as failure, even when a
                    // matcher returned true.
                    return GenerateNewColumnDefinition(newName, out database, out schema, out objectSpecific)
                        && !string.IsNullOrEmpty(objectSpecific);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text between the first and last single quote. Any prefix before the opening
        /// quote is skipped, and doubled quotes inside are kept as written: "'a''b'" gives "a''b".
        /// </summary>
        private static bool TryReadQuotedLiteralValue(string literalText, out string value)
        {
            value = string.Empty;
            if (string.IsNullOrEmpty(literalText))
            {
                return false;
            }
            var openingQuoteIndex = literalText.IndexOf('\'');
            var closingQuoteIndex = literalText.LastIndexOf('\'');
            // This needs two distinct quotes; a lone quote or none fails, and so does empty
            // content such as "''" on the last line.
            if (openingQuoteIndex < 0 || closingQuoteIndex <= openingQuoteIndex)
            {
                return false;
            }
            value = literalText.Substring(
                openingQuoteIndex + 1,
                closingQuoteIndex - openingQuoteIndex - 1);
            return !string.IsNullOrEmpty(value);
        }

        public static bool IsCorrectPatternForObjectName(SqlEql node)
        {
            // A right side that is not a function call gives an empty name and so false; the
            // name's end token must be OBJECT_ID in any case.
            var function = node.Right as SqlFunctionExpr;
            var callName = function == null
                ? string.Empty
                : function.Name.GetExpr().GetEnd().Text;
            return !string.IsNullOrEmpty(callName)
                && callName.Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNodeFunctionExprArgument(SqlEql node, out SqlLiteralExpr argumentLiteralName)
        {
            argumentLiteralName = null;
            if (node.Right is not SqlFunctionExpr function)
            {
                return false;
            }
            // This reads Arguments[0] directly, so the function must have an argument list with at
            // least one entry.
            if (function.ArgumentList.Arguments[0] is not SqlArgument argument)
            {
                return false;
            }
            if (argument.Expr is not SqlLiteralExpr literalExpr)
            {
                return false;
            }
            argumentLiteralName = literalExpr;
            return true;
        }

        /// <summary>
        /// Like TryGetObjectIdLiteralNameParts, but it returns the raw quoted text without
        /// splitting it into parts and without checking the argument count.
        /// </summary>
        public static bool TryGetObjectIdLiteralName(SqlEql node, out string objectIdName)
        {
            objectIdName = string.Empty;
            if (IsCorrectPatternForObjectName(node) && IsNodeFunctionExprArgument(node, out var argumentExpr))
            {
                if (
                argumentExpr != null &&
                TryReadQuotedLiteralValue(argumentExpr.Literal.Text, out objectIdName))
            {
                return true;
            }
            }
            return false;
        }

        /// <summary>
        /// This shared comparer is built from TSqlSymbolKeyFactory and used by
        /// IsKeyConstraintsObject for schema and object name matching.
        /// </summary>
        public static readonly IdentifierNameComparer IdentifierComparer = new(TSqlSymbolKeyFactory.Instance);
    }
}
