/*
 * Keyword node for a TSqlGeneratedAlwaysKindEnum value, cast to Keyword and stored by TSqlKeyword.
 * It has no conversion from its enum, so nodes are made only through its two internal constructors
 * or by the exported Serializer.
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
	public class TSqlGeneratedAlwaysKindKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlGeneratedAlwaysKindKeyword() { }
		/// <summary>
		/// An unchecked cast, so the enum's numbers are read directly as Keyword numbers.
		/// </summary>
		internal TSqlGeneratedAlwaysKindKeyword(string text, TSqlGeneratedAlwaysKindEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlGeneratedAlwaysKindKeyword(TSqlGeneratedAlwaysKindEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.GeneratedAlwaysKindKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Set after InitToken, because static field initializers run in the order written.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842737841L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlGeneratedAlwaysKindKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			/// <summary>
			/// Starts blank from the protected constructor, with kind zero.
			/// </summary>
			protected override TSqlGeneratedAlwaysKindKeyword CreateObject(SerializerContext ctx) { return new TSqlGeneratedAlwaysKindKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
