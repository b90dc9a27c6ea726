// Added: the factory of matchers that this part's MatcherProcessor uses (Factory.Create<X>Matcher) but that the
// first commit does not hold; written from its callers: one virtual creator per matcher class, forwarding its
// arguments to the matcher's constructor, in the form of the other parts' ASTMatcherFactory classes.
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    /// <summary>
    /// Matchers are built only through virtual creators that return the IMatcher interface, so a
    /// subclass can override any one creator and hand back a different matcher while callers keep
    /// calling the same method. The class holds no fields: every call builds a new matcher from the
    /// arguments it receives and keeps nothing between calls.
    /// </summary>
    public class ASTMatcherFactory
    {
        /// <summary>
        /// Takes 18 sub-matchers, one for each bulk insert property. Only the destination table
        /// name slot is typed as a plain IMatcher; the other 17 are OptionMatcher, so a caller
        /// cannot pass a bare IMatcher for those 17.
        /// </summary>
        public virtual IMatcher CreateDtsxBulkInsertTaskObjectDataMatcher(OptionMatcher SourceConnectionPropMatcher, OptionMatcher DestinationConnectionPropMatcher, IMatcher DestinationTableNamePropMatcher, OptionMatcher DataFileTypePropMatcher, OptionMatcher FieldTerminatorPropMatcher, OptionMatcher RowTerminatorPropMatcher, OptionMatcher FirstRowPropMatcher, OptionMatcher LastRowPropMatcher, OptionMatcher MaximumErrorsPropMatcher, OptionMatcher BatchSizePropMatcher, OptionMatcher CheckConstraintsPropMatcher, OptionMatcher KeepNullsPropMatcher, OptionMatcher KeepIdentityPropMatcher, OptionMatcher TableLockPropMatcher, OptionMatcher FireTriggersPropMatcher, OptionMatcher SortedDataPropMatcher, OptionMatcher FormatFilePropMatcher, OptionMatcher CodePagePropMatcher)
        {
            // Arguments go to the constructor by position and in declaration order. Most slots
            // share the OptionMatcher type, so swapping two of them here would still compile but
            // would bind each sub-matcher to the wrong property. Keep this list and the parameter
            // list in the same order.
            return new MatcherProcessor.DtsxBulkInsertTaskObjectDataMatcher(SourceConnectionPropMatcher, DestinationConnectionPropMatcher, DestinationTableNamePropMatcher, DataFileTypePropMatcher, FieldTerminatorPropMatcher, RowTerminatorPropMatcher, FirstRowPropMatcher, LastRowPropMatcher, MaximumErrorsPropMatcher, BatchSizePropMatcher, CheckConstraintsPropMatcher, KeepNullsPropMatcher, KeepIdentityPropMatcher, TableLockPropMatcher, FireTriggersPropMatcher, SortedDataPropMatcher, FormatFilePropMatcher, CodePagePropMatcher);
        }

        /// <summary>
        /// Four sub-matchers for a component connection: the reference id as a plain IMatcher, and
        /// the name, description and connection manager id as OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxComponentConnectionMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ConnectionManagerIDPropMatcher)
        {
            // Builds a new instance on each call. Nothing is checked here, so a null argument
            // reaches the constructor unchanged.
            return new MatcherProcessor.DtsxComponentConnectionMatcher(RefIdPropMatcher, NamePropMatcher, DescriptionPropMatcher, ConnectionManagerIDPropMatcher);
        }

        /// <summary>
        /// Takes 17 sub-matchers. The type names here are fully qualified while most other creators
        /// use short names, but the using directive for Zenletia.Common.Tools.Matching makes both
        /// forms refer to the same types. The DTSID, creation name and component class id slots are
        /// plain IMatcher. The properties, connections, inputs and outputs slots are ISeqMatcher
        /// over their own node types.
        /// </summary>
        public virtual IMatcher CreateDtsxComponentMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DTSIDPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CreationNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ComponentClassIDPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LocaleIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsesDispositionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValidateExternalMetadataPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PipelineVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ContactInfoPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxProperty> PropertiesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxComponentConnection> ConnectionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxInput> InputsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxOutput> OutputsPropMatcher)
        {
            // The arguments follow the declared order, including the four sequence matchers at the
            // end. Those four have distinct element types, so passing them in the wrong order
            // would not compile. The 13 scalar slots ahead of them give no such protection.
            return new MatcherProcessor.DtsxComponentMatcher(DescriptionPropMatcher, DTSIDPropMatcher, CreationNamePropMatcher, ObjectNamePropMatcher, RefIdPropMatcher, NamePropMatcher, ComponentClassIDPropMatcher, LocaleIdPropMatcher, UsesDispositionsPropMatcher, ValidateExternalMetadataPropMatcher, VersionPropMatcher, PipelineVersionPropMatcher, ContactInfoPropMatcher, PropertiesPropMatcher, ConnectionsPropMatcher, InputsPropMatcher, OutputsPropMatcher);
        }

        /// <summary>
        /// Takes 18 slots. The first 17 are OptionMatcher, one per connection manager setting. The
        /// last is an ISeqMatcher over DtsxFlatFileColumn, whose element matchers can come from
        /// CreateDtsxFlatFileColumnMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxConnectionManagerMatcher(OptionMatcher RetainPropMatcher, OptionMatcher ConnectionStringPropMatcher, OptionMatcher FileUsageTypePropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher LocaleIDPropMatcher, OptionMatcher UnicodePropMatcher, OptionMatcher HeaderRowsToSkipPropMatcher, OptionMatcher HeaderRowDelimiterPropMatcher, OptionMatcher ColumnNamesInFirstDataRowPropMatcher, OptionMatcher RowDelimiterPropMatcher, OptionMatcher DataRowsToSkipPropMatcher, OptionMatcher TextQualifierPropMatcher, OptionMatcher CodePagePropMatcher, OptionMatcher ServerNamePropMatcher, OptionMatcher UseFilePropMatcher, OptionMatcher UseEncryptionPropMatcher, OptionMatcher RetainDataPropMatcher, ISeqMatcher<DtsxFlatFileColumn> FlatFileColumnsPropMatcher)
        {
            // Forwards the 17 OptionMatcher slots in order, then the flat file column sequence.
            // Because those 17 share one type, the compiler cannot catch a misordering among them.
            return new MatcherProcessor.DtsxConnectionManagerMatcher(RetainPropMatcher, ConnectionStringPropMatcher, FileUsageTypePropMatcher, FormatPropMatcher, LocaleIDPropMatcher, UnicodePropMatcher, HeaderRowsToSkipPropMatcher, HeaderRowDelimiterPropMatcher, ColumnNamesInFirstDataRowPropMatcher, RowDelimiterPropMatcher, DataRowsToSkipPropMatcher, TextQualifierPropMatcher, CodePagePropMatcher, ServerNamePropMatcher, UseFilePropMatcher, UseEncryptionPropMatcher, RetainDataPropMatcher, FlatFileColumnsPropMatcher);
        }

        /// <summary>
        /// A single OptionMatcher for the connection manager held inside the object data.
        /// </summary>
        public virtual IMatcher CreateDtsxConnectionManagerObjectDataMatcher(OptionMatcher ConnectionManagerPropMatcher)
        {
            // Wraps the one argument in a new matcher and does nothing else.
            return new MatcherProcessor.DtsxConnectionManagerObjectDataMatcher(ConnectionManagerPropMatcher);
        }

        /// <summary>
        /// Takes 37 slots: nine ISeqMatcher slots first, then the executable type and reference id
        /// as plain IMatcher, then 26 OptionMatcher slots. The executables slot is an ISeqMatcher
        /// over DtsxExecutables, and CreateDtsxExecutablesMatcher in turn takes a sequence of
        /// DtsxControlFlowExecutable, so matchers from these two creators can be nested to any
        /// depth. DTSID and creation name are OptionMatcher here, whereas the event handler and
        /// executable creators type them as plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxControlFlowExecutableMatcher(ISeqMatcher<DtsxForEachEnumerator> ForEachEnumeratorPropMatcher, ISeqMatcher<DtsxVariable> VariablesPropMatcher, ISeqMatcher<DtsxLoggingOptions> LoggingOptionsPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, ISeqMatcher<DtsxExecutables> ExecutablesPropMatcher, ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher, ISeqMatcher<DtsxForEachVariableMapping> ForEachVariableMappingsPropMatcher, ISeqMatcher<DtsxEventHandler> EventHandlersPropMatcher, ISeqMatcher<DtsxBaseExecutableObjectData> ObjectDataPropMatcher, IMatcher ExecutableTypePropMatcher, IMatcher RefIdPropMatcher, OptionMatcher ThreadHintPropMatcher, OptionMatcher DisableEventHandlersPropMatcher, OptionMatcher ForceExecValuePropMatcher, OptionMatcher ExecValuePropMatcher, OptionMatcher ForceExecutionResultPropMatcher, OptionMatcher DisabledPropMatcher, OptionMatcher FailPackageOnFailurePropMatcher, OptionMatcher FailParentOnFailurePropMatcher, OptionMatcher MaxErrorCountPropMatcher, OptionMatcher ISOLevelPropMatcher, OptionMatcher LocaleIDPropMatcher, OptionMatcher TransactionOptionPropMatcher, OptionMatcher DelayValidationPropMatcher, OptionMatcher ExecValueTypePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher DTSIDPropMatcher, OptionMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher ExecutionLocationPropMatcher, OptionMatcher ExecutionAddressPropMatcher, OptionMatcher TaskContactPropMatcher, OptionMatcher InitExpressionPropMatcher, OptionMatcher EvalExpressionPropMatcher, OptionMatcher AssignExpressionPropMatcher, OptionMatcher MaxConcurrentPropMatcher, OptionMatcher LockNamePropMatcher)
        {
            // The constructor arguments follow the declaration exactly: the nine sequences, then
            // the two IMatcher slots, then the 26 OptionMatcher slots. Inserting a parameter means
            // changing both lists at the same position.
            return new MatcherProcessor.DtsxControlFlowExecutableMatcher(ForEachEnumeratorPropMatcher, VariablesPropMatcher, LoggingOptionsPropMatcher, PropertyExpressionsPropMatcher, ExecutablesPropMatcher, PrecedenceConstraintsPropMatcher, ForEachVariableMappingsPropMatcher, EventHandlersPropMatcher, ObjectDataPropMatcher, ExecutableTypePropMatcher, RefIdPropMatcher, ThreadHintPropMatcher, DisableEventHandlersPropMatcher, ForceExecValuePropMatcher, ExecValuePropMatcher, ForceExecutionResultPropMatcher, DisabledPropMatcher, FailPackageOnFailurePropMatcher, FailParentOnFailurePropMatcher, MaxErrorCountPropMatcher, ISOLevelPropMatcher, LocaleIDPropMatcher, TransactionOptionPropMatcher, DelayValidationPropMatcher, ExecValueTypePropMatcher, DescriptionPropMatcher, DTSIDPropMatcher, CreationNamePropMatcher, ObjectNamePropMatcher, ExecutionLocationPropMatcher, ExecutionAddressPropMatcher, TaskContactPropMatcher, InitExpressionPropMatcher, EvalExpressionPropMatcher, AssignExpressionPropMatcher, MaxConcurrentPropMatcher, LockNamePropMatcher);
        }

        /// <summary>
        /// Takes 24 slots. DTSID, creation name, event name and reference id are plain IMatcher.
        /// Property expressions, variables and precedence constraints are ISeqMatcher. Logging
        /// options and executables are single OptionMatcher slots rather than sequences, unlike
        /// their counterparts in CreateDtsxControlFlowExecutableMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxEventHandlerMatcher(OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher ForceExecValuePropMatcher, OptionMatcher ExecValuePropMatcher, OptionMatcher ForceExecutionResultPropMatcher, OptionMatcher DisabledPropMatcher, OptionMatcher FailPackageOnFailurePropMatcher, OptionMatcher FailParentOnFailurePropMatcher, OptionMatcher MaxErrorCountPropMatcher, OptionMatcher ISOLevelPropMatcher, OptionMatcher LocaleIDPropMatcher, OptionMatcher TransactionOptionPropMatcher, OptionMatcher DelayValidationPropMatcher, OptionMatcher ExecValueTypePropMatcher, OptionMatcher EventIDPropMatcher, IMatcher EventNamePropMatcher, IMatcher RefIdPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, ISeqMatcher<DtsxVariable> VariablesPropMatcher, OptionMatcher LoggingOptionsPropMatcher, OptionMatcher ExecutablesPropMatcher, ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher)
        {
            // Forwards all 24 arguments by position. Event id sits between the execution settings
            // and the event name, as it does in the parameter list.
            return new MatcherProcessor.DtsxEventHandlerMatcher(DescriptionPropMatcher, DTSIDPropMatcher, CreationNamePropMatcher, ObjectNamePropMatcher, ForceExecValuePropMatcher, ExecValuePropMatcher, ForceExecutionResultPropMatcher, DisabledPropMatcher, FailPackageOnFailurePropMatcher, FailParentOnFailurePropMatcher, MaxErrorCountPropMatcher, ISOLevelPropMatcher, LocaleIDPropMatcher, TransactionOptionPropMatcher, DelayValidationPropMatcher, ExecValueTypePropMatcher, EventIDPropMatcher, EventNamePropMatcher, RefIdPropMatcher, PropertyExpressionsPropMatcher, VariablesPropMatcher, LoggingOptionsPropMatcher, ExecutablesPropMatcher, PrecedenceConstraintsPropMatcher);
        }

        /// <summary>
        /// Eight slots. The object data slot takes any IMatcher, so a matcher from
        /// CreateDtsxConnectionManagerObjectDataMatcher fits there, since that creator's return
        /// type is IMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxExecutableConnectionManagerMatcher(OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher DelayValidationPropMatcher, OptionMatcher RefIdPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, IMatcher ObjectDataPropMatcher)
        {
            // Builds a new matcher for each call, with the arguments in declared order.
            return new MatcherProcessor.DtsxExecutableConnectionManagerMatcher(DescriptionPropMatcher, DTSIDPropMatcher, CreationNamePropMatcher, ObjectNamePropMatcher, DelayValidationPropMatcher, RefIdPropMatcher, PropertyExpressionsPropMatcher, ObjectDataPropMatcher);
        }

        /// <summary>
        /// The widest creator, with 48 slots. Five are plain IMatcher: reference id, executable
        /// type, exec value type, DTSID and creation name. Eight are ISeqMatcher: properties,
        /// connection managers, variables, property expressions, precedence constraints, event
        /// handlers, package parameters and package variables. The other 35 are OptionMatcher. Exec
        /// value type is a plain IMatcher here, while the control flow executable and event handler
        /// creators type it as OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxExecutableMatcher(IMatcher RefIdPropMatcher,IMatcher ExecutableTypePropMatcher,OptionMatcher DisableEventHandlersPropMatcher,OptionMatcher ForceExecValuePropMatcher,OptionMatcher ExecValuePropMatcher,OptionMatcher ForceExecutionResultPropMatcher,OptionMatcher DisabledPropMatcher,OptionMatcher FailPackageOnFailurePropMatcher,OptionMatcher FailParentOnFailurePropMatcher,OptionMatcher MaxErrorCountPropMatcher,OptionMatcher ISOLevelPropMatcher,OptionMatcher LocaleIDPropMatcher,OptionMatcher TransactionOptionPropMatcher,OptionMatcher DelayValidationPropMatcher,IMatcher ExecValueTypePropMatcher,OptionMatcher DescriptionPropMatcher,IMatcher DTSIDPropMatcher,IMatcher CreationNamePropMatcher,OptionMatcher ObjectNamePropMatcher,OptionMatcher VersionCommentsPropMatcher,OptionMatcher CreatorNamePropMatcher,OptionMatcher CreatorComputerNamePropMatcher,OptionMatcher CreationDatePropMatcher,OptionMatcher PackageTypePropMatcher,OptionMatcher ProtectionLevelPropMatcher,OptionMatcher MaxConcurrentExecutablesPropMatcher,OptionMatcher PackagePriorityClassPropMatcher,OptionMatcher VersionMajorPropMatcher,OptionMatcher VersionMinorPropMatcher,OptionMatcher VersionBuildPropMatcher,OptionMatcher VersionGUIDPropMatcher,OptionMatcher EnableConfigPropMatcher,OptionMatcher CheckpointFileNamePropMatcher,OptionMatcher SaveCheckpointsPropMatcher,OptionMatcher CheckpointUsagePropMatcher,OptionMatcher SuppressConfigurationWarningsPropMatcher,OptionMatcher LastModifiedProductVersionPropMatcher,ISeqMatcher<DtsxProperty> PropertiesPropMatcher,ISeqMatcher<DtsxExecutableConnectionManager> ConnectionManagersPropMatcher,ISeqMatcher<DtsxVariable> VariablesPropMatcher,OptionMatcher LoggingOptionsPropMatcher,ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher,OptionMatcher ExecutablesPropMatcher,ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher,ISeqMatcher<DtsxEventHandler> EventHandlersPropMatcher,ISeqMatcher<DtsxPackageParameter> PackageParametersPropMatcher,ISeqMatcher<DtsxPackageVariable> PackageVariablesPropMatcher,OptionMatcher DesignTimePropertiesPropMatcher)
        {
            // All 48 arguments go through in order. Long runs of OptionMatcher slots, such as the
            // version major, minor, build and GUID group, are where a misordering would still
            // compile, so edit this list and the parameter list together.
            return new MatcherProcessor.DtsxExecutableMatcher(RefIdPropMatcher, ExecutableTypePropMatcher, DisableEventHandlersPropMatcher, ForceExecValuePropMatcher, ExecValuePropMatcher, ForceExecutionResultPropMatcher, DisabledPropMatcher, FailPackageOnFailurePropMatcher, FailParentOnFailurePropMatcher, MaxErrorCountPropMatcher, ISOLevelPropMatcher, LocaleIDPropMatcher, TransactionOptionPropMatcher, DelayValidationPropMatcher, ExecValueTypePropMatcher, DescriptionPropMatcher, DTSIDPropMatcher, CreationNamePropMatcher, ObjectNamePropMatcher, VersionCommentsPropMatcher, CreatorNamePropMatcher, CreatorComputerNamePropMatcher, CreationDatePropMatcher, PackageTypePropMatcher, ProtectionLevelPropMatcher, MaxConcurrentExecutablesPropMatcher, PackagePriorityClassPropMatcher, VersionMajorPropMatcher, VersionMinorPropMatcher, VersionBuildPropMatcher, VersionGUIDPropMatcher, EnableConfigPropMatcher, CheckpointFileNamePropMatcher, SaveCheckpointsPropMatcher, CheckpointUsagePropMatcher, SuppressConfigurationWarningsPropMatcher, LastModifiedProductVersionPropMatcher, PropertiesPropMatcher, ConnectionManagersPropMatcher, VariablesPropMatcher, LoggingOptionsPropMatcher, PropertyExpressionsPropMatcher, ExecutablesPropMatcher, PrecedenceConstraintsPropMatcher, EventHandlersPropMatcher, PackageParametersPropMatcher, PackageVariablesPropMatcher, DesignTimePropertiesPropMatcher);
        }

        /// <summary>
        /// Takes one ISeqMatcher over DtsxControlFlowExecutable, which makes this creator the
        /// container level of the recursive executable nesting.
        /// </summary>
        public virtual IMatcher CreateDtsxExecutablesMatcher(ISeqMatcher<DtsxControlFlowExecutable> ExecutablesPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxExecutablesMatcher(ExecutablesPropMatcher);
        }

        /// <summary>
        /// Four slots: package name, project reference flag and connection as OptionMatcher, and
        /// parameter assignments as an ISeqMatcher whose element matchers can come from
        /// CreateDtsxParameterAssignmentMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxExecutePackageTaskObjectDataMatcher(OptionMatcher PackageNamePropMatcher, OptionMatcher UseProjectReferencePropMatcher, OptionMatcher ConnectionPropMatcher, ISeqMatcher<DtsxParameterAssignment> ParameterAssignmentsPropMatcher)
        {
            // Forwards the four arguments in declared order.
            return new MatcherProcessor.DtsxExecutePackageTaskObjectDataMatcher(PackageNamePropMatcher, UseProjectReferencePropMatcher, ConnectionPropMatcher, ParameterAssignmentsPropMatcher);
        }

        /// <summary>
        /// One plain IMatcher for the expression text of an expression task.
        /// </summary>
        public virtual IMatcher CreateDtsxExpressionTaskObjectDataMatcher(IMatcher ExpressionPropMatcher)
        {
            // Wraps that matcher in a new matcher.
            return new MatcherProcessor.DtsxExpressionTaskObjectDataMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// Ten slots. Reference id and data type are plain IMatcher, the properties slot is an
        /// ISeqMatcher over DtsxProperty, and the rest are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxExternalMetadataColumnMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher MappedColumnIdPropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher LengthPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher CodePagePropMatcher, ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
        {
            // Precision, scale and length are passed as adjacent OptionMatcher slots in that
            // order. The compiler will not flag it if two of them are swapped, so keep them
            // aligned with the parameter list.
            return new MatcherProcessor.DtsxExternalMetadataColumnMatcher(RefIdPropMatcher, NamePropMatcher, DescriptionPropMatcher, MappedColumnIdPropMatcher, PrecisionPropMatcher, ScalePropMatcher, LengthPropMatcher, DataTypePropMatcher, CodePagePropMatcher, PropertiesPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher slots, one per file enumerator property.
        /// CreateDtsxForEachFileEnumeratorPropertiesMatcher takes a sequence of the node kind these
        /// matchers describe.
        /// </summary>
        public virtual IMatcher CreateDtsxFEFEPropertyMatcher(OptionMatcher FolderPropMatcher, OptionMatcher FileSpecPropMatcher, OptionMatcher FileNameRetrievalTypePropMatcher, OptionMatcher RecursePropMatcher)
        {
            // Forwards the folder, file spec, retrieval type and recurse matchers in that order.
            return new MatcherProcessor.DtsxFEFEPropertyMatcher(FolderPropMatcher, FileSpecPropMatcher, FileNameRetrievalTypePropMatcher, RecursePropMatcher);
        }

        /// <summary>
        /// Two plain IMatcher slots, the enumeration type and the variable name.
        /// </summary>
        public virtual IMatcher CreateDtsxFeeAdoMatcher(IMatcher EnumTypePropMatcher, IMatcher VarNamePropMatcher)
        {
            // Builds a new matcher from the two arguments in declared order.
            return new MatcherProcessor.DtsxFeeAdoMatcher(EnumTypePropMatcher, VarNamePropMatcher);
        }

        /// <summary>
        /// A single plain IMatcher for the variable name.
        /// </summary>
        public virtual IMatcher CreateDtsxFeeFveMatcher(IMatcher VariableNamePropMatcher)
        {
            // Wraps that matcher in a new matcher.
            return new MatcherProcessor.DtsxFeeFveMatcher(VariableNamePropMatcher);
        }

        /// <summary>
        /// Five OptionMatcher slots. All of them share one type, so the constructor call below
        /// relies on position alone.
        /// </summary>
        public virtual IMatcher CreateDtsxFeeHdfsEnumeratorMatcher(OptionMatcher ConnectionPropMatcher, OptionMatcher RetrieveFileNamePropMatcher, OptionMatcher FileNameFilterPropMatcher, OptionMatcher IsRecursivePropMatcher, OptionMatcher DirectoryPathPropMatcher)
        {
            // Connection, retrieve file name, file name filter, is recursive and directory path go
            // through in that order.
            return new MatcherProcessor.DtsxFeeHdfsEnumeratorMatcher(ConnectionPropMatcher, RetrieveFileNamePropMatcher, FileNameFilterPropMatcher, IsRecursivePropMatcher, DirectoryPathPropMatcher);
        }

        /// <summary>
        /// Eight plain IMatcher slots: the enumeration type, then an outer and an inner group of
        /// XPath source type and XPath string, with the inner element type placed between the two
        /// groups, and finally the source type and source document.
        /// </summary>
        public virtual IMatcher CreateDtsxFeeNodeListMatcher(IMatcher EnumerationTypePropMatcher, IMatcher OuterXPathSourceTypePropMatcher, IMatcher OuterXPathStringPropMatcher, IMatcher InnerElementTypePropMatcher, IMatcher InnerXPathSourceTypePropMatcher, IMatcher InnerXPathStringPropMatcher, IMatcher SourceTypePropMatcher, IMatcher SourceDocumentPropMatcher)
        {
            // Every argument is a plain IMatcher, so any reordering here compiles. The outer and
            // inner XPath pairs are the easiest to swap by mistake.
            return new MatcherProcessor.DtsxFeeNodeListMatcher(EnumerationTypePropMatcher, OuterXPathSourceTypePropMatcher, OuterXPathStringPropMatcher, InnerElementTypePropMatcher, InnerXPathSourceTypePropMatcher, InnerXPathStringPropMatcher, SourceTypePropMatcher, SourceDocumentPropMatcher);
        }

        /// <summary>
        /// Restrictions are an ISeqMatcher over DtsxRestriction, and connection and schema are
        /// plain IMatcher. The element matchers for the sequence can come from
        /// CreateDtsxRestrictionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxFeeSchemaRowsetMatcher(ISeqMatcher<DtsxRestriction> RestrictionsPropMatcher, IMatcher ConnectionPropMatcher, IMatcher SchemaPropMatcher)
        {
            // Passes the sequence first, then connection, then schema, matching the parameter
            // order.
            return new MatcherProcessor.DtsxFeeSchemaRowsetMatcher(RestrictionsPropMatcher, ConnectionPropMatcher, SchemaPropMatcher);
        }

        /// <summary>
        /// A single plain IMatcher slot.
        /// </summary>
        public virtual IMatcher CreateDtsxFeeSmoMatcher(IMatcher EnumURNPropMatcher)
        {
            // Wraps the argument in a new matcher.
            return new MatcherProcessor.DtsxFeeSmoMatcher(EnumURNPropMatcher);
        }

        /// <summary>
        /// Two plain IMatcher slots, a type and a value, for one item value.
        /// </summary>
        public virtual IMatcher CreateDtsxFeieiItemValueMatcher(IMatcher TypePropMatcher, IMatcher ValuePropMatcher)
        {
            // Builds a new matcher with type before value.
            return new MatcherProcessor.DtsxFeieiItemValueMatcher(TypePropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Takes a sequence matcher over DtsxFeiei. Each DtsxFeiei is matched through
        /// CreateDtsxFeieiMatcher, which takes a sequence of DtsxFeieiItemValue, so these three
        /// creators together form a three-level nesting.
        /// </summary>
        public virtual IMatcher CreateDtsxFeieiItemsMatcher(ISeqMatcher<DtsxFeiei> FeieiItemsPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxFeieiItemsMatcher(FeieiItemsPropMatcher);
        }

        /// <summary>
        /// The middle level of that nesting: one ISeqMatcher over DtsxFeieiItemValue, whose
        /// elements can be built by CreateDtsxFeieiItemValueMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxFeieiMatcher(ISeqMatcher<DtsxFeieiItemValue> FeieiItemValuesPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxFeieiMatcher(FeieiItemValuesPropMatcher);
        }

        /// <summary>
        /// Eight OptionMatcher slots for the file system task settings. The source path and
        /// destination path each come with a matching is-variable flag slot.
        /// </summary>
        public virtual IMatcher CreateDtsxFileSystemTaskObjectDataMatcher(OptionMatcher TaskOperationTypePropMatcher, OptionMatcher TaskSourcePathPropMatcher, OptionMatcher TaskIsSourceVariablePropMatcher, OptionMatcher TaskDestinationPathPropMatcher, OptionMatcher TaskIsDestinationVariablePropMatcher, OptionMatcher TaskOverwriteDestFilePropMatcher, OptionMatcher OperationNamePropMatcher, OptionMatcher TaskFileAttributesPropMatcher)
        {
            // The source path and source flag come before the destination path and destination
            // flag. Because all eight slots share one type, swapping source and destination would
            // compile.
            return new MatcherProcessor.DtsxFileSystemTaskObjectDataMatcher(TaskOperationTypePropMatcher, TaskSourcePathPropMatcher, TaskIsSourceVariablePropMatcher, TaskDestinationPathPropMatcher, TaskIsDestinationVariablePropMatcher, TaskOverwriteDestFilePropMatcher, OperationNamePropMatcher, TaskFileAttributesPropMatcher);
        }

        /// <summary>
        /// Twelve slots. DTSID, object name and creation name are plain IMatcher, and the other
        /// nine are OptionMatcher. Some of the types are fully qualified and others are not, but
        /// both forms name the same types.
        /// </summary>
        public virtual IMatcher CreateDtsxFlatFileColumnMatcher(IMatcher DtsidPropMatcher, IMatcher ObjectNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, IMatcher CreationNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnDelimiterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnWidthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MaximumWidthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataPrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TextQualifiedPropMatcher)
        {
            // Forwards all twelve arguments in order. Column width and maximum width sit next to
            // each other and share a type.
            return new MatcherProcessor.DtsxFlatFileColumnMatcher(DtsidPropMatcher, ObjectNamePropMatcher, DescriptionPropMatcher, CreationNamePropMatcher, ColumnTypePropMatcher, ColumnDelimiterPropMatcher, ColumnWidthPropMatcher, MaximumWidthPropMatcher, DataTypePropMatcher, DataPrecisionPropMatcher, DataScalePropMatcher, TextQualifiedPropMatcher);
        }

        /// <summary>
        /// Six slots. DTSID, creation name and object data are plain IMatcher, description and
        /// object name are OptionMatcher, and property expressions is an ISeqMatcher. The object
        /// data slot can take the matcher returned by CreateDtsxForEachEnumeratorObjectDataMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxForEachEnumeratorMatcher(IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ObjectNamePropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, IMatcher ObjectDataPropMatcher)
        {
            // Builds a new matcher with the arguments in declared order.
            return new MatcherProcessor.DtsxForEachEnumeratorMatcher(DTSIDPropMatcher, CreationNamePropMatcher, DescriptionPropMatcher, ObjectNamePropMatcher, PropertyExpressionsPropMatcher, ObjectDataPropMatcher);
        }

        /// <summary>
        /// One OptionMatcher for the element held in the enumerator's object data.
        /// </summary>
        public virtual IMatcher CreateDtsxForEachEnumeratorObjectDataMatcher(OptionMatcher ForeachElementPropMatcher)
        {
            // Wraps that matcher in a new matcher.
            return new MatcherProcessor.DtsxForEachEnumeratorObjectDataMatcher(ForeachElementPropMatcher);
        }

        /// <summary>
        /// Takes one ISeqMatcher over DtsxFEFEProperty. Its elements are the matchers built by
        /// CreateDtsxFEFEPropertyMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxForEachFileEnumeratorPropertiesMatcher(ISeqMatcher<DtsxFEFEProperty> PropertiesPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxForEachFileEnumeratorPropertiesMatcher(PropertiesPropMatcher);
        }

        /// <summary>
        /// Five plain IMatcher slots. Since all of them are the same type, no slot's type differs
        /// from the others.
        /// </summary>
        public virtual IMatcher CreateDtsxForEachVariableMappingMatcher(IMatcher CreationNamePropMatcher, IMatcher DTSIDPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher ValueIndexPropMatcher, IMatcher VariableNamePropMatcher)
        {
            // Creation name, DTSID, object name, value index and variable name are forwarded in
            // that order.
            return new MatcherProcessor.DtsxForEachVariableMappingMatcher(CreationNamePropMatcher, DTSIDPropMatcher, ObjectNamePropMatcher, ValueIndexPropMatcher, VariableNamePropMatcher);
        }

        /// <summary>
        /// Eighteen slots. Reference id and lineage id are plain IMatcher, properties is an
        /// ISeqMatcher over DtsxProperty, and the 15 slots between them are OptionMatcher, eight of
        /// which form a run of cached column attributes.
        /// </summary>
        public virtual IMatcher CreateDtsxInputColumnMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher LineageIdPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, OptionMatcher ExternalMetadataColumnIdPropMatcher, OptionMatcher UsageTypePropMatcher, OptionMatcher CachedNamePropMatcher, OptionMatcher CachedSortKeyPositionPropMatcher, OptionMatcher CachedPrecisionPropMatcher, OptionMatcher CachedScalePropMatcher, OptionMatcher CachedLengthPropMatcher, OptionMatcher CachedDataTypePropMatcher, OptionMatcher CachedCodepagePropMatcher, OptionMatcher CachedComparisonFlagsPropMatcher, ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
        {
            // The eight cached attributes run from name through comparison flags in one fixed
            // order. They share one type, so keep them aligned with the parameter list.
            return new MatcherProcessor.DtsxInputColumnMatcher(RefIdPropMatcher, NamePropMatcher, DescriptionPropMatcher, LineageIdPropMatcher, ErrorOrTruncationOperationPropMatcher, ErrorRowDispositionPropMatcher, TruncationRowDispositionPropMatcher, ExternalMetadataColumnIdPropMatcher, UsageTypePropMatcher, CachedNamePropMatcher, CachedSortKeyPositionPropMatcher, CachedPrecisionPropMatcher, CachedScalePropMatcher, CachedLengthPropMatcher, CachedDataTypePropMatcher, CachedCodepagePropMatcher, CachedComparisonFlagsPropMatcher, PropertiesPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxInputColumn. Its elements can be built by
        /// CreateDtsxInputColumnMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxInputColumnsMatcher(ISeqMatcher<DtsxInputColumn> ColumnsPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxInputColumnsMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Eleven slots. The last three (properties, input columns and external metadata columns)
        /// are plain IMatcher, so they can take the IMatcher results of
        /// CreateDtsxInputPropertiesMatcher, CreateDtsxInputColumnsMatcher and
        /// CreateDtsxMetadataColumnsMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxInputMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher HasSideEffectsPropMatcher, OptionMatcher DanglingPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, IMatcher PropertiesPropMatcher, IMatcher InputColumnsPropMatcher, IMatcher ExternalMetadataColumnsPropMatcher)
        {
            // Forwards the eleven arguments in order, with the three container matchers last.
            return new MatcherProcessor.DtsxInputMatcher(RefIdPropMatcher, NamePropMatcher, DescriptionPropMatcher, HasSideEffectsPropMatcher, DanglingPropMatcher, ErrorOrTruncationOperationPropMatcher, ErrorRowDispositionPropMatcher, TruncationRowDispositionPropMatcher, PropertiesPropMatcher, InputColumnsPropMatcher, ExternalMetadataColumnsPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxProperty for the properties of an input.
        /// </summary>
        public virtual IMatcher CreateDtsxInputPropertiesMatcher(ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxInputPropertiesMatcher(PropertiesPropMatcher);
        }

        /// <summary>
        /// A single plain IMatcher for the literal's value.
        /// </summary>
        public virtual IMatcher CreateDtsxLiteralMatcher(IMatcher ValuePropMatcher)
        {
            // Wraps that matcher in a new matcher.
            return new MatcherProcessor.DtsxLiteralMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Properties and property expressions are ISeqMatcher slots, and the four logging settings
        /// after them are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxLoggingOptionsMatcher(ISeqMatcher<DtsxLoggingOptionsProperty> PropertiesPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, OptionMatcher SelectedLogProvidersPropMatcher, OptionMatcher LoggingModePropMatcher, OptionMatcher FilterKindPropMatcher, OptionMatcher EventFilterPropMatcher)
        {
            // Forwards the two sequences first, then the selected log providers, logging mode,
            // filter kind and event filter in that order.
            return new MatcherProcessor.DtsxLoggingOptionsMatcher(PropertiesPropMatcher, PropertyExpressionsPropMatcher, SelectedLogProvidersPropMatcher, LoggingModePropMatcher, FilterKindPropMatcher, EventFilterPropMatcher);
        }

        /// <summary>
        /// The property slot is an ISeqMatcher over DtsxLoggingOptionsPropertyProperty, so a
        /// logging options property can hold nested properties, each matched through
        /// CreateDtsxLoggingOptionsPropertyPropertyMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxLoggingOptionsPropertyMatcher(IMatcher TextContentsPropMatcher, ISeqMatcher<DtsxLoggingOptionsPropertyProperty> PropertyPropMatcher, IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher EventNamePropMatcher)
        {
            // Builds a new matcher with the text contents first and the event name last.
            return new MatcherProcessor.DtsxLoggingOptionsPropertyMatcher(TextContentsPropMatcher, PropertyPropMatcher, NamePropMatcher, DataTypePropMatcher, EventNamePropMatcher);
        }

        /// <summary>
        /// The nested level has no sequence slot of its own: text contents and name are plain
        /// IMatcher and data type is OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxLoggingOptionsPropertyPropertyMatcher(IMatcher TextContentsPropMatcher, IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher)
        {
            // Wraps the three arguments in a new matcher.
            return new MatcherProcessor.DtsxLoggingOptionsPropertyPropertyMatcher(TextContentsPropMatcher, NamePropMatcher, DataTypePropMatcher);
        }

        /// <summary>
        /// An OptionMatcher for the is-used flag and an ISeqMatcher over
        /// DtsxExternalMetadataColumn, whose elements can come from
        /// CreateDtsxExternalMetadataColumnMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxMetadataColumnsMatcher(OptionMatcher IsUsedPropMatcher, ISeqMatcher<DtsxExternalMetadataColumn> ColumnsPropMatcher)
        {
            // Passes the flag first and the column sequence second.
            return new MatcherProcessor.DtsxMetadataColumnsMatcher(IsUsedPropMatcher, ColumnsPropMatcher);
        }

        /// <summary>
        /// A single plain IMatcher for the name.
        /// </summary>
        public virtual IMatcher CreateDtsxNameMatcher(IMatcher NamePropMatcher)
        {
            // Wraps that matcher in a new matcher.
            return new MatcherProcessor.DtsxNameMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Eighteen slots. Reference id and lineage id are plain IMatcher and the other 16 are
        /// OptionMatcher. Properties is an OptionMatcher here, while the input column creator takes
        /// it as an ISeqMatcher over DtsxProperty.
        /// </summary>
        public virtual IMatcher CreateDtsxOutputColumnMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher MappedColumnIdPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, OptionMatcher ExternalMetadataColumnIdPropMatcher, IMatcher LineageIdPropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher LengthPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CodePagePropMatcher, OptionMatcher SortKeyPositionPropMatcher, OptionMatcher ComparisonFlagsPropMatcher, OptionMatcher SpecialFlagsPropMatcher, OptionMatcher PropertiesPropMatcher)
        {
            // Lineage id comes after the external metadata column id in this list, while the input
            // column creator places it fourth. Keep each creator's own order when editing either
            // one.
            return new MatcherProcessor.DtsxOutputColumnMatcher(RefIdPropMatcher, NamePropMatcher, DescriptionPropMatcher, MappedColumnIdPropMatcher, ErrorOrTruncationOperationPropMatcher, ErrorRowDispositionPropMatcher, TruncationRowDispositionPropMatcher, ExternalMetadataColumnIdPropMatcher, LineageIdPropMatcher, PrecisionPropMatcher, ScalePropMatcher, LengthPropMatcher, DataTypePropMatcher, CodePagePropMatcher, SortKeyPositionPropMatcher, ComparisonFlagsPropMatcher, SpecialFlagsPropMatcher, PropertiesPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxProperty for the properties of an output column.
        /// </summary>
        public virtual IMatcher CreateDtsxOutputColumnPropertiesMatcher(ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxOutputColumnPropertiesMatcher(PropertiesPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxOutputColumn, whose elements can come from
        /// CreateDtsxOutputColumnMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxOutputColumnsMatcher(ISeqMatcher<DtsxOutputColumn> ColumnsPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxOutputColumnsMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Sixteen slots, and only the reference id is a plain IMatcher. Properties, output columns
        /// and external metadata columns are OptionMatcher here, while the input creator types the
        /// matching slots as plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxOutputMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher HasSideEffectsPropMatcher, OptionMatcher DanglingPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, OptionMatcher ExclusionGroupPropMatcher, OptionMatcher SynchronousInputIdPropMatcher, OptionMatcher DeleteOutputOnPathDetachedPropMatcher, OptionMatcher IsErrorOutPropMatcher, OptionMatcher IsSortedPropMatcher, OptionMatcher PropertiesPropMatcher, OptionMatcher OutputColumnsPropMatcher, OptionMatcher ExternalMetadataColumnsPropMatcher)
        {
            // Forwards all sixteen arguments in order. Fifteen of them share the OptionMatcher
            // type, so this call relies on position alone.
            return new MatcherProcessor.DtsxOutputMatcher(RefIdPropMatcher, NamePropMatcher, DescriptionPropMatcher, HasSideEffectsPropMatcher, DanglingPropMatcher, ErrorOrTruncationOperationPropMatcher, ErrorRowDispositionPropMatcher, TruncationRowDispositionPropMatcher, ExclusionGroupPropMatcher, SynchronousInputIdPropMatcher, DeleteOutputOnPathDetachedPropMatcher, IsErrorOutPropMatcher, IsSortedPropMatcher, PropertiesPropMatcher, OutputColumnsPropMatcher, ExternalMetadataColumnsPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxProperty for the properties of an output.
        /// </summary>
        public virtual IMatcher CreateDtsxOutputPropertiesMatcher(ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxOutputPropertiesMatcher(PropertiesPropMatcher);
        }

        /// <summary>
        /// Eight slots. Creation name, data type, DTSID and object name are plain IMatcher.
        /// Description, required and sensitive are OptionMatcher. The property slot is a sequence
        /// over DtsxPackageParameterProperty.
        /// </summary>
        public virtual IMatcher CreateDtsxPackageParameterMatcher(IMatcher CreationNamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher ObjectNamePropMatcher, OptionMatcher RequiredPropMatcher, OptionMatcher SensitivePropMatcher, ISeqMatcher<DtsxPackageParameterProperty> PropertyPropMatcher)
        {
            // Builds a new matcher with the arguments in declared order.
            return new MatcherProcessor.DtsxPackageParameterMatcher(CreationNamePropMatcher, DataTypePropMatcher, DescriptionPropMatcher, DTSIDPropMatcher, ObjectNamePropMatcher, RequiredPropMatcher, SensitivePropMatcher, PropertyPropMatcher);
        }

        /// <summary>
        /// Data type, name and encrypted are OptionMatcher, and text contents is a plain IMatcher.
        /// This is the innermost of the package parameter property levels.
        /// </summary>
        public virtual IMatcher CreateDtsxPackageParameterPropertyEncryptedValuePropertyMatcher(OptionMatcher DataTypePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher EncryptedPropMatcher, IMatcher TextContentsPropMatcher)
        {
            // Passes text contents last, as declared.
            return new MatcherProcessor.DtsxPackageParameterPropertyEncryptedValuePropertyMatcher(DataTypePropMatcher, NamePropMatcher, EncryptedPropMatcher, TextContentsPropMatcher);
        }

        /// <summary>
        /// The middle level: name and text contents are plain IMatcher, and the property slot is a
        /// sequence over the encrypted value property kind built just above.
        /// </summary>
        public virtual IMatcher CreateDtsxPackageParameterPropertyMatcher(OptionMatcher DataTypePropMatcher, IMatcher NamePropMatcher, IMatcher TextContentsPropMatcher, ISeqMatcher<DtsxPackageParameterPropertyEncryptedValueProperty> PropertyPropMatcher)
        {
            // Builds a new matcher with data type first and the nested sequence last.
            return new MatcherProcessor.DtsxPackageParameterPropertyMatcher(DataTypePropMatcher, NamePropMatcher, TextContentsPropMatcher, PropertyPropMatcher);
        }

        /// <summary>
        /// Two ISeqMatcher slots, one over DtsxPackageVariableProperty and one over
        /// DtsxPropertyExpression. Their element types differ, so swapping them would not compile.
        /// </summary>
        public virtual IMatcher CreateDtsxPackageVariableMatcher(ISeqMatcher<DtsxPackageVariableProperty> PropertyPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionPropMatcher)
        {
            // Wraps the two sequence matchers in a new matcher.
            return new MatcherProcessor.DtsxPackageVariableMatcher(PropertyPropMatcher, PropertyExpressionPropMatcher);
        }

        /// <summary>
        /// Name and text contents are plain IMatcher, with data type as an OptionMatcher between
        /// them.
        /// </summary>
        public virtual IMatcher CreateDtsxPackageVariablePropertyMatcher(IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, IMatcher TextContentsPropMatcher)
        {
            // Forwards name, data type and text contents in that order.
            return new MatcherProcessor.DtsxPackageVariablePropertyMatcher(NamePropMatcher, DataTypePropMatcher, TextContentsPropMatcher);
        }

        /// <summary>
        /// Two plain IMatcher slots, the parameter name and the bound variable or parameter name,
        /// with the names as they stand.
        /// </summary>
        public virtual IMatcher CreateDtsxParameterAssignmentMatcher(IMatcher ParameterNamePropMatcher, IMatcher BindedVariableOrParameterNamePropMatcher)
        {
            // Both arguments share one type, so the parameter name must stay first.
            return new MatcherProcessor.DtsxParameterAssignmentMatcher(ParameterNamePropMatcher, BindedVariableOrParameterNamePropMatcher);
        }

        /// <summary>
        /// Parameter name is a plain IMatcher, and the four settings after it are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxParameterBindingMatcher(IMatcher ParameterNamePropMatcher, OptionMatcher DtsVariableNamePropMatcher, OptionMatcher ParameterDirectionPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher ParameterSizePropMatcher)
        {
            // Builds a new matcher with the arguments in declared order.
            return new MatcherProcessor.DtsxParameterBindingMatcher(ParameterNamePropMatcher, DtsVariableNamePropMatcher, ParameterDirectionPropMatcher, DataTypePropMatcher, ParameterSizePropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxComponent, whose elements can come from
        /// CreateDtsxComponentMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxPipelineComponentsMatcher(ISeqMatcher<DtsxComponent> ComponentsPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxPipelineComponentsMatcher(ComponentsPropMatcher);
        }

        /// <summary>
        /// Twelve slots. Id and components are plain IMatcher, so the components slot can take the
        /// result of CreateDtsxPipelineComponentsMatcher. Paths is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxPipelineMatcher(IMatcher IdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher VersionPropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher DefaultBufferMaxRowsPropMatcher, OptionMatcher EngineThreadsPropMatcher, OptionMatcher DefaultBufferSizePropMatcher, OptionMatcher BLOBTempStoragePathPropMatcher, OptionMatcher BufferTempStoragePathPropMatcher, OptionMatcher RunInOptimizedModePropMatcher, IMatcher ComponentsPropMatcher, OptionMatcher PathsPropMatcher)
        {
            // Forwards the ten scalar slots, then components, then paths, in declared order.
            return new MatcherProcessor.DtsxPipelineMatcher(IdPropMatcher, NamePropMatcher, VersionPropMatcher, DescriptionPropMatcher, DefaultBufferMaxRowsPropMatcher, EngineThreadsPropMatcher, DefaultBufferSizePropMatcher, BLOBTempStoragePathPropMatcher, BufferTempStoragePathPropMatcher, RunInOptimizedModePropMatcher, ComponentsPropMatcher, PathsPropMatcher);
        }

        /// <summary>
        /// Reference id is a plain IMatcher, and id, name, description, start id and end id are
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxPipelinePathMatcher(IMatcher RefIdPropMatcher, OptionMatcher IdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher StartIdPropMatcher, OptionMatcher EndIdPropMatcher)
        {
            // Start id comes before end id. Both are OptionMatcher, so swapping them would
            // compile.
            return new MatcherProcessor.DtsxPipelinePathMatcher(RefIdPropMatcher, IdPropMatcher, NamePropMatcher, DescriptionPropMatcher, StartIdPropMatcher, EndIdPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxPipelinePath, whose elements can come from
        /// CreateDtsxPipelinePathMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxPipelinePathsMatcher(ISeqMatcher<DtsxPipelinePath> PathsPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxPipelinePathsMatcher(PathsPropMatcher);
        }

        /// <summary>
        /// Twelve slots. The property expression sequence comes first. DTSID, creation name, from,
        /// to and reference id are plain IMatcher, and the rest are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxPrecedenceConstraintMatcher(ISeqMatcher<DtsxPropertyExpression> PropertyExpressionPropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher EvalOpPropMatcher, OptionMatcher LogicalAndPropMatcher, OptionMatcher ExpressionPropMatcher, IMatcher FromPropMatcher, IMatcher ToPropMatcher, IMatcher RefIdPropMatcher)
        {
            // From and to are adjacent plain IMatcher slots, so the compiler would not catch them
            // being swapped.
            return new MatcherProcessor.DtsxPrecedenceConstraintMatcher(PropertyExpressionPropMatcher, DescriptionPropMatcher, DTSIDPropMatcher, CreationNamePropMatcher, ObjectNamePropMatcher, ValuePropMatcher, EvalOpPropMatcher, LogicalAndPropMatcher, ExpressionPropMatcher, FromPropMatcher, ToPropMatcher, RefIdPropMatcher);
        }

        /// <summary>
        /// Two plain IMatcher slots, text contents and name.
        /// </summary>
        public virtual IMatcher CreateDtsxPropertyExpressionMatcher(IMatcher TextContentsPropMatcher, IMatcher NamePropMatcher)
        {
            // Passes text contents before name, the same leading order the property creator below
            // uses.
            return new MatcherProcessor.DtsxPropertyExpressionMatcher(TextContentsPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Twelve slots. Text contents and name are plain IMatcher and the other ten are
        /// OptionMatcher. The reference metadata slot can hold the result of
        /// CreateDtsxReferenceMetadataMatcher only if that result fits an OptionMatcher, since its
        /// declared return type is IMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxPropertyMatcher(IMatcher TextContentsPropMatcher, IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher StatePropMatcher, OptionMatcher IsArrayPropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher TypeConverterPropMatcher, OptionMatcher UITypeEditorPropMatcher, OptionMatcher ContainsIDPropMatcher, OptionMatcher ExpressionTypePropMatcher, OptionMatcher EmbeddedSqlPropMatcher, OptionMatcher ReferenceMetadataPropMatcher)
        {
            // Forwards the twelve arguments in order, with reference metadata last.
            return new MatcherProcessor.DtsxPropertyMatcher(TextContentsPropMatcher, NamePropMatcher, DataTypePropMatcher, StatePropMatcher, IsArrayPropMatcher, DescriptionPropMatcher, TypeConverterPropMatcher, UITypeEditorPropMatcher, ContainsIDPropMatcher, ExpressionTypePropMatcher, EmbeddedSqlPropMatcher, ReferenceMetadataPropMatcher);
        }

        /// <summary>
        /// Name is a plain IMatcher, and data type, length, precision, scale and code page are
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxReferenceColumnMatcher(IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher LengthPropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher CodePagePropMatcher)
        {
            // Length comes before precision and scale here, while the external metadata column
            // creator puts precision and scale first. Each creator keeps its own order.
            return new MatcherProcessor.DtsxReferenceColumnMatcher(NamePropMatcher, DataTypePropMatcher, LengthPropMatcher, PrecisionPropMatcher, ScalePropMatcher, CodePagePropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxReferenceColumn, whose elements can come from
        /// CreateDtsxReferenceColumnMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxReferenceMetadataMatcher(ISeqMatcher<DtsxReferenceColumn> ColumnsPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxReferenceMetadataMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Two plain IMatcher slots, index and value, written with fully qualified type names that
        /// resolve to the same types as the short ones.
        /// </summary>
        public virtual IMatcher CreateDtsxRestrictionMatcher(Zenletia.Common.Tools.Matching.IMatcher IndexPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            // Index goes first. Both slots share a type, so the order is not checked by the
            // compiler.
            return new MatcherProcessor.DtsxRestrictionMatcher(IndexPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Result name is a plain IMatcher and the variable name is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxResultBindingMatcher(IMatcher ResultNamePropMatcher, OptionMatcher DtsVariableNamePropMatcher)
        {
            // Builds a new matcher from the two arguments in declared order.
            return new MatcherProcessor.DtsxResultBindingMatcher(ResultNamePropMatcher, DtsVariableNamePropMatcher);
        }

        /// <summary>
        /// Text contents is a plain IMatcher and name is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxScriptProjectBinaryItemMatcher(IMatcher TextContentsPropMatcher, OptionMatcher NamePropMatcher)
        {
            // Wraps the two arguments in a new matcher.
            return new MatcherProcessor.DtsxScriptProjectBinaryItemMatcher(TextContentsPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Eleven OptionMatcher slots, one per breakpoint attribute, so the constructor call
        /// depends on position alone.
        /// </summary>
        public virtual IMatcher CreateDtsxScriptProjectBreakpointMatcher(OptionMatcher NamePropMatcher, OptionMatcher EnabledPropMatcher, OptionMatcher FunctionPropMatcher, OptionMatcher FilePropMatcher, OptionMatcher LinePropMatcher, OptionMatcher ColumnPropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher ConditionTypePropMatcher, OptionMatcher LanguagePropMatcher, OptionMatcher HitCountPropMatcher, OptionMatcher HitCountTypePropMatcher)
        {
            // File, line and column are adjacent and share a type. Keep them in this order
            // relative to the parameter list.
            return new MatcherProcessor.DtsxScriptProjectBreakpointMatcher(NamePropMatcher, EnabledPropMatcher, FunctionPropMatcher, FilePropMatcher, LinePropMatcher, ColumnPropMatcher, ConditionPropMatcher, ConditionTypePropMatcher, LanguagePropMatcher, HitCountPropMatcher, HitCountTypePropMatcher);
        }

        /// <summary>
        /// Project items and breakpoints are ISeqMatcher slots whose elements can come from the
        /// project item and breakpoint creators. The other eight slots are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxScriptProjectMatcher(ISeqMatcher<DtsxScriptProjectProjectItem> ProjectItemsPropMatcher, ISeqMatcher<DtsxScriptProjectBreakpoint> BreakpointsPropMatcher, OptionMatcher BinaryItemPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher VSTAMajorVersionPropMatcher, OptionMatcher VSTAMinorVersionPropMatcher, OptionMatcher LanguagePropMatcher, OptionMatcher EntryPointPropMatcher, OptionMatcher ReadOnlyVariablesPropMatcher, OptionMatcher ReadWriteVariablesPropMatcher)
        {
            // Forwards the two sequences first and then the eight scalar slots in declared order.
            return new MatcherProcessor.DtsxScriptProjectMatcher(ProjectItemsPropMatcher, BreakpointsPropMatcher, BinaryItemPropMatcher, NamePropMatcher, VSTAMajorVersionPropMatcher, VSTAMinorVersionPropMatcher, LanguagePropMatcher, EntryPointPropMatcher, ReadOnlyVariablesPropMatcher, ReadWriteVariablesPropMatcher);
        }

        /// <summary>
        /// Text contents is a plain IMatcher, and name and encoding are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxScriptProjectProjectItemMatcher(IMatcher TextContentsPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher EncodingPropMatcher)
        {
            // Builds a new matcher from the three arguments in declared order.
            return new MatcherProcessor.DtsxScriptProjectProjectItemMatcher(TextContentsPropMatcher, NamePropMatcher, EncodingPropMatcher);
        }

        /// <summary>
        /// A single OptionMatcher for the instance id.
        /// </summary>
        public virtual IMatcher CreateDtsxSelectedLogProviderMatcher(OptionMatcher InstanceIDPropMatcher)
        {
            // Wraps that matcher in a new matcher.
            return new MatcherProcessor.DtsxSelectedLogProviderMatcher(InstanceIDPropMatcher);
        }

        /// <summary>
        /// One ISeqMatcher over DtsxSelectedLogProvider, whose elements can come from
        /// CreateDtsxSelectedLogProviderMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxSelectedLogProvidersMatcher(ISeqMatcher<DtsxSelectedLogProvider> SelectedLogProviderPropMatcher)
        {
            // Wraps the sequence matcher in a new matcher.
            return new MatcherProcessor.DtsxSelectedLogProvidersMatcher(SelectedLogProviderPropMatcher);
        }

        /// <summary>
        /// Eleven slots. Only the to line is a plain IMatcher; from, CC, BCC and the remaining mail
        /// settings are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateDtsxSendMailTaskObjectDataMatcher(Zenletia.Common.Tools.Matching.IMatcher ToLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FromLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CCLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BCCLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SubjectPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MessageSourcePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MessageSourceTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PriorityPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FileAttachmentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SmtpConnectionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BodyFormatPropMatcher)
        {
            // The four address slots come first (to, from, CC, BCC), then the message settings, as
            // in the parameter list.
            return new MatcherProcessor.DtsxSendMailTaskObjectDataMatcher(ToLinePropMatcher, FromLinePropMatcher, CCLinePropMatcher, BCCLinePropMatcher, SubjectPropMatcher, MessageSourcePropMatcher, MessageSourceTypePropMatcher, PriorityPropMatcher, FileAttachmentsPropMatcher, SmtpConnectionPropMatcher, BodyFormatPropMatcher);
        }

        /// <summary>
        /// Six OptionMatcher slots for the SQL task settings, followed by ISeqMatcher slots for
        /// parameter bindings and result bindings. Their element matchers can come from the
        /// parameter binding and result binding creators.
        /// </summary>
        public virtual IMatcher CreateDtsxSqlTaskDataMatcher(OptionMatcher ConnectionPropMatcher, OptionMatcher TimeOutPropMatcher, OptionMatcher SqlStatementSourcePropMatcher, OptionMatcher SqlStmtSourceTypePropMatcher, OptionMatcher IsStoredProcPropMatcher, OptionMatcher ResultSetTypePropMatcher, ISeqMatcher<DtsxParameterBinding> ParameterBindingPropMatcher, ISeqMatcher<DtsxResultBinding> ResultBindingPropMatcher)
        {
            // The two sequences have different element types, so their order is checked by the
            // compiler. The six scalar slots ahead of them are not.
            return new MatcherProcessor.DtsxSqlTaskDataMatcher(ConnectionPropMatcher, TimeOutPropMatcher, SqlStatementSourcePropMatcher, SqlStmtSourceTypePropMatcher, IsStoredProcPropMatcher, ResultSetTypePropMatcher, ParameterBindingPropMatcher, ResultBindingPropMatcher);
        }

        /// <summary>
        /// Twelve slots. Creation name and namespace are plain IMatcher, DTSID is an OptionMatcher
        /// here, and the variable value slot is a sequence over DtsxVariableValue.
        /// </summary>
        public virtual IMatcher CreateDtsxVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher CreationNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamespacePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EvaluateAsExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReadOnlyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RaiseChangedEventPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IncludeInDebugDumpPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DTSIDPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxVariableValue> VariableValuePropMatcher)
        {
            // Forwards the twelve arguments in declared order, with the value sequence last.
            return new MatcherProcessor.DtsxVariableMatcher(CreationNamePropMatcher, NamespacePropMatcher, DataTypePropMatcher, ExpressionPropMatcher, EvaluateAsExpressionPropMatcher, ReadOnlyPropMatcher, RaiseChangedEventPropMatcher, IncludeInDebugDumpPropMatcher, DescriptionPropMatcher, DTSIDPropMatcher, ObjectNamePropMatcher, VariableValuePropMatcher);
        }

        /// <summary>
        /// Value type and text contents are plain IMatcher, and data type and expression type are
        /// OptionMatcher. These are the element matchers for the variable value sequence above.
        /// </summary>
        public virtual IMatcher CreateDtsxVariableValueMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TextContentsPropMatcher)
        {
            // Builds a new matcher with the arguments in declared order, ending with text
            // contents.
            return new MatcherProcessor.DtsxVariableValueMatcher(DataTypePropMatcher, ValueTypePropMatcher, ExpressionTypePropMatcher, TextContentsPropMatcher);
        }
    }
}
