// Added: the first commit uses this class (HvEmit.Keyword, the node classes' keyword members, the
// restricted keyword nodes that derive from it, the parser and 062's SparkKeyword) but does not hold
// it; written from its callers, in the form of SqlKeyword and SparkKeyword.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// Keyword node of this dialect: its kind is a <see cref="Keyword"/> value, whose text comes from
	/// <see cref="HvKeywordExt"/>.
	/// </summary>
	public class HvKeyword : HvAtom
	{
		private ushort kind;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723799000001L;

		protected HvKeyword()
		{
		}

		internal HvKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md)
		{
		}

		/// <summary>
		/// Keeps the text as it was written in the source.
		/// </summary>
		internal HvKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
		{
		}

		public static explicit operator HvKeyword(Keyword keyword)
		{
			return HvEmit.Instance.Keyword(keyword);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.Keyword;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		public Keyword Kind => (Keyword)kind;

		[ExcludeFromCodeCoverage]
		protected override int IntKind => kind;

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (ushort)value;
			return getText ? ((Keyword)kind).ToText() : null;
		}

		/// <summary>
		/// Equality compares only the keyword kind, so two keywords with different source text or
		/// position still count as equal.
		/// </summary>
		public override bool SEquals(IAst other)
		{
			var node = other as HvKeyword;
			return node != null && node.kind == kind;
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<HvKeyword>
		{
			protected override HvKeyword CreateObject(SerializerContext ctx)
			{
				return new HvKeyword();
			}

			public override long Key => uniqueKey;
		}
	}
}
