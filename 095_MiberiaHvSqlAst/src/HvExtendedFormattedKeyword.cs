// Added: the first commit uses this class (HvConstants.ExtendedFormattedKeyword, the node classes and the delegate
// provider take it, the parser builds it from HvExtendedFormattedKeywords) but does not hold it; written from its callers,
// in the form of the other restricted keyword nodes (HvStoredAsKeyword).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// Keyword node restricted to the HvExtendedFormattedKeywords kinds (EXTENDED or FORMATTED). Each kind is cast to Keyword, whose member of
	/// the same name has the same value.
	/// </summary>
	public class HvExtendedFormattedKeyword : HvKeyword, IUnfixedAtom
	{
		static readonly int nodeIndex = Atom.GetNodeIndex();

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.ExtendedFormattedKeyword;

		protected HvExtendedFormattedKeyword()
		{
		}

		/// <summary>
		/// Keeps the text as it was written in the source.
		/// </summary>
		internal HvExtendedFormattedKeyword(string text, HvExtendedFormattedKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
		{
		}

		internal HvExtendedFormattedKeyword(HvExtendedFormattedKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<HvExtendedFormattedKeyword>
		{
			protected override HvExtendedFormattedKeyword CreateObject(SerializerContext ctx)
			{
				return new HvExtendedFormattedKeyword();
			}

			public override long Key => uniqueKey;
		}

		const long uniqueKey = 639276723799000006L;
	}
}
