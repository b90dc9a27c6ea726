/*
 * Resolves a scanned token to a Databricks keyword enum value by looking up the pair of token kind
 * and target enum name in a fixed two-entry table.
 */
#nullable enable
using Zenletia.Parsers.Coco;
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Databricks.Sql.Ast;

namespace Miberia.Databricks.Parser;

public class DbxKeywordMapper : SqlKeywordMapperBase<DbxKeywordMapper>
{
	protected override Dictionary<(int, string), Enum> TokenToKeyword { get; } = new()
	{
		{ (Tokens._TIMESTAMP, nameof(VersionOrTimestamp)), VersionOrTimestamp.Timestamp },
		{ (Tokens._VERSION, nameof(VersionOrTimestamp)), VersionOrTimestamp.Version }
	};

	public override TE GetKeyword<TE>(Token token, string enumName)
	{
		// An unmapped pair returns default(TE) and does not throw.
		return TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword)
			? (TE)(object)keyword
			: default;
	}
}
