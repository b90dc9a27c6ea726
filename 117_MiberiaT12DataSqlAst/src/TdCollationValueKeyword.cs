/*
 * Wraps a CollationValues value as a TdKeyword atom, turning the enum into a Keyword for the base.
 * TdEmit.Instance creates instances on implicit conversion, and the nested serializer creates
 * empty ones by key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdCollationValueKeyword : TdKeyword, IUnfixedAtom
	{
		private TdCollationValueKeyword(): base() { }

		internal TdCollationValueKeyword(CollationValues kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdCollationValueKeyword(string text, CollationValues kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdCollationValueKeyword(CollationValues kind) 
			=> TdEmit.Instance.CollationValueKeyword(kind);

		/// <summary>
		/// AstType and NodeIndex are marked ExcludeFromCodeCoverage, so coverage tools skip these
		/// one-line overrides.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.CollationValueKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdCollationValueKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Atom.GetNodeIndex is called once for this class, at type initialization, so every
		/// TdCollationValueKeyword instance reports the same index.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624453683L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdCollationValueKeyword>
		{
			protected override TdCollationValueKeyword CreateObject(SerializerContext ctx) => new TdCollationValueKeyword();

			public override long Key => TdCollationValueKeyword.uniqueKey;
		}
	}
}
