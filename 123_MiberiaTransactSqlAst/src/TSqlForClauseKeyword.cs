/*
 * Keyword node that takes the Keyword enum itself, so the constructors and the implicit conversion
 * pass the value through without a cast. Nodes come from parsed text, from the emitter, or from
 * conversion through TSqlEmit, and the exported Serializer recreates them from a blank instance.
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
	public class TSqlForClauseKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlForClauseKeyword() { }
		internal TSqlForClauseKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, kind, ref md) { }
		internal TSqlForClauseKeyword(Keyword kind, ref EmitMetadata md) : base(kind, ref md) { }
		/// <summary>
		/// This conversion is implicit, while TSqlKeyword's conversion from the same Keyword type
		/// is explicit, so any Keyword converts to this node without a written cast.
		/// </summary>
		public static implicit operator TSqlForClauseKeyword(Keyword kind) { return TSqlEmit.Instance.ForClauseKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForClauseKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		/// <summary>
		/// Read before nodeIndex, because static initializers run in the order written.
		/// </summary>
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842737353L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlForClauseKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlForClauseKeyword CreateObject(SerializerContext ctx) { return new TSqlForClauseKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
