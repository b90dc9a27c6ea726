// Added: DrKeyword, the Druid keyword token (DrEmit.Keyword, DrPartitionedBy.Partitioned,
// DrClusteredBy.Clustered, the parser's ToAtom, DrConstants.Keyword), is used by the first commit but not
// held by it; written from those callers in the form of the other dialects' keyword atoms (CalKeyword).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Druid.Sql.Ast
{
	/// <summary>
	/// Druid keyword node (PARTITIONED, CLUSTERED).
	/// </summary>
	public class DrKeyword : SqlAtom
	{
		static readonly Nil InitToken = DrLanguageServices.InitToken;

		/// <summary>Taken once per type when the class is initialised.</summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		ushort kind;

		protected DrKeyword() { }

		/// <summary>The text comes from the keyword table (<see cref="DrKeywordExt"/>).</summary>
		internal DrKeyword(Keyword kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }

		/// <summary>Keeps the source text as given (its letter case may differ from the table).</summary>
		internal DrKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

		public static explicit operator DrKeyword(Keyword keyword)
		{
			return DrEmit.Instance.Keyword(keyword, default);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DrConstants.Keyword;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		/// <summary>The kind of the keyword.</summary>
		[ExcludeFromCodeCoverage]
		public Keyword Kind => (Keyword)kind;

		[ExcludeFromCodeCoverage]
		protected override int IntKind => kind;

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (ushort)value;
			return getText ? ((Keyword)kind).ToText() : null;
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other) =>
			other is DrKeyword that && that.kind == kind;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => DrLanguageServices.Instance;

		[Export(typeof(ISerializerDelegate))]
		class Serializer : Atom.Serializer<DrKeyword>
		{
			protected override DrKeyword CreateObject(SerializerContext ctx)
			{
				return new DrKeyword();
			}

			public override long Key => uniqueKey;
		}

		const long uniqueKey = 639276725214000001;
	}
}
