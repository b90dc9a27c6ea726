namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Associates a transformation with the name of the dbt model generated for it
/// </summary>
/// <param name="TransformationId">The id of the transformation.</param>
/// <param name="ModelName">The name of the generated model.</param>
public sealed record DbtStageModel(string TransformationId, string ModelName);
