/*
 * Builds matchers for the Sybase-specific syntax tree node kinds. Each public method takes
 * matchers for a node's parts and wraps them in a new matcher class nested in MatcherProcessor.
 * The arguments are passed through unchanged, in the order received. The class holds no fields, so
 * calls are independent and every call returns a fresh instance. Part matchers must exist before
 * the enclosing node's method is called, so callers build patterns bottom-up. Every method is
 * virtual, so a subclass can change how one node kind is matched and inherit the rest.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Sybase.Sql.Ast.AMG
{
    /// <summary>
    /// The attribute only removes this class from code-coverage measurement and has no effect at
    /// runtime.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// The keyword and object-name matchers are handed on as separate parts, and nothing here
        /// relates one to the other. Neither argument is checked for null in the factory; whatever
        /// is supplied reaches the constructor as is.
        /// </summary>
        public virtual IMatcher CreateSyObjectNameMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.SyObjectNameMatcher(KeywordPropMatcher, ObjectNamePropMatcher);
        }

        /// <summary>
        /// Single-part factories such as this one map one sub-matcher to one part of the node, so
        /// the returned matcher's behaviour depends entirely on the matcher passed in.
        /// </summary>
        public virtual IMatcher CreateSyAtLocationMatcher(IMatcher LocationPropMatcher)
        {
            return new MatcherProcessor.SyAtLocationMatcher(LocationPropMatcher);
        }

        /// <summary>
        /// Both parameters are typed as plain IMatcher. The factory therefore accepts any matcher
        /// for the hash and range parts, including ones not built by
        /// CreateSyHashPartitioningSchemeMatcher or CreateSyRangePartitioningSchemeMatcher.
        /// </summary>
        public virtual IMatcher CreateSyCompositePartitioningSchemeMatcher(IMatcher HashPartitioningSchemePropMatcher, IMatcher RangePartitioningSchemePropMatcher)
        {
            return new MatcherProcessor.SyCompositePartitioningSchemeMatcher(HashPartitioningSchemePropMatcher, RangePartitioningSchemePropMatcher);
        }

        public virtual IMatcher CreateSyCurrentMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.SyCurrentMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Parameterless factories serve node kinds that have no sub-parts to match. The result
        /// depends only on the nested matcher type chosen.
        /// </summary>
        public virtual IMatcher CreateSyCurrentRemoteUserMatcher()
        {
            return new MatcherProcessor.SyCurrentRemoteUserMatcher();
        }

        /// <summary>
        /// The UTC part takes an OptionMatcher rather than any IMatcher. Only that type is accepted
        /// for this part, whereas the plain parts of other factories accept any implementation.
        /// </summary>
        public virtual IMatcher CreateSyCurrentTimestampMatcher(OptionMatcher UtcPropMatcher)
        {
            return new MatcherProcessor.SyCurrentTimestampMatcher(UtcPropMatcher);
        }

        /// <summary>
        /// The sequence matcher's element type is fixed at compile time as SqlName. A sequence
        /// matcher over any other element type will not compile here.
        /// </summary>
        public virtual IMatcher CreateSyHashPartitioningSchemeMatcher(ISeqMatcher<SqlName> PartitionKeysPropMatcher)
        {
            return new MatcherProcessor.SyHashPartitioningSchemeMatcher(PartitionKeysPropMatcher);
        }

        public virtual IMatcher CreateSyInDbSpaceMatcher(IMatcher DbSpaceNamePropMatcher)
        {
            return new MatcherProcessor.SyInDbSpaceMatcher(DbSpaceNamePropMatcher);
        }

        public virtual IMatcher CreateSyIqUniqueConstraintMatcher(IMatcher SizePropMatcher)
        {
            return new MatcherProcessor.SyIqUniqueConstraintMatcher(SizePropMatcher);
        }

        /// <summary>
        /// Like the other parameterless factories, this one takes no input, so each call yields an
        /// equivalent but separate matcher object.
        /// </summary>
        public virtual IMatcher CreateSyLastUserMatcher()
        {
            return new MatcherProcessor.SyLastUserMatcher();
        }

        public virtual IMatcher CreateSyLockMatcher(IMatcher LockTypePropMatcher)
        {
            return new MatcherProcessor.SyLockMatcher(LockTypePropMatcher);
        }

        public virtual IMatcher CreateSyPartitionByMatcher(IMatcher SpecificationPropMatcher)
        {
            return new MatcherProcessor.SyPartitionByMatcher(SpecificationPropMatcher);
        }

        /// <summary>
        /// This factory mixes a plain keyword part with a sequence part typed over
        /// SyPartitionElement. SyPartitionElement is the node kind described by
        /// CreateSyPartitionElementMatcher.
        /// </summary>
        public virtual IMatcher CreateSyPartitionSubpartitionOptionMatcher(IMatcher KeywordPropMatcher, ISeqMatcher<SyPartitionElement> PartitionsPropMatcher)
        {
            return new MatcherProcessor.SyPartitionSubpartitionOptionMatcher(KeywordPropMatcher, PartitionsPropMatcher);
        }

        public virtual IMatcher CreateSyPartitionElementMatcher(IMatcher PartitionNamePropMatcher, IMatcher InDbspacePropMatcher)
        {
            return new MatcherProcessor.SyPartitionElementMatcher(PartitionNamePropMatcher, InDbspacePropMatcher);
        }

        /// <summary>
        /// The first two parts are plain matchers; the dbspace part alone must be an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSyRangePartitionDeclarationMatcher(IMatcher PartitionNamePropMatcher, IMatcher ConstantPropMatcher, OptionMatcher InDbSpacePropMatcher)
        {
            return new MatcherProcessor.SyRangePartitionDeclarationMatcher(PartitionNamePropMatcher, ConstantPropMatcher, InDbSpacePropMatcher);
        }

        /// <summary>
        /// The declarations sequence is typed over SyRangePartitionDeclaration, the node kind whose
        /// matcher CreateSyRangePartitionDeclarationMatcher builds. The column-name part is a plain
        /// matcher.
        /// </summary>
        public virtual IMatcher CreateSyRangePartitioningSchemeMatcher(IMatcher ColumnNamePropMatcher, ISeqMatcher<SyRangePartitionDeclaration> RangePartitionDeclarationsPropMatcher)
        {
            return new MatcherProcessor.SyRangePartitioningSchemeMatcher(ColumnNamePropMatcher, RangePartitionDeclarationsPropMatcher);
        }

        public virtual IMatcher CreateSyRLVMatcher(IMatcher EnableDisabledKeywordPropMatcher)
        {
            return new MatcherProcessor.SyRLVMatcher(EnableDisabledKeywordPropMatcher);
        }

        public virtual IMatcher CreateSyWithTableOptionMatcher(ISeqMatcher<SqlNameExprValue> OptionsPropMatcher)
        {
            return new MatcherProcessor.SyWithTableOptionMatcher(OptionsPropMatcher);
        }

        /// <summary>
        /// Of the four parts, the equals and default-value parts take OptionMatcher and the name
        /// and data-type parts take any IMatcher. Swapping the two OptionMatcher arguments still
        /// compiles.
        /// </summary>
        public virtual IMatcher CreateSyCreateVariableMatcher(IMatcher VariableNamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher EqualsPropMatcher, OptionMatcher DefaultValuePropMatcher)
        {
            return new MatcherProcessor.SyCreateVariableMatcher(VariableNamePropMatcher, DataTypePropMatcher, EqualsPropMatcher, DefaultValuePropMatcher);
        }

        public virtual IMatcher CreateSyDropVariableMatcher(ISeqMatcher<SqlName> VariableNamesPropMatcher)
        {
            return new MatcherProcessor.SyDropVariableMatcher(VariableNamesPropMatcher);
        }

        /// <summary>
        /// The byte-order-mark, escapes, hexadecimal and quotes factories each take one part with
        /// the same OnOff parameter name. Each wraps that part in its own distinct matcher type, so
        /// they are not interchangeable.
        /// </summary>
        public virtual IMatcher CreateSyByteOrderMarkMatcher(IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.SyByteOrderMarkMatcher(OnOffPropMatcher);
        }

        public virtual IMatcher CreateSyCommentsIntroducedByMatcher(IMatcher CommentPrefixPropMatcher)
        {
            return new MatcherProcessor.SyCommentsIntroducedByMatcher(CommentPrefixPropMatcher);
        }

        public virtual IMatcher CreateSyDelimitedByMatcher(IMatcher LiteralExprPropMatcher)
        {
            return new MatcherProcessor.SyDelimitedByMatcher(LiteralExprPropMatcher);
        }

        public virtual IMatcher CreateSyEncodingMatcher(IMatcher EncodingValuePropMatcher)
        {
            return new MatcherProcessor.SyEncodingMatcher(EncodingValuePropMatcher);
        }

        public virtual IMatcher CreateSyEscapeCharacterMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.SyEscapeCharacterMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateSyEscapesMatcher(IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.SyEscapesMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// The single part is passed on as a plain IMatcher. The TextBcp enum's values are not
        /// enforced by this factory.
        /// </summary>
        public virtual IMatcher CreateSyFormatMatcher(IMatcher TextBcpPropMatcher)
        {
            return new MatcherProcessor.SyFormatMatcher(TextBcpPropMatcher);
        }

        public virtual IMatcher CreateSyHexadecimalOnOffMatcher(IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.SyHexadecimalOnOffMatcher(OnOffPropMatcher);
        }

        public virtual IMatcher CreateSyQuoteMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.SyQuoteMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateSyQuotesMatcher(IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.SyQuotesMatcher(OnOffPropMatcher);
        }

        public virtual IMatcher CreateSyRowDelimitedByMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.SyRowDelimitedByMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateSySkipMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.SySkipMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateSyStripMatcher(IMatcher ModePropMatcher)
        {
            return new MatcherProcessor.SyStripMatcher(ModePropMatcher);
        }

        /// <summary>
        /// The items sequence is typed over SqlExpr, so it must be a sequence matcher built for
        /// expression nodes.
        /// </summary>
        public virtual IMatcher CreateSyContainsExpressionMatcher(ISeqMatcher<SqlExpr> ItemsPropMatcher)
        {
            return new MatcherProcessor.SyContainsExpressionMatcher(ItemsPropMatcher);
        }

        /// <summary>
        /// The three arguments go to the constructor in source, version-name, options order. The
        /// options part is a sequence over ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateSyDmlTableFactorMatcher(IMatcher DmlTableFactorSourcePropMatcher, IMatcher TableVersionNamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SyDmlTableFactorMatcher(DmlTableFactorSourcePropMatcher, TableVersionNamePropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSyForceIndexMatcher(IMatcher IndexNamePropMatcher)
        {
            return new MatcherProcessor.SyForceIndexMatcher(IndexNamePropMatcher);
        }

        public virtual IMatcher CreateSyKeyJoinMatcher()
        {
            return new MatcherProcessor.SyKeyJoinMatcher();
        }

        public virtual IMatcher CreateSyNoneTableVersionNameMatcher()
        {
            return new MatcherProcessor.SyNoneTableVersionNameMatcher();
        }

        public virtual IMatcher CreateSyOldFinalTableVersionNameMatcher(OptionMatcher OldPropMatcher, OptionMatcher AsClausePropMatcher, OptionMatcher FinalPropMatcher, OptionMatcher AsClause2PropMatcher)
        {
            return new MatcherProcessor.SyOldFinalTableVersionNameMatcher(OldPropMatcher, AsClausePropMatcher, FinalPropMatcher, AsClause2PropMatcher);
        }

        /// <summary>
        /// Eight parts are forwarded in exactly this order. Several share the OptionMatcher type,
        /// so transposing two of them compiles but matches the wrong parts of the node. Any edit to
        /// this signature must keep it aligned with the constructor's parameter order.
        /// </summary>
        public virtual IMatcher CreateSyOpenStringTableFactorMatcher(IMatcher FileValuePropMatcher, IMatcher StringExpressionPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher TableNamePropMatcher, ISeqMatcher<SqlColumnDefinition> ColumnsPropMatcher, OptionMatcher ScanningOptionPropMatcher, IMatcher AsCorrelationNamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SyOpenStringTableFactorMatcher(FileValuePropMatcher, StringExpressionPropMatcher, TablePropMatcher, TableNamePropMatcher, ColumnsPropMatcher, ScanningOptionPropMatcher, AsCorrelationNamePropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSyScanningOptionMatcher(ISeqMatcher<ISyScanOption> ScanOptionsPropMatcher)
        {
            return new MatcherProcessor.SyScanningOptionMatcher(ScanOptionsPropMatcher);
        }

        public virtual IMatcher CreateSyMessageClientDestinationMatcher()
        {
            return new MatcherProcessor.SyMessageClientDestinationMatcher();
        }

        public virtual IMatcher CreateSyMessageClientTypeMatcher(IMatcher MessageTypePropMatcher)
        {
            return new MatcherProcessor.SyMessageClientTypeMatcher(MessageTypePropMatcher);
        }

        public virtual IMatcher CreateSyMessageConsoleDestinationMatcher()
        {
            return new MatcherProcessor.SyMessageConsoleDestinationMatcher();
        }

        public virtual IMatcher CreateSyMessageDebugOnlyMatcher()
        {
            return new MatcherProcessor.SyMessageDebugOnlyMatcher();
        }

        /// <summary>
        /// The destination-type part is a plain matcher. The debug-only part takes an
        /// OptionMatcher, matching the node kind that CreateSyMessageDebugOnlyMatcher describes.
        /// </summary>
        public virtual IMatcher CreateSyMessageDestinationMatcher(IMatcher MessageDestinationTypePropMatcher, OptionMatcher DebugOnlyPropMatcher)
        {
            return new MatcherProcessor.SyMessageDestinationMatcher(MessageDestinationTypePropMatcher, DebugOnlyPropMatcher);
        }

        public virtual IMatcher CreateSyMessageLogDestinationMatcher(OptionMatcher LogTypePropMatcher)
        {
            return new MatcherProcessor.SyMessageLogDestinationMatcher(LogTypePropMatcher);
        }

        /// <summary>
        /// The expressions part is a sequence over SqlExpr, while the message-type and destination
        /// parts both take OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSyMessageStatementMatcher(ISeqMatcher<SqlExpr> ExpressionsPropMatcher, OptionMatcher MessageTypePropMatcher, OptionMatcher DestinationPropMatcher)
        {
            return new MatcherProcessor.SyMessageStatementMatcher(ExpressionsPropMatcher, MessageTypePropMatcher, DestinationPropMatcher);
        }

        public virtual IMatcher CreateSyCommentOnForeignKeyMatcher(IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.SyCommentOnForeignKeyMatcher(ObjectNamePropMatcher);
        }

        /// <summary>
        /// All ten parameters are OptionMatcher, so the compiler cannot catch a transposed pair.
        /// For example, passing the where matcher in the from-clause slot compiles. The order here
        /// must follow the constructor's parameter order one for one.
        /// </summary>
        public virtual IMatcher CreateSyDeleteMatcher(OptionMatcher TopClausePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher TableNamePropMatcher, OptionMatcher AliasPropMatcher, OptionMatcher WithHintPropMatcher, OptionMatcher OutputClausePropMatcher, OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher OptionClausePropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new MatcherProcessor.SyDeleteMatcher(TopClausePropMatcher, FromPropMatcher, TableNamePropMatcher, AliasPropMatcher, WithHintPropMatcher, OutputClausePropMatcher, FromClausePropMatcher, WherePropMatcher, OptionClausePropMatcher, UsingPropMatcher);
        }

        public virtual IMatcher CreateSyFirstClauseMatcher()
        {
            return new MatcherProcessor.SyFirstClauseMatcher();
        }

        public virtual IMatcher CreateSyIntoMatcher(ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
        {
            return new MatcherProcessor.SyIntoMatcher(ArgumentsPropMatcher);
        }

        /// <summary>
        /// The temporary part takes an OptionMatcher, while the option name and value take any
        /// IMatcher.
        /// </summary>
        public virtual IMatcher CreateSySetTemporaryOptionStatementMatcher(OptionMatcher TemporaryPropMatcher, IMatcher OptionNamePropMatcher, IMatcher OptionValuePropMatcher)
        {
            return new MatcherProcessor.SySetTemporaryOptionStatementMatcher(TemporaryPropMatcher, OptionNamePropMatcher, OptionValuePropMatcher);
        }

        public virtual IMatcher CreateSyStartAtMatcher(IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.SyStartAtMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// The statement part and the semicolon part are matched separately. The semicolon part
        /// must be an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSyStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.SyStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        /// <summary>
        /// The start-at part takes an OptionMatcher, while CreateSyStartAtMatcher returns a plain
        /// IMatcher. Its result therefore cannot be passed here directly without the OptionMatcher
        /// type.
        /// </summary>
        public virtual IMatcher CreateSyTopClauseMatcher(IMatcher ExpressionPropMatcher, OptionMatcher PercentPropMatcher, OptionMatcher WithTiesPropMatcher, OptionMatcher StartAtPropMatcher)
        {
            return new MatcherProcessor.SyTopClauseMatcher(ExpressionPropMatcher, PercentPropMatcher, WithTiesPropMatcher, StartAtPropMatcher);
        }
    }
}
