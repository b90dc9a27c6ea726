/*
 * Registers a converter for each source dialect, returns a nullable converter on lookup, and
 * records one main dialect.
 */
using Miberia.Snow.Common;
using Miberia.Snow.SnowConvert.API;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Dialects;

public interface IEtlSqlDialectConverterRegistry
{
    void RegisterConverter(SourceLanguage dialect, ISnowConvertLight converter);

    ISnowConvertLight? GetConverter(SourceLanguage dialect);

    bool HasConverter(SourceLanguage dialect);

    void SetMainDialect(SourceLanguage mainDialect);
}
