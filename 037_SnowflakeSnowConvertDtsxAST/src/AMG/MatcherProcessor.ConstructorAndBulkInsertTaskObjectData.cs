/*
 * Builds the lookup table that maps each kind of DTSX node to the function that prepares a matcher
 * for it. It also declares the matcher type for the bulk insert task's object data. The
 * constructor fills the shared functions array, and each slot is indexed by a DtsxConstants value.
 * A caller that has a node kind can then read that slot and invoke the delegate with an ICompound
 * and an IPrepareContext to get an IMatcher. DtsxBulkInsertTaskObjectDataMatcher only stores
 * eighteen sub-matchers, one per bulk insert property, as the constructor receives them.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The ast matcher factory created for the dtsx nodes. 
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Constructor that initalizes all the ASTMatchers for each specific node to
        /// process.
        /// </summary>
        public MatcherProcessor()
        {
            // The array has 75 slots, so every DtsxConstants value used below must lie between 0
            // and 74; a larger value would throw IndexOutOfRangeException during construction.
            // Only 72 slots are assigned here, and any index that no line names keeps its default
            // null. If two constants ever shared a value, the later line would silently replace
            // the earlier delegate.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[75];
            // Each method group converts to a Func that takes an ICompound and an IPrepareContext
            // and returns an IMatcher, so every Prepare method must have exactly that shape. The
            // delegates are bound to this instance; because the class is abstract, that is always
            // an instance of a derived class.
            functions[DtsxConstants.BulkInsertTaskObjectData] = PrepareBulkInsertTaskObjectDataMatcher;
            functions[DtsxConstants.FlatFileColumn] = PrepareFlatFileColumnMatcher;
            functions[DtsxConstants.Name] = PrepareNameMatcher;
            functions[DtsxConstants.ExecutePackageTaskObjectData] = PrepareExecutePackageTaskObjectDataMatcher;
            functions[DtsxConstants.ParameterAssignment] = PrepareParameterAssignmentMatcher;
            functions[DtsxConstants.ExpressionTaskObjectData] = PrepareExpressionTaskObjectDataMatcher;
            functions[DtsxConstants.FileSystemTaskObjectData] = PrepareFileSystemTaskObjectDataMatcher;
            // These Fee entries give each enumerator variant its own slot, so a node is routed by
            // its constant alone rather than by inspecting its content.
            functions[DtsxConstants.FeeAdo] = PrepareFeeAdoMatcher;
            functions[DtsxConstants.FeeFve] = PrepareFeeFveMatcher;                     
            functions[DtsxConstants.FeeHdfsEnumerator] = PrepareFeeHdfsEnumeratorMatcher;
            functions[DtsxConstants.FeeNodeList] = PrepareFeeNodeListMatcher;
            functions[DtsxConstants.FeeSchemaRowset] = PrepareFeeSchemaRowsetMatcher;
            functions[DtsxConstants.FeeSmo] = PrepareFeeSmoMatcher;                     
            functions[DtsxConstants.Feiei] = PrepareFeieiMatcher;
            functions[DtsxConstants.FeieiItems] = PrepareFeieiItemsMatcher;
            functions[DtsxConstants.FeieiItemValue] = PrepareFeieiItemValueMatcher;               
            functions[DtsxConstants.ForEachFileEnumeratorProperties] = PrepareForEachFileEnumeratorPropertiesMatcher;
            functions[DtsxConstants.Restriction] = PrepareRestrictionMatcher;
            // Pipeline-related kinds, such as components, connections, inputs, outputs and their
            // columns, each get a separate slot. This holds even where one kind nests inside
            // another, so every level of the tree is matched by its own delegate.
            functions[DtsxConstants.Component] = PrepareComponentMatcher;
            functions[DtsxConstants.ComponentConnection] = PrepareComponentConnectionMatcher;
            functions[DtsxConstants.ConnectionManager] = PrepareConnectionManagerMatcher;
            functions[DtsxConstants.ControlFlowExecutable] = PrepareControlFlowExecutableMatcher;
            functions[DtsxConstants.EventHandler] = PrepareEventHandlerMatcher;
            functions[DtsxConstants.Executable] = PrepareExecutableMatcher;
            functions[DtsxConstants.ExecutableConnectionManager] = PrepareExecutableConnectionManagerMatcher;
            functions[DtsxConstants.ConnectionManagerObjectData] = PrepareConnectionManagerObjectDataMatcher;
            functions[DtsxConstants.Executables] = PrepareExecutablesMatcher;
            functions[DtsxConstants.ExternalMetadataColumn] = PrepareExternalMetadataColumnMatcher;
            functions[DtsxConstants.FEFEProperty] = PrepareFEFEPropertyMatcher;
            functions[DtsxConstants.ForEachEnumerator] = PrepareForEachEnumeratorMatcher;
            functions[DtsxConstants.ForEachEnumeratorObjectData] = PrepareForEachEnumeratorObjectDataMatcher;
            functions[DtsxConstants.ForEachVariableMapping] = PrepareForEachVariableMappingMatcher;
            functions[DtsxConstants.Input] = PrepareInputMatcher;
            functions[DtsxConstants.InputProperties] = PrepareInputPropertiesMatcher;
            functions[DtsxConstants.InputColumns] = PrepareInputColumnsMatcher;
            functions[DtsxConstants.MetadataColumns] = PrepareMetadataColumnsMatcher;
            functions[DtsxConstants.InputColumn] = PrepareInputColumnMatcher;
            functions[DtsxConstants.Literal] = PrepareLiteralMatcher;
            functions[DtsxConstants.LoggingOptions] = PrepareLoggingOptionsMatcher;
            functions[DtsxConstants.LoggingOptionsProperty] = PrepareLoggingOptionsPropertyMatcher;
            functions[DtsxConstants.LoggingOptionsPropertyProperty] = PrepareLoggingOptionsPropertyPropertyMatcher;
            functions[DtsxConstants.Output] = PrepareOutputMatcher;
            functions[DtsxConstants.OutputProperties] = PrepareOutputPropertiesMatcher;
            functions[DtsxConstants.OutputColumns] = PrepareOutputColumnsMatcher;
            functions[DtsxConstants.OutputColumn] = PrepareOutputColumnMatcher;
            functions[DtsxConstants.OutputColumnProperties] = PrepareOutputColumnPropertiesMatcher;
            // Package parameters, their properties and the encrypted value property are three
            // distinct node kinds, and each has its own preparer.
            functions[DtsxConstants.PackageParameter] = PreparePackageParameterMatcher;
            functions[DtsxConstants.PackageParameterProperty] = PreparePackageParameterPropertyMatcher;
            functions[DtsxConstants.PackageParameterPropertyEncryptedValueProperty] = PreparePackageParameterPropertyEncryptedValuePropertyMatcher;
            functions[DtsxConstants.PackageVariable] = PreparePackageVariableMatcher;
            functions[DtsxConstants.PackageVariableProperty] = PreparePackageVariablePropertyMatcher;           
            functions[DtsxConstants.Pipeline] = PreparePipelineMatcher;
            functions[DtsxConstants.PipelineComponents] = PreparePipelineComponentsMatcher;
            functions[DtsxConstants.PipelinePaths] = PreparePipelinePathsMatcher;
            functions[DtsxConstants.PipelinePath] = PreparePipelinePathMatcher;
            functions[DtsxConstants.PrecedenceConstraint] = PreparePrecedenceConstraintMatcher;
            functions[DtsxConstants.Property] = PreparePropertyMatcher;
            functions[DtsxConstants.PropertyExpression] = PreparePropertyExpressionMatcher;
            functions[DtsxConstants.ReferenceColumn] = PrepareReferenceColumnMatcher;
            functions[DtsxConstants.ReferenceMetadata] = PrepareReferenceMetadataMatcher;
            functions[DtsxConstants.ScriptProject] = PrepareScriptProjectMatcher;
            functions[DtsxConstants.ScriptProjectBinaryItem] = PrepareScriptProjectBinaryItemMatcher;
            functions[DtsxConstants.ScriptProjectBreakpoint] = PrepareScriptProjectBreakpointMatcher;
            functions[DtsxConstants.ScriptProjectProjectItem] = PrepareScriptProjectProjectItemMatcher;
            functions[DtsxConstants.SelectedLogProvider] = PrepareSelectedLogProviderMatcher;
            functions[DtsxConstants.SelectedLogProviders] = PrepareSelectedLogProvidersMatcher;
            functions[DtsxConstants.Variable] = PrepareVariableMatcher;
            functions[DtsxConstants.VariableValue] = PrepareVariableValueMatcher;
            // Because the table is filled by plain assignment, the order of these lines has no
            // effect unless two constants collide. A new node kind needs both a constant below 75
            // and a line here, or its slot stays null.
            functions[DtsxConstants.SendMailTaskObjectData] = PrepareSendMailTaskObjectDataMatcher;           
            functions[DtsxConstants.ParameterBinding] = PrepareParameterBindingMatcher;
            functions[DtsxConstants.ResultBinding] = PrepareResultBindingMatcher;
            functions[DtsxConstants.SqlTaskData] = PrepareSqlTaskDataMatcher;
        }

        public partial class DtsxBulkInsertTaskObjectDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Every field is private and is set only by the constructor below, so the matcher's
            /// configuration is fixed once it is built.
            /// </summary>
            private OptionMatcher SourceConnectionPropMatcher;
            private OptionMatcher DestinationConnectionPropMatcher;
            /// <summary>
            /// This is the one field typed as IMatcher rather than OptionMatcher, so any matcher
            /// implementation can be supplied for the destination table name.
            /// </summary>
            private IMatcher DestinationTableNamePropMatcher;
            private OptionMatcher DataFileTypePropMatcher;
            private OptionMatcher FieldTerminatorPropMatcher;
            private OptionMatcher RowTerminatorPropMatcher;
            private OptionMatcher FirstRowPropMatcher;
            private OptionMatcher LastRowPropMatcher;
            private OptionMatcher MaximumErrorsPropMatcher;
            private OptionMatcher BatchSizePropMatcher;
            private OptionMatcher CheckConstraintsPropMatcher;
            private OptionMatcher KeepNullsPropMatcher;
            private OptionMatcher KeepIdentityPropMatcher;
            private OptionMatcher TableLockPropMatcher;
            private OptionMatcher FireTriggersPropMatcher;
            private OptionMatcher SortedDataPropMatcher;
            private OptionMatcher FormatFilePropMatcher;
            private OptionMatcher CodePagePropMatcher;

            /// <summary>
            /// Parameters follow the same order as the fields: the source and destination
            /// connections come first, then the table name, then the file format options and the
            /// load options, and the code page comes last. Callers must pass the arguments
            /// positionally in this order, because sixteen parameters share the OptionMatcher type.
            /// Swapping two of them would compile and silently misassign properties.
            /// </summary>
            public DtsxBulkInsertTaskObjectDataMatcher(OptionMatcher SourceConnectionPropMatcher,
                                                    OptionMatcher DestinationConnectionPropMatcher,
                                                    IMatcher DestinationTableNamePropMatcher,
                                                    OptionMatcher DataFileTypePropMatcher,
                                                    OptionMatcher FieldTerminatorPropMatcher,
                                                    OptionMatcher RowTerminatorPropMatcher,
                                                    OptionMatcher FirstRowPropMatcher,
                                                    OptionMatcher LastRowPropMatcher,
                                                    OptionMatcher MaximumErrorsPropMatcher,
                                                    OptionMatcher BatchSizePropMatcher,
                                                    OptionMatcher CheckConstraintsPropMatcher,
                                                    OptionMatcher KeepNullsPropMatcher,
                                                    OptionMatcher KeepIdentityPropMatcher,
                                                    OptionMatcher TableLockPropMatcher,
                                                    OptionMatcher FireTriggersPropMatcher,
                                                    OptionMatcher SortedDataPropMatcher,
                                                    OptionMatcher FormatFilePropMatcher,
                                                    OptionMatcher CodePagePropMatcher)
            {
                // The parameters carry the same names as the fields, so the this qualifier is what
                // makes each line write to the field rather than assign the parameter to itself.
                // There is no null check, so a null argument is stored as given.
                this.SourceConnectionPropMatcher = SourceConnectionPropMatcher;
                this.DestinationConnectionPropMatcher = DestinationConnectionPropMatcher;
                // The table name matcher is stored without being wrapped or converted, matching
                // its broader IMatcher field type.
                this.DestinationTableNamePropMatcher = DestinationTableNamePropMatcher;
                this.DataFileTypePropMatcher = DataFileTypePropMatcher;
                this.FieldTerminatorPropMatcher = FieldTerminatorPropMatcher;
                this.RowTerminatorPropMatcher = RowTerminatorPropMatcher;
                this.FirstRowPropMatcher = FirstRowPropMatcher;
                this.LastRowPropMatcher = LastRowPropMatcher;
                this.MaximumErrorsPropMatcher = MaximumErrorsPropMatcher;
                this.BatchSizePropMatcher = BatchSizePropMatcher;
                // The five flags, from check constraints through fire triggers, are stored as
                // independent matchers, so none of them depends on another having matched.
                this.CheckConstraintsPropMatcher = CheckConstraintsPropMatcher;
                this.KeepNullsPropMatcher = KeepNullsPropMatcher;
                this.KeepIdentityPropMatcher = KeepIdentityPropMatcher;
                this.TableLockPropMatcher = TableLockPropMatcher;
                this.FireTriggersPropMatcher = FireTriggersPropMatcher;
                this.SortedDataPropMatcher = SortedDataPropMatcher;
                this.FormatFilePropMatcher = FormatFilePropMatcher;
                // The code page matcher is assigned last, but the assignment order has no effect
                // because each line writes a distinct field.
                this.CodePagePropMatcher = CodePagePropMatcher;
            }
        }
    }
}
