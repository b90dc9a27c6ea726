/*
 * Base keyword atom for the SQL tree. A node keeps its keyword as a 16-bit number, and SetKind
 * turns that number back into text through SfKeywordExt.ToText. SfKeywordExt builds the text table
 * by appending extra keyword spellings to the ANSI keyword list, and it checks the table's length
 * once during type initialization. This way the Keyword enum numbers double as table indexes.
 * Subclasses reuse this storage by casting their own enums to Keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfKeyword : SqlAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// Holds the keyword number that Kind and IntKind read and SetKind writes; as a ushort it only
	/// fits values from 0 to 65535.
	/// </summary>
	private ushort kind;

	internal SfKeyword(Keyword kind, ref EmitMetadata md)
	: base((int)kind, ref md)
	{
	}

	internal SfKeyword(string text, Keyword kind, ref AtomMetadata md)
	: base(text, (int)kind, ref md)
	{
	}

	protected SfKeyword()
	{
	}

	public static explicit operator SfKeyword(Keyword keyword)
	{
		return SfEmit.Instance.Keyword(keyword);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.Keyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	[ExcludeFromCodeCoverage]
	public Keyword Kind => (Keyword)kind;

	[ExcludeFromCodeCoverage]
	protected override int IntKind => kind;

	/// <summary>
	/// Stores the new number and, when getText is true, returns its spelling from the table; with
	/// getText false it skips the lookup and returns null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		kind = (ushort)value;

		if (!getText)
		{
			return null;
		}

		return ((Keyword)kind).ToText();
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		// Equality looks only at the stored number, not the text, and an instance of any SfKeyword
		// subclass with the same number also matches.
		return other is SfKeyword n && n.kind == kind;
	}

	const long uniqueKey = 639276724023094752;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private class Serializer : Atom.Serializer<SfKeyword>
	{
		protected override SfKeyword CreateObject(SerializerContext ctx)
		{
			return new SfKeyword();
		}

		public override long Key => uniqueKey;
	}
}

public static class SfKeywordExt
{
	/// <summary>
	/// Index i holds the spelling of Keyword value i. The ANSI keyword strings come first and the
	/// entries below follow them, so adding, removing or reordering an entry shifts every later
	/// index and must be matched in the enum.
	/// </summary>
	public static readonly string[] Values =
	#region Keywords
		AnsiSql.AST.EnumValues.keywordValues
		.Concat(Array.Empty<string>())
		.Concat(new[]
		{
			"AFTER",
			"ALLOCATION",
			"ANY",
			"ARGS",
			"AUTO",
			"AUTOINCREMENT",
			"APPEND_ONLY",
			"BINARY",
			"CALLER",
			"COLLATE",
			"CONFIG",
			"DATA_RETENTION_TIME_IN_DAYS",
			"DBT",
			"DEFAULT_DDL_COLLATION",
			"DOWNSTREAM",
			"ERROR_LOGGING",
			"ERROR_TABLE",
			"FILE_FORMAT",
			"file",
			"FILE",
			"FORMAT_NAME",
			"GET",
			"GRANTS",
			"ICEBERG",
			"IDENTIFIER",
			"INCREMENTAL",
			"INSERT_ONLY",
			"JAVA",
			"JAVASCRIPT",
			"LET",
			"LIST",
			"LTRIM",
			"MANAGED",
			"MASKING",
			"MAX_DATA_EXTENSION_TIME_IN_DAYS",
			"OBJECT_CONSTRUCT",
			"OBJECT_CONSTRUCT_KEEP_NULL",
			"OTHER",
			"PROJECT",
			"PUT",
			"RAISE",
			"RANDOMIZED",
			"REFRESH_MODE",
			"REPLACE",
			"REPLACEMENT",
			"RESULTSET",
			"RESUME",
			"RETRY",
			"ROWS",
			"RTRIM",
			"SAMPLE",
			"SCHEDULE",
			"SECURE",
			"SEED",
			"SHOW_INITIAL_ROWS",
			"SQL",
			"STAGE",
			"STATEMENT",
			"STREAM",
			"STRING",
			"SWAP",
			"SYSTEM$LOG",
			"SYSTEM$LOG_DEBUG",
			"SYSTEM$LOG_ERROR",
			"SYSTEM$LOG_FATAL",
			"SYSTEM$LOG_INFO",
			"SYSTEM$LOG_TRACE",
			"SYSTEM$LOG_WARN",
			"TARGET_LAG",
			"TASK",
			"TAG",
			"TIMESTAMP_TZ",
			"TOP",
			"TRANSIENT",
			"TRY_CAST",
			"UNPIVOT",
			"UNSET",
			"USE",
			"WAREHOUSE",
			"AGGREGATE",
			"AGGREGATION",
			"CONTACT",
			"HYBRID",
			"LIFECYCLE",
			"MEMOIZABLE",
			"METRIC",
			"OPTIMIZATION",
			"PRIVACY",
			"PROJECTION",
			"RESTRICTED",
			"STORAGE",
			"TOKENIZATION",
			"SCALA",
			"SCOPED",
			"TAGS",
			"ENTITY",
			"HANDLER",
			"RUNTIME_VERSION",
			"PACKAGES",
			"INTEGRATION",
			"ON_ERROR",
			"CATALOG",
			"EXTERNAL_VOLUME",
			"BASE_LOCATION",
			"CATALOG_SYNC",
			"STORAGE_SERIALIZATION_POLICY",
			"ROLES",
			"FINALIZE",
			"DEFINE",
			" ",
			"LAST",
		})
		.ToArray();
	#endregion

	/// <summary>
	/// Type initialization fails unless the table has exactly 760 entries. A table that drifts from
	/// the enum is therefore caught on first use instead of returning the wrong text.
	/// </summary>
	static SfKeywordExt()
	{
		if (Values.Length != 760)
		{
			throw new InvalidOperationException("Keyword enumeration is out of sync.");
		}
	}

	/// <summary>
	/// Indexes the table directly by the enum's number; a value outside 0 to 759 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string ToText(this Keyword keyword)
	{
		return Values[(int)keyword];
	}
}
