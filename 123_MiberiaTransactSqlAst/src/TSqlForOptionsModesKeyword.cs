/*
 * Keyword node for a TSqlForOptionsModes value, cast to Keyword and stored by TSqlKeyword. Parsed
 * and emitted nodes use separate internal constructors, the implicit conversion builds one through
 * TSqlEmit, and the exported Serializer recreates instances by key.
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
	public class TSqlForOptionsModesKeyword : TSqlKeyword, IUnfixedAtom
	{
		protected TSqlForOptionsModesKeyword() { }
		/// <summary>
		/// Casts without checking, so each mode's number must match the Keyword it stands for.
		/// </summary>
		internal TSqlForOptionsModesKeyword(string text, TSqlForOptionsModes kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
		internal TSqlForOptionsModesKeyword(TSqlForOptionsModes kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		public static implicit operator TSqlForOptionsModesKeyword(TSqlForOptionsModes kind) { return TSqlEmit.Instance.ForOptionsModesKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForOptionsModesKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Computed once per type, after InitToken, in the order the static fields are written.
		/// </summary>
		private new static readonly int nodeIndex = GetNodeIndex();
		private const long uniqueKey = 639276723842737509L;
		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TSqlForOptionsModesKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			/// <summary>
			/// Blank instance with kind zero, from the protected constructor.
			/// </summary>
			protected override TSqlForOptionsModesKeyword CreateObject(SerializerContext ctx) { return new TSqlForOptionsModesKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
