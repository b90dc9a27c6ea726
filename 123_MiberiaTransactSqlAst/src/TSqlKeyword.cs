/*
 * Base keyword node for T-SQL. It keeps the keyword number in a ushort, gives it back as Keyword,
 * compares nodes by that number alone, and turns it into text through TSqlKeywordExt. Derived
 * keyword classes cast their own enums into this number, and the private Serializer recreates
 * plain instances by key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlKeyword : SqlAtom
	{
		protected TSqlKeyword() { }
		internal TSqlKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }
		internal TSqlKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
		/// <summary>
		/// This conversion is explicit, so a Keyword becomes a plain TSqlKeyword only through a
		/// written cast, built by TSqlEmit with a default Comments value.
		/// </summary>
		public static explicit operator TSqlKeyword(Keyword keyword) { return TSqlEmit.Instance.Keyword(keyword, default(Comments)); }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.Keyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		[ExcludeFromCodeCoverage]
		public Keyword Kind { get { return (Keyword)kind; } }
		[ExcludeFromCodeCoverage]
		protected override int IntKind { get { return kind; } }
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText) { kind = (ushort)value; if (!getText) return null; return TSqlKeywordExt.ToText((Keyword)kind); }
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other) { TSqlKeyword kw = other as TSqlKeyword; return kw != null && kw.kind == this.kind; }
		private new static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		private new static readonly int nodeIndex = GetNodeIndex();
		/// <summary>
		/// Holds the keyword number for this class and every derived keyword class, and stays zero
		/// on instances made by the protected constructor.
		/// </summary>
		private ushort kind;
		private const long uniqueKey = 639276723842738166L;
		[Export(typeof(ISerializerDelegate))]
		private new class Serializer : Atom.Serializer<TSqlKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlKeyword CreateObject(SerializerContext ctx) { return new TSqlKeyword(); }
			public override long Key { get { return uniqueKey; } }
		}
	}
}
