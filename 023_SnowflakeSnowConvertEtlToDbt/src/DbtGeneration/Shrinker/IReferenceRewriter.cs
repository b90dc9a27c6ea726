/*
 * CanRewrite tells whether an artifact applies; Rewrite returns a rewritten translation result
 * using a map from formatted to original names.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

internal interface IReferenceRewriter
{
   bool CanRewrite(ITranslationResult artifact);
   ITranslationResult Rewrite(ITranslationResult artifact, IReadOnlyDictionary<string, string> formattedToOriginal);
}
