/*
 * Builds matcher objects for the types nested in MatcherProcessor. Each Create method takes one
 * matcher per property of its target and passes them unchanged, in declaration order, to that
 * type's constructor, then returns the new object typed as IMatcher. The class has no fields, so
 * calls share no state and may be made in any order. Each call allocates a fresh matcher and
 * nothing is cached. Child matchers are parameters, so the caller builds the inner ones first and
 * nests calls to assemble a matcher tree from the leaves up. Every method is virtual, so a
 * subclass can replace the matcher for one target type and inherit the rest.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast.AMG
{
    /// <summary>
    /// The attribute makes code-coverage tools skip the class; it has no effect on what the methods
    /// return at run time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// The parameter types limit what a caller may pass. IMatcher accepts any matcher,
        /// OptionMatcher accepts only that class or a subclass, and
        /// ISeqMatcher&lt;SqlAddColumnElement&gt; is tied to that element type. Four of the five
        /// parameters here are OptionMatcher. Swapping two of them at a call site still compiles
        /// but binds a matcher to the wrong property, because the constructor call below is purely
        /// positional.
        /// </summary>
        public virtual IMatcher CreateVtAddTableElementMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfNotExistsPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher, OptionMatcher RparPropMatcher)
        {
            // No argument is checked here, so a null reaches the constructor as-is, and that
            // constructor alone decides whether it is accepted.
            return new MatcherProcessor.VtAddTableElementMatcher(ColumnPropMatcher, IfNotExistsPropMatcher, LparPropMatcher, ElementsPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// The sequence matcher's element type is the interface ISqlConstraintCharacteristics, not
        /// a concrete class. The two IMatcher arguments come first and the sequence comes last,
        /// matching the constructor's order.
        /// </summary>
        public virtual IMatcher CreateVtAlterTableConstraintDefinitionMatcher(IMatcher ConstraintNamePropMatcher, IMatcher KeywordPropMatcher, ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher)
        {
            return new MatcherProcessor.VtAlterTableConstraintDefinitionMatcher(ConstraintNamePropMatcher, KeywordPropMatcher, CharacteristicsPropMatcher);
        }

        /// <summary>
        /// Single-argument factories such as this one only wrap one child matcher. Overriding this
        /// method in a subclass changes only what is built for VtAlterTableSetMatcher.
        /// </summary>
        public virtual IMatcher CreateVtAlterTableSetMatcher(IMatcher ActionPropMatcher)
        {
            return new MatcherProcessor.VtAlterTableSetMatcher(ActionPropMatcher);
        }

        public virtual IMatcher CreateVtEncodingProjectionsMatcher(IMatcher EncodingClausePropMatcher, IMatcher ProjectionsListPropMatcher)
        {
            return new MatcherProcessor.VtEncodingProjectionsMatcher(EncodingClausePropMatcher, ProjectionsListPropMatcher);
        }

        public virtual IMatcher CreateVtForceOuterMatcher(IMatcher IntegerPropMatcher)
        {
            return new MatcherProcessor.VtForceOuterMatcher(IntegerPropMatcher);
        }

        public virtual IMatcher CreateVtMergeoutMatcher(IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.VtMergeoutMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// The first argument may be any IMatcher, while the second must be an OptionMatcher.
        /// Passing a plain IMatcher in the second position fails at compile time rather than at
        /// match time.
        /// </summary>
        public virtual IMatcher CreateVtPartitionReorganizeMatcher(IMatcher PartitionClausePropMatcher, OptionMatcher ReorganizePropMatcher)
        {
            return new MatcherProcessor.VtPartitionReorganizeMatcher(PartitionClausePropMatcher, ReorganizePropMatcher);
        }

        /// <summary>
        /// With no parameters, each call still executes `new`. Two calls therefore give two
        /// distinct objects, and comparing them by reference reports them as different.
        /// </summary>
        public virtual IMatcher CreateVtRemovePartitioningMatcher()
        {
            return new MatcherProcessor.VtRemovePartitioningMatcher();
        }

        public virtual IMatcher CreateVtReorganizeMatcher()
        {
            return new MatcherProcessor.VtReorganizeMatcher();
        }

        /// <summary>
        /// The keyword matcher is required as an IMatcher, and the schema matcher is typed as
        /// OptionMatcher. Callers must keep this order.
        /// </summary>
        public virtual IMatcher CreateVtSchemaPrivilegesMatcher(IMatcher KeywordPropMatcher, OptionMatcher SchemaPropMatcher)
        {
            return new MatcherProcessor.VtSchemaPrivilegesMatcher(KeywordPropMatcher, SchemaPropMatcher);
        }

        public virtual IMatcher CreateVtSetActivePartitionCountMatcher(IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.VtSetActivePartitionCountMatcher(ValuePropMatcher);
        }

        public virtual IMatcher CreateVtSetDropExpressionMatcher(IMatcher KeywordPropMatcher, IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.VtSetDropExpressionMatcher(KeywordPropMatcher, ExpressionPropMatcher);
        }

        public virtual IMatcher CreateVtSetSchemaMatcher(IMatcher SchemaNamePropMatcher)
        {
            return new MatcherProcessor.VtSetSchemaMatcher(SchemaNamePropMatcher);
        }

        /// <summary>
        /// The single argument is a sequence matcher over SqlNameExprValue elements. A matcher
        /// typed for a different element type will not compile here.
        /// </summary>
        public virtual IMatcher CreateVtUsingParametersMatcher(ISeqMatcher<SqlNameExprValue> ExprPropMatcher)
        {
            return new MatcherProcessor.VtUsingParametersMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The sequence matcher comes first and the OptionMatcher second, the reverse of the order
        /// used in CreateVtAddTableElementMatcher. Call sites must follow each signature
        /// separately.
        /// </summary>
        public virtual IMatcher CreateVtCreateProcedureStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, OptionMatcher IfNotExistsPropMatcher)
        {
            return new MatcherProcessor.VtCreateProcedureStartMatcher(StartOptionsPropMatcher, IfNotExistsPropMatcher);
        }

        /// <summary>
        /// All three arguments are plain IMatcher values of the same static type, so the compiler
        /// cannot catch external-name, language-name and user-name matchers passed in the wrong
        /// order.
        /// </summary>
        public virtual IMatcher CreateVtExternalRoutineBodyMatcher(IMatcher ExternalNamePropMatcher, IMatcher LanguageNamePropMatcher, IMatcher UserNamePropMatcher)
        {
            return new MatcherProcessor.VtExternalRoutineBodyMatcher(ExternalNamePropMatcher, LanguageNamePropMatcher, UserNamePropMatcher);
        }

        public virtual IMatcher CreateVtAutoIncrementSequenceMatcher(OptionMatcher ParenthesizedExprPropMatcher)
        {
            return new MatcherProcessor.VtAutoIncrementSequenceMatcher(ParenthesizedExprPropMatcher);
        }

        public virtual IMatcher CreateVtDefaultUsingClauseMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtDefaultUsingClauseMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateVtSetUsingClauseMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtSetUsingClauseMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The name-definition argument is an OptionMatcher and the using-clause argument a plain
        /// IMatcher. A matcher built by CreateVtSetUsingClauseMatcher is one value a caller can
        /// pass as the second argument.
        /// </summary>
        public virtual IMatcher CreateVtSetUsingColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UsingClausePropMatcher)
        {
            return new MatcherProcessor.VtSetUsingColumnConstraintMatcher(NameDefinitionPropMatcher, UsingClausePropMatcher);
        }

        public virtual IMatcher CreateVtInheritedPrivilegesOptionMatcher(IMatcher InheritedPrivilegesPropMatcher)
        {
            return new MatcherProcessor.VtInheritedPrivilegesOptionMatcher(InheritedPrivilegesPropMatcher);
        }

        public virtual IMatcher CreateVtKsafeOptionMatcher(OptionMatcher NumericConstantPropMatcher)
        {
            return new MatcherProcessor.VtKsafeOptionMatcher(NumericConstantPropMatcher);
        }

        public virtual IMatcher CreateVtPartitionClauseOptionMatcher(IMatcher PartitionExprPropMatcher, OptionMatcher GroupByClausePropMatcher, OptionMatcher ActivePartitionCountExprPropMatcher)
        {
            return new MatcherProcessor.VtPartitionClauseOptionMatcher(PartitionExprPropMatcher, GroupByClausePropMatcher, ActivePartitionCountExprPropMatcher);
        }

        public virtual IMatcher CreateVtSegmentationSpecOptionMatcher(IMatcher SegmentationSpecPropMatcher)
        {
            return new MatcherProcessor.VtSegmentationSpecOptionMatcher(SegmentationSpecPropMatcher);
        }

        /// <summary>
        /// The middle parameter name Option_PropMatcher is kept exactly as the constructor expects
        /// positionally. The sequence matcher is typed over SqlColumnDefinition, the same element
        /// type used by CreateVtRowTypeMatcher and CreateVtGroupedClauseMatcher.
        /// </summary>
        public virtual IMatcher CreateVtAsCopyColumnsMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher Option_PropMatcher, ISeqMatcher<SqlColumnDefinition> ColumnDefinitionsPropMatcher)
        {
            return new MatcherProcessor.VtAsCopyColumnsMatcher(ColumnPropMatcher, Option_PropMatcher, ColumnDefinitionsPropMatcher);
        }

        /// <summary>
        /// The sequence element type is VtAsCopyFromSource from this namespace, so a caller can
        /// fill it with items matched by matchers from CreateVtAsCopyFromSourceMatcher.
        /// </summary>
        public virtual IMatcher CreateVtAsCopyFromMatcher(OptionMatcher CopyColumnOptionPropMatcher, ISeqMatcher<VtAsCopyFromSource> FromSourcePropMatcher)
        {
            return new MatcherProcessor.VtAsCopyFromMatcher(CopyColumnOptionPropMatcher, FromSourcePropMatcher);
        }

        public virtual IMatcher CreateVtAsCopyFromSourceMatcher(IMatcher SourcePropMatcher, OptionMatcher OnOptionPropMatcher)
        {
            return new MatcherProcessor.VtAsCopyFromSourceMatcher(SourcePropMatcher, OnOptionPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments of identical type are forwarded positionally: managed,
        /// or-replace, table scope, then if-not-exists. The compiler will not flag a reordering.
        /// </summary>
        public virtual IMatcher CreateVtCreateExternalTableStartMatcher(OptionMatcher ManagedPropMatcher, OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher)
        {
            return new MatcherProcessor.VtCreateExternalTableStartMatcher(ManagedPropMatcher, OrReplacePropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);
        }

        public virtual IMatcher CreateVtFromSourceOnMatcher(IMatcher SourceNamePropMatcher)
        {
            return new MatcherProcessor.VtFromSourceOnMatcher(SourceNamePropMatcher);
        }

        /// <summary>
        /// This is the widest factory, with nine arguments. TableSubqueryPropMatcher, the sixth, is
        /// the only one typed as plain IMatcher; the other eight must be OptionMatcher instances.
        /// </summary>
        public virtual IMatcher CreateVtAsSubqueryClauseMatcher(OptionMatcher ColumnNameListPropMatcher, OptionMatcher InheritedPrivilegesPropMatcher, OptionMatcher OnCommitPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher EpochClausePropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher, OptionMatcher EncodedByClausePropMatcher, OptionMatcher SegmentationSpecPropMatcher)
        {
            return new MatcherProcessor.VtAsSubqueryClauseMatcher(ColumnNameListPropMatcher, InheritedPrivilegesPropMatcher, OnCommitPropMatcher, AasPropMatcher, EpochClausePropMatcher, TableSubqueryPropMatcher, WithOrWithoutDataPropMatcher, EncodedByClausePropMatcher, SegmentationSpecPropMatcher);
        }

        public virtual IMatcher CreateVtLikeTableSourceMatcher(IMatcher SourceTablePropMatcher, ISeqMatcher<SqlTableLikeClauseOption> LikeClauseOptionsPropMatcher, OptionMatcher InheritedPrivilegesPropMatcher)
        {
            return new MatcherProcessor.VtLikeTableSourceMatcher(SourceTablePropMatcher, LikeClauseOptionsPropMatcher, InheritedPrivilegesPropMatcher);
        }

        public virtual IMatcher CreateVtNoProjectionMatcher()
        {
            return new MatcherProcessor.VtNoProjectionMatcher();
        }

        public virtual IMatcher CreateVtColumnNameDefinitionMatcher(OptionMatcher NamePropMatcher, OptionMatcher EncodingClausePropMatcher, OptionMatcher AccessrankClausePropMatcher, OptionMatcher GroupedClausePropMatcher)
        {
            return new MatcherProcessor.VtColumnNameDefinitionMatcher(NamePropMatcher, EncodingClausePropMatcher, AccessrankClausePropMatcher, GroupedClausePropMatcher);
        }

        /// <summary>
        /// This has the same shape as CreateVtCreateExternalTableStartMatcher, four OptionMatcher
        /// arguments. Here the third slot is the flexible-keyword matcher instead of table scope,
        /// and the managed slot is absent.
        /// </summary>
        public virtual IMatcher CreateVtCreateTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher FlexibleKeywordPropMatcher, OptionMatcher IfNotExistsPropMatcher)
        {
            return new MatcherProcessor.VtCreateTableStartMatcher(OrReplacePropMatcher, TableScopePropMatcher, FlexibleKeywordPropMatcher, IfNotExistsPropMatcher);
        }

        /// <summary>
        /// Of the seven arguments, only CursorNamePropMatcher is a plain IMatcher. The third slot
        /// takes an OptionMatcher for arguments, where the unbound declare factory takes a required
        /// type matcher instead.
        /// </summary>
        public virtual IMatcher CreateVtCursorBoundDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ArgumentsPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
        {
            return new MatcherProcessor.VtCursorBoundDeclareMatcher(DeclarePropMatcher, CursorNamePropMatcher, CursorPropertiesPropMatcher, ArgumentsPropMatcher, ForPropMatcher, SetQueryOrNamePropMatcher, UpdatabilityClausePropMatcher);
        }

        /// <summary>
        /// This differs from the unbound open factory only in its second argument. Here it is an
        /// arguments matcher; there it is a query matcher. Both are plain IMatcher values.
        /// </summary>
        public virtual IMatcher CreateVtCursorBoundOpenStatementMatcher(IMatcher CursorNamePropMatcher, IMatcher ArgumentsPropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new MatcherProcessor.VtCursorBoundOpenStatementMatcher(CursorNamePropMatcher, ArgumentsPropMatcher, UsingPropMatcher);
        }

        public virtual IMatcher CreateVtCursorFetchStatementMatcher(IMatcher VariablesPropMatcher, IMatcher CursorNamePropMatcher)
        {
            return new MatcherProcessor.VtCursorFetchStatementMatcher(VariablesPropMatcher, CursorNamePropMatcher);
        }

        /// <summary>
        /// This mirrors the bound declare factory. It has two required IMatcher arguments, cursor
        /// name then type, and no arguments parameter, so the remaining OptionMatcher values shift
        /// one position compared with that method.
        /// </summary>
        public virtual IMatcher CreateVtCursorUnboundDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, IMatcher TypePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
        {
            return new MatcherProcessor.VtCursorUnboundDeclareMatcher(DeclarePropMatcher, CursorNamePropMatcher, TypePropMatcher, CursorPropertiesPropMatcher, ForPropMatcher, SetQueryOrNamePropMatcher, UpdatabilityClausePropMatcher);
        }

        public virtual IMatcher CreateVtCursorUnboundOpenStatementMatcher(IMatcher CursorNamePropMatcher, IMatcher QueryPropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new MatcherProcessor.VtCursorUnboundOpenStatementMatcher(CursorNamePropMatcher, QueryPropMatcher, UsingPropMatcher);
        }

        public virtual IMatcher CreateVtArrayTypeMatcher(IMatcher ArrayDefinitionPropMatcher, OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.VtArrayTypeMatcher(ArrayDefinitionPropMatcher, SizePropMatcher);
        }

        public virtual IMatcher CreateVtCanonicalFloatVarcharTypeMatcher()
        {
            return new MatcherProcessor.VtCanonicalFloatVarcharTypeMatcher();
        }

        /// <summary>
        /// The data-type matcher is required. The comma and max-elements matchers must be
        /// OptionMatcher instances, in that order.
        /// </summary>
        public virtual IMatcher CreateVtComplexTypeDefinitionMatcher(IMatcher DataTypePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher MaxElementsPropMatcher)
        {
            return new MatcherProcessor.VtComplexTypeDefinitionMatcher(DataTypePropMatcher, CommaPropMatcher, MaxElementsPropMatcher);
        }

        /// <summary>
        /// Here the time-precision matcher is a plain IMatcher. CreateVtSmallDateTimeMatcher types
        /// the same-named parameter as OptionMatcher, so a matcher valid for one may not compile
        /// for the other.
        /// </summary>
        public virtual IMatcher CreateVtDateMatcher(IMatcher TimePrecisionPropMatcher)
        {
            return new MatcherProcessor.VtDateMatcher(TimePrecisionPropMatcher);
        }

        /// <summary>
        /// This signature is identical to CreateVtLongVarcharTypeMatcher below, but the two build
        /// different nested types. Overriding one in a subclass leaves the other unchanged.
        /// </summary>
        public virtual IMatcher CreateVtLongVarbinaryTypeMatcher(OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.VtLongVarbinaryTypeMatcher(SizePropMatcher);
        }

        public virtual IMatcher CreateVtLongVarcharTypeMatcher(OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.VtLongVarcharTypeMatcher(SizePropMatcher);
        }

        /// <summary>
        /// The single sequence argument is typed over SqlDataType elements. Any key and value
        /// matchers are carried inside that one sequence rather than as separate parameters.
        /// </summary>
        public virtual IMatcher CreateVtMapTypeMatcher(ISeqMatcher<SqlDataType> KeyValuePropMatcher)
        {
            return new MatcherProcessor.VtMapTypeMatcher(KeyValuePropMatcher);
        }

        public virtual IMatcher CreateVtRefCursorTypeMatcher()
        {
            return new MatcherProcessor.VtRefCursorTypeMatcher();
        }

        public virtual IMatcher CreateVtRowTypeMatcher(ISeqMatcher<SqlColumnDefinition> ColumnDefinitionPropMatcher)
        {
            return new MatcherProcessor.VtRowTypeMatcher(ColumnDefinitionPropMatcher);
        }

        public virtual IMatcher CreateVtSetTypeMatcher(IMatcher SetDefinitionPropMatcher, OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.VtSetTypeMatcher(SetDefinitionPropMatcher, SizePropMatcher);
        }

        public virtual IMatcher CreateVtSmallDateTimeMatcher(OptionMatcher TimePrecisionPropMatcher)
        {
            return new MatcherProcessor.VtSmallDateTimeMatcher(TimePrecisionPropMatcher);
        }

        public virtual IMatcher CreateVtTimezoneMatcher()
        {
            return new MatcherProcessor.VtTimezoneMatcher();
        }

        public virtual IMatcher CreateVtActivePartitionCountExprMatcher(IMatcher IntegerValuePropMatcher)
        {
            return new MatcherProcessor.VtActivePartitionCountExprMatcher(IntegerValuePropMatcher);
        }

        public virtual IMatcher CreateVtExplicitSafeCastMatcher(IMatcher ExprPropMatcher, IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.VtExplicitSafeCastMatcher(ExprPropMatcher, DataTypePropMatcher);
        }

        public virtual IMatcher CreateVtNullsEqualExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtNullsEqualExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The regex argument is a sequence matcher over SqlExpr, followed by an optional operator
        /// matcher. CreateVtRegexMatcher below takes a single event matcher in the first slot
        /// instead.
        /// </summary>
        public virtual IMatcher CreateVtParenthesizedRegexMatcher(ISeqMatcher<SqlExpr> RegexPropMatcher, OptionMatcher OperatorPropMatcher)
        {
            return new MatcherProcessor.VtParenthesizedRegexMatcher(RegexPropMatcher, OperatorPropMatcher);
        }

        public virtual IMatcher CreateVtRegexMatcher(IMatcher EventPropMatcher, OptionMatcher OperatorPropMatcher)
        {
            return new MatcherProcessor.VtRegexMatcher(EventPropMatcher, OperatorPropMatcher);
        }

        /// <summary>
        /// The parenthesized-expression matcher is required and the correlation clause is an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateVtRowExpressionMatcher(IMatcher ParenthesizedExprPropMatcher, OptionMatcher CorrelationClausePropMatcher)
        {
            return new MatcherProcessor.VtRowExpressionMatcher(ParenthesizedExprPropMatcher, CorrelationClausePropMatcher);
        }

        public virtual IMatcher CreateVtSetExpressionMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
        {
            return new MatcherProcessor.VtSetExpressionMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Name and colon-assign are both OptionMatcher and come before the required value matcher.
        /// Swapping the first two compiles unnoticed.
        /// </summary>
        public virtual IMatcher CreateVtCursorArgMatcher(OptionMatcher NamePropMatcher, OptionMatcher ColonAssignPropMatcher, IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.VtCursorArgMatcher(NamePropMatcher, ColonAssignPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// The sequence is typed over VtCursorArg, whose items a caller can match with matchers
        /// from CreateVtCursorArgMatcher.
        /// </summary>
        public virtual IMatcher CreateVtCursorArgListMatcher(ISeqMatcher<VtCursorArg> ArgListPropMatcher)
        {
            return new MatcherProcessor.VtCursorArgListMatcher(ArgListPropMatcher);
        }

        public virtual IMatcher CreateVtForCursorBodyMatcher(IMatcher CursorNamePropMatcher, OptionMatcher ArgumentsPropMatcher)
        {
            return new MatcherProcessor.VtForCursorBodyMatcher(CursorNamePropMatcher, ArgumentsPropMatcher);
        }

        /// <summary>
        /// Reverse and by-expression are optional and sit at both ends. The two required bound
        /// matchers are in the middle, left before right.
        /// </summary>
        public virtual IMatcher CreateVtForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher)
        {
            return new MatcherProcessor.VtForRangeBodyMatcher(ReversePropMatcher, LeftExprPropMatcher, RightExprPropMatcher, ByExprPropMatcher);
        }

        /// <summary>
        /// The binary operator factories from here to CreateVtExponentiationOperatorMatcher share a
        /// left-then-right shape. Passing the operands reversed compiles but matches the mirrored
        /// tree.
        /// </summary>
        public virtual IMatcher CreateVtDivisionOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.VtDivisionOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateVtEqualVariantOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.VtEqualVariantOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateVtExclusiveOrOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.VtExclusiveOrOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateVtExponentiationOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.VtExponentiationOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// The unary operator factories from here to CreateVtSquareRootOperatorMatcher each wrap
        /// one operand matcher. They differ only in the nested type they construct.
        /// </summary>
        public virtual IMatcher CreateVtAbsoluteOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtAbsoluteOperatorMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateVtCubeRootOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtCubeRootOperatorMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateVtFactorialOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtFactorialOperatorMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateVtFactorialPrefixOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtFactorialPrefixOperatorMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateVtSquareRootOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.VtSquareRootOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The five arguments alternate between required and optional: left expression, optional
        /// not, like operator, right expression, optional escape specifier.
        /// </summary>
        public virtual IMatcher CreateVtLikePredicateMatcher(IMatcher LeftExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher LikeOperatorPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
            return new MatcherProcessor.VtLikePredicateMatcher(LeftExprPropMatcher, NotPropMatcher, LikeOperatorPropMatcher, RightExprPropMatcher, EscapeSpecifierPropMatcher);
        }

        public virtual IMatcher CreateVtDefineBodyClausesMatcher(IMatcher NamePropMatcher, IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.VtDefineBodyClausesMatcher(NamePropMatcher, ConditionPropMatcher);
        }

        /// <summary>
        /// The sequence is typed over VtDefineBodyClauses, whose items a caller can match with
        /// matchers from CreateVtDefineBodyClausesMatcher.
        /// </summary>
        public virtual IMatcher CreateVtDefineEventMatcher(ISeqMatcher<VtDefineBodyClauses> DefineClausesPropMatcher)
        {
            return new MatcherProcessor.VtDefineEventMatcher(DefineClausesPropMatcher);
        }

        /// <summary>
        /// Offset-within is the only optional argument. The limit value and the over expression are
        /// both required plain IMatcher values.
        /// </summary>
        public virtual IMatcher CreateVtLimitClauseMatcher(OptionMatcher OffsetWithinPropMatcher, IMatcher LimitValuePropMatcher, IMatcher OverExpressionPropMatcher)
        {
            return new MatcherProcessor.VtLimitClauseMatcher(OffsetWithinPropMatcher, LimitValuePropMatcher, OverExpressionPropMatcher);
        }

        public virtual IMatcher CreateVtMatchClauseMatcher(IMatcher MatchBodyPropMatcher)
        {
            return new MatcherProcessor.VtMatchClauseMatcher(MatchBodyPropMatcher);
        }

        /// <summary>
        /// Only the partition matcher is optional. Order by, define event, pattern and match rule
        /// are all plain IMatcher values forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateVtMatchClauseBodyMatcher(OptionMatcher PartitionPropMatcher, IMatcher OrderByPropMatcher, IMatcher DefineEventPropMatcher, IMatcher PatternPropMatcher, IMatcher MatchRulePropMatcher)
        {
            return new MatcherProcessor.VtMatchClauseBodyMatcher(PartitionPropMatcher, OrderByPropMatcher, DefineEventPropMatcher, PatternPropMatcher, MatchRulePropMatcher);
        }

        public virtual IMatcher CreateVtMatchRuleMatcher(IMatcher AllFirstPropMatcher, IMatcher EventsPropMatcher)
        {
            return new MatcherProcessor.VtMatchRuleMatcher(AllFirstPropMatcher, EventsPropMatcher);
        }

        public virtual IMatcher CreateVtPatternClauseMatcher(IMatcher NamePropMatcher, IMatcher RegexPropMatcher)
        {
            return new MatcherProcessor.VtPatternClauseMatcher(NamePropMatcher, RegexPropMatcher);
        }

        /// <summary>
        /// The first three arguments are required IMatcher values, and the trailing order-by
        /// matcher must be an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateVtTimeSeriesClauseMatcher(IMatcher ColumnNamePropMatcher, IMatcher TimeSpectPropMatcher, IMatcher OverClausePropMatcher, OptionMatcher OrderByPropMatcher)
        {
            return new MatcherProcessor.VtTimeSeriesClauseMatcher(ColumnNamePropMatcher, TimeSpectPropMatcher, OverClausePropMatcher, OrderByPropMatcher);
        }

        public virtual IMatcher CreateVtViewInheritedPrivilegesMatcher(IMatcher IncludePropMatcher)
        {
            return new MatcherProcessor.VtViewInheritedPrivilegesMatcher(IncludePropMatcher);
        }

        public virtual IMatcher CreateVtAccessrankClauseMatcher(IMatcher NumericConstantPropMatcher)
        {
            return new MatcherProcessor.VtAccessrankClauseMatcher(NumericConstantPropMatcher);
        }

        public virtual IMatcher CreateVtAllProjectionsMatcher()
        {
            return new MatcherProcessor.VtAllProjectionsMatcher();
        }

        public virtual IMatcher CreateVtEnabledDisabledConstraintOptionMatcher(IMatcher EnabledDisabledPropMatcher)
        {
            return new MatcherProcessor.VtEnabledDisabledConstraintOptionMatcher(EnabledDisabledPropMatcher);
        }

        public virtual IMatcher CreateVtEncodedByClauseMatcher(ISeqMatcher<SqlName> ColumnListPropMatcher)
        {
            return new MatcherProcessor.VtEncodedByClauseMatcher(ColumnListPropMatcher);
        }

        public virtual IMatcher CreateVtEncodingClauseMatcher(IMatcher EncodingTypePropMatcher)
        {
            return new MatcherProcessor.VtEncodingClauseMatcher(EncodingTypePropMatcher);
        }

        /// <summary>
        /// This is the only factory that takes a ChoiceMatcher, so its first argument must be of
        /// that class. The query matcher that follows is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateVtEpochMatcher(ChoiceMatcher LatestOrNumericLiteralPropMatcher, OptionMatcher QueryPropMatcher)
        {
            return new MatcherProcessor.VtEpochMatcher(LatestOrNumericLiteralPropMatcher, QueryPropMatcher);
        }

        public virtual IMatcher CreateVtEpochQueryMatcher(OptionMatcher QueryPropMatcher)
        {
            return new MatcherProcessor.VtEpochQueryMatcher(QueryPropMatcher);
        }

        /// <summary>
        /// This adds a required expression matcher in front of the same optional query matcher that
        /// CreateVtEpochQueryMatcher takes alone.
        /// </summary>
        public virtual IMatcher CreateVtEpochTimeMatcher(IMatcher ExprPropMatcher, OptionMatcher QueryPropMatcher)
        {
            return new MatcherProcessor.VtEpochTimeMatcher(ExprPropMatcher, QueryPropMatcher);
        }

        public virtual IMatcher CreateVtGroupByClauseMatcher(IMatcher GroupExprPropMatcher)
        {
            return new MatcherProcessor.VtGroupByClauseMatcher(GroupExprPropMatcher);
        }

        /// <summary>
        /// The parameter name ColumReferenceListPropMatcher is kept as it stands. Its type is a
        /// sequence matcher over SqlColumnDefinition.
        /// </summary>
        public virtual IMatcher CreateVtGroupedClauseMatcher(ISeqMatcher<SqlColumnDefinition> ColumReferenceListPropMatcher)
        {
            return new MatcherProcessor.VtGroupedClauseMatcher(ColumReferenceListPropMatcher);
        }

        /// <summary>
        /// The expression matcher is required and the offset matcher optional, forwarded in that
        /// order.
        /// </summary>
        public virtual IMatcher CreateVtHashSegmentationClauseMatcher(IMatcher ExpressionPropMatcher, OptionMatcher OffsetPropMatcher)
        {
            return new MatcherProcessor.VtHashSegmentationClauseMatcher(ExpressionPropMatcher, OffsetPropMatcher);
        }

        public virtual IMatcher CreateVtInheritedPrivilegesMatcher(IMatcher IncludeExcludePropMatcher, OptionMatcher SchemaPropMatcher)
        {
            return new MatcherProcessor.VtInheritedPrivilegesMatcher(IncludeExcludePropMatcher, SchemaPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments precede the SqlArgumentBase sequence, and one more follows
        /// it. The sequence's distinct type is the only position the compiler can check against a
        /// reordering.
        /// </summary>
        public virtual IMatcher CreateVtIntoClauseMatcher(OptionMatcher LocalGlobalPropMatcher, OptionMatcher TempTemporaryPropMatcher, OptionMatcher TablePropMatcher, ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher, OptionMatcher OnCommitScopePropMatcher)
        {
            return new MatcherProcessor.VtIntoClauseMatcher(LocalGlobalPropMatcher, TempTemporaryPropMatcher, TablePropMatcher, ArgumentsPropMatcher, OnCommitScopePropMatcher);
        }

        public virtual IMatcher CreateVtLimitAllMatcher()
        {
            return new MatcherProcessor.VtLimitAllMatcher();
        }

        public virtual IMatcher CreateVtOnCommitScopeMatcher(IMatcher DeletePreservePropMatcher)
        {
            return new MatcherProcessor.VtOnCommitScopeMatcher(DeletePreservePropMatcher);
        }

        public virtual IMatcher CreateVtProjectionClauseMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.VtProjectionClauseMatcher(KeywordPropMatcher);
        }

        public virtual IMatcher CreateVtProjectionsListMatcher(IMatcher ProjectionsListPropMatcher)
        {
            return new MatcherProcessor.VtProjectionsListMatcher(ProjectionsListPropMatcher);
        }

        public virtual IMatcher CreateVtRoutineBodyCompoundStatMatcher(IMatcher CompoundStatPropMatcher)
        {
            return new MatcherProcessor.VtRoutineBodyCompoundStatMatcher(CompoundStatPropMatcher);
        }

        public virtual IMatcher CreateVtSegmentationSpecMatcher()
        {
            return new MatcherProcessor.VtSegmentationSpecMatcher();
        }

        public virtual IMatcher CreateVtSpecificLanguageMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.VtSpecificLanguageMatcher(KeywordPropMatcher);
        }

        public virtual IMatcher CreateVtStatMatcher(IMatcher StatPropMatcher)
        {
            return new MatcherProcessor.VtStatMatcher(StatPropMatcher);
        }

        public virtual IMatcher CreateVtUnsegmentedClauseMatcher()
        {
            return new MatcherProcessor.VtUnsegmentedClauseMatcher();
        }

        /// <summary>
        /// Name then value, both required, are forwarded to the last nested constructor built by
        /// this class.
        /// </summary>
        public virtual IMatcher CreateVtValueArgumentMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.VtValueArgumentMatcher(NamePropMatcher, ValuePropMatcher);
        }
    }
}
