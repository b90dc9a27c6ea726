/*
 * Holds fixed sets of source data types and membership tests used when converting types. One set
 * defines which types count as character types, one lists types with no target equivalent, and one
 * lists types whose conversion needs functional review. The sets are static read-only fields, so
 * each test is a single hash lookup on the type's Value and needs no state or call order.
 */
using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Atom = Zenletia.Common.AST.Atom;
using BaseReplaceAstDelegate = Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlSimpleDataType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.PgToSnow.PgToSnowContext>;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;


namespace Miberia.Snow.PgToSnow
{
    public static class PgSimpleDataTypeUtils 
	{
        /// <summary>
        /// The alias names of the char type.
        /// </summary>
        private static readonly HashSet<SqlType> CharacterTypeAlias = new HashSet<SqlType>()
        {
            SqlType.NChar, SqlType.Char, DataTypes.PgSql.WCHAR, DataTypes.PgSql.LVARCHAR, SqlType.Varchar, (SqlType)Miberia.Pg.Sql.Ast.PgType.Bpchar
        };

		/// <summary>
		/// Determines whether [data type] is a char type from source dialect
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <returns>
		///   <c>true</c> if [data type] is char type; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsCharType(SqlDataType dataType)
        {
            // A node that is already an SfStringType counts as a character type whatever its
            // Value. Otherwise Value must be one of the aliases, which include Varchar and Bpchar
            // as well as the char names.
            return (dataType is SfStringType) || CharacterTypeAlias.Contains(dataType.Value);
        }

        /// <summary>
        /// IsUnsupportedDataType only reports membership in this three-member set; callers decide
        /// what decoration follows.
        /// </summary>
        private static readonly HashSet<SqlType> NotSupportedTypes = new HashSet<SqlType>()
        {
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Cidr, (SqlType)Miberia.Pg.Sql.Ast.PgType.Inet, (SqlType)Miberia.Pg.Sql.Ast.PgType.Macaddr8
        };

        public static bool IsUnsupportedDataType(SqlSimpleDataType node)
        {
            var notSupportedType = NotSupportedTypes.Contains(node.Value);
            return notSupportedType;
        }

        /// <summary>
        /// This set covers geometric, bit-string, JSON, label-tree, cube and range types. LVARCHAR
        /// also appears in the character aliases, so it counts both as a character type and as
        /// pending review.
        /// </summary>
        private static readonly HashSet<SqlType> PendingFunctionalEquivalenceTypes = new HashSet<SqlType>()
        {
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Circle, (SqlType)Miberia.Pg.Sql.Ast.PgType.Point, (SqlType)Miberia.Pg.Sql.Ast.PgType.Polygon,
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Box, (SqlType)Miberia.Pg.Sql.Ast.PgType.Line, (SqlType)Miberia.Pg.Sql.Ast.PgType.Lseg, (SqlType)Miberia.Pg.Sql.Ast.PgType.Path, (SqlType)Miberia.Pg.Sql.Ast.PgType.Varbit, SqlType.Json,
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Jsonb, DataTypes.PgSql.LVARCHAR, DataTypes.PgSql.LTREE, DataTypes.PgSql.LQUERY, DataTypes.PgSql.LTXTQUERY,
            DataTypes.PgSql.CUBE, (SqlType)Miberia.Pg.Sql.Ast.PgType.Int4Range, (SqlType)Miberia.Pg.Sql.Ast.PgType.Int8Range, (SqlType)Miberia.Pg.Sql.Ast.PgType.Numrange, (SqlType)Miberia.Pg.Sql.Ast.PgType.Tsrange,
            (SqlType)Miberia.Pg.Sql.Ast.PgType.Tstzrange, (SqlType)Miberia.Pg.Sql.Ast.PgType.Daterange, (SqlType)Miberia.Pg.Sql.Ast.PgType.Anyrange
        };

        public static bool IsPendingFunctionalReviewDataType(SqlSimpleDataType node)
        {
            // Only the node's Value is matched, so size or other modifiers on the node do not
            // change the result.
            return PendingFunctionalEquivalenceTypes.Contains(node.Value);
        }
	}
}
