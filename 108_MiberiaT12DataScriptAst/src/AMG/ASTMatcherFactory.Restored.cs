// Added: the factory of matchers that this part's MatcherProcessor uses (Factory.Create<X>Matcher) but that the
// first commit does not hold; written from its callers: one virtual creator per matcher class, forwarding its
// arguments, in the form of the other parts' ASTMatcherFactory classes.
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Wraps the single plain IMatcher AcctIdPropMatcher in a new
        /// MatcherProcessor.TdsAcctidMatcher. The method is virtual, so a subclass can override it
        /// to hand back a different IMatcher for this node kind.
        /// </summary>
        public virtual IMatcher CreateTdsAcctidMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AcctIdPropMatcher)
        {
            // The creator does no checking of its own: whatever the caller passes, null included,
            // reaches the matcher's constructor unchanged.
            return new MatcherProcessor.TdsAcctidMatcher(AcctIdPropMatcher);
        }

        /// <summary>
        /// Takes no sub-matchers. Each call runs new, so every caller gets its own
        /// TdsActivityCountStatusCodeMatcher instance rather than a shared one.
        /// </summary>
        public virtual IMatcher CreateTdsActivityCountStatusCodeMatcher()
        {
            return new MatcherProcessor.TdsActivityCountStatusCodeMatcher();
        }

        /// <summary>
        /// Left, Operator and Right are all plain IMatcher. A swapped argument would still compile,
        /// so callers must keep this order exactly.
        /// </summary>
        public virtual IMatcher CreateTdsBinaryOperationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
        {
            // The three arguments go through positionally in the same Left, Operator, Right order
            // as the parameters. Reordering here would silently misassign them.
            return new MatcherProcessor.TdsBinaryOperationMatcher(LeftPropMatcher, OperatorPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Forwards OnOffKeywordPropMatcher, a plain IMatcher, as the only constructor argument of
        /// TdsCommonDataEncryptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonDataEncryptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOffKeywordPropMatcher)
        {
            return new MatcherProcessor.TdsCommonDataEncryptionMatcher(OnOffKeywordPropMatcher);
        }

        /// <summary>
        /// PointPropMatcher must be an OptionMatcher. FieldName, StartPosition and DataType are
        /// plain IMatcher. All four go through in the declared order.
        /// </summary>
        public virtual IMatcher CreateTdsCommonFillerMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StartPositionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsCommonFillerMatcher(PointPropMatcher, FieldNamePropMatcher, StartPositionPropMatcher, DataTypePropMatcher);
        }

        /// <summary>
        /// LabelPropMatcher is a plain IMatcher, while Where and Condition are typed OptionMatcher.
        /// The argument types follow the constructor's mixed signature.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportApplyMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LabelPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WherePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportApplyMatcher(LabelPropMatcher, WherePropMatcher, ConditionPropMatcher);
        }

        /// <summary>
        /// Efile and Ddname are both typed OptionMatcher and go through in that order. Because both
        /// have the same type, the compiler cannot catch a swap.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatDisplayMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EfilePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DdnamePropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatDisplayMatcher(EfilePropMatcher, DdnamePropMatcher);
        }

        /// <summary>
        /// A single-argument forwarder: ExprPropMatcher becomes the only input of the new
        /// TdsCommonImportFormatExprMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Hands FormatSpecificationPropMatcher straight to TdsCommonImportFormatMatcher. The
        /// IMatcher return type hides the concrete class from callers.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FormatSpecificationPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatMatcher(FormatSpecificationPropMatcher);
        }

        /// <summary>
        /// Forwards ValueKeywordsPropMatcher alone. The vartext creator further down takes the same
        /// parameter name plus a sequence matcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatNonVartextMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValueKeywordsPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatNonVartextMatcher(ValueKeywordsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Every call returns a fresh TdsCommonImportFormatNoStopMatcher,
        /// because nothing here caches instances.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatNoStopMatcher()
        {
            return new MatcherProcessor.TdsCommonImportFormatNoStopMatcher();
        }

        /// <summary>
        /// Passes QuoteOptionPropMatcher through unchanged as the only constructor argument of
        /// TdsCommonImportFormatQuoteMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatQuoteMatcher(global::Zenletia.Common.Tools.Matching.IMatcher QuoteOptionPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatQuoteMatcher(QuoteOptionPropMatcher);
        }

        /// <summary>
        /// A parameterless creator. Nothing is configured, so each TdsCommonImportFormatTextMatcher
        /// it builds is constructed identically.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatTextMatcher()
        {
            return new MatcherProcessor.TdsCommonImportFormatTextMatcher();
        }

        /// <summary>
        /// Forwards TrimOptionPropMatcher as the only constructor argument of
        /// TdsCommonImportFormatTrimMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatTrimMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TrimOptionPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatTrimMatcher(TrimOptionPropMatcher);
        }

        /// <summary>
        /// ValuePropMatcher is an ISeqMatcher over TdsCommonImportFormatValues, so callers must
        /// build a sequence matcher for that element type. ValueKeywords is a plain IMatcher and
        /// comes first.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFormatVartextMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValueKeywordsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsCommonImportFormatValues> ValuePropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFormatVartextMatcher(ValueKeywordsPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Both arguments are plain IMatcher. ForThruKeyword comes first and ForOrThruValue second,
        /// the order the constructor receives them.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportForThruMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ForThruKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ForOrThruValuePropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportForThruMatcher(ForThruKeywordPropMatcher, ForOrThruValuePropMatcher);
        }

        /// <summary>
        /// Forwards the plain IMatcher FromValuePropMatcher to a new TdsCommonImportFromMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportFromMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FromValuePropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportFromMatcher(FromValuePropMatcher);
        }

        /// <summary>
        /// Wraps HoldFreePropMatcher in a new TdsCommonImportHoldFreeMatcher, with no other
        /// configuration.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportHoldFreeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher HoldFreePropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportHoldFreeMatcher(HoldFreePropMatcher);
        }

        /// <summary>
        /// InfileValue is a plain IMatcher and comes first. Axsmod, AxsmodName and InitString are
        /// typed OptionMatcher and follow it in that order.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportInFileMatcher(global::Zenletia.Common.Tools.Matching.IMatcher InfileValuePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AxsmodPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AxsmodNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InitStringPropMatcher)
        {
            // Three OptionMatcher arguments sit side by side here. Their relative order is checked
            // only by position, not by type.
            return new MatcherProcessor.TdsCommonImportInFileMatcher(InfileValuePropMatcher, AxsmodPropMatcher, AxsmodNamePropMatcher, InitStringPropMatcher);
        }

        /// <summary>
        /// ModuleName is a plain IMatcher. Using, Lpar and Rpar are typed OptionMatcher. Params,
        /// placed between Lpar and Rpar, is an ISeqMatcher over ITdsUsingParameter.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportInModMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ModuleNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.ITdsUsingParameter> ParamsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportInModMatcher(ModuleNamePropMatcher, UsingPropMatcher, LparPropMatcher, ParamsPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// Forwards LayoutNamePropMatcher, a plain IMatcher, to TdsCommonImportLayoutNameMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportLayoutNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LayoutNamePropMatcher)
        {
            return new MatcherProcessor.TdsCommonImportLayoutNameMatcher(LayoutNamePropMatcher);
        }

        /// <summary>
        /// Point, InFileNode and InModOrHoldFreeNode are typed OptionMatcher. They are followed by
        /// two ISeqMatcher arguments, over TdsCommonImportPart and over TdsCommonImportApply, in
        /// that order.
        /// </summary>
        public virtual IMatcher CreateTdsCommonImportMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InFileNodePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InModOrHoldFreeNodePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsCommonImportPart> PartsPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsCommonImportApply> ApplyNodePropMatcher)
        {
            // The two sequence matchers have different element types, so the compiler catches a
            // swap between them. The three OptionMatcher arguments rely on position alone.
            return new MatcherProcessor.TdsCommonImportMatcher(PointPropMatcher, InFileNodePropMatcher, InModOrHoldFreeNodePropMatcher, PartsPropMatcher, ApplyNodePropMatcher);
        }

        /// <summary>
        /// Point and Retcode are both typed OptionMatcher and are forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsCommonLogOffMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RetcodePropMatcher)
        {
            return new MatcherProcessor.TdsCommonLogOffMatcher(PointPropMatcher, RetcodePropMatcher);
        }

        /// <summary>
        /// All six sub-matchers are typed OptionMatcher, so nothing in the types guards their
        /// order. They pass as Point, Tdpid, UserId, Comma1, Password, AcctId.
        /// </summary>
        public virtual IMatcher CreateTdsCommonLogOnMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TdpidPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UserIdPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher Comma1PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PasswordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AcctIdPropMatcher)
        {
            // Keep this argument list aligned with the parameter list. With six same-typed values,
            // a reordering compiles and misplaces every shifted argument.
            return new MatcherProcessor.TdsCommonLogOnMatcher(PointPropMatcher, TdpidPropMatcher, UserIdPropMatcher, Comma1PropMatcher, PasswordPropMatcher, AcctIdPropMatcher);
        }

        /// <summary>
        /// PointPropMatcher is typed OptionMatcher and TableNamePropMatcher is a plain IMatcher.
        /// Point comes first.
        /// </summary>
        public virtual IMatcher CreateTdsCommonLogTableMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.TdsCommonLogTableMatcher(PointPropMatcher, TableNamePropMatcher);
        }

        /// <summary>
        /// Lpar and Rpar are typed OptionMatcher and surround the plain IMatcher
        /// ServerCharsetNamePropMatcher in the argument order.
        /// </summary>
        public virtual IMatcher CreateTdsCommonMacrocharsetMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ServerCharsetNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.TdsCommonMacrocharsetMatcher(LparPropMatcher, ServerCharsetNamePropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// Has no parameters. It returns a newly constructed TdsCommonQuoteNoMatcher on every call.
        /// </summary>
        public virtual IMatcher CreateTdsCommonQuoteNoMatcher()
        {
            return new MatcherProcessor.TdsCommonQuoteNoMatcher();
        }

        /// <summary>
        /// KeywordPropMatcher is a plain IMatcher. FirstLiteral and SecondLiteral are typed
        /// OptionMatcher and passed after it, in that order.
        /// </summary>
        public virtual IMatcher CreateTdsCommonQuoteOptionalYesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FirstLiteralPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SecondLiteralPropMatcher)
        {
            return new MatcherProcessor.TdsCommonQuoteOptionalYesMatcher(KeywordPropMatcher, FirstLiteralPropMatcher, SecondLiteralPropMatcher);
        }

        /// <summary>
        /// Forwards MinutesPropMatcher unchanged as the only argument of TdsCommonSleepMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonSleepMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MinutesPropMatcher)
        {
            return new MatcherProcessor.TdsCommonSleepMatcher(MinutesPropMatcher);
        }

        /// <summary>
        /// Forwards HoursPropMatcher unchanged as the only argument of TdsCommonTenacityMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonTenacityMatcher(global::Zenletia.Common.Tools.Matching.IMatcher HoursPropMatcher)
        {
            return new MatcherProcessor.TdsCommonTenacityMatcher(HoursPropMatcher);
        }

        /// <summary>
        /// KeywordPropMatcher is a plain IMatcher and LiteralValuePropMatcher is typed
        /// OptionMatcher. The keyword goes first.
        /// </summary>
        public virtual IMatcher CreateTdsCommonTrimLeadingTrailingBothMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.TdsCommonTrimLeadingTrailingBothMatcher(KeywordPropMatcher, LiteralValuePropMatcher);
        }

        /// <summary>
        /// A parameterless creator. Each call builds a new TdsCommonTrimNoneMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsCommonTrimNoneMatcher()
        {
            return new MatcherProcessor.TdsCommonTrimNoneMatcher();
        }

        /// <summary>
        /// Wraps DataTypePropMatcher in TdsConcatenationMatcher. The parameter name matches the
        /// data-type creator, but a different matcher class is built.
        /// </summary>
        public virtual IMatcher CreateTdsConcatenationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsConcatenationMatcher(DataTypePropMatcher);
        }

        /// <summary>
        /// Forwards ConditionPropMatcher unchanged to TdsContinueIfMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsContinueIfMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.TdsContinueIfMatcher(ConditionPropMatcher);
        }

        /// <summary>
        /// The only argument is typed ChoiceMatcher rather than IMatcher, so callers must build a
        /// ChoiceMatcher for it.
        /// </summary>
        public virtual IMatcher CreateTdsContinueIfOrIndicatorsMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ContinueOrIndicatorsPropMatcher)
        {
            return new MatcherProcessor.TdsContinueIfOrIndicatorsMatcher(ContinueOrIndicatorsPropMatcher);
        }

        /// <summary>
        /// Forwards DataTypePropMatcher to TdsDataTypeMatcher. The parameter has the same name as
        /// in the concatenation creator, but the target class differs.
        /// </summary>
        public virtual IMatcher CreateTdsDataTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsDataTypeMatcher(DataTypePropMatcher);
        }

        /// <summary>
        /// DBName and Point are plain IMatcher and Point2 is typed OptionMatcher. They are
        /// forwarded as DBName, Point, Point2.
        /// </summary>
        public virtual IMatcher CreateTdsDBNameDotMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DBNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher Point2PropMatcher)
        {
            return new MatcherProcessor.TdsDBNameDotMatcher(DBNamePropMatcher, PointPropMatcher, Point2PropMatcher);
        }

        /// <summary>
        /// Equals and Comma are typed OptionMatcher, interleaved with the plain IMatcher arguments
        /// N1 and N2. Callers must keep the alternating order.
        /// </summary>
        public virtual IMatcher CreateTdsDeferLimitMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher N1PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher N2PropMatcher)
        {
            // Positions alternate between the two matcher types, so swapping N1 with N2, or Equals
            // with Comma, would still compile.
            return new MatcherProcessor.TdsDeferLimitMatcher(EqualsPropMatcher, N1PropMatcher, CommaPropMatcher, N2PropMatcher);
        }

        /// <summary>
        /// BomOrNoBom is typed OptionMatcher and DeferTransOrLimit is a ChoiceMatcher. The
        /// OptionMatcher comes first.
        /// </summary>
        public virtual IMatcher CreateTdsDeferTransOrDeferLimitMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher BomOrNoBomPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher DeferTransOrLimitPropMatcher)
        {
            return new MatcherProcessor.TdsDeferTransOrDeferLimitMatcher(BomOrNoBomPropMatcher, DeferTransOrLimitPropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher InsertUpdatePropMatcher to TdsDmlDuplicateMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsDmlDuplicateMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher InsertUpdatePropMatcher)
        {
            return new MatcherProcessor.TdsDmlDuplicateMatcher(InsertUpdatePropMatcher);
        }

        /// <summary>
        /// Point, Set and EchoreqParameters are all typed OptionMatcher and are forwarded unchanged
        /// in that order.
        /// </summary>
        public virtual IMatcher CreateTdsEchoreqMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EchoreqParametersPropMatcher)
        {
            return new MatcherProcessor.TdsEchoreqMatcher(PointPropMatcher, SetPropMatcher, EchoreqParametersPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher PointPropMatcher and passes it on to TdsEmptyStatMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsEmptyStatMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsEmptyStatMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes three OptionMatcher arguments, Point, Set and OnOrOff. Many creators below share
        /// this shape.
        /// </summary>
        public virtual IMatcher CreateTdsEncryptionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsEncryptionMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Forwards DollarStatementPropMatcher, a plain IMatcher, to TdsEnvVariableCallMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsEnvVariableCallMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DollarStatementPropMatcher)
        {
            return new MatcherProcessor.TdsEnvVariableCallMatcher(DollarStatementPropMatcher);
        }

        /// <summary>
        /// Forwards the plain IMatcher ErrNosPropMatcher to TdsErroNoParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsErroNoParametersMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ErrNosPropMatcher)
        {
            return new MatcherProcessor.TdsErroNoParametersMatcher(ErrNosPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsErrorCodeStatusCodeMatcher each time.
        /// </summary>
        public virtual IMatcher CreateTdsErrorCodeStatusCodeMatcher()
        {
            return new MatcherProcessor.TdsErrorCodeStatusCodeMatcher();
        }

        /// <summary>
        /// Point and Set are typed OptionMatcher, and ParametersPropMatcher is a ChoiceMatcher
        /// placed last.
        /// </summary>
        public virtual IMatcher CreateTdsErrorLevelMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsErrorLevelMatcher(PointPropMatcher, SetPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// A parameterless creator for TdsErrorLevelStatusCodeMatcher. Each call yields a separate
        /// instance.
        /// </summary>
        public virtual IMatcher CreateTdsErrorLevelStatusCodeMatcher()
        {
            return new MatcherProcessor.TdsErrorLevelStatusCodeMatcher();
        }

        /// <summary>
        /// Takes three OptionMatcher arguments, Point, Set and OnOrOff, forwarded in that order to
        /// TdsErrorOnDBSWarningMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsErrorOnDBSWarningMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsErrorOnDBSWarningMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point, Set and ErrorOutParameter are all typed OptionMatcher and are passed in that
        /// order.
        /// </summary>
        public virtual IMatcher CreateTdsErrorOutMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ErrorOutParameterPropMatcher)
        {
            return new MatcherProcessor.TdsErrorOutMatcher(PointPropMatcher, SetPropMatcher, ErrorOutParameterPropMatcher);
        }

        /// <summary>
        /// LessThan and FileName are both plain IMatcher, with LessThan first. A swap would
        /// compile, so the order matters.
        /// </summary>
        public virtual IMatcher CreateTdsExecuteFileMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LessThanPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileNamePropMatcher)
        {
            return new MatcherProcessor.TdsExecuteFileMatcher(LessThanPropMatcher, FileNamePropMatcher);
        }

        /// <summary>
        /// Point and Set are typed OptionMatcher. ExitOnDelayParameter is a ChoiceMatcher and comes
        /// last.
        /// </summary>
        public virtual IMatcher CreateTdsExitOnDelayMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExitOnDelayParameterPropMatcher)
        {
            return new MatcherProcessor.TdsExitOnDelayMatcher(PointPropMatcher, SetPropMatcher, ExitOnDelayParameterPropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher OnParametersPropMatcher to
        /// TdsExitOnDelayOnParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsExitOnDelayOnParameterMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OnParametersPropMatcher)
        {
            return new MatcherProcessor.TdsExitOnDelayOnParameterMatcher(OnParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher argument is forwarded to TdsExitOrQuitArgumentsMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsExitOrQuitArgumentsMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ArgumentsPropMatcher)
        {
            return new MatcherProcessor.TdsExitOrQuitArgumentsMatcher(ArgumentsPropMatcher);
        }

        /// <summary>
        /// Point and Argument are both typed OptionMatcher and go through in that order.
        /// </summary>
        public virtual IMatcher CreateTdsExitOrQuitMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher)
        {
            return new MatcherProcessor.TdsExitOrQuitMatcher(PointPropMatcher, ArgumentPropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher and File is a plain IMatcher. Point goes first.
        /// </summary>
        public virtual IMatcher CreateTdsExportDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsExportDataMatcher(PointPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, BomOrNoBom and Datalabels, come before the plain
        /// IMatcher FilePropMatcher, which is last.
        /// </summary>
        public virtual IMatcher CreateTdsExportDifMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher BomOrNoBomPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DatalabelsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsExportDifMatcher(PointPropMatcher, BomOrNoBomPropMatcher, DatalabelsPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Point, Set and OnOrOff, all typed OptionMatcher, forwarded unchanged to
        /// TdsExportEjectMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsExportEjectMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsExportEjectMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Has the same argument shape as the export-data creator: an OptionMatcher Point followed
        /// by a plain IMatcher File.
        /// </summary>
        public virtual IMatcher CreateTdsExportFileMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsExportFileMatcher(PointPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Point and DeferTransOrLimit are typed OptionMatcher. File is a plain IMatcher and comes
        /// last.
        /// </summary>
        public virtual IMatcher CreateTdsExportIndicDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferTransOrLimitPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsExportIndicDataMatcher(PointPropMatcher, DeferTransOrLimitPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Point, BomOrNoBom and EjectOrNoEject are typed OptionMatcher. FilePropMatcher is a plain
        /// IMatcher in the final position.
        /// </summary>
        public virtual IMatcher CreateTdsExportReportMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher BomOrNoBomPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EjectOrNoEjectPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsExportReportMatcher(PointPropMatcher, BomOrNoBomPropMatcher, EjectOrNoEjectPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and wraps it in TdsExportResetMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsExportResetMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsExportResetMatcher(PointPropMatcher);
        }

        /// <summary>
        /// The argument kinds alternate: Point is OptionMatcher, Name is IMatcher, Equals is
        /// OptionMatcher and Filename is IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsExportWithUserDefineNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilenamePropMatcher)
        {
            return new MatcherProcessor.TdsExportWithUserDefineNameMatcher(PointPropMatcher, NamePropMatcher, EqualsPropMatcher, FilenamePropMatcher);
        }

        /// <summary>
        /// LiteralPropMatcher is an ISeqMatcher over TdsExpr even though its name is singular, so
        /// callers must pass a sequence matcher.
        /// </summary>
        public virtual IMatcher CreateTdsExpressionListMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsExpr> LiteralPropMatcher)
        {
            return new MatcherProcessor.TdsExpressionListMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// ValuesPropMatcher is an ISeqMatcher over TdsExpr, the same element type the
        /// expression-list creator takes.
        /// </summary>
        public virtual IMatcher CreateTdsExpressionValuesMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsExpr> ValuesPropMatcher)
        {
            return new MatcherProcessor.TdsExpressionValuesMatcher(ValuesPropMatcher);
        }

        /// <summary>
        /// Forwards ValueKeywordsPropMatcher to TdsFEExportFormatOptionMatcher as its only
        /// argument.
        /// </summary>
        public virtual IMatcher CreateTdsFEExportFormatOptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValueKeywordsPropMatcher)
        {
            return new MatcherProcessor.TdsFEExportFormatOptionMatcher(ValueKeywordsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsFEExportModeOptionMatcher on each call.
        /// </summary>
        public virtual IMatcher CreateTdsFEExportModeOptionMatcher()
        {
            return new MatcherProcessor.TdsFEExportModeOptionMatcher();
        }

        /// <summary>
        /// Point is typed OptionMatcher, FileId is a plain IMatcher, and Options is an ISeqMatcher
        /// over TdsFEExportOption, in that order.
        /// </summary>
        public virtual IMatcher CreateTdsFEExportOutfileMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileIdPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsFEExportOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.TdsFEExportOutfileMatcher(PointPropMatcher, FileIdPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The first two arguments are plain IMatcher. And and the two arguments ending in Optional
        /// are typed OptionMatcher, five in all.
        /// </summary>
        public virtual IMatcher CreateTdsFieldDropMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeadingOrTrailingPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NullsOrBlanksPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LeadingOrTrailingOptionalPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NullsOrBlanksOptionalPropMatcher)
        {
            // Positions one and four take the same kind of sub-matcher by name but different
            // types. Keep the five in the declared order.
            return new MatcherProcessor.TdsFieldDropMatcher(LeadingOrTrailingPropMatcher, NullsOrBlanksPropMatcher, AndPropMatcher, LeadingOrTrailingOptionalPropMatcher, NullsOrBlanksOptionalPropMatcher);
        }

        /// <summary>
        /// FileOrDDname and Filename are plain IMatcher. Equals, Skip and Limit are typed
        /// OptionMatcher and are interleaved as declared.
        /// </summary>
        public virtual IMatcher CreateTdsFileOrDdNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FileOrDDnamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilenamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SkipPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LimitPropMatcher)
        {
            return new MatcherProcessor.TdsFileOrDdNameMatcher(FileOrDDnamePropMatcher, EqualsPropMatcher, FilenamePropMatcher, SkipPropMatcher, LimitPropMatcher);
        }

        /// <summary>
        /// Name is a plain IMatcher and InitString is typed OptionMatcher. This is the same shape
        /// as the ML axsmod creator.
        /// </summary>
        public virtual IMatcher CreateTdsFLAxsmodMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InitStringPropMatcher)
        {
            return new MatcherProcessor.TdsFLAxsmodMatcher(NamePropMatcher, InitStringPropMatcher);
        }

        /// <summary>
        /// Three plain IMatcher arguments for the table names come first, so only position keeps
        /// them apart. NoDrop, CheckPointOrIndicadors and DataEncryption are typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLBeginLoadingMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ErrorTableName01PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ErrorTableName02PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NoDropPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CheckPointOrIndicadorsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DataEncryptionPropMatcher)
        {
            // The ErrorTableName01 and ErrorTableName02 matchers share a type. Swapping them here
            // would compile and attach each to the wrong property.
            return new MatcherProcessor.TdsFLBeginLoadingMatcher(TableNamePropMatcher, ErrorTableName01PropMatcher, ErrorTableName02PropMatcher, NoDropPropMatcher, CheckPointOrIndicadorsPropMatcher, DataEncryptionPropMatcher);
        }

        /// <summary>
        /// Forwards IntegerPropMatcher, a plain IMatcher, to TdsFLCheckPointMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLCheckPointMatcher(global::Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher)
        {
            return new MatcherProcessor.TdsFLCheckPointMatcher(IntegerPropMatcher);
        }

        /// <summary>
        /// The single argument is a ChoiceMatcher, CheckpointOrIndicatorsPropMatcher, forwarded
        /// unchanged.
        /// </summary>
        public virtual IMatcher CreateTdsFLCheckPointOrIndicatorsMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher CheckpointOrIndicatorsPropMatcher)
        {
            return new MatcherProcessor.TdsFLCheckPointOrIndicatorsMatcher(CheckpointOrIndicatorsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Each call returns a fresh TdsFLClearMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLClearMatcher()
        {
            return new MatcherProcessor.TdsFLClearMatcher();
        }

        /// <summary>
        /// Equals is typed OptionMatcher and Value is a plain IMatcher. Equals comes first.
        /// </summary>
        public virtual IMatcher CreateTdsFLCommaNullIfMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsFLCommaNullIfMatcher(EqualsPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Forwards DataEncryptionPropMatcher as the only argument of TdsFLDataEncryptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLDataEncryptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataEncryptionPropMatcher)
        {
            return new MatcherProcessor.TdsFLDataEncryptionMatcher(DataEncryptionPropMatcher);
        }

        /// <summary>
        /// Forwards IntegerDateOrAnsidatePropMatcher alone. The ML variant of this creator also
        /// takes a leading Point argument.
        /// </summary>
        public virtual IMatcher CreateTdsFLDateFormMatcher(global::Zenletia.Common.Tools.Matching.IMatcher IntegerDateOrAnsidatePropMatcher)
        {
            return new MatcherProcessor.TdsFLDateFormMatcher(IntegerDateOrAnsidatePropMatcher);
        }

        /// <summary>
        /// DefineKeyword is a plain IMatcher. FieldNameSequence and DefineAssign are typed
        /// OptionMatcher and follow it.
        /// </summary>
        public virtual IMatcher CreateTdsFLDefineStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DefineKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FieldNameSequencePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DefineAssignPropMatcher)
        {
            return new MatcherProcessor.TdsFLDefineStatementMatcher(DefineKeywordPropMatcher, FieldNameSequencePropMatcher, DefineAssignPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher DelimiterOrLPropMatcher is passed straight to
        /// TdsFLDelimiterOrLiteralMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLDelimiterOrLiteralMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher DelimiterOrLPropMatcher)
        {
            return new MatcherProcessor.TdsFLDelimiterOrLiteralMatcher(DelimiterOrLPropMatcher);
        }

        /// <summary>
        /// Forwards the OptionMatcher EfilenamePropMatcher to
        /// TdsFLDisplayErrorsSetRecordOptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLDisplayErrorsSetRecordOptionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EfilenamePropMatcher)
        {
            return new MatcherProcessor.TdsFLDisplayErrorsSetRecordOptionMatcher(EfilenamePropMatcher);
        }

        /// <summary>
        /// A parameterless creator for TdsFLEndLoadingMatcher. Every call yields a new instance.
        /// </summary>
        public virtual IMatcher CreateTdsFLEndLoadingMatcher()
        {
            return new MatcherProcessor.TdsFLEndLoadingMatcher();
        }

        /// <summary>
        /// Forwards MaximumPropMatcher, a plain IMatcher, to TdsFLErrLimitMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLErrLimitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MaximumPropMatcher)
        {
            return new MatcherProcessor.TdsFLErrLimitMatcher(MaximumPropMatcher);
        }

        /// <summary>
        /// ExitKeyword and Name are plain IMatcher and Text is typed OptionMatcher. This is the
        /// same shape as the ML exit creator.
        /// </summary>
        public virtual IMatcher CreateTdsFLExitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher)
        {
            return new MatcherProcessor.TdsFLExitMatcher(ExitKeywordPropMatcher, NamePropMatcher, TextPropMatcher);
        }

        /// <summary>
        /// FieldName and DataType are plain IMatcher. CommaNullIf is typed OptionMatcher and comes
        /// last.
        /// </summary>
        public virtual IMatcher CreateTdsFLFieldNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CommaNullIfPropMatcher)
        {
            return new MatcherProcessor.TdsFLFieldNameMatcher(FieldNamePropMatcher, DataTypePropMatcher, CommaNullIfPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsFLFieldName and wraps it in TdsFLFieldNameSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLFieldNameSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsFLFieldName> FieldNameSequencePropMatcher)
        {
            return new MatcherProcessor.TdsFLFieldNameSequenceMatcher(FieldNameSequencePropMatcher);
        }

        /// <summary>
        /// All three arguments are plain IMatcher, passed as FileDDnameKeyword, Equals, FiledID.
        /// Only position distinguishes them.
        /// </summary>
        public virtual IMatcher CreateTdsFLFileDDnameAssignMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FileDDnameKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FiledIDPropMatcher)
        {
            return new MatcherProcessor.TdsFLFileDDnameAssignMatcher(FileDDnameKeywordPropMatcher, EqualsPropMatcher, FiledIDPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsFLHelpMatcher each time.
        /// </summary>
        public virtual IMatcher CreateTdsFLHelpMatcher()
        {
            return new MatcherProcessor.TdsFLHelpMatcher();
        }

        /// <summary>
        /// Forwards TableNamePropMatcher to TdsFLHelpTableMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLHelpTableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.TdsFLHelpTableMatcher(TableNamePropMatcher);
        }

        /// <summary>
        /// Equals and Name are both plain IMatcher, with Equals first. A swap would not be caught
        /// by the compiler.
        /// </summary>
        public virtual IMatcher CreateTdsFLINMODAssignMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdsFLINMODAssignMatcher(EqualsPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsFLLogDataMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsFLLogDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsFLLogDataMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Same single OptionMatcher Point argument as the log-data creator above, but it builds
        /// TdsFLLogMechMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLLogMechMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsFLLogMechMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Forwards LogOrQuitKeywordPropMatcher to TdsFLLogOffOrQuitMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLLogOffOrQuitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOrQuitKeywordPropMatcher)
        {
            return new MatcherProcessor.TdsFLLogOffOrQuitMatcher(LogOrQuitKeywordPropMatcher);
        }

        /// <summary>
        /// Forwards LogOnPropMatcher as the only argument of TdsFLLogOnMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLLogOnMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher)
        {
            return new MatcherProcessor.TdsFLLogOnMatcher(LogOnPropMatcher);
        }

        /// <summary>
        /// ExitKeyword then Value, both plain IMatcher, forwarded in that order to TdsFLMsgMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLMsgMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsFLMsgMatcher(ExitKeywordPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsFLNoStopSetRecordOptionMatcher on each call.
        /// </summary>
        public virtual IMatcher CreateTdsFLNoStopSetRecordOptionMatcher()
        {
            return new MatcherProcessor.TdsFLNoStopSetRecordOptionMatcher();
        }

        /// <summary>
        /// HighOrMediumKeyword is a plain IMatcher and ExitOrMsg is a ChoiceMatcher. The keyword is
        /// first.
        /// </summary>
        public virtual IMatcher CreateTdsFLNotifyHighOrMediumMatcher(global::Zenletia.Common.Tools.Matching.IMatcher HighOrMediumKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExitOrMsgPropMatcher)
        {
            return new MatcherProcessor.TdsFLNotifyHighOrMediumMatcher(HighOrMediumKeywordPropMatcher, ExitOrMsgPropMatcher);
        }

        /// <summary>
        /// The single argument is a ChoiceMatcher, ExitOrMsgOrQuequePropMatcher, passed on
        /// unchanged.
        /// </summary>
        public virtual IMatcher CreateTdsFLNotifyLowMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExitOrMsgOrQuequePropMatcher)
        {
            return new MatcherProcessor.TdsFLNotifyLowMatcher(ExitOrMsgOrQuequePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ModePropMatcher is forwarded to TdsFLNotifyMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLNotifyMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ModePropMatcher)
        {
            return new MatcherProcessor.TdsFLNotifyMatcher(ModePropMatcher);
        }

        /// <summary>
        /// StatsPropMatcher is an ISeqMatcher over IScriptStat from SnowFlake.Common.Script.Ast,
        /// not over this namespace's ITdsScriptStatement.
        /// </summary>
        public virtual IMatcher CreateTdsFloadUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
        {
            return new MatcherProcessor.TdsFloadUnitMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Each call creates a new TdsFLOsMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLOsMatcher()
        {
            return new MatcherProcessor.TdsFLOsMatcher();
        }

        /// <summary>
        /// Forwards the OptionMatcher ValuePropMatcher to TdsFLQueueMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLQueueMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsFLQueueMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// No, Keyword and Literal are all typed OptionMatcher and are passed in that order.
        /// </summary>
        public virtual IMatcher CreateTdsFLQuoteSetRecordOptionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.TdsFLQuoteSetRecordOptionMatcher(NoPropMatcher, KeywordPropMatcher, LiteralPropMatcher);
        }

        /// <summary>
        /// StarRecordNumber and EndRecord are both typed OptionMatcher, StarRecordNumber first.
        /// </summary>
        public virtual IMatcher CreateTdsFLRecordStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher StarRecordNumberPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EndRecordPropMatcher)
        {
            return new MatcherProcessor.TdsFLRecordStatementMatcher(StarRecordNumberPropMatcher, EndRecordPropMatcher);
        }

        /// <summary>
        /// Forwards EndRecordNumberPropMatcher, a plain IMatcher, to
        /// TdsFLRecordThruEndNumberMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLRecordThruEndNumberMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EndRecordNumberPropMatcher)
        {
            return new MatcherProcessor.TdsFLRecordThruEndNumberMatcher(EndRecordNumberPropMatcher);
        }

        /// <summary>
        /// Point and File are typed OptionMatcher. FileId is a plain IMatcher and comes last.
        /// </summary>
        public virtual IMatcher CreateTdsFLRunMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FilePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileIdPropMatcher)
        {
            return new MatcherProcessor.TdsFLRunMatcher(PointPropMatcher, FilePropMatcher, FileIdPropMatcher);
        }

        /// <summary>
        /// Max is a ChoiceMatcher and Min is typed OptionMatcher. Their differing types prevent a
        /// swap.
        /// </summary>
        public virtual IMatcher CreateTdsFLSessionsMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher MaxPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher MinPropMatcher)
        {
            return new MatcherProcessor.TdsFLSessionsMatcher(MaxPropMatcher, MinPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher MinPropMatcher is forwarded to TdsFLSessionsMinMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLSessionsMinMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher MinPropMatcher)
        {
            return new MatcherProcessor.TdsFLSessionsMinMatcher(MinPropMatcher);
        }

        /// <summary>
        /// Keyword is a plain IMatcher. DelimiterOrL, CorL and SetRecordOption are typed
        /// OptionMatcher and follow in that order.
        /// </summary>
        public virtual IMatcher CreateTdsFLSetRecordMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DelimiterOrLPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CorLPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetRecordOptionPropMatcher)
        {
            return new MatcherProcessor.TdsFLSetRecordMatcher(KeywordPropMatcher, DelimiterOrLPropMatcher, CorLPropMatcher, SetRecordOptionPropMatcher);
        }

        /// <summary>
        /// Forwards CharacterSetPropMatcher to TdsFLSetSessionCharsetMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLSetSessionCharsetMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CharacterSetPropMatcher)
        {
            return new MatcherProcessor.TdsFLSetSessionCharsetMatcher(CharacterSetPropMatcher);
        }

        /// <summary>
        /// A parameterless creator. Each call returns a separate TdsFLShowStatementMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLShowStatementMatcher()
        {
            return new MatcherProcessor.TdsFLShowStatementMatcher();
        }

        /// <summary>
        /// Forwards the OptionMatcher VersionKeywordPropMatcher to
        /// TdsFLShowVersionStatementMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLShowVersionStatementMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher VersionKeywordPropMatcher)
        {
            return new MatcherProcessor.TdsFLShowVersionStatementMatcher(VersionKeywordPropMatcher);
        }

        /// <summary>
        /// Forwards SleepPropMatcher as the only argument of TdsFLSleepMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLSleepMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SleepPropMatcher)
        {
            return new MatcherProcessor.TdsFLSleepMatcher(SleepPropMatcher);
        }

        /// <summary>
        /// Forwards TenacityPropMatcher as the only argument of TdsFLTenacityMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLTenacityMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TenacityPropMatcher)
        {
            return new MatcherProcessor.TdsFLTenacityMatcher(TenacityPropMatcher);
        }

        /// <summary>
        /// Forwards ValuePropMatcher to TdsFLTextMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFLTextMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsFLTextMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// None, Keyword and P are all typed OptionMatcher, passed in that order. Because they
        /// share a type, position is the only guard.
        /// </summary>
        public virtual IMatcher CreateTdsFLTrimSetRecordOptionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NonePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PPropMatcher)
        {
            return new MatcherProcessor.TdsFLTrimSetRecordOptionMatcher(NonePropMatcher, KeywordPropMatcher, PPropMatcher);
        }

        /// <summary>
        /// Takes four OptionMatcher arguments, Point, Set, OnOrOff and Parameters. Several creators
        /// below share this shape.
        /// </summary>
        public virtual IMatcher CreateTdsFoldLineMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsFoldLineMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsFoldLineParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFoldLineParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsFoldLineParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Point and Set are typed OptionMatcher. Value is a plain IMatcher and comes last.
        /// </summary>
        public virtual IMatcher CreateTdsFootingMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsFootingMatcher(PointPropMatcher, SetPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to TdsFormatMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFormatMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsFormatMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point, Set and Value are all typed OptionMatcher and are forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsFormcharMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsFormcharMatcher(PointPropMatcher, SetPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Point, Set and OnOrOff, all typed OptionMatcher, passed to TdsFullyearMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsFullyearMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsFullyearMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point, LabelName and Label are all typed OptionMatcher. LabelName precedes Label.
        /// </summary>
        public virtual IMatcher CreateTdsGotoMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LabelNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LabelPropMatcher)
        {
            return new MatcherProcessor.TdsGotoMatcher(PointPropMatcher, LabelNamePropMatcher, LabelPropMatcher);
        }

        /// <summary>
        /// Point and N are both typed OptionMatcher, with Point first.
        /// </summary>
        public virtual IMatcher CreateTdsHangMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NPropMatcher)
        {
            return new MatcherProcessor.TdsHangMatcher(PointPropMatcher, NPropMatcher);
        }

        /// <summary>
        /// HeadingOrHead is the only plain IMatcher and sits third of four. Point, Set and Argument
        /// are typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsHeadingMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher HeadingOrHeadPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher)
        {
            return new MatcherProcessor.TdsHeadingMatcher(PointPropMatcher, SetPropMatcher, HeadingOrHeadPropMatcher, ArgumentPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsHelpMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsHelpMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsHelpMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher. Conditions and Instruction are plain IMatcher and follow
        /// in that order.
        /// </summary>
        public virtual IMatcher CreateTdsIfMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ConditionsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher InstructionPropMatcher)
        {
            return new MatcherProcessor.TdsIfMatcher(PointPropMatcher, ConditionsPropMatcher, InstructionPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ThruPropMatcher is forwarded to TdsIgnoreMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsIgnoreMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ThruPropMatcher)
        {
            return new MatcherProcessor.TdsIgnoreMatcher(ThruPropMatcher);
        }

        /// <summary>
        /// Point, DeferCols and DeferLimit are typed OptionMatcher. File is a plain IMatcher in the
        /// last position.
        /// </summary>
        public virtual IMatcher CreateTdsImportDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsImportDataMatcher(PointPropMatcher, DeferColsPropMatcher, DeferLimitPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// An OptionMatcher Point followed by a plain IMatcher File, forwarded to
        /// TdsImportFileMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsImportFileMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsImportFileMatcher(PointPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, DeferCols, TotCols and DeferLimit, come before the
        /// plain IMatcher File.
        /// </summary>
        public virtual IMatcher CreateTdsImportIndicDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TotColsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            // Compared with the import-data creator, TotCols is inserted between DeferCols and
            // DeferLimit. Keep that position when calling.
            return new MatcherProcessor.TdsImportIndicDataMatcher(PointPropMatcher, DeferColsPropMatcher, TotColsPropMatcher, DeferLimitPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// An OptionMatcher Point and then a plain IMatcher File, forwarded to
        /// TdsImportReportMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsImportReportMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsImportReportMatcher(PointPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsImportResetMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsImportResetMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsImportResetMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Separator and File are plain IMatcher. Point, DeferCols and DeferLimit are typed
        /// OptionMatcher, and Separator sits second.
        /// </summary>
        public virtual IMatcher CreateTdsImportVartextMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SeparatorPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsImportVartextMatcher(PointPropMatcher, SeparatorPropMatcher, DeferColsPropMatcher, DeferLimitPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsIndicatorModeMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsIndicatorModeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsIndicatorModeMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Same three OptionMatcher arguments as the indicator-mode creator, but it builds
        /// TdsIndicDataMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsIndicDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsIndicDataMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher KeywordOrLiteralPropMatcher is forwarded to
        /// TdsKeywordOrNumberMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsKeywordOrNumberMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher KeywordOrLiteralPropMatcher)
        {
            return new MatcherProcessor.TdsKeywordOrNumberMatcher(KeywordOrLiteralPropMatcher);
        }

        /// <summary>
        /// Forwards IntegerPropMatcher to TdsKeywordWithNumericValueMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsKeywordWithNumericValueMatcher(global::Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher)
        {
            return new MatcherProcessor.TdsKeywordWithNumericValueMatcher(IntegerPropMatcher);
        }

        /// <summary>
        /// Point and LabelName are both typed OptionMatcher, with Point first.
        /// </summary>
        public virtual IMatcher CreateTdsLabelMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LabelNamePropMatcher)
        {
            return new MatcherProcessor.TdsLabelMatcher(PointPropMatcher, LabelNamePropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsLargeDataModeMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsLargeDataModeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsLargeDataModeMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Equals and MaxLimit are plain IMatcher and MaxLimitOpc is typed OptionMatcher. Equals
        /// comes first.
        /// </summary>
        public virtual IMatcher CreateTdsLimitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher MaxLimitPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher MaxLimitOpcPropMatcher)
        {
            return new MatcherProcessor.TdsLimitMatcher(EqualsPropMatcher, MaxLimitPropMatcher, MaxLimitOpcPropMatcher);
        }

        /// <summary>
        /// Forwards LiteralPropMatcher to TdsLiteralExprMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsLiteralExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.TdsLiteralExprMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Forwards LiteralPropMatcher to TdsLiteralHeadingArgumentMatcher. Same parameter as the
        /// literal-expression creator, different target class.
        /// </summary>
        public virtual IMatcher CreateTdsLiteralHeadingArgumentMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.TdsLiteralHeadingArgumentMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsLiteral and wraps it in
        /// TdsLiteralPunctuatorSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsLiteralPunctuatorSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsLiteral> LiteralPunctuatorPropMatcher)
        {
            return new MatcherProcessor.TdsLiteralPunctuatorSequenceMatcher(LiteralPunctuatorPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsLogdataMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsLogdataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsLogdataMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Left is a plain IMatcher. LogicalOperationParts is an ISeqMatcher over
        /// TdsLogicalOperationPart and follows it.
        /// </summary>
        public virtual IMatcher CreateTdsLogicalOperationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsLogicalOperationPart> LogicalOperationPartsPropMatcher)
        {
            return new MatcherProcessor.TdsLogicalOperationMatcher(LeftPropMatcher, LogicalOperationPartsPropMatcher);
        }

        /// <summary>
        /// LogicalOperator then Right, both plain IMatcher. The order is kept as declared.
        /// </summary>
        public virtual IMatcher CreateTdsLogicalOperationPartMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogicalOperatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.TdsLogicalOperationPartMatcher(LogicalOperatorPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsLogmechMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsLogmechMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsLogmechMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsLogOffMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsLogOffMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsLogOffMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsLogonPromptMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsLogonPromptMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsLogonPromptMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point, Set and Value are all typed OptionMatcher and go to TdsMaxErrorMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMaxErrorMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsMaxErrorMatcher(PointPropMatcher, SetPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// TPropMatcher is a plain IMatcher and RCParameter is typed OptionMatcher. TPropMatcher is
        /// passed first.
        /// </summary>
        public virtual IMatcher CreateTdsMaxReqTimeParameterMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RCParameterPropMatcher)
        {
            return new MatcherProcessor.TdsMaxReqTimeParameterMatcher(TPropMatcher, RCParameterPropMatcher);
        }

        /// <summary>
        /// Point and BOM are typed OptionMatcher. Equals and File are plain IMatcher and come after
        /// them.
        /// </summary>
        public virtual IMatcher CreateTdsMessageOutMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher BOMPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
        {
            return new MatcherProcessor.TdsMessageOutMatcher(PointPropMatcher, BOMPropMatcher, EqualsPropMatcher, FilePropMatcher);
        }

        /// <summary>
        /// Three plain IMatcher arguments, Environment, Variable and VariableName. Only position
        /// tells them apart.
        /// </summary>
        public virtual IMatcher CreateTdsMLAcceptEnvironmentMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EnvironmentPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher VariablePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher VariableNamePropMatcher)
        {
            return new MatcherProcessor.TdsMLAcceptEnvironmentMatcher(EnvironmentPropMatcher, VariablePropMatcher, VariableNamePropMatcher);
        }

        /// <summary>
        /// FileId is a plain IMatcher and Ignore is typed OptionMatcher. FileId comes first.
        /// </summary>
        public virtual IMatcher CreateTdsMLAcceptFileMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FileIdPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IgnorePropMatcher)
        {
            return new MatcherProcessor.TdsMLAcceptFileMatcher(FileIdPropMatcher, IgnorePropMatcher);
        }

        /// <summary>
        /// Variables is an ISeqMatcher over TdsSingleAccess and FileOrEnvironment is a
        /// ChoiceMatcher. Point and From are typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLAcceptMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsSingleAccess> VariablesPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FromPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher FileOrEnvironmentPropMatcher)
        {
            return new MatcherProcessor.TdsMLAcceptMatcher(PointPropMatcher, VariablesPropMatcher, FromPropMatcher, FileOrEnvironmentPropMatcher);
        }

        /// <summary>
        /// Forwards AmpcheckKeywordPropMatcher to TdsMLAmpCheckMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLAmpCheckMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AmpcheckKeywordPropMatcher)
        {
            return new MatcherProcessor.TdsMLAmpCheckMatcher(AmpcheckKeywordPropMatcher);
        }

        /// <summary>
        /// Name is a plain IMatcher and InitString is typed OptionMatcher. This is the same shape
        /// as the FL axsmod creator.
        /// </summary>
        public virtual IMatcher CreateTdsMLAxsmodMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InitStringPropMatcher)
        {
            return new MatcherProcessor.TdsMLAxsmodMatcher(NamePropMatcher, InitStringPropMatcher);
        }

        /// <summary>
        /// The plain IMatcher TableName sits between the OptionMatcher arguments Point and
        /// BeginOption.
        /// </summary>
        public virtual IMatcher CreateTdsMLBeginDeleteMLoadMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher BeginOptionPropMatcher)
        {
            return new MatcherProcessor.TdsMLBeginDeleteMLoadMatcher(PointPropMatcher, TableNamePropMatcher, BeginOptionPropMatcher);
        }

        /// <summary>
        /// Point, Import and NoDrop are typed OptionMatcher. They are followed by two sequence
        /// matchers, over TdsTableName and over TdsMLBeginOption.
        /// </summary>
        public virtual IMatcher CreateTdsMLBeginMLoadMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ImportPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NoDropPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTableName> TableNamesPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsMLBeginOption> BeginOptionPropMatcher)
        {
            return new MatcherProcessor.TdsMLBeginMLoadMatcher(PointPropMatcher, ImportPropMatcher, NoDropPropMatcher, TableNamesPropMatcher, BeginOptionPropMatcher);
        }

        /// <summary>
        /// Forwards RatePropMatcher to TdsMLCheckpointMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLCheckpointMatcher(global::Zenletia.Common.Tools.Matching.IMatcher RatePropMatcher)
        {
            return new MatcherProcessor.TdsMLCheckpointMatcher(RatePropMatcher);
        }

        /// <summary>
        /// Forwards ValuePropMatcher to TdsMLDataEncryptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLDataEncryptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsMLDataEncryptionMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher and IntegerDateOrAnsidate is a plain IMatcher. The FL
        /// variant omits Point.
        /// </summary>
        public virtual IMatcher CreateTdsMLDateFormMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher IntegerDateOrAnsidatePropMatcher)
        {
            return new MatcherProcessor.TdsMLDateFormMatcher(PointPropMatcher, IntegerDateOrAnsidatePropMatcher);
        }

        /// <summary>
        /// Text and FileId are plain IMatcher. Point and To are typed OptionMatcher, and the four
        /// alternate in declared order.
        /// </summary>
        public virtual IMatcher CreateTdsMLDisplayMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileIdPropMatcher)
        {
            return new MatcherProcessor.TdsMLDisplayMatcher(PointPropMatcher, TextPropMatcher, ToPropMatcher, FileIdPropMatcher);
        }

        /// <summary>
        /// Missing and Update are both typed OptionMatcher, with Missing first.
        /// </summary>
        public virtual IMatcher CreateTdsMLDmlLabelDoInsertMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher MissingPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UpdatePropMatcher)
        {
            return new MatcherProcessor.TdsMLDmlLabelDoInsertMatcher(MissingPropMatcher, UpdatePropMatcher);
        }

        /// <summary>
        /// MarkIgnoreKeyword is a plain IMatcher and DuplicateMissing is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLDmlLabelMarkIgnoreMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MarkIgnoreKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher DuplicateMissingPropMatcher)
        {
            return new MatcherProcessor.TdsMLDmlLabelMarkIgnoreMatcher(MarkIgnoreKeywordPropMatcher, DuplicateMissingPropMatcher);
        }

        /// <summary>
        /// LabelName is a plain IMatcher. Point, DoInsertClause and MarkIgnoreClause are typed
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLDmlLabelMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LabelNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DoInsertClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher MarkIgnoreClausePropMatcher)
        {
            return new MatcherProcessor.TdsMLDmlLabelMatcher(PointPropMatcher, LabelNamePropMatcher, DoInsertClausePropMatcher, MarkIgnoreClausePropMatcher);
        }

        /// <summary>
        /// Forwards the OptionMatcher UpdateDeletePropMatcher to TdsMLDmlLabelMissingMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLDmlLabelMissingMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher UpdateDeletePropMatcher)
        {
            return new MatcherProcessor.TdsMLDmlLabelMissingMatcher(UpdateDeletePropMatcher);
        }

        /// <summary>
        /// With is typed OptionMatcher and ToFileOrOff is a ChoiceMatcher. With comes first.
        /// </summary>
        public virtual IMatcher CreateTdsMLEchoOptionsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ToFileOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsMLEchoOptionsMatcher(WithPropMatcher, ToFileOrOffPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLElseCommandMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLElseCommandMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLElseCommandMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Else is a plain IMatcher and Statements is typed OptionMatcher. Else comes first.
        /// </summary>
        public virtual IMatcher CreateTdsMLElseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ElsePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher StatementsPropMatcher)
        {
            return new MatcherProcessor.TdsMLElseMatcher(ElsePropMatcher, StatementsPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLEndIfCommandMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLEndIfCommandMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLEndIfCommandMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLEndMloadMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLEndMloadMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLEndMloadMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLEocMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLEocMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLEocMatcher(PointPropMatcher);
        }

        /// <summary>
        /// ErrCount is a plain IMatcher and ErrPercent is typed OptionMatcher, passed in that
        /// order.
        /// </summary>
        public virtual IMatcher CreateTdsMLErrLimitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ErrCountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ErrPercentPropMatcher)
        {
            return new MatcherProcessor.TdsMLErrLimitMatcher(ErrCountPropMatcher, ErrPercentPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsMLErrorTablesNames and wraps it in TdsMLErrorTablesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLErrorTablesMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsMLErrorTablesNames> TablesNamesPropMatcher)
        {
            return new MatcherProcessor.TdsMLErrorTablesMatcher(TablesNamesPropMatcher);
        }

        /// <summary>
        /// TableName01 and TableName02 are both plain IMatcher, in that order. A swap would compile
        /// silently.
        /// </summary>
        public virtual IMatcher CreateTdsMLErrorTablesNamesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableName01PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableName02PropMatcher)
        {
            return new MatcherProcessor.TdsMLErrorTablesNamesMatcher(TableName01PropMatcher, TableName02PropMatcher);
        }

        /// <summary>
        /// ExitKeyword and Name are plain IMatcher and Text is typed OptionMatcher, the same shape
        /// as the FL exit creator.
        /// </summary>
        public virtual IMatcher CreateTdsMLExitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher)
        {
            return new MatcherProcessor.TdsMLExitMatcher(ExitKeywordPropMatcher, NamePropMatcher, TextPropMatcher);
        }

        /// <summary>
        /// FieldName and FieldStatement are plain IMatcher. Point, NullIfExpr and DropStatement are
        /// typed OptionMatcher, interleaved as declared.
        /// </summary>
        public virtual IMatcher CreateTdsMLFieldMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FieldStatementPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NullIfExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DropStatementPropMatcher)
        {
            return new MatcherProcessor.TdsMLFieldMatcher(PointPropMatcher, FieldNamePropMatcher, FieldStatementPropMatcher, NullIfExprPropMatcher, DropStatementPropMatcher);
        }

        /// <summary>
        /// StartPosition then DataType, both plain IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsMLFieldStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StartPositionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsMLFieldStatementMatcher(StartPositionPropMatcher, DataTypePropMatcher);
        }

        /// <summary>
        /// Forwards FillerPropMatcher to TdsMLFillerMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLFillerMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FillerPropMatcher)
        {
            return new MatcherProcessor.TdsMLFillerMatcher(FillerPropMatcher);
        }

        /// <summary>
        /// ConditionalExpression is a plain IMatcher between the OptionMatcher arguments Point and
        /// Then.
        /// </summary>
        public virtual IMatcher CreateTdsMLIfCommandMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ConditionalExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ThenPropMatcher)
        {
            return new MatcherProcessor.TdsMLIfCommandMatcher(PointPropMatcher, ConditionalExpressionPropMatcher, ThenPropMatcher);
        }

        /// <summary>
        /// IfCommand and EndIf are plain IMatcher. Statements is an ISeqMatcher over
        /// ITdsScriptStatement, and Else is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLIfMatcher(global::Zenletia.Common.Tools.Matching.IMatcher IfCommandPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.ITdsScriptStatement> StatementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ElsePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher EndIfPropMatcher)
        {
            // The order IfCommand, Statements, Else, EndIf is kept as declared. IfCommand and
            // EndIf share a type, so only position separates them.
            return new MatcherProcessor.TdsMLIfMatcher(IfCommandPropMatcher, StatementsPropMatcher, ElsePropMatcher, EndIfPropMatcher);
        }

        /// <summary>
        /// Forwards CommonImportPropMatcher alone. The TP import creator takes the same single
        /// argument but builds a different matcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLImportMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CommonImportPropMatcher)
        {
            return new MatcherProcessor.TdsMLImportMatcher(CommonImportPropMatcher);
        }

        /// <summary>
        /// Layoutname is a plain IMatcher between the OptionMatcher arguments Point and Indicators.
        /// </summary>
        public virtual IMatcher CreateTdsMLLayoutMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LayoutnamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IndicatorsPropMatcher)
        {
            return new MatcherProcessor.TdsMLLayoutMatcher(PointPropMatcher, LayoutnamePropMatcher, IndicatorsPropMatcher);
        }

        /// <summary>
        /// Forwards LeadingOrTrailingKeywordPropMatcher to TdsMLLeadingOrTrailingMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLLeadingOrTrailingMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LeadingOrTrailingKeywordPropMatcher)
        {
            return new MatcherProcessor.TdsMLLeadingOrTrailingMatcher(LeadingOrTrailingKeywordPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLLogDataMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLLogDataMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLLogDataMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLLogMechMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLLogMechMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLLogMechMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Forwards LogOffPropMatcher to TdsMLLogOffMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLLogOffMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOffPropMatcher)
        {
            return new MatcherProcessor.TdsMLLogOffMatcher(LogOffPropMatcher);
        }

        /// <summary>
        /// Forwards LogOnPropMatcher to TdsMLLogOnMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLLogOnMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher)
        {
            return new MatcherProcessor.TdsMLLogOnMatcher(LogOnPropMatcher);
        }

        /// <summary>
        /// Forwards LogTablePropMatcher to TdsMLLogTableMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLLogTableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogTablePropMatcher)
        {
            return new MatcherProcessor.TdsMLLogTableMatcher(LogTablePropMatcher);
        }

        /// <summary>
        /// ExitKeyword then Value, both plain IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsMLMsgMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsMLMsgMatcher(ExitKeywordPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// HighOrMediumKeyword is a plain IMatcher and ExitOrMsg is a ChoiceMatcher, the same shape
        /// as the FL notify creator.
        /// </summary>
        public virtual IMatcher CreateTdsMLNotifyHighOrMediumMatcher(global::Zenletia.Common.Tools.Matching.IMatcher HighOrMediumKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExitOrMsgPropMatcher)
        {
            return new MatcherProcessor.TdsMLNotifyHighOrMediumMatcher(HighOrMediumKeywordPropMatcher, ExitOrMsgPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ExitOrMsgOrQuequePropMatcher is forwarded to
        /// TdsMLNotifyLowMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLNotifyLowMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExitOrMsgOrQuequePropMatcher)
        {
            return new MatcherProcessor.TdsMLNotifyLowMatcher(ExitOrMsgOrQuequePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ModePropMatcher is forwarded to TdsMLNotifyMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLNotifyMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ModePropMatcher)
        {
            return new MatcherProcessor.TdsMLNotifyMatcher(ModePropMatcher);
        }

        /// <summary>
        /// Forwards ConditionPropMatcher to TdsMLNullIfExpressionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLNullIfExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.TdsMLNullIfExpressionMatcher(ConditionPropMatcher);
        }

        /// <summary>
        /// Forwards NullsOrBlanksKeywordPropMatcher to TdsMLNullsOrBlanksMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLNullsOrBlanksMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NullsOrBlanksKeywordPropMatcher)
        {
            return new MatcherProcessor.TdsMLNullsOrBlanksMatcher(NullsOrBlanksKeywordPropMatcher);
        }

        /// <summary>
        /// StatsPropMatcher is an ISeqMatcher over SnowFlake.Common.Script.Ast.IScriptStat, like
        /// the fload unit creator.
        /// </summary>
        public virtual IMatcher CreateTdsMloadUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
        {
            return new MatcherProcessor.TdsMloadUnitMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLPauseAcquisitionMatcher from
        /// it.
        /// </summary>
        public virtual IMatcher CreateTdsMLPauseAcquisitionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLPauseAcquisitionMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Forwards the OptionMatcher ValuePropMatcher to TdsMLQueueMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLQueueMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsMLQueueMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsMLQuitMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsMLQuitMatcher()
        {
            return new MatcherProcessor.TdsMLQuitMatcher();
        }

        /// <summary>
        /// TableNames is an ISeqMatcher over TdsTableName. Point, In and Apply are typed
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLReleaseMLoadMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTableName> TableNamesPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ApplyPropMatcher)
        {
            return new MatcherProcessor.TdsMLReleaseMLoadMatcher(PointPropMatcher, TableNamesPropMatcher, InPropMatcher, ApplyPropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher and ToFileOrEchoOptions is a ChoiceMatcher. Point comes
        /// first.
        /// </summary>
        public virtual IMatcher CreateTdsMLRouteMessagesMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ToFileOrEchoOptionsPropMatcher)
        {
            return new MatcherProcessor.TdsMLRouteMessagesMatcher(PointPropMatcher, ToFileOrEchoOptionsPropMatcher);
        }

        /// <summary>
        /// Max is a ChoiceMatcher and Min is typed OptionMatcher, the same shape as the FL sessions
        /// creator.
        /// </summary>
        public virtual IMatcher CreateTdsMLSessionsMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher MaxPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher MinPropMatcher)
        {
            return new MatcherProcessor.TdsMLSessionsMatcher(MaxPropMatcher, MinPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher MinPropMatcher is forwarded to TdsMLSessionsMinMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLSessionsMinMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher MinPropMatcher)
        {
            return new MatcherProcessor.TdsMLSessionsMinMatcher(MinPropMatcher);
        }

        /// <summary>
        /// InitialVariable is a plain IMatcher. VariableConcatenations is an ISeqMatcher over
        /// TdsMLVariableConcatenation.
        /// </summary>
        public virtual IMatcher CreateTdsMLSetVariableConcatenationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher InitialVariablePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsMLVariableConcatenation> VariableConcatenationsPropMatcher)
        {
            return new MatcherProcessor.TdsMLSetVariableConcatenationMatcher(InitialVariablePropMatcher, VariableConcatenationsPropMatcher);
        }

        /// <summary>
        /// Forwards SleepPropMatcher to TdsMLSleepMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLSleepMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SleepPropMatcher)
        {
            return new MatcherProcessor.TdsMLSleepMatcher(SleepPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over ITdsScriptStatement and wraps it in
        /// TdsMLStatementSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLStatementSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.ITdsScriptStatement> StatementSequencePropMatcher)
        {
            return new MatcherProcessor.TdsMLStatementSequenceMatcher(StatementSequencePropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLSystemMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLSystemMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLSystemMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher and TableRef is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLTableMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableRefPropMatcher)
        {
            return new MatcherProcessor.TdsMLTableMatcher(PointPropMatcher, TableRefPropMatcher);
        }

        /// <summary>
        /// Forwards HoursPropMatcher to TdsMLTableWaitMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLTableWaitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher HoursPropMatcher)
        {
            return new MatcherProcessor.TdsMLTableWaitMatcher(HoursPropMatcher);
        }

        /// <summary>
        /// Forwards TenacityPropMatcher to TdsMLTenacityMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLTenacityMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TenacityPropMatcher)
        {
            return new MatcherProcessor.TdsMLTenacityMatcher(TenacityPropMatcher);
        }

        /// <summary>
        /// Forwards ValuePropMatcher to TdsMLTextMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLTextMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsMLTextMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// ToFile is a plain IMatcher and EchoOptions is typed OptionMatcher. ToFile comes first.
        /// </summary>
        public virtual IMatcher CreateTdsMLToFileEchoOptionsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ToFilePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EchoOptionsPropMatcher)
        {
            return new MatcherProcessor.TdsMLToFileEchoOptionsMatcher(ToFilePropMatcher, EchoOptionsPropMatcher);
        }

        /// <summary>
        /// To is typed OptionMatcher. FileId is a ChoiceMatcher here, not a plain IMatcher as in
        /// most FileId parameters.
        /// </summary>
        public virtual IMatcher CreateTdsMLToFileMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher FileIdPropMatcher)
        {
            return new MatcherProcessor.TdsMLToFileMatcher(ToPropMatcher, FileIdPropMatcher);
        }

        /// <summary>
        /// PointPropMatcher is a plain IMatcher here, unlike most Point parameters. Point2 is typed
        /// OptionMatcher and Variable is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLVariableConcatenationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher Point2PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher VariablePropMatcher)
        {
            return new MatcherProcessor.TdsMLVariableConcatenationMatcher(PointPropMatcher, Point2PropMatcher, VariablePropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsMLVersionMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsMLVersionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsMLVersionMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTableName and wraps it in TdsMLWorkTablesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsMLWorkTablesMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTableName> TablesNamePropMatcher)
        {
            return new MatcherProcessor.TdsMLWorkTablesMatcher(TablesNamePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsSingleAccess and wraps it in TdsNameSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsNameSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsSingleAccess> NameSequencePropMatcher)
        {
            return new MatcherProcessor.TdsNameSequenceMatcher(NameSequencePropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments: Point, Set, NotifyFirstParameter and
        /// NotifySecondParameter. The two parameter matchers must not be swapped.
        /// </summary>
        public virtual IMatcher CreateTdsNotifyMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotifyFirstParameterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotifySecondParameterPropMatcher)
        {
            return new MatcherProcessor.TdsNotifyMatcher(PointPropMatcher, SetPropMatcher, NotifyFirstParameterPropMatcher, NotifySecondParameterPropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher LiteralParameterPropMatcher to
        /// TdsNotifyParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsNotifyParameterMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LiteralParameterPropMatcher)
        {
            return new MatcherProcessor.TdsNotifyParameterMatcher(LiteralParameterPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, As and Argument, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsNullMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher)
        {
            return new MatcherProcessor.TdsNullMatcher(PointPropMatcher, SetPropMatcher, AsPropMatcher, ArgumentPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsOmitMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsOmitMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsOmitMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to TdsOmitParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsOmitParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsOmitParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Forwards OnOffPropMatcher to TdsOnOffArgumentMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsOnOffArgumentMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.TdsOnOffArgumentMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to TdsOnParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsOnParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsOnParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsOsMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsOsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsOsMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments: Point, Set, PackFactor and ReqBufLenConfiguration, in that
        /// order.
        /// </summary>
        public virtual IMatcher CreateTdsPackMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PackFactorPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ReqBufLenConfigurationPropMatcher)
        {
            return new MatcherProcessor.TdsPackMatcher(PointPropMatcher, SetPropMatcher, PackFactorPropMatcher, ReqBufLenConfigurationPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsPageBreakMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsPageBreakMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsPageBreakMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsPageBreakParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsPageBreakParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsPageBreakParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Point, Set and Value are all typed OptionMatcher and go to TdsPageLengthMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsPageLengthMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsPageLengthMatcher(PointPropMatcher, SetPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsSingleAccess, the same element type as the name-sequence
        /// creator.
        /// </summary>
        public virtual IMatcher CreateTdsParenthesizedNameSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsSingleAccess> NamesPropMatcher)
        {
            return new MatcherProcessor.TdsParenthesizedNameSequenceMatcher(NamesPropMatcher);
        }

        /// <summary>
        /// NotOperator is typed OptionMatcher and Expression is a plain IMatcher, with NotOperator
        /// first.
        /// </summary>
        public virtual IMatcher CreateTdsParentizedOperationMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NotOperatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsParentizedOperationMatcher(NotOperatorPropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsLiteral and wraps it in TdsPathMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsPathMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsLiteral> PartsPropMatcher)
        {
            return new MatcherProcessor.TdsPathMatcher(PartsPropMatcher);
        }

        /// <summary>
        /// Forwards PositionPropMatcher to TdsPositionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsPositionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PositionPropMatcher)
        {
            return new MatcherProcessor.TdsPositionMatcher(PositionPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and All, forwarded to TdsQuietMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsQuietMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher)
        {
            return new MatcherProcessor.TdsQuietMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, AllPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to TdsRCParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRCParameterMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsRCParameterMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, EqualsSign and Defaults, in that order.
        /// </summary>
        public virtual IMatcher CreateTdsRecordLengthMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsSignPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultsPropMatcher)
        {
            return new MatcherProcessor.TdsRecordLengthMatcher(PointPropMatcher, SetPropMatcher, EqualsSignPropMatcher, DefaultsPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsRecordModeMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRecordModeMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsRecordModeMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher and RemarkParameters is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRemarkMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RemarkParametersPropMatcher)
        {
            return new MatcherProcessor.TdsRemarkMatcher(PointPropMatcher, RemarkParametersPropMatcher);
        }

        /// <summary>
        /// LoopArg is a ChoiceMatcher. StatementRequest is an ISeqMatcher over
        /// IScriptTopLevelElement. Point, PackConfiguration and ReqBufLenConfiguration are typed
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRepeatMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher LoopArgPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PackConfigurationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ReqBufLenConfigurationPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement> StatementRequestPropMatcher)
        {
            return new MatcherProcessor.TdsRepeatMatcher(PointPropMatcher, LoopArgPropMatcher, PackConfigurationPropMatcher, ReqBufLenConfigurationPropMatcher, StatementRequestPropMatcher);
        }

        /// <summary>
        /// Equals is a plain IMatcher between the OptionMatcher arguments Point and Times.
        /// </summary>
        public virtual IMatcher CreateTdsRepeatPreviousMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TimesPropMatcher)
        {
            return new MatcherProcessor.TdsRepeatPreviousMatcher(PointPropMatcher, EqualsPropMatcher, TimesPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsRepeatStopMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRepeatStopMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsRepeatStopMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point, Set and ReportAlignParameter are all typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsReportAlignMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ReportAlignParameterPropMatcher)
        {
            return new MatcherProcessor.TdsReportAlignMatcher(PointPropMatcher, SetPropMatcher, ReportAlignParameterPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to TdsRetCancelMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRetCancelMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsRetCancelMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// RetLimitParameterN1 is a ChoiceMatcher and RetLimitParameterN2 is typed OptionMatcher,
        /// after the OptionMatcher Point and Set.
        /// </summary>
        public virtual IMatcher CreateTdsRetLimitMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher RetLimitParameterN1PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RetLimitParameterN2PropMatcher)
        {
            return new MatcherProcessor.TdsRetLimitMatcher(PointPropMatcher, SetPropMatcher, RetLimitParameterN1PropMatcher, RetLimitParameterN2PropMatcher);
        }

        /// <summary>
        /// The single argument is a ChoiceMatcher named N2PropMatcher, forwarded unchanged to
        /// TdsRetLimitParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRetLimitParameterMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher N2PropMatcher)
        {
            return new MatcherProcessor.TdsRetLimitParameterMatcher(N2PropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to TdsRetryMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsRetryMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsRetryMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// RTitleParameters is a plain IMatcher and comes after the OptionMatcher arguments Point
        /// and Set.
        /// </summary>
        public virtual IMatcher CreateTdsRTitleMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher RTitleParametersPropMatcher)
        {
            return new MatcherProcessor.TdsRTitleMatcher(PointPropMatcher, SetPropMatcher, RTitleParametersPropMatcher);
        }

        /// <summary>
        /// Five OptionMatcher arguments, Point, RunCommand, Equals, Filename and Skip. Only their
        /// position keeps them apart.
        /// </summary>
        public virtual IMatcher CreateTdsRunMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RunCommandPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FilenamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SkipPropMatcher)
        {
            // With five same-typed arguments, any reordering here compiles. Keep the list matching
            // the parameter order.
            return new MatcherProcessor.TdsRunMatcher(PointPropMatcher, RunCommandPropMatcher, EqualsPropMatcher, FilenamePropMatcher, SkipPropMatcher);
        }

        /// <summary>
        /// FileId is a plain IMatcher between the OptionMatcher arguments Point and Ignore.
        /// </summary>
        public virtual IMatcher CreateTdsRunWithIgnoreMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileIdPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IgnorePropMatcher)
        {
            return new MatcherProcessor.TdsRunWithIgnoreMatcher(PointPropMatcher, FileIdPropMatcher, IgnorePropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments: Point, Set, ColumSeparator and All, in that order.
        /// </summary>
        public virtual IMatcher CreateTdsSeparatorMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColumSeparatorPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher)
        {
            return new MatcherProcessor.TdsSeparatorMatcher(PointPropMatcher, SetPropMatcher, ColumSeparatorPropMatcher, AllPropMatcher);
        }

        /// <summary>
        /// Point, Set and Value are all typed OptionMatcher and go to TdsSessionCharsetMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSessionCharsetMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsSessionCharsetMatcher(PointPropMatcher, SetPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// BufferLength is a ChoiceMatcher that follows the OptionMatcher arguments Point and Set.
        /// </summary>
        public virtual IMatcher CreateTdsSessionRespbuflenMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher BufferLengthPropMatcher)
        {
            return new MatcherProcessor.TdsSessionRespbuflenMatcher(PointPropMatcher, SetPropMatcher, BufferLengthPropMatcher);
        }

        /// <summary>
        /// Point, Set and Value are all typed OptionMatcher and go to TdsSessionsMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSessionsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsSessionsMatcher(PointPropMatcher, SetPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher arguments Point and Set.
        /// </summary>
        public virtual IMatcher CreateTdsSessionSqlflagMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher)
        {
            return new MatcherProcessor.TdsSessionSqlflagMatcher(PointPropMatcher, SetPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher arguments Point and Set, the same shape as the sqlflag
        /// creator.
        /// </summary>
        public virtual IMatcher CreateTdsSessionTransactionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher)
        {
            return new MatcherProcessor.TdsSessionTransactionMatcher(PointPropMatcher, SetPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsSessionTworespbufsMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSessionTworespbufsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsSessionTworespbufsMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Name and Value are plain IMatcher. Point, Set and To are typed OptionMatcher, and the
        /// five are interleaved as declared.
        /// </summary>
        public virtual IMatcher CreateTdsSetVariableMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsSetVariableMatcher(PointPropMatcher, SetPropMatcher, NamePropMatcher, ToPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// SeverityParameter and N are both typed OptionMatcher, with SeverityParameter first.
        /// </summary>
        public virtual IMatcher CreateTdsSeverityMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SeverityParameterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NPropMatcher)
        {
            return new MatcherProcessor.TdsSeverityMatcher(SeverityParameterPropMatcher, NPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ErrorCodePropMatcher is forwarded to
        /// TdsSeverityParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSeverityParameterMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ErrorCodePropMatcher)
        {
            return new MatcherProcessor.TdsSeverityParameterMatcher(ErrorCodePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsSeverity and wraps it in TdsSeveritySequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSeveritySequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsSeverity> SeverityPunctuatorPropMatcher)
        {
            return new MatcherProcessor.TdsSeveritySequenceMatcher(SeverityPunctuatorPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments: Point, OptionalCMD and CMD. OptionalCMD precedes CMD.
        /// </summary>
        public virtual IMatcher CreateTdsShowControlsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OptionalCMDPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher CMDPropMatcher)
        {
            return new MatcherProcessor.TdsShowControlsMatcher(PointPropMatcher, OptionalCMDPropMatcher, CMDPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsShowErrorMapMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsShowErrorMapMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsShowErrorMapMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsShowMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsShowMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsShowMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsShowVersionsMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsShowVersionsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsShowVersionsMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsSideTitlesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSideTitlesMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSideTitlesMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsSideTitlesParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSideTitlesParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSideTitlesParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Forwards NamePropMatcher to TdsSingleAccessMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSingleAccessMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdsSingleAccessMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsSkipDoubleMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSkipDoubleMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSkipDoubleMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsSkipDoubleParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSkipDoubleParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSkipDoubleParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsSkipLineMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSkipLineMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSkipLineMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsSkipLineParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSkipLineParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSkipLineParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Equals then N, both plain IMatcher. Unlike the defer-cols creator, Equals is not an
        /// OptionMatcher here.
        /// </summary>
        public virtual IMatcher CreateTdsSkipMatcher(global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
        {
            return new MatcherProcessor.TdsSkipMatcher(EqualsPropMatcher, NPropMatcher);
        }

        /// <summary>
        /// Forwards StarPropMatcher to TdsStarMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsStarMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StarPropMatcher)
        {
            return new MatcherProcessor.TdsStarMatcher(StarPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsStatementIndependenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsStatementIndependenceMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsStatementIndependenceMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Statement is a plain IMatcher and Semicolon is typed OptionMatcher. Statement comes
        /// first.
        /// </summary>
        public virtual IMatcher CreateTdsStatementSColonMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.TdsStatementSColonMatcher(StatementPropMatcher, SemicolonPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsSuppressMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSuppressMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSuppressMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsSuppressParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsSuppressParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsSuppressParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsSystemReturnStatusCodeMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsSystemReturnStatusCodeMatcher()
        {
            return new MatcherProcessor.TdsSystemReturnStatusCodeMatcher();
        }

        /// <summary>
        /// DBName is typed OptionMatcher and TableName is a plain IMatcher, with DBName first.
        /// </summary>
        public virtual IMatcher CreateTdsTableNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DBNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.TdsTableNameMatcher(DBNamePropMatcher, TableNamePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTdpidValue and wraps it in TdsTdpidMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTdpidMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTdpidValue> TdPidValuePropMatcher)
        {
            return new MatcherProcessor.TdsTdpidMatcher(TdPidValuePropMatcher);
        }

        /// <summary>
        /// Forwards PortPropMatcher to TdsTdpidPortMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTdpidPortMatcher(global::Zenletia.Common.Tools.Matching.IMatcher PortPropMatcher)
        {
            return new MatcherProcessor.TdsTdpidPortMatcher(PortPropMatcher);
        }

        /// <summary>
        /// TdPid is a plain IMatcher. Point and Port are typed OptionMatcher and follow it.
        /// </summary>
        public virtual IMatcher CreateTdsTdpidValueMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TdPidPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PortPropMatcher)
        {
            return new MatcherProcessor.TdsTdpidValueMatcher(TdPidPropMatcher, PointPropMatcher, PortPropMatcher);
        }

        /// <summary>
        /// Point, Set and Tdpid are all typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTdpMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TdpidPropMatcher)
        {
            return new MatcherProcessor.TdsTdpMatcher(PointPropMatcher, SetPropMatcher, TdpidPropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher CharposPropMatcher to TdsThruMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsThruMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher CharposPropMatcher)
        {
            return new MatcherProcessor.TdsThruMatcher(CharposPropMatcher);
        }

        /// <summary>
        /// Charpos1 is a plain IMatcher and Charpos2 is typed OptionMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreateTdsThruWithCharposOneMatcher(global::Zenletia.Common.Tools.Matching.IMatcher Charpos1PropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher Charpos2PropMatcher)
        {
            return new MatcherProcessor.TdsThruWithCharposOneMatcher(Charpos1PropMatcher, Charpos2PropMatcher);
        }

        /// <summary>
        /// Point, Set and TimemsgParameter are all typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTimemsgMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TimemsgParameterPropMatcher)
        {
            return new MatcherProcessor.TdsTimemsgMatcher(PointPropMatcher, SetPropMatcher, TimemsgParameterPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsTitleDashesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTitleDashesMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsTitleDashesMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsTitleDashesParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTitleDashesParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsTitleDashesParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to TdsTitlesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTitlesMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsTitlesMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Point and OnOrOff are typed OptionMatcher. Unlike the similar creators, there is no Set
        /// argument.
        /// </summary>
        public virtual IMatcher CreateTdsTmsmmsgMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsTmsmmsgMatcher(PointPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Equals is typed OptionMatcher and N is a plain IMatcher, the same shape as the
        /// defer-cols creator.
        /// </summary>
        public virtual IMatcher CreateTdsTotColsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
        {
            return new MatcherProcessor.TdsTotColsMatcher(EqualsPropMatcher, NPropMatcher);
        }

        /// <summary>
        /// Forwards CommonImportPropMatcher to TdsTPImportMatcher, the same single argument the ML
        /// import creator takes.
        /// </summary>
        public virtual IMatcher CreateTdsTPImportMatcher(global::Zenletia.Common.Tools.Matching.IMatcher CommonImportPropMatcher)
        {
            return new MatcherProcessor.TdsTPImportMatcher(CommonImportPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptAdjustUnicodeMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptAdjustUnicodeMatcher()
        {
            return new MatcherProcessor.TdsTptAdjustUnicodeMatcher();
        }

        /// <summary>
        /// QuerySpec is a plain IMatcher. ViaOperator, Where, Condition and UnionAll are typed
        /// OptionMatcher, with QuerySpec second of five.
        /// </summary>
        public virtual IMatcher CreateTdsTptApplyQuerySpecMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ViaOperatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher QuerySpecPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WherePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ConditionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UnionAllPropMatcher)
        {
            return new MatcherProcessor.TdsTptApplyQuerySpecMatcher(ViaOperatorPropMatcher, QuerySpecPropMatcher, WherePropMatcher, ConditionPropMatcher, UnionAllPropMatcher);
        }

        /// <summary>
        /// ApplyToOperatorStatements is an ISeqMatcher over TdsTptApplyToOperator.
        /// ApplyQuerySpecification is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptApplyStatementMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptApplyToOperator> ApplyToOperatorStatementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ApplyQuerySpecificationPropMatcher)
        {
            return new MatcherProcessor.TdsTptApplyStatementMatcher(ApplyToOperatorStatementsPropMatcher, ApplyQuerySpecificationPropMatcher);
        }

        /// <summary>
        /// DmlExprSequence is typed OptionMatcher and OperatorSpec is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptApplyToOperatorMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DmlExprSequencePropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher OperatorSpecPropMatcher)
        {
            return new MatcherProcessor.TdsTptApplyToOperatorMatcher(DmlExprSequencePropMatcher, OperatorSpecPropMatcher);
        }

        /// <summary>
        /// Forwards OnOffPropMatcher to TdsTptArraySupportMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptArraySupportMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.TdsTptArraySupportMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptAsDeferredMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptAsDeferredMatcher()
        {
            return new MatcherProcessor.TdsTptAsDeferredMatcher();
        }

        /// <summary>
        /// Attribute is a plain IMatcher. AttributesList is an ISeqMatcher over
        /// TdsTptAttributeDeclarationType.
        /// </summary>
        public virtual IMatcher CreateTdsTptAttributeAssignmentListMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AttributePropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptAttributeDeclarationType> AttributesListPropMatcher)
        {
            return new MatcherProcessor.TdsTptAttributeAssignmentListMatcher(AttributePropMatcher, AttributesListPropMatcher);
        }

        /// <summary>
        /// AttributeName, Equals and Value are all plain IMatcher, forwarded in that order with
        /// only position to tell them apart.
        /// </summary>
        public virtual IMatcher CreateTdsTptAttributeAssignmentMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AttributeNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsTptAttributeAssignmentMatcher(AttributeNamePropMatcher, EqualsPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Forwards AttributeNamePropMatcher to TdsTptAttributeDeclarationTypeMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptAttributeDeclarationTypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AttributeNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptAttributeDeclarationTypeMatcher(AttributeNamePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher InstanceCountPropMatcher is forwarded to
        /// TdsTptBracketCountMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptBracketCountMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher InstanceCountPropMatcher)
        {
            return new MatcherProcessor.TdsTptBracketCountMatcher(InstanceCountPropMatcher);
        }

        /// <summary>
        /// Searchcondition and Expression are plain IMatcher. Else and ElseExpression are typed
        /// OptionMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreateTdsTptCaseDmlExprMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SearchconditionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ElsePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ElseExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptCaseDmlExprMatcher(SearchconditionPropMatcher, ExpressionPropMatcher, ElsePropMatcher, ElseExpressionPropMatcher);
        }

        /// <summary>
        /// WhenThen is an ISeqMatcher over TdsTptCaseWhenThen and Else is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptCaseValueExprMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenThen> WhenThenPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ElsePropMatcher)
        {
            return new MatcherProcessor.TdsTptCaseValueExprMatcher(WhenThenPropMatcher, ElsePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher NullOrValueExprPropMatcher is forwarded to
        /// TdsTptCaseWhenElseMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptCaseWhenElseMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher NullOrValueExprPropMatcher)
        {
            return new MatcherProcessor.TdsTptCaseWhenElseMatcher(NullOrValueExprPropMatcher);
        }

        /// <summary>
        /// Searchcondition is a plain IMatcher and NullOrValueExpr is a ChoiceMatcher, the same
        /// choice type the else creator takes.
        /// </summary>
        public virtual IMatcher CreateTdsTptCaseWhenThenMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SearchconditionPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher NullOrValueExprPropMatcher)
        {
            return new MatcherProcessor.TdsTptCaseWhenThenMatcher(SearchconditionPropMatcher, NullOrValueExprPropMatcher);
        }

        /// <summary>
        /// Forwards DataTypePropMatcher to TdsTptCastNullMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptCastNullMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsTptCastNullMatcher(DataTypePropMatcher);
        }

        /// <summary>
        /// Expression is typed OptionMatcher and ColumnName is a plain IMatcher, with Expression
        /// first.
        /// </summary>
        public virtual IMatcher CreateTdsTptColumnSpecificationMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptColumnSpecificationMatcher(ExpressionPropMatcher, ColumnNamePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTptColumnSpecification and wraps it in
        /// TdsTptColumnSpecificationSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptColumnSpecificationSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptColumnSpecification> ColumnSequencePropMatcher)
        {
            return new MatcherProcessor.TdsTptColumnSpecificationSequenceMatcher(ColumnSequencePropMatcher);
        }

        /// <summary>
        /// Literal is a plain IMatcher. InstantCount and AssignmentList are typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptConsumerOperatorSpecMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InstantCountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AssignmentListPropMatcher)
        {
            return new MatcherProcessor.TdsTptConsumerOperatorSpecMatcher(LiteralPropMatcher, InstantCountPropMatcher, AssignmentListPropMatcher);
        }

        /// <summary>
        /// Forwards ConsumerOrProducerPropMatcher to TdsTptDataConnectorMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDataConnectorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConsumerOrProducerPropMatcher)
        {
            return new MatcherProcessor.TdsTptDataConnectorMatcher(ConsumerOrProducerPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptDdlMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptDdlMatcher()
        {
            return new MatcherProcessor.TdsTptDdlMatcher();
        }

        /// <summary>
        /// Forwards MacroCharSetPropMatcher to TdsTptDefaultMacrocharsetMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDefaultMacrocharsetMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MacroCharSetPropMatcher)
        {
            return new MatcherProcessor.TdsTptDefaultMacrocharsetMatcher(MacroCharSetPropMatcher);
        }

        /// <summary>
        /// SetJobVariableSeq, UsingCharacter, JobName and Description are typed OptionMatcher.
        /// SchemaOperatorSeq is an ISeqMatcher over TdsTptSchemaOrOperator, and ApplyOrStepSequence
        /// is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDefineJobMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SetJobVariableSeqPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UsingCharacterPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher JobNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptSchemaOrOperator> SchemaOperatorSeqPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ApplyOrStepSequencePropMatcher)
        {
            // The four leading OptionMatcher arguments share a type, so their order here must
            // match the parameter list exactly.
            return new MatcherProcessor.TdsTptDefineJobMatcher(SetJobVariableSeqPropMatcher, UsingCharacterPropMatcher, JobNamePropMatcher, DescriptionPropMatcher, SchemaOperatorSeqPropMatcher, ApplyOrStepSequencePropMatcher);
        }

        /// <summary>
        /// OperatorName and AttributeList are plain IMatcher, Description is typed OptionMatcher,
        /// and OperatorType is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDefineOperatorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OperatorNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher OperatorTypePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher AttributeListPropMatcher)
        {
            return new MatcherProcessor.TdsTptDefineOperatorMatcher(OperatorNamePropMatcher, DescriptionPropMatcher, OperatorTypePropMatcher, AttributeListPropMatcher);
        }

        /// <summary>
        /// Name is a plain IMatcher. AdjustUnicode, Description and DefaultMacrocharset are typed
        /// OptionMatcher, and ColumnsOrFrom is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDefineSchemaMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AdjustUnicodePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultMacrocharsetPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ColumnsOrFromPropMatcher)
        {
            return new MatcherProcessor.TdsTptDefineSchemaMatcher(NamePropMatcher, AdjustUnicodePropMatcher, DescriptionPropMatcher, DefaultMacrocharsetPropMatcher, ColumnsOrFromPropMatcher);
        }

        /// <summary>
        /// Delimited is typed OptionMatcher and TableName is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDelimitedTableNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DelimitedPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptDelimitedTableNameMatcher(DelimitedPropMatcher, TableNamePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher SchemaOrDelimitedTableNamePropMatcher is forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateTdsTptDelimitedTableOrSingleAccessMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher SchemaOrDelimitedTableNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptDelimitedTableOrSingleAccessMatcher(SchemaOrDelimitedTableNamePropMatcher);
        }

        /// <summary>
        /// Forwards LiteralDescriptionPropMatcher to TdsTptDescriptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDescriptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralDescriptionPropMatcher)
        {
            return new MatcherProcessor.TdsTptDescriptionMatcher(LiteralDescriptionPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher DmlExpressionPropMatcher is forwarded to
        /// TdsTptDmlExpressionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlExpressionMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher DmlExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlExpressionMatcher(DmlExpressionPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTptDmlExpression and wraps it in
        /// TdsTptDmlExprSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlExprSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptDmlExpression> ExpressionsPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlExprSequenceMatcher(ExpressionsPropMatcher);
        }

        /// <summary>
        /// Lpar, Rpar and DmlOption are typed OptionMatcher. DmlSpecification is an ISeqMatcher
        /// over TdsTptDmlSpecification and sits between the parentheses.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlGroupMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptDmlSpecification> DmlSpecificationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DmlOptionPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlGroupMatcher(LparPropMatcher, DmlSpecificationPropMatcher, RparPropMatcher, DmlOptionPropMatcher);
        }

        /// <summary>
        /// Keyword and UpdateOrDelete are both plain IMatcher, with Keyword first.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlMissingExtraMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher UpdateOrDeletePropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlMissingExtraMatcher(KeywordPropMatcher, UpdateOrDeletePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher MarkIgnoreOrInsertForPropMatcher is forwarded to
        /// TdsTptDmlOptionsChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlOptionsChoiceMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher MarkIgnoreOrInsertForPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlOptionsChoiceMatcher(MarkIgnoreOrInsertForPropMatcher);
        }

        /// <summary>
        /// MarkIgnoreOrInsertFor is an ISeqMatcher over TdsTptDmlOptionsChoice, not the
        /// ChoiceMatcher of the same name above. ArraySupport, SerializeOn and UseColumnNames are
        /// typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlOptionsMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptDmlOptionsChoice> MarkIgnoreOrInsertForPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ArraySupportPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SerializeOnPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UseColumnNamesPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlOptionsMatcher(MarkIgnoreOrInsertForPropMatcher, ArraySupportPropMatcher, SerializeOnPropMatcher, UseColumnNamesPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher StatementPropMatcher is forwarded to
        /// TdsTptDmlSpecificationMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlSpecificationMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlSpecificationMatcher(StatementPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTptDmlSpecification, the same element type the dml-group
        /// creator takes.
        /// </summary>
        public virtual IMatcher CreateTdsTptDmlSpecSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptDmlSpecification> StatementsPropMatcher)
        {
            return new MatcherProcessor.TdsTptDmlSpecSequenceMatcher(StatementsPropMatcher);
        }

        /// <summary>
        /// Execute, Name and Action are all plain IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsTptExecuteStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExecutePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ActionPropMatcher)
        {
            return new MatcherProcessor.TdsTptExecuteStatementMatcher(ExecutePropMatcher, NamePropMatcher, ActionPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ValuePropMatcher is forwarded to
        /// TdsTptExpressionOrQuotedQueryMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptExpressionOrQuotedQueryMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsTptExpressionOrQuotedQueryMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Forwards LiteralDescriptionPropMatcher. The parameter name matches the description
        /// creator's, but the target is TdsTptExternalNameMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptExternalNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralDescriptionPropMatcher)
        {
            return new MatcherProcessor.TdsTptExternalNameMatcher(LiteralDescriptionPropMatcher);
        }

        /// <summary>
        /// Operator is typed OptionMatcher and Expression is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptFactorMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptFactorMatcher(OperatorPropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Factor then Operator, both plain IMatcher. This is the reverse of the factor creator
        /// above, where Operator comes first.
        /// </summary>
        public virtual IMatcher CreateTdsTptFactorWithSignMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher)
        {
            return new MatcherProcessor.TdsTptFactorWithSignMatcher(FactorPropMatcher, OperatorPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptFastExportOutmodMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptFastExportOutmodMatcher()
        {
            return new MatcherProcessor.TdsTptFastExportOutmodMatcher();
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptFastloadInmodMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptFastloadInmodMatcher()
        {
            return new MatcherProcessor.TdsTptFastloadInmodMatcher();
        }

        /// <summary>
        /// SchemaReference and SchemaReference2 are both plain IMatcher, so only their position
        /// distinguishes them.
        /// </summary>
        public virtual IMatcher CreateTdsTptFilterInputOutputMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SchemaReferencePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SchemaReference2PropMatcher)
        {
            return new MatcherProcessor.TdsTptFilterInputOutputMatcher(SchemaReferencePropMatcher, SchemaReference2PropMatcher);
        }

        /// <summary>
        /// Delimited is typed OptionMatcher and Statement is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptFromSelectMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DelimitedPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.TdsTptFromSelectMatcher(DelimitedPropMatcher, StatementPropMatcher);
        }

        /// <summary>
        /// Delimited is typed OptionMatcher and TableName is a plain IMatcher, the same shape as
        /// the from-select creator.
        /// </summary>
        public virtual IMatcher CreateTdsTptFromTableMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher DelimitedPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptFromTableMatcher(DelimitedPropMatcher, TableNamePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher TableOrSelectPropMatcher is forwarded to
        /// TdsTptFromTableOrSelectMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptFromTableOrSelectMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher TableOrSelectPropMatcher)
        {
            return new MatcherProcessor.TdsTptFromTableOrSelectMatcher(TableOrSelectPropMatcher);
        }

        /// <summary>
        /// OperatorType and ExternalName are both plain IMatcher, with OperatorType first.
        /// </summary>
        public virtual IMatcher CreateTdsTptGenericOperatorSpecificationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OperatorTypePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ExternalNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptGenericOperatorSpecificationMatcher(OperatorTypePropMatcher, ExternalNamePropMatcher);
        }

        /// <summary>
        /// Missing and Update are both typed OptionMatcher, the same shape as the ML do-insert
        /// creator.
        /// </summary>
        public virtual IMatcher CreateTdsTptInsertForMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher MissingPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UpdatePropMatcher)
        {
            return new MatcherProcessor.TdsTptInsertForMatcher(MissingPropMatcher, UpdatePropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher TableNamePropMatcher to TdsTptInsertTableNameMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptInsertTableNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher TableNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptInsertTableNameMatcher(TableNamePropMatcher);
        }

        /// <summary>
        /// AttributeName is a plain IMatcher. Equals and Value are typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptIntegerAttributeDeclarationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AttributeNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsTptIntegerAttributeDeclarationMatcher(AttributeNamePropMatcher, EqualsPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher MacroCharsetOrDefferedPropMatcher is forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreateTdsTptMacroCharsetOrDefferedMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher MacroCharsetOrDefferedPropMatcher)
        {
            return new MatcherProcessor.TdsTptMacroCharsetOrDefferedMatcher(MacroCharsetOrDefferedPropMatcher);
        }

        /// <summary>
        /// Keyword is a plain IMatcher and StatementOption is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptMarkIgnoreMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher StatementOptionPropMatcher)
        {
            return new MatcherProcessor.TdsTptMarkIgnoreMatcher(KeywordPropMatcher, StatementOptionPropMatcher);
        }

        /// <summary>
        /// Forwards MetadataTypePropMatcher to TdsTptMetadataMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptMetadataMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MetadataTypePropMatcher)
        {
            return new MatcherProcessor.TdsTptMetadataMatcher(MetadataTypePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ColumnOptionPropMatcher is forwarded to
        /// TdsTptMetadataOrUsingExtensionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptMetadataOrUsingExtensionMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ColumnOptionPropMatcher)
        {
            return new MatcherProcessor.TdsTptMetadataOrUsingExtensionMatcher(ColumnOptionPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher OutputOrFilterPropMatcher is forwarded to
        /// TdsTptMultiloadInmodMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptMultiloadInmodMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher OutputOrFilterPropMatcher)
        {
            return new MatcherProcessor.TdsTptMultiloadInmodMatcher(OutputOrFilterPropMatcher);
        }

        /// <summary>
        /// Forwards DataTypePropMatcher to TdsTptNullDatatypeMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptNullDatatypeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsTptNullDatatypeMatcher(DataTypePropMatcher);
        }

        /// <summary>
        /// Expr is a plain IMatcher and comes before the OptionMatcher Not.
        /// </summary>
        public virtual IMatcher CreateTdsTptNullPredicateMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher)
        {
            return new MatcherProcessor.TdsTptNullPredicateMatcher(ExprPropMatcher, NotPropMatcher);
        }

        /// <summary>
        /// StringValueExpr and FactorWithSign are typed OptionMatcher. Factor is a plain IMatcher
        /// and comes last.
        /// </summary>
        public virtual IMatcher CreateTdsTptNumericValueExpressionMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher StringValueExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FactorWithSignPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher)
        {
            return new MatcherProcessor.TdsTptNumericValueExpressionMatcher(StringValueExprPropMatcher, FactorWithSignPropMatcher, FactorPropMatcher);
        }

        /// <summary>
        /// Operator is typed OptionMatcher and OperatorName is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptOfOperatorMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OperatorNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptOfOperatorMatcher(OperatorPropMatcher, OperatorNamePropMatcher);
        }

        /// <summary>
        /// Literal is a plain IMatcher and AssignmentList is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptOperatorSpecificationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AssignmentListPropMatcher)
        {
            return new MatcherProcessor.TdsTptOperatorSpecificationMatcher(LiteralPropMatcher, AssignmentListPropMatcher);
        }

        /// <summary>
        /// Operatortype and SchemaReference are both plain IMatcher, with Operatortype first.
        /// </summary>
        public virtual IMatcher CreateTdsTptOperatorTypeWithSchemaMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OperatortypePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SchemaReferencePropMatcher)
        {
            return new MatcherProcessor.TdsTptOperatorTypeWithSchemaMatcher(OperatortypePropMatcher, SchemaReferencePropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptOsCommandMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptOsCommandMatcher()
        {
            return new MatcherProcessor.TdsTptOsCommandMatcher();
        }

        /// <summary>
        /// Output is typed OptionMatcher and SchemaReference is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptOutputSchemaSpecMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OutputPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SchemaReferencePropMatcher)
        {
            return new MatcherProcessor.TdsTptOutputSchemaSpecMatcher(OutputPropMatcher, SchemaReferencePropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher SchemaOrDelimitedTableNamePropMatcher. The same name
        /// appears as a ChoiceMatcher in another creator above.
        /// </summary>
        public virtual IMatcher CreateTdsTptParenthesizedDelimitedTableNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SchemaOrDelimitedTableNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptParenthesizedDelimitedTableNameMatcher(SchemaOrDelimitedTableNamePropMatcher);
        }

        /// <summary>
        /// Forwards ValueExpressionPropMatcher to TdsTptParenthesizedValueExpressionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptParenthesizedValueExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptParenthesizedValueExpressionMatcher(ValueExpressionPropMatcher);
        }

        /// <summary>
        /// Keyword and SchemaSpec are both plain IMatcher, with Keyword first.
        /// </summary>
        public virtual IMatcher CreateTdsTptProducerConsumerGenericOperatorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SchemaSpecPropMatcher)
        {
            return new MatcherProcessor.TdsTptProducerConsumerGenericOperatorMatcher(KeywordPropMatcher, SchemaSpecPropMatcher);
        }

        /// <summary>
        /// ProducerOperatorName is a plain IMatcher. Lpar and Rpar are typed OptionMatcher and
        /// follow it.
        /// </summary>
        public virtual IMatcher CreateTdsTptProducerOperatorNameMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ProducerOperatorNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.TdsTptProducerOperatorNameMatcher(ProducerOperatorNamePropMatcher, LparPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// TemplateSpec is a plain IMatcher. Instantcount and AttributeList are typed
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptProducerOperatorSpecMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TemplateSpecPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher InstantcountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AttributeListPropMatcher)
        {
            return new MatcherProcessor.TdsTptProducerOperatorSpecMatcher(TemplateSpecPropMatcher, InstantcountPropMatcher, AttributeListPropMatcher);
        }

        /// <summary>
        /// ProducerOption is a plain IMatcher and ProucerName is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptProducerTemplateSpecMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ProducerOptionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ProucerNamePropMatcher)
        {
            return new MatcherProcessor.TdsTptProducerTemplateSpecMatcher(ProducerOptionPropMatcher, ProucerNamePropMatcher);
        }

        /// <summary>
        /// Columns is a ChoiceMatcher and ProducerOperatorSpecification is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptQuerySpecificationMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ColumnsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ProducerOperatorSpecificationPropMatcher)
        {
            return new MatcherProcessor.TdsTptQuerySpecificationMatcher(ColumnsPropMatcher, ProducerOperatorSpecificationPropMatcher);
        }

        /// <summary>
        /// Forwards QueryPropMatcher to TdsTptQuotedQueryMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptQuotedQueryMatcher(global::Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher)
        {
            return new MatcherProcessor.TdsTptQuotedQueryMatcher(QueryPropMatcher);
        }

        /// <summary>
        /// ColumnName and ColumnType are plain IMatcher. Comma, DataTypeOption and ColumnOption are
        /// typed OptionMatcher, with Comma placed first.
        /// </summary>
        public virtual IMatcher CreateTdsTptSchemaColumnSpecificationMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DataTypeOptionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnOptionPropMatcher)
        {
            return new MatcherProcessor.TdsTptSchemaColumnSpecificationMatcher(CommaPropMatcher, ColumnNamePropMatcher, ColumnTypePropMatcher, DataTypeOptionPropMatcher, ColumnOptionPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTptSchemaColumnSpecification and wraps it in
        /// TdsTptSchemaElementListMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptSchemaElementListMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptSchemaColumnSpecification> ColumnsPropMatcher)
        {
            return new MatcherProcessor.TdsTptSchemaElementListMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher SchemaOrOperatorPropMatcher is forwarded to
        /// TdsTptSchemaOrOperatorMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptSchemaOrOperatorMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher SchemaOrOperatorPropMatcher)
        {
            return new MatcherProcessor.TdsTptSchemaOrOperatorMatcher(SchemaOrOperatorPropMatcher);
        }

        /// <summary>
        /// Forwards ReferencePropMatcher to TdsTptSchemaSpecificationMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptSchemaSpecificationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ReferencePropMatcher)
        {
            return new MatcherProcessor.TdsTptSchemaSpecificationMatcher(ReferencePropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ColumnNamesPropMatcher is forwarded to
        /// TdsTptSerializeOnMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptSerializeOnMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ColumnNamesPropMatcher)
        {
            return new MatcherProcessor.TdsTptSerializeOnMatcher(ColumnNamesPropMatcher);
        }

        /// <summary>
        /// JobVariable, Equals and Value are all plain IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdsTptSetJobVariableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher JobVariablePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsTptSetJobVariableMatcher(JobVariablePropMatcher, EqualsPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTptSetJobVariable and wraps it in
        /// TdsTptSetJobVariableSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptSetJobVariableSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptSetJobVariable> StatementsPropMatcher)
        {
            return new MatcherProcessor.TdsTptSetJobVariableSequenceMatcher(StatementsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptStandaloneMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptStandaloneMatcher()
        {
            return new MatcherProcessor.TdsTptStandaloneMatcher();
        }

        /// <summary>
        /// Forwards OperatorTypePropMatcher to TdsTptStandardOperatorSpecificationMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStandardOperatorSpecificationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OperatorTypePropMatcher)
        {
            return new MatcherProcessor.TdsTptStandardOperatorSpecificationMatcher(OperatorTypePropMatcher);
        }

        /// <summary>
        /// Forwards TypePropMatcher to TdsTptStandardOperatorTypesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStandardOperatorTypesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
        {
            return new MatcherProcessor.TdsTptStandardOperatorTypesMatcher(TypePropMatcher);
        }

        /// <summary>
        /// StepName then ApplyStatement, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStepMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StepNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ApplyStatementPropMatcher)
        {
            return new MatcherProcessor.TdsTptStepMatcher(StepNamePropMatcher, ApplyStatementPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsTptStep and wraps it in TdsTptStepSequenceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStepSequenceMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsTptStep> StepsPropMatcher)
        {
            return new MatcherProcessor.TdsTptStepSequenceMatcher(StepsPropMatcher);
        }

        /// <summary>
        /// Concatenation then StringExpression, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStringConcatenationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConcatenationPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher StringExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptStringConcatenationMatcher(ConcatenationPropMatcher, StringExpressionPropMatcher);
        }

        /// <summary>
        /// StringExpression is a plain IMatcher and StringConcatenation is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStringExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StringExpressionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher StringConcatenationPropMatcher)
        {
            return new MatcherProcessor.TdsTptStringExpressionMatcher(StringExpressionPropMatcher, StringConcatenationPropMatcher);
        }

        /// <summary>
        /// Concatenation then ValueExpression, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStringValueExprConcatenationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConcatenationPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher ValueExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptStringValueExprConcatenationMatcher(ConcatenationPropMatcher, ValueExpressionPropMatcher);
        }

        /// <summary>
        /// Expr is a plain IMatcher and Concatenation is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptStringValueExpressionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ConcatenationPropMatcher)
        {
            return new MatcherProcessor.TdsTptStringValueExpressionMatcher(ExprPropMatcher, ConcatenationPropMatcher);
        }

        /// <summary>
        /// StringValueExpr then Operator, both plain IMatcher. This follows the same order as the
        /// factor-with-sign creator.
        /// </summary>
        public virtual IMatcher CreateTdsTptStringValueExprWithSignMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StringValueExprPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher)
        {
            return new MatcherProcessor.TdsTptStringValueExprWithSignMatcher(StringValueExprPropMatcher, OperatorPropMatcher);
        }

        /// <summary>
        /// Forwards ApplyqueryspecPropMatcher to TdsTptUnionAllMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptUnionAllMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ApplyqueryspecPropMatcher)
        {
            return new MatcherProcessor.TdsTptUnionAllMatcher(ApplyqueryspecPropMatcher);
        }

        /// <summary>
        /// StatsPropMatcher is an ISeqMatcher over SnowFlake.Common.Script.Ast.IScriptStat, like
        /// the other unit creators except the bteq one.
        /// </summary>
        public virtual IMatcher CreateTdsTptUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
        {
            return new MatcherProcessor.TdsTptUnitMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTptUpdateStandaloneMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTptUpdateStandaloneMatcher()
        {
            return new MatcherProcessor.TdsTptUpdateStandaloneMatcher();
        }

        /// <summary>
        /// The single ChoiceMatcher ColumnNamesPropMatcher is forwarded to
        /// TdsTptUseColumnNamesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptUseColumnNamesMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ColumnNamesPropMatcher)
        {
            return new MatcherProcessor.TdsTptUseColumnNamesMatcher(ColumnNamesPropMatcher);
        }

        /// <summary>
        /// Keyword is a plain IMatcher and CharsetId is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptUsingCharacterMatcher(global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher CharsetIdPropMatcher)
        {
            return new MatcherProcessor.TdsTptUsingCharacterMatcher(KeywordPropMatcher, CharsetIdPropMatcher);
        }

        /// <summary>
        /// Forwards LiteralPropMatcher to TdsTptUsingExtensionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptUsingExtensionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.TdsTptUsingExtensionMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Forwards ExpressionPropMatcher to TdsTptValueExpressionAsMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptValueExpressionAsMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.TdsTptValueExpressionAsMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// AttributeName is a plain IMatcher, and Equals and Value are typed OptionMatcher. This is
        /// the same shape as the integer attribute creator.
        /// </summary>
        public virtual IMatcher CreateTdsTptVarcharAttributeDeclarationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher AttributeNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsTptVarcharAttributeDeclarationMatcher(AttributeNamePropMatcher, EqualsPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Forwards OperatorSpecPropMatcher to TdsTptViaOperatorMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTptViaOperatorMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OperatorSpecPropMatcher)
        {
            return new MatcherProcessor.TdsTptViaOperatorMatcher(OperatorSpecPropMatcher);
        }

        /// <summary>
        /// Forwards OnOffPropMatcher to TdsTPumpArraySupportMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpArraySupportMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpArraySupportMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// Number is a plain IMatcher. Point and Threshold are typed OptionMatcher, and
        /// BeginLoadOption is an ISeqMatcher over TdsCompound.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpBeginLoadMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ThresholdPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsCompound> BeginLoadOptionPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpBeginLoadMatcher(PointPropMatcher, NumberPropMatcher, ThresholdPropMatcher, BeginLoadOptionPropMatcher);
        }

        /// <summary>
        /// Forwards FrequencyPropMatcher to TdsTPumpCheckpointMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpCheckpointMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FrequencyPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpCheckpointMatcher(FrequencyPropMatcher);
        }

        /// <summary>
        /// Forwards DataEncryptionPropMatcher to TdsTPumpDataEncryptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDataEncryptionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DataEncryptionPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDataEncryptionMatcher(DataEncryptionPropMatcher);
        }

        /// <summary>
        /// Missing and Update are both typed OptionMatcher, with Missing first.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelDoInsertMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher MissingPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UpdatePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelDoInsertMatcher(MissingPropMatcher, UpdatePropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher InsertUpdatePropMatcher to
        /// TdsTPumpDmlLabelDuplicateMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelDuplicateMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher InsertUpdatePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelDuplicateMatcher(InsertUpdatePropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher UpdateDeletePropMatcher to
        /// TdsTPumpDmlLabelExtraMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelExtraMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher UpdateDeletePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelExtraMatcher(UpdateDeletePropMatcher);
        }

        /// <summary>
        /// MarkIgnoreKeyword is a plain IMatcher and DuplicateMissingExtra is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelMarkIgnoreMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MarkIgnoreKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher DuplicateMissingExtraPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelMarkIgnoreMatcher(MarkIgnoreKeywordPropMatcher, DuplicateMissingExtraPropMatcher);
        }

        /// <summary>
        /// LabelName is a plain IMatcher between the OptionMatcher arguments Point and Action.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LabelNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ActionPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelMatcher(PointPropMatcher, LabelNamePropMatcher, ActionPropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher UpdateDeletePropMatcher to
        /// TdsTPumpDmlLabelMissingMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelMissingMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher UpdateDeletePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelMissingMatcher(UpdateDeletePropMatcher);
        }

        /// <summary>
        /// Forwards ParitionNamePropMatcher to TdsTPumpDmlLabelPartitionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelPartitionMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ParitionNamePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelPartitionMatcher(ParitionNamePropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsIdent and wraps it in TdsTPumpDmlLabelSerializeOnMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelSerializeOnMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsIdent> SerizalizeOnFieldPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelSerializeOnMatcher(SerizalizeOnFieldPropMatcher);
        }

        /// <summary>
        /// Takes an ISeqMatcher over TdsIdent, the same element type as the serialize-on creator,
        /// but builds TdsTPumpDmlLabelUseMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpDmlLabelUseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.T12Data.Script.Ast.TdsIdent> UseFieldPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpDmlLabelUseMatcher(UseFieldPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsTPumpEndLoadMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpEndLoadMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpEndLoadMatcher(PointPropMatcher);
        }

        /// <summary>
        /// ErrCount is a plain IMatcher and Empercent is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpErrorTableErrCountMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ErrCountPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EmpercentPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpErrorTableErrCountMatcher(ErrCountPropMatcher, EmpercentPropMatcher);
        }

        /// <summary>
        /// TableName is a plain IMatcher. Append, NoDrop and QueueTable are typed OptionMatcher and
        /// follow it.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpErrorTableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AppendPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NoDropPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher QueueTablePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpErrorTableMatcher(TableNamePropMatcher, AppendPropMatcher, NoDropPropMatcher, QueueTablePropMatcher);
        }

        /// <summary>
        /// Exit and Name are plain IMatcher and Text is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpExitMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExitPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpExitMatcher(ExitPropMatcher, NamePropMatcher, TextPropMatcher);
        }

        /// <summary>
        /// Takes seven arguments. FieldName and FieldStatement are plain IMatcher. Point,
        /// Servername, NullIfExpr, DropStatement and Key are typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpFieldMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FieldStatementPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ServernamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NullIfExprPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DropStatementPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher KeyPropMatcher)
        {
            // Compared with the ML field creator, Servername is inserted after FieldStatement and
            // Key is added last. Keep those positions when calling.
            return new MatcherProcessor.TdsTPumpFieldMatcher(PointPropMatcher, FieldNamePropMatcher, FieldStatementPropMatcher, ServernamePropMatcher, NullIfExprPropMatcher, DropStatementPropMatcher, KeyPropMatcher);
        }

        /// <summary>
        /// StartPosition then DataType, both plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpFieldStatementMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StartPositionPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpFieldStatementMatcher(StartPositionPropMatcher, DataTypePropMatcher);
        }

        /// <summary>
        /// Forwards FillerPropMatcher to TdsTPumpFillerMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpFillerMatcher(global::Zenletia.Common.Tools.Matching.IMatcher FillerPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpFillerMatcher(FillerPropMatcher);
        }

        /// <summary>
        /// Seconds is a plain IMatcher and NoTimerProcess is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpLatencyMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SecondsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher NoTimerProcessPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpLatencyMatcher(SecondsPropMatcher, NoTimerProcessPropMatcher);
        }

        /// <summary>
        /// Layoutname is a plain IMatcher. Point, Macrocharset and Indicators are typed
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpLayoutMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LayoutnamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher MacrocharsetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IndicatorsPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpLayoutMatcher(PointPropMatcher, LayoutnamePropMatcher, MacrocharsetPropMatcher, IndicatorsPropMatcher);
        }

        /// <summary>
        /// Forwards LogOffPropMatcher to TdsTPumpLogOffMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpLogOffMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOffPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpLogOffMatcher(LogOffPropMatcher);
        }

        /// <summary>
        /// Forwards LogOnPropMatcher to TdsTPumpLogOnMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpLogOnMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpLogOnMatcher(LogOnPropMatcher);
        }

        /// <summary>
        /// Forwards LogTablePropMatcher to TdsTPumpLogTableMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpLogTableMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogTablePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpLogTableMatcher(LogTablePropMatcher);
        }

        /// <summary>
        /// Forwards DBNamePropMatcher to TdsTPumpMacroDBMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpMacroDBMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DBNamePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpMacroDBMatcher(DBNamePropMatcher);
        }

        /// <summary>
        /// Forwards MessagePropMatcher to TdsTPumpMsgMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpMsgMatcher(global::Zenletia.Common.Tools.Matching.IMatcher MessagePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpMsgMatcher(MessagePropMatcher);
        }

        /// <summary>
        /// Point is typed OptionMatcher and JobName is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpNameMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher JobNamePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpNameMatcher(PointPropMatcher, JobNamePropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTPumpNoAtomicUpsertMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpNoAtomicUpsertMatcher()
        {
            return new MatcherProcessor.TdsTPumpNoAtomicUpsertMatcher();
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTPumpNoMonitorMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpNoMonitorMatcher()
        {
            return new MatcherProcessor.TdsTPumpNoMonitorMatcher();
        }

        /// <summary>
        /// The single ChoiceMatcher ModePropMatcher is forwarded to TdsTPumpNotifyMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpNotifyMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ModePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpNotifyMatcher(ModePropMatcher);
        }

        /// <summary>
        /// NotifyKeyword is a plain IMatcher and ExitOrMsg is a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpNotifyModeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NotifyKeywordPropMatcher, global::Zenletia.Common.Tools.Matching.ChoiceMatcher ExitOrMsgPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpNotifyModeMatcher(NotifyKeywordPropMatcher, ExitOrMsgPropMatcher);
        }

        /// <summary>
        /// Forwards ConditionPropMatcher to TdsTPumpNullIfMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpNullIfMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpNullIfMatcher(ConditionPropMatcher);
        }

        /// <summary>
        /// StatementsPropMatcher is a plain IMatcher here, not an ISeqMatcher, despite its plural
        /// name.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpPackMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StatementsPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpPackMatcher(StatementsPropMatcher);
        }

        /// <summary>
        /// Forwards StatementRatePropMatcher to TdsTPumpRateMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpRateMatcher(global::Zenletia.Common.Tools.Matching.IMatcher StatementRatePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpRateMatcher(StatementRatePropMatcher);
        }

        /// <summary>
        /// Forwards TimesPropMatcher to TdsTPumpRetryTimesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpRetryTimesMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TimesPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpRetryTimesMatcher(TimesPropMatcher);
        }

        /// <summary>
        /// Forwards OnOffPropMatcher to TdsTPumpRobustMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpRobustMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpRobustMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// Forwards OnOrOffPropMatcher, a plain IMatcher here, to TdsTPumpSerializeMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpSerializeMatcher(global::Zenletia.Common.Tools.Matching.IMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpSerializeMatcher(OnOrOffPropMatcher);
        }

        /// <summary>
        /// Forwards SleepPropMatcher to TdsTPumpSleepMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpSleepMatcher(global::Zenletia.Common.Tools.Matching.IMatcher SleepPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpSleepMatcher(SleepPropMatcher);
        }

        /// <summary>
        /// Forwards TenacityPropMatcher to TdsTPumpTenacityMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpTenacityMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TenacityPropMatcher)
        {
            return new MatcherProcessor.TdsTPumpTenacityMatcher(TenacityPropMatcher);
        }

        /// <summary>
        /// Forwards ValuePropMatcher to TdsTPumpTextMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpTextMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdsTPumpTextMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// StatsPropMatcher is an ISeqMatcher over SnowFlake.Common.Script.Ast.IScriptStat.
        /// </summary>
        public virtual IMatcher CreateTdsTpumpUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
        {
            return new MatcherProcessor.TdsTpumpUnitMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Three OptionMatcher arguments, Point, Set and OnOrOff, forwarded to
        /// TdsTrimTrailingSpacesMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsTrimTrailingSpacesMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
        {
            return new MatcherProcessor.TdsTrimTrailingSpacesMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher Point argument and builds TdsTsoMatcher from it.
        /// </summary>
        public virtual IMatcher CreateTdsTsoMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
        {
            return new MatcherProcessor.TdsTsoMatcher(PointPropMatcher);
        }

        /// <summary>
        /// Four OptionMatcher arguments, Point, Set, OnOrOff and Parameters, forwarded to
        /// TdsUnderLineMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsUnderLineMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsUnderLineMatcher(PointPropMatcher, SetPropMatcher, OnOrOffPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// The single ChoiceMatcher ParametersPropMatcher is forwarded to
        /// TdsUnderLineParametersMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsUnderLineParametersMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
        {
            return new MatcherProcessor.TdsUnderLineParametersMatcher(ParametersPropMatcher);
        }

        /// <summary>
        /// StatsPropMatcher is an ISeqMatcher over SnowFlake.Common.Script.Ast.IScriptStat, the
        /// same as the other unit creators.
        /// </summary>
        public virtual IMatcher CreateTdsUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher)
        {
            return new MatcherProcessor.TdsUnitMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsUsingPipeParameterMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsUsingPipeParameterMatcher()
        {
            return new MatcherProcessor.TdsUsingPipeParameterMatcher();
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsWarningStatusCodeMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsWarningStatusCodeMatcher()
        {
            return new MatcherProcessor.TdsWarningStatusCodeMatcher();
        }

        /// <summary>
        /// N is a plain IMatcher and comes after the OptionMatcher arguments Point and Set.
        /// </summary>
        public virtual IMatcher CreateTdsWidthMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
        {
            return new MatcherProcessor.TdsWidthMatcher(PointPropMatcher, SetPropMatcher, NPropMatcher);
        }

        /// <summary>
        /// Forwards the single OptionMatcher SPLPropMatcher to TdsWithParameterMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsWithParameterMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher SPLPropMatcher)
        {
            return new MatcherProcessor.TdsWithParameterMatcher(SPLPropMatcher);
        }

        /// <summary>
        /// Point, Set and AutoKeyRetrieveParameter are all typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsAutoKeyRetrieveMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AutoKeyRetrieveParameterPropMatcher)
        {
            return new MatcherProcessor.TdsAutoKeyRetrieveMatcher(PointPropMatcher, SetPropMatcher, AutoKeyRetrieveParameterPropMatcher);
        }

        /// <summary>
        /// StatsPropMatcher is an ISeqMatcher over Zenletia.Common.AST.ICompound, unlike the other
        /// unit creators, which use IScriptStat.
        /// </summary>
        public virtual IMatcher CreateTdsBteqUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Zenletia.Common.AST.ICompound> StatsPropMatcher)
        {
            return new MatcherProcessor.TdsBteqUnitMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// Forwards LogOnPropMatcher to TdsBTLogOnMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsBTLogOnMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher)
        {
            return new MatcherProcessor.TdsBTLogOnMatcher(LogOnPropMatcher);
        }

        /// <summary>
        /// FileName is a plain IMatcher. Point, Equals and With are typed OptionMatcher, and
        /// FileName sits third.
        /// </summary>
        public virtual IMatcher CreateTdsCompileMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher)
        {
            return new MatcherProcessor.TdsCompileMatcher(PointPropMatcher, EqualsPropMatcher, FileNamePropMatcher, WithPropMatcher);
        }

        /// <summary>
        /// Point, Set and DecimalDigitsParameter are all typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdsDecimalDigitsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DecimalDigitsParameterPropMatcher)
        {
            return new MatcherProcessor.TdsDecimalDigitsMatcher(PointPropMatcher, SetPropMatcher, DecimalDigitsParameterPropMatcher);
        }

        /// <summary>
        /// Takes only the OptionMatcher arguments Point and Set.
        /// </summary>
        public virtual IMatcher CreateTdsDefaultsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher)
        {
            return new MatcherProcessor.TdsDefaultsMatcher(PointPropMatcher, SetPropMatcher);
        }

        /// <summary>
        /// Equals is typed OptionMatcher and N is a plain IMatcher, the same shape as the tot-cols
        /// creator.
        /// </summary>
        public virtual IMatcher CreateTdsDeferColsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
        {
            return new MatcherProcessor.TdsDeferColsMatcher(EqualsPropMatcher, NPropMatcher);
        }

        /// <summary>
        /// Has no parameters. Returns a new TdsTPumpPackMaximumMatcher each call.
        /// </summary>
        public virtual IMatcher CreateTdsTPumpPackMaximumMatcher()
        {
            return new MatcherProcessor.TdsTPumpPackMaximumMatcher();
        }
    }
}
