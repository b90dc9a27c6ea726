/*
 * Turns Oracle data type syntax nodes into symbol types, as a singleton built on the ANSI
 * analyzer. CreateType for a data type node sends LONG and LONG RAW nodes to OraLongSymbolType. It
 * sends simple types whose alias is JSON or CLOB to OraJsonSymbolType and passes everything else
 * to the base. A PL type attribute access becomes a Datetime type named by its qualified name.
 * When a type is built from a SqlType, a size object is chosen. OraSymbolTypeSize is used for
 * values defined in OraNumericType, so their partial sizes print with "*". Other types get the
 * plain SqlSymbolTypeSize.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.SymbolTable
{
	public class OraTypeAnalyzer : SqlTypeAnalyzer
	{
		private static OraTypeAnalyzer instance;
		private OraTypeAnalyzer()
		{
		}
		/// <summary>
		/// Created on first access and reused after that.
		/// </summary>
		public static OraTypeAnalyzer Instance => instance ?? (instance = new OraTypeAnalyzer());

		protected override SqlSymbolType CreateType(SqlTypeAttribute attribute)
		{
			switch (attribute)
			{
				case OraPlTypeAttributeAccess typeAttributeAccess:
					// The type is named by the simple qualified form of the accessed name.
					return CreateType(SqlType.Datetime, typeAttributeAccess.Name.GetName(NameFormat.SimpleQualified));
				default:
					return base.CreateType(attribute);
			}
		}

		protected virtual SqlSymbolType CreateType(SqlSimpleDataType node)
		{
			switch (node.TypeAlias.Kind) 
			{
				case Keyword.Json:
					return CreateJsonType();
				//https://docs.informatica.com/integration-cloud/b2b-gateway/current-version/b2b-gateway-supported-data-types-reference/b2b-transformation-of-certain-data-types/data-transformation-of-json-to-edi.html
				// 2.3 JSON value mapping
				// Map Oracle database data type as VARCHAR2(100) or CLOB to the EDI based Json
				case Keyword.Clob:
					// CLOB gets the same JSON symbol type as the JSON keyword.
					return CreateJsonType();
			}
			return base.CreateType(node);
		}

		protected override SqlSymbolType CreateType(SqlDataType node)
		{
			switch (node)
			{ 
				// The LONG or LONG RAW node is matched before the general simple type case, so it
				// takes its own path.
				case OraLongRawType typed:
					return CreateType(typed);
				case SqlSimpleDataType typed:
					return CreateType(typed);
			}
			return base.CreateType(node);
		}


		private SqlSymbolType CreateType(OraLongRawType node)
		{
			// A present Raw part gives LONG RAW; a null node gives null.
			return node != null ? CreateLongType(node.Raw.HasValue) : null;
		}

		protected override SqlSymbolType CreateType(SqlType type, string name, ITypeSize size = null)
		{
			// With no size given, both precision and scale become -1.
			var precision = size != null ? size.Precision : -1;
			var scale = size != null ? size.Scale : -1;
			// Example: a type defined in OraNumericType with precision 10 and no scale gets
			// OraSymbolTypeSize, printed as "(10,*)".
			var symbolSize = type.IsNumericType() ? new OraSymbolTypeSize(precision, scale) : new SqlSymbolTypeSize(precision, scale);
			var result = new SqlSymbolType(type, name, symbolSize);
			return result;
		}


		private OraLongSymbolType CreateLongType(bool hasRaw)
		{
			return new OraLongSymbolType(hasRaw);
		}

		private OraJsonSymbolType CreateJsonType()
		{
			return new OraJsonSymbolType();
		}
	}
}
