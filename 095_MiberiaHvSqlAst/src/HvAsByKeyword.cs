// Added: the first commit uses this class (HvConstants.AsByKeyword, the node classes and the delegate
// provider take it, the parser builds it from HvAsByKeywords) but does not hold it; written from its callers,
// in the form of the other restricted keyword nodes (HvStoredAsKeyword).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// Keyword node restricted to the HvAsByKeywords kinds (AS or BY). Each kind is cast to Keyword, whose member of
	/// the same name has the same value.
	/// </summary>
	public class HvAsByKeyword : HvKeyword, IUnfixedAtom
	{
		static readonly int nodeIndex = Atom.GetNodeIndex();

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.AsByKeyword;

		protected HvAsByKeyword()
		{
		}

		/// <summary>
		/// Keeps the text as it was written in the source.
		/// </summary>
		internal HvAsByKeyword(string text, HvAsByKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
		{
		}

		internal HvAsByKeyword(HvAsByKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<HvAsByKeyword>
		{
			protected override HvAsByKeyword CreateObject(SerializerContext ctx)
			{
				return new HvAsByKeyword();
			}

			public override long Key => uniqueKey;
		}

		const long uniqueKey = 639276723799000002L;
	}
}
