/*
 * Pairs a referenced-object string with a cross-schema fallback flag.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public record TransformSynonymResult(string ReferencedObject, bool IsCrossSchemaFallback);
}
