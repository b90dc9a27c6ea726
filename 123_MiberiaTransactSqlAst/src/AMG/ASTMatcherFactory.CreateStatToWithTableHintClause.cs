/*
 * Builds matcher objects for T-SQL syntax tree node kinds, with one factory method for each node
 * kind. Each method takes the matchers for that node's properties and passes them unchanged, in
 * parameter order, to the constructor of the matching MatcherProcessor nested class. It returns
 * the result typed only as IMatcher. The factory keeps no state: every call allocates a new
 * matcher, and nothing is checked or cached here. Because every method is virtual, a derived
 * factory can change how one node kind is matched while callers keep calling the same Create
 * method. Nullable reference warnings are off for this file, so passing null arguments compiles
 * without diagnostics.
 */
#nullable disable
#region using directives
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast.AMG;
using Miberia.Transact.Sql.Ast;
#endregion



namespace Miberia.Transact.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
	{
		/// <summary>
		/// The concrete TSqlStatMatcher is hidden behind IMatcher, so a caller that needs anything
		/// beyond the IMatcher members must cast the result back.
		/// </summary>
		public virtual IMatcher CreateTSqlStatMatcher( IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher){
			return new MatcherProcessor.TSqlStatMatcher( StatPropMatcher, SemicolonPropMatcher);
	   }
		public virtual IMatcher CreateTSqlTableHintLimitedMatcher( OptionMatcher CommaPropMatcher, IMatcher HintPropMatcher){
			return new MatcherProcessor.TSqlTableHintLimitedMatcher( CommaPropMatcher, HintPropMatcher);
	   }
		/// <summary>
		/// The element type of an ISeqMatcher parameter differs from method to method:
		/// SqlParenthesizedExpr here, SqlExpr for the throw and with-sequence methods,
		/// ISqlStatement for try/catch. A sequence matcher passed in has to match the element type
		/// that method declares.
		/// </summary>
		public virtual IMatcher CreateTSqlTableValueConstructorMatcher( ISeqMatcher<SqlParenthesizedExpr> ExpressionListPropMatcher){
			return new MatcherProcessor.TSqlTableValueConstructorMatcher( ExpressionListPropMatcher);
	   }
		public virtual IMatcher CreateTSqlTableValueConstructorTableFactorMatcher( IMatcher TableValueConstructorPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher){
			return new MatcherProcessor.TSqlTableValueConstructorTableFactorMatcher( TableValueConstructorPropMatcher, OptionsPropMatcher);
	   }
		public virtual IMatcher CreateTSqlThrowStatementMatcher( ISeqMatcher<SqlExpr> ExprSequencePropMatcher){
			return new MatcherProcessor.TSqlThrowStatementMatcher( ExprSequencePropMatcher);
	   }
		public virtual IMatcher CreateTSqlTopClauseMatcher( IMatcher ExpressionPropMatcher, OptionMatcher PercentPropMatcher, OptionMatcher WithTiesPropMatcher){
			return new MatcherProcessor.TSqlTopClauseMatcher( ExpressionPropMatcher, PercentPropMatcher, WithTiesPropMatcher);
	   }
		public virtual IMatcher CreateTSqlTransactionIsolationLevelMatcher( IMatcher TransactionPropMatcher){
			return new MatcherProcessor.TSqlTransactionIsolationLevelMatcher( TransactionPropMatcher);
	   }
		/// <summary>
		/// Parameterless creators still allocate on every call. Two results built the same way are
		/// distinct objects, so comparing them by reference tells them apart.
		/// </summary>
		public virtual IMatcher CreateTSqlTransactionIsolationLevelSnapshotMatcher(){
			return new MatcherProcessor.TSqlTransactionIsolationLevelSnapshotMatcher();
	   }
		/// <summary>
		/// Both arguments have the same type, ISeqMatcher&lt;ISqlStatement&gt;, so passing them in
		/// swapped order compiles. The try and catch matchers would then be attached to the wrong
		/// properties.
		/// </summary>
		public virtual IMatcher CreateTSqlTryCatchStatementMatcher( ISeqMatcher<ISqlStatement> TryStatementPropMatcher, ISeqMatcher<ISqlStatement> CatchStatementPropMatcher){
			return new MatcherProcessor.TSqlTryCatchStatementMatcher( TryStatementPropMatcher, CatchStatementPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateTableValuedFunctionCallMatcher( IMatcher TableValuedPropMatcher, OptionMatcher AsCorrelationNamePropMatcher){
			return new MatcherProcessor.TSqlUpdateTableValuedFunctionCallMatcher( TableValuedPropMatcher, AsCorrelationNamePropMatcher);
	   }
		/// <summary>
		/// Six matchers are forwarded positionally. InsertOffsetPropMatcher and
		/// DeleteLengthPropMatcher are both ChoiceMatcher, and four others are OptionMatcher, so
		/// the compiler cannot catch a reordering among arguments of the same type.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdatetextMatcher( OptionMatcher BulkPropMatcher, IMatcher ColumnPointerPropMatcher, ChoiceMatcher InsertOffsetPropMatcher, ChoiceMatcher DeleteLengthPropMatcher, OptionMatcher WithLogPropMatcher, OptionMatcher DataPropMatcher){
			return new MatcherProcessor.TSqlUpdatetextMatcher( BulkPropMatcher, ColumnPointerPropMatcher, InsertOffsetPropMatcher, DeleteLengthPropMatcher, WithLogPropMatcher, DataPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUseStatementMatcher( IMatcher NamePropMatcher){
			return new MatcherProcessor.TSqlUseStatementMatcher( NamePropMatcher);
	   }
		public virtual IMatcher CreateTSqlVariableFactorMatcher( IMatcher VariablePropMatcher, OptionMatcher ArgumentListPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher){
			return new MatcherProcessor.TSqlVariableFactorMatcher( VariablePropMatcher, ArgumentListPropMatcher, OptionsPropMatcher);
	   }
		public virtual IMatcher CreateTSqlWithExprSequenceMatcher( ISeqMatcher<SqlExpr> ExprSequencePropMatcher){
			return new MatcherProcessor.TSqlWithExprSequenceMatcher( ExprSequencePropMatcher);
	   }
		public virtual IMatcher CreateTSqlWithLogMatcher(){
			return new MatcherProcessor.TSqlWithLogMatcher();
	   }
		public virtual IMatcher CreateTSqlWithMergeHintMatcher( IMatcher MergeHintPropMatcher){
			return new MatcherProcessor.TSqlWithMergeHintMatcher( MergeHintPropMatcher);
	   }
		public virtual IMatcher CreateTSqlWithNoDependentsMatcher(){
			return new MatcherProcessor.TSqlWithNoDependentsMatcher();
	   }
		public virtual IMatcher CreateTSqlWithPartitionsClauseMatcher( ISeqMatcher<TSqlPartitionsItem> ExpressionSequencePropMatcher){
			return new MatcherProcessor.TSqlWithPartitionsClauseMatcher( ExpressionSequencePropMatcher);
	   }
		public virtual IMatcher CreateTSqlXmlNameSpaceCTEMatcher( IMatcher XmlNamespacesDeclarationPropMatcher){
			return new MatcherProcessor.TSqlXmlNameSpaceCTEMatcher( XmlNamespacesDeclarationPropMatcher);
	   }
		/// <summary>
		/// LbracketPropMatcher, RbracketPropMatcher and OffsetPropMatcher all share the
		/// OptionMatcher type. Only their position relative to AliasPropMatcher tells them apart
		/// when the constructor receives them.
		/// </summary>
		public virtual IMatcher CreateTSqlDateTimesMatcher( OptionMatcher LbracketPropMatcher, IMatcher AliasPropMatcher, OptionMatcher RbracketPropMatcher, OptionMatcher OffsetPropMatcher){
			return new MatcherProcessor.TSqlDateTimesMatcher( LbracketPropMatcher, AliasPropMatcher, RbracketPropMatcher, OffsetPropMatcher);
	   }
		public virtual IMatcher CreateTSqlDateTimeTypeMatcher( IMatcher DateTimePropMatcher){
			return new MatcherProcessor.TSqlDateTimeTypeMatcher( DateTimePropMatcher);
	   }
		/// <summary>
		/// Five of the six parameters are OptionMatcher; only the fourth, TypeAliasPropMatcher, is
		/// a plain IMatcher. Any change to the constructor's order must be mirrored here, or the
		/// matchers shift silently onto other properties.
		/// </summary>
		public virtual IMatcher CreateTSqlSimpleDataTypeMatcher( OptionMatcher SchemaNamePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher LbracketPropMatcher, IMatcher TypeAliasPropMatcher, OptionMatcher RbracketPropMatcher, OptionMatcher DataTypeSizePropMatcher){
			return new MatcherProcessor.TSqlSimpleDataTypeMatcher( SchemaNamePropMatcher, DotPropMatcher, LbracketPropMatcher, TypeAliasPropMatcher, RbracketPropMatcher, DataTypeSizePropMatcher);
	   }
		public virtual IMatcher CreateTSqlUserDefinedTypeMatcher( IMatcher TypeNamePropMatcher){
			return new MatcherProcessor.TSqlUserDefinedTypeMatcher( TypeNamePropMatcher);
	   }
		public virtual IMatcher CreateTSqlXmlTypeMatcher( OptionMatcher LbracketPropMatcher, IMatcher TypeAliasPropMatcher, OptionMatcher RbracketPropMatcher, OptionMatcher SchemaPropMatcher, IMatcher XmlSchemaCollectionPropMatcher){
			return new MatcherProcessor.TSqlXmlTypeMatcher( LbracketPropMatcher, TypeAliasPropMatcher, RbracketPropMatcher, SchemaPropMatcher, XmlSchemaCollectionPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateSetArgumentElementMatcher( IMatcher NamePropMatcher, IMatcher ArgumentPropMatcher){
			return new MatcherProcessor.TSqlUpdateSetArgumentElementMatcher( NamePropMatcher, ArgumentPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateSetExprElementMatcher( IMatcher NamePropMatcher, IMatcher AssignmentOperatorPropMatcher, IMatcher ExprPropMatcher){
			return new MatcherProcessor.TSqlUpdateSetExprElementMatcher( NamePropMatcher, AssignmentOperatorPropMatcher, ExprPropMatcher);
	   }
		/// <summary>
		/// This method mixes three kinds of argument: single IMatcher values, an OptionMatcher for
		/// the top clause, and two sequence matchers with different element types. Those are
		/// ISqlUpdateTarget for targets and SqlUpdateOption for options, and each sequence matcher
		/// must be built for its own element type.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdateStatementMatcher( IMatcher UpdateStartPropMatcher, OptionMatcher TopClausePropMatcher, ISeqMatcher<ISqlUpdateTarget> TargetTablePropMatcher, IMatcher SetClausePropMatcher, ISeqMatcher<SqlUpdateOption> UpdateOptionsPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatementMatcher( UpdateStartPropMatcher, TopClausePropMatcher, TargetTablePropMatcher, SetClausePropMatcher, UpdateOptionsPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateTargetNameMatcher( IMatcher NameTargetPropMatcher, OptionMatcher HintClausePropMatcher, OptionMatcher AsCorrelationNamePropMatcher){
			return new MatcherProcessor.TSqlUpdateTargetNameMatcher( NameTargetPropMatcher, HintClausePropMatcher, AsCorrelationNamePropMatcher);
	   }
		/// <summary>
		/// The hints sequence is typed to TSqlTableHintLimited, not TSqlTableHint. The sequence
		/// matchers accepted by the comma-separated and plain table hint methods below therefore do
		/// not fit here.
		/// </summary>
		public virtual IMatcher CreateTSqlWithTableHintLimitedClauseMatcher( ISeqMatcher<TSqlTableHintLimited> HintsPropMatcher){
			return new MatcherProcessor.TSqlWithTableHintLimitedClauseMatcher( HintsPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateOptionsClauseOptionMatcher( IMatcher OptionClausePropMatcher){
			return new MatcherProcessor.TSqlUpdateOptionsClauseOptionMatcher( OptionClausePropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateOutputClauseOptionMatcher( IMatcher OutputClausePropMatcher){
			return new MatcherProcessor.TSqlUpdateOutputClauseOptionMatcher( OutputClausePropMatcher);
	   }
		public virtual IMatcher CreateTSqlFullscanPersistMatcher( OptionMatcher PersistSamplePropMatcher){
			return new MatcherProcessor.TSqlFullscanPersistMatcher( PersistSamplePropMatcher);
	   }
		public virtual IMatcher CreateTSqlPersistSamplePercentMatcher( OptionMatcher CommaPropMatcher, IMatcher KeywordPropMatcher){
			return new MatcherProcessor.TSqlPersistSamplePercentMatcher( CommaPropMatcher, KeywordPropMatcher);
	   }
		public virtual IMatcher CreateTSqlResampleOnPartitionsMatcher( OptionMatcher OnPartitionsPropMatcher){
			return new MatcherProcessor.TSqlResampleOnPartitionsMatcher( OnPartitionsPropMatcher);
	   }
		public virtual IMatcher CreateTSqlSamplePersistMatcher( IMatcher NumberPropMatcher, IMatcher KeywordPropMatcher, OptionMatcher PersistSamplePropMatcher){
			return new MatcherProcessor.TSqlSamplePersistMatcher( NumberPropMatcher, KeywordPropMatcher, PersistSamplePropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateStatisticsNameMatcher( IMatcher NamePropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsNameMatcher( NamePropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateStatisticsSeqNameMatcher( ISeqMatcher<SqlName> NamesPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsSeqNameMatcher( NamesPropMatcher);
	   }
		/// <summary>
		/// Only NamePropMatcher is a plain IMatcher. AfterNamePropMatcher and WithPropMatcher are
		/// OptionMatcher, so the statement matcher is assembled from one IMatcher and two
		/// OptionMatcher arguments.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdateStatisticsStatementMatcher( IMatcher NamePropMatcher, OptionMatcher AfterNamePropMatcher, OptionMatcher WithPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsStatementMatcher( NamePropMatcher, AfterNamePropMatcher, WithPropMatcher);
	   }
		/// <summary>
		/// OptionsPropMatcher is a sequence over TSqlUpdateStatisticsWithOptions, while
		/// ValuePropMatcher is a separate OptionMatcher passed first.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdateStatisticsWithMatcher( OptionMatcher ValuePropMatcher, ISeqMatcher<TSqlUpdateStatisticsWithOptions> OptionsPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsWithMatcher( ValuePropMatcher, OptionsPropMatcher);
	   }
		/// <summary>
		/// Several creators take CommaPropMatcher as their first argument, always as OptionMatcher.
		/// Here KeywordPropMatcher is a plain IMatcher, which differs from the keyword variant that
		/// follows.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdateStatisticsWithIncrementalMatcher( OptionMatcher CommaPropMatcher, IMatcher KeywordPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsWithIncrementalMatcher( CommaPropMatcher, KeywordPropMatcher);
	   }
		/// <summary>
		/// Here KeywordPropMatcher is an OptionMatcher rather than an IMatcher. A plain IMatcher
		/// built for the incremental variant therefore cannot be passed to this method.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdateStatisticsWithKeywordMatcher( OptionMatcher CommaPropMatcher, OptionMatcher KeywordPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsWithKeywordMatcher( CommaPropMatcher, KeywordPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateStatisticsWithMaxopMatcher( OptionMatcher CommaPropMatcher, IMatcher ExprPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsWithMaxopMatcher( CommaPropMatcher, ExprPropMatcher);
	   }
		/// <summary>
		/// Only the comma matcher is taken; no keyword or expression matcher is forwarded for this
		/// option.
		/// </summary>
		public virtual IMatcher CreateTSqlUpdateStatisticsWithNorecomputeMatcher( OptionMatcher CommaPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatisticsWithNorecomputeMatcher( CommaPropMatcher);
	   }
		public virtual IMatcher CreateTSqlUpdateStatsStreamOptionMatcher( ISeqMatcher<TSqlKeywordEqualsExpr> KeywordEqualsPropMatcher){
			return new MatcherProcessor.TSqlUpdateStatsStreamOptionMatcher( KeywordEqualsPropMatcher);
	   }
		/// <summary>
		/// This method has the same signature as CreateTSqlTableHintsMatcher,
		/// ISeqMatcher&lt;TSqlTableHint&gt;, but builds a different class. Calling the wrong one of
		/// the two still compiles.
		/// </summary>
		public virtual IMatcher CreateTSqlCommaSeparatedTableHintsMatcher( ISeqMatcher<TSqlTableHint> TableHintsPropMatcher){
			return new MatcherProcessor.TSqlCommaSeparatedTableHintsMatcher( TableHintsPropMatcher);
	   }
		public virtual IMatcher CreateTSqlKeywordTableHintMatcher( IMatcher HintPropMatcher){
			return new MatcherProcessor.TSqlKeywordTableHintMatcher( HintPropMatcher);
	   }
		public virtual IMatcher CreateTSqlOpenXmlWithTableNameClauseMatcher( IMatcher TableNamePropMatcher){
			return new MatcherProcessor.TSqlOpenXmlWithTableNameClauseMatcher( TableNamePropMatcher);
	   }
		public virtual IMatcher CreateTSqlTableHintsMatcher( ISeqMatcher<TSqlTableHint> TableHintsPropMatcher){
			return new MatcherProcessor.TSqlTableHintsMatcher( TableHintsPropMatcher);
	   }
		/// <summary>
		/// TableHintsPropMatcher is a plain IMatcher, so the result of either table hints creator
		/// above type-checks here. WithPropMatcher is forwarded first.
		/// </summary>
		public virtual IMatcher CreateTSqlWithTableHintClauseMatcher( OptionMatcher WithPropMatcher, IMatcher TableHintsPropMatcher){
			return new MatcherProcessor.TSqlWithTableHintClauseMatcher( WithPropMatcher, TableHintsPropMatcher);
	   }
  }
}
