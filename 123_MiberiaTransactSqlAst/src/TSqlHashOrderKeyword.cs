/*
 * Keyword node for a TSqlHashOrder value, cast to Keyword and stored by TSqlKeyword. Parsed and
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
	public class TSqlHashOrderKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlHashOrderKeyword() { }
		/// <summary>
		/// Takes the source text as parsed. The overload below takes EmitMetadata and no text.
		/// </summary>
		internal TSqlHashOrderKeyword(string text, TSqlHashOrder kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlHashOrderKeyword(TSqlHashOrder kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		public static implicit operator TSqlHashOrderKeyword(TSqlHashOrder kind) { return TSqlEmit.Instance.HashOrderKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.HashOrderKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Assigned after InitToken, because static initializers run in the order written.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842738002L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlHashOrderKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlHashOrderKeyword CreateObject(SerializerContext ctx) { return new TSqlHashOrderKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
