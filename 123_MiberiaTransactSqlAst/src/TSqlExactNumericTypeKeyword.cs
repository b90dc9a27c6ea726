/*
 * Keyword node carrying a TSqlExactNumericType value, stored as a Keyword number in TSqlKeyword.
 * Nodes are made by the parser-side constructor, the emitter-side constructor or the implicit
 * conversion from the enum. The serializer delegate exported below rebuilds instances starting
 * from a blank object.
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
	public class TSqlExactNumericTypeKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlExactNumericTypeKeyword() { }
		/// <summary>
		/// Casts the enum straight to Keyword without checking it, so both enums have to agree on
		/// numbering.
		/// </summary>
		internal TSqlExactNumericTypeKeyword(string text, TSqlExactNumericType kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlExactNumericTypeKeyword(TSqlExactNumericType kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		public static implicit operator TSqlExactNumericTypeKeyword(TSqlExactNumericType kind) { return TSqlEmit.Instance.ExactNumericTypeKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ExactNumericTypeKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Assigned once, when the type is first initialized, after InitToken has been read.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842736717L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlExactNumericTypeKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			/// <summary>
			/// Starts from the protected constructor, so kind begins at zero.
			/// </summary>
			protected override TSqlExactNumericTypeKeyword CreateObject(SerializerContext ctx) { return new TSqlExactNumericTypeKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
