/*
 * Holds the values DbtArtifactTranslator reads: input and output name lists, the model name, and
 * the schema and alias that pick the two incoming entities. Each starts empty. The setters store
 * the given reference as is, with no copy or null check, so a null set here reaches the translator
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace AssessmentAdapters;

/// <summary>
/// ETL step that is translated into a dbt model by <see cref="DbtArtifactTranslator"/>.
/// </summary>
internal sealed class EtlTransformation : Transformation
{
    private IReadOnlyList<string> inputs = Array.Empty<string>();
    private IReadOnlyList<string> outputs = Array.Empty<string>();
    private string modelName = string.Empty;
    private string schema = string.Empty;
    private string alias = string.Empty;

    public IReadOnlyList<string> GetInputs() => inputs;

    public void SetInputs(IReadOnlyList<string> value) => inputs = value;

    public IReadOnlyList<string> GetOutputs() => outputs;

    public void SetOutputs(IReadOnlyList<string> value) => outputs = value;

    public string GetModelName() => modelName;

    public void SetModelName(string value) => modelName = value;

    public string GetSchema() => schema;

    public void SetSchema(string value) => schema = value;

    public string GetAlias() => alias;

    public void SetAlias(string value) => alias = value;
}
