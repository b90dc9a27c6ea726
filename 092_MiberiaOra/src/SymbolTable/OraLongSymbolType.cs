/*
 * Builds the Oracle symbol types for JSON and for LONG or LONG RAW, and serializes the second
 * kind. OraJsonSymbolType counts every other OraJsonSymbolType as equal. OraLongSymbolType takes
 * its type value from one flag (Raw when set, Long otherwise) and compares only by that flag. Its
 * serializer makes an empty object through the private constructor, then reads Value, Name and
 * HasRaw back in the order Serialize wrote them.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.SymbolTable
{
	public class OraJsonSymbolType : SqlSymbolType
	{
		public OraJsonSymbolType()
			: base((SqlType)OraType.Json, OraType.Json.ToString(), null)
		{
		}
		public override bool Equals(object obj)
		{
			return obj is OraJsonSymbolType;
		}
	}
	public class OraLongSymbolType : SqlSymbolType
	{
		private const string RawFormat = "{0} RAW";

		public OraLongSymbolType(bool hasRaw)
			: base(GetType(hasRaw), GetType(hasRaw).ToString(), null)
		{
			HasRaw = hasRaw;
		}

		private OraLongSymbolType()
		{ }

		public bool HasRaw { get; private set; }

		public override string ToString()
		{
			// When HasRaw is set, RAW is appended to Name; otherwise the base text is used.
			return HasRaw ? string.Format(RawFormat, Name) : base.ToString();
		}
		public override bool Equals(object obj)
		{
			var item = obj as OraLongSymbolType;
			// Name and Value are not compared, only the RAW flag.
			return item != null && item.HasRaw == HasRaw;
		}
		private static SqlType GetType(bool hasRaw)
		{
			// Oracle type values are cast into SqlType so they fit the shared base field.
			return (SqlType)(hasRaw ? OraType.Raw : OraType.Long);
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		protected class OraLongSymbolTypeSerializer : SerializerDelegate<OraLongSymbolType>
		{
			public override long Key => 637517468263055736L;

			protected override OraLongSymbolType CreateObject(SerializerContext ctx)
			{
				return new OraLongSymbolType();
			}

			protected override void Deserialize(OraLongSymbolType node, SerializerContext ctx)
			{
				base.Deserialize(node, ctx);
				// Reads must follow the order used in Serialize: packed type value, then name,
				// then flag.
				node.Value = (SqlType)(int)ctx.ReadPacked();
				node.Name = (string)ctx.Read();
				node.HasRaw = (bool)ctx.Read();
			}

			protected override void Serialize(OraLongSymbolType node, SerializerContext ctx)
			{
				ctx.WritePacked((uint)(int)node.Value);
				ctx.Write(node.Name);
				ctx.Write(node.HasRaw);
			}
		}
	}
}
