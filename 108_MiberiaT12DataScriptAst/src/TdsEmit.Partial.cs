/*
 * Assembles syntax nodes for a script language's statements out of keyword, operator, punctuator
 * and comma tokens plus caller-supplied child nodes. Each public builder resolves every nullable
 * bool switch against a matching private default field, creates the switched-on tokens through
 * Instance with the caller's comments, and passes the resolved parts to an internal Create method
 * that only calls the node's constructor. The leading statement keyword is always created, while
 * child-node arguments are passed through, wrapped with Option.New, or replaced by a freshly built
 * default node when null. The default fields are the shared state that decides which optional
 * tokens appear whenever a caller leaves a switch null.
 */
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using KeywordKind = Miberia.T12Data.Script.Ast.Keyword;
using OperatorKind = Miberia.T12Data.Script.Ast.Operator;
using PunctuatorKind = Miberia.T12Data.Script.Ast.Punctuator;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Each field is the fallback for one nullable switch of a builder method, read through the
        /// pattern switch ?? field. As plain bool fields they start out false, so a switch left
        /// null omits its token until the field is set to true. The name pairs the statement with
        /// the token it governs; autoKeyRetrievePointDefaultValue, for example, decides whether
        /// AutoKeyRetrieve gets a leading Point operator.
        /// </summary>
        private bool autoKeyRetrievePointDefaultValue;
        private bool autoKeyRetrieveSetDefaultValue;
        private bool autoKeyRetrieveAutoKeyRetrieveParameterDefaultValue;
        private bool compilePointDefaultValue;
        private bool compileEqualsDefaultValue;
        private bool decimalDigitsPointDefaultValue;
        private bool decimalDigitsSetDefaultValue;
        private bool defaultsPointDefaultValue;
        private bool defaultsSetDefaultValue;
        private bool deferColsEqualsDefaultValue;
        private bool deferLimitEqualsDefaultValue;
        private bool deferLimitCommaDefaultValue;
        private bool deferTransOrDeferLimitBomOrNoBomDefaultValue;
        private bool echoreqPointDefaultValue;
        private bool echoreqSetDefaultValue;
        private bool echoreqEchoreqParametersDefaultValue;
        private bool emptyStatPointDefaultValue;
        private bool encryptionPointDefaultValue;
        private bool encryptionSetDefaultValue;
        private bool encryptionOnOrOffDefaultValue;
        private bool errorLevelPointDefaultValue;
        private bool errorLevelSetDefaultValue;
        private bool errorOnDBSWarningPointDefaultValue;
        private bool errorOnDBSWarningSetDefaultValue;
        private bool errorOnDBSWarningOnOrOffDefaultValue;
        private bool errorOutPointDefaultValue;
        private bool errorOutSetDefaultValue;
        private bool errorOutErrorOutParameterDefaultValue;
        private bool exitOnDelayPointDefaultValue;
        private bool exitOnDelaySetDefaultValue;
        private bool exitOrQuitPointDefaultValue;
        private bool exportDataPointDefaultValue;
        private bool exportDifPointDefaultValue;
        private bool exportDifBomOrNoBomDefaultValue;
        private bool exportDifDatalabelsDefaultValue;
        private bool exportEjectPointDefaultValue;
        private bool exportEjectSetDefaultValue;
        private bool exportEjectOnOrOffDefaultValue;
        private bool exportFilePointDefaultValue;
        private bool exportIndicDataPointDefaultValue;
        private bool exportReportPointDefaultValue;
        private bool exportReportBomOrNoBomDefaultValue;
        private bool exportReportEjectOrNoEjectDefaultValue;
        private bool exportResetPointDefaultValue;
        private bool exportWithUserDefineNamePointDefaultValue;
        private bool exportWithUserDefineNameEqualsDefaultValue;
        private bool fileOrDdNameEqualsDefaultValue;
        private bool foldLinePointDefaultValue;
        private bool foldLineSetDefaultValue;
        private bool foldLineOnOrOffDefaultValue;
        private bool footingPointDefaultValue;
        private bool footingSetDefaultValue;
        private bool formatPointDefaultValue;
        private bool formatSetDefaultValue;
        private bool formatOnOrOffDefaultValue;
        private bool formcharPointDefaultValue;
        private bool formcharSetDefaultValue;
        private bool fullyearPointDefaultValue;
        private bool fullyearSetDefaultValue;
        private bool fullyearOnOrOffDefaultValue;
        private bool gotoPointDefaultValue;
        private bool hangPointDefaultValue;
        private bool headingPointDefaultValue;
        private bool headingSetDefaultValue;
        private bool helpPointDefaultValue;
        private bool ifPointDefaultValue;
        private bool importDataPointDefaultValue;
        private bool importFilePointDefaultValue;
        private bool importIndicDataPointDefaultValue;
        private bool importReportPointDefaultValue;
        private bool importResetPointDefaultValue;
        private bool importVartextPointDefaultValue;
        private bool indicatorModePointDefaultValue;
        private bool indicatorModeSetDefaultValue;
        private bool indicatorModeOnOrOffDefaultValue;
        private bool indicDataPointDefaultValue;
        private bool indicDataSetDefaultValue;
        private bool indicDataOnOrOffDefaultValue;
        private bool labelPointDefaultValue;
        private bool largeDataModePointDefaultValue;
        private bool largeDataModeSetDefaultValue;
        private bool largeDataModeOnOrOffDefaultValue;
        private bool logdataPointDefaultValue;
        private bool logmechPointDefaultValue;
        private bool logOffPointDefaultValue;
        private bool logonPromptPointDefaultValue;
        private bool logonPromptSetDefaultValue;
        private bool logonPromptOnOrOffDefaultValue;
        private bool maxErrorPointDefaultValue;
        private bool maxErrorSetDefaultValue;
        private bool messageOutPointDefaultValue;
        private bool messageOutBOMDefaultValue;
        private bool notifyPointDefaultValue;
        private bool notifySetDefaultValue;
        private bool notifyNotifyFirstParameterDefaultValue;
        private bool nullPointDefaultValue;
        private bool nullSetDefaultValue;
        private bool nullAsDefaultValue;
        private bool omitPointDefaultValue;
        private bool omitSetDefaultValue;
        private bool omitOnOrOffDefaultValue;
        private bool osPointDefaultValue;
        private bool packPointDefaultValue;
        private bool packSetDefaultValue;
        private bool pageBreakPointDefaultValue;
        private bool pageBreakSetDefaultValue;
        private bool pageBreakOnOrOffDefaultValue;
        private bool pageLengthPointDefaultValue;
        private bool pageLengthSetDefaultValue;
        private bool quietPointDefaultValue;
        private bool quietSetDefaultValue;
        private bool quietOnOrOffDefaultValue;
        private bool quietAllDefaultValue;
        private bool recordLengthPointDefaultValue;
        private bool recordLengthSetDefaultValue;
        private bool recordLengthDefaultsDefaultValue;
        private bool recordModePointDefaultValue;
        private bool recordModeSetDefaultValue;
        private bool recordModeOnOrOffDefaultValue;
        private bool remarkPointDefaultValue;
        private bool repeatPointDefaultValue;
        private bool repeatPreviousPointDefaultValue;
        private bool repeatStopPointDefaultValue;
        private bool repeatStopSetDefaultValue;
        private bool repeatStopOnOrOffDefaultValue;
        private bool reportAlignPointDefaultValue;
        private bool reportAlignSetDefaultValue;
        private bool reportAlignReportAlignParameterDefaultValue;
        private bool retCancelPointDefaultValue;
        private bool retCancelSetDefaultValue;
        private bool retCancelOnOrOffDefaultValue;
        private bool retLimitPointDefaultValue;
        private bool retLimitSetDefaultValue;
        private bool retryPointDefaultValue;
        private bool retrySetDefaultValue;
        private bool retryOnOrOffDefaultValue;
        private bool rTitlePointDefaultValue;
        private bool rTitleSetDefaultValue;
        private bool runPointDefaultValue;
        private bool runRunCommandDefaultValue;
        private bool runEqualsDefaultValue;
        private bool separatorPointDefaultValue;
        private bool separatorSetDefaultValue;
        private bool separatorAllDefaultValue;
        private bool sessionCharsetPointDefaultValue;
        private bool sessionCharsetSetDefaultValue;
        private bool sessionRespbuflenPointDefaultValue;
        private bool sessionRespbuflenSetDefaultValue;
        private bool sessionsPointDefaultValue;
        private bool sessionsSetDefaultValue;
        private bool sessionSqlflagPointDefaultValue;
        private bool sessionSqlflagSetDefaultValue;
        private bool sessionTransactionPointDefaultValue;
        private bool sessionTransactionSetDefaultValue;
        private bool sessionTworespbufsPointDefaultValue;
        private bool sessionTworespbufsSetDefaultValue;
        private bool sessionTworespbufsOnOrOffDefaultValue;
        private bool setVariablePointDefaultValue;
        private bool setVariableSetDefaultValue;
        private bool setVariableToDefaultValue;
        private bool showPointDefaultValue;
        private bool showControlsPointDefaultValue;
        private bool showControlsOptionalCMDDefaultValue;
        private bool showControlsCMDDefaultValue;
        private bool showErrorMapPointDefaultValue;
        private bool showVersionsPointDefaultValue;
        private bool sideTitlesPointDefaultValue;
        private bool sideTitlesSetDefaultValue;
        private bool sideTitlesOnOrOffDefaultValue;
        private bool skipDoublePointDefaultValue;
        private bool skipDoubleSetDefaultValue;
        private bool skipDoubleOnOrOffDefaultValue;
        private bool skipLinePointDefaultValue;
        private bool skipLineSetDefaultValue;
        private bool skipLineOnOrOffDefaultValue;
        private bool statementIndependencePointDefaultValue;
        private bool statementIndependenceSetDefaultValue;
        private bool statementIndependenceOnOrOffDefaultValue;
        private bool statementSColonSemicolonDefaultValue;
        private bool suppressPointDefaultValue;
        private bool suppressSetDefaultValue;
        private bool suppressOnOrOffDefaultValue;
        private bool tdpPointDefaultValue;
        private bool tdpSetDefaultValue;
        private bool timemsgPointDefaultValue;
        private bool timemsgSetDefaultValue;
        private bool timemsgTimemsgParameterDefaultValue;
        private bool titleDashesPointDefaultValue;
        private bool titleDashesSetDefaultValue;
        private bool titleDashesOnOrOffDefaultValue;
        private bool titlesPointDefaultValue;
        private bool titlesSetDefaultValue;
        private bool titlesOnOrOffDefaultValue;
        private bool tmsmmsgPointDefaultValue;
        private bool tmsmmsgOnOrOffDefaultValue;
        private bool totColsEqualsDefaultValue;
        private bool trimTrailingSpacesPointDefaultValue;
        private bool trimTrailingSpacesSetDefaultValue;
        private bool trimTrailingSpacesOnOrOffDefaultValue;
        private bool tsoPointDefaultValue;
        private bool underLinePointDefaultValue;
        private bool underLineSetDefaultValue;
        private bool underLineOnOrOffDefaultValue;
        private bool widthPointDefaultValue;
        private bool widthSetDefaultValue;
        private bool withParameterSPLDefaultValue;
        private bool commonFillerPointDefaultValue;
        private bool commonImportPointDefaultValue;
        private bool commonImportApplyWhereDefaultValue;
        private bool commonImportFormatDisplayEfileDefaultValue;
        private bool commonImportInFileAxsmodDefaultValue;
        private bool commonImportInModUsingDefaultValue;
        private bool commonImportInModLparDefaultValue;
        private bool commonImportInModRparDefaultValue;
        private bool commonLogOffPointDefaultValue;
        private bool commonLogOnPointDefaultValue;
        private bool commonLogOnComma1DefaultValue;
        private bool commonLogTablePointDefaultValue;
        private bool commonMacrocharsetLparDefaultValue;
        private bool commonMacrocharsetRparDefaultValue;
        private bool fieldDropAndDefaultValue;
        private bool fEExportOutfilePointDefaultValue;
        private bool fLQuoteSetRecordOptionNoDefaultValue;
        private bool fLTrimSetRecordOptionNoneDefaultValue;
        private bool fLBeginLoadingNoDropDefaultValue;
        private bool fLCommaNullIfEqualsDefaultValue;
        private bool fLLogDataPointDefaultValue;
        private bool fLLogMechPointDefaultValue;
        private bool fLRunPointDefaultValue;
        private bool fLRunFileDefaultValue;
        private bool mLElseCommandPointDefaultValue;
        private bool mLEndIfCommandPointDefaultValue;
        private bool mLIfCommandPointDefaultValue;
        private bool mLIfCommandThenDefaultValue;
        private bool mLAcceptPointDefaultValue;
        private bool mLAcceptFromDefaultValue;
        private bool mLBeginDeleteMLoadPointDefaultValue;
        private bool mLBeginMLoadPointDefaultValue;
        private bool mLBeginMLoadImportDefaultValue;
        private bool mLBeginMLoadNoDropDefaultValue;
        private bool mLDateFormPointDefaultValue;
        private bool mLDisplayPointDefaultValue;
        private bool mLDisplayToDefaultValue;
        private bool mLDmlLabelPointDefaultValue;
        private bool mLDmlLabelDoInsertMissingDefaultValue;
        private bool mLDmlLabelDoInsertUpdateDefaultValue;
        private bool mLEchoOptionsWithDefaultValue;
        private bool mLEndMloadPointDefaultValue;
        private bool mLEocPointDefaultValue;
        private bool mLFieldPointDefaultValue;
        private bool mLLayoutPointDefaultValue;
        private bool mLLogDataPointDefaultValue;
        private bool mLLogMechPointDefaultValue;
        private bool mLPauseAcquisitionPointDefaultValue;
        private bool mLReleaseMLoadPointDefaultValue;
        private bool mLReleaseMLoadInDefaultValue;
        private bool mLReleaseMLoadApplyDefaultValue;
        private bool mLRouteMessagesPointDefaultValue;
        private bool mLSystemPointDefaultValue;
        private bool mLTablePointDefaultValue;
        private bool mLToFileToDefaultValue;
        private bool mLVariableConcatenationPoint2DefaultValue;
        private bool mLVersionPointDefaultValue;
        private bool dBNameDotPoint2DefaultValue;
        private bool runWithIgnorePointDefaultValue;
        private bool tdpidValuePointDefaultValue;
        private bool tptApplyQuerySpecWhereDefaultValue;
        private bool tptCaseDmlExprElseDefaultValue;
        private bool tptDelimitedTableNameDelimitedDefaultValue;
        private bool tptDmlGroupLparDefaultValue;
        private bool tptDmlGroupRparDefaultValue;
        private bool tptFromSelectDelimitedDefaultValue;
        private bool tptFromTableDelimitedDefaultValue;
        private bool tptInsertForMissingDefaultValue;
        private bool tptInsertForUpdateDefaultValue;
        private bool tptIntegerAttributeDeclarationEqualsDefaultValue;
        private bool tptNullPredicateNotDefaultValue;
        private bool tptOfOperatorOperatorDefaultValue;
        private bool tptOutputSchemaSpecOutputDefaultValue;
        private bool tptProducerOperatorNameLparDefaultValue;
        private bool tptProducerOperatorNameRparDefaultValue;
        private bool tptSchemaColumnSpecificationCommaDefaultValue;
        private bool tptVarcharAttributeDeclarationEqualsDefaultValue;
        private bool tPumpNamePointDefaultValue;
        private bool tPumpBeginLoadPointDefaultValue;
        private bool tPumpDmlLabelPointDefaultValue;
        private bool tPumpDmlLabelDoInsertMissingDefaultValue;
        private bool tPumpDmlLabelDoInsertUpdateDefaultValue;
        private bool tPumpEndLoadPointDefaultValue;
        private bool tPumpErrorTableAppendDefaultValue;
        private bool tPumpErrorTableNoDropDefaultValue;
        private bool tPumpErrorTableQueueTableDefaultValue;
        private bool tPumpFieldPointDefaultValue;
        private bool tPumpFieldKeyDefaultValue;
        private bool tPumpLatencyNoTimerProcessDefaultValue;
        private bool tPumpLayoutPointDefaultValue;

        /// <summary>
        /// Builds the auto-key-retrieve statement node from an optional leading Point operator, an
        /// optional Set keyword, the mandatory AutoKeyRetrieve keyword and an optional parameter
        /// keyword. An explicit true or false argument always wins over the matching default field,
        /// so callers can force a token on or off regardless of the configured defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsAutoKeyRetrieve AutoKeyRetrieve(bool? point = default, bool? set = default, bool? autoKeyRetrieveParameter = default, Comments comments = default)
        {
            // Trace with all default fields still false: AutoKeyRetrieve(point: true) yields a
            // Point operator, while set and autoKeyRetrieveParameter fall back to false and become
            // Option.Empty, so the node holds Point, no Set, the AutoKeyRetrieve keyword and no
            // parameter. The one comments value is handed to every token created here, not just
            // the first.
            return this.CreateAutoKeyRetrieve((point ?? this.autoKeyRetrievePointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, (set ?? this.autoKeyRetrieveSetDefaultValue) ? Instance.Keyword( KeywordKind.Set, comments : comments ) : Option<TdsKeyword>.Empty, Instance.Keyword( KeywordKind.AutoKeyRetrieve, comments : comments ), (autoKeyRetrieveParameter ?? this.autoKeyRetrieveAutoKeyRetrieveParameterDefaultValue) ? Instance.Keyword( KeywordKind.AutoKeyRetrieveParameter, comments : comments ) : Option<TdsKeyword>.Empty);
        }
        
        /// <summary>
        /// Maps the already-resolved parts straight onto the node constructor in the same order; no
        /// defaults are applied here, so internal callers must supply Option.Empty themselves for
        /// tokens they want omitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsAutoKeyRetrieve CreateAutoKeyRetrieve(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword autoKeyRetrieve, Option<TdsKeyword> autoKeyRetrieveParameter)
        {
            return new TdsAutoKeyRetrieve( point, set, autoKeyRetrieve, autoKeyRetrieveParameter );
        }
        
        /// <summary>
        /// Builds the root node holding a sequence of script statements; a null sequence becomes an
        /// empty one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsBteqUnit BteqUnit(Sequence<IScriptStat> stats = default)
        {
            // The ?? substitution means CreateBteqUnit never sees a null sequence, which lets it
            // test IsEmpty without a null check.
            return this.CreateBteqUnit(stats : stats ?? Sequence<IScriptStat>.Empty);
        }
        
        /// <summary>
        /// Chooses between two constructor overloads depending on whether there are any statements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsBteqUnit CreateBteqUnit(Sequence<IScriptStat> stats)
        {
            // With no statements there is nothing to take a position from, so the empty case is
            // given an explicit location instead.
            if (stats.IsEmpty)
            {
                // A default LocationInfo is passed by reference to the overload that accepts a
                // location; for example BteqUnit() with no arguments takes this branch.
                LocationInfo location = default;
                return new TdsBteqUnit( stats, ref location );
            }
            // A non-empty sequence uses the overload without a location argument, leaving the node
            // to work from its statements.
            return new TdsBteqUnit( stats );
        }
        
        /// <summary>
        /// Builds a logon statement node that wraps a common logon node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsBTLogOn BTLogOn(TdsCommonLogOn logOn = null)
        {
            // A null logOn is replaced by Instance.CommonLogOn() called with no arguments, so
            // BTLogOn() still yields a node with a logon child.
            return this.CreateBTLogOn(logOn ?? Instance.CommonLogOn());
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsBTLogOn CreateBTLogOn(TdsCommonLogOn logOn)
        {
            return new TdsBTLogOn( logOn );
        }
        
        /// <summary>
        /// Builds the compile statement: optional Point, the Compile keyword, the File keyword, an
        /// optional Equals operator, a file path and an optional with-parameter clause. Compile and
        /// File are always present; only Point and Equals depend on switches.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCompile Compile(bool? point = default, bool? equals = default, TdsPath fileName = default, TdsWithParameter with = default, Comments comments = default)
        {
            // A null fileName is replaced by Instance.Path(null), so the node always has a path
            // child, while the with clause is wrapped with Option.New rather than tested here.
            // Note that the File keyword is created before the optional Equals, matching the
            // constructor's order of point, compile, file, equals.
            return this.CreateCompile((point ?? this.compilePointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, Instance.Keyword( KeywordKind.Compile, comments : comments ), Instance.Keyword( KeywordKind.File, comments : comments ), (equals ?? this.compileEqualsDefaultValue) ? Instance.Operator( OperatorKind.Equals, comments : comments ) : Option<TdsOperator>.Empty, fileName ?? Instance.Path(null), Option.New<TdsWithParameter>(with));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsCompile CreateCompile(Option<TdsOperator> point, TdsKeyword compile, TdsKeyword @file, Option<TdsOperator> equals, TdsPath fileName, Option<TdsWithParameter> with)
        {
            return new TdsCompile( point, compile, @file, equals, fileName, with );
        }
        
        /// <summary>
        /// Builds the decimal-digits setting node with optional Point and Set tokens and an
        /// optional keyword-or-number parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDecimalDigits DecimalDigits(bool? point = default, bool? set = default, TdsKeywordOrNumber decimalDigitsParameter = default, Comments comments = default)
        {
            // Unlike the token switches, decimalDigitsParameter has no default field; it is a node
            // argument wrapped directly with Option.New.
            return this.CreateDecimalDigits((point ?? this.decimalDigitsPointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, (set ?? this.decimalDigitsSetDefaultValue) ? Instance.Keyword( KeywordKind.Set, comments : comments ) : Option<TdsKeyword>.Empty, Instance.Keyword( KeywordKind.DecimalDigits, comments : comments ), Option.New<TdsKeywordOrNumber>(decimalDigitsParameter));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsDecimalDigits CreateDecimalDigits(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword decimalDigits, Option<TdsKeywordOrNumber> decimalDigitsParameter)
        {
            return new TdsDecimalDigits( point, set, decimalDigits, decimalDigitsParameter );
        }
        
        /// <summary>
        /// Builds the defaults statement with optional Point and Set tokens before the mandatory
        /// Defaults keyword; it takes no further arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDefaults Defaults(bool? point = default, bool? set = default, Comments comments = default)
        {
            return this.CreateDefaults((point ?? this.defaultsPointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, (set ?? this.defaultsSetDefaultValue) ? Instance.Keyword( KeywordKind.Set, comments : comments ) : Option<TdsKeyword>.Empty, Instance.Keyword( KeywordKind.Defaults, comments : comments ));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsDefaults CreateDefaults(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword defaults)
        {
            return new TdsDefaults( point, set, defaults );
        }
        
        /// <summary>
        /// Builds the defer-columns node: the DeferCols keyword, an optional Equals operator, then
        /// the required literal n. There is no Point or Set switch for this statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDeferCols DeferCols(TdsLiteral n, bool? equals = default, Comments comments = default)
        {
            // With deferColsEqualsDefaultValue left false, DeferCols(n) yields the keyword
            // followed directly by n; passing equals: true inserts the Equals operator between
            // them.
            return this.CreateDeferCols(Instance.Keyword( KeywordKind.DeferCols, comments : comments ), (equals ?? this.deferColsEqualsDefaultValue) ? Instance.Operator( OperatorKind.Equals, comments : comments ) : Option<TdsOperator>.Empty, n);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsDeferCols CreateDeferCols(TdsKeyword deferCols, Option<TdsOperator> equals, TdsLiteral n)
        {
            return new TdsDeferCols( deferCols, equals, n );
        }
        
        /// <summary>
        /// Builds the defer-limits node from the DeferLimits keyword, an optional Equals, the first
        /// literal, an optional comma and the second literal. Both literals are required and keep
        /// the order n1 then n2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDeferLimit DeferLimit(TdsLiteral n1, TdsLiteral n2, bool? equals = default, bool? comma = default, Comments comments = default)
        {
            // Trace with both defaults false: DeferLimit(a, b, equals: true) gives DeferLimits,
            // Equals, a, no comma, b. The comma is created through Instance.Comma rather than as a
            // punctuator, so it is held as an Option of TdsComma.
            return this.CreateDeferLimit(Instance.Keyword( KeywordKind.DeferLimits, comments : comments ), (equals ?? this.deferLimitEqualsDefaultValue) ? Instance.Operator( OperatorKind.Equals, comments : comments ) : Option<TdsOperator>.Empty, n1, (comma ?? this.deferLimitCommaDefaultValue) ? Instance.Comma(comments : comments) : Option<TdsComma>.Empty, n2);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsDeferLimit CreateDeferLimit(TdsKeyword deferLimits, Option<TdsOperator> equals, TdsLiteral n1, Option<TdsComma> comma, TdsLiteral n2)
        {
            return new TdsDeferLimit( deferLimits, equals, n1, comma, n2 );
        }
        
        /// <summary>
        /// Builds a node holding either a plain keyword or a full DeferLimit node, chosen through
        /// Choice, with an optional BOM keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDeferTransOrDeferLimit DeferTransOrDeferLimit(Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit, bool? bomOrNoBom = default, Comments comments = default)
        {
            // The parameters arrive as choice then switch, but CreateDeferTransOrDeferLimit
            // receives the BOM keyword first, so in the node the optional BomOrNoBom keyword
            // precedes the chosen keyword or defer-limit node.
            return this.CreateDeferTransOrDeferLimit((bomOrNoBom ?? this.deferTransOrDeferLimitBomOrNoBomDefaultValue) ? Instance.Keyword( KeywordKind.BomOrNoBom, comments : comments ) : Option<TdsKeyword>.Empty, deferTransOrLimit);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsDeferTransOrDeferLimit CreateDeferTransOrDeferLimit(Option<TdsKeyword> bomOrNoBom, Choice<TdsKeyword, TdsDeferLimit> deferTransOrLimit)
        {
            return new TdsDeferTransOrDeferLimit( bomOrNoBom, deferTransOrLimit );
        }
        
        /// <summary>
        /// Builds the echo-request setting node: optional Point and Set, the mandatory Echoreq
        /// keyword and an optional parameters keyword, each switch falling back to its own default
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsEchoreq Echoreq(bool? point = default, bool? set = default, bool? echoreqParameters = default, Comments comments = default)
        {
            return this.CreateEchoreq((point ?? this.echoreqPointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, (set ?? this.echoreqSetDefaultValue) ? Instance.Keyword( KeywordKind.Set, comments : comments ) : Option<TdsKeyword>.Empty, Instance.Keyword( KeywordKind.Echoreq, comments : comments ), (echoreqParameters ?? this.echoreqEchoreqParametersDefaultValue) ? Instance.Keyword( KeywordKind.EchoreqParameters, comments : comments ) : Option<TdsKeyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsEchoreq CreateEchoreq(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword echoreq, Option<TdsKeyword> echoreqParameters)
        {
            return new TdsEchoreq( point, set, echoreq, echoreqParameters );
        }
        
        /// <summary>
        /// Builds an empty statement consisting of an optional Point operator and a mandatory
        /// semicolon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsEmptyStat EmptyStat(bool? point = default, Comments comments = default)
        {
            // The semicolon is always created through Instance.Punctuator, so even EmptyStat()
            // with all defaults false yields a node holding one semicolon and no Point.
            return this.CreateEmptyStat((point ?? this.emptyStatPointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, Instance.Punctuator( PunctuatorKind.Semicolon, comments : comments ));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsEmptyStat CreateEmptyStat(Option<TdsOperator> point, TdsPunctuator semicolon)
        {
            return new TdsEmptyStat( point, semicolon );
        }
        
        /// <summary>
        /// Builds the encryption setting node with optional Point and Set tokens, the mandatory
        /// Encryption keyword and an optional OnOrOff keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsEncryption Encryption(bool? point = default, bool? set = default, bool? onOrOff = default, Comments comments = default)
        {
            // Each of the three switches is resolved independently, so encryption: point true, set
            // null, onOrOff false gives Point, then Set only if encryptionSetDefaultValue is true,
            // then Encryption, and no OnOrOff keyword.
            return this.CreateEncryption((point ?? this.encryptionPointDefaultValue) ? Instance.Operator( OperatorKind.Point, comments : comments ) : Option<TdsOperator>.Empty, (set ?? this.encryptionSetDefaultValue) ? Instance.Keyword( KeywordKind.Set, comments : comments ) : Option<TdsKeyword>.Empty, Instance.Keyword( KeywordKind.Encryption, comments : comments ), (onOrOff ?? this.encryptionOnOrOffDefaultValue) ? Instance.Keyword( KeywordKind.OnOrOff, comments : comments ) : Option<TdsKeyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsEncryption CreateEncryption(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword encryption, Option<TdsKeyword> onOrOff)
        {
            return new TdsEncryption( point, set, encryption, onOrOff );
        }
        
        /// <summary>
        /// Builds an environment-variable reference node around the given literal expression; no
        /// tokens are created and no defaults apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsEnvVariableCall EnvVariableCall(TdsLiteralExpr dollarStatement)
        {
            // The argument is forwarded unchanged, with no null substitution, unlike BTLogOn and
            // Compile which replace null children with default nodes.
            return this.CreateEnvVariableCall(dollarStatement);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsEnvVariableCall CreateEnvVariableCall(TdsLiteralExpr dollarStatement)
        {
            return new TdsEnvVariableCall( dollarStatement );
        }
    }
}
