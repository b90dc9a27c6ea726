/*
 * Keyword node for a TSqlFilePassword value, cast to Keyword and stored by the TSqlKeyword base.
 * Nodes come from parsed text, from the emitter, or from the implicit conversion, and the exported
 * Serializer recreates them from a blank instance.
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
	public class TSqlFilePasswordKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlFilePasswordKeyword() { }
		internal TSqlFilePasswordKeyword(string text, TSqlFilePassword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlFilePasswordKeyword(TSqlFilePassword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		/// <summary>
		/// Lets an enum value stand where the node is expected. It is built by TSqlEmit.Instance
		/// with a default Comments value.
		/// </summary>
		public static implicit operator TSqlFilePasswordKeyword(TSqlFilePassword kind) { return TSqlEmit.Instance.FilePasswordKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.FilePasswordKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842737034L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlFilePasswordKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			/// <summary>
			/// Blank instance from the protected constructor, with kind zero.
			/// </summary>
			protected override TSqlFilePasswordKeyword CreateObject(SerializerContext ctx) { return new TSqlFilePasswordKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
