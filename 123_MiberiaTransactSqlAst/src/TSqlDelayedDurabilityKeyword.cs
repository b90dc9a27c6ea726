/*
 * Wraps a delayed-durability enum value as a T-SQL keyword node. Each constructor casts the enum
 * to Keyword and hands it to TSqlKeyword, which stores the number. Nodes come from parsed text,
 * from the emitter, or from the implicit conversion, and the nested Serializer recreates them from
 * its key.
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
	public class TSqlDelayedDurabilityKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlDelayedDurabilityKeyword() { }
		/// <summary>
		/// A plain cast with no range check, so the enum's number is read as the Keyword with the
		/// same number.
		/// </summary>
		internal TSqlDelayedDurabilityKeyword(string text, TSqlDelayedDurabilityEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlDelayedDurabilityKeyword(TSqlDelayedDurabilityEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		public static implicit operator TSqlDelayedDurabilityKeyword(TSqlDelayedDurabilityEnum kind) { return TSqlEmit.Instance.DelayedDurabilityKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.DelayedDurabilityKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		/// <summary>
		/// Static field initializers run in the order written, so TSqlLanguageServices.InitToken is
		/// read before GetNodeIndex runs for nodeIndex.
		/// </summary>
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842736390L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlDelayedDurabilityKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlDelayedDurabilityKeyword CreateObject(SerializerContext ctx) { return new TSqlDelayedDurabilityKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
