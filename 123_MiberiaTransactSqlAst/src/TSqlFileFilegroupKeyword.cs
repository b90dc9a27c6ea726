/*
 * Keyword node for a TSqlFileFilegroup value, cast to Keyword and kept by TSqlKeyword. Parsed and
 * emitted nodes use separate internal constructors, the implicit conversion goes through TSqlEmit,
 * and the exported Serializer recreates instances by key.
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
	public class TSqlFileFilegroupKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlFileFilegroupKeyword() { }
		/// <summary>
		/// Keeps the source text as parsed. The emitter-side overload below takes no text and
		/// passes only the kind.
		/// </summary>
		internal TSqlFileFilegroupKeyword(string text, TSqlFileFilegroup kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlFileFilegroupKeyword(TSqlFileFilegroup kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		public static implicit operator TSqlFileFilegroupKeyword(TSqlFileFilegroup kind) { return TSqlEmit.Instance.FileFilegroupKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.FileFilegroupKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Initialized after InitToken, because static initializers run in the order written.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842736876L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlFileFilegroupKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlFileFilegroupKeyword CreateObject(SerializerContext ctx) { return new TSqlFileFilegroupKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
