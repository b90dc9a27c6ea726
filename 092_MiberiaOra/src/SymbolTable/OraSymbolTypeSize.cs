/*
 * Oracle precision and scale for numeric symbol types, differing from the base only in its text
 * form. When exactly one of precision and scale is set, the missing one prints as "*". A value of
 * -1 is passed to the base for any value not given. The serializer writes precision, then scale,
 * and reads them back in that order into an object made by the private constructor.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.SymbolTable
{
	public class OraSymbolTypeSize : SqlSymbolTypeSize
	{
		private const string ExpectedUndefinedString = "*";

		public OraSymbolTypeSize(long precision = -1, long scale = -1)
			: base(precision, scale)
		{
		}

		private OraSymbolTypeSize()
			: base(-1, -1)
		{
		}

		public override string ToString()
		{
			if (!HasPrecision && HasScale)
			{
				// Example: a scale of 2 without precision prints "(*,2)".
				return string.Format("({0},{1})", ExpectedUndefinedString, Scale);
			}
			else if (HasPrecision && !HasScale)
			{
				// Example: a precision of 10 without scale prints "(10,*)".
				return string.Format("({0},{1})", Precision, ExpectedUndefinedString);
			}

			// When both or neither are set, the base format is used.
			return base.ToString();
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		protected class OraNumericSymbolTypeSerializer: SerializerDelegate<OraSymbolTypeSize>
		{
			public override long Key => 722518320342322730L;

			protected override OraSymbolTypeSize CreateObject(SerializerContext ctx)
			{
				return new OraSymbolTypeSize();
			}

			protected override void Deserialize(OraSymbolTypeSize node, SerializerContext ctx)
			{
				base.Deserialize(node, ctx);
				node.Precision = (long)ctx.Read();
				node.Scale = (long)ctx.Read();
			}

			protected override void Serialize(OraSymbolTypeSize node, SerializerContext ctx)
			{
				ctx.Write(node.Precision);
				ctx.Write(node.Scale);
			}
		}
	}
}
