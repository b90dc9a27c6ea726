// Added: the first commit uses this class (HvConstants.DefinedTerminatedKeyword, the node classes and the delegate
// provider take it, the parser builds it from HvDefinedTerminatedKeywords) but does not hold it; written from its callers,
// in the form of the other restricted keyword nodes (HvStoredAsKeyword).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// Keyword node restricted to the HvDefinedTerminatedKeywords kinds (DEFINED or TERMINATED). Each kind is cast to Keyword, whose member of
	/// the same name has the same value.
	/// </summary>
	public class HvDefinedTerminatedKeyword : HvKeyword, IUnfixedAtom
	{
		static readonly int nodeIndex = Atom.GetNodeIndex();

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.DefinedTerminatedKeyword;

		protected HvDefinedTerminatedKeyword()
		{
		}

		/// <summary>
		/// Keeps the text as it was written in the source.
		/// </summary>
		internal HvDefinedTerminatedKeyword(string text, HvDefinedTerminatedKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
		{
		}

		internal HvDefinedTerminatedKeyword(HvDefinedTerminatedKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<HvDefinedTerminatedKeyword>
		{
			protected override HvDefinedTerminatedKeyword CreateObject(SerializerContext ctx)
			{
				return new HvDefinedTerminatedKeyword();
			}

			public override long Key => uniqueKey;
		}

		const long uniqueKey = 639276723799000005L;
	}
}
