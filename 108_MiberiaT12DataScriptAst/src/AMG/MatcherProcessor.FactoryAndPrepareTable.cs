/*
 * Builds a lookup table that pairs compound kind codes with the methods that prepare a matcher for
 * each kind. The constructor creates a 498-slot array of delegates. Each delegate takes an
 * ICompound and an IPrepareContext and returns an IMatcher. The constructor then stores one
 * delegate per listed code, using the TdsConstants value as the array index. The entries fall into
 * three runs: the mainframe utility compounds, the block marked TPT EXTENDEDSYNTAX_ALLOW, and the
 * block marked EXT-MULTI. All three are filled in one straight pass with no lookups or checks.
 * Each processor object also gets its own public ASTMatcherFactory.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// This field is set by a field initializer. C# runs field initializers before the
        /// base-class constructor and before the table below is filled, so the factory already
        /// exists while BaseMatcherProcessor's constructor and this constructor run. Each processor
        /// object gets its own factory rather than sharing one. Because the field is public and
        /// writable, any code holding the processor can replace the factory after construction.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// MatcherProcessor is abstract, so this constructor runs only while a concrete subclass is
        /// being built, and it runs before that subclass's own constructor body. Every delegate
        /// stored below is bound to the object under construction. If a Prepare method is virtual
        /// or abstract, C# binds the delegate to the concrete subclass's override at the moment the
        /// delegate is created here.
        /// </summary>
        public MatcherProcessor()
        {
            // The length is fixed at 498, so every TdsConstants value used as an index below must
            // fall between 0 and 497. A value of 498 or more throws IndexOutOfRangeException, and
            // the processor cannot be constructed at all. Fewer than 498 assignments follow, so at
            // least some slots keep the array default of null and have no preparer in this table.
            // Assigning a new array here also replaces any table that a base constructor may
            // already have stored in the field.
            this.functions = new Func<ICompound, IPrepareContext, IMatcher>[498];
            //MAINFRAME_T12DATA
//COMPOUND PREPARE FUNCTIONS
			functions[TdsConstants.AutoKeyRetrieve] = PrepareAutoKeyRetrieveMatcher;
			// Each right-hand side is a method group converted to the array's delegate type. The
			// compiler accepts the conversion only if the method's parameters can receive an
			// ICompound and an IPrepareContext, and its return type is IMatcher or a reference
			// type derived from it. Changing a Prepare method's signature therefore breaks the
			// build at that method's line here, not at run time.
			functions[TdsConstants.BteqUnit] = PrepareBteqUnitMatcher;
			functions[TdsConstants.BTLogOn] = PrepareBTLogOnMatcher;
			functions[TdsConstants.Compile] = PrepareCompileMatcher;
			functions[TdsConstants.DecimalDigits] = PrepareDecimalDigitsMatcher;
			functions[TdsConstants.Defaults] = PrepareDefaultsMatcher;
			functions[TdsConstants.DeferCols] = PrepareDeferColsMatcher;
			functions[TdsConstants.DeferLimit] = PrepareDeferLimitMatcher;
			functions[TdsConstants.DeferTransOrDeferLimit] = PrepareDeferTransOrDeferLimitMatcher;
			functions[TdsConstants.Echoreq] = PrepareEchoreqMatcher;
			functions[TdsConstants.EmptyStat] = PrepareEmptyStatMatcher;
			functions[TdsConstants.Encryption] = PrepareEncryptionMatcher;
			functions[TdsConstants.EnvVariableCall] = PrepareEnvVariableCallMatcher;
			functions[TdsConstants.ErroNoParameters] = PrepareErroNoParametersMatcher;
			functions[TdsConstants.ErrorLevel] = PrepareErrorLevelMatcher;
			functions[TdsConstants.ErrorOnDBSWarning] = PrepareErrorOnDBSWarningMatcher;
			functions[TdsConstants.ErrorOut] = PrepareErrorOutMatcher;
			functions[TdsConstants.ExecuteFile] = PrepareExecuteFileMatcher;
			functions[TdsConstants.ExitOnDelay] = PrepareExitOnDelayMatcher;
			// ExitOnDelay and ExitOnDelayOnParameter are separate codes with separate preparers.
			// Each slot holds exactly one delegate, so changing the matcher for one of them leaves
			// the other unchanged.
			functions[TdsConstants.ExitOnDelayOnParameter] = PrepareExitOnDelayOnParameterMatcher;
			functions[TdsConstants.ExitOrQuit] = PrepareExitOrQuitMatcher;
			functions[TdsConstants.ExitOrQuitArguments] = PrepareExitOrQuitArgumentsMatcher;
			functions[TdsConstants.ExportData] = PrepareExportDataMatcher;
			functions[TdsConstants.ExportDif] = PrepareExportDifMatcher;
			functions[TdsConstants.ExportEject] = PrepareExportEjectMatcher;
			functions[TdsConstants.ExportFile] = PrepareExportFileMatcher;
			functions[TdsConstants.ExportIndicData] = PrepareExportIndicDataMatcher;
			functions[TdsConstants.ExportReport] = PrepareExportReportMatcher;
			functions[TdsConstants.ExportReset] = PrepareExportResetMatcher;
			functions[TdsConstants.ExportWithUserDefineName] = PrepareExportWithUserDefineNameMatcher;
			functions[TdsConstants.FileOrDdName] = PrepareFileOrDdNameMatcher;
			functions[TdsConstants.FoldLine] = PrepareFoldLineMatcher;
			// A statement compound and its parameter compound get different slots, as FoldLine and
			// FoldLineParameters do here. The same holds for PageBreak, SideTitles, SkipDouble,
			// SkipLine, Suppress, TitleDashes and UnderLine further down. Replacing the preparer
			// for the parameters never touches the statement's entry.
			functions[TdsConstants.FoldLineParameters] = PrepareFoldLineParametersMatcher;
			functions[TdsConstants.Footing] = PrepareFootingMatcher;
			functions[TdsConstants.Format] = PrepareFormatMatcher;
			functions[TdsConstants.Formchar] = PrepareFormcharMatcher;
			functions[TdsConstants.Fullyear] = PrepareFullyearMatcher;
			functions[TdsConstants.Goto] = PrepareGotoMatcher;
			functions[TdsConstants.Hang] = PrepareHangMatcher;
			functions[TdsConstants.Heading] = PrepareHeadingMatcher;
			functions[TdsConstants.Help] = PrepareHelpMatcher;
			functions[TdsConstants.If] = PrepareIfMatcher;
			functions[TdsConstants.ImportData] = PrepareImportDataMatcher;
			functions[TdsConstants.ImportFile] = PrepareImportFileMatcher;
			functions[TdsConstants.ImportIndicData] = PrepareImportIndicDataMatcher;
			functions[TdsConstants.ImportReport] = PrepareImportReportMatcher;
			functions[TdsConstants.ImportReset] = PrepareImportResetMatcher;
			functions[TdsConstants.ImportVartext] = PrepareImportVartextMatcher;
			functions[TdsConstants.IndicatorMode] = PrepareIndicatorModeMatcher;
			functions[TdsConstants.IndicData] = PrepareIndicDataMatcher;
			functions[TdsConstants.KeywordOrNumber] = PrepareKeywordOrNumberMatcher;
			functions[TdsConstants.KeywordWithNumericValue] = PrepareKeywordWithNumericValueMatcher;
			functions[TdsConstants.Label] = PrepareLabelMatcher;
			functions[TdsConstants.LargeDataMode] = PrepareLargeDataModeMatcher;
			functions[TdsConstants.Limit] = PrepareLimitMatcher;
			functions[TdsConstants.LiteralPunctuatorSequence] = PrepareLiteralPunctuatorSequenceMatcher;
			functions[TdsConstants.Logdata] = PrepareLogdataMatcher;
			functions[TdsConstants.Logmech] = PrepareLogmechMatcher;
			functions[TdsConstants.LogOff] = PrepareLogOffMatcher;
			functions[TdsConstants.LogonPrompt] = PrepareLogonPromptMatcher;
			functions[TdsConstants.MaxError] = PrepareMaxErrorMatcher;
			functions[TdsConstants.MaxReqTimeParameter] = PrepareMaxReqTimeParameterMatcher;
			functions[TdsConstants.MessageOut] = PrepareMessageOutMatcher;
			functions[TdsConstants.Notify] = PrepareNotifyMatcher;
			functions[TdsConstants.NotifyParameter] = PrepareNotifyParameterMatcher;
			// The constant named Null is an ordinary index like the others. The slot it selects
			// receives a real delegate, PrepareNullMatcher, and is not left empty.
			functions[TdsConstants.Null] = PrepareNullMatcher;
			functions[TdsConstants.Omit] = PrepareOmitMatcher;
			functions[TdsConstants.OmitParameters] = PrepareOmitParametersMatcher;
			functions[TdsConstants.OnParameters] = PrepareOnParametersMatcher;
			functions[TdsConstants.Os] = PrepareOsMatcher;
			functions[TdsConstants.Pack] = PreparePackMatcher;
			functions[TdsConstants.PageBreak] = PreparePageBreakMatcher;
			functions[TdsConstants.PageBreakParameters] = PreparePageBreakParametersMatcher;
			functions[TdsConstants.PageLength] = PreparePageLengthMatcher;
			functions[TdsConstants.Quiet] = PrepareQuietMatcher;
			functions[TdsConstants.RCParameter] = PrepareRCParameterMatcher;
			functions[TdsConstants.RecordLength] = PrepareRecordLengthMatcher;
			functions[TdsConstants.RecordMode] = PrepareRecordModeMatcher;
			functions[TdsConstants.Remark] = PrepareRemarkMatcher;
			functions[TdsConstants.Repeat] = PrepareRepeatMatcher;
			functions[TdsConstants.RepeatPrevious] = PrepareRepeatPreviousMatcher;
			functions[TdsConstants.RepeatStop] = PrepareRepeatStopMatcher;
			functions[TdsConstants.ReportAlign] = PrepareReportAlignMatcher;
			functions[TdsConstants.RetCancel] = PrepareRetCancelMatcher;
			functions[TdsConstants.RetLimit] = PrepareRetLimitMatcher;
			functions[TdsConstants.RetLimitParameter] = PrepareRetLimitParameterMatcher;
			functions[TdsConstants.Retry] = PrepareRetryMatcher;
			functions[TdsConstants.RTitle] = PrepareRTitleMatcher;
			functions[TdsConstants.Run] = PrepareRunMatcher;
			functions[TdsConstants.Separator] = PrepareSeparatorMatcher;
			functions[TdsConstants.SessionCharset] = PrepareSessionCharsetMatcher;
			functions[TdsConstants.SessionRespbuflen] = PrepareSessionRespbuflenMatcher;
			functions[TdsConstants.Sessions] = PrepareSessionsMatcher;
			functions[TdsConstants.SessionSqlflag] = PrepareSessionSqlflagMatcher;
			functions[TdsConstants.SessionTransaction] = PrepareSessionTransactionMatcher;
			functions[TdsConstants.SessionTworespbufs] = PrepareSessionTworespbufsMatcher;
			functions[TdsConstants.SetVariable] = PrepareSetVariableMatcher;
			functions[TdsConstants.Severity] = PrepareSeverityMatcher;
			functions[TdsConstants.SeverityParameter] = PrepareSeverityParameterMatcher;
			// Severity, SeverityParameter and SeveritySequence each have their own slot and
			// preparer. A sequence compound is therefore prepared through its own entry, separate
			// from the entry for its single element.
			functions[TdsConstants.SeveritySequence] = PrepareSeveritySequenceMatcher;
			functions[TdsConstants.Show] = PrepareShowMatcher;
			functions[TdsConstants.ShowControls] = PrepareShowControlsMatcher;
			functions[TdsConstants.ShowErrorMap] = PrepareShowErrorMapMatcher;
			functions[TdsConstants.ShowVersions] = PrepareShowVersionsMatcher;
			functions[TdsConstants.SideTitles] = PrepareSideTitlesMatcher;
			functions[TdsConstants.SideTitlesParameters] = PrepareSideTitlesParametersMatcher;
			functions[TdsConstants.Skip] = PrepareSkipMatcher;
			functions[TdsConstants.SkipDouble] = PrepareSkipDoubleMatcher;
			functions[TdsConstants.SkipDoubleParameters] = PrepareSkipDoubleParametersMatcher;
			functions[TdsConstants.SkipLine] = PrepareSkipLineMatcher;
			functions[TdsConstants.SkipLineParameters] = PrepareSkipLineParametersMatcher;
			// StatementIndependence and StatementSColon are stored next to each other but in
			// different slots. Order inside this list matters only if two constants share a value:
			// then the later line silently overwrites the earlier one, because nothing checks
			// whether a slot is already filled.
			functions[TdsConstants.StatementIndependence] = PrepareStatementIndependenceMatcher;
			functions[TdsConstants.StatementSColon] = PrepareStatementSColonMatcher;
			functions[TdsConstants.Suppress] = PrepareSuppressMatcher;
			functions[TdsConstants.SuppressParameters] = PrepareSuppressParametersMatcher;
			functions[TdsConstants.Tdp] = PrepareTdpMatcher;
			functions[TdsConstants.Timemsg] = PrepareTimemsgMatcher;
			functions[TdsConstants.TitleDashes] = PrepareTitleDashesMatcher;
			functions[TdsConstants.TitleDashesParameters] = PrepareTitleDashesParametersMatcher;
			functions[TdsConstants.Titles] = PrepareTitlesMatcher;
			functions[TdsConstants.Tmsmmsg] = PrepareTmsmmsgMatcher;
			functions[TdsConstants.TotCols] = PrepareTotColsMatcher;
			functions[TdsConstants.TrimTrailingSpaces] = PrepareTrimTrailingSpacesMatcher;
			functions[TdsConstants.Tso] = PrepareTsoMatcher;
			functions[TdsConstants.UnderLine] = PrepareUnderLineMatcher;
			functions[TdsConstants.UnderLineParameters] = PrepareUnderLineParametersMatcher;
			functions[TdsConstants.Width] = PrepareWidthMatcher;
			functions[TdsConstants.WithParameter] = PrepareWithParameterMatcher;
			// The Common-prefixed entries start here and run to CommonTrimNone. Within each prefix
			// run the lines follow case-insensitive alphabetical order, which is why FloadUnit
			// later sits among the FL entries. This order makes a missing or doubled line easier
			// to spot, but the table works the same in any order as long as each constant value is
			// distinct.
			functions[TdsConstants.CommonDataEncryption] = PrepareCommonDataEncryptionMatcher;
			functions[TdsConstants.CommonFiller] = PrepareCommonFillerMatcher;
			functions[TdsConstants.CommonImport] = PrepareCommonImportMatcher;
			functions[TdsConstants.CommonImportApply] = PrepareCommonImportApplyMatcher;
			functions[TdsConstants.CommonImportFormat] = PrepareCommonImportFormatMatcher;
			functions[TdsConstants.CommonImportFormatDisplay] = PrepareCommonImportFormatDisplayMatcher;
			functions[TdsConstants.CommonImportFormatExpr] = PrepareCommonImportFormatExprMatcher;
			functions[TdsConstants.CommonImportFormatNonVartext] = PrepareCommonImportFormatNonVartextMatcher;
			functions[TdsConstants.CommonImportFormatNoStop] = PrepareCommonImportFormatNoStopMatcher;
			functions[TdsConstants.CommonImportFormatQuote] = PrepareCommonImportFormatQuoteMatcher;
			functions[TdsConstants.CommonImportFormatText] = PrepareCommonImportFormatTextMatcher;
			functions[TdsConstants.CommonImportFormatTrim] = PrepareCommonImportFormatTrimMatcher;
			functions[TdsConstants.CommonImportFormatVartext] = PrepareCommonImportFormatVartextMatcher;
			functions[TdsConstants.CommonImportForThru] = PrepareCommonImportForThruMatcher;
			functions[TdsConstants.CommonImportFrom] = PrepareCommonImportFromMatcher;
			functions[TdsConstants.CommonImportHoldFree] = PrepareCommonImportHoldFreeMatcher;
			functions[TdsConstants.CommonImportInFile] = PrepareCommonImportInFileMatcher;
			functions[TdsConstants.CommonImportInMod] = PrepareCommonImportInModMatcher;
			functions[TdsConstants.CommonImportLayoutName] = PrepareCommonImportLayoutNameMatcher;
			// Log-on and log-off compounds exist in several variants: LogOff, CommonLogOff,
			// CommonLogOn, FLLogOffOrQuit, FLLogOn, MLLogOff, MLLogOn, TPumpLogOff and TPumpLogOn.
			// Each variant has its own constant and its own Prepare method. To change how one
			// variant is matched, edit the method wired to that variant's slot, not a shared one.
			functions[TdsConstants.CommonLogOff] = PrepareCommonLogOffMatcher;
			functions[TdsConstants.CommonLogOn] = PrepareCommonLogOnMatcher;
			functions[TdsConstants.CommonLogTable] = PrepareCommonLogTableMatcher;
			functions[TdsConstants.CommonMacrocharset] = PrepareCommonMacrocharsetMatcher;
			functions[TdsConstants.CommonQuoteNo] = PrepareCommonQuoteNoMatcher;
			functions[TdsConstants.CommonQuoteOptionalYes] = PrepareCommonQuoteOptionalYesMatcher;
			functions[TdsConstants.CommonSleep] = PrepareCommonSleepMatcher;
			functions[TdsConstants.CommonTenacity] = PrepareCommonTenacityMatcher;
			functions[TdsConstants.CommonTrimLeadingTrailingBoth] = PrepareCommonTrimLeadingTrailingBothMatcher;
			functions[TdsConstants.CommonTrimNone] = PrepareCommonTrimNoneMatcher;
			functions[TdsConstants.ContinueIf] = PrepareContinueIfMatcher;
			// ContinueIf and ContinueIfOrIndicators each map to their own method, as do
			// FLCheckPoint and FLCheckPointOrIndicators further down. An Or-named kind is a
			// separate code here, not a fallback for the shorter one.
			functions[TdsConstants.ContinueIfOrIndicators] = PrepareContinueIfOrIndicatorsMatcher;
			functions[TdsConstants.DmlDuplicate] = PrepareDmlDuplicateMatcher;
			functions[TdsConstants.FieldDrop] = PrepareFieldDropMatcher;
			functions[TdsConstants.UsingPipeParameter] = PrepareUsingPipeParameterMatcher;
			// The five entries ending in StatusCode are registered one by one. A new status-code
			// kind needs both a constant below 498 and its own line here; otherwise its slot stays
			// null.
			functions[TdsConstants.ActivityCountStatusCode] = PrepareActivityCountStatusCodeMatcher;
			functions[TdsConstants.ErrorCodeStatusCode] = PrepareErrorCodeStatusCodeMatcher;
			functions[TdsConstants.ErrorLevelStatusCode] = PrepareErrorLevelStatusCodeMatcher;
			functions[TdsConstants.SystemReturnStatusCode] = PrepareSystemReturnStatusCodeMatcher;
			functions[TdsConstants.WarningStatusCode] = PrepareWarningStatusCodeMatcher;
			// Expression-level compounds, from BinaryOperation to SingleAccess, share the same
			// array as statement-level ones with no separate range or marker. Only the constant's
			// value tells them apart, so a new expression kind must not reuse an index taken by a
			// statement kind.
			functions[TdsConstants.BinaryOperation] = PrepareBinaryOperationMatcher;
			functions[TdsConstants.ExpressionValues] = PrepareExpressionValuesMatcher;
			functions[TdsConstants.LiteralExpr] = PrepareLiteralExprMatcher;
			functions[TdsConstants.LogicalOperation] = PrepareLogicalOperationMatcher;
			functions[TdsConstants.LogicalOperationPart] = PrepareLogicalOperationPartMatcher;
			functions[TdsConstants.ParentizedOperation] = PrepareParentizedOperationMatcher;
			functions[TdsConstants.SingleAccess] = PrepareSingleAccessMatcher;
			// The FE and FL prefixed entries begin here. Acctid, which has no prefix, sits among
			// them only by alphabetical position, and its slot is set exactly like the others.
			functions[TdsConstants.FEExportFormatOption] = PrepareFEExportFormatOptionMatcher;
			functions[TdsConstants.FEExportModeOption] = PrepareFEExportModeOptionMatcher;
			functions[TdsConstants.FEExportOutfile] = PrepareFEExportOutfileMatcher;
			functions[TdsConstants.FLDisplayErrorsSetRecordOption] = PrepareFLDisplayErrorsSetRecordOptionMatcher;
			functions[TdsConstants.FLNoStopSetRecordOption] = PrepareFLNoStopSetRecordOptionMatcher;
			functions[TdsConstants.FLQuoteSetRecordOption] = PrepareFLQuoteSetRecordOptionMatcher;
			functions[TdsConstants.FLSetRecord] = PrepareFLSetRecordMatcher;
			functions[TdsConstants.FLTrimSetRecordOption] = PrepareFLTrimSetRecordOptionMatcher;
			functions[TdsConstants.Acctid] = PrepareAcctidMatcher;
			functions[TdsConstants.FLAxsmod] = PrepareFLAxsmodMatcher;
			functions[TdsConstants.FLBeginLoading] = PrepareFLBeginLoadingMatcher;
			functions[TdsConstants.FLCheckPoint] = PrepareFLCheckPointMatcher;
			functions[TdsConstants.FLCheckPointOrIndicators] = PrepareFLCheckPointOrIndicatorsMatcher;
			functions[TdsConstants.FLClear] = PrepareFLClearMatcher;
			functions[TdsConstants.FLCommaNullIf] = PrepareFLCommaNullIfMatcher;
			functions[TdsConstants.FLDataEncryption] = PrepareFLDataEncryptionMatcher;
			functions[TdsConstants.FLDateForm] = PrepareFLDateFormMatcher;
			functions[TdsConstants.FLDefineStatement] = PrepareFLDefineStatementMatcher;
			functions[TdsConstants.FLDelimiterOrLiteral] = PrepareFLDelimiterOrLiteralMatcher;
			functions[TdsConstants.FLEndLoading] = PrepareFLEndLoadingMatcher;
			functions[TdsConstants.FLErrLimit] = PrepareFLErrLimitMatcher;
			functions[TdsConstants.FLExit] = PrepareFLExitMatcher;
			functions[TdsConstants.FLFieldName] = PrepareFLFieldNameMatcher;
			functions[TdsConstants.FLFieldNameSequence] = PrepareFLFieldNameSequenceMatcher;
			functions[TdsConstants.FLFileDDnameAssign] = PrepareFLFileDDnameAssignMatcher;
			functions[TdsConstants.FLHelp] = PrepareFLHelpMatcher;
			functions[TdsConstants.FLHelpTable] = PrepareFLHelpTableMatcher;
			functions[TdsConstants.FLINMODAssign] = PrepareFLINMODAssignMatcher;
			functions[TdsConstants.FLLogData] = PrepareFLLogDataMatcher;
			functions[TdsConstants.FLLogMech] = PrepareFLLogMechMatcher;
			functions[TdsConstants.FLLogOffOrQuit] = PrepareFLLogOffOrQuitMatcher;
			functions[TdsConstants.FLLogOn] = PrepareFLLogOnMatcher;
			functions[TdsConstants.FLMsg] = PrepareFLMsgMatcher;
			functions[TdsConstants.FLNotify] = PrepareFLNotifyMatcher;
			functions[TdsConstants.FLNotifyHighOrMedium] = PrepareFLNotifyHighOrMediumMatcher;
			functions[TdsConstants.FLNotifyLow] = PrepareFLNotifyLowMatcher;
			// FloadUnit appears among the FL lines because of case-insensitive sorting, between
			// FLNotifyLow and FLOs. Unit-level kinds are registered separately for each group:
			// BteqUnit, FloadUnit, MloadUnit, Unit, TptUnit and TpumpUnit each get their own slot.
			functions[TdsConstants.FloadUnit] = PrepareFloadUnitMatcher;
			functions[TdsConstants.FLOs] = PrepareFLOsMatcher;
			functions[TdsConstants.FLQueue] = PrepareFLQueueMatcher;
			functions[TdsConstants.FLRecordStatement] = PrepareFLRecordStatementMatcher;
			functions[TdsConstants.FLRecordThruEndNumber] = PrepareFLRecordThruEndNumberMatcher;
			functions[TdsConstants.FLRun] = PrepareFLRunMatcher;
			functions[TdsConstants.FLSessions] = PrepareFLSessionsMatcher;
			functions[TdsConstants.FLSessionsMin] = PrepareFLSessionsMinMatcher;
			functions[TdsConstants.FLSetSessionCharset] = PrepareFLSetSessionCharsetMatcher;
			functions[TdsConstants.FLShowStatement] = PrepareFLShowStatementMatcher;
			functions[TdsConstants.FLShowVersionStatement] = PrepareFLShowVersionStatementMatcher;
			functions[TdsConstants.FLSleep] = PrepareFLSleepMatcher;
			functions[TdsConstants.FLTenacity] = PrepareFLTenacityMatcher;
			functions[TdsConstants.FLText] = PrepareFLTextMatcher;
			// The ML entries form two alphabetical runs. The first covers the conditional kinds,
			// MLElse to MLStatementSequence, and the second starts again at MLAccept. Splitting
			// the runs has no effect on the table, because each assignment writes only its own
			// index.
			functions[TdsConstants.MLElse] = PrepareMLElseMatcher;
			functions[TdsConstants.MLElseCommand] = PrepareMLElseCommandMatcher;
			functions[TdsConstants.MLEndIfCommand] = PrepareMLEndIfCommandMatcher;
			functions[TdsConstants.MLIf] = PrepareMLIfMatcher;
			functions[TdsConstants.MLIfCommand] = PrepareMLIfCommandMatcher;
			functions[TdsConstants.MLStatementSequence] = PrepareMLStatementSequenceMatcher;
			functions[TdsConstants.MLAccept] = PrepareMLAcceptMatcher;
			functions[TdsConstants.MLAcceptEnvironment] = PrepareMLAcceptEnvironmentMatcher;
			functions[TdsConstants.MLAcceptFile] = PrepareMLAcceptFileMatcher;
			functions[TdsConstants.MLAmpCheck] = PrepareMLAmpCheckMatcher;
			functions[TdsConstants.MLAxsmod] = PrepareMLAxsmodMatcher;
			functions[TdsConstants.MLBeginDeleteMLoad] = PrepareMLBeginDeleteMLoadMatcher;
			functions[TdsConstants.MLBeginMLoad] = PrepareMLBeginMLoadMatcher;
			functions[TdsConstants.MLCheckpoint] = PrepareMLCheckpointMatcher;
			functions[TdsConstants.MLDataEncryption] = PrepareMLDataEncryptionMatcher;
			functions[TdsConstants.MLDateForm] = PrepareMLDateFormMatcher;
			functions[TdsConstants.MLDisplay] = PrepareMLDisplayMatcher;
			functions[TdsConstants.MLDmlLabel] = PrepareMLDmlLabelMatcher;
			functions[TdsConstants.MLDmlLabelDoInsert] = PrepareMLDmlLabelDoInsertMatcher;
			functions[TdsConstants.MLDmlLabelMarkIgnore] = PrepareMLDmlLabelMarkIgnoreMatcher;
			functions[TdsConstants.MLDmlLabelMissing] = PrepareMLDmlLabelMissingMatcher;
			functions[TdsConstants.MLEchoOptions] = PrepareMLEchoOptionsMatcher;
			functions[TdsConstants.MLEndMload] = PrepareMLEndMloadMatcher;
			functions[TdsConstants.MLEoc] = PrepareMLEocMatcher;
			functions[TdsConstants.MLErrLimit] = PrepareMLErrLimitMatcher;
			functions[TdsConstants.MLErrorTables] = PrepareMLErrorTablesMatcher;
			functions[TdsConstants.MLErrorTablesNames] = PrepareMLErrorTablesNamesMatcher;
			functions[TdsConstants.MLExit] = PrepareMLExitMatcher;
			functions[TdsConstants.MLField] = PrepareMLFieldMatcher;
			functions[TdsConstants.MLFieldStatement] = PrepareMLFieldStatementMatcher;
			functions[TdsConstants.MLFiller] = PrepareMLFillerMatcher;
			functions[TdsConstants.MLImport] = PrepareMLImportMatcher;
			functions[TdsConstants.MLLayout] = PrepareMLLayoutMatcher;
			functions[TdsConstants.MLLeadingOrTrailing] = PrepareMLLeadingOrTrailingMatcher;
			functions[TdsConstants.MLLogData] = PrepareMLLogDataMatcher;
			functions[TdsConstants.MLLogMech] = PrepareMLLogMechMatcher;
			functions[TdsConstants.MLLogOff] = PrepareMLLogOffMatcher;
			functions[TdsConstants.MLLogOn] = PrepareMLLogOnMatcher;
			functions[TdsConstants.MLLogTable] = PrepareMLLogTableMatcher;
			functions[TdsConstants.MLMsg] = PrepareMLMsgMatcher;
			functions[TdsConstants.MLNotify] = PrepareMLNotifyMatcher;
			functions[TdsConstants.MLNotifyHighOrMedium] = PrepareMLNotifyHighOrMediumMatcher;
			functions[TdsConstants.MLNotifyLow] = PrepareMLNotifyLowMatcher;
			functions[TdsConstants.MLNullIfExpression] = PrepareMLNullIfExpressionMatcher;
			functions[TdsConstants.MLNullsOrBlanks] = PrepareMLNullsOrBlanksMatcher;
			// MloadUnit sits between MLNullsOrBlanks and MLPauseAcquisition because of
			// case-insensitive sorting, the same rule that placed FloadUnit among the FL entries.
			functions[TdsConstants.MloadUnit] = PrepareMloadUnitMatcher;
			functions[TdsConstants.MLPauseAcquisition] = PrepareMLPauseAcquisitionMatcher;
			functions[TdsConstants.MLQueue] = PrepareMLQueueMatcher;
			functions[TdsConstants.MLQuit] = PrepareMLQuitMatcher;
			functions[TdsConstants.MLReleaseMLoad] = PrepareMLReleaseMLoadMatcher;
			functions[TdsConstants.MLRouteMessages] = PrepareMLRouteMessagesMatcher;
			functions[TdsConstants.MLSessions] = PrepareMLSessionsMatcher;
			functions[TdsConstants.MLSessionsMin] = PrepareMLSessionsMinMatcher;
			functions[TdsConstants.MLSetVariableConcatenation] = PrepareMLSetVariableConcatenationMatcher;
			functions[TdsConstants.MLSleep] = PrepareMLSleepMatcher;
			functions[TdsConstants.MLSystem] = PrepareMLSystemMatcher;
			functions[TdsConstants.MLTable] = PrepareMLTableMatcher;
			functions[TdsConstants.MLTableWait] = PrepareMLTableWaitMatcher;
			functions[TdsConstants.MLTenacity] = PrepareMLTenacityMatcher;
			functions[TdsConstants.MLText] = PrepareMLTextMatcher;
			functions[TdsConstants.MLToFile] = PrepareMLToFileMatcher;
			functions[TdsConstants.MLToFileEchoOptions] = PrepareMLToFileEchoOptionsMatcher;
			functions[TdsConstants.MLVariableConcatenation] = PrepareMLVariableConcatenationMatcher;
			functions[TdsConstants.MLVersion] = PrepareMLVersionMatcher;
			functions[TdsConstants.MLWorkTables] = PrepareMLWorkTablesMatcher;
			// Position and Star appear after the ML runs, and Concatenation through Unit follow as
			// a separate alphabetical run. These entries are stored the same way as the prefixed
			// ones, one delegate per index.
			functions[TdsConstants.Position] = PreparePositionMatcher;
			functions[TdsConstants.Star] = PrepareStarMatcher;
			functions[TdsConstants.Concatenation] = PrepareConcatenationMatcher;
			functions[TdsConstants.DataType] = PrepareDataTypeMatcher;
			functions[TdsConstants.DBNameDot] = PrepareDBNameDotMatcher;
			functions[TdsConstants.ExpressionList] = PrepareExpressionListMatcher;
			functions[TdsConstants.Ignore] = PrepareIgnoreMatcher;
			functions[TdsConstants.LiteralHeadingArgument] = PrepareLiteralHeadingArgumentMatcher;
			functions[TdsConstants.NameSequence] = PrepareNameSequenceMatcher;
			functions[TdsConstants.OnOffArgument] = PrepareOnOffArgumentMatcher;
			functions[TdsConstants.ParenthesizedNameSequence] = PrepareParenthesizedNameSequenceMatcher;
			functions[TdsConstants.Path] = PreparePathMatcher;
			functions[TdsConstants.RunWithIgnore] = PrepareRunWithIgnoreMatcher;
			functions[TdsConstants.TableName] = PrepareTableNameMatcher;
			functions[TdsConstants.Tdpid] = PrepareTdpidMatcher;
			functions[TdsConstants.TdpidPort] = PrepareTdpidPortMatcher;
			functions[TdsConstants.TdpidValue] = PrepareTdpidValueMatcher;
			functions[TdsConstants.Thru] = PrepareThruMatcher;
			functions[TdsConstants.ThruWithCharposOne] = PrepareThruWithCharposOneMatcher;
			// Unit closes the first block. Nothing separates the blocks in the array itself; the
			// comment lines between them only group the source, and the next assignment writes
			// into the same table.
			functions[TdsConstants.Unit] = PrepareUnitMatcher;

//TPT EXTENDEDSYNTAX_ALLOW
			functions[TdsConstants.TptAdjustUnicode] = PrepareTptAdjustUnicodeMatcher;
			// The Tpt-prefixed entries run from TptAdjustUnicode to TptViaOperator. Several of
			// them refer to kinds from the first block, such as TptDelimitedTableOrSingleAccess
			// and SingleAccess, but each keeps its own slot and preparer. Changing the preparer
			// wired to SingleAccess does not change the TptDelimitedTableOrSingleAccess entry.
			functions[TdsConstants.TptApplyQuerySpec] = PrepareTptApplyQuerySpecMatcher;
			functions[TdsConstants.TptApplyStatement] = PrepareTptApplyStatementMatcher;
			functions[TdsConstants.TptApplyToOperator] = PrepareTptApplyToOperatorMatcher;
			functions[TdsConstants.TptArraySupport] = PrepareTptArraySupportMatcher;
			functions[TdsConstants.TptAsDeferred] = PrepareTptAsDeferredMatcher;
			functions[TdsConstants.TptAttributeAssignment] = PrepareTptAttributeAssignmentMatcher;
			functions[TdsConstants.TptAttributeAssignmentList] = PrepareTptAttributeAssignmentListMatcher;
			functions[TdsConstants.TptAttributeDeclarationType] = PrepareTptAttributeDeclarationTypeMatcher;
			functions[TdsConstants.TptBracketCount] = PrepareTptBracketCountMatcher;
			functions[TdsConstants.TptCaseDmlExpr] = PrepareTptCaseDmlExprMatcher;
			functions[TdsConstants.TptCaseValueExpr] = PrepareTptCaseValueExprMatcher;
			functions[TdsConstants.TptCaseWhenElse] = PrepareTptCaseWhenElseMatcher;
			functions[TdsConstants.TptCaseWhenThen] = PrepareTptCaseWhenThenMatcher;
			functions[TdsConstants.TptCastNull] = PrepareTptCastNullMatcher;
			functions[TdsConstants.TptColumnSpecification] = PrepareTptColumnSpecificationMatcher;
			functions[TdsConstants.TptColumnSpecificationSequence] = PrepareTptColumnSpecificationSequenceMatcher;
			functions[TdsConstants.TptConsumerOperatorSpec] = PrepareTptConsumerOperatorSpecMatcher;
			functions[TdsConstants.TptDataConnector] = PrepareTptDataConnectorMatcher;
			functions[TdsConstants.TptDdl] = PrepareTptDdlMatcher;
			functions[TdsConstants.TptDefaultMacrocharset] = PrepareTptDefaultMacrocharsetMatcher;
			functions[TdsConstants.TptDefineJob] = PrepareTptDefineJobMatcher;
			functions[TdsConstants.TptDefineOperator] = PrepareTptDefineOperatorMatcher;
			functions[TdsConstants.TptDefineSchema] = PrepareTptDefineSchemaMatcher;
			functions[TdsConstants.TptDelimitedTableName] = PrepareTptDelimitedTableNameMatcher;
			functions[TdsConstants.TptDelimitedTableOrSingleAccess] = PrepareTptDelimitedTableOrSingleAccessMatcher;
			functions[TdsConstants.TptDescription] = PrepareTptDescriptionMatcher;
			functions[TdsConstants.TptDmlExpression] = PrepareTptDmlExpressionMatcher;
			functions[TdsConstants.TptDmlExprSequence] = PrepareTptDmlExprSequenceMatcher;
			functions[TdsConstants.TptDmlGroup] = PrepareTptDmlGroupMatcher;
			functions[TdsConstants.TptDmlMissingExtra] = PrepareTptDmlMissingExtraMatcher;
			functions[TdsConstants.TptDmlOptions] = PrepareTptDmlOptionsMatcher;
			functions[TdsConstants.TptDmlOptionsChoice] = PrepareTptDmlOptionsChoiceMatcher;
			functions[TdsConstants.TptDmlSpecification] = PrepareTptDmlSpecificationMatcher;
			functions[TdsConstants.TptDmlSpecSequence] = PrepareTptDmlSpecSequenceMatcher;
			functions[TdsConstants.TptExecuteStatement] = PrepareTptExecuteStatementMatcher;
			functions[TdsConstants.TptExpressionOrQuotedQuery] = PrepareTptExpressionOrQuotedQueryMatcher;
			functions[TdsConstants.TptExternalName] = PrepareTptExternalNameMatcher;
			functions[TdsConstants.TptFactor] = PrepareTptFactorMatcher;
			functions[TdsConstants.TptFactorWithSign] = PrepareTptFactorWithSignMatcher;
			functions[TdsConstants.TptFastExportOutmod] = PrepareTptFastExportOutmodMatcher;
			functions[TdsConstants.TptFastloadInmod] = PrepareTptFastloadInmodMatcher;
			functions[TdsConstants.TptFilterInputOutput] = PrepareTptFilterInputOutputMatcher;
			functions[TdsConstants.TptFromSelect] = PrepareTptFromSelectMatcher;
			functions[TdsConstants.TptFromTable] = PrepareTptFromTableMatcher;
			functions[TdsConstants.TptFromTableOrSelect] = PrepareTptFromTableOrSelectMatcher;
			functions[TdsConstants.TptGenericOperatorSpecification] = PrepareTptGenericOperatorSpecificationMatcher;
			functions[TdsConstants.TptInsertFor] = PrepareTptInsertForMatcher;
			functions[TdsConstants.TptInsertTableName] = PrepareTptInsertTableNameMatcher;
			functions[TdsConstants.TptIntegerAttributeDeclaration] = PrepareTptIntegerAttributeDeclarationMatcher;
			functions[TdsConstants.TptMacroCharsetOrDeffered] = PrepareTptMacroCharsetOrDefferedMatcher;
			functions[TdsConstants.TptMarkIgnore] = PrepareTptMarkIgnoreMatcher;
			functions[TdsConstants.TptMetadata] = PrepareTptMetadataMatcher;
			functions[TdsConstants.TptMetadataOrUsingExtension] = PrepareTptMetadataOrUsingExtensionMatcher;
			functions[TdsConstants.TptMultiloadInmod] = PrepareTptMultiloadInmodMatcher;
			functions[TdsConstants.TptNullDatatype] = PrepareTptNullDatatypeMatcher;
			functions[TdsConstants.TptNullPredicate] = PrepareTptNullPredicateMatcher;
			functions[TdsConstants.TptNumericValueExpression] = PrepareTptNumericValueExpressionMatcher;
			functions[TdsConstants.TptOfOperator] = PrepareTptOfOperatorMatcher;
			functions[TdsConstants.TptOperatorSpecification] = PrepareTptOperatorSpecificationMatcher;
			functions[TdsConstants.TptOperatorTypeWithSchema] = PrepareTptOperatorTypeWithSchemaMatcher;
			functions[TdsConstants.TptOsCommand] = PrepareTptOsCommandMatcher;
			functions[TdsConstants.TptOutputSchemaSpec] = PrepareTptOutputSchemaSpecMatcher;
			functions[TdsConstants.TptParenthesizedDelimitedTableName] = PrepareTptParenthesizedDelimitedTableNameMatcher;
			functions[TdsConstants.TptParenthesizedValueExpression] = PrepareTptParenthesizedValueExpressionMatcher;
			// Producer, consumer and generic operator specifications each have a distinct entry:
			// TptConsumerOperatorSpec, TptProducerOperatorSpec, TptProducerConsumerGenericOperator
			// and TptGenericOperatorSpecification. Each is prepared independently through its own
			// delegate.
			functions[TdsConstants.TptProducerConsumerGenericOperator] = PrepareTptProducerConsumerGenericOperatorMatcher;
			functions[TdsConstants.TptProducerOperatorName] = PrepareTptProducerOperatorNameMatcher;
			functions[TdsConstants.TptProducerOperatorSpec] = PrepareTptProducerOperatorSpecMatcher;
			functions[TdsConstants.TptProducerTemplateSpec] = PrepareTptProducerTemplateSpecMatcher;
			functions[TdsConstants.TptQuerySpecification] = PrepareTptQuerySpecificationMatcher;
			functions[TdsConstants.TptQuotedQuery] = PrepareTptQuotedQueryMatcher;
			functions[TdsConstants.TptSchemaColumnSpecification] = PrepareTptSchemaColumnSpecificationMatcher;
			functions[TdsConstants.TptSchemaElementList] = PrepareTptSchemaElementListMatcher;
			functions[TdsConstants.TptSchemaOrOperator] = PrepareTptSchemaOrOperatorMatcher;
			functions[TdsConstants.TptSchemaSpecification] = PrepareTptSchemaSpecificationMatcher;
			functions[TdsConstants.TptSerializeOn] = PrepareTptSerializeOnMatcher;
			functions[TdsConstants.TptSetJobVariable] = PrepareTptSetJobVariableMatcher;
			functions[TdsConstants.TptSetJobVariableSequence] = PrepareTptSetJobVariableSequenceMatcher;
			functions[TdsConstants.TptStandalone] = PrepareTptStandaloneMatcher;
			functions[TdsConstants.TptStandardOperatorSpecification] = PrepareTptStandardOperatorSpecificationMatcher;
			functions[TdsConstants.TptStandardOperatorTypes] = PrepareTptStandardOperatorTypesMatcher;
			functions[TdsConstants.TptStep] = PrepareTptStepMatcher;
			functions[TdsConstants.TptStepSequence] = PrepareTptStepSequenceMatcher;
			functions[TdsConstants.TptStringConcatenation] = PrepareTptStringConcatenationMatcher;
			functions[TdsConstants.TptStringExpression] = PrepareTptStringExpressionMatcher;
			functions[TdsConstants.TptStringValueExprConcatenation] = PrepareTptStringValueExprConcatenationMatcher;
			functions[TdsConstants.TptStringValueExpression] = PrepareTptStringValueExpressionMatcher;
			functions[TdsConstants.TptStringValueExprWithSign] = PrepareTptStringValueExprWithSignMatcher;
			functions[TdsConstants.TptUnionAll] = PrepareTptUnionAllMatcher;
			functions[TdsConstants.TptUnit] = PrepareTptUnitMatcher;
			// TptStandalone and TptUpdateStandalone are distinct codes, each wired to its own
			// method. A kind with a longer name is not covered by the entry for the shorter one.
			functions[TdsConstants.TptUpdateStandalone] = PrepareTptUpdateStandaloneMatcher;
			functions[TdsConstants.TptUseColumnNames] = PrepareTptUseColumnNamesMatcher;
			functions[TdsConstants.TptUsingCharacter] = PrepareTptUsingCharacterMatcher;
			functions[TdsConstants.TptUsingExtension] = PrepareTptUsingExtensionMatcher;
			functions[TdsConstants.TptValueExpressionAs] = PrepareTptValueExpressionAsMatcher;
			functions[TdsConstants.TptVarcharAttributeDeclaration] = PrepareTptVarcharAttributeDeclarationMatcher;
			functions[TdsConstants.TptViaOperator] = PrepareTptViaOperatorMatcher;

//EXT-MULTI
			functions[TdsConstants.TPImport] = PrepareTPImportMatcher;
			// TPImport comes before the TPump-prefixed entries because of case-insensitive
			// ordering. It is registered the same way, at its own index.
			functions[TdsConstants.TPumpArraySupport] = PrepareTPumpArraySupportMatcher;
			functions[TdsConstants.TPumpBeginLoad] = PrepareTPumpBeginLoadMatcher;
			functions[TdsConstants.TPumpCheckpoint] = PrepareTPumpCheckpointMatcher;
			functions[TdsConstants.TPumpDataEncryption] = PrepareTPumpDataEncryptionMatcher;
			functions[TdsConstants.TPumpDmlLabel] = PrepareTPumpDmlLabelMatcher;
			functions[TdsConstants.TPumpDmlLabelDoInsert] = PrepareTPumpDmlLabelDoInsertMatcher;
			functions[TdsConstants.TPumpDmlLabelDuplicate] = PrepareTPumpDmlLabelDuplicateMatcher;
			functions[TdsConstants.TPumpDmlLabelExtra] = PrepareTPumpDmlLabelExtraMatcher;
			functions[TdsConstants.TPumpDmlLabelMarkIgnore] = PrepareTPumpDmlLabelMarkIgnoreMatcher;
			functions[TdsConstants.TPumpDmlLabelMissing] = PrepareTPumpDmlLabelMissingMatcher;
			functions[TdsConstants.TPumpDmlLabelPartition] = PrepareTPumpDmlLabelPartitionMatcher;
			functions[TdsConstants.TPumpDmlLabelSerializeOn] = PrepareTPumpDmlLabelSerializeOnMatcher;
			// The TPumpDmlLabel entries, from TPumpDmlLabel to TPumpDmlLabelUse, parallel the
			// MLDmlLabel entries in the ML run but use their own constants and methods. Changing
			// the matcher for one utility's DML label options leaves the other utility's entries
			// unchanged.
			functions[TdsConstants.TPumpDmlLabelUse] = PrepareTPumpDmlLabelUseMatcher;
			functions[TdsConstants.TPumpEndLoad] = PrepareTPumpEndLoadMatcher;
			functions[TdsConstants.TPumpErrorTable] = PrepareTPumpErrorTableMatcher;
			functions[TdsConstants.TPumpErrorTableErrCount] = PrepareTPumpErrorTableErrCountMatcher;
			functions[TdsConstants.TPumpExit] = PrepareTPumpExitMatcher;
			functions[TdsConstants.TPumpField] = PrepareTPumpFieldMatcher;
			functions[TdsConstants.TPumpFieldStatement] = PrepareTPumpFieldStatementMatcher;
			functions[TdsConstants.TPumpFiller] = PrepareTPumpFillerMatcher;
			functions[TdsConstants.TPumpLatency] = PrepareTPumpLatencyMatcher;
			functions[TdsConstants.TPumpLayout] = PrepareTPumpLayoutMatcher;
			functions[TdsConstants.TPumpLogOff] = PrepareTPumpLogOffMatcher;
			functions[TdsConstants.TPumpLogOn] = PrepareTPumpLogOnMatcher;
			functions[TdsConstants.TPumpLogTable] = PrepareTPumpLogTableMatcher;
			functions[TdsConstants.TPumpMacroDB] = PrepareTPumpMacroDBMatcher;
			functions[TdsConstants.TPumpMsg] = PrepareTPumpMsgMatcher;
			functions[TdsConstants.TPumpName] = PrepareTPumpNameMatcher;
			functions[TdsConstants.TPumpNoAtomicUpsert] = PrepareTPumpNoAtomicUpsertMatcher;
			functions[TdsConstants.TPumpNoMonitor] = PrepareTPumpNoMonitorMatcher;
			functions[TdsConstants.TPumpNotify] = PrepareTPumpNotifyMatcher;
			functions[TdsConstants.TPumpNotifyMode] = PrepareTPumpNotifyModeMatcher;
			functions[TdsConstants.TPumpNullIf] = PrepareTPumpNullIfMatcher;
			functions[TdsConstants.TPumpPack] = PrepareTPumpPackMatcher;
			functions[TdsConstants.TPumpPackMaximum] = PrepareTPumpPackMaximumMatcher;
			functions[TdsConstants.TPumpRate] = PrepareTPumpRateMatcher;
			functions[TdsConstants.TPumpRetryTimes] = PrepareTPumpRetryTimesMatcher;
			functions[TdsConstants.TPumpRobust] = PrepareTPumpRobustMatcher;
			functions[TdsConstants.TPumpSerialize] = PrepareTPumpSerializeMatcher;
			functions[TdsConstants.TPumpSleep] = PrepareTPumpSleepMatcher;
			functions[TdsConstants.TPumpTenacity] = PrepareTPumpTenacityMatcher;
			functions[TdsConstants.TPumpText] = PrepareTPumpTextMatcher;
			// This is the last assignment. The constructor ends without checking the table for
			// null slots or for two constants that share an index. Adding a compound kind
			// therefore means adding its constant, keeping its value below 498, and adding a line
			// to one of these runs.
			functions[TdsConstants.TpumpUnit] = PrepareTpumpUnitMatcher;

        } // Constructor
    } // Public abstract class MatcherProcessor
} // Namespace Miberia.T12Data.Script.Ast.AMG
