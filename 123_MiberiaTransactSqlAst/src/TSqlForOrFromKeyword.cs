/*
 * Keyword node for a TSqlForOrFrom value, cast to Keyword and kept by TSqlKeyword. Nodes come from
 * parsed text, from the emitter, or from the implicit conversion, and the exported Serializer
 * recreates them from its key.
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
	public class TSqlForOrFromKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlForOrFromKeyword() { }
		internal TSqlForOrFromKeyword(string text, TSqlForOrFrom kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlForOrFromKeyword(TSqlForOrFrom kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		/// <summary>
		/// Builds the node through TSqlEmit.Instance with a default Comments value.
		/// </summary>
		public static implicit operator TSqlForOrFromKeyword(TSqlForOrFrom kind) { return TSqlEmit.Instance.ForOrFromKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForOrFromKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Initialized after InitToken, because static initializers run in the order written.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842737672L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlForOrFromKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlForOrFromKeyword CreateObject(SerializerContext ctx) { return new TSqlForOrFromKeyword(); }
			/// <summary>
			/// Each keyword type shown here returns a different key constant.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
		}
	}
}
