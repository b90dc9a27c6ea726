/*
 * Holds an encryption-option enum value as a T-SQL keyword node by casting it to Keyword and
 * passing it to TSqlKeyword. Nodes are built from parsed text with AtomMetadata, from the emitter
 * with EmitMetadata, or through the implicit conversion, and the exported Serializer recreates
 * them from its key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlEncryptionOptionKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlEncryptionOptionKeyword() { }
		internal TSqlEncryptionOptionKeyword(string text, TSqlEncryptionOptionEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlEncryptionOptionKeyword(TSqlEncryptionOptionEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		/// <summary>
		/// The implicit conversion builds the node through the shared TSqlEmit.Instance and passes
		/// a default Comments value.
		/// </summary>
		public static implicit operator TSqlEncryptionOptionKeyword(TSqlEncryptionOptionEnum kind) { return TSqlEmit.Instance.EncryptionOptionKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.EncryptionOptionKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Set after InitToken, because static field initializers run in the order written.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842736555L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlEncryptionOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlEncryptionOptionKeyword CreateObject(SerializerContext ctx) { return new TSqlEncryptionOptionKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
