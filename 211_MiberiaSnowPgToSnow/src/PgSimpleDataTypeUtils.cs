using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using KeyValuePair = Miberia.Snow.Common.KeyValuePair;
using StringUC = Miberia.Snow.Common.StringUtil;
using Miberia.Snow.Common.Converters;
using Miberia.Snow.SnowTransformer.PackageResolver;
using Atom = Zenletia.Common.AST.Atom;
using BaseReplaceAstDelegate = Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlSimpleDataType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.PgToSnow.PgToSnowContext>;
using BaseMethod = Miberia.Snow.Common.BaseMethod;
using Miberia.Snow.Issues;
using FormattingUtil = Miberia.Snow.Common.FormattingUtil;
using Miberia.Snow.Common.Constants;
using DataTypeVisitor = Miberia.Snow.Common.DataTypeVisitor;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Sql.rowset;
using Zenletia.Common.Warnings;
using Zenletia.Common.Extensions;
using Miberia.Snow.Constants.Literals;
using Miberia.Snow.Common.DateTimeManagement;
using Zenletia.Common.Misc;
using Miberia.Snow.Common.ApplicationInterface;
using Miberia.Snow.SnowTransformer.PackageResolver.Packages;
using Token = Miberia.Snow.Issues.Token; // Need to define token here so we point to this definition by default.
using NameUtils = Miberia.Snow.SnowScript.Wrapper.NameUtils;
using Miberia.Snow.Common.SymbolTable;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Shared type sets for the dialect replacers. Each check is a set lookup on the node's SqlType
    /// only.
    /// </summary>
    public static class PgSimpleDataTypeUtils 
	{
        /// <summary>
        /// The alias names of the char type.
        /// </summary>
        private static readonly HashSet<SqlType> CharacterTypeAlias = new HashSet<SqlType>()
        {
            SqlType.NChar, SqlType.Char, SqlType.WChar, SqlType.LVarChar, SqlType.VarChar, SqlType.BPChar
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
            // Any target string type counts as char, as do the listed source aliases. BPChar and
            // VarChar are included even though they are not fixed char.
            return (dataType is SfStringType) || CharacterTypeAlias.Contains(dataType.Value);
        }

        /// <summary>
        /// Types in this set are flagged as unsupported with no replacement.
        /// </summary>
        private static readonly HashSet<SqlType> NotSupportedTypes = new HashSet<SqlType>()
        {
            SqlType.Cidr, SqlType.Inet, SqlType.Macaddr8
        };

        public static bool IsUnsupportedDataType(SqlSimpleDataType node)
        {
            var notSupportedType = NotSupportedTypes.Contains(node.Value);
            return notSupportedType;
        }

        /// <summary>
        /// LVarChar is in this set and also in the char aliases. A check for char type and a check
        /// for pending review can both be true for it.
        /// </summary>
        private static readonly HashSet<SqlType> PendingFunctionalEquivalenceTypes = new HashSet<SqlType>()
        {
            SqlType.Circle, SqlType.Point, SqlType.Polygon,
            SqlType.Box, SqlType.Line, SqlType.Lseg, SqlType.Path, SqlType.BitVar, SqlType.JSon,
            SqlType.JSonB, SqlType.LVarChar, SqlType.Ltree, SqlType.Lquery, SqlType.Ltxtquery,
            SqlType.Cube, SqlType.Int4Range, SqlType.Int8Range, SqlType.NumRange, SqlType.TsRange,
            SqlType.TstzRange, SqlType.DateRange, SqlType.Anyrange
        };

        /// <summary>
        /// The not-supported replacer tests this before the unsupported set, so membership here
        /// sets which issue is attached.
        /// </summary>
        public static bool IsPendingFunctionalReviewDataType(SqlSimpleDataType node)
        {
            return PendingFunctionalEquivalenceTypes.Contains(node.Value);
        }
	}
}
