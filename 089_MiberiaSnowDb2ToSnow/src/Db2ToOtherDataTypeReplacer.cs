/*
 * Maps some DB2 data types by name to Snowflake simple types. DBCLOB becomes VARCHAR, and GRAPHIC
 * and VARGRAPHIC become BINARY. The character types become BINARY only when their column
 * definition also carries a string-subtype data option. IsApplicable decides from the type name
 * and, for character types, the parent column's options. NewNode then calls the factory stored
 * under the type's name. All name lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;

using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.Db2ToSnow.Db2ToSnowContext>;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2ToOtherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, Db2ToSnowContext>
    {
        private delegate SqlSimpleDataType DataTypeDelegate();
        private static readonly DataTypeDelegate GetDataTypeVarchar = () =>
                            Sql.SimpleDataType(
                                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar, default), null);

        private static readonly DataTypeDelegate GetDataTypeBinary = () =>
                            Sql.SimpleDataType(
                                Sql.TypeAliasKeyword(SqlTypeAlias.Binary, default), null);

        /// <summary>
        /// Each entry builds a fresh node on every call, so no two replaced types share a node
        /// instance.
        /// </summary>
        private static Dictionary<string, Func<SqlSimpleDataType>> dataTypesNames = new Dictionary<string, Func<SqlSimpleDataType>>(StringComparer.OrdinalIgnoreCase)
        {
            //varchar
            { "DBCLOB", () => GetDataTypeVarchar() },

            //binary
            { "GRAPHIC", () => GetDataTypeBinary() },
            { "VARGRAPHIC", () => GetDataTypeBinary() },

            { "CHARACTER", () => GetDataTypeBinary() },
            { "CHAR", () => GetDataTypeBinary() },
            { "VARCHAR", () => GetDataTypeBinary() },
            { "CHARACTER VARYING", () => GetDataTypeBinary() },
            { "CHAR VARYING", () => GetDataTypeBinary() },
        };

        /// <summary>
        /// Names in this set are kept out of the plain name lookup in IsApplicable and convert only
        /// through IsCharForBitData. Every name here is also a key of dataTypesNames.
        /// </summary>
        private static HashSet<string> charForBitDataTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "VARCHAR",
            "CHAR",
            "CHARACTER",
            "CHARACTER VARYING",
            "CHAR VARYING",
        };

        protected override bool IsApplicable(SqlDataType node, Db2ToSnowContext context)
        {
            // && binds tighter than ||. A type applies when it is a non-character name in the map,
            // or a character type under a column with a subtype option. Example: CHAR in a column
            // without options gives false || false, so it is left as is. DBCLOB gives true ||
            // false.
            return !IsChar(node) && dataTypesNames.ContainsKey(node.GetName(NameFormat.Name)) ||
                   IsCharForBitData(node, context);
        }

        protected override SqlDataType NewNode(SqlDataType node, Db2ToSnowContext ctx)
        {
            string name = node.GetName(NameFormat.Ansi);
            // The lookup key is the Ansi form of the name. A name missing from the map throws
            // KeyNotFoundException.
            return dataTypesNames[name]();
        }

        private bool IsChar(SqlDataType node)
        {
            return charForBitDataTypes.Contains(node.GetName(NameFormat.Name));
        }

        private bool IsCharForBitData(SqlDataType node, Db2ToSnowContext context)
        {
            return IsChar(node) && IsForStringSubtypeData(context);
        }

        private bool IsForStringSubtypeData(Db2ToSnowContext context)
        {
            // Only the direct parent is examined. A type not directly under a column definition,
            // or a column with no options, gives false.
            SqlColumnDefinition? columnDefinition = context.Parent as SqlColumnDefinition;
            if (columnDefinition?.ColumnOptions is null)
            {
                return false;
            }

            // One string-subtype data option among the column's options is enough.
            return columnDefinition.ColumnOptions.Any(columnOption => columnOption is Db2ForStringSubtypeData);
        }
    }
}
