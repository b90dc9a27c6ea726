/*
 * Keyword node for a TSqlForOptions value, cast to Keyword and stored by TSqlKeyword. Instances
 * come from parsed text, from the emitter, or from the implicit conversion through TSqlEmit, and
 * the Serializer exported through MEF rebuilds them from its key.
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
	public class TSqlForArgumentOptionKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlForArgumentOptionKeyword() { }
		/// <summary>
		/// An unchecked cast, so TSqlForOptions numbers are taken as Keyword numbers as they are.
		/// </summary>
		internal TSqlForArgumentOptionKeyword(string text, TSqlForOptions kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlForArgumentOptionKeyword(TSqlForOptions kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		public static implicit operator TSqlForArgumentOptionKeyword(TSqlForOptions kind) { return TSqlEmit.Instance.ForArgumentOptionKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForArgumentOptionKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		private new static readonly int nodeIndex = GetNodeIndex();
		/// <summary>
		/// Returned as the serializer's Key. Each keyword type shown here uses its own value.
		/// </summary>
		private const long uniqueKey = 639276723842737199L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlForArgumentOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlForArgumentOptionKeyword CreateObject(SerializerContext ctx) { return new TSqlForArgumentOptionKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
