/*
 * A keyword atom for the alias that opens the call node. It is built from a
 * T12JsonAggOrComposeKind value cast to Keyword, either with emit metadata or with explicit text
 * and atom metadata. The implicit conversion lets a kind value be used where an alias is expected
 * by routing it through TdEmit. The serializer's CreateObject starts from the private
 * parameterless constructor.
 */
#nullable enable

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdJsonAggOrComposeAlias : TdKeyword
		, IUnfixedAtom
	{
		private TdJsonAggOrComposeAlias() { }
		internal TdJsonAggOrComposeAlias(T12JsonAggOrComposeKind kind, ref EmitMetadata md) :
			base((Keyword)kind, ref md)
		{ }

		internal TdJsonAggOrComposeAlias(string text, T12JsonAggOrComposeKind kind, ref AtomMetadata md) :
			 base(text, (Keyword)kind, ref md)
		{ }

		/// <summary>
		/// Assigning a kind value where an alias is expected produces the alias node through
		/// TdEmit.Instance.JsonAggOrComposeAlias.
		/// </summary>
		public static implicit operator TdJsonAggOrComposeAlias(T12JsonAggOrComposeKind kind) => TdEmit.Instance.JsonAggOrComposeAlias(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.JsonAggOrComposeAlias;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		static readonly int nodeIndex = GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected new class Serializer : Atom.Serializer<TdJsonAggOrComposeAlias>
		{
			protected override TdJsonAggOrComposeAlias CreateObject(SerializerContext ctx) => new TdJsonAggOrComposeAlias();
			public override long Key => uniqueKey;
		}
		const long uniqueKey = 639276723624459143L;
	}
}
