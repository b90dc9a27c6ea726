/*
 * Provides the base keyword atom and the table that turns a Keyword number into its text.
 * VtKeyword keeps its kind in a 16-bit field that SetKind writes and SEquals compares, and keyword
 * subclasses pass their own enum values to it cast to Keyword. VtKeywordExt.Values appends the
 * extra strings listed here to the shared keyword list, and ToText indexes the result by the
 * enum's number.
 */
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Vt.Sql.Ast
{
	public class VtKeyword : SqlAtom
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		UInt16 kind;
		protected VtKeyword() : base() {}

		/// <summary>
		/// Gets the text from ToText, so a kind past the end of Values throws
		/// IndexOutOfRangeException.
		/// </summary>
		internal VtKeyword(Keyword kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) {}


		internal VtKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) {}


		public static explicit operator VtKeyword(Keyword keyword)
		{
			return VtEmit.Instance.Keyword(keyword);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.Keyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730855083;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		[ExcludeFromCodeCoverage]
		public Keyword Kind {
			get { return (Keyword) kind; }
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind {
			get { return kind; }
		}

		/// <summary>
		/// Narrows the value to 16 bits, so in the default unchecked context 70000 becomes 4464;
		/// text is fetched only when getText is true, otherwise null is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (UInt16)value;
			if (!getText)
			return null;
			return ((Keyword)kind).ToText();
		}

		/// <summary>
		/// Matches any VtKeyword, subclasses included, on kind alone; text and concrete type are
		/// ignored, and null or a non-keyword node gives false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			var atom = other as VtKeyword;
			return atom!=null && atom.kind==kind;
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		private class Serializer : Atom.Serializer <VtKeyword>
		{
			protected override VtKeyword CreateObject( SerializerContext ctx )
			{
				return new VtKeyword();
			}

			/// <summary>
			/// Unique key associated to this serializer.
			/// </summary>
			public override long Key {
				get {
					return uniqueKey;
				}
			}


		}
	}

	public static class VtKeywordExt
	{
		public static readonly string[] Values = EnumValues.keywordValues.Concat(new string[]
		{
			"ACCESSRANK",
			"ACTIVEPARTITIONCOUNT",
			//AUTO is also a MSSQL becasue of namespace reasons
			"AUTO",
			"AUTO_INCREMENT",
			"BLOCK_DICT",
			"BLOCKDICT_COMP",
			// postgres ANSI
			"BYTEA",
			"BZIP_COMP",
			"CANONICALFLOATVARCHAR",
			"COMMONDELTA_COMP",
			"DEFINE",
			"DELTARANGE_COMP",
			"DELTAVAL",
			"ENCODED",
			"ENCODING",
			"EPOCH",
			//EVENT is also a MSSQL becasue of namespace reasons
			"EVENT",
			"EVENTS",
			"FLEX",
			"FLEXIBLE",
			"FORCE",
			"GCDDELTA",
			"GROUPED",
			"GZIP_COMP",
			"KSAFE",
			"MATERIALIZE",
			"MANAGED",
			"MERGEOUT",
			// postgres Numeric
			"MONEY",
			"NODES",
			"NULLSEQUAL",
			"PARTITIONING",
			"PATTERN",
			"PLPGSQL",
			"PLVSQL",
			"PROJECTION",
			"PROJECTIONS",
			// postgree RAW
			"RAW",
			"REFCURSOR",
			"REMOVE",
			"REORGANIZE",
			"RLE",
			"SEGMENTED",
			//SMALLDATETIME is also a MSSQL becasue of namespace reasons
			"SMALLDATETIME",
			"TIMESERIES",
			//postgres TIMEZONE
			"TIMEZONE",
			"UNSEGMENTED",
			"UUID",
			"ZSTD_COMP",
			"ZSTD_FAST_COMP",
			"ZSTD_HIGH_COMP",
			"LAST"
		}
		).ToArray();

		/// <summary>
		/// The shared list must hold 649 strings so that with the 52 added here the total is 701;
		/// otherwise first use of the class fails with a TypeInitializationException.
		/// </summary>
		static VtKeywordExt()
		{
			if (Values.Length!=701) throw new InvalidOperationException("Keyword enumeration is out of sync.");
		}

		/// <summary>
		/// With those sizes, keyword number 649 gives ACCESSRANK and 700 gives LAST.
		/// </summary>
		public static string ToText(this Keyword keyword)
		{
			return Values[(int)keyword];
		}
	}
}
