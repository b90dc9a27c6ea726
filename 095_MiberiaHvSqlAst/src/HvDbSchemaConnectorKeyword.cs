// Added: the first commit uses this class (HvConstants.DbSchemaConnectorKeyword, the node classes and the delegate
// provider take it, the parser builds it from HvDbSchemaConnectorKeywords) but does not hold it; written from its callers,
// in the form of the other restricted keyword nodes (HvStoredAsKeyword).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// Keyword node restricted to the HvDbSchemaConnectorKeywords kinds (DATABASE, SCHEMA or CONNECTOR). Each kind is cast to Keyword, whose member of
	/// the same name has the same value.
	/// </summary>
	public class HvDbSchemaConnectorKeyword : HvKeyword, IUnfixedAtom
	{
		static readonly int nodeIndex = Atom.GetNodeIndex();

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.DbSchemaConnectorKeyword;

		protected HvDbSchemaConnectorKeyword()
		{
		}

		/// <summary>
		/// Keeps the text as it was written in the source.
		/// </summary>
		internal HvDbSchemaConnectorKeyword(string text, HvDbSchemaConnectorKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
		{
		}

		internal HvDbSchemaConnectorKeyword(HvDbSchemaConnectorKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<HvDbSchemaConnectorKeyword>
		{
			protected override HvDbSchemaConnectorKeyword CreateObject(SerializerContext ctx)
			{
				return new HvDbSchemaConnectorKeyword();
			}

			public override long Key => uniqueKey;
		}

		const long uniqueKey = 639276723799000004L;
	}
}
