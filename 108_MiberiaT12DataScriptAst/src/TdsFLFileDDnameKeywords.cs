/*
 * Wraps a FileDDnameKeywords value as a keyword atom, storing it as the base Keyword type. The
 * implicit conversion lets a plain enum value be used wherever this atom is expected, with the
 * instance created through TdsEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLFileDDnameKeywords : TdsKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723739524907L;

		/// <summary>
		/// Used only by the nested serializer to create an instance before reading.
		/// </summary>
		private TdsFLFileDDnameKeywords() { }
		internal TdsFLFileDDnameKeywords(FileDDnameKeywords kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md) { }
		internal TdsFLFileDDnameKeywords(string text, FileDDnameKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdsFLFileDDnameKeywords(FileDDnameKeywords kind)
		{
			return TdsEmit.Instance.FLFileDDnameKeywords(kind);
		}

		#region AST Implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLFileDDnameKeywords; } }

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		/// <summary>
		/// Assigned once when the type is initialized, so every instance reports the same index.
		/// </summary>
		private readonly static int nodeIndex = Atom.GetNodeIndex();

		#endregion

		#region Serialization

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsFLFileDDnameKeywords>, ISerializerDelegate
		{
			protected override TdsFLFileDDnameKeywords CreateObject(SerializerContext ctx)
			{
				return new TdsFLFileDDnameKeywords();
			}

			public override long Key
			{
				get { return uniqueKey; }
			}
		}

		#endregion
	}

}
