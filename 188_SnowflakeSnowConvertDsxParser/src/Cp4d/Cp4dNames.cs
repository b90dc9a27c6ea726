namespace Snowflake.SnowConvert.Dsx.Parser.Cp4d;

/// <summary>
/// Reserved names, doc-type values, JSON keys/markers, and operator type strings
/// shared by the CP4D parser and the downstream translator. Centralized
/// so the parser and the translator stay in lock-step.
/// </summary>
public static class Cp4dNames
{
    /// <summary>Loader-flavor key the adapter hands the loader; not a CP4D wire marker.</summary>
    public const string LoaderFlavor = "Cp4dDataStage";

    /// <summary>
    /// Top-level keys of an exported flow document; the reader looks these up by exact name, so a
    /// change here changes which JSON members are found.
    /// </summary>
    public const string KeyDocType = "doc_type";
    public const string KeyJsonSchema = "json_schema";
    public const string KeyPrimaryPipeline = "primary_pipeline";
    public const string KeyPipelines = "pipelines";
    public const string KeySchemas = "schemas";
    public const string KeyExternalParamsets = "external_paramsets";
    public const string KeyParameters = "parameters";
    public const string KeyLocalParameters = "local_parameters";

    /// <summary>
    /// A document is treated as a pipeline flow by these two values; editing either changes which
    /// files are recognized.
    /// </summary>
    public const string DocTypePipeline = "pipeline";
    public const string PipelineFlowSchemaMarker = "pipeline-flow";

    public const string KeyId = "id";
    public const string KeyName = "name";
    public const string KeyDescription = "description";
    public const string KeyAppData = "app_data";
    public const string KeyUiData = "ui_data";
    public const string KeyLabel = "label";
    public const string KeyNodes = "nodes";
    public const string KeyOp = "op";
    public const string KeyType = "type";
    public const string KeyInputs = "inputs";
    public const string KeyOutputs = "outputs";
    public const string KeyLinks = "links";
    public const string KeyNodeIdRef = "node_id_ref";
    public const string KeyPortIdRef = "port_id_ref";
    public const string KeyLinkName = "link_name";
    public const string KeyTypeAttr = "type_attr";
    public const string KeySchemaRef = "schema_ref";
    public const string KeySubflowRef = "subflow_ref";
    public const string KeyConnection = "connection";
    public const string KeyProperties = "properties";

    /// <summary>
    /// Node kinds: an execution node is a single operator, while a super node refers to a subflow.
    /// </summary>
    public const string NodeTypeExecution = "execution_node";
    public const string NodeTypeSuperNode = "super_node";

    /// <summary>
    /// Link-type literals are compared against the exported text, so keep them upper case.
    /// </summary>
    public const string LinkTypePrimary = "PRIMARY";
    public const string LinkTypeReference = "REFERENCE";

    // Schema-field keys.
    public const string KeyFields = "fields";
    public const string KeyNullable = "nullable";
    public const string KeyMetadata = "metadata";
    public const string KeyIsKey = "is_key";
    public const string KeyMaxLength = "max_length";
    public const string KeyDecimalPrecision = "decimal_precision";
    public const string KeyDecimalScale = "decimal_scale";
    public const string KeyOdbcType = "odbc_type";

    // TransformerStage column-derivation keys. Note SINGULAR "Derivation".
    public const string KeyValueDerivation = "valueDerivation";
    public const string KeyColumnName = "columnName";
    public const string KeyParsedExpression = "parsedExpression";

    public const string KeyPrompt = "prompt";
    public const string KeyValue = "value";

    // Operator identifiers, kept centralized so the parser and the converter cannot drift.
    public const string OpTransformer = "CTransformerStage";
    public const string OpCopy = "PxCopy";
    /// <summary>
    /// Prefix for stage types that have no mapping, so they stay recognizable after conversion.
    /// </summary>
    public const string UnmappedStageTypePrefix = "Cp4d";

    public const string OpSuperNode = "SuperNode";
    /// <summary>
    /// Marker property names carry the CP4D prefix so they cannot clash with plain-string property
    /// names below.
    /// </summary>
    public const string PropCp4dParametersMarker = "Cp4dParameters";
    public const string PropCp4dConnectionMarker = "Cp4dConnection";

    // Plain-string property names.
    public const string PropConnectionName = "ConnectionName";
    public const string PropSubflowName = "SubflowName";
    public const string PropDescription = "Description";
    public const string PropLinkType = "LinkType";
    public const string PropParamType = "ParamType";

    /// <summary>
    /// Kept as a string, not a number, because it is written into the legacy property text as is.
    /// </summary>
    public const string ParamTypeParameterSet = "13";

    // CP4D link-type literals -> legacy DSX numeric link codes.
    public const string DsxLinkTypeStream = "1";
    public const string DsxLinkTypeReference = "2";

    /// <summary>
    /// Name of the outermost container; nested super-node containers are distinct from it.
    /// </summary>
    public const string TopLevelContainer = "V0";
}
