namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   Constants paired with the typed DSRecord accessors and well-known to
///   consumers of the Job tree.
///
///   When a value appears once across the codebase it lives inline; named constants
///   are reserved for values referenced from at least two sites.
/// </summary>
public static class DsxRecordWellKnownValues
{
    /// <summary>
    ///   The top-level <c>ROOT</c> record's <c>Identifier</c> property value
    ///   (in Job-Records only — Container records nested inside a Stage carry
    ///   an unrelated <c>ROOT</c> sentinel inside <c>ContainerViewSettings</c>).
    /// </summary>
    public const string RootIdentifier = "ROOT";

    /// <summary>
    ///   The <c>JobType</c> Property value that marks a parallel DataStage job
    ///   per the framework's <c>2 3 4|User BASIC|Container|Test Harness</c>
    ///   enumeration.
    /// </summary>
    public const string ParallelJobTypeCode = "3";

    /// <summary>
    ///   The <c>OLEType</c> Property value the framework emits for Container
    ///   parent records inside a named Container Stage.
    /// </summary>
    public const string CContainerStageOleType = "CContainerStage";

    /// <summary>
    ///   The <c>OLEType</c> Property value on a Job Sequence stage's
    ///   <c>ActiveX</c> child — the job-invocation activity that names the sub
    ///   job and carries the invocation convention. See
    ///   <c>docs/stages/if/dsx-format-reference.md</c> §"Sub job-invocation
    ///   stage (CJSJobActivity)".
    /// </summary>
    public const string CJSJobActivityOleType = "CJSJobActivity";

    /// <summary>
    ///   The <c>OLEType</c> Property value on a Sequence container's wrapper <c>ActiveX</c>.
    /// </summary>
    public const string CJSSequencerOleType = "CJSSequencer";

    /// <summary>
    ///   The <c>StageType</c> Property value on a Sequence container's wrapper
    ///   (shared by the <c>ALL</c> / Sequencer and <c>ANY</c> / Nested-Condition
    ///   variants; distinct from the <c>…Activity</c> activity variants).
    /// </summary>
    public const string CSequencerStageType = "CSequencer";

    /// <summary>
    ///   The wrapper <c>SequencerMode</c> value selecting the <c>ALL</c>
    ///   (Sequencer) container variant.
    /// </summary>
    public const string SequencerTypeAll = "0";

    /// <summary>
    ///   The wrapper <c>SequencerMode</c> value selecting the <c>ANY</c>
    ///   (Nested Condition) container variant.
    /// </summary>
    public const string SequencerTypeAny = "1";

    /// <summary>
    ///   Suffix every <c>…StageType</c> DataStage uses for an activity-family
    ///   stage (wait-for-file, exec-command, …). Lets a sequence walker tell an
    ///   activity leg apart from a plain stage without enumerating the suffix.
    /// </summary>
    public const string ActivityStageTypeSuffix = "Activity";

    /// <summary>
    ///   The <c>StageType</c> of the Terminator activity
    ///   (<c>CJSTerminatorActivity</c>) — its <c>ActiveX</c> carries the
    ///   DataStage job-abort code and abort message.
    /// </summary>
    public const string CTerminatorActivityStageType = "CTerminatorActivity";

    /// <summary>
    ///   The <c>OLEType</c> of the Exception Handler stage
    ///   (<c>CJSExceptionHandler</c>) — its <c>ActiveX</c> is the activity the
    ///   submitting stage's output link 0's <c>ExceptionTo</c> pin reaches via
    ///   <c>InputPins</c>/<c>OutputPins</c>; listing it in a sequencer's
    ///   top-level <c>Children</c> declares the handler is wired into the
    ///   parent job.
    /// </summary>
    public const string CExceptionHandlerStageType = "CExceptionHandler";

    /// <summary>
    ///   <c>handleaborts</c> — the option on a Sequence container's
    ///   <c>ContainerViewSettings/BuildOpts</c> Property that, when present,
    ///   engages the framework's hardcoded <c>DSJobControlCode = 9 (Aborted)</c>
    ///   path on Job-Activity exhaustion.
    /// </summary>
    public const string HandleAbortsOption = "handleaborts";

    /// <summary>
    ///   The <c>ConditionType</c> wire code for <c>Unconditional</c> constraints
    ///   — the chain entry fires unconditionally.
    /// </summary>
    public const string ConditionTypeUnconditional = "0";

    /// <summary>
    ///   The <c>ConditionType</c> wire code for <c>Otherwise</c> constraints —
    ///   fires when no prior tagged chain entry in the same parent succeeded.
    /// </summary>
    public const string ConditionTypeOtherwise = "1";

    /// <summary>
    ///   The <c>ConditionType</c> wire code for <c>OK</c> constraints — fires
    ///   when the prior X-section Job activity returned OK.
    /// </summary>
    public const string ConditionTypeOk = "2";

    /// <summary>
    ///   The <c>ConditionType</c> wire code for <c>Failed</c> constraints —
    ///   fires when the prior X-section Job activity returned non-OK.
    /// </summary>
    public const string ConditionTypeFailed = "3";

    /// <summary>
    ///   The <c>ConditionType</c> wire code for <c>Warning</c> constraints —
    ///   fires when the prior X-section Job activity returned the warning
    ///   status (RC = 1).
    /// </summary>
    public const string ConditionTypeWarning = "4";

    /// <summary>
    ///   The Terminator activity <c>TerminationType</c> <c>SendStop</c>
    ///   value — stops the whole job without waiting for other active stages
    ///   to end.
    /// </summary>
    public const string TerminationTypeSendStop = "0";

    /// <summary>
    ///   The Terminator activity <c>TerminationType</c>
    ///   <c>SendStopAndWait</c> value — stops new work and waits for the
    ///   other active stages to end before aborting.
    /// </summary>
    public const string TerminationTypeSendStopAndWait = "1";

    /// <summary>
    ///   Fallback label for a job-invocation activity whose stored name
    ///   property is empty. Mirrors what downstream EWIs already render in this specific case.
    /// </summary>
    public const string NoNameFallback = "NO_NAME";

    /// <summary>
    ///   The <c>CParameters</c> section name on a Stage record — the per-stage
    ///   parameter-definition block: its <c>Parameter</c> Property lines carry
    ///   each parameter's metadata (name, type, prompt, default, and the
    ///   <c>ParamType=13</c> Parameter Set marker). Distinct from the sibling
    ///   <c>…/CParamValues</c> section, whose <c>ValueList</c> carries the
    ///   instance's actually-set binding.
    /// </summary>
    public const string CParametersSection = "CParameters";

    /// <summary>
    ///   The <c>CParamValues</c> section name on a Stage record — the per-instance
    ///   value-list block: a <c>ValueList</c> property record with one <c>Param</c>
    ///   Property per parameter carrying the instance's bound value. The lookup
    ///   decoder reads Parameter Set bindings from here in full-form. Distinct
    ///   from the sibling <c>…/CParameters</c> section, which carries the
    ///   Parameter Set <i>definition</i> (marker, name, file path, the
    ///   <c>ParameterSetParameters</c> enumeration) but not the per-instance
    ///   binding.
    /// </summary>
    public const string CParamValuesSection = "CParamValues";

    /// <summary>
    ///   The <c>ParamType</c> Property value emitted on a parameter-set
    ///   reference line within a Stage's <c>CParameters/Parameter</c> Properties.
    ///   Idiomatic values: <c>3</c> = Integer, <c>6</c> = String,
    ///   <c>13</c> = ParameterSet. Full <c>ParamType</c> enumeration:
    ///   <see cref="Connectors.DsxParameterTypes"/> for the Parameter-
    ///   <i>definition</i> axis (<c>CParameters/Parameter  ParamType</c>),
    ///   <see cref="Schema.DsxColumnType"/> for the column-<i>type</i> axis
    ///   (<c>Column  ParamType</c>). Those three axes share Property token
    ///   name and numeric space but carry unrelated value sets.
    /// </summary>
    public const string ParamTypeParameterSet = "13";

    /// <summary>
    ///   The <c>context</c> <c>Property</c> value on a <c>PxPivot</c> stage meaning the destination
    ///   (output rows) of an <c>operation</c> computation — Enterprise Pivot's columns{pivot=""}/output
    ///   direction.
    /// </summary>
    public const string ContextTargetValue = "target";

    /// <summary>The <c>StageType</c> Property value of the Pivot stage.</summary>
    public const string PxPivotStageType = "PxPivot";

    /// <summary>Pivot type token verbatim for a horizontal pivot.</summary>
    public const string PivotTypeHorizontal = "pivot";

    /// <summary>Pivot type token verbatim for a vertical pivot.</summary>
    public const string PivotTypeVertical = "verticalpivot";

    /// <summary>
    ///   The <c>context</c> <c>Property</c> value on a <c>PxPivot</c> stage meaning the source
    ///   (input rows) side of an <c>operation</c> computation.
    /// </summary>
    public const string ContextSourceValue = "source";

    /// <summary>The qualified <c>OLEType</c> of the Parameter Set bucket record.</summary>
    public const string OleTypeParameterSet = "CParameterSet";

    /// <summary>
    ///   The framework-internal <c>$PROJDEF</c> sentinel — "use the project's
    ///   compile-time default" for pool / hash / partition slots. Normalised
    ///   to <c>Default</c> on read so consumers compare against the symbolic
    ///   name regardless of how the slot was spelled on the wire.
    /// </summary>
    public const string SentinelProjectDefault = "$PROJDEF";

    /// <summary>
    ///   The framework-internal <c>$UNSET</c> sentinel — "no explicit
    ///   declaration on this side; runtime resolves through the doubly-indirect
    ///   inheritance path". Normalised to <c>Unset</c>.
    /// </summary>
    public const string SentinelUnset = "$UNSET";

    /// <summary>
    ///   The authored <c>$ENV</c> sentinel on <c>OleFeature RecordBuilder messageXXX</c> —
    ///   "use the same character set as the job's settings" (<c>CharacterSet</c> spelled nowhere).
    ///   Normalised to
    ///   <c>Environment</c>; resolved at codemod time against the job's declared
    ///   <c>CharacterSet</c> parameter default (or the lookup default when the
    ///   job declares none).
    /// </summary>
    public const string SentinelEnvironment = "$ENV";

    /// <summary>
    ///   The authored <c>$ENVVAR</c> sentinel on <c>OleFeature RecordBuilder messageXXX</c> —
    ///   "use the same character set as the operating system" (<c>NLS_LANG</c>
    ///   spelled in the environment). Normalised to <c>EnvironmentVariable</c> and resolved
    ///   at codemod time to <c>UTF-8</c>.
    /// </summary>
    public const string SentinelEnvironmentVariable = "$ENVVAR";

    /// <summary>
    ///   Sentinel <c>OLEType</c> on a pre-5.x compact-form Stage body. The framework
    ///   <c>DSAdd_Job</c> import emits every Stage wrapper with this single value across every
    ///    stage type.
    /// </summary>
    public const string CompactStageOleType = "CStage";

    /// <summary>
    ///   Sentinel <c>OLEType</c> on a compact-form per-link out-pin
    ///   <c>ActiveX</c> child. Compact-only — IntegrateDE Named Pipe Settings
    ///   exposes the per-link pipe path this <c>ActiveX</c> would otherwise
    ///   carry.
    /// </summary>
    public const string CompactOutPinOleType = "CStageOutPin";

    /// <summary>
    ///   The framework's 2-character per-link reference separator inside a
    ///   <c>Link</c> Property CDATA. <c>SQLSrver\V0\V1…</c>: the kind token,
    ///   a per-link settings major version, then per-link positional slots.
    ///   The separator is required regardless of the major value.
    /// </summary>
    public const string LinkRefSeparator = "\\V";

    /// <summary>
    ///   The xfm-target side keyword inside a compact per-column mapping
    ///   sub-record (<c>&lt;pin&gt; target derivation</c>).
    /// </summary>
    public const string TargetToken = "target";

    /// <summary>
    ///   <c>&lt;Link Type="1"&gt;</c> — a row-stream link.
    /// </summary>
    public const string LinkTypeStream = "1";

    /// <summary>
    ///   <c>&lt;Link Type="2"&gt;</c> — a look-up reference link.
    /// </summary>
    public const string LinkTypeReference = "2";

    /// <summary>
    ///   Reference-link action <c>CONTINUE</c> token verbatim — the missing-
    ///   match settings pack's <c>falseFail</c> slot open.
    /// </summary>
    public const string LookupActionContinue = "continue";

    /// <summary>
    ///   Reference-link action <c>DROP</c> token verbatim — the missing-match
    ///   settings pack's <c>falseFail</c> slot closed.
    /// </summary>
    public const string LookupActionDrop = "drop";

    /// <summary>
    ///   Reference-link action <c>REJECT</c> token verbatim.
    /// </summary>
    public const string LookupActionReject = "reject";

    /// <summary>
    ///   Reference-link action <c>FAIL</c> token verbatim. Has no
    ///   matching <c>LinkConstraint CaseLessAndDrop</c> value and so presents
    ///   as an unflagged link in the structure view.
    /// </summary>
    public const string LookupActionFail = "fail";

    /// <summary>
    ///   Lookup-operator processor token verbatim — the framework
    ///   records own the row-enrichment semantics this stage expresses, with
    ///   reference-link conditions the stage's Constraint-Expressions page
    ///   and output-column derivations the Reference Output tab.
    /// </summary>
    public const string LookupOperatorLookup = "lookup";

    /// <summary>
    ///   Transform-operator processor token verbatim — the same stage
    ///   built around its primary transform operator, with the constraint
    ///   expressions relocated to a top-level Constraint-Expressions page
    ///   and no Reference Link surface. Pairs with empty Reference Outputs.
    /// </summary>
    public const string LookupOperatorTransform = "transform";

    /// <summary>
    ///   Sort Utility <c>-unique</c> token verbatim.
    /// </summary>
    public const string SortAdvUnique = "-unique";

    /// <summary>
    ///   Look-Up File Set <c>-fileset</c> token verbatim.
    /// </summary>
    public const string LookupOptionsFileset = "-fileset";

    /// <summary>
    ///   <c>Range</c> key-constraint function token verbatim; the folded
    ///   <c>LinkConstraint</c> body is <c>Range(ref_col range(link.stream)
    ///   link.stream)</c>.
    /// </summary>
    public const string RangeKeyFunction = "Range";

    /// <summary>
    ///   Boolean-<c>true</c> emission on a <c>CMetaBag</c> Property name —
    ///   <c>NameInMetaBag="…"</c>.
    /// </summary>
    public const string MetaBagEnabledValue = "1";

    /// <summary>
    ///   <c>OLEType</c> on a custom-column row in a record-list property
    ///   (Cluster A) or on a Transform / Mapping Editor Output settings
    ///   system VArray (Cluster B).
    /// </summary>
    public const string CCustomPropertyMarker = "CCustomProperty";

    /// <summary>
    ///   <c>OLEType</c> on a meta-bag child row inside <c>CMetaBag meta</c>.
    /// </summary>
    public const string CMetaPropertyMarker = "CMetaProperty";

    /// <summary>
    ///   Value of the <c>Owner</c> slot on a Remove-Duplicates default
    ///   settings pack, the compact-form <c>DoRemoveD</c> Derivation tokens,
    ///   and the <c>DynamicHash</c> AptConfigFile record.
    /// </summary>
    public const string AptOwner = "APT";

    /// <summary>
    ///   File-set record <c>rewriteMode</c> verbatim — the file-set's
    ///   write disposition; pairs with the <c>overwrite</c> token alongside
    ///   compact-form <c>Derivation</c>.
    /// </summary>
    public const string OverwriteMode = "overwrite";

    /// <summary>
    ///   File-set record <c>rewriteMode</c> verbatim — pairs with the
    ///   <c>append</c> token alongside compact-form <c>Derivation</c>.
    /// </summary>
    public const string AppendMode = "append";

    /// <summary>
    ///   Join stage <c>jointype</c> token verbatim — the record set emits
    ///   exactly the rows matched on the join keys having at least one
    ///   value on every input link.
    /// </summary>
    public const string JoinOperatorInner = "innerjoin";

    /// <summary>
    ///   Join stage <c>jointype</c> token verbatim — the record set emits
    ///   every row from the first input link plus the matching second-link
    ///   rows on equal keys; the second link's columns are nullable on
    ///   unmatched.
    /// </summary>
    public const string JoinOperatorLeftOuter = "leftouterjoin";

    /// <summary>
    ///   Join stage <c>jointype</c> token verbatim — the record set emits
    ///   every row from the second input link plus the matching first-link
    ///   rows on equal keys; the first link's columns are nullable on
    ///   unmatched.
    /// </summary>
    public const string JoinOperatorRightOuter = "rightouterjoin";

    /// <summary>
    ///   Join stage <c>jointype</c> token verbatim — union of left and
    ///   right outer joins; both link sides' columns are nullable on
    ///   unmatched.
    /// </summary>
    public const string JoinOperatorFullOuter = "fullouterjoin";

    /// <summary>
    ///   Join stage <c>JoinKeys</c> sub-record property name verbatim — a
    ///   two-column pair joined by this token sub-record identifies the
    ///   equijoin pair on a per-link basis.
    /// </summary>
    public const string JoinKeyToken = "key";

    /// <summary>
    ///   Zero-valued MEE column-row <c>ENCODED</c> / <c>STATIC</c> token
    ///   verbatim — the output column presents as a plain (non-encoded,
    ///   non-static) mapping derived from the upstream stream link's
    ///   resolved input column.
    /// </summary>
    public const string EncodedEntryDefaultFlag = "0";

    /// <summary>
    ///   <c>-ci</c> token marking a join key predicate case-insensitive.
    /// </summary>
    public const string CaselessToken = "-ci";

    /// <summary>
    ///   Primary-link <c>Collation</c> value verbatim — the natural
    ///   source-row-order presentation; the engine emits rows in the order
    ///   they were consumed from the primary input link unless the stage
    ///   options force an internal re-sort.
    /// </summary>
    public const string CollationSequenceDefault = "default";

    /// <summary>
    ///   Dataset stage overwrite session-disposition token — the dataset
    ///   session is destroyed once the dataset is written.
    /// </summary>
    public const string DataSetOverwriteMode = ">| [ds";

    /// <summary>
    ///   Dataset stage append session-disposition token — rows are added to
    ///   the existing dataset, which must exist with the same schema.
    /// </summary>
    public const string DataSetAppendMode = ">> [ds";

    /// <summary>
    ///   Missing-column mode <c>nullable</c> verbatim — columns absent from
    ///   the import schema flagged <c>allow_all_nullable</c>.
    /// </summary>
    public const string MissingColumnModeNullable = "nullable";

    /// <summary>
    ///   Missing-column mode <c>nonnullable</c> verbatim — columns absent
    ///   from the import schema declared <c>allow_all</c> and substituted
    ///   with default values.
    /// </summary>
    public const string MissingColumnModeNonNullable = "nonnullable";

    /// <summary>
    ///   Missing-column mode <c>all</c> verbatim — a missing-values-match
    ///   incident if a missing column is found in the dataset.
    /// </summary>
    public const string MissingColumnModeAll = "all";

    /// <summary>
    ///   A Stage's Property <c>Group</c> attribute marking the record as a
    ///   dataset binding (the <c>$R filesetdataset</c> OutPin path).
    /// </summary>
    public const string DataSetSourceGroup = "dsx_dataset";

    /// <summary>
    ///   Aggregator selection verbatim — one row per partition with the
    ///   count of input rows.
    /// </summary>
    public const string SelectionCount = "count";

    /// <summary>
    ///   Aggregator selection verbatim — one row per partition with the
    ///   result of the reduction function(s) on the dependent column(s).
    /// </summary>
    public const string SelectionReduce = "reduce";

    /// <summary>
    ///   Aggregator selection verbatim — the input is already sorted on
    ///   the partitioning key, the engine emits one output row at each
    ///   transition between partition segments.
    /// </summary>
    public const string SelectionRereduce = "rereduce";

    /// <summary>
    ///   Aggregator aggregation-unit prefix verbatim — each dependent
    ///   column reduction emits as <c>reduce{key=…}{OP=…}{name}</c>.
    /// </summary>
    public const string AggregatorKeyToken = "key";

    /// <summary>
    ///   Reduction function token verbatim — emits
    ///   <c>SUM(input_column) AS output_column</c>.
    /// </summary>
    public const string ReduceSum = "sum";

    /// <summary>
    ///   Reduction function token verbatim — emits
    ///   <c>MAX(input_column) AS output_column</c>.
    /// </summary>
    public const string ReduceMax = "max";

    /// <summary>
    ///   Reduction function token verbatim — emits
    ///   <c>MIN(input_column) AS output_column</c>.
    /// </summary>
    public const string ReduceMin = "min";

    /// <summary>
    ///   Reduction function token verbatim — emits
    ///   <c>AVG(input_column) AS output_column</c>.
    /// </summary>
    public const string ReduceMean = "mean";

    /// <summary>
    ///   Reduction function token verbatim — emits
    ///   <c>COUNT(input_column) AS output_column</c>. Distinct sub-property
    ///   from the selection-level <see cref="SelectionCount"/> above —
    ///   selection <c>count</c> is the per-partition row count, this
    ///   token is the per-key NOT-NULL count.
    /// </summary>
    public const string ReduceCount = "count";

    /// <summary>
    ///   Reduction function token verbatim — paired with <c>MissingValue</c>
    ///   / <c>MissingOutputValue</c> Custom sub-records that substitute a
    ///   replacement constant when the source row has no value.
    /// </summary>
    public const string ReduceMissing = "missing";

    /// <summary>
    ///   Reduction function option token verbatim — preserves the
    ///   dependent column's DataType on the output column instead of
    ///   inheriting from the function's return-type neutralization.
    /// </summary>
    public const string PreserveTypeToken = "preserveType";

    /// <summary>
    ///   Reduction function option token verbatim — the Custom sub-record
    ///   that pairs with a <c>missing</c> token to supply the
    ///   substitutional value for missing input.
    /// </summary>
    public const string MissingValueToken = "mval";

    /// <summary>
    ///   Cast-decimal property value verbatim on the Reference-link
    ///   <c>DecimalStringRetrieval</c> sub-record — the connector converts
    ///   retrieved DECIMAL output to a numeric value rather than a
    ///   string-encoded form.
    /// </summary>
    public const string DecimalToken = "decimal";

    /// <summary>
    ///   The stream link's <c>RCMap.DerivedValues</c> value verbatim for a
    ///   group's record-count binding — the count of input records per
    ///   partition. Projects to an <c>AGGREGATE(… DerivedValues="RecCount()")</c>
    ///   measure.
    ///   <c>docs/pipeline_chunks/aggregator/aggregator-expression-sub-model.md</c>.
    /// </summary>
    public const string RecordCountDerivation = "RecCount()";

    /// <summary>
    ///   Dataset path extensions the engine routes to the Dataset stage's
    ///   persistent disk representation.
    /// </summary>
    public static readonly string[] DataSetPathExtensions = [".ds", ".dat"];

    /// <summary>
    ///   Reduction function names present on the DataStage Aggregator
    ///   dictionary but unimplemented by the engine — encountering any
    ///   forces the compile to abort.
    /// </summary>
    public static readonly string[] UnsupportedReduceFunctions =
        ["range", "std", "ste", "var", "css", "cv", "uss", "sumw"];
}
