/*
 * Presents a workflow metadata record as an Etl-kind ICodeUnitItem whose file path and object id
 * are both the workflow's relative file path; task records and the package target folder are
 * optional and default to null.
 */
using Snowflake.SnowConvert.EtlToDbt.Services;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    public sealed record InfPcCodeUnitItem(
        InfPcWorkflowMetadata Workflow,
        IReadOnlyDictionary<string, InfPcExecutableConversionRecord>? TaskRecords = null,
        string? PackageTargetFolder = null) : Miberia.Snow.Assessment.Providers.ICodeUnitItem
    {
        public Snowflake.SnowConvert.CodeUnitRegistry.CodeUnitKind Kind
            => Snowflake.SnowConvert.CodeUnitRegistry.CodeUnitKind.Etl;

        public string FilePath => Workflow.RelativeFilePath;
        public string ObjectId => Workflow.RelativeFilePath;
        public string ObjectType => "ETL";
    }
}
