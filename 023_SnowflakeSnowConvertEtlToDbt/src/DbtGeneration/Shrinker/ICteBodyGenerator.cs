/*
 * CanGenerate tells whether GenerateBody applies to an artifact; GenerateBody builds its DML body
 * using a map from formatted to original names.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

internal interface ICteBodyGenerator
{
   bool CanGenerate(ITranslationResult artifact);
   ISqlDml GenerateBody(ITranslationResult artifact, IReadOnlyDictionary<string, string> formattedToOriginal);
}
