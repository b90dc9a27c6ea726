/*
 * Each method here builds the matcher for one PL/SQL syntax node: it passes the sub-matchers it
 * receives to the constructor of the MatcherProcessor nested type with the same name, unchanged
 * and in the same order, and returns the result as IMatcher. Callers first build matchers for a
 * node's parts, often through other creators here, then pass them to the creator for the enclosing
 * node, so a matcher tree is put together from the leaves up. Each parameter's type sets what kind
 * of sub-matcher a part takes: IMatcher, OptionMatcher, ChoiceMatcher, or an ISeqMatcher typed by
 * the element type of a sequence. No method keeps state, and each call returns a new instance.
 * Every creator is virtual, so a derived factory can override any single one to supply its own
 * matcher for that node.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public partial class ASTMatcherFactory
	{
		/// <summary>
		/// The statement sequence is typed to ISqlStatement, so it accepts a sequence matcher over
		/// any statement node. CreateOraPlBodyMatcher takes the same two parts and adds a name
		/// matcher as a third.
		/// </summary>
		public virtual IMatcher CreateOraPlInitializeSectionMatcher(ISeqMatcher<ISqlStatement> StatementPropMatcher, 
			OptionMatcher ExceptionHandlerClausePropMatcher)
		{
			return new MatcherProcessor.OraPlInitializeSectionMatcher(StatementPropMatcher, 
				ExceptionHandlerClausePropMatcher);
		}
		/// <summary>
		/// Has the same first two parameters as CreateOraPlOpenStatementMatcher, cursor name and
		/// then argument list, but no using part.
		/// </summary>
		public virtual IMatcher CreateOraPlNameParametersMatcher(IMatcher CursorNamePropMatcher, 
			OptionMatcher ArgumentListPropMatcher)
		{
			return new MatcherProcessor.OraPlNameParametersMatcher(CursorNamePropMatcher, 
				ArgumentListPropMatcher);
		}
		/// <summary>
		/// Single-argument creators like this one wrap exactly one sub-matcher and pass it through
		/// as given.
		/// </summary>
		public virtual IMatcher CreateOraPlNestedCallMatcher(IMatcher NestedCallPropMatcher)
		{
			return new MatcherProcessor.OraPlNestedCallMatcher(NestedCallPropMatcher);
		}
		/// <summary>
		/// The cursor variable and the FOR value each take a ChoiceMatcher rather than a plain
		/// IMatcher, so the caller must build a matcher over alternatives for both; only the using
		/// clause is an OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateOraPlOpenForStatementMatcher(ChoiceMatcher CursorVariablePropMatcher, 
			ChoiceMatcher ForValuePropMatcher, OptionMatcher UsingClausePropMatcher)
		{
			return new MatcherProcessor.OraPlOpenForStatementMatcher(CursorVariablePropMatcher, 
				ForValuePropMatcher, UsingClausePropMatcher);
		}
		public virtual IMatcher CreateOraPlOpenStatementMatcher(IMatcher CursorNamePropMatcher, 
			OptionMatcher ArgumentListPropMatcher, OptionMatcher UsingPropMatcher)
		{
			return new MatcherProcessor.OraPlOpenStatementMatcher(CursorNamePropMatcher, 
				ArgumentListPropMatcher, UsingPropMatcher);
		}
		/// <summary>
		/// Both parts are OptionMatcher here, unlike the parameter description creator below, where
		/// the data type is a plain IMatcher.
		/// </summary>
		public virtual IMatcher CreateOraPlParameterDeclarationMatcher(OptionMatcher NamePropMatcher, 
			OptionMatcher ParameterDescriptionPropMatcher)
		{
			return new MatcherProcessor.OraPlParameterDeclarationMatcher(NamePropMatcher, 
				ParameterDescriptionPropMatcher);
		}
		/// <summary>
		/// The five sub-matchers go on in the order In, Out, Nocopy, DataType, DefaultExpression.
		/// In, Out and Nocopy share the OptionMatcher type, so swapping any two of them still
		/// compiles and silently changes which part each one checks.
		/// </summary>
		public virtual IMatcher CreateOraPlParameterDescriptionMatcher(OptionMatcher InPropMatcher, 
			OptionMatcher OutPropMatcher, OptionMatcher NocopyPropMatcher, IMatcher DataTypePropMatcher, 
			OptionMatcher DefaultExpressionPropMatcher)
		{
			return new MatcherProcessor.OraPlParameterDescriptionMatcher(InPropMatcher, 
				OutPropMatcher, NocopyPropMatcher, DataTypePropMatcher, 
				DefaultExpressionPropMatcher);
		}
		public virtual IMatcher CreateOraPlPipeRowStatementMatcher(IMatcher RowExprPropMatcher)
		{
			return new MatcherProcessor.OraPlPipeRowStatementMatcher(RowExprPropMatcher);
		}
		/// <summary>
		/// The order is host variable, indicator, indicator variable. The last two are both
		/// OptionMatcher, so the compiler cannot catch them being passed the wrong way round.
		/// </summary>
		public virtual IMatcher CreateOraPlPlaceHolderMatcher(IMatcher HostVariablePropMatcher, 
			OptionMatcher IndicatorPropMatcher, OptionMatcher IndicatorVariablePropMatcher)
		{
			return new MatcherProcessor.OraPlPlaceHolderMatcher(HostVariablePropMatcher, IndicatorPropMatcher,
				IndicatorVariablePropMatcher);
		}
		public virtual IMatcher CreateOraPlPragmaStatMatcher(IMatcher PragmaPropMatcher)
		{
			return new MatcherProcessor.OraPlPragmaStatMatcher(PragmaPropMatcher);
		}
		/// <summary>
		/// Nested calls are matched as a sequence typed to OraPlNestedCall elements and passed in
		/// third, after the name and the optional parameter list.
		/// </summary>
		public virtual IMatcher CreateOraPlProcedureCallMatcher(IMatcher NamePropMatcher, 
			OptionMatcher ParameterListPropMatcher, ISeqMatcher<OraPlNestedCall> NestedCallPropMatcher)
		{
			return new MatcherProcessor.OraPlProcedureCallMatcher(NamePropMatcher, ParameterListPropMatcher,
				NestedCallPropMatcher);
		}
		/// <summary>
		/// The declaration and definition creators have identical signatures (heading, a properties
		/// sequence typed to IOraPropertyClause, an optional routine body) but build different
		/// matcher types. Calling one in place of the other compiles and yields a matcher for the
		/// other node kind.
		/// </summary>
		public virtual IMatcher CreateOraPlProcedureDeclarationMatcher(IMatcher HeadingPropMatcher, 
			ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher, OptionMatcher RoutineBodyPropMatcher)
		{
			return new MatcherProcessor.OraPlProcedureDeclarationMatcher(HeadingPropMatcher, 
				PropertiesPropMatcher, RoutineBodyPropMatcher);
		}
		public virtual IMatcher CreateOraPlProcedureDefinitionMatcher(IMatcher HeadingPropMatcher, 
			ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher, OptionMatcher RoutineBodyPropMatcher)
		{
			return new MatcherProcessor.OraPlProcedureDefinitionMatcher(HeadingPropMatcher, 
				PropertiesPropMatcher, RoutineBodyPropMatcher);
		}
		/// <summary>
		/// The accessor list is a sequence matcher typed to OraPlAccessor elements, forwarded as
		/// the only argument.
		/// </summary>
		public virtual IMatcher CreateOraPlAccessibleByClauseMatcher(ISeqMatcher<OraPlAccessor> AccessorPropMatcher)
		{
			return new MatcherProcessor.OraPlAccessibleByClauseMatcher(AccessorPropMatcher);
		}
		public virtual IMatcher CreateOraPlDefaultCollationClauseMatcher(IMatcher DefaultCollationPropMatcher)
		{
			return new MatcherProcessor.OraPlDefaultCollationClauseMatcher(DefaultCollationPropMatcher);
		}
		public virtual IMatcher CreateOraPlInvokerRightsClauseMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.OraPlInvokerRightsClauseMatcher(KeywordPropMatcher);
		}
		/// <summary>
		/// The parameter order is statements, exception handler, name, and the three are passed in
		/// that order. The name comes last, even though it is optional.
		/// </summary>
		public virtual IMatcher CreateOraPlBodyMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher, OptionMatcher ExceptionHandlerClausePropMatcher, OptionMatcher NamePropMatcher)
		{
			return new MatcherProcessor.OraPlBodyMatcher(StatsPropMatcher, ExceptionHandlerClausePropMatcher, NamePropMatcher);
		}
		/// <summary>
		/// The optional Ref part comes before the required data type, in both the signature and the
		/// constructor call.
		/// </summary>
		public virtual IMatcher CreateOraPlDataTypeAttributeRefMatcher(OptionMatcher RefPropMatcher, IMatcher DataTypePropMatcher)
		{
			return new MatcherProcessor.OraPlDataTypeAttributeRefMatcher(RefPropMatcher, DataTypePropMatcher);
		}
		/// <summary>
		/// Takes the same parameter types and order as CreateOraPlSqlBlockMatcher, an optional
		/// declare section and then a body. The two differ only in the matcher type they build, so
		/// a caller must pick the creator that fits the node it means to match.
		/// </summary>
		public virtual IMatcher CreateOraPlProcedureDeclareSectionBodyMatcher(OptionMatcher DeclareSectionPropMatcher, 
			IMatcher BodyPropMatcher)
		{
			return new MatcherProcessor.OraPlProcedureDeclareSectionBodyMatcher(DeclareSectionPropMatcher, BodyPropMatcher);
		}
		public virtual IMatcher CreateOraPlRangeBoundsClauseLowerUpperMatcher(
			IMatcher BoundsClauseLowerUpperPropMatcher)
		{
			return new MatcherProcessor.OraPlRangeBoundsClauseLowerUpperMatcher(BoundsClauseLowerUpperPropMatcher);
		}
		public virtual IMatcher CreateOraPlRecordCallMatcher(IMatcher RecordCallPropMatcher)
		{
			return new MatcherProcessor.OraPlRecordCallMatcher(RecordCallPropMatcher);
		}
		/// <summary>
		/// The result-cache clause and its relies-on part each take one OptionMatcher. Build the
		/// relies-on matcher with CreateOraPlResultReliesOnMatcher when the caller needs it, and
		/// pass it through an option.
		/// </summary>
		public virtual IMatcher CreateOraPlResultCacheClauseMatcher(OptionMatcher ReliesOnPropMatcher)
		{
			return new MatcherProcessor.OraPlResultCacheClauseMatcher(ReliesOnPropMatcher);
		}
		public virtual IMatcher CreateOraPlResultReliesOnMatcher(OptionMatcher DatasourceListPropMatcher)
		{
			return new MatcherProcessor.OraPlResultReliesOnMatcher(DatasourceListPropMatcher);
		}
		/// <summary>
		/// The arguments are a sequence typed to SqlArgumentBase, so any argument node matcher fits
		/// in the sequence.
		/// </summary>
		public virtual IMatcher CreateOraPlBulkCollectIntoClauseMatcher(ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
		{
			return new MatcherProcessor.OraPlBulkCollectIntoClauseMatcher(ArgumentsPropMatcher);
		}
		/// <summary>
		/// The item is a ChoiceMatcher, so the caller supplies a matcher over alternative item
		/// forms, not a single one.
		/// </summary>
		public virtual IMatcher CreateOraPlBulkCollectionItemMatcher(ChoiceMatcher ItemPropMatcher)
		{
			return new MatcherProcessor.OraPlBulkCollectionItemMatcher(ItemPropMatcher);
		}
		/// <summary>
		/// The keyword matcher comes first and RetuningIntoClausePropMatcher second. Both are
		/// required IMatcher parts.
		/// </summary>
		public virtual IMatcher CreateOraPlDynamicReturningClauseMatcher(IMatcher KeywordPropMatcher, 
			IMatcher RetuningIntoClausePropMatcher)
		{
			return new MatcherProcessor.OraPlDynamicReturningClauseMatcher(KeywordPropMatcher, 
				RetuningIntoClausePropMatcher);
		}
		public virtual IMatcher CreateOraPlReturnTypeAttributeMatcher(IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.OraPlReturnTypeAttributeMatcher(TypePropMatcher);
		}
		/// <summary>
		/// The IS/AS keyword matcher comes before the source body matcher. Both are required.
		/// </summary>
		public virtual IMatcher CreateOraPlRoutineBodyMatcher(IMatcher IsAsKeywordPropMatcher, 
			IMatcher SourceBodyPropMatcher)
		{
			return new MatcherProcessor.OraPlRoutineBodyMatcher(IsAsKeywordPropMatcher, SourceBodyPropMatcher);
		}
		public virtual IMatcher CreateOraPlSharingClauseMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.OraPlSharingClauseMatcher(KeywordPropMatcher);
		}
		public virtual IMatcher CreateOraPlSqlBlockMatcher(OptionMatcher DeclareSectionPropMatcher, 
			IMatcher BodyPropMatcher)
		{
			return new MatcherProcessor.OraPlSqlBlockMatcher(DeclareSectionPropMatcher, BodyPropMatcher);
		}
		public virtual IMatcher CreateOraPlSqlFunctionDeclarationMatcher(IMatcher FunctionDeclarationPropMatcher)
		{
			return new MatcherProcessor.OraPlSqlFunctionDeclarationMatcher(FunctionDeclarationPropMatcher);
		}
		public virtual IMatcher CreateOraPlSqlMacroClauseMatcher(OptionMatcher MacroTypePropMatcher)
		{
			return new MatcherProcessor.OraPlSqlMacroClauseMatcher(MacroTypePropMatcher);
		}
		/// <summary>
		/// Takes no sub-matchers, so the matcher is built with its parameterless constructor and
		/// has no parts to configure from here.
		/// </summary>
		public virtual IMatcher CreateOraPlSqlProcedureDeclarationMatcher()
		{
			return new MatcherProcessor.OraPlSqlProcedureDeclarationMatcher();
		}
		/// <summary>
		/// The name matcher comes first and the keyword matcher second. Both are plain IMatcher, so
		/// swapping them compiles.
		/// </summary>
		public virtual IMatcher CreateOraPlTypeAttributeAccessMatcher(IMatcher NamePropMatcher, 
			IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.OraPlTypeAttributeAccessMatcher(NamePropMatcher, KeywordPropMatcher);
		}
		/// <summary>
		/// The In and Out options come before the required argument. Both are OptionMatcher, so
		/// their relative order is not checked by the compiler.
		/// </summary>
		public virtual IMatcher CreateOraPlUsingClauseItemMatcher(OptionMatcher InPropMatcher, 
			OptionMatcher OutPropMatcher, IMatcher ArgumentPropMatcher)
		{
			return new MatcherProcessor.OraPlUsingClauseItemMatcher(InPropMatcher, OutPropMatcher, 
				ArgumentPropMatcher);
		}
		/// <summary>
		/// The variable names are required and come first, followed by three OptionMatcher parts:
		/// data type, not-null and assignment expression, in that order.
		/// </summary>
		public virtual IMatcher CreateOraPlVariableDeclarationMatcher(IMatcher VariablesNamesPropMatcher, 
			OptionMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, 
			OptionMatcher AssignExpressionPropMatcher)
		{
			return new MatcherProcessor.OraPlVariableDeclarationMatcher(VariablesNamesPropMatcher, 
				DataTypePropMatcher, NotNullPropMatcher, AssignExpressionPropMatcher);
		}
		/// <summary>
		/// The type and the named annotation are optional, and ScalarTablePropMatcher is a required
		/// IMatcher passed last.
		/// </summary>
		public virtual IMatcher CreateOraSqlMacroTypeMatcher(OptionMatcher TypePropMatcher, 
			OptionMatcher NamedAnnotationPropMatcher, IMatcher ScalarTablePropMatcher)
		{
			return new MatcherProcessor.OraSqlMacroTypeMatcher(TypePropMatcher, NamedAnnotationPropMatcher,
				ScalarTablePropMatcher);
		}
		#region Iterator

		/// <summary>
		/// The creators in this region build the parts of an iteration header: declarators,
		/// iteration controls and their WHILE/WHEN predicates.
		/// </summary>
		public virtual IMatcher CreateOraPlCursorIterationControlMatcher(IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.OraPlCursorIterationControlMatcher(ValuePropMatcher);
		}

		/// <summary>
		/// The identifier is required, while the keyword and the constrained type are OptionMatcher
		/// parts that follow it.
		/// </summary>
		public virtual IMatcher CreateOraPlIterandDeclaratorMatcher(IMatcher PlsIdentifierPropMatcher, 
			OptionMatcher KeywordPropMatcher, OptionMatcher ConstrainedTypePropMatcher)
		{
			return new MatcherProcessor.OraPlIterandDeclaratorMatcher(PlsIdentifierPropMatcher, KeywordPropMatcher,
				ConstrainedTypePropMatcher);
		}
		/// <summary>
		/// The values matcher is passed first and the single value matcher second. Both are plain
		/// IMatcher, so an accidental swap still compiles.
		/// </summary>
		public virtual IMatcher CreateOraPlIterationOfControlMatcher(IMatcher ValuesPropMatcher, 
			IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.OraPlIterationOfControlMatcher(ValuesPropMatcher, ValuePropMatcher);
		}
		public virtual IMatcher CreateOraPlIterationOfControlExprMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.OraPlIterationOfControlExprMatcher(ExprPropMatcher);
		}
		public virtual IMatcher CreateOraPlIterationOfControlParenthesizeMatcher(IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.OraPlIterationOfControlParenthesizeMatcher(ValuePropMatcher);
		}
		public virtual IMatcher CreateOraPlIterationValueDynamicSqlMatcher(IMatcher DynamicSqlPropMatcher)
		{
			return new MatcherProcessor.OraPlIterationValueDynamicSqlMatcher(DynamicSqlPropMatcher);
		}
		public virtual IMatcher CreateOraPlIterationValueExprMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.OraPlIterationValueExprMatcher(ExprPropMatcher);
		}
		public virtual IMatcher CreateOraPlIterationValueStatMatcher(IMatcher SqlStatementPropMatcher)
		{
			return new MatcherProcessor.OraPlIterationValueStatMatcher(SqlStatementPropMatcher);
		}
		/// <summary>
		/// The first declarator is required, and the comma and second declarator are options. The
		/// controls come as a sequence typed to OraPlQualIterationCtl, which is what
		/// CreateOraPlQualIterationCtlMatcher builds a matcher for.
		/// </summary>
		public virtual IMatcher CreateOraPlIteratorMatcher(IMatcher IterandDeclPropMatcher, 
			OptionMatcher CommaPropMatcher, OptionMatcher IterandDecl2PropMatcher, 
			ISeqMatcher<OraPlQualIterationCtl> IterationCtlSeqPropMatcher)
		{
			return new MatcherProcessor.OraPlIteratorMatcher(IterandDeclPropMatcher, CommaPropMatcher, IterandDecl2PropMatcher,
				IterationCtlSeqPropMatcher);
		}
		/// <summary>
		/// The WHEN and WHILE creators have identical signatures and differ only in the matcher
		/// type they build.
		/// </summary>
		public virtual IMatcher CreateOraPlPredClauseSeqWhenMatcher(IMatcher BooleanExprPropMatcher)
		{
			return new MatcherProcessor.OraPlPredClauseSeqWhenMatcher(BooleanExprPropMatcher);
		}
		public virtual IMatcher CreateOraPlPredClauseSeqWhileMatcher(IMatcher BooleanExprPropMatcher)
		{
			return new MatcherProcessor.OraPlPredClauseSeqWhileMatcher(BooleanExprPropMatcher);
		}
		/// <summary>
		/// The parameter order is reverse, control, WHILE predicate, WHEN predicate. The WHILE part
		/// comes before the WHEN part here, the opposite of the order in which their two creators
		/// are declared above.
		/// </summary>
		public virtual IMatcher CreateOraPlQualIterationCtlMatcher(OptionMatcher ReversePropMatcher, 
			IMatcher IterationControlPropMatcher, OptionMatcher PredClauseWhilePropMatcher, 
			OptionMatcher PredClauseWhenPropMatcher)
		{
			return new MatcherProcessor.OraPlQualIterationCtlMatcher(ReversePropMatcher, IterationControlPropMatcher,
				PredClauseWhilePropMatcher, PredClauseWhenPropMatcher);
		}
		public virtual IMatcher CreateOraPlRepeatExprMatcher(OptionMatcher RepeatPropMatcher, 
			IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.OraPlRepeatExprMatcher(RepeatPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// The lower and upper bounds are required. The BY keyword and the step are separate
		/// OptionMatcher parts passed after them.
		/// </summary>
		public virtual IMatcher CreateOraPlSteppedControlMatcher(IMatcher LowerBoundPropMatcher, 
			IMatcher UpperBoundPropMatcher, OptionMatcher ByPropMatcher, OptionMatcher StepPropMatcher)
		{
			return new MatcherProcessor.OraPlSteppedControlMatcher(LowerBoundPropMatcher, UpperBoundPropMatcher,
				ByPropMatcher, StepPropMatcher);
		}
		#endregion


		#region Step 2
		/// <summary>
		/// Like the other parameterless creators, this builds a matcher with no sub-matchers passed
		/// in from the factory.
		/// </summary>
		public virtual IMatcher CreateOraPlDeterministicClauseMatcher()
		{
			return new MatcherProcessor.OraPlDeterministicClauseMatcher();
		}
		/// <summary>
		/// The left parenthesis, partition argument and right parenthesis are each a separate
		/// OptionMatcher, passed in that order.
		/// </summary>
		public virtual IMatcher CreateOraPlParallelEnableClauseMatcher(OptionMatcher LparPropMatcher, 
			OptionMatcher PartitionArgPropMatcher, OptionMatcher RparPropMatcher)
		{
			return new MatcherProcessor.OraPlParallelEnableClauseMatcher(LparPropMatcher, PartitionArgPropMatcher,
				RparPropMatcher);
		}
		public virtual IMatcher CreateOraPlPartitionArgumentByMatcher(IMatcher ArgumentPropMatcher, IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.OraPlPartitionArgumentByMatcher(ArgumentPropMatcher, ValuePropMatcher);
		}
		public virtual IMatcher CreateOraPlPartitionArgumentByAnyMatcher()
		{
			return new MatcherProcessor.OraPlPartitionArgumentByAnyMatcher();
		}
		/// <summary>
		/// The columns are a sequence typed to SqlExpr and passed second.
		/// CreateOraPlStreamingClauseMatcher also takes an SqlExpr column sequence, but as its
		/// third parameter.
		/// </summary>
		public virtual IMatcher CreateOraPlPartitionArgumentByHashRangeMatcher(IMatcher KeywordPropMatcher, 
			ISeqMatcher<SqlExpr> ColumnPropMatcher, OptionMatcher StreamingClausePropMatcher)
		{
			return new MatcherProcessor.OraPlPartitionArgumentByHashRangeMatcher(KeywordPropMatcher, ColumnPropMatcher,
				StreamingClausePropMatcher);
		}
		public virtual IMatcher CreateOraPlPartitionArgumentByValueColumnMatcher(IMatcher ColumnPropMatcher)
		{
			return new MatcherProcessor.OraPlPartitionArgumentByValueColumnMatcher(ColumnPropMatcher);
		}
		/// <summary>
		/// Both parts are options: the row/table/polymorphic part first, then the
		/// using-schema-implementation part.
		/// </summary>
		public virtual IMatcher CreateOraPlPipelinedClauseMatcher(OptionMatcher RowTablePolymorphicPropMatcher, 
			OptionMatcher UsingSchemaImplementationPropMatcher)
		{
			return new MatcherProcessor.OraPlPipelinedClauseMatcher(RowTablePolymorphicPropMatcher, 
				UsingSchemaImplementationPropMatcher);
		}
		public virtual IMatcher CreateOraPlRowTablePolymorphicMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.OraPlRowTablePolymorphicMatcher(KeywordPropMatcher);
		}
		public virtual IMatcher CreateOraPlStreamingClauseMatcher(IMatcher KeywordPropMatcher, 
			IMatcher ExprPropMatcher, ISeqMatcher<SqlExpr> ColumnPropMatcher)
		{
			return new MatcherProcessor.OraPlStreamingClauseMatcher(KeywordPropMatcher, ExprPropMatcher, 
				ColumnPropMatcher);
		}
		public virtual IMatcher CreateOraPlUsingSchemaImplementationMatcher(IMatcher SchemaImplementationPropMatcher)
		{
			return new MatcherProcessor.OraPlUsingSchemaImplementationMatcher(SchemaImplementationPropMatcher);
		}
		#endregion Step 2
		/// <summary>
		/// Wraps one item-list matcher and passes it through unchanged.
		/// </summary>
		public virtual IMatcher CreateOraPlItemMemberErrorMatcher(IMatcher PlItemListPropMatcher)
		{
			return new MatcherProcessor.OraPlItemMemberErrorMatcher(PlItemListPropMatcher);
		}
		public virtual IMatcher CreateOraPlAssociateArrayIndexByClauseMatcher(IMatcher DataTypePropMatcher)
		{
			return new MatcherProcessor.OraPlAssociateArrayIndexByClauseMatcher(DataTypePropMatcher);
		}
		/// <summary>
		/// The type name and definition value are required, and the index-by clause is an optional
		/// third part.
		/// </summary>
		public virtual IMatcher CreateOraPlCollectionTypeDefinitionMatcher(IMatcher TypeNamePropMatcher, 
			IMatcher DefinitionValuePropMatcher, OptionMatcher IndexByClausePropMatcher)
		{
			return new MatcherProcessor.OraPlCollectionTypeDefinitionMatcher(TypeNamePropMatcher, DefinitionValuePropMatcher,
				IndexByClausePropMatcher);
		}
		/// <summary>
		/// The field and data type are required. The not-null and default-expression parts are
		/// options passed after them.
		/// </summary>
		public virtual IMatcher CreateOraPlFieldDefinitionMatcher(IMatcher FieldPropMatcher, 
			IMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, 
			OptionMatcher DefaultExpressionPropMatcher)
		{
			return new MatcherProcessor.OraPlFieldDefinitionMatcher(FieldPropMatcher, DataTypePropMatcher, NotNullPropMatcher,
				DefaultExpressionPropMatcher);
		}
		/// <summary>
		/// The fields are a sequence typed to OraPlFieldDefinition, the node
		/// CreateOraPlFieldDefinitionMatcher builds matchers for.
		/// </summary>
		public virtual IMatcher CreateOraPlRecordTypeDefinitionMatcher(IMatcher TypeNamePropMatcher, 
			ISeqMatcher<OraPlFieldDefinition> FieldDefinitionPropMatcher)
		{
			return new MatcherProcessor.OraPlRecordTypeDefinitionMatcher(TypeNamePropMatcher, FieldDefinitionPropMatcher);
		}
		/// <summary>
		/// The RETURN keyword and the return type are separate options, passed after the required
		/// type name.
		/// </summary>
		public virtual IMatcher CreateOraPlRefCursorTypeDefinitionMatcher(IMatcher TypeNamePropMatcher, 
			OptionMatcher ReturnPropMatcher, OptionMatcher ReturnTypePropMatcher)
		{
			return new MatcherProcessor.OraPlRefCursorTypeDefinitionMatcher(TypeNamePropMatcher, ReturnPropMatcher,
				ReturnTypePropMatcher);
		}
		/// <summary>
		/// NOT and NULL are taken as two separate OptionMatcher parts, after the optional
		/// constraint or character set.
		/// </summary>
		public virtual IMatcher CreateOraPlSubtypeDefinitionMatcher(IMatcher TypeNamePropMatcher, 
			IMatcher DataTypePropMatcher, OptionMatcher ConstraintOrCharacterSetPropMatcher, 
			OptionMatcher NotPropMatcher, OptionMatcher NullPropMatcher)
		{
			return new MatcherProcessor.OraPlSubtypeDefinitionMatcher(TypeNamePropMatcher, DataTypePropMatcher, 
				ConstraintOrCharacterSetPropMatcher, NotPropMatcher, NullPropMatcher);
		}
		/// <summary>
		/// Takes no sub-matchers and builds its matcher with the parameterless constructor.
		/// </summary>
		public virtual IMatcher CreateOraPlPragmaAutonomousTransactionMatcher()
		{
			return new MatcherProcessor.OraPlPragmaAutonomousTransactionMatcher();
		}
		public virtual IMatcher CreateOraPlPragmaCoverageMatcher(IMatcher PragmaArgumentPropMatcher)
		{
			return new MatcherProcessor.OraPlPragmaCoverageMatcher(PragmaArgumentPropMatcher);
		}
		/// <summary>
		/// The identifier is required. The comma and the character literal are separate options
		/// that follow it.
		/// </summary>
		public virtual IMatcher CreateOraPlPragmaDeprecateMatcher(IMatcher PlsIdentifierPropMatcher, 
			OptionMatcher CommaPropMatcher, OptionMatcher CharacterLiteralPropMatcher)
		{
			return new MatcherProcessor.OraPlPragmaDeprecateMatcher(PlsIdentifierPropMatcher, CommaPropMatcher,
				CharacterLiteralPropMatcher);
		}
		/// <summary>
		/// The exception name comes before the error code. Both are required IMatcher parts.
		/// </summary>
		public virtual IMatcher CreateOraPlPragmaExceptionInitMatcher(IMatcher ExceptionNamePropMatcher, 
			IMatcher ErrorCodePropMatcher)
		{
			return new MatcherProcessor.OraPlPragmaExceptionInitMatcher(ExceptionNamePropMatcher, 
				ErrorCodePropMatcher);
		}
		/// <summary>
		/// The subprogram matcher comes first and the yes/no matcher second. Both are required and
		/// passed through unchanged.
		/// </summary>
		public virtual IMatcher CreateOraPlPragmaInlineMatcher(IMatcher SubProgramPropMatcher, 
			IMatcher YesNoPropMatcher)
		{
			return new MatcherProcessor.OraPlPragmaInlineMatcher(SubProgramPropMatcher, YesNoPropMatcher);
		}
	}
}
