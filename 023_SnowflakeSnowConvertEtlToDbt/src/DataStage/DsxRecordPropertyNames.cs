namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Names used in the DataStage `.dsx` file format to address record kinds and fields.
/// Centralized here so the parser, discovery and generation layers share a single source of truth.
/// </summary>
public static class DsxRecordPropertyNames
{
    /// <summary>
    /// Record field names in .dsx files; values must match the file byte for byte, including case.
    /// </summary>
    public const string Identifier = "Identifier";
    public const string Name = "Name";

    /// <summary>OLE class id. Identifies the stage type of a JOB record, e.g. "CCustomStage".</summary>
    public const string OLEType = "OLEType";

    /// <summary>
    /// Pin lists of a stage record.
    /// </summary>
    public const string InputPins = "InputPins";
    public const string OutputPins = "OutputPins";
    
    /// <summary>
    /// Record id of the opposite end of a link.
    /// </summary>
    public const string Partner = "Partner";

    /// <summary>Sub-type of a CCustomStage record, e.g. "PxFramework", "BuildOp".</summary>
    public const string StageType = "StageType";

    /// <summary>Custom OLE class id used by "Server Job" custom stages (e.g. "TransformerStage").</summary>
    public const string SqlType = "SqlType";

    /// <summary>Derivation expression on a Transformer column record.</summary>
    public const string Expression = "Expression";

    /// <summary>Per-link constraint expression on a CCustomStage record.</summary>
    public const string Constraint = "Constraint";

    /// <summary>1 if the link routes rejected rows; 0 otherwise.</summary>
    public const string TransformerReject = "Reject";

    /// <summary>1 if the link carries rejected rows from a PxSource stage; 0 otherwise.</summary>
    public const string ErrorPin = "ErrorPin";

    /// <summary>Per-link row limit on a PxSource stage; empty or missing when no limit is configured.</summary>
    public const string RowLimit = "RowLimit";

    /// <summary>Comma separated list of stage variable names on a Transformer record.</summary>
    public const string StageVars = "StageVars";

    /// <summary>
    /// Loop settings of a Transformer stage; LoopConditionName is the name the loop condition
    /// carries.
    /// </summary>
    public const string LoopVars = "LoopVars";
    public const string LoopCondition = "LoopCondition";
    public const string MaxLoopIterations = "MaxLoopIterations";

    /// <summary>Default expression for a stage variable or loop variable.</summary>
    public const string InitialValue = "InitialValue";

    /// <summary>
    /// Value of LinkType that marks a stream link.
    /// </summary>
    public const string StreamLinkType = "1";
    /// <summary>
    /// Value a flag field holds when it is on.
    /// </summary>
    public const string EnabledFlag = "1";
    public const string LoopConditionName = "$LoopCondition";


    /// <summary>
    /// Fields naming the job type, tool instance and owning container.
    /// </summary>
    public const string JobType = "JobType";
    public const string ToolInstanceID = "ToolInstanceID";
    public const string ContainerName = "ContainerName";

    /// <summary>Character encoding hint for file-backed connectors ("7" is UTF-8).</summary>
    public const string CharacterSet = "CharacterSet";

    /// <summary>Caret-separated link names, one per stage input pin, in pin order.</summary>
    public const string InputLinkRefs = "F9";

    /// <summary>Caret-separated link names, one per stage output pin, in pin order.</summary>
    public const string OutputLinkRefs = "F10";

    /// <summary>Caret-separated names of the stage's configured property slots.</summary>
    public const string PropertySlotNames = "F13";

    /// <summary>Caret-separated raw values aligned with <see cref="PropertySlotNames"/>.</summary>
    public const string PropertySlotValues = "F14";

    /// <summary>Flow topology, e.g. "StreamToReference". Records the write mode and key-field markers.</summary>
    public const string CompactTopology = "F16";

    /// <summary>Per-output-pin schema columns, structured blocks joined by CCOL_SEP ("^").</summary>
    public const string PinColumns = "F21";

    /// <summary>Link name carried inside each schema block of <see cref="PinColumns"/>.</summary>
    public const string PinLinkName = "F39";

    /// <summary>Property slot carrying a stage's SQL predicate.</summary>
    public const string Where = "where";

    /// <summary>Property slot carrying the full SQL statement of an overridden source read.</summary>
    public const string Reject = "reject";

    /// <summary>Slot that carries the SQL subset string of the only command parameter for source rows only command.</summary>
    public const string OutputRowsOnlyOnce = "first";

    /// <summary>
    /// Category path of a record; its first segment is read as RoutineType.
    /// </summary>
    public const string Category = "Category";

    /// <summary>First segment of <see cref="Category"/>; "Parameter Sets" on routine records whose body binds a parameter set by name.</summary>
    public const string RoutineType = "RoutineType";

    /// <summary>Truthy when a routine parameter is read-only ("1").</summary>
    public const string Readonly = "Readonly";

    /// <summary>Routine parameter kind; "InputArgsSet" on parameter-set inputs.</summary>
    public const string ParamType = "ParamType";

    /// <summary>Prefix of schema identifiers carried inside <see cref="XMLProperties"/> ("tabledefs.{guid}").</summary>
    public const string TableDef = "TableDef";

    /// <summary>Scalar derivation of a Transformer schema column, without the outer parentheses (F29 equivalent).</summary>
    public const string Transform = "Transform";

    /// <summary>Delimited blob of data connection parameters (F47 equivalent), caret-separated field/value pairs.</summary>
    public const string DataConnection = "DataConnection";

    /// <summary>Raw XMLProperties payload (still XML-entity-encoded) on a CustomOutputRel record.</summary>
    public const string XMLProperties = "XMLProperties";

    /// <summary>
    /// Connector context and the name of the job that is called.
    /// </summary>
    public const string Context = "Context";
    public const string ConnectorName = "ConnectorName";
    /// <summary>
    /// The stored key is spelled "Jobname" with a lower-case n.
    /// </summary>
    public const string JobName = "Jobname";

    /// <summary>
    /// Fields of sequence job activities.
    /// </summary>
    public const string SequencerType = "SequencerType";
    public const string ConditionType = "ConditionType";
    public const string TerminationType = "TerminationType";
    public const string FinalMessage = "FinalMessage";
    public const string JobSeqCodeGenOpts = "JobSeqCodeGenOpts";

    /// <summary>
    /// Parameter and value fields, pivot settings and modification stamps.
    /// </summary>
    public const string ParameterValues = "ParameterValues";
    public const string DisplayValue = "DisplayValue";
    public const string Parameters = "Parameters";
    public const string Default = "Default";
    public const string Value = "Value";
    public const string PivotType = "pivot_type";
    public const string PivotCustomOsh = "PivotCustomOSH";
    public const string PivotSerializedString = "PivotSerializedString";
    public const string VerticalPivotCustomOsh = "VerticalPivotCustomOSH";
    public const string ParamValues = "ParamValues";
    public const string DateModified = "DateModified";
    public const string TimeModified = "TimeModified";

    /// <summary>
    /// Link kind; LookupOperator reads a value of 1 here as a Switch link.
    /// </summary>
    public const string LinkType = "LinkType";

    /// <summary>
    /// What a lookup does when no row matches.
    /// </summary>
    public const string LookupFail = "LookupFail";

    /// <summary>
    /// What a lookup does when its condition does not hold.
    /// </summary>
    public const string ConditionNotMet = "ConditionNotMet";

    /// <summary>
    /// Raw condition text next to its parsed form.
    /// </summary>
    public const string Condition = "Condition";

    public const string ParsedCondition = "ParsedCondition";

    /// <summary>
    /// Key position of a column within its link.
    /// </summary>
    public const string KeyPosition = "KeyPosition";

    /// <summary>
    /// Column a derivation reads from, next to the raw and parsed derivation.
    /// </summary>
    public const string SourceColumn = "SourceColumn";

    public const string Derivation = "Derivation";

    public const string ParsedDerivation = "ParsedDerivation";

    /// <summary>
    /// Key expression of a lookup or join column.
    /// </summary>
    public const string KeyExpression = "KeyExpression";

    /// <summary>ParsedDerivation for the key portion, scoped to a record in metadata.Partner's pin.</summary>
    public const string PKeyParsedDerivation = "PKeyParsedDerivation";

    /// <summary>Source column name for the key portion, scoped to a record in metadata.Partner's pin.</summary>
    public const string PKeySourceColumn = "PKeySourceColumn";

    /// <summary>Caseless flag for the key portion, scoped to a record in metadata.Partner's pin.</summary>
    public const string PKeyIsCaseless = "PKeyIsCaseless";

    /// <summary>
    /// Slot telling whether duplicate keys are allowed.
    /// </summary>
    public const string AllowDuplicates = "allow_dups";

    /// <summary>
    /// Advanced sort options and lookup options.
    /// </summary>
    public const string SortAdv = "SortAdv";

    public const string LookupOptions = "LookupOptions";

    /// <summary>Set operator configured in the Switch link's constraint grid (metadata.LinkType=1). e.g. "=", "&gt;=", "BETWEEN".</summary>
    public const string LookupOperator = "LookupOperator";

    /// <summary>
    /// Runtime column propagation flag.
    /// </summary>
    public const string RuntimeColumnPropagation = "RTColumnProp";

    /// <summary>
    /// Nested property containers of a record.
    /// </summary>
    public const string Properties = "Properties";

    public const string MetaBag = "MetaBag";

    /// <summary>
    /// Owner of the record.
    /// </summary>
    public const string Owner = "Owner";


    /// <summary>
    /// File stage slots; AppendOverwrite as a C# literal holds two backslashes between the words.
    /// </summary>
    public const string SchemaFormat = "SchemaFormat";
    public const string File = "file";
    /// <summary>
    /// Lower-case keys are property slot names, matched against PropertySlotNames.
    /// </summary>
    public const string AppendOverwrite = "append\\\\overwrite";
    public const string FirstLineColumnNames = "firstLineColumnNames";

    /// <summary>
    /// Slots for operator, key, collation and nullability.
    /// </summary>
    public const string Operator = "operator";
    public const string Key = "key";
    public const string CollationSequence = "collation_sequence";
    public const string Nullable = "Nullable";

    /// <summary>Slot carrying the Part/Col "partitioning colxx ASC/DESC" string (e.g. "partitioning\tcol01\tASC\tpartitioning\tcol02\tDESC").</summary>
    public const string PartitionerColumn = "Part/Col";

    /// <summary>Slot carrying the Sort Order grid "sorting colN ASC/DESC" string (e.g. "sorting\tcol02\tDESC"). Mutually exclusive with PartitionerColumn on the output link.</summary>
    public const string Sort = "Sort";

    /// <summary>
    /// Data set, column type and aggregation slots; Scale and ColScale are separate keys.
    /// </summary>
    public const string DataSet = "dataset";
    public const string DataSetMode = "datasetmode";
    public const string MissingColumnMode = "missingcolmode";
    public const string Precision = "Precision";
    public const string Scale = "Scale";
    public const string ColScale = "ColScale";
    public const string Selection = "selection";
    public const string CountField = "countField";
    public const string Reduce = "reduce";
    public const string NullResult = "nul_res";
    public const string DefaultToDecimal = "defaultToDecimal";

    /// <summary>
    /// Slot that names the aggregation method.
    /// </summary>
    public const string AggregationMethod = "method";
}
