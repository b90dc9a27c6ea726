/*
 * Creates the matcher objects for the Snowflake-dialect AST classes. Each public virtual method
 * takes the part matchers for one node's properties, passes them unchanged and in the same order
 * to the constructor of a nested MatcherProcessor class, and returns the new object as IMatcher. A
 * caller builds a composite matcher bottom-up: the part matchers must exist before the method for
 * the enclosing node is called. The class has no fields and caches nothing, so two identical calls
 * give two distinct objects. A subclass can override any single method to supply its own matcher
 * for that node while inheriting the rest.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast.AMG {
    /// <summary>
    /// ExcludeFromCodeCoverage makes coverage tools leave every method of this class out of their
    /// figures, so the one-line bodies below add nothing to measured coverage.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory {
        /// <summary>
        /// All three parameters are plain IMatcher, so the compiler cannot catch arguments given in
        /// the wrong order. They reach the constructor as alter/modify keyword, column name, then
        /// column option, and that sequence must be kept by hand.
        /// </summary>
        public virtual IMatcher CreateSfAlterColumnMatcher(IMatcher AlterModifyPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher AlterColumnOptionPropMatcher) {
            return new MatcherProcessor.SfAlterColumnMatcher(AlterModifyPropMatcher, ColumnNamePropMatcher, AlterColumnOptionPropMatcher);
        }
        
        /// <summary>
        /// The if-exists slot accepts only an OptionMatcher, while the name and action slots take
        /// any IMatcher. The dynamic-table, schema, table and task methods below share this
        /// three-part signature.
        /// </summary>
        public virtual IMatcher CreateSfAlterDatabaseMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher) {
            return new MatcherProcessor.SfAlterDatabaseMatcher(IfExistsPropMatcher, NamePropMatcher, AlterActionPropMatcher);
        }
        
        /// <summary>
        /// Has exactly the same parameter list as CreateSfAlterDatabaseMatcher and differs only in
        /// the MatcherProcessor class it instantiates. A call to the wrong one of these twins
        /// compiles without warning.
        /// </summary>
        public virtual IMatcher CreateSfAlterDynamicTableMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher) {
            return new MatcherProcessor.SfAlterDynamicTableMatcher(IfExistsPropMatcher, NamePropMatcher, AlterActionPropMatcher);
        }
        
        /// <summary>
        /// The names part is a sequence matcher over SqlName rather than a single IMatcher, so a
        /// caller supplies one ISeqMatcher covering the whole list of names.
        /// </summary>
        public virtual IMatcher CreateSfAlterDynamicTableRefreshMatcher(ISeqMatcher<SqlName> NamesPropMatcher) {
            return new MatcherProcessor.SfAlterDynamicTableRefreshMatcher(NamesPropMatcher);
        }
        
        /// <summary>
        /// Same OptionMatcher, IMatcher, IMatcher shape as the database and table variants; only
        /// the constructed class differs.
        /// </summary>
        public virtual IMatcher CreateSfAlterSchemaMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher) {
            return new MatcherProcessor.SfAlterSchemaMatcher(IfExistsPropMatcher, NamePropMatcher, AlterActionPropMatcher);
        }
        
        /// <summary>
        /// Receives a single sequence matcher whose elements are SqlNameExprValue. The file-format
        /// and storage-integration methods take the same element type.
        /// </summary>
        public virtual IMatcher CreateSfAlterSetObjectPropertiesMatcher(ISeqMatcher<SqlNameExprValue> PropertiesPropMatcher) {
            return new MatcherProcessor.SfAlterSetObjectPropertiesMatcher(PropertiesPropMatcher);
        }
        
        /// <summary>
        /// Third of the five ALTER methods with the identical if-exists, name, action signature.
        /// The argument order passes through unchanged.
        /// </summary>
        public virtual IMatcher CreateSfAlterTableMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher) {
            return new MatcherProcessor.SfAlterTableMatcher(IfExistsPropMatcher, NamePropMatcher, AlterActionPropMatcher);
        }
        
        /// <summary>
        /// Same signature as the other ALTER methods; the task variant is picked purely by which
        /// method is called.
        /// </summary>
        public virtual IMatcher CreateSfAlterTaskMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher) {
            return new MatcherProcessor.SfAlterTaskMatcher(IfExistsPropMatcher, NamePropMatcher, AlterActionPropMatcher);
        }
        
        /// <summary>
        /// Takes no arguments and returns a new instance on every call, so callers comparing
        /// matchers by reference will see two calls as different objects.
        /// </summary>
        public virtual IMatcher CreateSfRefreshAlterActionMatcher() {
            return new MatcherProcessor.SfRefreshAlterActionMatcher();
        }
        
        /// <summary>
        /// Parameterless like the refresh variant just above. Nothing is reused between calls.
        /// </summary>
        public virtual IMatcher CreateSfResumeAlterActionMatcher() {
            return new MatcherProcessor.SfResumeAlterActionMatcher();
        }
        
        /// <summary>
        /// Its sequence element type is the interface ISqlName, unlike the SqlName sequences
        /// elsewhere in this class, so only an ISeqMatcher&lt;ISqlName&gt; fits here.
        /// </summary>
        public virtual IMatcher CreateSfAfterClauseMatcher(ISeqMatcher<ISqlName> NamesPropMatcher) {
            return new MatcherProcessor.SfAfterClauseMatcher(NamesPropMatcher);
        }
        
        /// <summary>
        /// A single expression matcher is forwarded as is; no wrapping or validation happens in
        /// this method.
        /// </summary>
        public virtual IMatcher CreateSfArgumentsClauseMatcher(IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfArgumentsClauseMatcher(ExpressionPropMatcher);
        }
        
        /// <summary>
        /// The assign slot must be an OptionMatcher and comes first, followed by the literal as a
        /// plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCommentClauseMatcher(OptionMatcher AssignPropMatcher, IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfCommentClauseMatcher(AssignPropMatcher, LiteralPropMatcher);
        }
        
        public virtual IMatcher CreateSfConfigClauseMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfConfigClauseMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Mixes one plain IMatcher for the option type with a sequence matcher over
        /// SqlNameExprValue for the format options, in that order.
        /// </summary>
        public virtual IMatcher CreateSfFileFormatMatcher(IMatcher OptionTypePropMatcher, ISeqMatcher<SqlNameExprValue> FormatTypeOptionsPropMatcher) {
            return new MatcherProcessor.SfFileFormatMatcher(OptionTypePropMatcher, FormatTypeOptionsPropMatcher);
        }
        
        /// <summary>
        /// This is one of only two methods here that demand a ChoiceMatcher. It sits between two
        /// OptionMatcher slots for the parentheses, so the three arguments cannot be reordered
        /// without a compile error unless both parentheses are swapped with each other.
        /// </summary>
        public virtual IMatcher CreateSfFileFormatClauseMatcher(OptionMatcher LparPropMatcher, ChoiceMatcher FormatOptionPropMatcher, OptionMatcher RparPropMatcher) {
            return new MatcherProcessor.SfFileFormatClauseMatcher(LparPropMatcher, FormatOptionPropMatcher, RparPropMatcher);
        }
        
        /// <summary>
        /// Two OptionMatcher slots (format name, then assign) come before the literal, which is the
        /// only plain IMatcher argument.
        /// </summary>
        public virtual IMatcher CreateSfFileFormatNameMatcher(OptionMatcher FormatNamePropMatcher, OptionMatcher AssignPropMatcher, IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfFileFormatNameMatcher(FormatNamePropMatcher, AssignPropMatcher, LiteralPropMatcher);
        }
        
        /// <summary>
        /// Parameterless, so the resulting matcher is built from no part matchers at all.
        /// </summary>
        public virtual IMatcher CreateSfRetryLastClauseMatcher() {
            return new MatcherProcessor.SfRetryLastClauseMatcher();
        }
        
        public virtual IMatcher CreateSfStageFileFormatOptionMatcher(IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfStageFileFormatOptionMatcher(ExpressionPropMatcher);
        }
        
        /// <summary>
        /// The sequence element type is SfStageQueryOption, a Snowflake-specific node type, rather
        /// than a shared ANSI one.
        /// </summary>
        public virtual IMatcher CreateSfStageQueryOptionsMatcher(ISeqMatcher<SfStageQueryOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfStageQueryOptionsMatcher(OptionsPropMatcher);
        }
        
        public virtual IMatcher CreateSfWhenClauseMatcher(IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfWhenClauseMatcher(ExpressionPropMatcher);
        }
        
        /// <summary>
        /// Four arguments: or-replace as an OptionMatcher, two plain IMatchers (the dcm keyword and
        /// the name), then a sequence matcher over SfDcmClause. CreateSfDcmDefineMatcher takes a
        /// sequence of that same element type.
        /// </summary>
        public virtual IMatcher CreateSfCreateDcmProjectMatcher(OptionMatcher OrReplacePropMatcher, IMatcher DcmPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<SfDcmClause> ClausesPropMatcher) {
            return new MatcherProcessor.SfCreateDcmProjectMatcher(OrReplacePropMatcher, DcmPropMatcher, NamePropMatcher, ClausesPropMatcher);
        }
        
        /// <summary>
        /// Wraps a single predecessor matcher and adds nothing of its own.
        /// </summary>
        public virtual IMatcher CreateSfDcmAfterMatcher(IMatcher PredecessorPropMatcher) {
            return new MatcherProcessor.SfDcmAfterMatcher(PredecessorPropMatcher);
        }
        
        /// <summary>
        /// Two plain IMatchers, the allowed-values keyword first and the value second; they are
        /// easy to swap by mistake since the types match.
        /// </summary>
        public virtual IMatcher CreateSfDcmAllowedValuesMatcher(IMatcher AllowedValuesPropMatcher, IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfDcmAllowedValuesMatcher(AllowedValuesPropMatcher, ValuePropMatcher);
        }
        
        /// <summary>
        /// The two leading plain IMatchers (target, then stage) are followed by two OptionMatchers,
        /// dot and qualifier. Both pairs share a type within the pair, so the order inside each
        /// pair is unchecked by the compiler.
        /// </summary>
        public virtual IMatcher CreateSfDcmAsCopyMatcher(IMatcher TargetPropMatcher, IMatcher StagePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher QualifierPropMatcher) {
            return new MatcherProcessor.SfDcmAsCopyMatcher(TargetPropMatcher, StagePropMatcher, DotPropMatcher, QualifierPropMatcher);
        }
        
        /// <summary>
        /// Forwards a query matcher only; no other part is needed for this node's matcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmAsQueryMatcher(IMatcher QueryPropMatcher) {
            return new MatcherProcessor.SfDcmAsQueryMatcher(QueryPropMatcher);
        }
        
        /// <summary>
        /// Forwards the routine-body matcher unchanged.
        /// </summary>
        public virtual IMatcher CreateSfDcmAsRoutineMatcher(IMatcher RoutineBodyPropMatcher) {
            return new MatcherProcessor.SfDcmAsRoutineMatcher(RoutineBodyPropMatcher);
        }
        
        /// <summary>
        /// Name first, value second, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmAssignmentMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfDcmAssignmentMatcher(NamePropMatcher, ValuePropMatcher);
        }
        
        /// <summary>
        /// Five arguments in this order: define keyword, kind as a sequence matcher over SqlIdent,
        /// name, signature as an OptionMatcher, and clauses as a sequence over SfDcmClause. The
        /// kind is a sequence, so a multi-word kind fits one argument.
        /// </summary>
        public virtual IMatcher CreateSfDcmDefineMatcher(IMatcher DefinePropMatcher, ISeqMatcher<SqlIdent> KindPropMatcher, IMatcher NamePropMatcher, OptionMatcher SignaturePropMatcher, ISeqMatcher<SfDcmClause> ClausesPropMatcher) {
            return new MatcherProcessor.SfDcmDefineMatcher(DefinePropMatcher, KindPropMatcher, NamePropMatcher, SignaturePropMatcher, ClausesPropMatcher);
        }
        
        /// <summary>
        /// The where part is the only OptionMatcher; the name is a plain IMatcher placed first.
        /// </summary>
        public virtual IMatcher CreateSfDcmFromMatcher(IMatcher NamePropMatcher, OptionMatcher WherePropMatcher) {
            return new MatcherProcessor.SfDcmFromMatcher(NamePropMatcher, WherePropMatcher);
        }
        
        /// <summary>
        /// Single value matcher passed straight through.
        /// </summary>
        public virtual IMatcher CreateSfDcmFromClauseMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfDcmFromClauseMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Query precedes call; both are plain IMatcher, so their order is not enforced by types.
        /// </summary>
        public virtual IMatcher CreateSfDcmIfActionMatcher(IMatcher QueryPropMatcher, IMatcher CallPropMatcher) {
            return new MatcherProcessor.SfDcmIfActionMatcher(QueryPropMatcher, CallPropMatcher);
        }
        
        public virtual IMatcher CreateSfDcmLanguageMatcher(IMatcher LanguageClausePropMatcher) {
            return new MatcherProcessor.SfDcmLanguageMatcher(LanguageClausePropMatcher);
        }
        
        /// <summary>
        /// Three plain IMatchers: name, column name, column type. All three share one type, so
        /// order errors compile.
        /// </summary>
        public virtual IMatcher CreateSfDcmMetricParametersMatcher(IMatcher NamePropMatcher, IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher) {
            return new MatcherProcessor.SfDcmMetricParametersMatcher(NamePropMatcher, ColumnNamePropMatcher, ColumnTypePropMatcher);
        }
        
        public virtual IMatcher CreateSfDcmOnTableMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.SfDcmOnTableMatcher(NamePropMatcher);
        }
        
        /// <summary>
        /// Forwards one parameters matcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmParametersMatcher(IMatcher ParametersPropMatcher) {
            return new MatcherProcessor.SfDcmParametersMatcher(ParametersPropMatcher);
        }
        
        /// <summary>
        /// Open, body and close are all plain IMatcher; the constructor receives them in that
        /// reading order.
        /// </summary>
        public virtual IMatcher CreateSfDcmRawBlockMatcher(IMatcher OpenPropMatcher, IMatcher BodyPropMatcher, IMatcher ClosePropMatcher) {
            return new MatcherProcessor.SfDcmRawBlockMatcher(OpenPropMatcher, BodyPropMatcher, ClosePropMatcher);
        }
        
        public virtual IMatcher CreateSfDcmReturnsMatcher(IMatcher ReturnsClausePropMatcher) {
            return new MatcherProcessor.SfDcmReturnsMatcher(ReturnsClausePropMatcher);
        }
        
        /// <summary>
        /// The select list is a plain IMatcher and the from part an OptionMatcher, so the from slot
        /// cannot receive an arbitrary matcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmSelectMatcher(IMatcher ListPropMatcher, OptionMatcher FromPropMatcher) {
            return new MatcherProcessor.SfDcmSelectMatcher(ListPropMatcher, FromPropMatcher);
        }
        
        /// <summary>
        /// A pointer OptionMatcher comes before the items, which form a sequence matcher over
        /// SqlExpr.
        /// </summary>
        public virtual IMatcher CreateSfDcmSelectListMatcher(OptionMatcher PointerPropMatcher, ISeqMatcher<SqlExpr> ItemsPropMatcher) {
            return new MatcherProcessor.SfDcmSelectListMatcher(PointerPropMatcher, ItemsPropMatcher);
        }
        
        /// <summary>
        /// Name then source, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticDimensionMatcher(IMatcher NamePropMatcher, IMatcher SourcePropMatcher) {
            return new MatcherProcessor.SfDcmSemanticDimensionMatcher(NamePropMatcher, SourcePropMatcher);
        }
        
        /// <summary>
        /// Pairs a keyword matcher with a sequence over SfDcmSemanticDimension. The metrics and
        /// relationships methods below repeat this keyword-plus-sequence shape with their own
        /// element types.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticDimensionsMatcher(IMatcher DimensionsPropMatcher, ISeqMatcher<SfDcmSemanticDimension> ItemsPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticDimensionsMatcher(DimensionsPropMatcher, ItemsPropMatcher);
        }
        
        /// <summary>
        /// Name, function and argument, all plain IMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticMetricMatcher(IMatcher NamePropMatcher, IMatcher FunctionPropMatcher, IMatcher ArgumentPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticMetricMatcher(NamePropMatcher, FunctionPropMatcher, ArgumentPropMatcher);
        }
        
        /// <summary>
        /// Keyword-plus-sequence shape with SfDcmSemanticMetric as the element type.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticMetricsMatcher(IMatcher MetricsPropMatcher, ISeqMatcher<SfDcmSemanticMetric> ItemsPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticMetricsMatcher(MetricsPropMatcher, ItemsPropMatcher);
        }
        
        /// <summary>
        /// Takes five plain IMatchers: name, left alias, left column, right alias, right column.
        /// Because every slot has the same type, swapping the left and right pairs compiles
        /// silently.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticRelationshipMatcher(IMatcher NamePropMatcher, IMatcher LeftAliasPropMatcher, IMatcher LeftColumnPropMatcher, IMatcher RightAliasPropMatcher, IMatcher RightColumnPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticRelationshipMatcher(NamePropMatcher, LeftAliasPropMatcher, LeftColumnPropMatcher, RightAliasPropMatcher, RightColumnPropMatcher);
        }
        
        /// <summary>
        /// Keyword-plus-sequence shape with SfDcmSemanticRelationship elements.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticRelationshipsMatcher(IMatcher RelationshipsPropMatcher, ISeqMatcher<SfDcmSemanticRelationship> ItemsPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticRelationshipsMatcher(RelationshipsPropMatcher, ItemsPropMatcher);
        }
        
        /// <summary>
        /// Alias, source and key column, all plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticTableMatcher(IMatcher AliasPropMatcher, IMatcher SourcePropMatcher, IMatcher KeyColumnPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticTableMatcher(AliasPropMatcher, SourcePropMatcher, KeyColumnPropMatcher);
        }
        
        /// <summary>
        /// Unlike the dimensions, metrics and relationships methods, there is no leading keyword
        /// matcher here; only the sequence of SfDcmSemanticTable entries is passed.
        /// </summary>
        public virtual IMatcher CreateSfDcmSemanticTablesMatcher(ISeqMatcher<SfDcmSemanticTable> EntriesPropMatcher) {
            return new MatcherProcessor.SfDcmSemanticTablesMatcher(EntriesPropMatcher);
        }
        
        /// <summary>
        /// Name and data type are plain IMatcher; the default clause and comment that follow are
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmTableColumnMatcher(IMatcher NamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DefaultClausePropMatcher, OptionMatcher CommentPropMatcher) {
            return new MatcherProcessor.SfDcmTableColumnMatcher(NamePropMatcher, DataTypePropMatcher, DefaultClausePropMatcher, CommentPropMatcher);
        }
        
        /// <summary>
        /// Only a sequence matcher over SfDcmTableColumn; no surrounding keyword part.
        /// </summary>
        public virtual IMatcher CreateSfDcmTableColumnsMatcher(ISeqMatcher<SfDcmTableColumn> ColumnsPropMatcher) {
            return new MatcherProcessor.SfDcmTableColumnsMatcher(ColumnsPropMatcher);
        }
        
        /// <summary>
        /// A keyword matcher followed by a sequence over SfDcmAssignment, the same
        /// keyword-plus-sequence pattern as the semantic collections.
        /// </summary>
        public virtual IMatcher CreateSfDcmTaskDefaultsMatcher(IMatcher TaskDefaultsPropMatcher, ISeqMatcher<SfDcmAssignment> AssignmentsPropMatcher) {
            return new MatcherProcessor.SfDcmTaskDefaultsMatcher(TaskDefaultsPropMatcher, AssignmentsPropMatcher);
        }
        
        /// <summary>
        /// Name first, comment second, both plain IMatcher here, whereas the table-column method
        /// types its comment as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfDcmViewColumnMatcher(IMatcher NamePropMatcher, IMatcher CommentPropMatcher) {
            return new MatcherProcessor.SfDcmViewColumnMatcher(NamePropMatcher, CommentPropMatcher);
        }
        
        /// <summary>
        /// Sequence over SfDcmViewColumn, passed alone.
        /// </summary>
        public virtual IMatcher CreateSfDcmViewColumnsMatcher(ISeqMatcher<SfDcmViewColumn> ColumnsPropMatcher) {
            return new MatcherProcessor.SfDcmViewColumnsMatcher(ColumnsPropMatcher);
        }
        
        /// <summary>
        /// Single expression matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateSfDcmWhereMatcher(IMatcher ExprPropMatcher) {
            return new MatcherProcessor.SfDcmWhereMatcher(ExprPropMatcher);
        }
        
        /// <summary>
        /// Single word matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateSfDcmWordMatcher(IMatcher WordPropMatcher) {
            return new MatcherProcessor.SfDcmWordMatcher(WordPropMatcher);
        }
        
        /// <summary>
        /// Four plain IMatchers in the order ownership keyword, object kind, name, role name; none
        /// is type-checked against the others.
        /// </summary>
        public virtual IMatcher CreateSfGrantOwnershipMatcher(IMatcher OwnershipPropMatcher, IMatcher ObjectKindPropMatcher, IMatcher NamePropMatcher, IMatcher RoleNamePropMatcher) {
            return new MatcherProcessor.SfGrantOwnershipMatcher(OwnershipPropMatcher, ObjectKindPropMatcher, NamePropMatcher, RoleNamePropMatcher);
        }
        
        /// <summary>
        /// Names are a sequence over SqlName and expressions a sequence over SqlExpr. This method
        /// does not compare the two sequences' lengths.
        /// </summary>
        public virtual IMatcher CreateSfSetMultipleVariablesMatcher(ISeqMatcher<SqlName> NamesPropMatcher, ISeqMatcher<SqlExpr> ExpressionsPropMatcher) {
            return new MatcherProcessor.SfSetMultipleVariablesMatcher(NamesPropMatcher, ExpressionsPropMatcher);
        }
        
        /// <summary>
        /// Single-variable counterpart taking one name and one expression matcher.
        /// </summary>
        public virtual IMatcher CreateSfSetSingleVariableMatcher(IMatcher NamePropMatcher, IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfSetSingleVariableMatcher(NamePropMatcher, ExpressionPropMatcher);
        }
        
        /// <summary>
        /// Parameterless; a new instance each call.
        /// </summary>
        public virtual IMatcher CreateSfCopyGrantsMatcher() {
            return new MatcherProcessor.SfCopyGrantsMatcher();
        }
        
        /// <summary>
        /// Parameterless, like the copy-grants method above.
        /// </summary>
        public virtual IMatcher CreateSfCopyTagsMatcher() {
            return new MatcherProcessor.SfCopyTagsMatcher();
        }
        
        /// <summary>
        /// One literal matcher, the same single-argument shape as
        /// CreateSfDdlLiteralConfigurationValueMatcher; only the constructed class differs.
        /// </summary>
        public virtual IMatcher CreateSfDdlIdentConfigurationValueMatcher(IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfDdlIdentConfigurationValueMatcher(LiteralPropMatcher);
        }
        
        /// <summary>
        /// Its sequence is over ISqlName, matching the after-clause method rather than the SqlName
        /// sequences.
        /// </summary>
        public virtual IMatcher CreateSfDdlIdentSequenceConfigurationValueMatcher(ISeqMatcher<ISqlName> NamesPropMatcher) {
            return new MatcherProcessor.SfDdlIdentSequenceConfigurationValueMatcher(NamesPropMatcher);
        }
        
        public virtual IMatcher CreateSfDdlLiteralConfigurationValueMatcher(IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfDdlLiteralConfigurationValueMatcher(LiteralPropMatcher);
        }
        
        /// <summary>
        /// Configuration keyword first, value second.
        /// </summary>
        public virtual IMatcher CreateSfSimpleDdlConfigurationElementMatcher(IMatcher ConfigurationKeywordPropMatcher, IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfSimpleDdlConfigurationElementMatcher(ConfigurationKeywordPropMatcher, ValuePropMatcher);
        }
        
        /// <summary>
        /// With is an OptionMatcher, followed by properties as a sequence over SqlNameExprValue.
        /// </summary>
        public virtual IMatcher CreateSfWithProvisionMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<SqlNameExprValue> PropertiesPropMatcher) {
            return new MatcherProcessor.SfWithProvisionMatcher(WithPropMatcher, PropertiesPropMatcher);
        }
        
        /// <summary>
        /// Five arguments: three OptionMatchers (or-replace, transient, if-not-exists), the name as
        /// a plain IMatcher, and options as a sequence over ISqlDdlOption. The three OptionMatchers
        /// share a type, so their relative order is only kept by convention.
        /// </summary>
        public virtual IMatcher CreateSfCreateStandardDatabaseMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TransientPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfCreateStandardDatabaseMatcher(OrReplacePropMatcher, TransientPropMatcher, IfNotExistsPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Identical parameter list to the standard-database method; only the MatcherProcessor
        /// class differs.
        /// </summary>
        public virtual IMatcher CreateSfCreateSchemaMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TransientPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfCreateSchemaMatcher(OrReplacePropMatcher, TransientPropMatcher, IfNotExistsPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// One days matcher; CreateSfMaxDataExtensionTimeMatcher has the same one-argument shape.
        /// </summary>
        public virtual IMatcher CreateSfDataRetentionTimeMatcher(IMatcher DaysPropMatcher) {
            return new MatcherProcessor.SfDataRetentionTimeMatcher(DaysPropMatcher);
        }
        
        /// <summary>
        /// If-exists and the cascade/restrict keyword are OptionMatcher slots around a plain
        /// IMatcher schema name.
        /// </summary>
        public virtual IMatcher CreateSfDropSchemaMatcher(OptionMatcher IfExistsPropMatcher, IMatcher SchemaNamePropMatcher, OptionMatcher CascadeRestrictKeywordPropMatcher) {
            return new MatcherProcessor.SfDropSchemaMatcher(IfExistsPropMatcher, SchemaNamePropMatcher, CascadeRestrictKeywordPropMatcher);
        }
        
        /// <summary>
        /// The precision slot must be an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfTimestampTZMatcher(OptionMatcher PrecisionPropMatcher) {
            return new MatcherProcessor.SfTimestampTZMatcher(PrecisionPropMatcher);
        }
        
        /// <summary>
        /// Parameterless; no size or precision part is taken.
        /// </summary>
        public virtual IMatcher CreateSfDoubleTypeMatcher() {
            return new MatcherProcessor.SfDoubleTypeMatcher();
        }
        
        /// <summary>
        /// Number type takes a single OptionMatcher for size, the same as the string and text type
        /// methods.
        /// </summary>
        public virtual IMatcher CreateSfNumberTypeMatcher(OptionMatcher SizePropMatcher) {
            return new MatcherProcessor.SfNumberTypeMatcher(SizePropMatcher);
        }
        
        /// <summary>
        /// All three arguments are OptionMatcher: left parenthesis, inner type, right parenthesis.
        /// Any permutation compiles.
        /// </summary>
        public virtual IMatcher CreateSfArrayTypeMatcher(OptionMatcher LparPropMatcher, OptionMatcher InnerTypePropMatcher, OptionMatcher RparPropMatcher) {
            return new MatcherProcessor.SfArrayTypeMatcher(LparPropMatcher, InnerTypePropMatcher, RparPropMatcher);
        }
        
        /// <summary>
        /// A single OptionMatcher for the field list.
        /// </summary>
        public virtual IMatcher CreateSfObjectTypeMatcher(OptionMatcher FieldsPropMatcher) {
            return new MatcherProcessor.SfObjectTypeMatcher(FieldsPropMatcher);
        }
        
        /// <summary>
        /// A single OptionMatcher for the table signature.
        /// </summary>
        public virtual IMatcher CreateSfTableDataTypeMatcher(OptionMatcher TableSignaturePropMatcher) {
            return new MatcherProcessor.SfTableDataTypeMatcher(TableSignaturePropMatcher);
        }
        
        public virtual IMatcher CreateSfBinaryTypeMatcher() {
            return new MatcherProcessor.SfBinaryTypeMatcher();
        }
        
        /// <summary>
        /// Same one-OptionMatcher size shape as the number and text methods.
        /// </summary>
        public virtual IMatcher CreateSfStringTypeMatcher(OptionMatcher SizePropMatcher) {
            return new MatcherProcessor.SfStringTypeMatcher(SizePropMatcher);
        }
        
        /// <summary>
        /// Text type mirrors the string type signature exactly.
        /// </summary>
        public virtual IMatcher CreateSfTextTypeMatcher(OptionMatcher SizePropMatcher) {
            return new MatcherProcessor.SfTextTypeMatcher(SizePropMatcher);
        }
        
        /// <summary>
        /// Compared with CreateSfCreateStandardDatabaseMatcher it drops the or-replace and
        /// if-not-exists slots, keeping transient, name and the ISqlDdlOption sequence.
        /// </summary>
        public virtual IMatcher CreateSfDefineDatabaseMatcher(OptionMatcher TransientPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfDefineDatabaseMatcher(TransientPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Name, a sequence over ISqlCreateTableOption, then the query expression.
        /// CreateSfCreateDynamicTableMatcher takes the same three with an or-replace OptionMatcher
        /// in front.
        /// </summary>
        public virtual IMatcher CreateSfDefineDynamicTableMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlCreateTableOption> DynamicTableOptionsPropMatcher, IMatcher QueryExpressionPropMatcher) {
            return new MatcherProcessor.SfDefineDynamicTableMatcher(NamePropMatcher, DynamicTableOptionsPropMatcher, QueryExpressionPropMatcher);
        }
        
        /// <summary>
        /// Options are a sequence over SqlStartOption; the procedure and view start methods use the
        /// same element type.
        /// </summary>
        public virtual IMatcher CreateSfDefineFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfDefineFunctionStartMatcher(OptionsPropMatcher);
        }
        
        /// <summary>
        /// Same element type as the function-start method; the parameter name differs but the
        /// argument role is the same.
        /// </summary>
        public virtual IMatcher CreateSfDefineProcedureStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher) {
            return new MatcherProcessor.SfDefineProcedureStartMatcher(StartOptionsPropMatcher);
        }
        
        /// <summary>
        /// Mirrors CreateSfDefineDatabaseMatcher: transient, name, ISqlDdlOption sequence.
        /// </summary>
        public virtual IMatcher CreateSfDefineSchemaMatcher(OptionMatcher TransientPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfDefineSchemaMatcher(TransientPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Four arguments: generator name, with as an OptionMatcher, options as a sequence over
        /// ISqlCommonSequenceGeneratorOption, and comment clause as an OptionMatcher.
        /// CreateSfCreateSequenceMatcher prefixes two more OptionMatchers to this list.
        /// </summary>
        public virtual IMatcher CreateSfDefineSequenceMatcher(IMatcher SequenceGeneratorNamePropMatcher, OptionMatcher WithPropMatcher, ISeqMatcher<ISqlCommonSequenceGeneratorOption> OptionsPropMatcher, OptionMatcher CommentClausePropMatcher) {
            return new MatcherProcessor.SfDefineSequenceMatcher(SequenceGeneratorNamePropMatcher, WithPropMatcher, OptionsPropMatcher, CommentClausePropMatcher);
        }
        
        /// <summary>
        /// Temporary is an OptionMatcher, the name a plain IMatcher, and options a sequence over
        /// ISfStageOption. The create-stage method adds or-replace and if-not-exists in front.
        /// </summary>
        public virtual IMatcher CreateSfDefineStageMatcher(OptionMatcher TemporaryPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISfStageOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfDefineStageMatcher(TemporaryPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Name, stream source and source name are three plain IMatchers ahead of an
        /// ISqlCreateTableOption sequence, so the first three can be swapped without a compile
        /// error.
        /// </summary>
        public virtual IMatcher CreateSfDefineStreamMatcher(IMatcher NamePropMatcher, IMatcher StreamSourcePropMatcher, IMatcher SourceNamePropMatcher, ISeqMatcher<ISqlCreateTableOption> ConfigurationElementsPropMatcher) {
            return new MatcherProcessor.SfDefineStreamMatcher(NamePropMatcher, StreamSourcePropMatcher, SourceNamePropMatcher, ConfigurationElementsPropMatcher);
        }
        
        /// <summary>
        /// One OptionMatcher for the table scope.
        /// </summary>
        public virtual IMatcher CreateSfDefineTableStartMatcher(OptionMatcher TableScopePropMatcher) {
            return new MatcherProcessor.SfDefineTableStartMatcher(TableScopePropMatcher);
        }
        
        /// <summary>
        /// Sequence over SqlStartOption, as in the function and procedure start methods.
        /// </summary>
        public virtual IMatcher CreateSfDefineViewStartMatcher(ISeqMatcher<SqlStartOption> OptionalStartPropMatcher) {
            return new MatcherProcessor.SfDefineViewStartMatcher(OptionalStartPropMatcher);
        }
        
        /// <summary>
        /// Adds a leading or-replace OptionMatcher to the define-dynamic-table argument list; the
        /// remaining three keep the same order.
        /// </summary>
        public virtual IMatcher CreateSfCreateDynamicTableMatcher(OptionMatcher OrReplacePropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlCreateTableOption> DynamicTableOptionsPropMatcher, IMatcher QueryExpressionPropMatcher) {
            return new MatcherProcessor.SfCreateDynamicTableMatcher(OrReplacePropMatcher, NamePropMatcher, DynamicTableOptionsPropMatcher, QueryExpressionPropMatcher);
        }
        
        public virtual IMatcher CreateSfDownstreamConfigurationValueMatcher() {
            return new MatcherProcessor.SfDownstreamConfigurationValueMatcher();
        }
        
        /// <summary>
        /// Forwards the refresh-mode type matcher.
        /// </summary>
        public virtual IMatcher CreateSfRefreshModeConfigurationValueMatcher(IMatcher RefreshModeTypePropMatcher) {
            return new MatcherProcessor.SfRefreshModeConfigurationValueMatcher(RefreshModeTypePropMatcher);
        }
        
        /// <summary>
        /// Five arguments: or-replace, temporary and IfNotExist as OptionMatchers, the name, then
        /// options as a sequence over SqlNameExprValue rather than a DDL option sequence.
        /// </summary>
        public virtual IMatcher CreateSfCreateFileFormatMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TemporaryPropMatcher, OptionMatcher IfNotExistPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<SqlNameExprValue> OptionsPropMatcher) {
            return new MatcherProcessor.SfCreateFileFormatMatcher(OrReplacePropMatcher, TemporaryPropMatcher, IfNotExistPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        public virtual IMatcher CreateSfAggregateOptionMatcher() {
            return new MatcherProcessor.SfAggregateOptionMatcher();
        }
        
        /// <summary>
        /// The routine invocation is a plain IMatcher and the into targets a sequence over SqlExpr.
        /// </summary>
        public virtual IMatcher CreateSfCallMatcher(IMatcher RoutineInvocationPropMatcher, ISeqMatcher<SqlExpr> IntoTargetsPropMatcher) {
            return new MatcherProcessor.SfCallMatcher(RoutineInvocationPropMatcher, IntoTargetsPropMatcher);
        }
        
        public virtual IMatcher CreateSfCalledOnNullInputMatcher() {
            return new MatcherProcessor.SfCalledOnNullInputMatcher();
        }
        
        /// <summary>
        /// The widest method here, with nine arguments. Function start and routine name are plain
        /// IMatcher; specs is a sequence over ISqlRoutineCharacteristic; the other six (parameter
        /// list, returns, comment, caller/owner, DispathClause, body) are OptionMatcher. Those six
        /// share a type, so their positions must be matched to the constructor by hand.
        /// </summary>
        public virtual IMatcher CreateSfCreateFunctionMatcher(IMatcher FunctionStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, OptionMatcher ReturnsClausePropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher, OptionMatcher CommentClausePropMatcher, OptionMatcher CallerOrOwnerPropMatcher, OptionMatcher DispathClausePropMatcher, OptionMatcher BodyPropMatcher) {
            return new MatcherProcessor.SfCreateFunctionMatcher(FunctionStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, ReturnsClausePropMatcher, SpecsPropMatcher, CommentClausePropMatcher, CallerOrOwnerPropMatcher, DispathClausePropMatcher, BodyPropMatcher);
        }
        
        /// <summary>
        /// Eight arguments. Unlike the function method, returns clause and routine body are plain
        /// IMatcher here, and there is no dispatch clause slot; parameter list, comment and
        /// caller/owner remain OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCreateProcedureMatcher(IMatcher ProcedureStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, IMatcher ReturnsClausePropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher, OptionMatcher CommentClausePropMatcher, OptionMatcher CallerOrOwnerPropMatcher, IMatcher RoutineBodyPropMatcher) {
            return new MatcherProcessor.SfCreateProcedureMatcher(ProcedureStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, ReturnsClausePropMatcher, RoutineCharacteristicsPropMatcher, CommentClausePropMatcher, CallerOrOwnerPropMatcher, RoutineBodyPropMatcher);
        }
        
        public virtual IMatcher CreateSfDataMetricOptionMatcher() {
            return new MatcherProcessor.SfDataMetricOptionMatcher();
        }
        
        /// <summary>
        /// Single caller-or-owner matcher forwarded.
        /// </summary>
        public virtual IMatcher CreateSfExecuteAsClauseMatcher(IMatcher CallerOrOwnerPropMatcher) {
            return new MatcherProcessor.SfExecuteAsClauseMatcher(CallerOrOwnerPropMatcher);
        }
        
        public virtual IMatcher CreateSfExternalOptionMatcher() {
            return new MatcherProcessor.SfExternalOptionMatcher();
        }
        
        public virtual IMatcher CreateSfInlineOptionMatcher() {
            return new MatcherProcessor.SfInlineOptionMatcher();
        }
        
        public virtual IMatcher CreateSfMemoizableMatcher() {
            return new MatcherProcessor.SfMemoizableMatcher();
        }
        
        public virtual IMatcher CreateSfMemoizableOptionMatcher() {
            return new MatcherProcessor.SfMemoizableOptionMatcher();
        }
        
        public virtual IMatcher CreateSfNotNullMatcher() {
            return new MatcherProcessor.SfNotNullMatcher();
        }
        
        public virtual IMatcher CreateSfNullInputMatcher() {
            return new MatcherProcessor.SfNullInputMatcher();
        }
        
        public virtual IMatcher CreateSfRestrictedCallerMatcher() {
            return new MatcherProcessor.SfRestrictedCallerMatcher();
        }
        
        /// <summary>
        /// The null-input part is a plain IMatcher, not an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfReturnsNullOnNullInputMatcher(IMatcher NullInputPropMatcher) {
            return new MatcherProcessor.SfReturnsNullOnNullInputMatcher(NullInputPropMatcher);
        }
        
        /// <summary>
        /// The second method here that requires a ChoiceMatcher, in this case for the whole routine
        /// body.
        /// </summary>
        public virtual IMatcher CreateSfRoutineBodyMatcher(ChoiceMatcher RoutineBodyPropMatcher) {
            return new MatcherProcessor.SfRoutineBodyMatcher(RoutineBodyPropMatcher);
        }
        
        /// <summary>
        /// One OptionMatcher for the scope.
        /// </summary>
        public virtual IMatcher CreateSfScopedTemporaryMatcher(OptionMatcher ScopePropMatcher) {
            return new MatcherProcessor.SfScopedTemporaryMatcher(ScopePropMatcher);
        }
        
        /// <summary>
        /// Both arguments, procedure then scoped, are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfProcedureScopedTypeMatcher(OptionMatcher ProcedurePropMatcher, OptionMatcher ScopedPropMatcher) {
            return new MatcherProcessor.SfProcedureScopedTypeMatcher(ProcedurePropMatcher, ScopedPropMatcher);
        }
        
        /// <summary>
        /// The session variant keeps only the scoped OptionMatcher that the procedure variant takes
        /// second.
        /// </summary>
        public virtual IMatcher CreateSfSessionScopedTypeMatcher(OptionMatcher ScopedPropMatcher) {
            return new MatcherProcessor.SfSessionScopedTypeMatcher(ScopedPropMatcher);
        }
        
        public virtual IMatcher CreateSfStrictOptionMatcher() {
            return new MatcherProcessor.SfStrictOptionMatcher();
        }
        
        /// <summary>
        /// IfNotExist as an OptionMatcher, the name, then options as a sequence over
        /// SqlNameExprValue; no or-replace slot.
        /// </summary>
        public virtual IMatcher CreateSfCreateStorageIntegrationMatcher(OptionMatcher IfNotExistPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<SqlNameExprValue> OptionsPropMatcher) {
            return new MatcherProcessor.SfCreateStorageIntegrationMatcher(IfNotExistPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Or-replace and if-not-exists OptionMatchers come before the name and the policy body,
        /// which are both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCreateMaskingPolicyMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, IMatcher MaskingPolicyBodyPropMatcher) {
            return new MatcherProcessor.SfCreateMaskingPolicyMatcher(OrReplacePropMatcher, IfNotExistsPropMatcher, NamePropMatcher, MaskingPolicyBodyPropMatcher);
        }
        
        /// <summary>
        /// Arguments are a sequence over SfNameDataType, two plain IMatchers (type to mask, then
        /// expression), and a trailing comment OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfMaskingPolicyBodyMatcher(ISeqMatcher<SfNameDataType> NameDataTypePropMatcher, IMatcher ArgTypeToMaskPropMatcher, IMatcher ExprOnArgNamePropMatcher, OptionMatcher CommentPropMatcher) {
            return new MatcherProcessor.SfMaskingPolicyBodyMatcher(NameDataTypePropMatcher, ArgTypeToMaskPropMatcher, ExprOnArgNamePropMatcher, CommentPropMatcher);
        }
        
        /// <summary>
        /// Argument name first, argument type second.
        /// </summary>
        public virtual IMatcher CreateSfNameDataTypeMatcher(IMatcher ArgNamePropMatcher, IMatcher ArgTypePropMatcher) {
            return new MatcherProcessor.SfNameDataTypeMatcher(ArgNamePropMatcher, ArgTypePropMatcher);
        }
        
        /// <summary>
        /// With and using clause are OptionMatcher slots either side of the policy name. The
        /// tokenization method has the same signature.
        /// </summary>
        public virtual IMatcher CreateSfColumnWithMaskingPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, OptionMatcher UsingClausePropMatcher) {
            return new MatcherProcessor.SfColumnWithMaskingPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher, UsingClausePropMatcher);
        }
        
        /// <summary>
        /// Projection policy has no using clause, so only the with OptionMatcher and the policy
        /// name are passed.
        /// </summary>
        public virtual IMatcher CreateSfColumnWithProjectionPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher) {
            return new MatcherProcessor.SfColumnWithProjectionPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher);
        }
        
        /// <summary>
        /// Same signature as the masking-policy method; the class instantiated is the only
        /// difference.
        /// </summary>
        public virtual IMatcher CreateSfColumnWithTokenizationPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, OptionMatcher UsingClausePropMatcher) {
            return new MatcherProcessor.SfColumnWithTokenizationPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher, UsingClausePropMatcher);
        }
        
        /// <summary>
        /// Purpose precedes contact name; both are plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfContactPurposePairMatcher(IMatcher PurposePropMatcher, IMatcher ContactNamePropMatcher) {
            return new MatcherProcessor.SfContactPurposePairMatcher(PurposePropMatcher, ContactNamePropMatcher);
        }
        
        public virtual IMatcher CreateSfPrivacyPolicyEntityKeyMatcher(IMatcher ColumnNamePropMatcher) {
            return new MatcherProcessor.SfPrivacyPolicyEntityKeyMatcher(ColumnNamePropMatcher);
        }
        
        /// <summary>
        /// With OptionMatcher plus policy name, the same pair as the join-policy method.
        /// </summary>
        public virtual IMatcher CreateSfWithAggregationPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher) {
            return new MatcherProcessor.SfWithAggregationPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher);
        }
        
        /// <summary>
        /// The purpose pairs are a sequence over SfContactPurposePair after the with OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfWithContactClauseMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<SfContactPurposePair> PurposePairsPropMatcher) {
            return new MatcherProcessor.SfWithContactClauseMatcher(WithPropMatcher, PurposePairsPropMatcher);
        }
        
        public virtual IMatcher CreateSfWithJoinPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher) {
            return new MatcherProcessor.SfWithJoinPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher);
        }
        
        /// <summary>
        /// With as an OptionMatcher, then a property matcher.
        /// </summary>
        public virtual IMatcher CreateSfWithPrivacyDomainMatcher(OptionMatcher WithPropMatcher, IMatcher PropertyPropMatcher) {
            return new MatcherProcessor.SfWithPrivacyDomainMatcher(WithPropMatcher, PropertyPropMatcher);
        }
        
        /// <summary>
        /// Adds an entity-key OptionMatcher after the policy name.
        /// </summary>
        public virtual IMatcher CreateSfWithPrivacyPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, OptionMatcher EntityKeyPropMatcher) {
            return new MatcherProcessor.SfWithPrivacyPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher, EntityKeyPropMatcher);
        }
        
        /// <summary>
        /// Same with, policy name, column names shape as CreateSfRowAccessPolicyMatcher.
        /// </summary>
        public virtual IMatcher CreateSfWithStorageLifecyclePolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, IMatcher ColumnNamesPropMatcher) {
            return new MatcherProcessor.SfWithStorageLifecyclePolicyMatcher(WithPropMatcher, PolicyNamePropMatcher, ColumnNamesPropMatcher);
        }
        
        /// <summary>
        /// Forwards the set-statement matcher.
        /// </summary>
        public virtual IMatcher CreateSfAlterSessionMatcher(IMatcher SetStatementPropMatcher) {
            return new MatcherProcessor.SfAlterSessionMatcher(SetStatementPropMatcher);
        }
        
        /// <summary>
        /// Sequence over SfAlterSessionSetParameter; each element is the node type whose matcher
        /// comes from CreateSfAlterSessionSetParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateSfAlterSessionSetMatcher(ISeqMatcher<SfAlterSessionSetParameter> SetParametersPropMatcher) {
            return new MatcherProcessor.SfAlterSessionSetMatcher(SetParametersPropMatcher);
        }
        
        /// <summary>
        /// Parameter name first, expression second.
        /// </summary>
        public virtual IMatcher CreateSfAlterSessionSetParameterMatcher(IMatcher ParameterNamePropMatcher, IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfAlterSessionSetParameterMatcher(ParameterNamePropMatcher, ExpressionPropMatcher);
        }
        
        /// <summary>
        /// Unset takes only a sequence of SqlName parameter names, with no values.
        /// </summary>
        public virtual IMatcher CreateSfAlterSessionUnsetMatcher(ISeqMatcher<SqlName> ParameterNamesPropMatcher) {
            return new MatcherProcessor.SfAlterSessionUnsetMatcher(ParameterNamesPropMatcher);
        }
        
        /// <summary>
        /// Or-replace and if-not-exists OptionMatchers, the name, then a comment-clause
        /// OptionMatcher; three of the four slots share OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCreateTagMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher CommentClausePropMatcher) {
            return new MatcherProcessor.SfCreateTagMatcher(OrReplacePropMatcher, IfNotExistsPropMatcher, NamePropMatcher, CommentClausePropMatcher);
        }
        
        public virtual IMatcher CreateSfDefaultNotNullMatcher() {
            return new MatcherProcessor.SfDefaultNotNullMatcher();
        }
        
        /// <summary>
        /// Adds or-replace and IfNotExist OptionMatchers around the define-stage arguments:
        /// or-replace, temporary, IfNotExist, name, ISfStageOption sequence.
        /// </summary>
        public virtual IMatcher CreateSfCreateStageMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TemporaryPropMatcher, OptionMatcher IfNotExistPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISfStageOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfCreateStageMatcher(OrReplacePropMatcher, TemporaryPropMatcher, IfNotExistPropMatcher, NamePropMatcher, OptionsPropMatcher);
        }
        
        public virtual IMatcher CreateSfNameExprStageOptionMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfNameExprStageOptionMatcher(ValuePropMatcher);
        }
        
        public virtual IMatcher CreateSfForceMatcher() {
            return new MatcherProcessor.SfForceMatcher();
        }
        
        public virtual IMatcher CreateSfOrAlterMatcher() {
            return new MatcherProcessor.SfOrAlterMatcher();
        }
        
        public virtual IMatcher CreateSfSecureMatcher() {
            return new MatcherProcessor.SfSecureMatcher();
        }
        
        /// <summary>
        /// Local-or-global is an OptionMatcher; the scoped-temporary part is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfTemporaryTypeMatcher(OptionMatcher LocalOrGlobalPropMatcher, IMatcher ScopedTemporaryPropMatcher) {
            return new MatcherProcessor.SfTemporaryTypeMatcher(LocalOrGlobalPropMatcher, ScopedTemporaryPropMatcher);
        }
        
        /// <summary>
        /// Eight arguments in this order: or-replace, if-not-exists, name, copy grants, stream
        /// source, source name, at/before time travel, and an ISqlCreateTableOption sequence. Four
        /// are OptionMatcher and three plain IMatcher, so several reorderings would still compile.
        /// </summary>
        public virtual IMatcher CreateSfCreateStreamMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher CopyGrantsPropMatcher, IMatcher StreamSourcePropMatcher, IMatcher SourceNamePropMatcher, OptionMatcher AtBeforeTimeTravelPropMatcher, ISeqMatcher<ISqlCreateTableOption> ConfigurationElementsPropMatcher) {
            return new MatcherProcessor.SfCreateStreamMatcher(OrReplacePropMatcher, IfNotExistsPropMatcher, NamePropMatcher, CopyGrantsPropMatcher, StreamSourcePropMatcher, SourceNamePropMatcher, AtBeforeTimeTravelPropMatcher, ConfigurationElementsPropMatcher);
        }
        
        public virtual IMatcher CreateSfCreateStreamSourceStageMatcher() {
            return new MatcherProcessor.SfCreateStreamSourceStageMatcher();
        }
        
        /// <summary>
        /// One OptionMatcher for the external part; the stage variant above takes nothing.
        /// </summary>
        public virtual IMatcher CreateSfCreateStreamSourceTableMatcher(OptionMatcher ExternalPropMatcher) {
            return new MatcherProcessor.SfCreateStreamSourceTableMatcher(ExternalPropMatcher);
        }
        
        /// <summary>
        /// Six arguments: start option and if-not-exists as OptionMatchers prefixed to the same
        /// four that CreateSfDefineSequenceMatcher takes.
        /// </summary>
        public virtual IMatcher CreateSfCreateSequenceMatcher(OptionMatcher StartOptionPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher SequenceGeneratorNamePropMatcher, OptionMatcher WithPropMatcher, ISeqMatcher<ISqlCommonSequenceGeneratorOption> OptionsPropMatcher, OptionMatcher CommentClausePropMatcher) {
            return new MatcherProcessor.SfCreateSequenceMatcher(StartOptionPropMatcher, IfNotExistsPropMatcher, SequenceGeneratorNamePropMatcher, WithPropMatcher, OptionsPropMatcher, CommentClausePropMatcher);
        }
        
        /// <summary>
        /// By and assign are OptionMatchers; the increment is the plain IMatcher placed last.
        /// </summary>
        public virtual IMatcher CreateSfSequenceGeneratorIncrementByOptionMatcher(OptionMatcher ByPropMatcher, OptionMatcher AssignPropMatcher, IMatcher GeneratorIncrementPropMatcher) {
            return new MatcherProcessor.SfSequenceGeneratorIncrementByOptionMatcher(ByPropMatcher, AssignPropMatcher, GeneratorIncrementPropMatcher);
        }
        
        /// <summary>
        /// Parallel to the increment-by method: with, assign, then the start value.
        /// </summary>
        public virtual IMatcher CreateSfSequenceGeneratorStartWithOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher AssignPropMatcher, IMatcher GeneratorValuePropMatcher) {
            return new MatcherProcessor.SfSequenceGeneratorStartWithOptionMatcher(WithPropMatcher, AssignPropMatcher, GeneratorValuePropMatcher);
        }
        
        /// <summary>
        /// Cluster keyword as a plain IMatcher, then left parenthesis, a sequence over SqlExpr, and
        /// right parenthesis.
        /// </summary>
        public virtual IMatcher CreateSfClusterByMatcher(IMatcher ClusterPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ElementListPropMatcher, OptionMatcher RparPropMatcher) {
            return new MatcherProcessor.SfClusterByMatcher(ClusterPropMatcher, LparPropMatcher, ElementListPropMatcher, RparPropMatcher);
        }
        
        public virtual IMatcher CreateSfAddColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher) {
            return new MatcherProcessor.SfAddColumnDefinitionMatcher(ColumnDefinitionPropMatcher);
        }
        
        public virtual IMatcher CreateSfAddOutOfLineConstraintMatcher(IMatcher ConstraintPropMatcher) {
            return new MatcherProcessor.SfAddOutOfLineConstraintMatcher(ConstraintPropMatcher);
        }
        
        /// <summary>
        /// The element sequence is over SfAlterColumnDefinitionElement and is enclosed by left and
        /// right parenthesis OptionMatchers, with the alter/modify keyword first.
        /// </summary>
        public virtual IMatcher CreateSfAlterColumnDefinitionMatcher(IMatcher AlterModifyPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SfAlterColumnDefinitionElement> ColumnDefinitionElementsPropMatcher, OptionMatcher RparPropMatcher) {
            return new MatcherProcessor.SfAlterColumnDefinitionMatcher(AlterModifyPropMatcher, LparPropMatcher, ColumnDefinitionElementsPropMatcher, RparPropMatcher);
        }
        
        /// <summary>
        /// An optional-typed column keyword, then column name and action as plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfAlterColumnDefinitionElementMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher AlterColumnActionPropMatcher) {
            return new MatcherProcessor.SfAlterColumnDefinitionElementMatcher(ColumnPropMatcher, ColumnNamePropMatcher, AlterColumnActionPropMatcher);
        }
        
        /// <summary>
        /// Columns to drop come as a sequence over SqlName.
        /// </summary>
        public virtual IMatcher CreateSfAlterTableDropColumnMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher) {
            return new MatcherProcessor.SfAlterTableDropColumnMatcher(ColumnsPropMatcher);
        }
        
        /// <summary>
        /// Table name is a sequence over SqlName and actions a sequence over SqlAlterTableAction.
        /// It differs from the plain alter-table statement method only by the trailing
        /// new-table-name IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfAlterTableRenameMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> TableNamePropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher, IMatcher NewTableNamePropMatcher) {
            return new MatcherProcessor.SfAlterTableRenameMatcher(IfExistsPropMatcher, TableNamePropMatcher, AlterTableActionPropMatcher, NewTableNamePropMatcher);
        }
        
        /// <summary>
        /// Three-argument form of the rename method, without a new name.
        /// </summary>
        public virtual IMatcher CreateSfAlterTableStatementMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> TableNamePropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher) {
            return new MatcherProcessor.SfAlterTableStatementMatcher(IfExistsPropMatcher, TableNamePropMatcher, AlterTableActionPropMatcher);
        }
        
        public virtual IMatcher CreateSfAlterTableSwapActionMatcher(IMatcher OtherTableNamePropMatcher) {
            return new MatcherProcessor.SfAlterTableSwapActionMatcher(OtherTableNamePropMatcher);
        }
        
        /// <summary>
        /// Keyword and time-travel option, both plain IMatcher; CreateSfTimeTravelOptionMatcher has
        /// the same keyword-first shape.
        /// </summary>
        public virtual IMatcher CreateSfAtBeforeTimeTravelMatcher(IMatcher KeywordPropMatcher, IMatcher TimeTravelOptionPropMatcher) {
            return new MatcherProcessor.SfAtBeforeTimeTravelMatcher(KeywordPropMatcher, TimeTravelOptionPropMatcher);
        }
        
        /// <summary>
        /// Expression and order option are both OptionMatcher. CreateSfIdentityColumnOptionMatcher
        /// has an identical signature.
        /// </summary>
        public virtual IMatcher CreateSfAutoincrementColumnOptionMatcher(OptionMatcher ExprPropMatcher, OptionMatcher OrderOptionPropMatcher) {
            return new MatcherProcessor.SfAutoincrementColumnOptionMatcher(ExprPropMatcher, OrderOptionPropMatcher);
        }
        
        public virtual IMatcher CreateSfCloneTableSourceMatcher(IMatcher CloneStatementPropMatcher) {
            return new MatcherProcessor.SfCloneTableSourceMatcher(CloneStatementPropMatcher);
        }
        
        public virtual IMatcher CreateSfCollateClauseMatcher(IMatcher CollateExprPropMatcher) {
            return new MatcherProcessor.SfCollateClauseMatcher(CollateExprPropMatcher);
        }
        
        /// <summary>
        /// Column name, column type and value, all plain IMatcher and in that order.
        /// </summary>
        public virtual IMatcher CreateSfColumnDefinitionAsValueMatcher(IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher, IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfColumnDefinitionAsValueMatcher(ColumnNamePropMatcher, ColumnTypePropMatcher, ValuePropMatcher);
        }
        
        public virtual IMatcher CreateSfCreateTableLikeClauseMatcher(IMatcher LikePropMatcher) {
            return new MatcherProcessor.SfCreateTableLikeClauseMatcher(LikePropMatcher);
        }
        
        public virtual IMatcher CreateSfDescribeTableMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.SfDescribeTableMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateSfEnableDisableConstraintOptionMatcher(IMatcher EnableDisablePropMatcher) {
            return new MatcherProcessor.SfEnableDisableConstraintOptionMatcher(EnableDisablePropMatcher);
        }
        
        public virtual IMatcher CreateSfHybridTableTypeMatcher() {
            return new MatcherProcessor.SfHybridTableTypeMatcher();
        }
        
        /// <summary>
        /// Same two OptionMatcher slots as the autoincrement method.
        /// </summary>
        public virtual IMatcher CreateSfIdentityColumnOptionMatcher(OptionMatcher ExprPropMatcher, OptionMatcher OrderOptionPropMatcher) {
            return new MatcherProcessor.SfIdentityColumnOptionMatcher(ExprPropMatcher, OrderOptionPropMatcher);
        }
        
        public virtual IMatcher CreateSfReadOnlyTableTypeMatcher() {
            return new MatcherProcessor.SfReadOnlyTableTypeMatcher();
        }
        
        public virtual IMatcher CreateSfSearchOptimizationClauseMatcher() {
            return new MatcherProcessor.SfSearchOptimizationClauseMatcher();
        }
        
        /// <summary>
        /// Policy name as a plain IMatcher, using clause as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfSetMaskingPolicyMatcher(IMatcher PolicyNamePropMatcher, OptionMatcher UsingClausePropMatcher) {
            return new MatcherProcessor.SfSetMaskingPolicyMatcher(PolicyNamePropMatcher, UsingClausePropMatcher);
        }
        
        public virtual IMatcher CreateSfTableContentsSourceOptionMatcher(IMatcher AsSubqueryClausePropMatcher) {
            return new MatcherProcessor.SfTableContentsSourceOptionMatcher(AsSubqueryClausePropMatcher);
        }
        
        /// <summary>
        /// Keyword first, then the expression.
        /// </summary>
        public virtual IMatcher CreateSfTimeTravelOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfTimeTravelOptionMatcher(KeywordPropMatcher, ExpressionPropMatcher);
        }
        
        public virtual IMatcher CreateSfTransientTableScopeMatcher() {
            return new MatcherProcessor.SfTransientTableScopeMatcher();
        }
        
        public virtual IMatcher CreateSfVolatileTableScopeMatcher() {
            return new MatcherProcessor.SfVolatileTableScopeMatcher();
        }
        
        /// <summary>
        /// With is an OptionMatcher and the prior names a sequence over SqlName.
        /// </summary>
        public virtual IMatcher CreateSfWithPriorNamesMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<SqlName> ObjectNamesPropMatcher) {
            return new MatcherProcessor.SfWithPriorNamesMatcher(WithPropMatcher, ObjectNamesPropMatcher);
        }
        
        /// <summary>
        /// Name first, then a comment-clause OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfColumnNameCommentMatcher(IMatcher NamePropMatcher, OptionMatcher CommentClausePropMatcher) {
            return new MatcherProcessor.SfColumnNameCommentMatcher(NamePropMatcher, CommentClausePropMatcher);
        }
        
        /// <summary>
        /// All three arguments are OptionMatcher. The primary-key method below has the same
        /// signature.
        /// </summary>
        public virtual IMatcher CreateSfInlineViewUniqueConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, OptionMatcher PropertiesPropMatcher) {
            return new MatcherProcessor.SfInlineViewUniqueConstraintMatcher(ConstraintPropMatcher, ConstraintNamePropMatcher, PropertiesPropMatcher);
        }
        
        public virtual IMatcher CreateSfInlineViewPrimaryKeyConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, OptionMatcher PropertiesPropMatcher) {
            return new MatcherProcessor.SfInlineViewPrimaryKeyConstraintMatcher(ConstraintPropMatcher, ConstraintNamePropMatcher, PropertiesPropMatcher);
        }
        
        /// <summary>
        /// Seven arguments; the table name is the only plain IMatcher, and the other six
        /// (constraint, constraint name, left parenthesis, column name, right parenthesis,
        /// properties) are OptionMatcher, so their order is unchecked.
        /// </summary>
        public virtual IMatcher CreateSfInlineViewReferencesConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, IMatcher TableNamePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher ColumnNamePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher PropertiesPropMatcher) {
            return new MatcherProcessor.SfInlineViewReferencesConstraintMatcher(ConstraintPropMatcher, ConstraintNamePropMatcher, TableNamePropMatcher, LparPropMatcher, ColumnNamePropMatcher, RparPropMatcher, PropertiesPropMatcher);
        }
        
        /// <summary>
        /// Constraint and constraint name are OptionMatchers; the body is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfOutOfLineViewConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, IMatcher ConstraintBodyPropMatcher) {
            return new MatcherProcessor.SfOutOfLineViewConstraintMatcher(ConstraintPropMatcher, ConstraintNamePropMatcher, ConstraintBodyPropMatcher);
        }
        
        public virtual IMatcher CreateSfViewClusterByMatcher(IMatcher ClusterByPropMatcher) {
            return new MatcherProcessor.SfViewClusterByMatcher(ClusterByPropMatcher);
        }
        
        /// <summary>
        /// The column name is a plain IMatcher, followed by five OptionMatchers (projection policy,
        /// masking policy, tag clause, privacy domain, comment) and a sequence over
        /// SfInlineViewConstraint.
        /// </summary>
        public virtual IMatcher CreateSfViewColumnSpecificationMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher ProjectionPolicyPropMatcher, OptionMatcher MaskingPolicyPropMatcher, OptionMatcher TagClausePropMatcher, OptionMatcher PrivacyDomainPropMatcher, OptionMatcher CommentClausePropMatcher, ISeqMatcher<SfInlineViewConstraint> InlineConstraintsPropMatcher) {
            return new MatcherProcessor.SfViewColumnSpecificationMatcher(ColumnNamePropMatcher, ProjectionPolicyPropMatcher, MaskingPolicyPropMatcher, TagClausePropMatcher, PrivacyDomainPropMatcher, CommentClausePropMatcher, InlineConstraintsPropMatcher);
        }
        
        /// <summary>
        /// Five OptionMatchers in a row (rely, norely, disable, not, enforced); any permutation
        /// compiles, so the order must match the constructor exactly.
        /// </summary>
        public virtual IMatcher CreateSfViewConstraintPropertiesMatcher(OptionMatcher RelyPropMatcher, OptionMatcher NorelyPropMatcher, OptionMatcher DisablePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher EnforcedPropMatcher) {
            return new MatcherProcessor.SfViewConstraintPropertiesMatcher(RelyPropMatcher, NorelyPropMatcher, DisablePropMatcher, NotPropMatcher, EnforcedPropMatcher);
        }
        
        public virtual IMatcher CreateSfViewCopyGrantsMatcher(IMatcher CopyGrantsPropMatcher) {
            return new MatcherProcessor.SfViewCopyGrantsMatcher(CopyGrantsPropMatcher);
        }
        
        /// <summary>
        /// One sequence over SqlNameExprValue for the tag name/value list.
        /// </summary>
        public virtual IMatcher CreateSfWithTagOptionMatcher(ISeqMatcher<SqlNameExprValue> NameExprListPropMatcher) {
            return new MatcherProcessor.SfWithTagOptionMatcher(NameExprListPropMatcher);
        }
        
        /// <summary>
        /// Or-replace and if-not-exists OptionMatchers, the name, a sequence over
        /// ISfCreateTaskOption, and the task statement last as a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCreateTaskMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISfCreateTaskOption> OptionsPropMatcher, IMatcher StatementPropMatcher) {
            return new MatcherProcessor.SfCreateTaskMatcher(OrReplacePropMatcher, IfNotExistsPropMatcher, NamePropMatcher, OptionsPropMatcher, StatementPropMatcher);
        }
        
        /// <summary>
        /// Target name, column names as an OptionMatcher, source, then a sequence over
        /// ISfCopyIntoOption.
        /// </summary>
        public virtual IMatcher CreateSfCopyIntoMatcher(IMatcher TargetNamePropMatcher, OptionMatcher ColNamesPropMatcher, IMatcher SourcePropMatcher, ISeqMatcher<ISfCopyIntoOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfCopyIntoMatcher(TargetNamePropMatcher, ColNamesPropMatcher, SourcePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Columns are a sequence over SqlExpr, not SqlName.
        /// </summary>
        public virtual IMatcher CreateSfCopyIntoColNamesMatcher(ISeqMatcher<SqlExpr> ColumnsPropMatcher) {
            return new MatcherProcessor.SfCopyIntoColNamesMatcher(ColumnsPropMatcher);
        }
        
        public virtual IMatcher CreateSfCopyIntoFromClauseMatcher(IMatcher SubQueryPropMatcher) {
            return new MatcherProcessor.SfCopyIntoFromClauseMatcher(SubQueryPropMatcher);
        }
        
        public virtual IMatcher CreateSfCopyIntoFromLiteralMatcher(IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfCopyIntoFromLiteralMatcher(LiteralPropMatcher);
        }
        
        public virtual IMatcher CreateSfCopyIntoOnErrorMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfCopyIntoOnErrorMatcher(ValuePropMatcher);
        }
        
        public virtual IMatcher CreateSfCopyIntoPartitionByMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfCopyIntoPartitionByMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Name is a plain IMatcher; the equal sign and value that follow are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfNameExprValueMatcher(IMatcher NamePropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfNameExprValueMatcher(NamePropMatcher, EqualPropMatcher, ValuePropMatcher);
        }
        
        /// <summary>
        /// The stage comes first, then divide, file, dot and extension as OptionMatchers.
        /// CreateSfStageTableFactorMatcher takes these same five parts in the reverse order.
        /// </summary>
        public virtual IMatcher CreateSfCopyIntoStagePathMatcher(IMatcher StagePropMatcher, OptionMatcher DividePropMatcher, OptionMatcher FilePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher ExtensionPropMatcher) {
            return new MatcherProcessor.SfCopyIntoStagePathMatcher(StagePropMatcher, DividePropMatcher, FilePropMatcher, DotPropMatcher, ExtensionPropMatcher);
        }
        
        /// <summary>
        /// Conditions are a sequence over SfWhenIntoStatement; the else statement is an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfConditionalMultiTableInsertValuesMatcher(ISeqMatcher<SfWhenIntoStatement> ConditionsStatementPropMatcher, OptionMatcher ElseStatementPropMatcher) {
            return new MatcherProcessor.SfConditionalMultiTableInsertValuesMatcher(ConditionsStatementPropMatcher, ElseStatementPropMatcher);
        }
        
        /// <summary>
        /// Destination precedes source here, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCopyFilesIntoMatcher(IMatcher DestinationPropMatcher, IMatcher SourcePropMatcher) {
            return new MatcherProcessor.SfCopyFilesIntoMatcher(DestinationPropMatcher, SourcePropMatcher);
        }
        
        /// <summary>
        /// From is the only plain IMatcher; SfUsing, where and using are three OptionMatchers, with
        /// the two using slots separated by where.
        /// </summary>
        public virtual IMatcher CreateSfDeleteMatcher(IMatcher FromPropMatcher, OptionMatcher SfUsingPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher) {
            return new MatcherProcessor.SfDeleteMatcher(FromPropMatcher, SfUsingPropMatcher, WherePropMatcher, UsingPropMatcher);
        }
        
        /// <summary>
        /// Name first, then dot and extension as OptionMatchers.
        /// </summary>
        public virtual IMatcher CreateSfGetPathSegmentMatcher(IMatcher NamePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher ExtensionPropMatcher) {
            return new MatcherProcessor.SfGetPathSegmentMatcher(NamePropMatcher, DotPropMatcher, ExtensionPropMatcher);
        }
        
        public virtual IMatcher CreateSfInsertMultiTableStatementBodyMatcher(IMatcher MultiTableInsertValuesPropMatcher) {
            return new MatcherProcessor.SfInsertMultiTableStatementBodyMatcher(MultiTableInsertValuesPropMatcher);
        }
        
        public virtual IMatcher CreateSfInsertStatementStartMatcher(OptionMatcher OverwritePropMatcher) {
            return new MatcherProcessor.SfInsertStatementStartMatcher(OverwritePropMatcher);
        }
        
        /// <summary>
        /// The column list is an OptionMatcher and the value rows a sequence over
        /// SqlParenthesizedExpr.
        /// </summary>
        public virtual IMatcher CreateSfInsertValuesConstructorMatcher(OptionMatcher ColumnListPropMatcher, ISeqMatcher<SqlParenthesizedExpr> ValuesSequencePropMatcher) {
            return new MatcherProcessor.SfInsertValuesConstructorMatcher(ColumnListPropMatcher, ValuesSequencePropMatcher);
        }
        
        /// <summary>
        /// Expression, then an alias OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfMergeUsingMatcher(IMatcher ExpressionPropMatcher, OptionMatcher AsNamePropMatcher) {
            return new MatcherProcessor.SfMergeUsingMatcher(ExpressionPropMatcher, AsNamePropMatcher);
        }
        
        /// <summary>
        /// Four plain IMatchers: insert start, first/all keyword, body, subquery.
        /// </summary>
        public virtual IMatcher CreateSfMultiTableInsertMatcher(IMatcher InsertStartPropMatcher, IMatcher FirstAllKeywordPropMatcher, IMatcher BodyPropMatcher, IMatcher SubqueryPropMatcher) {
            return new MatcherProcessor.SfMultiTableInsertMatcher(InsertStartPropMatcher, FirstAllKeywordPropMatcher, BodyPropMatcher, SubqueryPropMatcher);
        }
        
        public virtual IMatcher CreateSfRemoveStageMatcher(IMatcher PathPropMatcher) {
            return new MatcherProcessor.SfRemoveStageMatcher(PathPropMatcher);
        }
        
        /// <summary>
        /// Reverses the stage-path order of CreateSfCopyIntoStagePathMatcher: extension, dot, file,
        /// divide, then stage, and finally a sequence over ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateSfStageTableFactorMatcher(OptionMatcher ExtensionPropMatcher, OptionMatcher DotPropMatcher, OptionMatcher FilePropMatcher, OptionMatcher DividePropMatcher, IMatcher StagePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfStageTableFactorMatcher(ExtensionPropMatcher, DotPropMatcher, FilePropMatcher, DividePropMatcher, StagePropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Table and if-exists OptionMatchers, then names as a sequence over SqlName and options as
        /// a sequence over ISqlTruncateTableOption.
        /// </summary>
        public virtual IMatcher CreateSfTruncateTableStatementMatcher(OptionMatcher TablePropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> NamesPropMatcher, ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfTruncateTableStatementMatcher(TablePropMatcher, IfExistsPropMatcher, NamesPropMatcher, OptionsPropMatcher);
        }
        
        /// <summary>
        /// Sequence over SqlInsertIntoBody; the else-into and when-into methods use the same
        /// element type.
        /// </summary>
        public virtual IMatcher CreateSfUnconditionalMultiTableInsertValuesMatcher(ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher) {
            return new MatcherProcessor.SfUnconditionalMultiTableInsertValuesMatcher(InsertIntoValuesPropMatcher);
        }
        
        public virtual IMatcher CreateSfCliVariableNameExprMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.SfCliVariableNameExprMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateSfDecfloatLiteralMatcher(IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfDecfloatLiteralMatcher(LiteralPropMatcher);
        }
        
        public virtual IMatcher CreateSfDollarQuotedStringExprMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfDollarQuotedStringExprMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Parameters are a sequence over SqlExpr bracketed by parenthesis OptionMatchers, and the
        /// body is the final plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfLambdaExpressionMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ParametersPropMatcher, OptionMatcher RparPropMatcher, IMatcher BodyPropMatcher) {
            return new MatcherProcessor.SfLambdaExpressionMatcher(LparPropMatcher, ParametersPropMatcher, RparPropMatcher, BodyPropMatcher);
        }
        
        public virtual IMatcher CreateSfMultiLineLiteralExprMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfMultiLineLiteralExprMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Three OptionMatchers (left parenthesis, element type, right parenthesis) precede the
        /// literal.
        /// </summary>
        public virtual IMatcher CreateSfPeriodLiteralMatcher(OptionMatcher LparPropMatcher, OptionMatcher ElementTypePropMatcher, OptionMatcher RparPropMatcher, IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfPeriodLiteralMatcher(LparPropMatcher, ElementTypePropMatcher, RparPropMatcher, LiteralPropMatcher);
        }
        
        /// <summary>
        /// Asterisk is a plain IMatcher; the exclude, replace and rename clauses follow as
        /// OptionMatchers in that order.
        /// </summary>
        public virtual IMatcher CreateSfSelectAsteriskMatcher(IMatcher AsteriskPropMatcher, OptionMatcher ExcludeClausePropMatcher, OptionMatcher ReplaceClausePropMatcher, OptionMatcher RenameClausePropMatcher) {
            return new MatcherProcessor.SfSelectAsteriskMatcher(AsteriskPropMatcher, ExcludeClausePropMatcher, ReplaceClausePropMatcher, RenameClausePropMatcher);
        }
        
        /// <summary>
        /// Expression first, member name second.
        /// </summary>
        public virtual IMatcher CreateSfSemiStructuredAccessExpressionMatcher(IMatcher ExpressionPropMatcher, IMatcher MemberNamePropMatcher) {
            return new MatcherProcessor.SfSemiStructuredAccessExpressionMatcher(ExpressionPropMatcher, MemberNamePropMatcher);
        }
        
        public virtual IMatcher CreateSfSpreadExpressionMatcher(IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfSpreadExpressionMatcher(ExpressionPropMatcher);
        }
        
        /// <summary>
        /// Value expression primary first, interval qualifier second.
        /// </summary>
        public virtual IMatcher CreateSfValueExpressionIntervalMatcher(IMatcher ValueExpressionPrimaryPropMatcher, IMatcher IntervalQualifierPropMatcher) {
            return new MatcherProcessor.SfValueExpressionIntervalMatcher(ValueExpressionPrimaryPropMatcher, IntervalQualifierPropMatcher);
        }
        
        public virtual IMatcher CreateSfDataTypeSizeMatcher(IMatcher PrecisionPropMatcher) {
            return new MatcherProcessor.SfDataTypeSizeMatcher(PrecisionPropMatcher);
        }
        
        /// <summary>
        /// Source, comma and character; the last two are OptionMatcher. The rtrim method has the
        /// same signature.
        /// </summary>
        public virtual IMatcher CreateSfLtrimMatcher(IMatcher SourcePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher CharacterPropMatcher) {
            return new MatcherProcessor.SfLtrimMatcher(SourcePropMatcher, CommaPropMatcher, CharacterPropMatcher);
        }
        
        /// <summary>
        /// Identical signature to the ltrim method.
        /// </summary>
        public virtual IMatcher CreateSfRtrimMatcher(IMatcher SourcePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher CharacterPropMatcher) {
            return new MatcherProcessor.SfRtrimMatcher(SourcePropMatcher, CommaPropMatcher, CharacterPropMatcher);
        }
        
        /// <summary>
        /// Seven arguments; the sample value in sixth position is the only plain IMatcher, with
        /// sampling method, with, replacement, randomized, allocation and seed as OptionMatchers
        /// around it.
        /// </summary>
        public virtual IMatcher CreateSfSampleClauseMatcher(OptionMatcher SamplingMethodPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher ReplacementPropMatcher, OptionMatcher RandomizedPropMatcher, OptionMatcher AllocationPropMatcher, IMatcher SampleValuePropMatcher, OptionMatcher SeedPropMatcher) {
            return new MatcherProcessor.SfSampleClauseMatcher(SamplingMethodPropMatcher, WithPropMatcher, ReplacementPropMatcher, RandomizedPropMatcher, AllocationPropMatcher, SampleValuePropMatcher, SeedPropMatcher);
        }
        
        public virtual IMatcher CreateSfSampleSeedMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfSampleSeedMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Expressions as a sequence over SqlExpr, then a rows OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfSampleSequenceMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher, OptionMatcher RowsPropMatcher) {
            return new MatcherProcessor.SfSampleSequenceMatcher(ExprPropMatcher, RowsPropMatcher);
        }
        
        /// <summary>
        /// Same shape as ltrim and rtrim, but the first argument is the operands matcher.
        /// </summary>
        public virtual IMatcher CreateSfTrimMatcher(IMatcher OperandsPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher CharacterPropMatcher) {
            return new MatcherProcessor.SfTrimMatcher(OperandsPropMatcher, CommaPropMatcher, CharacterPropMatcher);
        }
        
        /// <summary>
        /// Statements as a sequence over ISqlStatement; the scripting-block and double-dollar body
        /// methods take the same element type.
        /// </summary>
        public virtual IMatcher CreateSfNestedProcedureBodyMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher) {
            return new MatcherProcessor.SfNestedProcedureBodyMatcher(StatsPropMatcher);
        }
        
        /// <summary>
        /// Heading, returns clause and routine body, all plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfNestedProcedureDefinitionMatcher(IMatcher HeadingPropMatcher, IMatcher ReturnsClausePropMatcher, IMatcher RoutineBodyPropMatcher) {
            return new MatcherProcessor.SfNestedProcedureDefinitionMatcher(HeadingPropMatcher, ReturnsClausePropMatcher, RoutineBodyPropMatcher);
        }
        
        /// <summary>
        /// Name first, parameter list second.
        /// </summary>
        public virtual IMatcher CreateSfNestedProcedureHeadingMatcher(IMatcher NamePropMatcher, IMatcher ParametersListPropMatcher) {
            return new MatcherProcessor.SfNestedProcedureHeadingMatcher(NamePropMatcher, ParametersListPropMatcher);
        }
        
        public virtual IMatcher CreateSfPivotAnyOrderByMatcher(OptionMatcher OrderByPropMatcher) {
            return new MatcherProcessor.SfPivotAnyOrderByMatcher(OrderByPropMatcher);
        }
        
        public virtual IMatcher CreateSfPivotDefaultOnNullMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfPivotDefaultOnNullMatcher(ValuePropMatcher);
        }
        
        public virtual IMatcher CreateSfPivotInItemMatcher(IMatcher ColumnNameLiteralPropMatcher) {
            return new MatcherProcessor.SfPivotInItemMatcher(ColumnNameLiteralPropMatcher);
        }
        
        /// <summary>
        /// Seven arguments: pivot/unpivot keyword, a sequence over SqlAggregateExpressionAs, the
        /// for part, then four OptionMatchers (with-aggregate list, default on null, alias, derived
        /// column list).
        /// </summary>
        public virtual IMatcher CreateSfPivotOperationMatcher(IMatcher PivotUnpivotPropMatcher, ISeqMatcher<SqlAggregateExpressionAs> AggregateFunctionListPropMatcher, IMatcher ForPropMatcher, OptionMatcher WithAggregateFunctionListPropMatcher, OptionMatcher DefaultOnNullPropMatcher, OptionMatcher AsDerivedTableNamePropMatcher, OptionMatcher DerivedColumnListPropMatcher) {
            return new MatcherProcessor.SfPivotOperationMatcher(PivotUnpivotPropMatcher, AggregateFunctionListPropMatcher, ForPropMatcher, WithAggregateFunctionListPropMatcher, DefaultOnNullPropMatcher, AsDerivedTableNamePropMatcher, DerivedColumnListPropMatcher);
        }
        
        /// <summary>
        /// Base and start are plain IMatcher; the comma/length part is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCharacterSubstringFunctionExprMatcher(IMatcher BaseExprPropMatcher, IMatcher StartExprPropMatcher, OptionMatcher CommaLengthExprPropMatcher) {
            return new MatcherProcessor.SfCharacterSubstringFunctionExprMatcher(BaseExprPropMatcher, StartExprPropMatcher, CommaLengthExprPropMatcher);
        }
        
        public virtual IMatcher CreateSfCommaLengthExprMatcher(IMatcher LengthExprPropMatcher) {
            return new MatcherProcessor.SfCommaLengthExprMatcher(LengthExprPropMatcher);
        }
        
        /// <summary>
        /// The input string matcher comes before the type matcher.
        /// </summary>
        public virtual IMatcher CreateSfTryCastFunctionMatcher(IMatcher InstringPropMatcher, IMatcher TypePropMatcher) {
            return new MatcherProcessor.SfTryCastFunctionMatcher(InstringPropMatcher, TypePropMatcher);
        }
        
        public virtual IMatcher CreateSfEmptyQueryMatcher() {
            return new MatcherProcessor.SfEmptyQueryMatcher();
        }
        
        /// <summary>
        /// The result offset is an OptionMatcher placed before the fetch matcher.
        /// </summary>
        public virtual IMatcher CreateSfFetchMatcher(OptionMatcher ResultOffsetPropMatcher, IMatcher FetchPropMatcher) {
            return new MatcherProcessor.SfFetchMatcher(ResultOffsetPropMatcher, FetchPropMatcher);
        }
        
        /// <summary>
        /// The count comes first, and the offset is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfLimitMatcher(IMatcher CountPropMatcher, OptionMatcher OffsetPropMatcher) {
            return new MatcherProcessor.SfLimitMatcher(CountPropMatcher, OffsetPropMatcher);
        }
        
        public virtual IMatcher CreateSfNestedQuerySyntaxMatcher(IMatcher QuerySyntaxPropMatcher) {
            return new MatcherProcessor.SfNestedQuerySyntaxMatcher(QuerySyntaxPropMatcher);
        }
        
        public virtual IMatcher CreateSfOffsetMatcher(IMatcher RowCountPropMatcher) {
            return new MatcherProcessor.SfOffsetMatcher(RowCountPropMatcher);
        }
        
        /// <summary>
        /// The query is a plain IMatcher followed by five OptionMatchers: qualify, order by, result
        /// offset, fetch-first clause, fetch limit.
        /// </summary>
        public virtual IMatcher CreateSfQuerySyntaxMatcher(IMatcher QueryPropMatcher, OptionMatcher QualifyPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher, OptionMatcher FetchLimitPropMatcher) {
            return new MatcherProcessor.SfQuerySyntaxMatcher(QueryPropMatcher, QualifyPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher, FetchLimitPropMatcher);
        }
        
        /// <summary>
        /// Three sequence matchers: start options over ISqlSelectBodyStartOption, columns over
        /// SqlExpr, and body clauses over SqlSelectBodyClause.
        /// </summary>
        public virtual IMatcher CreateSfSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher) {
            return new MatcherProcessor.SfSelectBodyMatcher(StartOptionsPropMatcher, ColumnsPropMatcher, SelectBodyClausesPropMatcher);
        }
        
        public virtual IMatcher CreateSfTopMatcher(IMatcher NPropMatcher) {
            return new MatcherProcessor.SfTopMatcher(NPropMatcher);
        }
        
        public virtual IMatcher CreateSfViewQuerySyntaxMatcher(IMatcher QuerySyntaxPropMatcher) {
            return new MatcherProcessor.SfViewQuerySyntaxMatcher(QuerySyntaxPropMatcher);
        }
        
        public virtual IMatcher CreateSfWithManagedAccessMatcher() {
            return new MatcherProcessor.SfWithManagedAccessMatcher();
        }
        
        /// <summary>
        /// Same ISqlStatement sequence as the nested procedure body.
        /// </summary>
        public virtual IMatcher CreateSfScriptingBlockMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher) {
            return new MatcherProcessor.SfScriptingBlockMatcher(StatsPropMatcher);
        }
        
        /// <summary>
        /// Name first, expression second.
        /// </summary>
        public virtual IMatcher CreateSfAssignStatMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher) {
            return new MatcherProcessor.SfAssignStatMatcher(NamePropMatcher, ExprPropMatcher);
        }
        
        public virtual IMatcher CreateSfAsStringBodyMatcher(IMatcher BodyPropMatcher) {
            return new MatcherProcessor.SfAsStringBodyMatcher(BodyPropMatcher);
        }
        
        public virtual IMatcher CreateSfAtNameMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.SfAtNameMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateSfBeginMatcher() {
            return new MatcherProcessor.SfBeginMatcher();
        }
        
        public virtual IMatcher CreateSfCallerMatcher() {
            return new MatcherProcessor.SfCallerMatcher();
        }
        
        public virtual IMatcher CreateSfOwnerMatcher() {
            return new MatcherProcessor.SfOwnerMatcher();
        }
        
        /// <summary>
        /// Source name, then an at/before time-travel OptionMatcher, the same optional part the
        /// create-stream method takes.
        /// </summary>
        public virtual IMatcher CreateSfCloneStatementMatcher(IMatcher SourceNamePropMatcher, OptionMatcher AtBeforeTimeTravelPropMatcher) {
            return new MatcherProcessor.SfCloneStatementMatcher(SourceNamePropMatcher, AtBeforeTimeTravelPropMatcher);
        }
        
        public virtual IMatcher CreateSfColonAssignMatcher() {
            return new MatcherProcessor.SfColonAssignMatcher();
        }
        
        /// <summary>
        /// All four arguments are OptionMatcher: if-exists, on, object type, comment.
        /// </summary>
        public virtual IMatcher CreateSfCommentOnMatcher(OptionMatcher IfExistsPropMatcher, OptionMatcher OnPropMatcher, OptionMatcher CommentedObjectTypePropMatcher, OptionMatcher AsIsCommentPropMatcher) {
            return new MatcherProcessor.SfCommentOnMatcher(IfExistsPropMatcher, OnPropMatcher, CommentedObjectTypePropMatcher, AsIsCommentPropMatcher);
        }
        
        public virtual IMatcher CreateSfCommentOnDynamicTableMatcher(IMatcher ObjectNamePropMatcher) {
            return new MatcherProcessor.SfCommentOnDynamicTableMatcher(ObjectNamePropMatcher);
        }
        
        public virtual IMatcher CreateSfCommitMatcher() {
            return new MatcherProcessor.SfCommitMatcher();
        }
        
        /// <summary>
        /// Five arguments: declare section and atomic as OptionMatchers, statements as an
        /// ISqlStatement sequence, then exception and end label as OptionMatchers.
        /// </summary>
        public virtual IMatcher CreateSfCompoundStatMatcher(OptionMatcher DeclareSectionPropMatcher, OptionMatcher AtomicPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher ExceptionPropMatcher, OptionMatcher EndLabelNamePropMatcher) {
            return new MatcherProcessor.SfCompoundStatMatcher(DeclareSectionPropMatcher, AtomicPropMatcher, StatementsPropMatcher, ExceptionPropMatcher, EndLabelNamePropMatcher);
        }
        
        /// <summary>
        /// Column name, type and computed expression are plain IMatcher; column options are a
        /// sequence over ISqlColumnDefinitionOption.
        /// </summary>
        public virtual IMatcher CreateSfComputedColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher, IMatcher ComputedColumnExprPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionPropMatcher) {
            return new MatcherProcessor.SfComputedColumnDefinitionMatcher(ColumnNamePropMatcher, ColumnTypePropMatcher, ComputedColumnExprPropMatcher, ColumnOptionPropMatcher);
        }
        
        /// <summary>
        /// Or-replace, table scope and if-not-exists, all OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfCreateIcebergTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher) {
            return new MatcherProcessor.SfCreateIcebergTableStartMatcher(OrReplacePropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);
        }
        
        /// <summary>
        /// Name, an arguments OptionMatcher, then the query-or-resultset-name matcher.
        /// </summary>
        public virtual IMatcher CreateSfCursorDeclarationMatcher(IMatcher NamePropMatcher, OptionMatcher ArgumentsPropMatcher, IMatcher QueryOrResultsetNamePropMatcher) {
            return new MatcherProcessor.SfCursorDeclarationMatcher(NamePropMatcher, ArgumentsPropMatcher, QueryOrResultsetNamePropMatcher);
        }
        
        public virtual IMatcher CreateSfDefaultDDLCollationMatcher(IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.SfDefaultDDLCollationMatcher(LiteralPropMatcher);
        }
        
        public virtual IMatcher CreateSfDefaultModeMatcher() {
            return new MatcherProcessor.SfDefaultModeMatcher();
        }
        
        /// <summary>
        /// The sequence name is required; the original specification is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfDefaultSequenceColumnOptionMatcher(IMatcher SequenceNamePropMatcher, OptionMatcher OriginalSpecificationPropMatcher) {
            return new MatcherProcessor.SfDefaultSequenceColumnOptionMatcher(SequenceNamePropMatcher, OriginalSpecificationPropMatcher);
        }
        
        public virtual IMatcher CreateSfDollarCharacterExpressionMatcher() {
            return new MatcherProcessor.SfDollarCharacterExpressionMatcher();
        }
        
        /// <summary>
        /// Sequence over ISqlStatement, as in the scripting-block method.
        /// </summary>
        public virtual IMatcher CreateSfDoubleDollarSignBodyMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher) {
            return new MatcherProcessor.SfDoubleDollarSignBodyMatcher(StatsPropMatcher);
        }
        
        /// <summary>
        /// An if-exists OptionMatcher, function names as a sequence over SqlName, and data types as
        /// a sequence over SqlDataType.
        /// </summary>
        public virtual IMatcher CreateSfDropFunctionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> FunctionNamesPropMatcher, ISeqMatcher<SqlDataType> DatatypesPropMatcher) {
            return new MatcherProcessor.SfDropFunctionMatcher(IfExistsPropMatcher, FunctionNamesPropMatcher, DatatypesPropMatcher);
        }
        
        /// <summary>
        /// Adds a procedure-start IMatcher in front of the drop-function argument shape.
        /// </summary>
        public virtual IMatcher CreateSfDropProcedureMatcher(IMatcher ProcedureStartPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ProcedureNamesPropMatcher, ISeqMatcher<SqlDataType> DatatypesPropMatcher) {
            return new MatcherProcessor.SfDropProcedureMatcher(ProcedureStartPropMatcher, IfExistsPropMatcher, ProcedureNamesPropMatcher, DatatypesPropMatcher);
        }
        
        public virtual IMatcher CreateSfDummyColumnDefinitionMatcher() {
            return new MatcherProcessor.SfDummyColumnDefinitionMatcher();
        }
        
        /// <summary>
        /// Else-if start and condition are plain IMatcher, then is an OptionMatcher, and the
        /// statements an ISqlStatement sequence.
        /// </summary>
        public virtual IMatcher CreateSfElseIfMatcher(IMatcher ElseIfStartPropMatcher, IMatcher ConditionalExpressionPropMatcher, OptionMatcher ThenPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher) {
            return new MatcherProcessor.SfElseIfMatcher(ElseIfStartPropMatcher, ConditionalExpressionPropMatcher, ThenPropMatcher, StatementsPropMatcher);
        }
        
        public virtual IMatcher CreateSfElseIntoStatementMatcher(ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher) {
            return new MatcherProcessor.SfElseIntoStatementMatcher(InsertIntoValuesPropMatcher);
        }
        
        /// <summary>
        /// Three OptionMatchers (sql state, equal, value) and a required state code last.
        /// </summary>
        public virtual IMatcher CreateSfErrorStateConditionMatcher(OptionMatcher SqlStatePropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher ValuePropMatcher, IMatcher StateCodePropMatcher) {
            return new MatcherProcessor.SfErrorStateConditionMatcher(SqlStatePropMatcher, EqualPropMatcher, ValuePropMatcher, StateCodePropMatcher);
        }
        
        public virtual IMatcher CreateSfErrorTableNameMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.SfErrorTableNameMatcher(NamePropMatcher);
        }
        
        /// <summary>
        /// Code first, message second.
        /// </summary>
        public virtual IMatcher CreateSfExceptionDataMatcher(IMatcher CodePropMatcher, IMatcher MessagePropMatcher) {
            return new MatcherProcessor.SfExceptionDataMatcher(CodePropMatcher, MessagePropMatcher);
        }
        
        /// <summary>
        /// Name, then a data OptionMatcher; the data's own matcher comes from
        /// CreateSfExceptionDataMatcher.
        /// </summary>
        public virtual IMatcher CreateSfExceptionDeclarationMatcher(IMatcher NamePropMatcher, OptionMatcher DataPropMatcher) {
            return new MatcherProcessor.SfExceptionDeclarationMatcher(NamePropMatcher, DataPropMatcher);
        }
        
        /// <summary>
        /// When, a sequence over SqlExceptionCondition, continue-or-exit and then as
        /// OptionMatchers, and statements as an ISqlStatement sequence.
        /// </summary>
        public virtual IMatcher CreateSfExceptionHandlerMatcher(OptionMatcher WhenPropMatcher, ISeqMatcher<SqlExceptionCondition> ConditionPropMatcher, OptionMatcher ContinueOrExitPropMatcher, OptionMatcher ThenPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher) {
            return new MatcherProcessor.SfExceptionHandlerMatcher(WhenPropMatcher, ConditionPropMatcher, ContinueOrExitPropMatcher, ThenPropMatcher, StatementsPropMatcher);
        }
        
        public virtual IMatcher CreateSfExceptionOtherMatcher() {
            return new MatcherProcessor.SfExceptionOtherMatcher();
        }
        
        /// <summary>
        /// Name first, arguments clause second.
        /// </summary>
        public virtual IMatcher CreateSfExecuteDbtProjectStatMatcher(IMatcher NamePropMatcher, IMatcher ArgumentsClausePropMatcher) {
            return new MatcherProcessor.SfExecuteDbtProjectStatMatcher(NamePropMatcher, ArgumentsClausePropMatcher);
        }
        
        /// <summary>
        /// The body matcher precedes a sequence over SqlExecuteBodyOption; the immediate-from
        /// method uses the same option sequence.
        /// </summary>
        public virtual IMatcher CreateSfExecuteDollarSignBodyMatcher(IMatcher DollarSignBodyPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher) {
            return new MatcherProcessor.SfExecuteDollarSignBodyMatcher(DollarSignBodyPropMatcher, ExecuteOptionsPropMatcher);
        }
        
        /// <summary>
        /// Stage path first, then the same SqlExecuteBodyOption sequence.
        /// </summary>
        public virtual IMatcher CreateSfExecuteImmediateFromBodyMatcher(IMatcher StagePathPropMatcher, ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher) {
            return new MatcherProcessor.SfExecuteImmediateFromBodyMatcher(StagePathPropMatcher, ExecuteOptionsPropMatcher);
        }
        
        /// <summary>
        /// Name, then a retry-last OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfExecuteTaskStatementMatcher(IMatcher NamePropMatcher, OptionMatcher RetryLastClausePropMatcher) {
            return new MatcherProcessor.SfExecuteTaskStatementMatcher(NamePropMatcher, RetryLastClausePropMatcher);
        }
        
        public virtual IMatcher CreateSfExprOuterJoinMatcher(IMatcher ExpressionPropMatcher) {
            return new MatcherProcessor.SfExprOuterJoinMatcher(ExpressionPropMatcher);
        }
        
        public virtual IMatcher CreateSfFileMatcher(IMatcher FilePathPropMatcher) {
            return new MatcherProcessor.SfFileMatcher(FilePathPropMatcher);
        }
        
        public virtual IMatcher CreateSfFileLiteralMatcher(IMatcher LiteralFilePathPropMatcher) {
            return new MatcherProcessor.SfFileLiteralMatcher(LiteralFilePathPropMatcher);
        }
        
        public virtual IMatcher CreateSfFileUriMatcher(IMatcher UriPropMatcher) {
            return new MatcherProcessor.SfFileUriMatcher(UriPropMatcher);
        }
        
        public virtual IMatcher CreateSfForCursorBodyMatcher(IMatcher CursorNamePropMatcher) {
            return new MatcherProcessor.SfForCursorBodyMatcher(CursorNamePropMatcher);
        }
        
        /// <summary>
        /// Reverse and by are OptionMatchers around the left and right expressions, which are plain
        /// IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher) {
            return new MatcherProcessor.SfForRangeBodyMatcher(ReversePropMatcher, LeftExprPropMatcher, RightExprPropMatcher, ByExprPropMatcher);
        }
        
        /// <summary>
        /// Declaration, an open-cursor OptionMatcher, then the for statement.
        /// </summary>
        public virtual IMatcher CreateSfForWithDeclarationStatMatcher(IMatcher DeclarationPropMatcher, OptionMatcher OpenCursorPropMatcher, IMatcher ForStatementPropMatcher) {
            return new MatcherProcessor.SfForWithDeclarationStatMatcher(DeclarationPropMatcher, OpenCursorPropMatcher, ForStatementPropMatcher);
        }
        
        /// <summary>
        /// Stage, a path as a sequence over SfGetPathSegment, file, and options as a sequence over
        /// SfGetOption. The put method below takes file before stage.
        /// </summary>
        public virtual IMatcher CreateSfGetMatcher(IMatcher StagePropMatcher, ISeqMatcher<SfGetPathSegment> StagePathPropMatcher, IMatcher FilePropMatcher, ISeqMatcher<SfGetOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfGetMatcher(StagePropMatcher, StagePathPropMatcher, FilePropMatcher, OptionsPropMatcher);
        }
        
        public virtual IMatcher CreateSfGlobalMatcher() {
            return new MatcherProcessor.SfGlobalMatcher();
        }
        
        public virtual IMatcher CreateSfLocalMatcher() {
            return new MatcherProcessor.SfLocalMatcher();
        }
        
        public virtual IMatcher CreateSfIdentifierNameMatcher(IMatcher ArgumentPropMatcher) {
            return new MatcherProcessor.SfIdentifierNameMatcher(ArgumentPropMatcher);
        }
        
        /// <summary>
        /// Condition, statements over ISqlStatement, else-ifs over SqlElseIf, and an else
        /// OptionMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreateSfIfStatementMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, ISeqMatcher<SqlElseIf> ElseIfPropMatcher, OptionMatcher ElsePropMatcher) {
            return new MatcherProcessor.SfIfStatementMatcher(ConditionalExpressionPropMatcher, StatementsPropMatcher, ElseIfPropMatcher, ElsePropMatcher);
        }
        
        public virtual IMatcher CreateSfInlineDeclarationMatcher(IMatcher DeclarationPropMatcher) {
            return new MatcherProcessor.SfInlineDeclarationMatcher(DeclarationPropMatcher);
        }
        
        /// <summary>
        /// Stage path first, then a pattern OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfListMatcher(IMatcher StagePathPropMatcher, OptionMatcher PatternOptionPropMatcher) {
            return new MatcherProcessor.SfListMatcher(StagePathPropMatcher, PatternOptionPropMatcher);
        }
        
        public virtual IMatcher CreateSfMaxDataExtensionTimeMatcher(IMatcher DaysPropMatcher) {
            return new MatcherProcessor.SfMaxDataExtensionTimeMatcher(DaysPropMatcher);
        }
        
        public virtual IMatcher CreateSfNameExprGetOptionMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfNameExprGetOptionMatcher(ValuePropMatcher);
        }
        
        public virtual IMatcher CreateSfNameExprPutOptionMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfNameExprPutOptionMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Name first, then the JSON object content matcher.
        /// </summary>
        public virtual IMatcher CreateSfObjectConstructMatcher(IMatcher NamePropMatcher, IMatcher JsonObjectContentPropMatcher) {
            return new MatcherProcessor.SfObjectConstructMatcher(NamePropMatcher, JsonObjectContentPropMatcher);
        }
        
        /// <summary>
        /// Key first, value second.
        /// </summary>
        public virtual IMatcher CreateSfObjectConstructEntryMatcher(IMatcher KeyPropMatcher, IMatcher ValuePropMatcher) {
            return new MatcherProcessor.SfObjectConstructEntryMatcher(KeyPropMatcher, ValuePropMatcher);
        }
        
        /// <summary>
        /// Name, parameter mode and default clause are OptionMatchers; the data type in third
        /// position is the only plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateSfParameterDeclarationMatcher(OptionMatcher NamePropMatcher, OptionMatcher ParameterModePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DefaultClausePropMatcher) {
            return new MatcherProcessor.SfParameterDeclarationMatcher(NamePropMatcher, ParameterModePropMatcher, DataTypePropMatcher, DefaultClausePropMatcher);
        }
        
        /// <summary>
        /// Source first, consumer second.
        /// </summary>
        public virtual IMatcher CreateSfPipeStatementMatcher(IMatcher SourcePropMatcher, IMatcher ConsumerPropMatcher) {
            return new MatcherProcessor.SfPipeStatementMatcher(SourcePropMatcher, ConsumerPropMatcher);
        }
        
        public virtual IMatcher CreateSfProcedureJsBodyMatcher(IMatcher ProcedureBodyPropMatcher) {
            return new MatcherProcessor.SfProcedureJsBodyMatcher(ProcedureBodyPropMatcher);
        }
        
        /// <summary>
        /// File, stage, then a sequence over SfPutOption. Note the file-before-stage order, the
        /// reverse of the get method.
        /// </summary>
        public virtual IMatcher CreateSfPutMatcher(IMatcher FilePropMatcher, IMatcher StagePropMatcher, ISeqMatcher<SfPutOption> OptionsPropMatcher) {
            return new MatcherProcessor.SfPutMatcher(FilePropMatcher, StagePropMatcher, OptionsPropMatcher);
        }
        
        public virtual IMatcher CreateSfQueryMatcher(IMatcher StatementPropMatcher) {
            return new MatcherProcessor.SfQueryMatcher(StatementPropMatcher);
        }
        
        /// <summary>
        /// The name is an OptionMatcher, so this is the only part taken.
        /// </summary>
        public virtual IMatcher CreateSfRaiseMatcher(OptionMatcher NamePropMatcher) {
            return new MatcherProcessor.SfRaiseMatcher(NamePropMatcher);
        }
        
        /// <summary>
        /// Name, then mode and query as OptionMatchers.
        /// </summary>
        public virtual IMatcher CreateSfResultsetDeclarationMatcher(IMatcher NamePropMatcher, OptionMatcher ModePropMatcher, OptionMatcher QueryPropMatcher) {
            return new MatcherProcessor.SfResultsetDeclarationMatcher(NamePropMatcher, ModePropMatcher, QueryPropMatcher);
        }
        
        /// <summary>
        /// Same with, policy name, column names signature as the storage-lifecycle method.
        /// </summary>
        public virtual IMatcher CreateSfRowAccessPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, IMatcher ColumnNamesPropMatcher) {
            return new MatcherProcessor.SfRowAccessPolicyMatcher(WithPropMatcher, PolicyNamePropMatcher, ColumnNamesPropMatcher);
        }
        
        public virtual IMatcher CreateSfShowPrimaryKeysStatementMatcher() {
            return new MatcherProcessor.SfShowPrimaryKeysStatementMatcher();
        }
        
        public virtual IMatcher CreateSfShowStatementMatcher(IMatcher ObjectKindPropMatcher) {
            return new MatcherProcessor.SfShowStatementMatcher(ObjectKindPropMatcher);
        }
        
        public virtual IMatcher CreateSfSpecificLanguagueMatcher(IMatcher KeywordPropMatcher) {
            return new MatcherProcessor.SfSpecificLanguagueMatcher(KeywordPropMatcher);
        }
        
        /// <summary>
        /// The statement matcher comes first, and the semicolon is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) {
            return new MatcherProcessor.SfStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }
        
        /// <summary>
        /// Function first, argument list second.
        /// </summary>
        public virtual IMatcher CreateSfSystemFunctionCallMatcher(IMatcher FunctionPropMatcher, IMatcher ArgumentListPropMatcher) {
            return new MatcherProcessor.SfSystemFunctionCallMatcher(FunctionPropMatcher, ArgumentListPropMatcher);
        }
        
        public virtual IMatcher CreateSfTableScopeMatcher(OptionMatcher ScopePropMatcher) {
            return new MatcherProcessor.SfTableScopeMatcher(ScopePropMatcher);
        }
        
        /// <summary>
        /// Four plain IMatchers: related query, value column, name column, column-name list.
        /// </summary>
        public virtual IMatcher CreateSfUnpivotMatcher(IMatcher RelatedQueryPropMatcher, IMatcher ValueColumnPropMatcher, IMatcher NameColumnPropMatcher, IMatcher ColumnNamesListPropMatcher) {
            return new MatcherProcessor.SfUnpivotMatcher(RelatedQueryPropMatcher, ValueColumnPropMatcher, NameColumnPropMatcher, ColumnNamesListPropMatcher);
        }
        
        /// <summary>
        /// Storage kind precedes name.
        /// </summary>
        public virtual IMatcher CreateSfUseStatementMatcher(IMatcher StorageKindPropMatcher, IMatcher NamePropMatcher) {
            return new MatcherProcessor.SfUseStatementMatcher(StorageKindPropMatcher, NamePropMatcher);
        }
        
        /// <summary>
        /// The arguments are a sequence over ISqlUsingItem between parenthesis OptionMatchers,
        /// followed by an alias OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSfUsingMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlUsingItem> ArgumentsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher AliasPropMatcher) {
            return new MatcherProcessor.SfUsingMatcher(LparPropMatcher, ArgumentsPropMatcher, RparPropMatcher, AliasPropMatcher);
        }
        
        public virtual IMatcher CreateSfUsingTemplateTableSourceMatcher(IMatcher QueryPropMatcher) {
            return new MatcherProcessor.SfUsingTemplateTableSourceMatcher(QueryPropMatcher);
        }
        
        /// <summary>
        /// Mode first, expression second.
        /// </summary>
        public virtual IMatcher CreateSfVariableDeclarationSpecificationMatcher(IMatcher ModePropMatcher, IMatcher ExprPropMatcher) {
            return new MatcherProcessor.SfVariableDeclarationSpecificationMatcher(ModePropMatcher, ExprPropMatcher);
        }
        
        /// <summary>
        /// Condition, then a sequence over SqlInsertIntoBody.
        /// </summary>
        public virtual IMatcher CreateSfWhenIntoStatementMatcher(IMatcher ConditionPropMatcher, ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher) {
            return new MatcherProcessor.SfWhenIntoStatementMatcher(ConditionPropMatcher, InsertIntoValuesPropMatcher);
        }
        
        /// <summary>
        /// Condition first, body second.
        /// </summary>
        public virtual IMatcher CreateSfWhileMatcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher) {
            return new MatcherProcessor.SfWhileMatcher(ConditionPropMatcher, BodyPropMatcher);
        }
    }
}
