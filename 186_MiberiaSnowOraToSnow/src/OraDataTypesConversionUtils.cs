/*
 * Maps symbol-table data types to data type AST nodes for emitted SQL. CreateDataTypeFromOraType
 * passes a type through a chain of switch methods; each method handles a few types and hands any
 * other type to the next, and the last returns null. GetOraTypeCast builds unsized cast targets
 * and falls back to VARCHAR. Precision and scale come from the symbol's size through GetPrecision.
 * DATE becomes DATE or TIMESTAMP depending on an optional conversion service. There are also two
 * lookups: a name-based test for character string types and a DATE/TIMESTAMP column check against
 * the context's column symbols.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Script.Parser;
using Miberia.Ora.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
	[Export]
	[Obsolete("Use SqlDataTypeMapper with specific rules instead")]
	public class OraDataTypesConversionUtils
	{
		/// <summary>
		/// Shared emitter singletons; the static builders below use them, so they need no instance.
		/// </summary>
		private static readonly AnsiSql.AST.SqlEmit Sql = AnsiSql.AST.SqlEmit.Instance;
		private static readonly OraEmit Ora = OraEmit.Instance;

		/// <summary>
		/// True when the named column of the cursor being converted (ctx.ColumnSymbols) is a DATE or
		/// TIMESTAMP column; its Snowflake type is given out (TIMESTAMP: Oracle's DATE holds the time of
		/// day, as the table conversion maps it), null otherwise.
		/// </summary>
		public static bool IsColumnDateType(string columnName, OraToSnowContext ctx, out SqlType? snowflakeDatatype)
		{
			// This takes the first column whose name matches without regard to case. A null
			// ColumnSymbols, a missing column or a missing type leaves type null, so the method
			// returns false.
			var type = ctx.ColumnSymbols?.FirstOrDefault(column => string.Equals(column.Name, columnName, StringComparison.OrdinalIgnoreCase))?.Type?.Value;
			snowflakeDatatype = type is SqlType.Date or SqlType.Timestamp ? SqlType.Timestamp : null;
			return snowflakeDatatype != null;
		}

		/// <summary>
		/// Entries are matched against a data type's upper-cased name, so multiword names such as
		/// "CHAR VARYING" match as whole strings.
		/// </summary>
		private static readonly HashSet<string> CharacterStringTypes = new HashSet<string>
		{
			"VARCHAR",
			"CHAR",
			"CHARACTER",
			"NCHAR",
			"STRING",
			"NCHAR VARYING",
			"CHARACTER VARYING",
			"CHAR VARYING",
			"BINARY VARYING",
		};

		/// <summary>
		/// This set is queried with SqlSymbolType.Name using the default ordinal, case-sensitive
		/// comparer, so only names in this exact upper case match.
		/// </summary>
		private static readonly HashSet<string> NumericTypes = new HashSet<string>
		{
			"DOUBLE PRECISION",
			"REAL",
			"NUMBER",
			"NUMERIC",
			"DECIMAL",
			"DEC",
			"INTEGER",
			"SMALLINT",
			"BIGINT",
			"TINYINT",
			"NUMBER",
			"NATURAL",
			"PLS_INTEGER",
			"BINARY_INTEGER",
			"INT",
		};

		/// <summary>
		/// This field may be null because the import allows a default. It is read only in the DATE
		/// mapping, through a null-conditional check.
		/// </summary>
		private readonly OraConversionService ConversionFlagsService;

		[ImportingConstructor]
		public OraDataTypesConversionUtils([Import(AllowDefault = true)] OraConversionService conversionFlagsService) 
		{
			this.ConversionFlagsService  = conversionFlagsService;
		}

		/// <summary>
		/// Numeric types used inside a JS function are represented as FLOAT.
		/// </summary>
		/// <returns>The SqlType.</returns>
		/// <param name="type">Type.</param>
		public SqlDataType CreateDataTypeFromOraType(bool isJsFunction, SqlSymbolType type)
		{
			// A null type is checked first, before type.Name is read, and maps to VARIANT.
			if (type == null)
			{
				return Sql.VariantType();
			}
			else if (isJsFunction && NumericTypes.Contains(type.Name)) 
			{
				// The result is FLOAT with no size, so a NUMBER(10,2) symbol in a JS function
				// becomes plain FLOAT.
				return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.FLOAT), null);
			}
			else 
			{
				return CreateDataTypeFromOraType(type);
			}
		}

		/// <returns>The SqlType.</returns>
		/// <param name="type">Type.</param>
		public SqlDataType CreateDataTypeFromOraType(SqlSymbolType type)
		{
			// This is the first link of the mapping chain and covers Oracle-only enum values cast
			// to SqlType. For example, NVARCHAR2 with precision 20 is not matched here and falls
			// through to the next link, which yields NVARCHAR2(20).
			var result = type.Value switch
			{
				(SqlType)OraType.Bfile => GetSimpleDataType(OraTypeAlias.Bfile, type),
				(SqlType)OraType.BinaryDouble => GetSimpleDataType(OraTypeAlias.Binary_Double, type),
				(SqlType)OraType.BinaryFloat => GetSimpleDataType(OraTypeAlias.Binary_Float, type),
				(SqlType)OraType.BinaryInteger => GetSimpleDataType(OraTypeAlias.Binary_Integer, type),
				(SqlType)OraType.Long => GetSimpleDataType(OraTypeAlias.Long, type),
				(SqlType)OraType.Natural => GetSimpleDataType(OraTypeAlias.Natural, type),
				_ => CreateDataTypeFromOraTypeSecondPart(type),
			};
			return result;
		}

		/// <param name="type">Type.</param>
		/// <returns>The OraType cast.</returns>
		public static SqlDataType GetOraTypeCast(SqlType type)
		{
			SqlDataType cst;

			switch (type)
			{
				// LONG, BINARY_DOUBLE and BINARY_FLOAT have fixed cast targets with no size; every
				// other type is resolved by GetSqlTypeCast.
				case (SqlType)OraType.Long:
					cst = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), null);
					break;
				case (SqlType)OraType.BinaryDouble:
					cst = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.FLOAT), null);
					break;
				case (SqlType)OraType.BinaryFloat:
					cst = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.FLOAT), null);
					break;
				default:
					cst = GetSqlTypeCast(type);
					break;
			}

			return cst;
		}

		/// <returns><c>true</c>, if character string type was ised, <c>false</c> otherwise.</returns>
		/// <param name="dataType">Data type.</param>
		public static bool IsCharacterStringType(SqlDataType dataType)
		{
			// The name is requested in upper case, so "varchar" and "VARCHAR" test the same.
			return CharacterStringTypes.Contains(dataType.GetName(NameFormat.Default | NameFormat.UpperCase));
		}

		/// <param name="type">Type.</param>
		private SqlDataType CreateDataTypeFromOraTypeSecondPart(SqlSymbolType type)
		{
			var result = type.Value switch
			{
				(SqlType)OraType.NVarchar2 => GetSimpleDataType(OraTypeAlias.Nvarchar2, type),
				(SqlType)OraType.PlsInteger => GetSimpleDataType(OraTypeAlias.Pls_Integer, type),
				(SqlType)OraType.Varchar2 => GetSimpleDataType(OraTypeAlias.Varchar2, type),
				_ => CreateDataTypeFromSqlTypeFirstPart(type),
			};
			return result;
		}

		/// <param name="type">Type.</param>
		private SqlDataType CreateDataTypeFromSqlTypeFirstPart(SqlSymbolType type)
		{
			// DATE becomes TIMESTAMP unless a conversion service is present and its
			// DisableDateAsTimestamp flag is true; a missing service also gives TIMESTAMP.
			var result = type.Value switch
			{
				SqlType.Bigint => GetSimpleDataType(SqlTypeAlias.BIGINT, type),
				SqlType.Binary => GetSimpleDataType(SqlTypeAlias.BINARY, type),
				SqlType.Bit => GetSimpleDataType(SqlTypeAlias.BIT, type),
				SqlType.Bool => GetSimpleDataType(SqlTypeAlias.BOOL, type),
				SqlType.Boolean => GetSimpleDataType(SqlTypeAlias.BOOLEAN, type),
				SqlType.Char => GetSimpleDataType(SqlTypeAlias.CHAR, type),
				SqlType.Character => GetSimpleDataType(SqlTypeAlias.CHARACTER, type),
				SqlType.Date => ConversionFlagsService?.DisableDateAsTimestamp == true ?  GetSimpleDataType(SqlTypeAlias.DATE, type) : GetSimpleDataType(SqlTypeAlias.TIMESTAMP, type),
				_ => CreateDataTypeFromSqlTypeSecondPart(type),
			};
			return result;
		}

		/// <param name="type">Type.</param>
		private SqlDataType CreateDataTypeFromSqlTypeSecondPart(SqlSymbolType type)
		{
			var result = type.Value switch
			{
				SqlType.Dec => GetSimpleDataType(SqlTypeAlias.DEC, type),
				SqlType.Decimal => GetSimpleDataType(SqlTypeAlias.DECIMAL, type),
				SqlType.Float => GetSimpleDataType(SqlTypeAlias.FLOAT, type),
				SqlType.Float4 => GetSimpleDataType(SqlTypeAlias.FLOAT4, type),
				SqlType.Float8 => GetSimpleDataType(SqlTypeAlias.FLOAT8, type),
				SqlType.Int => GetSimpleDataType(SqlTypeAlias.INT, type),
				SqlType.NChar => GetSimpleDataType(SqlTypeAlias.NCHAR, type),
				_ => CreateDataTypeFromSqlTypeThirdPart(type),
			};
			return result;
		}

		/// <param name="type">Type.</param>
		private static SqlDataType CreateDataTypeFromSqlTypeThirdPart(SqlSymbolType type)
		{
			// NUMBER uses the Oracle alias keyword, unlike the other entries in this link.
			var result = type.Value switch
			{
				SqlType.NClob => GetSimpleDataType(SqlTypeAlias.NCLOB, type),
				SqlType.Number => GetSimpleDataType(OraTypeAlias.Number, type),
				SqlType.Real => GetSimpleDataType(SqlTypeAlias.REAL, type),
				SqlType.Smallint => GetSimpleDataType(SqlTypeAlias.SMALLINT, type),
				SqlType.Time => GetSimpleDataType(SqlTypeAlias.TIME, type),
				_ => CreateDataTypeFromSqlTypeFourthPart(type),
			};
			return result;
		}

		/// <param name="type">Type.</param>
		private static SqlDataType CreateDataTypeFromSqlTypeFourthPart(SqlSymbolType type)
		{
			// This is the last link. Any type not listed in the chain yields null here, and
			// CreateDataTypeFromOraType returns that null to its caller.
			var result = type.Value switch
			{
				SqlType.Timestamp => GetSimpleDataType(SqlTypeAlias.TIMESTAMP, type),
				SqlType.Tinyint => GetSimpleDataType(SqlTypeAlias.TINYINT, type),
				SqlType.Varbinary => GetSimpleDataType(SqlTypeAlias.VARBINARY, type),
				SqlType.Varchar => GetSimpleDataType(SqlTypeAlias.VARCHAR, type),
				_ => null,
			};
			return result;
		}

		/// <returns>The simple data type.</returns>
		/// <param name="type">Type.</param>
		private static SqlSimpleDataType GetSimpleDataType(OraTypeAlias typeAlias, SqlSymbolType type)
		{
			// This overload builds the keyword with the Oracle emitter; the SqlTypeAlias overload
			// uses the ANSI one. Both take their size from GetPrecision.
			return Sql.SimpleDataType(Ora.TypeAliasKeyword(typeAlias), GetPrecision(type));
		}

		/// <returns>The simple data type.</returns>
		/// <param name="typeAlias">Type alias.</param>
		/// <param name="type">Type.</param>
		private static SqlSimpleDataType GetSimpleDataType(SqlTypeAlias typeAlias, SqlSymbolType type)
		{
			return Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias), GetPrecision(type));
		}

		/// <returns>The sql type cast.</returns>
		/// <param name="type">Type.</param>
		private static SqlDataType GetSqlTypeCast(SqlType type)
		{
			// Casts carry no size. DATE and TIMESTAMP produce date-time type nodes instead of
			// alias keywords, and every unlisted type casts to VARCHAR.
			switch (type)
			{
				case SqlType.Number:
					return Sql.SimpleDataType(Ora.TypeAliasKeyword(OraTypeAlias.Number), null);
				case SqlType.Int:
					return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.INT), null);
				case SqlType.Date:
					return Sql.DateTimeType(Sql.Date());
				case SqlType.Timestamp:
					return Sql.DateTimeType(Sql.Timestamp());
				default:
					return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), null);
			}
		}

		/// <returns>The precision.</returns>
		/// <param name="type">Symbol type.</param>
		private static SqlDataTypeSize GetPrecision(SqlSymbolType type)
		{
			// With no precision there is no size, so the type is emitted bare, for example
			// VARCHAR.
			if (!type.Size.HasPrecision)
			{
				return null;
			}

			var prec = (int)type.Size.Precision;
			// Only a positive scale is kept. A missing, zero or negative scale counts as 0.
			int scale = type.Size?.HasScale == true && type.Size.Scale > 0 ? (int)type.Size.Scale : 0;

			// For example, precision 10 with scale 0 gives (10), and precision 10 with scale 2
			// gives (10, 2).
			if (scale <= 0)
			{
				return Sql.DataTypeSize(Sql.LiteralPrecision(prec));
			}

			return Sql.DataTypeSize(Sql.LiteralPrecision(prec), true, Sql.LiteralPrecision(scale));
		}
	}
}
