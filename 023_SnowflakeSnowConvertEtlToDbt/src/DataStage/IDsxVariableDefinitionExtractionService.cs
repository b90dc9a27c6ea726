/*
 * Extracts the variable definitions of a parsed DataStage job, given the job and its name, as a
 * read-only list.
 */
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public interface IDsxVariableDefinitionExtractionService
{
    IReadOnlyList<EtlVariableDefinition> ExtractDefinitions(DsxJob job, string jobName);
}
