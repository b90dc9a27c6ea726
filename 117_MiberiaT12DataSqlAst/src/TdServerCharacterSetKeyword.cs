/*
 * Keyword atom whose kind is a ServerCharacterSetValue stored as a Keyword. Instances come from
 * TdEmit through the implicit conversion, or from the internal constructors that take emit or atom
 * metadata. The serializer creates a blank instance, and its key identifies the atom type.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdServerCharacterSetKeyword : TdKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723624459924;

		/// <summary>
		/// Used only by Serializer.CreateObject to make an empty instance.
		/// </summary>
		private TdServerCharacterSetKeyword()
		{
		}

		internal TdServerCharacterSetKeyword(ServerCharacterSetValue kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		internal TdServerCharacterSetKeyword(string text, ServerCharacterSetValue kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="ServerCharacterSetValue"/> to <see cref="TdServerCharacterSetKeyword"/>.
		/// </summary>
		public static implicit operator TdServerCharacterSetKeyword(ServerCharacterSetValue kind)
		{
			// Passes default comments, so a converted keyword carries none.
			return TdEmit.Instance.ServerCharacterSetKeyword(kind, default(Comments));
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.ServerCharacterSetKeyword;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}

		/// <summary>
		/// Computed once, during type initialization, by GetNodeIndex.
		/// </summary>
		private static readonly int nodeIndex = GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdServerCharacterSetKeyword>
		{
			protected override TdServerCharacterSetKeyword CreateObject(SerializerContext ctx)
			{
				return new TdServerCharacterSetKeyword();
			}

			public override long Key
			{
				get
				{
					return TdServerCharacterSetKeyword.uniqueKey;
				}
			}
		}
	}
}
