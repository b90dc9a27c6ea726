/*
 * Maps a scanned token to a Snowflake AST enum value, given the name of the enum type the caller
 * wants. GetKeyword looks up the pair (token kind, enum name) in TokenToKeyword and casts the
 * stored value to E. A pair that is absent yields default(E). If E is not the stored enum's type,
 * the cast throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Parser
{
  using Miberia.SnowFlake.Sql.Ast;
  using Miberia.AnsiSql.Parser;
  public class SfKeywordMapper : SqlKeywordMapperBase<SfKeywordMapper>
  {
    /// <inheritdoc/>
    public override E GetKeyword<E>(Token token, string enumName) => TokenToKeyword.TryGetValue((token.kind, enumName), out var result) ? (E)(object)result : default;

    /// <summary>
    /// Each key pairs a token kind with an enum type name. For example, (Tokens._STREAM,
    /// "TimestampOffsetStatement") gives TimestampOffsetStatement.Stream. Asking for the same token
    /// under any other enum name gives default. The token kinds come from both the Snowflake and
    /// the ANSI token sets, so ANSI kinds are written with their full qualifier.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new Dictionary<(int tokenKind, string enumName), Enum>()
    {
      { (Tokens._SYSTEMDOLLAR_LOG, nameof(SystemFunctionName)), SystemFunctionName.Log },
      { (Tokens._SYSTEMDOLLAR_LOG_INFO, nameof(SystemFunctionName)), SystemFunctionName.LogInfo },
      { (Tokens._SYSTEMDOLLAR_LOG_ERROR, nameof(SystemFunctionName)), SystemFunctionName.LogError },
      { (Tokens._SYSTEMDOLLAR_LOG_WARN, nameof(SystemFunctionName)), SystemFunctionName.LogWarn },
      { (Tokens._SYSTEMDOLLAR_LOG_DEBUG, nameof(SystemFunctionName)), SystemFunctionName.LogDebug },
      { (Tokens._SYSTEMDOLLAR_LOG_TRACE, nameof(SystemFunctionName)), SystemFunctionName.LogTrace },
      { (Tokens._SYSTEMDOLLAR_LOG_FATAL, nameof(SystemFunctionName)), SystemFunctionName.LogFatal },
      { (AnsiSql.Parser.Tokens._TIMESTAMP, nameof(TimestampOffsetStatement)), TimestampOffsetStatement.Timestamp },
      { (AnsiSql.Parser.Tokens._OFFSET, nameof(TimestampOffsetStatement)), TimestampOffsetStatement.Offset },
      { (AnsiSql.Parser.Tokens._STATEMENT, nameof(TimestampOffsetStatement)), TimestampOffsetStatement.Statement },
      { (Tokens._STREAM, nameof(TimestampOffsetStatement)), TimestampOffsetStatement.Stream },
      { (AnsiSql.Parser.Tokens._CATALOG, nameof(DdlConfigurationOption)), DdlConfigurationOption.Catalog },
      { (Tokens._EXTERNAL_VOLUME, nameof(DdlConfigurationOption)), DdlConfigurationOption.ExternalVolume },
      { (Tokens._BASE_LOCATION, nameof(DdlConfigurationOption)), DdlConfigurationOption.BaseLocation },
      { (Tokens._CATALOG_SYNC, nameof(DdlConfigurationOption)), DdlConfigurationOption.CatalogSync },
    };
  }
}
