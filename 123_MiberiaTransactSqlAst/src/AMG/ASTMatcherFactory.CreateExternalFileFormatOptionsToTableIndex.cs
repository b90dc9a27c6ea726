/*
 * Constructs matcher objects for T-SQL syntax nodes: external file formats and table options,
 * full-text catalogs, index creation, logins, partition functions and schemes, procedure headers
 * and options, column options and constraints, and table indexes. Every method takes one matcher
 * per property of its node, forwards them unchanged and in declared order to the class of the same
 * name (without the Create prefix) nested in MatcherProcessor, and returns the new object typed as
 * IMatcher. Callers build nested matchers by passing one method's result as an argument to
 * another. Every method is virtual, so a derived factory can override one method and leave the
 * others unchanged.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Transact.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// The items property is matched as a sequence, so this argument is an ISeqMatcher over
        /// TSqlFileFormatOptionItem rather than a plain IMatcher, and its element type must agree
        /// with the node's item type.
        /// </summary>
        public virtual IMatcher CreateTSqlExternalFileFormatOptionsMatcher(ISeqMatcher<TSqlFileFormatOptionItem> ItemsPropMatcher){
            return new MatcherProcessor.TSqlExternalFileFormatOptionsMatcher(ItemsPropMatcher) ;
        }

        /// <summary>
        /// The value is typed ChoiceMatcher, the only parameter of that type here. An IMatcher
        /// returned by another method in this class cannot be passed in unless it is first turned
        /// into a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlExternalFileFormatTypeMatcher(ChoiceMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlExternalFileFormatTypeMatcher(ValuePropMatcher) ;
        }

        /// <summary>
        /// Both arguments are plain IMatcher, forwarded name first and value second. Because the
        /// types are the same, swapping them at a call site still compiles and only shows up as
        /// wrong matches.
        /// </summary>
        public virtual IMatcher CreateTSqlFileFormatOptionItemMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlFileFormatOptionItemMatcher(NamePropMatcher, ValuePropMatcher) ;
        }

        /// <summary>
        /// This method and the four that follow have the same shape: one IMatcher for the Value
        /// property, passed straight to the matching MatcherProcessor class with no checks in
        /// between.
        /// </summary>
        public virtual IMatcher CreateTSqlTableOptionDataSourceMatcher(IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlTableOptionDataSourceMatcher(ValuePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlTableOptionExternalLocationMatcher(IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlTableOptionExternalLocationMatcher(ValuePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlTableOptionFileFormatMatcher(IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlTableOptionFileFormatMatcher(ValuePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlTableOptionRejectTypeMatcher(IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlTableOptionRejectTypeMatcher(ValuePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlTableOptionRejectValueMatcher(IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlTableOptionRejectValueMatcher(ValuePropMatcher) ;
        }

        /// <summary>
        /// The name is a plain IMatcher, and the five clause matchers are all OptionMatcher in the
        /// order filegroup, path, accent sensitivity, as default, authorization. Since adjacent
        /// parameters share a type, reordering them here or in the constructor still compiles but
        /// sends each matcher to the wrong property.
        /// </summary>
        public virtual IMatcher CreateTSqlCreateFulltextCatalogMatcher(IMatcher NamePropMatcher, OptionMatcher FilegroupPropMatcher, OptionMatcher PathPropMatcher, OptionMatcher AccentSensitivityPropMatcher, OptionMatcher AsDefaultPropMatcher, OptionMatcher AuthorizationPropMatcher){
            return new MatcherProcessor.TSqlCreateFulltextCatalogMatcher(NamePropMatcher, FilegroupPropMatcher, PathPropMatcher, AccentSensitivityPropMatcher, AsDefaultPropMatcher, AuthorizationPropMatcher) ;
        }

        /// <summary>
        /// The single OnOff matcher is forwarded unchanged. Whether it accepts only ON or OFF is
        /// decided by the matcher the caller supplies, not by this method.
        /// </summary>
        public virtual IMatcher CreateTSqlFulltextCatalogAccentSensitivityMatcher(IMatcher OnOffPropMatcher){
            return new MatcherProcessor.TSqlFulltextCatalogAccentSensitivityMatcher(OnOffPropMatcher) ;
        }

        /// <summary>
        /// This method takes no sub-matchers. The new expression gives a fresh instance on every
        /// call, so callers never share one object between trees.
        /// </summary>
        public virtual IMatcher CreateTSqlFulltextCatalogAsDefaultMatcher(){
            return new MatcherProcessor.TSqlFulltextCatalogAsDefaultMatcher() ;
        }

        /// <summary>
        /// Forwards only the filegroup name matcher, with no option wrapper.
        /// </summary>
        public virtual IMatcher CreateTSqlFulltextCatalogFilegroupMatcher(IMatcher FilegroupNamePropMatcher){
            return new MatcherProcessor.TSqlFulltextCatalogFilegroupMatcher(FilegroupNamePropMatcher) ;
        }

        /// <summary>
        /// Forwards only the root path matcher, with no option wrapper.
        /// </summary>
        public virtual IMatcher CreateTSqlFulltextCatalogPathMatcher(IMatcher RootPathPropMatcher){
            return new MatcherProcessor.TSqlFulltextCatalogPathMatcher(RootPathPropMatcher) ;
        }

        /// <summary>
        /// The keyword matcher is any IMatcher, so the compiler does not check that it fits a
        /// keyword node. That check happens only when the built matcher runs.
        /// </summary>
        public virtual IMatcher CreateTSqlInlineOptionMatcher(IMatcher KeywordPropMatcher){
            return new MatcherProcessor.TSqlInlineOptionMatcher(KeywordPropMatcher) ;
        }

        /// <summary>
        /// Six arguments: four OptionMatcher, then the index definition as the only plain IMatcher,
        /// then index options matched as a sequence of ISqlCreateIndexOption. The constructor
        /// receives them in exactly this order.
        /// </summary>
        public virtual IMatcher CreateTSqlCreateIndexMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher ClusteredNonClusteredPropMatcher, OptionMatcher ColumnstorePropMatcher, OptionMatcher IndexNamePropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher){
            return new MatcherProcessor.TSqlCreateIndexMatcher(PropertiesPropMatcher, ClusteredNonClusteredPropMatcher, ColumnstorePropMatcher, IndexNamePropMatcher, IndexDefinitionPropMatcher, IndexOptionPropMatcher) ;
        }

        /// <summary>
        /// Three OptionMatcher arguments of the same type, passed as primary, XML, spatial. A
        /// swapped call site compiles unnoticed.
        /// </summary>
        public virtual IMatcher CreateTSqlCreateIndexKindMatcher(OptionMatcher PrimaryPropMatcher, OptionMatcher XmlPropMatcher, OptionMatcher SpatialPropMatcher){
            return new MatcherProcessor.TSqlCreateIndexKindMatcher(PrimaryPropMatcher, XmlPropMatcher, SpatialPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlIncludeColumnsMatcher(IMatcher ColumnNameListPropMatcher){
            return new MatcherProcessor.TSqlIncludeColumnsMatcher(ColumnNameListPropMatcher) ;
        }

        /// <summary>
        /// Seven arguments in which the name is the only plain IMatcher. Every other clause matcher
        /// is an OptionMatcher, so the order written here is the only thing that binds each one to
        /// its property.
        /// </summary>
        public virtual IMatcher CreateTSqlIndexUsingClauseMatcher(OptionMatcher XmlPropMatcher, OptionMatcher IndexPropMatcher, IMatcher NamePropMatcher, OptionMatcher ForPropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher PathPropMatcher, OptionMatcher PropertyPropMatcher){
            return new MatcherProcessor.TSqlIndexUsingClauseMatcher(XmlPropMatcher, IndexPropMatcher, NamePropMatcher, ForPropMatcher, ValuePropMatcher, PathPropMatcher, PropertyPropMatcher) ;
        }

        /// <summary>
        /// Forwards the login name matcher plus the WITH option and external provider option
        /// matchers, in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlCreateLoginStatementMatcher(IMatcher LoginNamePropMatcher, OptionMatcher WithOptionPropMatcher, OptionMatcher ExternalProviderPropMatcher){
            return new MatcherProcessor.TSqlCreateLoginStatementMatcher(LoginNamePropMatcher, WithOptionPropMatcher, ExternalProviderPropMatcher) ;
        }

        /// <summary>
        /// Boundary values are matched as a sequence of SqlExpr, so the caller gives one
        /// ISeqMatcher for the whole list rather than one matcher per value.
        /// </summary>
        public virtual IMatcher CreateTSqlCreatePartitionFunctionMatcher(IMatcher NamePropMatcher, IMatcher ParameterTypePropMatcher, OptionMatcher LeftRightPropMatcher, ISeqMatcher<SqlExpr> BoundaryValuesPropMatcher){
            return new MatcherProcessor.TSqlCreatePartitionFunctionMatcher(NamePropMatcher, ParameterTypePropMatcher, LeftRightPropMatcher, BoundaryValuesPropMatcher) ;
        }

        /// <summary>
        /// File groups are matched as a sequence of SqlName, while the scheme name and function
        /// name are single IMatcher arguments.
        /// </summary>
        public virtual IMatcher CreateTSqlCreatePartitionSchemeMatcher(IMatcher NamePropMatcher, IMatcher FunctionNamePropMatcher, OptionMatcher AllPropMatcher, ISeqMatcher<SqlName> FileGroupsPropMatcher){
            return new MatcherProcessor.TSqlCreatePartitionSchemeMatcher(NamePropMatcher, FunctionNamePropMatcher, AllPropMatcher, FileGroupsPropMatcher) ;
        }

        /// <summary>
        /// Start options come first as a sequence of SqlStartOption, followed by the procedure
        /// keyword matcher and the optional semicolon and number matchers.
        /// </summary>
        public virtual IMatcher CreateTSqlCreateProcedureStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, IMatcher ProcedureOrProcPropMatcher, OptionMatcher SemicolonPropMatcher, OptionMatcher NumberPropMatcher){
            return new MatcherProcessor.TSqlCreateProcedureStartMatcher(StartOptionsPropMatcher, ProcedureOrProcPropMatcher, SemicolonPropMatcher, NumberPropMatcher) ;
        }

        /// <summary>
        /// This method takes no sub-matchers and returns a new instance on every call, like the
        /// other parameterless methods here.
        /// </summary>
        public virtual IMatcher CreateTSqlEncryptionOptionMatcher(){
            return new MatcherProcessor.TSqlEncryptionOptionMatcher() ;
        }

        /// <summary>
        /// Forwards the execute matcher and the clause matcher as two separate required IMatcher
        /// arguments.
        /// </summary>
        public virtual IMatcher CreateTSqlExecuteOptionMatcher(IMatcher ExecutePropMatcher, IMatcher ClausePropMatcher){
            return new MatcherProcessor.TSqlExecuteOptionMatcher(ExecutePropMatcher, ClausePropMatcher) ;
        }

        /// <summary>
        /// Forwards only the fully qualified name matcher.
        /// </summary>
        public virtual IMatcher CreateTSqlExternalNameOptionMatcher(IMatcher FullyQualifiedNamePropMatcher){
            return new MatcherProcessor.TSqlExternalNameOptionMatcher(FullyQualifiedNamePropMatcher) ;
        }

        /// <summary>
        /// This method takes no arguments. It is distinct from
        /// CreateTSqlNotForReplicationOptionMatcher, which builds a different MatcherProcessor
        /// class.
        /// </summary>
        public virtual IMatcher CreateTSqlForReplicationClauseMatcher(){
            return new MatcherProcessor.TSqlForReplicationClauseMatcher() ;
        }

        /// <summary>
        /// This method takes no arguments and returns a new matcher object on every call.
        /// </summary>
        public virtual IMatcher CreateTSqlNativeCompilationOptionMatcher(){
            return new MatcherProcessor.TSqlNativeCompilationOptionMatcher() ;
        }

        /// <summary>
        /// Eight arguments, in which the data type is the only plain IMatcher and the other seven
        /// are OptionMatcher. Keeping the order name, AS, type, varying, default, null clause,
        /// output, readonly in step with the constructor is what keeps each property matched.
        /// </summary>
        public virtual IMatcher CreateTSqlProcedureParameterMatcher(OptionMatcher NamePropMatcher, OptionMatcher AasPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher VaryingPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher NullClausePropMatcher, OptionMatcher OutOrOutputPropMatcher, OptionMatcher ReadonlyPropMatcher){
            return new MatcherProcessor.TSqlProcedureParameterMatcher(NamePropMatcher, AasPropMatcher, DataTypePropMatcher, VaryingPropMatcher, DefaultPropMatcher, NullClausePropMatcher, OutOrOutputPropMatcher, ReadonlyPropMatcher) ;
        }

        /// <summary>
        /// This method takes no arguments and returns a new matcher object on every call.
        /// </summary>
        public virtual IMatcher CreateTSqlRecompileOptionMatcher(){
            return new MatcherProcessor.TSqlRecompileOptionMatcher() ;
        }

        /// <summary>
        /// This method takes no arguments and returns a new matcher object on every call.
        /// </summary>
        public virtual IMatcher CreateTSqlSchemaBindingOptionMatcher(){
            return new MatcherProcessor.TSqlSchemaBindingOptionMatcher() ;
        }

        /// <summary>
        /// Procedure options are matched as one sequence whose element type is
        /// ISqlRoutineCharacteristic.
        /// </summary>
        public virtual IMatcher CreateTSqlWithProcedureOptionMatcher(ISeqMatcher<ISqlRoutineCharacteristic> ProcedureOptionPropMatcher){
            return new MatcherProcessor.TSqlWithProcedureOptionMatcher(ProcedureOptionPropMatcher) ;
        }

        /// <summary>
        /// Forwards only the matcher for the computed column expression.
        /// </summary>
        public virtual IMatcher CreateTSqlAsExpressionColumnOptionMatcher(IMatcher ComputedColumnExprPropMatcher){
            return new MatcherProcessor.TSqlAsExpressionColumnOptionMatcher(ComputedColumnExprPropMatcher) ;
        }

        /// <summary>
        /// All three arguments are OptionMatcher: name definition, NOT FOR REPLICATION, and body.
        /// </summary>
        public virtual IMatcher CreateTSqlCheckColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher NotForReplicationPropMatcher, OptionMatcher BodyPropMatcher){
            return new MatcherProcessor.TSqlCheckColumnConstraintMatcher(NameDefinitionPropMatcher, NotForReplicationPropMatcher, BodyPropMatcher) ;
        }

        /// <summary>
        /// Three required IMatcher arguments, for the column, the encryption type and the
        /// algorithm, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlColumnEncryptedOptionMatcher(IMatcher ColumnEqualsPropMatcher, IMatcher EncryptionEqualsPropMatcher, IMatcher AlgorithmEqualsPropMatcher){
            return new MatcherProcessor.TSqlColumnEncryptedOptionMatcher(ColumnEqualsPropMatcher, EncryptionEqualsPropMatcher, AlgorithmEqualsPropMatcher) ;
        }

        /// <summary>
        /// The index name is required. The keyword, WITH, value and filestream matchers are
        /// OptionMatcher arguments that follow it.
        /// </summary>
        public virtual IMatcher CreateTSqlColumnIndexMatcher(IMatcher IndexNamePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher WithIndexPropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher FileStreamNodePropMatcher){
            return new MatcherProcessor.TSqlColumnIndexMatcher(IndexNamePropMatcher, KeywordPropMatcher, WithIndexPropMatcher, ValuePropMatcher, FileStreamNodePropMatcher) ;
        }

        /// <summary>
        /// All six arguments are OptionMatcher, running from WITH through the parentheses and mask
        /// function. Only the position of each argument tells the constructor which property it
        /// matches.
        /// </summary>
        public virtual IMatcher CreateTSqlColumnMaskedOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher FunctionPropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher MaskFunctionPropMatcher, OptionMatcher RparPropMatcher){
            return new MatcherProcessor.TSqlColumnMaskedOptionMatcher(WithPropMatcher, LparPropMatcher, FunctionPropMatcher, EqualPropMatcher, MaskFunctionPropMatcher, RparPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlColumnOptionKeywordMatcher(IMatcher KeywordPropMatcher){
            return new MatcherProcessor.TSqlColumnOptionKeywordMatcher(KeywordPropMatcher) ;
        }

        /// <summary>
        /// The keyword matcher is required and the ON PARTITIONS matcher is an OptionMatcher. Its
        /// argument could come from CreateTSqlOnPartitionsMatcher, but the compiler does not
        /// require that.
        /// </summary>
        public virtual IMatcher CreateTSqlDataCompressionMatcher(IMatcher KeywordPropMatcher, OptionMatcher OnPartitionsPropMatcher){
            return new MatcherProcessor.TSqlDataCompressionMatcher(KeywordPropMatcher, OnPartitionsPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlEncryptionTypeEqualsMatcher(IMatcher KeywordPropMatcher){
            return new MatcherProcessor.TSqlEncryptionTypeEqualsMatcher(KeywordPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlFileStreamOnMatcher(IMatcher FilestreamValuePropMatcher){
            return new MatcherProcessor.TSqlFileStreamOnMatcher(FilestreamValuePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlFillFactorMatcher(IMatcher FillfactorValuePropMatcher){
            return new MatcherProcessor.TSqlFillFactorMatcher(FillfactorValuePropMatcher) ;
        }

        /// <summary>
        /// The keyword matcher is required and the hidden marker is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlGeneratedAsRowMatcher(IMatcher KeywordPropMatcher, OptionMatcher HiddenPropMatcher){
            return new MatcherProcessor.TSqlGeneratedAsRowMatcher(KeywordPropMatcher, HiddenPropMatcher) ;
        }

        /// <summary>
        /// The delay matcher is required and the minutes unit is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlIndexOptionCompressionDelayMatcher(IMatcher DelayPropMatcher, OptionMatcher MinutesPropMatcher){
            return new MatcherProcessor.TSqlIndexOptionCompressionDelayMatcher(DelayPropMatcher, MinutesPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlIndexOptionDataCompressionMatcher(IMatcher DataCompressionPropMatcher){
            return new MatcherProcessor.TSqlIndexOptionDataCompressionMatcher(DataCompressionPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlIndexOptionFillfactorMatcher(IMatcher FillfactorPropMatcher){
            return new MatcherProcessor.TSqlIndexOptionFillfactorMatcher(FillfactorPropMatcher) ;
        }

        /// <summary>
        /// Two required IMatcher arguments: the option name first, then the ON/OFF keyword.
        /// </summary>
        public virtual IMatcher CreateTSqlIndexOptionOnOffMatcher(IMatcher IndexOptionPropMatcher, IMatcher KeywordOnOffPropMatcher){
            return new MatcherProcessor.TSqlIndexOptionOnOffMatcher(IndexOptionPropMatcher, KeywordOnOffPropMatcher) ;
        }

        /// <summary>
        /// Two required IMatcher arguments: the option name first, then a single value. The list
        /// form is CreateTSqlIndexOptionValueListMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlIndexOptionValueMatcher(IMatcher IndexOptionPropMatcher, IMatcher ValuePropMatcher){
            return new MatcherProcessor.TSqlIndexOptionValueMatcher(IndexOptionPropMatcher, ValuePropMatcher) ;
        }

        /// <summary>
        /// Values are matched as a sequence of SqlExpr, the list counterpart of
        /// CreateTSqlIndexOptionValueMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlIndexOptionValueListMatcher(IMatcher IndexOptionPropMatcher, ISeqMatcher<SqlExpr> ValuesPropMatcher){
            return new MatcherProcessor.TSqlIndexOptionValueListMatcher(IndexOptionPropMatcher, ValuesPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlIndexOptionXMLCompressionMatcher(IMatcher XMLCompressionPropMatcher){
            return new MatcherProcessor.TSqlIndexOptionXMLCompressionMatcher(XMLCompressionPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlMaxdopIndexOptionMatcher(IMatcher ParallelismDegreePropMatcher){
            return new MatcherProcessor.TSqlMaxdopIndexOptionMatcher(ParallelismDegreePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlMaxDurationOptionMatcher(IMatcher TimePropMatcher, OptionMatcher MinutesPropMatcher){
            return new MatcherProcessor.TSqlMaxDurationOptionMatcher(TimePropMatcher, MinutesPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlMoveToIndexOptionMatcher(IMatcher TargetPropMatcher){
            return new MatcherProcessor.TSqlMoveToIndexOptionMatcher(TargetPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlNotForReplicationOptionMatcher(){
            return new MatcherProcessor.TSqlNotForReplicationOptionMatcher() ;
        }

        public virtual IMatcher CreateTSqlOnFileGroupDefaultMatcher(IMatcher FileGroupOrDefaultPropMatcher){
            return new MatcherProcessor.TSqlOnFileGroupDefaultMatcher(FileGroupOrDefaultPropMatcher) ;
        }

        /// <summary>
        /// The ON/OFF matcher is required. The parentheses and the wait-at-low-priority matcher are
        /// three OptionMatcher arguments, passed in source order.
        /// </summary>
        public virtual IMatcher CreateTSqlOnlineIndexOptionMatcher(IMatcher OnOffPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher WaitAtLowPriorityPropMatcher, OptionMatcher RparPropMatcher){
            return new MatcherProcessor.TSqlOnlineIndexOptionMatcher(OnOffPropMatcher, LparPropMatcher, WaitAtLowPriorityPropMatcher, RparPropMatcher) ;
        }

        /// <summary>
        /// Partitions are matched as one sequence of TSqlPartitionsItem. Each item has its own
        /// matcher type, built by CreateTSqlPartitionsItemMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlOnPartitionsMatcher(ISeqMatcher<TSqlPartitionsItem> PartitionsValuePropMatcher){
            return new MatcherProcessor.TSqlOnPartitionsMatcher(PartitionsValuePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlOnPartitionSchemaMatcher(IMatcher PartitionSchemaNamePropMatcher, IMatcher PartitionColumnNamePropMatcher){
            return new MatcherProcessor.TSqlOnPartitionSchemaMatcher(PartitionSchemaNamePropMatcher, PartitionColumnNamePropMatcher) ;
        }

        /// <summary>
        /// The first expression is required. The TO keyword and the second expression are
        /// OptionMatcher arguments.
        /// </summary>
        public virtual IMatcher CreateTSqlPartitionsItemMatcher(IMatcher PartitionExprPropMatcher, OptionMatcher ToPropMatcher, OptionMatcher PartitionExpr2PropMatcher){
            return new MatcherProcessor.TSqlPartitionsItemMatcher(PartitionExprPropMatcher, ToPropMatcher, PartitionExpr2PropMatcher) ;
        }

        public virtual IMatcher CreateTSqlPersistedColumnOptionMatcher(OptionMatcher NotNullClausePropMatcher){
            return new MatcherProcessor.TSqlPersistedColumnOptionMatcher(NotNullClausePropMatcher) ;
        }

        /// <summary>
        /// Six arguments, in which UNIQUE is the only required IMatcher. The rest are
        /// OptionMatcher, ending with the column name list.
        /// </summary>
        public virtual IMatcher CreateTSqlUniqueColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher WithNodePropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher ColumnNameListPropMatcher){
            return new MatcherProcessor.TSqlUniqueColumnConstraintMatcher(NameDefinitionPropMatcher, UniquePropMatcher, KeywordPropMatcher, WithNodePropMatcher, ValuePropMatcher, ColumnNameListPropMatcher) ;
        }

        /// <summary>
        /// The name definition is an OptionMatcher, while UNIQUE and the hash clause are required
        /// IMatcher arguments.
        /// </summary>
        public virtual IMatcher CreateTSqlUniqueIndexColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher, IMatcher HashClausePropMatcher){
            return new MatcherProcessor.TSqlUniqueIndexColumnConstraintMatcher(NameDefinitionPropMatcher, UniquePropMatcher, HashClausePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlWithFillFactorMatcher(IMatcher FillfactorPropMatcher){
            return new MatcherProcessor.TSqlWithFillFactorMatcher(FillfactorPropMatcher) ;
        }

        /// <summary>
        /// Index options are matched as a sequence of TSqlIndexOption.
        /// </summary>
        public virtual IMatcher CreateTSqlWithIndexOptionMatcher(ISeqMatcher<TSqlIndexOption> IndexOptionPropMatcher){
            return new MatcherProcessor.TSqlWithIndexOptionMatcher(IndexOptionPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlXMLCompressionMatcher(IMatcher OnOffPropMatcher, OptionMatcher OnPartitionsPropMatcher){
            return new MatcherProcessor.TSqlXMLCompressionMatcher(OnOffPropMatcher, OnPartitionsPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlColumnSetDefinitionMatcher(IMatcher ColumnSetNamePropMatcher){
            return new MatcherProcessor.TSqlColumnSetDefinitionMatcher(ColumnSetNamePropMatcher) ;
        }

        public virtual IMatcher CreateTSqlFileStreamOnOptionMatcher(IMatcher FileStreamOnPropMatcher){
            return new MatcherProcessor.TSqlFileStreamOnOptionMatcher(FileStreamOnPropMatcher) ;
        }

        public virtual IMatcher CreateTSqlTextImageOnMatcher(IMatcher FileGroupOrDefaultPropMatcher){
            return new MatcherProcessor.TSqlTextImageOnMatcher(FileGroupOrDefaultPropMatcher) ;
        }

        /// <summary>
        /// Table options are matched as a sequence of ISqlCreateTableOption.
        /// </summary>
        public virtual IMatcher CreateTSqlWithTableOptionMatcher(ISeqMatcher<ISqlCreateTableOption> TableOptionPropMatcher){
            return new MatcherProcessor.TSqlWithTableOptionMatcher(TableOptionPropMatcher) ;
        }

        /// <summary>
        /// This is the largest method here, with ten arguments. The only required IMatcher is the
        /// index name, and the column list in sixth place is a sequence of SqlColumnNameElement.
        /// The other eight are OptionMatcher, so any change to the constructor's parameter order
        /// must be copied here exactly, or matchers of the same type silently move to the wrong
        /// property.
        /// </summary>
        public virtual IMatcher CreateTSqlTableIndexMatcher(IMatcher IndexNamePropMatcher, OptionMatcher UniquePropMatcher, OptionMatcher ClusteredNonClusteredPropMatcher, OptionMatcher ColumnstorePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> TableIndexSequencePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher WithIndexOptionPropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher FileStreamOnPropMatcher){
            return new MatcherProcessor.TSqlTableIndexMatcher(IndexNamePropMatcher, UniquePropMatcher, ClusteredNonClusteredPropMatcher, ColumnstorePropMatcher, LparPropMatcher, TableIndexSequencePropMatcher, RparPropMatcher, WithIndexOptionPropMatcher, ValuePropMatcher, FileStreamOnPropMatcher) ;
        }
    }
}
