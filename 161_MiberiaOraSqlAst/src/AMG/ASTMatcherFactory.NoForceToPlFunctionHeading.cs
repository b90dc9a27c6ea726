/*
 * Builds matcher objects for Oracle SQL and PL/SQL syntax-tree node kinds, with one factory method
 * per node kind, as one part of the partial ASTMatcherFactory class. Each method takes matchers
 * that are already built for the node's properties. It passes them unchanged, in the same order,
 * to the constructor of the class of the same name nested in MatcherProcessor, and returns the new
 * object typed only as IMatcher. Callers therefore build bottom-up: property matchers first, then
 * the node matcher that holds them, whose result can be passed as a property matcher to another
 * method here. The methods keep no state, so they may be called in any order, and every method is
 * virtual, so a derived factory can replace the matcher built for any single node kind.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using Ast;
using AnsiSql=Miberia.AnsiSql.AST;
using matching=Zenletia.Common.Tools.Matching;

public partial class ASTMatcherFactory
{
       /// <summary>
       /// The parameter type limits what a caller may pass: this slot takes only an OptionMatcher,
       /// and an argument whose static type is just IMatcher does not convert to it implicitly,
       /// because C# has no implicit conversion from an interface to a class.
       /// </summary>
       public virtual matching::IMatcher CreateOraNoForceMatcher(matching::OptionMatcher NoPropMatcher)
       {
            // A new object is created on every call and nothing is cached, so two calls with the
            // same argument give two distinct matchers that share that one property matcher.
            matching::IMatcher handler = new MatcherProcessor.OraNoForceMatcher(NoPropMatcher);

            // The concrete type is hidden behind IMatcher, so code that needs members of
            // OraNoForceMatcher itself must cast the result.
            return handler;
       }
       /// <summary>
       /// The single property slot is typed ChoiceMatcher rather than OptionMatcher or IMatcher, so
       /// only an object of that type can be passed.
       /// </summary>
       public virtual matching::IMatcher CreateOraNowaitOrWaitOrSkipLockedMatcher(matching::ChoiceMatcher ItemPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraNowaitOrWaitOrSkipLockedMatcher(ItemPropMatcher);

            return handler;
       }
       /// <summary>
       /// Takes no property matchers, so everything the returned object checks is fixed by the
       /// OraNullEditionMatcher constructor and class alone.
       /// </summary>
       public virtual matching::IMatcher CreateOraNullEditionMatcher()
       {
            matching::IMatcher handler = new MatcherProcessor.OraNullEditionMatcher();

            return handler;
       }
       /// <summary>
       /// No null check happens here: a null ODCIParametersPropMatcher reaches the constructor as
       /// is, and what happens then depends on that constructor.
       /// </summary>
       public virtual matching::IMatcher CreateOraODCIParametersMatcher(matching::IMatcher ODCIParametersPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraODCIParametersMatcher(ODCIParametersPropMatcher);

            return handler;
       }
       /// <summary>
       /// Parameterless like the NullEdition and OpaqueType methods, so every call yields an
       /// equivalent, independent matcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraOnNullMatcher()
       {
            matching::IMatcher handler = new MatcherProcessor.OraOnNullMatcher();

            return handler;
       }
       public virtual matching::IMatcher CreateOraOpaqueTypeMatcher()
       {
            matching::IMatcher handler = new MatcherProcessor.OraOpaqueTypeMatcher();

            return handler;
       }
       /// <summary>
       /// The generic argument ties the slot to sequence matchers over SqlLiteral from the ANSI SQL
       /// tree (alias AnsiSql), although the node itself belongs to the Oracle tree, so a sequence
       /// matcher over any other element type does not fit.
       /// </summary>
       public virtual matching::IMatcher CreateOraParenthesizedLiteralListMatcher(matching::ISeqMatcher<AnsiSql.SqlLiteral> LiteralListPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraParenthesizedLiteralListMatcher(LiteralListPropMatcher);

            return handler;
       }
       /// <summary>
       /// Wraps one property matcher for the name, forwarded untouched.
       /// </summary>
       public virtual matching::IMatcher CreateOraParenthesizedNameMatcher(matching::IMatcher NamePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraParenthesizedNameMatcher(NamePropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraParenthesizedPlusMatcher()
       {
            matching::IMatcher handler = new MatcherProcessor.OraParenthesizedPlusMatcher();

            return handler;
       }
       /// <summary>
       /// The one slot is a general IMatcher, so any matcher object may be given, including one
       /// built by another method in this class.
       /// </summary>
       public virtual matching::IMatcher CreateOraPartialIndexClauseMatcher(matching::IMatcher PartialOrFullPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPartialIndexClauseMatcher(PartialOrFullPropMatcher);

            return handler;
       }
       /// <summary>
       /// Partition name is required as a general IMatcher while the ODCI parameters slot is an
       /// OptionMatcher, and the two are forwarded in that order.
       /// </summary>
       public virtual matching::IMatcher CreateOraPartitionODCIParametersMatcher(matching::IMatcher PartitionNamePropMatcher, matching::OptionMatcher ODCIParametersPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPartitionODCIParametersMatcher(PartitionNamePropMatcher,ODCIParametersPropMatcher);

            return handler;
       }
       /// <summary>
       /// Pairs with the single-partition method above: the sequence matcher must be typed on
       /// Ast.OraPartitionODCIParameters, the node type whose name that method carries.
       /// </summary>
       public virtual matching::IMatcher CreateOraPartitionODCIParametersSeqMatcher(matching::ISeqMatcher<Ast.OraPartitionODCIParameters> PartitionODCIParametersSeqPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPartitionODCIParametersSeqMatcher(PartitionODCIParametersSeqPropMatcher);

            return handler;
       }
       /// <summary>
       /// Same shape as the ODCI partition method: a required partition-name matcher followed by an
       /// OptionMatcher for the parameters clause.
       /// </summary>
       public virtual matching::IMatcher CreateOraPartitionXMLIndexParametersClauseMatcher(matching::IMatcher PartitionNamePropMatcher, matching::OptionMatcher XMLIndexParametersClausePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPartitionXMLIndexParametersClauseMatcher(PartitionNamePropMatcher,XMLIndexParametersClausePropMatcher);

            return handler;
       }
       /// <summary>
       /// The sequence slot is typed on Ast.OraPartitionXMLIndexParametersClause, so it pairs with
       /// the method just above in the same way as the ODCI pair.
       /// </summary>
       public virtual matching::IMatcher CreateOraPartitionXMLIndexParametersClauseSeqMatcher(matching::ISeqMatcher<Ast.OraPartitionXMLIndexParametersClause> PartitionXMLIndexParametersClausePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPartitionXMLIndexParametersClauseSeqMatcher(PartitionXMLIndexParametersClausePropMatcher);

            return handler;
       }
       /// <summary>
       /// Of the five slots, only WhenCases is a sequence, over AnsiSql.SqlCaseWhenStatement. The
       /// other four are all OptionMatcher, so passing them in the wrong order still compiles but
       /// binds each matcher to the wrong property. Named arguments avoid that.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCaseStatementMatcher(matching::OptionMatcher ValueToMatchPropMatcher, matching::ISeqMatcher<AnsiSql.SqlCaseWhenStatement> WhenCasesPropMatcher, matching::OptionMatcher ElseCasePropMatcher, matching::OptionMatcher Case2PropMatcher, matching::OptionMatcher LabelNamePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCaseStatementMatcher(ValueToMatchPropMatcher,WhenCasesPropMatcher,ElseCasePropMatcher,Case2PropMatcher,LabelNamePropMatcher);

            return handler;
       }
       /// <summary>
       /// Forwards one matcher for the aggregate clause property.
       /// </summary>
       public virtual matching::IMatcher CreateOraAggregateBodyMatcher(matching::IMatcher OraAggregateClausePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraAggregateBodyMatcher(OraAggregateClausePropMatcher);

            return handler;
       }
       /// <summary>
       /// LimitPropMatcher and NumericExprPropMatcher are both OptionMatcher and sit next to each
       /// other. Since arguments go on by position, swapping them compiles and silently swaps the
       /// properties they are checked against.
       /// </summary>
       public virtual matching::IMatcher CreateOraFetchBulkCollectMatcher(matching::IMatcher BulkCollectPropMatcher, matching::OptionMatcher LimitPropMatcher, matching::OptionMatcher NumericExprPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraFetchBulkCollectMatcher(BulkCollectPropMatcher,LimitPropMatcher,NumericExprPropMatcher);

            return handler;
       }
       /// <summary>
       /// Single required slot for the host cursor variable.
       /// </summary>
       public virtual matching::IMatcher CreateOraFetchHostCursorMatcher(matching::IMatcher HostCursorVariablePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraFetchHostCursorMatcher(HostCursorVariablePropMatcher);

            return handler;
       }
       /// <summary>
       /// The unit kind is an OptionMatcher and comes first, while the required unit name follows
       /// as a general IMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlAccessorMatcher(matching::OptionMatcher UnitKindPropMatcher, matching::IMatcher UnitNamePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlAccessorMatcher(UnitKindPropMatcher,UnitNamePropMatcher);

            return handler;
       }
       /// <summary>
       /// Both slots are general IMatcher, so target and expression can be swapped without a
       /// compile error. The first argument always goes to the target property.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlAssignmentStatementMatcher(matching::IMatcher AssigmentTargetPropMatcher, matching::IMatcher ExpressionPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlAssignmentStatementMatcher(AssigmentTargetPropMatcher,ExpressionPropMatcher);

            return handler;
       }
       /// <summary>
       /// Has exactly the same signature as CreateOraPlBoundsClauseLowerUpperMatcher below. Only
       /// the concrete class differs, so calling the wrong one of the two compiles and builds a
       /// matcher for the other node kind.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlBoundsClauseBetweenMatcher(matching::IMatcher LowerBoundPropMatcher, matching::IMatcher UpperBoundPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlBoundsClauseBetweenMatcher(LowerBoundPropMatcher,UpperBoundPropMatcher);

            return handler;
       }
       /// <summary>
       /// The collection matcher is required, and the optional BETWEEN part is an OptionMatcher. A
       /// matcher from the Between method above is an IMatcher and so does not fit this slot
       /// without a cast.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlBoundsClauseIndicesMatcher(matching::IMatcher CollectionPropMatcher, matching::OptionMatcher BetweenNodePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlBoundsClauseIndicesMatcher(CollectionPropMatcher,BetweenNodePropMatcher);

            return handler;
       }
       /// <summary>
       /// Lower bound first, upper bound second, both IMatcher. Swapping them compiles but reverses
       /// which bound each matcher checks.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlBoundsClauseLowerUpperMatcher(matching::IMatcher LowerBoundPropMatcher, matching::IMatcher UpperBoundPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlBoundsClauseLowerUpperMatcher(LowerBoundPropMatcher,UpperBoundPropMatcher);

            return handler;
       }
       /// <summary>
       /// Takes only the collection matcher, unlike the INDICES variant, which also has an optional
       /// BETWEEN slot.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlBoundsClauseValuesMatcher(matching::IMatcher CollectionPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlBoundsClauseValuesMatcher(CollectionPropMatcher);

            return handler;
       }
       /// <summary>
       /// Eight slots forwarded by position: StartClause is a ChoiceMatcher, Library a general
       /// IMatcher, and the other six are OptionMatcher. Any two of those six can be swapped
       /// without a compile error, so named arguments are the way to keep them bound to the right
       /// properties.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCDeclarationMatcher(matching::ChoiceMatcher StartClausePropMatcher, matching::OptionMatcher Name1PropMatcher, matching::IMatcher LibraryPropMatcher, matching::OptionMatcher Name2PropMatcher, matching::OptionMatcher LanguagePropMatcher, matching::OptionMatcher AgentInPropMatcher, matching::OptionMatcher WithContextPropMatcher, matching::OptionMatcher ParametersClausePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationMatcher(StartClausePropMatcher,Name1PropMatcher,LibraryPropMatcher,Name2PropMatcher,LanguagePropMatcher,AgentInPropMatcher,WithContextPropMatcher,ParametersClausePropMatcher);

            return handler;
       }
       /// <summary>
       /// One required matcher for the argument list of the agent clause.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCDeclarationAgentInClauseMatcher(matching::IMatcher ArgumentsPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationAgentInClauseMatcher(ArgumentsPropMatcher);

            return handler;
       }
       /// <summary>
       /// The parameter option slot takes a ChoiceMatcher only.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCDeclarationExternalParameterMatcher(matching::ChoiceMatcher ParameterOptionPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationExternalParameterMatcher(ParameterOptionPropMatcher);

            return handler;
       }
       /// <summary>
       /// Its only slot is an OptionMatcher, so a caller that has nothing to check there still has
       /// to supply an OptionMatcher object.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCDeclarationIndicatorClauseMatcher(matching::OptionMatcher TdoOrStructPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationIndicatorClauseMatcher(TdoOrStructPropMatcher);

            return handler;
       }
       /// <summary>
       /// The sequence matcher must be typed on Ast.OraPlCDeclarationExternalParameter, the node
       /// type named by the external-parameter method above.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCDeclarationParametersClauseMatcher(matching::ISeqMatcher<Ast.OraPlCDeclarationExternalParameter> ParametersListPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationParametersClauseMatcher(ParametersListPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlCDeclarationPropertyMatcher(matching::ChoiceMatcher PropertyOptionPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationPropertyMatcher(PropertyOptionPropMatcher);

            return handler;
       }
       /// <summary>
       /// The argument slot is optional here, while the argument node's own method below takes a
       /// ChoiceMatcher for its option.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCDeclarationSelfClauseMatcher(matching::OptionMatcher ArgumentPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationSelfClauseMatcher(ArgumentPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlCDeclarationSelfClauseArgumentMatcher(matching::ChoiceMatcher ArgumentOptionPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCDeclarationSelfClauseArgumentMatcher(ArgumentOptionPropMatcher);

            return handler;
       }
       /// <summary>
       /// The leading ChoiceMatcher is followed by three OptionMatcher slots (property, by
       /// reference, data type), which all share one type and are bound only by position.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlExternalParameterPropertyByReferenceClauseMatcher(matching::ChoiceMatcher ReturnOrParameterNamePropMatcher, matching::OptionMatcher PropertyPropMatcher, matching::OptionMatcher ByReferencePropMatcher, matching::OptionMatcher DataTypePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlExternalParameterPropertyByReferenceClauseMatcher(ReturnOrParameterNamePropMatcher,PropertyPropMatcher,ByReferencePropMatcher,DataTypePropMatcher);

            return handler;
       }
       /// <summary>
       /// One required matcher, for the string property, is passed on.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlJavaDeclarationMatcher(matching::IMatcher StringPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlJavaDeclarationMatcher(StringPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlCloseStatementHostMatcher(matching::IMatcher HostCursorPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCloseStatementHostMatcher(HostCursorPropMatcher);

            return handler;
       }
       /// <summary>
       /// The name matcher is the only input and is forwarded as is.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCollectionMethodIndexMatcher(matching::IMatcher NamePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCollectionMethodIndexMatcher(NamePropMatcher);

            return handler;
       }
       /// <summary>
       /// The first six slots match the OptionalParam and Param methods below. This variant instead
       /// ends with two OptionMatcher slots for Lpar and Rpar, and takes no argument list.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCollectionMethodNoParamMatcher(matching::OptionMatcher CollectionVariablePropMatcher, matching::OptionMatcher IndexPropMatcher, matching::IMatcher CollectionNamePropMatcher, matching::OptionMatcher OuterElementIndexPropMatcher, matching::OptionMatcher ElementIndexPropMatcher, matching::IMatcher KeywordPropMatcher, matching::OptionMatcher LparPropMatcher, matching::OptionMatcher RparPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCollectionMethodNoParamMatcher(CollectionVariablePropMatcher,IndexPropMatcher,CollectionNamePropMatcher,OuterElementIndexPropMatcher,ElementIndexPropMatcher,KeywordPropMatcher,LparPropMatcher,RparPropMatcher);

            return handler;
       }
       /// <summary>
       /// Same leading six slots as the NoParam method; here the argument list is an OptionMatcher,
       /// which is what tells it apart from CreateOraPlCollectionMethodParamMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCollectionMethodOptionalParamMatcher(matching::OptionMatcher CollectionVariablePropMatcher, matching::OptionMatcher IndexPropMatcher, matching::IMatcher CollectionNamePropMatcher, matching::OptionMatcher OuterElementIndexPropMatcher, matching::OptionMatcher ElementIndexPropMatcher, matching::IMatcher KeywordPropMatcher, matching::OptionMatcher ArgumentListPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCollectionMethodOptionalParamMatcher(CollectionVariablePropMatcher,IndexPropMatcher,CollectionNamePropMatcher,OuterElementIndexPropMatcher,ElementIndexPropMatcher,KeywordPropMatcher,ArgumentListPropMatcher);

            return handler;
       }
       /// <summary>
       /// Differs from the OptionalParam method only in typing the argument list as a general
       /// IMatcher instead of OptionMatcher, so overload-like mistakes between the two show up only
       /// as a different concrete matcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCollectionMethodParamMatcher(matching::OptionMatcher CollectionVariablePropMatcher, matching::OptionMatcher IndexPropMatcher, matching::IMatcher CollectionNamePropMatcher, matching::OptionMatcher OuterElementIndexPropMatcher, matching::OptionMatcher ElementIndexPropMatcher, matching::IMatcher KeywordPropMatcher, matching::IMatcher ArgumentListPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCollectionMethodParamMatcher(CollectionVariablePropMatcher,IndexPropMatcher,CollectionNamePropMatcher,OuterElementIndexPropMatcher,ElementIndexPropMatcher,KeywordPropMatcher,ArgumentListPropMatcher);

            return handler;
       }
       /// <summary>
       /// All three slots are required IMatcher values: name, data type, then default expression,
       /// in that order.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlConstantDeclarationMatcher(matching::IMatcher ConstantNamePropMatcher, matching::IMatcher DataTypePropMatcher, matching::IMatcher ExpressionDefaultPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlConstantDeclarationMatcher(ConstantNamePropMatcher,DataTypePropMatcher,ExpressionDefaultPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlConstraintMatcher(matching::ChoiceMatcher ConstraintChoicePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlConstraintMatcher(ConstraintChoicePropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlConstraintOrCharacterSetMatcher(matching::ChoiceMatcher ContraintOrCharacterSetPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlConstraintOrCharacterSetMatcher(ContraintOrCharacterSetPropMatcher);

            return handler;
       }
       /// <summary>
       /// The declaration requires a return type matcher and has no query slot. The definition
       /// method below makes the return type an OptionMatcher and adds a required SelectQuery
       /// matcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCursorDeclarationMatcher(matching::IMatcher CursorNameParametersPropMatcher, matching::IMatcher ReturnTypePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCursorDeclarationMatcher(CursorNameParametersPropMatcher,ReturnTypePropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlCursorDefinitionMatcher(matching::IMatcher CursorNameParametersPropMatcher, matching::OptionMatcher ReturnTypePropMatcher, matching::IMatcher SelectQueryPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCursorDefinitionMatcher(CursorNameParametersPropMatcher,ReturnTypePropMatcher,SelectQueryPropMatcher);

            return handler;
       }
       /// <summary>
       /// Cursor name and loop body are general IMatcher, while the middle slot, cursor or select,
       /// must be a ChoiceMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCursorForLoopMatcher(matching::IMatcher CursorNamePropMatcher, matching::ChoiceMatcher CursorOrSelectPropMatcher, matching::IMatcher LoopPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCursorForLoopMatcher(CursorNamePropMatcher,CursorOrSelectPropMatcher,LoopPropMatcher);

            return handler;
       }
       /// <summary>
       /// The parameter slot is an OptionMatcher, while the sequence matcher over the parameters is
       /// built separately by CreateOraPlCursorParameterSeqMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCursorNameParametersMatcher(matching::IMatcher CursorNamePropMatcher, matching::OptionMatcher CursorParametersPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCursorNameParametersMatcher(CursorNamePropMatcher,CursorParametersPropMatcher);

            return handler;
       }
       /// <summary>
       /// Element type is AnsiSql.SqlParameterDeclaration from the ANSI SQL tree, so cursor
       /// parameters are typed by that tree, not by an Oracle node type.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCursorParameterSeqMatcher(matching::ISeqMatcher<AnsiSql.SqlParameterDeclaration> CursorParametersPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCursorParameterSeqMatcher(CursorParametersPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlCursorReturnMatcher(matching::IMatcher ReturnTypePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCursorReturnMatcher(ReturnTypePropMatcher);

            return handler;
       }
       /// <summary>
       /// Nested calls are a sequence matcher typed on Ast.OraPlNestedCall, between an optional
       /// parameter list and nothing else. The name comes first.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlDbmsSqlParseCallMatcher(matching::IMatcher NamePropMatcher, matching::OptionMatcher ParameterListPropMatcher, matching::ISeqMatcher<Ast.OraPlNestedCall> NestedCallPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlDbmsSqlParseCallMatcher(NamePropMatcher,ParameterListPropMatcher,NestedCallPropMatcher);

            return handler;
       }
       /// <summary>
       /// NotPropMatcher and NullPropMatcher are both OptionMatcher and adjacent, so swapping them
       /// compiles. The ChoiceMatcher for assign-or-default and the required expression come after
       /// them.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlDefaultExprAssignMatcher(matching::OptionMatcher NotPropMatcher, matching::OptionMatcher NullPropMatcher, matching::ChoiceMatcher AssingOrDefaultPropMatcher, matching::IMatcher ExpressionPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlDefaultExprAssignMatcher(NotPropMatcher,NullPropMatcher,AssingOrDefaultPropMatcher,ExpressionPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlExceptionDeclarationMatcher(matching::IMatcher ExceptionNamePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlExceptionDeclarationMatcher(ExceptionNamePropMatcher);

            return handler;
       }
       /// <summary>
       /// A single required slot for the supertype.
       /// </summary>
       public virtual matching::IMatcher CreateOraGeneralizedInvocationTargetMatcher(matching::IMatcher SuperTypePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraGeneralizedInvocationTargetMatcher(SuperTypePropMatcher);

            return handler;
       }
       /// <summary>
       /// Collection expression first, index second. Both are IMatcher, so their order is only
       /// enforced by position.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCollectionExistsMatcher(matching::IMatcher CollectionExprPropMatcher, matching::IMatcher IndexPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCollectionExistsMatcher(CollectionExprPropMatcher,IndexPropMatcher);

            return handler;
       }
       /// <summary>
       /// The required collection expression and keyword are followed by three OptionMatcher slots,
       /// Lpar, Index and Rpar, in that order. The same trio appears in the conditional-predicate
       /// and SQL-percent-numeric methods, with Literal in place of Index in the former.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlCollectionNumericSubExprMatcher(matching::IMatcher CollectionExprPropMatcher, matching::IMatcher KeywordPropMatcher, matching::OptionMatcher LparPropMatcher, matching::OptionMatcher IndexPropMatcher, matching::OptionMatcher RparPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlCollectionNumericSubExprMatcher(CollectionExprPropMatcher,KeywordPropMatcher,LparPropMatcher,IndexPropMatcher,RparPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlConditionalPredicateMatcher(matching::IMatcher KeywordPropMatcher, matching::OptionMatcher LparPropMatcher, matching::OptionMatcher LiteralPropMatcher, matching::OptionMatcher RparPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlConditionalPredicateMatcher(KeywordPropMatcher,LparPropMatcher,LiteralPropMatcher,RparPropMatcher);

            return handler;
       }
       /// <summary>
       /// Both operands are IMatcher: the first argument goes to the first expression and the
       /// second to the second, so swapping them changes which operand each matcher checks.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlExponentExprMatcher(matching::IMatcher FirstExprPropMatcher, matching::IMatcher SecondExprPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlExponentExprMatcher(FirstExprPropMatcher,SecondExprPropMatcher);

            return handler;
       }
       /// <summary>
       /// The cursor matcher comes before the keyword matcher, and both are required.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlNamedCursorPercentBooleanMatcher(matching::IMatcher NamedCursorPropMatcher, matching::IMatcher KeywordPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlNamedCursorPercentBooleanMatcher(NamedCursorPropMatcher,KeywordPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlNamedCursorPercentNumericMatcher(matching::IMatcher NamedCursorPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlNamedCursorPercentNumericMatcher(NamedCursorPropMatcher);

            return handler;
       }
       /// <summary>
       /// Forwards the single placeholder matcher unchanged.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlPlaceHolderExprMatcher(matching::IMatcher PlaceHolderPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlPlaceHolderExprMatcher(PlaceHolderPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlSqlPercentBooleanMatcher(matching::IMatcher KeywordPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlSqlPercentBooleanMatcher(KeywordPropMatcher);

            return handler;
       }
       /// <summary>
       /// The required keyword is followed by optional Lpar, Index and Rpar matchers, unlike the
       /// boolean variant above, which takes the keyword alone.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlSqlPercentNumericMatcher(matching::IMatcher KeywordPropMatcher, matching::OptionMatcher LparPropMatcher, matching::OptionMatcher IndexPropMatcher, matching::OptionMatcher RparPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlSqlPercentNumericMatcher(KeywordPropMatcher,LparPropMatcher,IndexPropMatcher,RparPropMatcher);

            return handler;
       }
       public virtual matching::IMatcher CreateOraPlExpressionTargetMatcher(matching::IMatcher ExprPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlExpressionTargetMatcher(ExprPropMatcher);

            return handler;
       }
       /// <summary>
       /// Index, bounds clause and DML statement are required IMatcher values, with the two
       /// OptionMatcher slots for save and exceptions placed between bounds and DML.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlForAllStatementMatcher(matching::IMatcher IndexPropMatcher, matching::IMatcher BoundsClausePropMatcher, matching::OptionMatcher SavePropMatcher, matching::OptionMatcher ExceptionsPropMatcher, matching::IMatcher DmlStatementPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlForAllStatementMatcher(IndexPropMatcher,BoundsClausePropMatcher,SavePropMatcher,ExceptionsPropMatcher,DmlStatementPropMatcher);

            return handler;
       }
       /// <summary>
       /// The iterator matcher comes first and the loop body second. Both are required.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlForLoopStatementMatcher(matching::IMatcher IteratorPropMatcher, matching::IMatcher BasicLoopPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlForLoopStatementMatcher(IteratorPropMatcher,BasicLoopPropMatcher);

            return handler;
       }
       /// <summary>
       /// Has the same signature as CreateOraPlFunctionDefinitionMatcher: heading, a sequence over
       /// Ast.IOraPropertyClause, and an optional routine body. Only the constructed class differs,
       /// so a mix-up between the two compiles.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlFunctionDeclarationMatcher(matching::IMatcher HeadingPropMatcher, matching::ISeqMatcher<Ast.IOraPropertyClause> PropertiesPropMatcher, matching::OptionMatcher RoutineBodyPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlFunctionDeclarationMatcher(HeadingPropMatcher,PropertiesPropMatcher,RoutineBodyPropMatcher);

            return handler;
       }
       /// <summary>
       /// The definition counterpart of the declaration method above. Its arguments are forwarded
       /// identically, and the result is a MatcherProcessor.OraPlFunctionDefinitionMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlFunctionDefinitionMatcher(matching::IMatcher HeadingPropMatcher, matching::ISeqMatcher<Ast.IOraPropertyClause> PropertiesPropMatcher, matching::OptionMatcher RoutineBodyPropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlFunctionDefinitionMatcher(HeadingPropMatcher,PropertiesPropMatcher,RoutineBodyPropMatcher);

            return handler;
       }
       /// <summary>
       /// Keyword or result clause comes in as a single ChoiceMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlFunctionDescriptionItemMatcher(matching::ChoiceMatcher KeywordOrResultClausePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlFunctionDescriptionItemMatcher(KeywordOrResultClausePropMatcher);

            return handler;
       }
       /// <summary>
       /// The procedure-or-function matcher, the name and the return clause are required IMatcher
       /// values, while the parameter list between them is an OptionMatcher. The result fits the
       /// HeadingPropMatcher slot of the two methods above, which accept any IMatcher.
       /// </summary>
       public virtual matching::IMatcher CreateOraPlFunctionHeadingMatcher(matching::IMatcher ProcedureOrFunctionPropMatcher, matching::IMatcher NamePropMatcher, matching::OptionMatcher ParametersListPropMatcher, matching::IMatcher ReturnClausePropMatcher)
       {
            matching::IMatcher handler = new MatcherProcessor.OraPlFunctionHeadingMatcher(ProcedureOrFunctionPropMatcher,NamePropMatcher,ParametersListPropMatcher,ReturnClausePropMatcher);

            return handler;
       }
}
