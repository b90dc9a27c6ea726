/*
 * Wraps a DatasetStorageFormatKeyword value as a TdKeyword atom and exposes its AST type constant
 * and per-type node index. It also registers a serializer that recreates the atom from a fixed
 * long key.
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
	public class TdDatasetStorageFormatKeyword : TdKeyword, IUnfixedAtom
	{
		private TdDatasetStorageFormatKeyword(): base() { }

		/// <summary>
		/// Used with EmitMetadata; the other internal constructor adds the source text and takes
		/// AtomMetadata instead.
		/// </summary>
		internal TdDatasetStorageFormatKeyword(DatasetStorageFormatKeyword kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdDatasetStorageFormatKeyword(string text, DatasetStorageFormatKeyword kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdDatasetStorageFormatKeyword(DatasetStorageFormatKeyword kind) 
			=> TdEmit.Instance.DatasetStorageFormatKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DatasetStorageFormatKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdDatasetStorageFormatKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// The key that this type's serializer reports.
		/// </summary>
		private const long uniqueKey = 639276723624453972L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdDatasetStorageFormatKeyword>
		{
			/// <summary>
			/// Returns a fresh instance from the private constructor, which gives the base no kind,
			/// text or metadata.
			/// </summary>
			protected override TdDatasetStorageFormatKeyword CreateObject(SerializerContext ctx) => new TdDatasetStorageFormatKeyword();

			public override long Key => TdDatasetStorageFormatKeyword.uniqueKey;
		}
	}
}
