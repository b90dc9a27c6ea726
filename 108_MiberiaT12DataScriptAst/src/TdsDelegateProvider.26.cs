using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
	{
		/// <summary>
		/// Creates the delegate.
		/// </summary>
		/// <param name="languageExtent">The language extent.</param>
		/// <param name="astType">Type of the AST.</param>
		/// <param name="request">The request.</param>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// Only one language extent is handled here. Every other extent skips the inner switch
			// entirely and goes straight to the base lookup.
			switch(languageExtent)
			{
				// A node only gets one of the handlers below when both values match. A known node
				// kind paired with another extent still goes to the base lookup.
				case LanguageExtents.XMedT12Data:
				// Every case in this switch returns, so none falls through to the next label. Case
				// labels must be distinct constants, so two node kinds that share a value, or a
				// repeated label, are rejected at compile time rather than quietly shadowing each
				// other. Each call builds a new handler from the provider and the request. Callers
				// that want to reuse one handler per node kind must cache it themselves.
				switch (astType)
				{
					// Token-level kinds such as keywords, punctuation, identifiers and literals.
					// These are listed first, but since the switch matches by value, the order of
					// the cases has no effect on which handler is picked.
					case AstTypes.ActionsKeyword :
					    return new ActionsKeywordDelegate(this, request);
					case AstTypes.AttrOrAttributesKeyword :
					    return new AttrOrAttributesKeywordDelegate(this, request);
					case AstTypes.CharOrCharacterKeyword :
					    return new CharOrCharacterKeywordDelegate(this, request);
					case AstTypes.Comma :
					    return new CommaDelegate(this, request);
					case AstTypes.ConsumerOrProducerKeyword :
					    return new ConsumerOrProducerKeywordDelegate(this, request);
					case AstTypes.ExecExecuteKeyword :
					    return new ExecExecuteKeywordDelegate(this, request);
					case AstTypes.FormatValuesKeywords :
					    return new FormatValuesKeywordsDelegate(this, request);
					case AstTypes.ForThruKeyword :
					    return new ForThruKeywordDelegate(this, request);
					case AstTypes.HoldFreeKeyword :
					    return new HoldFreeKeywordDelegate(this, request);
					case AstTypes.Ident :
					    return new IdentDelegate(this, request);
					case AstTypes.InsertUpdateKeyword :
					    return new InsertUpdateKeywordDelegate(this, request);
					case AstTypes.Keyword :
					    return new KeywordDelegate(this, request);
					case AstTypes.LeadingOrTrailingKeyword :
					    return new LeadingOrTrailingKeywordDelegate(this, request);
					case AstTypes.LeadingTrailingBothKeyword :
					    return new LeadingTrailingBothKeywordDelegate(this, request);
					case AstTypes.Literal :
					    return new LiteralDelegate(this, request);
					case AstTypes.MarkIgnoreKeyword :
					    return new MarkIgnoreKeywordDelegate(this, request);
					case AstTypes.MissingExtraKeyword :
					    return new MissingExtraKeywordDelegate(this, request);
					case AstTypes.NlString :
					    return new NlStringDelegate(this, request);
					case AstTypes.NullsOrBlanksKeyword :
					    return new NullsOrBlanksKeywordDelegate(this, request);
					case AstTypes.OnOffKeywords :
					    return new OnOffKeywordsDelegate(this, request);
					case AstTypes.Operator :
					    return new OperatorDelegate(this, request);
					case AstTypes.OperatorTypesKeyword :
					    return new OperatorTypesKeywordDelegate(this, request);
					case AstTypes.OptionalYesKeyword :
					    return new OptionalYesKeywordDelegate(this, request);
					case AstTypes.Punctuator :
					    return new PunctuatorDelegate(this, request);
					case AstTypes.SemiColon :
					    return new SemiColonDelegate(this, request);
					case AstTypes.UpdateDeleteKeyword :
					    return new UpdateDeleteKeywordDelegate(this, request);
					
					
				// Statement and option kinds with no name prefix start here. The blank lines only
				// group the cases for reading. All cases, before and after, belong to the same
				// inner switch.
				case AstTypes.AutoKeyRetrieve :
				    return new AutoKeyRetrieveDelegate(this, request);
				case AstTypes.BteqUnit :
				    return new BteqUnitDelegate(this, request);
				case AstTypes.BTLogOn :
				    return new BTLogOnDelegate(this, request);
				case AstTypes.Compile :
				    return new CompileDelegate(this, request);
				case AstTypes.DecimalDigits :
				    return new DecimalDigitsDelegate(this, request);
				case AstTypes.Defaults :
				    return new DefaultsDelegate(this, request);
				case AstTypes.DeferCols :
				    return new DeferColsDelegate(this, request);
				case AstTypes.DeferLimit :
				    return new DeferLimitDelegate(this, request);
				case AstTypes.DeferTransOrDeferLimit :
				    return new DeferTransOrDeferLimitDelegate(this, request);
				case AstTypes.Echoreq :
				    return new EchoreqDelegate(this, request);
				case AstTypes.EmptyStat :
				    return new EmptyStatDelegate(this, request);
				case AstTypes.Encryption :
				    return new EncryptionDelegate(this, request);
				case AstTypes.EnvVariableCall :
				    return new EnvVariableCallDelegate(this, request);
				case AstTypes.ErroNoParameters :
				    return new ErroNoParametersDelegate(this, request);
				case AstTypes.ErrorLevel :
				    return new ErrorLevelDelegate(this, request);
				case AstTypes.ErrorOnDBSWarning :
				    return new ErrorOnDBSWarningDelegate(this, request);
				case AstTypes.ErrorOut :
				    return new ErrorOutDelegate(this, request);
				case AstTypes.ExecuteFile :
				    return new ExecuteFileDelegate(this, request);
				case AstTypes.ExitOnDelay :
				    return new ExitOnDelayDelegate(this, request);
				case AstTypes.ExitOnDelayOnParameter :
				    return new ExitOnDelayOnParameterDelegate(this, request);
				case AstTypes.ExitOrQuit :
				    return new ExitOrQuitDelegate(this, request);
				case AstTypes.ExitOrQuitArguments :
				    return new ExitOrQuitArgumentsDelegate(this, request);
				case AstTypes.ExportData :
				    return new ExportDataDelegate(this, request);
				case AstTypes.ExportDif :
				    return new ExportDifDelegate(this, request);
				case AstTypes.ExportEject :
				    return new ExportEjectDelegate(this, request);
				case AstTypes.ExportFile :
				    return new ExportFileDelegate(this, request);
				case AstTypes.ExportIndicData :
				    return new ExportIndicDataDelegate(this, request);
				case AstTypes.ExportReport :
				    return new ExportReportDelegate(this, request);
				case AstTypes.ExportReset :
				    return new ExportResetDelegate(this, request);
				case AstTypes.ExportWithUserDefineName :
				    return new ExportWithUserDefineNameDelegate(this, request);
				case AstTypes.FileOrDdName :
				    return new FileOrDdNameDelegate(this, request);
				case AstTypes.FoldLine :
				    return new FoldLineDelegate(this, request);
				case AstTypes.FoldLineParameters :
				    return new FoldLineParametersDelegate(this, request);
				case AstTypes.Footing :
				    return new FootingDelegate(this, request);
				case AstTypes.Format :
				    return new FormatDelegate(this, request);
				case AstTypes.Formchar :
				    return new FormcharDelegate(this, request);
				case AstTypes.Fullyear :
				    return new FullyearDelegate(this, request);
				case AstTypes.Goto :
				    return new GotoDelegate(this, request);
				case AstTypes.Hang :
				    return new HangDelegate(this, request);
				case AstTypes.Heading :
				    return new HeadingDelegate(this, request);
				case AstTypes.Help :
				    return new HelpDelegate(this, request);
				case AstTypes.If :
				    return new IfDelegate(this, request);
				case AstTypes.ImportData :
				    return new ImportDataDelegate(this, request);
				case AstTypes.ImportFile :
				    return new ImportFileDelegate(this, request);
				case AstTypes.ImportIndicData :
				    return new ImportIndicDataDelegate(this, request);
				case AstTypes.ImportReport :
				    return new ImportReportDelegate(this, request);
				case AstTypes.ImportReset :
				    return new ImportResetDelegate(this, request);
				case AstTypes.ImportVartext :
				    return new ImportVartextDelegate(this, request);
				case AstTypes.IndicatorMode :
				    return new IndicatorModeDelegate(this, request);
				case AstTypes.IndicData :
				    return new IndicDataDelegate(this, request);
				case AstTypes.KeywordOrNumber :
				    return new KeywordOrNumberDelegate(this, request);
				case AstTypes.KeywordWithNumericValue :
				    return new KeywordWithNumericValueDelegate(this, request);
				case AstTypes.Label :
				    return new LabelDelegate(this, request);
				case AstTypes.LargeDataMode :
				    return new LargeDataModeDelegate(this, request);
				case AstTypes.Limit :
				    return new LimitDelegate(this, request);
				case AstTypes.LiteralPunctuatorSequence :
				    return new LiteralPunctuatorSequenceDelegate(this, request);
				case AstTypes.Logdata :
				    return new LogdataDelegate(this, request);
				case AstTypes.Logmech :
				    return new LogmechDelegate(this, request);
				case AstTypes.LogOff :
				    return new LogOffDelegate(this, request);
				case AstTypes.LogonPrompt :
				    return new LogonPromptDelegate(this, request);
				case AstTypes.MaxError :
				    return new MaxErrorDelegate(this, request);
				case AstTypes.MaxReqTimeParameter :
				    return new MaxReqTimeParameterDelegate(this, request);
				case AstTypes.MessageOut :
				    return new MessageOutDelegate(this, request);
				case AstTypes.Notify :
				    return new NotifyDelegate(this, request);
				case AstTypes.NotifyParameter :
				    return new NotifyParameterDelegate(this, request);
				case AstTypes.Null :
				    return new NullDelegate(this, request);
				case AstTypes.Omit :
				    return new OmitDelegate(this, request);
				case AstTypes.OmitParameters :
				    return new OmitParametersDelegate(this, request);
				case AstTypes.OnParameters :
				    return new OnParametersDelegate(this, request);
				case AstTypes.Os :
				    return new OsDelegate(this, request);
				case AstTypes.Pack :
				    return new PackDelegate(this, request);
				case AstTypes.PageBreak :
				    return new PageBreakDelegate(this, request);
				case AstTypes.PageBreakParameters :
				    return new PageBreakParametersDelegate(this, request);
				case AstTypes.PageLength :
				    return new PageLengthDelegate(this, request);
				case AstTypes.Quiet :
				    return new QuietDelegate(this, request);
				case AstTypes.RCParameter :
				    return new RCParameterDelegate(this, request);
				case AstTypes.RecordLength :
				    return new RecordLengthDelegate(this, request);
				case AstTypes.RecordMode :
				    return new RecordModeDelegate(this, request);
				case AstTypes.Remark :
				    return new RemarkDelegate(this, request);
				case AstTypes.Repeat :
				    return new RepeatDelegate(this, request);
				case AstTypes.RepeatPrevious :
				    return new RepeatPreviousDelegate(this, request);
				case AstTypes.RepeatStop :
				    return new RepeatStopDelegate(this, request);
				case AstTypes.ReportAlign :
				    return new ReportAlignDelegate(this, request);
				case AstTypes.RetCancel :
				    return new RetCancelDelegate(this, request);
				case AstTypes.RetLimit :
				    return new RetLimitDelegate(this, request);
				case AstTypes.RetLimitParameter :
				    return new RetLimitParameterDelegate(this, request);
				case AstTypes.Retry :
				    return new RetryDelegate(this, request);
				case AstTypes.RTitle :
				    return new RTitleDelegate(this, request);
				case AstTypes.Run :
				    return new RunDelegate(this, request);
				case AstTypes.Separator :
				    return new SeparatorDelegate(this, request);
				case AstTypes.SessionCharset :
				    return new SessionCharsetDelegate(this, request);
				case AstTypes.SessionRespbuflen :
				    return new SessionRespbuflenDelegate(this, request);
				case AstTypes.Sessions :
				    return new SessionsDelegate(this, request);
				case AstTypes.SessionSqlflag :
				    return new SessionSqlflagDelegate(this, request);
				case AstTypes.SessionTransaction :
				    return new SessionTransactionDelegate(this, request);
				case AstTypes.SessionTworespbufs :
				    return new SessionTworespbufsDelegate(this, request);
				case AstTypes.SetVariable :
				    return new SetVariableDelegate(this, request);
				case AstTypes.Severity :
				    return new SeverityDelegate(this, request);
				case AstTypes.SeverityParameter :
				    return new SeverityParameterDelegate(this, request);
				case AstTypes.SeveritySequence :
				    return new SeveritySequenceDelegate(this, request);
				case AstTypes.Show :
				    return new ShowDelegate(this, request);
				case AstTypes.ShowControls :
				    return new ShowControlsDelegate(this, request);
				case AstTypes.ShowErrorMap :
				    return new ShowErrorMapDelegate(this, request);
				case AstTypes.ShowVersions :
				    return new ShowVersionsDelegate(this, request);
				case AstTypes.SideTitles :
				    return new SideTitlesDelegate(this, request);
				case AstTypes.SideTitlesParameters :
				    return new SideTitlesParametersDelegate(this, request);
				case AstTypes.Skip :
				    return new SkipDelegate(this, request);
				case AstTypes.SkipDouble :
				    return new SkipDoubleDelegate(this, request);
				case AstTypes.SkipDoubleParameters :
				    return new SkipDoubleParametersDelegate(this, request);
				case AstTypes.SkipLine :
				    return new SkipLineDelegate(this, request);
				case AstTypes.SkipLineParameters :
				    return new SkipLineParametersDelegate(this, request);
				case AstTypes.StatementIndependence :
				    return new StatementIndependenceDelegate(this, request);
				case AstTypes.StatementSColon :
				    return new StatementSColonDelegate(this, request);
				case AstTypes.Suppress :
				    return new SuppressDelegate(this, request);
				case AstTypes.SuppressParameters :
				    return new SuppressParametersDelegate(this, request);
				case AstTypes.Tdp :
				    return new TdpDelegate(this, request);
				case AstTypes.Timemsg :
				    return new TimemsgDelegate(this, request);
				case AstTypes.TitleDashes :
				    return new TitleDashesDelegate(this, request);
				case AstTypes.TitleDashesParameters :
				    return new TitleDashesParametersDelegate(this, request);
				case AstTypes.Titles :
				    return new TitlesDelegate(this, request);
				case AstTypes.Tmsmmsg :
				    return new TmsmmsgDelegate(this, request);
				case AstTypes.TotCols :
				    return new TotColsDelegate(this, request);
				case AstTypes.TrimTrailingSpaces :
				    return new TrimTrailingSpacesDelegate(this, request);
				case AstTypes.Tso :
				    return new TsoDelegate(this, request);
				case AstTypes.UnderLine :
				    return new UnderLineDelegate(this, request);
				case AstTypes.UnderLineParameters :
				    return new UnderLineParametersDelegate(this, request);
				case AstTypes.Width :
				    return new WidthDelegate(this, request);
				case AstTypes.WithParameter :
				    return new WithParameterDelegate(this, request);
				// Whitespace gets its own handler like any other node kind, so it reaches this
				// provider and is not dropped before the lookup.
				case AstTypes.Whitespace :
				    return new WhitespaceDelegate(this, request);
				
				
				// Kinds with the "Common" prefix, plus a few unprefixed ones handled alongside
				// them. Each keeps a handler separate from the prefixed kinds of the same name
				// further down, for example the "Common" sleep, tenacity and log-on handlers as
				// against the "FL", "ML" and "TPump" ones.
				case AstTypes.CommonDataEncryption :
				    return new CommonDataEncryptionDelegate(this, request);
				case AstTypes.CommonFiller :
				    return new CommonFillerDelegate(this, request);
				case AstTypes.CommonImport :
				    return new CommonImportDelegate(this, request);
				case AstTypes.CommonImportApply :
				    return new CommonImportApplyDelegate(this, request);
				case AstTypes.CommonImportFormat :
				    return new CommonImportFormatDelegate(this, request);
				case AstTypes.CommonImportFormatDisplay :
				    return new CommonImportFormatDisplayDelegate(this, request);
				case AstTypes.CommonImportFormatExpr :
				    return new CommonImportFormatExprDelegate(this, request);
				case AstTypes.CommonImportFormatNonVartext :
				    return new CommonImportFormatNonVartextDelegate(this, request);
				case AstTypes.CommonImportFormatNoStop :
				    return new CommonImportFormatNoStopDelegate(this, request);
				case AstTypes.CommonImportFormatQuote :
				    return new CommonImportFormatQuoteDelegate(this, request);
				case AstTypes.CommonImportFormatText :
				    return new CommonImportFormatTextDelegate(this, request);
				case AstTypes.CommonImportFormatTrim :
				    return new CommonImportFormatTrimDelegate(this, request);
				case AstTypes.CommonImportFormatVartext :
				    return new CommonImportFormatVartextDelegate(this, request);
				case AstTypes.CommonImportForThru :
				    return new CommonImportForThruDelegate(this, request);
				case AstTypes.CommonImportFrom :
				    return new CommonImportFromDelegate(this, request);
				case AstTypes.CommonImportHoldFree :
				    return new CommonImportHoldFreeDelegate(this, request);
				case AstTypes.CommonImportInFile :
				    return new CommonImportInFileDelegate(this, request);
				case AstTypes.CommonImportInMod :
				    return new CommonImportInModDelegate(this, request);
				case AstTypes.CommonImportLayoutName :
				    return new CommonImportLayoutNameDelegate(this, request);
				case AstTypes.CommonLogOff :
				    return new CommonLogOffDelegate(this, request);
				case AstTypes.CommonLogOn :
				    return new CommonLogOnDelegate(this, request);
				case AstTypes.CommonLogTable :
				    return new CommonLogTableDelegate(this, request);
				case AstTypes.CommonMacrocharset :
				    return new CommonMacrocharsetDelegate(this, request);
				case AstTypes.CommonQuoteNo :
				    return new CommonQuoteNoDelegate(this, request);
				case AstTypes.CommonQuoteOptionalYes :
				    return new CommonQuoteOptionalYesDelegate(this, request);
				case AstTypes.CommonSleep :
				    return new CommonSleepDelegate(this, request);
				case AstTypes.CommonTenacity :
				    return new CommonTenacityDelegate(this, request);
				case AstTypes.CommonTrimLeadingTrailingBoth :
				    return new CommonTrimLeadingTrailingBothDelegate(this, request);
				case AstTypes.CommonTrimNone :
				    return new CommonTrimNoneDelegate(this, request);
				case AstTypes.ContinueIf :
				    return new ContinueIfDelegate(this, request);
				case AstTypes.ContinueIfOrIndicators :
				    return new ContinueIfOrIndicatorsDelegate(this, request);
				case AstTypes.DmlDuplicate :
				    return new DmlDuplicateDelegate(this, request);
				case AstTypes.FieldDrop :
				    return new FieldDropDelegate(this, request);
				case AstTypes.UsingPipeParameter :
				    return new UsingPipeParameterDelegate(this, request);
				
				
				// Status-code kinds. Each one has its own handler type and does not share a
				// generic one.
				case AstTypes.ActivityCountStatusCode :
				    return new ActivityCountStatusCodeDelegate(this, request);
				case AstTypes.ErrorCodeStatusCode :
				    return new ErrorCodeStatusCodeDelegate(this, request);
				case AstTypes.ErrorLevelStatusCode :
				    return new ErrorLevelStatusCodeDelegate(this, request);
				case AstTypes.SystemReturnStatusCode :
				    return new SystemReturnStatusCodeDelegate(this, request);
				case AstTypes.WarningStatusCode :
				    return new WarningStatusCodeDelegate(this, request);
				
				
				// Expression kinds: binary, logical and parenthesized operations, literal
				// expressions and single access.
				case AstTypes.BinaryOperation :
				    return new BinaryOperationDelegate(this, request);
				case AstTypes.ExpressionValues :
				    return new ExpressionValuesDelegate(this, request);
				case AstTypes.LiteralExpr :
				    return new LiteralExprDelegate(this, request);
				case AstTypes.LogicalOperation :
				    return new LogicalOperationDelegate(this, request);
				case AstTypes.LogicalOperationPart :
				    return new LogicalOperationPartDelegate(this, request);
				case AstTypes.ParentizedOperation :
				    return new ParentizedOperationDelegate(this, request);
				case AstTypes.SingleAccess :
				    return new SingleAccessDelegate(this, request);
				
				
				// Kinds with the "FE" prefix and the set-record kinds with the "FL" prefix. The
				// remaining "FL" kinds follow in the next group.
				case AstTypes.FEExportFormatOption :
				    return new FEExportFormatOptionDelegate(this, request);
				case AstTypes.FEExportModeOption :
				    return new FEExportModeOptionDelegate(this, request);
				case AstTypes.FEExportOutfile :
				    return new FEExportOutfileDelegate(this, request);
				case AstTypes.FLDisplayErrorsSetRecordOption :
				    return new FLDisplayErrorsSetRecordOptionDelegate(this, request);
				case AstTypes.FLNoStopSetRecordOption :
				    return new FLNoStopSetRecordOptionDelegate(this, request);
				case AstTypes.FLQuoteSetRecordKeyword :
				    return new FLQuoteSetRecordKeywordDelegate(this, request);
				case AstTypes.FLQuoteSetRecordOption :
				    return new FLQuoteSetRecordOptionDelegate(this, request);
				case AstTypes.FLSetRecord :
				    return new FLSetRecordDelegate(this, request);
				case AstTypes.FLSetRecordKeyword :
				    return new FLSetRecordKeywordDelegate(this, request);
				case AstTypes.FLTrimSetRecordKeyword :
				    return new FLTrimSetRecordKeywordDelegate(this, request);
				case AstTypes.FLTrimSetRecordOption :
				    return new FLTrimSetRecordOptionDelegate(this, request);
				
				
				// Kinds with the "FL" prefix, with a few unprefixed ones mixed in. Several names
				// repeat across prefixes (Exit, Msg, Notify, Sessions, Sleep, Tenacity). Each
				// prefix is its own node kind with its own handler, so a change to one does not
				// carry over to the others.
				case AstTypes.Acctid :
				    return new AcctidDelegate(this, request);
				case AstTypes.FLAxsmod :
				    return new FLAxsmodDelegate(this, request);
				case AstTypes.FLBeginLoading :
				    return new FLBeginLoadingDelegate(this, request);
				case AstTypes.FLCheckPoint :
				    return new FLCheckPointDelegate(this, request);
				case AstTypes.FLCheckPointOrIndicators :
				    return new FLCheckPointOrIndicatorsDelegate(this, request);
				case AstTypes.FLClear :
				    return new FLClearDelegate(this, request);
				case AstTypes.FLCommaNullIf :
				    return new FLCommaNullIfDelegate(this, request);
				case AstTypes.FLDataEncryption :
				    return new FLDataEncryptionDelegate(this, request);
				case AstTypes.FLDateForm :
				    return new FLDateFormDelegate(this, request);
				case AstTypes.FLDateFormKeyword :
				    return new FLDateFormKeywordDelegate(this, request);
				case AstTypes.FLDefineKeyword :
				    return new FLDefineKeywordDelegate(this, request);
				case AstTypes.FLDefineStatement :
				    return new FLDefineStatementDelegate(this, request);
				case AstTypes.FLDelimiterOrLiteral :
				    return new FLDelimiterOrLiteralDelegate(this, request);
				case AstTypes.FLEndLoading :
				    return new FLEndLoadingDelegate(this, request);
				case AstTypes.FLErrLimit :
				    return new FLErrLimitDelegate(this, request);
				case AstTypes.FLExit :
				    return new FLExitDelegate(this, request);
				case AstTypes.FLExitKeyword :
				    return new FLExitKeywordDelegate(this, request);
				case AstTypes.FLFieldName :
				    return new FLFieldNameDelegate(this, request);
				case AstTypes.FLFieldNameSequence :
				    return new FLFieldNameSequenceDelegate(this, request);
				case AstTypes.FLFileDDnameAssign :
				    return new FLFileDDnameAssignDelegate(this, request);
				case AstTypes.FLFileDDnameKeywords :
				    return new FLFileDDnameKeywordsDelegate(this, request);
				case AstTypes.FLHelp :
				    return new FLHelpDelegate(this, request);
				case AstTypes.FLHelpTable :
				    return new FLHelpTableDelegate(this, request);
				case AstTypes.FLHighOrMediumKeyword :
				    return new FLHighOrMediumKeywordDelegate(this, request);
				case AstTypes.FLINMODAssign :
				    return new FLINMODAssignDelegate(this, request);
				case AstTypes.FLLogData :
				    return new FLLogDataDelegate(this, request);
				case AstTypes.FLLogMech :
				    return new FLLogMechDelegate(this, request);
				case AstTypes.FLLogOffOrQuit :
				    return new FLLogOffOrQuitDelegate(this, request);
				case AstTypes.FLLogOn :
				    return new FLLogOnDelegate(this, request);
				case AstTypes.FLLogOffOrQuitKeyword :
				    return new FLLogOffOrQuitKeywordDelegate(this, request);
				case AstTypes.FLMsg :
				    return new FLMsgDelegate(this, request);
				case AstTypes.FLMsgKeyword :
				    return new FLMsgKeywordDelegate(this, request);
				case AstTypes.FLNotify :
				    return new FLNotifyDelegate(this, request);
				case AstTypes.FLNotifyHighOrMedium :
				    return new FLNotifyHighOrMediumDelegate(this, request);
				case AstTypes.FLNotifyLow :
				    return new FLNotifyLowDelegate(this, request);
				case AstTypes.FloadUnit :
				    return new FloadUnitDelegate(this, request);
				case AstTypes.FLOs :
				    return new FLOsDelegate(this, request);
				case AstTypes.FLQueue :
				    return new FLQueueDelegate(this, request);
				case AstTypes.FLRecordStatement :
				    return new FLRecordStatementDelegate(this, request);
				case AstTypes.FLRecordThruEndNumber :
				    return new FLRecordThruEndNumberDelegate(this, request);
				case AstTypes.FLRun :
				    return new FLRunDelegate(this, request);
				case AstTypes.FLSessions :
				    return new FLSessionsDelegate(this, request);
				case AstTypes.FLSessionsMin :
				    return new FLSessionsMinDelegate(this, request);
				case AstTypes.FLSetSessionCharset :
				    return new FLSetSessionCharsetDelegate(this, request);
				case AstTypes.FLShowStatement :
				    return new FLShowStatementDelegate(this, request);
				case AstTypes.FLShowVersionKeywords :
				    return new FLShowVersionKeywordsDelegate(this, request);
				case AstTypes.FLShowVersionStatement :
				    return new FLShowVersionStatementDelegate(this, request);
				case AstTypes.FLSleep :
				    return new FLSleepDelegate(this, request);
				case AstTypes.FLTenacity :
				    return new FLTenacityDelegate(this, request);
				case AstTypes.FLText :
				    return new FLTextDelegate(this, request);
				case AstTypes.HeadingOrHeadKeywords :
				    return new HeadingOrHeadKeywordsDelegate(this, request);
				case AstTypes.OutDirOrSSystemKeywords :
				    return new OutDirOrSSystemKeywordsDelegate(this, request);
				
				
				// Kinds with the "ML" prefix. The conditional kinds (If, Else, EndIf) are listed
				// first, and each gets a separate handler from the unprefixed If kind above.
				case AstTypes.MLElse :
				    return new MLElseDelegate(this, request);
				case AstTypes.MLElseCommand :
				    return new MLElseCommandDelegate(this, request);
				case AstTypes.MLEndIfCommand :
				    return new MLEndIfCommandDelegate(this, request);
				case AstTypes.MLIf :
				    return new MLIfDelegate(this, request);
				case AstTypes.MLIfCommand :
				    return new MLIfCommandDelegate(this, request);
				case AstTypes.MLStatementSequence :
				    return new MLStatementSequenceDelegate(this, request);
				case AstTypes.MLAccept :
				    return new MLAcceptDelegate(this, request);
				case AstTypes.MLAcceptEnvironment :
				    return new MLAcceptEnvironmentDelegate(this, request);
				case AstTypes.MLAcceptFile :
				    return new MLAcceptFileDelegate(this, request);
				case AstTypes.MLAmpCheck :
				    return new MLAmpCheckDelegate(this, request);
				case AstTypes.MLAmpCheckKeyword :
				    return new MLAmpCheckKeywordDelegate(this, request);
				case AstTypes.MLAxsmod :
				    return new MLAxsmodDelegate(this, request);
				case AstTypes.MLBeginDeleteMLoad :
				    return new MLBeginDeleteMLoadDelegate(this, request);
				case AstTypes.MLBeginMLoad :
				    return new MLBeginMLoadDelegate(this, request);
				case AstTypes.MLCheckpoint :
				    return new MLCheckpointDelegate(this, request);
				case AstTypes.MLDataEncryption :
				    return new MLDataEncryptionDelegate(this, request);
				case AstTypes.MLDateForm :
				    return new MLDateFormDelegate(this, request);
				case AstTypes.MLDateFormKeyword :
				    return new MLDateFormKeywordDelegate(this, request);
				case AstTypes.MLDisplay :
				    return new MLDisplayDelegate(this, request);
				case AstTypes.MLDmlLabel :
				    return new MLDmlLabelDelegate(this, request);
				case AstTypes.MLDmlLabelDoInsert :
				    return new MLDmlLabelDoInsertDelegate(this, request);
				case AstTypes.MLDmlLabelMarkIgnore :
				    return new MLDmlLabelMarkIgnoreDelegate(this, request);
				case AstTypes.MLDmlLabelMissing :
				    return new MLDmlLabelMissingDelegate(this, request);
				case AstTypes.MLEchoOptions :
				    return new MLEchoOptionsDelegate(this, request);
				case AstTypes.MLEndMload :
				    return new MLEndMloadDelegate(this, request);
				case AstTypes.MLEnvironmentKeyword :
				    return new MLEnvironmentKeywordDelegate(this, request);
				case AstTypes.MLEoc :
				    return new MLEocDelegate(this, request);
				case AstTypes.MLErrLimit :
				    return new MLErrLimitDelegate(this, request);
				case AstTypes.MLErrorTables :
				    return new MLErrorTablesDelegate(this, request);
				case AstTypes.MLErrorTablesNames :
				    return new MLErrorTablesNamesDelegate(this, request);
				case AstTypes.MLExit :
				    return new MLExitDelegate(this, request);
				case AstTypes.MLField :
				    return new MLFieldDelegate(this, request);
				case AstTypes.MLFieldStatement :
				    return new MLFieldStatementDelegate(this, request);
				case AstTypes.MLFiller :
				    return new MLFillerDelegate(this, request);
				case AstTypes.MLHighOrMediumKeyword :
				    return new MLHighOrMediumKeywordDelegate(this, request);
				case AstTypes.MLImport :
				    return new MLImportDelegate(this, request);
				case AstTypes.MLLayout :
				    return new MLLayoutDelegate(this, request);
				case AstTypes.MLLeadingOrTrailing :
				    return new MLLeadingOrTrailingDelegate(this, request);
				case AstTypes.MLLogData :
				    return new MLLogDataDelegate(this, request);
				case AstTypes.MLLogMech :
				    return new MLLogMechDelegate(this, request);
				case AstTypes.MLLogOff :
				    return new MLLogOffDelegate(this, request);
				case AstTypes.MLLogOn :
				    return new MLLogOnDelegate(this, request);
				case AstTypes.MLLogTable :
				    return new MLLogTableDelegate(this, request);
				case AstTypes.MLMsg :
				    return new MLMsgDelegate(this, request);
				case AstTypes.MLMsgKeyword :
				    return new MLMsgKeywordDelegate(this, request);
				case AstTypes.MLNotify :
				    return new MLNotifyDelegate(this, request);
				case AstTypes.MLNotifyHighOrMedium :
				    return new MLNotifyHighOrMediumDelegate(this, request);
				case AstTypes.MLNotifyLow :
				    return new MLNotifyLowDelegate(this, request);
				case AstTypes.MLNullIfExpression :
				    return new MLNullIfExpressionDelegate(this, request);
				case AstTypes.MLNullsOrBlanks :
				    return new MLNullsOrBlanksDelegate(this, request);
				case AstTypes.MloadUnit :
				    return new MloadUnitDelegate(this, request);
				case AstTypes.MLPauseAcquisition :
				    return new MLPauseAcquisitionDelegate(this, request);
				case AstTypes.MLQueue :
				    return new MLQueueDelegate(this, request);
				case AstTypes.MLQuit :
				    return new MLQuitDelegate(this, request);
				case AstTypes.MLReleaseMLoad :
				    return new MLReleaseMLoadDelegate(this, request);
				case AstTypes.MLRouteMessages :
				    return new MLRouteMessagesDelegate(this, request);
				case AstTypes.MLSessions :
				    return new MLSessionsDelegate(this, request);
				case AstTypes.MLSessionsMin :
				    return new MLSessionsMinDelegate(this, request);
				case AstTypes.MLSetVariableConcatenation :
				    return new MLSetVariableConcatenationDelegate(this, request);
				case AstTypes.MLSleep :
				    return new MLSleepDelegate(this, request);
				case AstTypes.MLSystem :
				    return new MLSystemDelegate(this, request);
				case AstTypes.MLTable :
				    return new MLTableDelegate(this, request);
				case AstTypes.MLTableWait :
				    return new MLTableWaitDelegate(this, request);
				case AstTypes.MLTenacity :
				    return new MLTenacityDelegate(this, request);
				case AstTypes.MLText :
				    return new MLTextDelegate(this, request);
				case AstTypes.MLToFile :
				    return new MLToFileDelegate(this, request);
				case AstTypes.MLToFileEchoOptions :
				    return new MLToFileEchoOptionsDelegate(this, request);
				case AstTypes.MLVariableConcatenation :
				    return new MLVariableConcatenationDelegate(this, request);
				case AstTypes.MLVariableKeyword :
				    return new MLVariableKeywordDelegate(this, request);
				case AstTypes.MLVersion :
				    return new MLVersionDelegate(this, request);
				case AstTypes.MLWorkTables :
				    return new MLWorkTablesDelegate(this, request);
				
				
				// Position and Star kinds.
				case AstTypes.Position :
				    return new PositionDelegate(this, request);
				case AstTypes.Star :
				    return new StarDelegate(this, request);
				
				
				// Shared structural kinds, such as names, paths, table names, thru ranges and
				// units.
				case AstTypes.Concatenation :
				    return new ConcatenationDelegate(this, request);
				case AstTypes.DataType :
				    return new DataTypeDelegate(this, request);
				case AstTypes.DBNameDot :
				    return new DBNameDotDelegate(this, request);
				case AstTypes.ExitKeyword :
				    return new ExitKeywordDelegate(this, request);
				case AstTypes.ExpressionList :
				    return new ExpressionListDelegate(this, request);
				case AstTypes.Ignore :
				    return new IgnoreDelegate(this, request);
				case AstTypes.LiteralHeadingArgument :
				    return new LiteralHeadingArgumentDelegate(this, request);
				case AstTypes.NameSequence :
				    return new NameSequenceDelegate(this, request);
				case AstTypes.OnOffArgument :
				    return new OnOffArgumentDelegate(this, request);
				case AstTypes.ParenthesizedNameSequence :
				    return new ParenthesizedNameSequenceDelegate(this, request);
				case AstTypes.Path :
				    return new PathDelegate(this, request);
				case AstTypes.RunWithIgnore :
				    return new RunWithIgnoreDelegate(this, request);
				case AstTypes.TableName :
				    return new TableNameDelegate(this, request);
				case AstTypes.Tdpid :
				    return new TdpidDelegate(this, request);
				case AstTypes.TdpidPort :
				    return new TdpidPortDelegate(this, request);
				case AstTypes.TdpidValue :
				    return new TdpidValueDelegate(this, request);
				// Thru and ThruWithCharposOne are different node kinds with separate handlers, so
				// a change to one does not affect the other.
				case AstTypes.Thru :
				    return new ThruDelegate(this, request);
				case AstTypes.ThruWithCharposOne :
				    return new ThruWithCharposOneDelegate(this, request);
				case AstTypes.Unit :
				    return new UnitDelegate(this, request);
				
				
				// Kinds with the "Tpt" prefix. These include query, DML, schema and operator
				// nodes, each with its own handler type.
				case AstTypes.TptAdjustUnicode :
				    return new TptAdjustUnicodeDelegate(this, request);
				case AstTypes.TptApplyQuerySpec :
				    return new TptApplyQuerySpecDelegate(this, request);
				case AstTypes.TptApplyStatement :
				    return new TptApplyStatementDelegate(this, request);
				case AstTypes.TptApplyToOperator :
				    return new TptApplyToOperatorDelegate(this, request);
				case AstTypes.TptArraySupport :
				    return new TptArraySupportDelegate(this, request);
				case AstTypes.TptAsDeferred :
				    return new TptAsDeferredDelegate(this, request);
				case AstTypes.TptAttributeAssignment :
				    return new TptAttributeAssignmentDelegate(this, request);
				case AstTypes.TptAttributeAssignmentList :
				    return new TptAttributeAssignmentListDelegate(this, request);
				case AstTypes.TptAttributeDeclarationType :
				    return new TptAttributeDeclarationTypeDelegate(this, request);
				case AstTypes.TptBracketCount :
				    return new TptBracketCountDelegate(this, request);
				case AstTypes.TptCaseDmlExpr :
				    return new TptCaseDmlExprDelegate(this, request);
				case AstTypes.TptCaseValueExpr :
				    return new TptCaseValueExprDelegate(this, request);
				case AstTypes.TptCaseWhenElse :
				    return new TptCaseWhenElseDelegate(this, request);
				case AstTypes.TptCaseWhenThen :
				    return new TptCaseWhenThenDelegate(this, request);
				case AstTypes.TptCastNull :
				    return new TptCastNullDelegate(this, request);
				case AstTypes.TptColumnSpecification :
				    return new TptColumnSpecificationDelegate(this, request);
				case AstTypes.TptColumnSpecificationSequence :
				    return new TptColumnSpecificationSequenceDelegate(this, request);
				case AstTypes.TptConsumerOperatorSpec :
				    return new TptConsumerOperatorSpecDelegate(this, request);
				case AstTypes.TptDataConnector :
				    return new TptDataConnectorDelegate(this, request);
				case AstTypes.TptDdl :
				    return new TptDdlDelegate(this, request);
				case AstTypes.TptDefaultMacrocharset :
				    return new TptDefaultMacrocharsetDelegate(this, request);
				case AstTypes.TptDefineJob :
				    return new TptDefineJobDelegate(this, request);
				case AstTypes.TptDefineOperator :
				    return new TptDefineOperatorDelegate(this, request);
				case AstTypes.TptDefineSchema :
				    return new TptDefineSchemaDelegate(this, request);
				case AstTypes.TptDelimitedTableName :
				    return new TptDelimitedTableNameDelegate(this, request);
				case AstTypes.TptDelimitedTableOrSingleAccess :
				    return new TptDelimitedTableOrSingleAccessDelegate(this, request);
				case AstTypes.TptDescription :
				    return new TptDescriptionDelegate(this, request);
				case AstTypes.TptDmlExpression :
				    return new TptDmlExpressionDelegate(this, request);
				case AstTypes.TptDmlExprSequence :
				    return new TptDmlExprSequenceDelegate(this, request);
				case AstTypes.TptDmlGroup :
				    return new TptDmlGroupDelegate(this, request);
				case AstTypes.TptDmlMissingExtra :
				    return new TptDmlMissingExtraDelegate(this, request);
				case AstTypes.TptDmlOptions :
				    return new TptDmlOptionsDelegate(this, request);
				case AstTypes.TptDmlOptionsChoice :
				    return new TptDmlOptionsChoiceDelegate(this, request);
				case AstTypes.TptDmlSpecification :
				    return new TptDmlSpecificationDelegate(this, request);
				case AstTypes.TptDmlSpecSequence :
				    return new TptDmlSpecSequenceDelegate(this, request);
				case AstTypes.TptExecuteStatement :
				    return new TptExecuteStatementDelegate(this, request);
				case AstTypes.TptExpressionOrQuotedQuery :
				    return new TptExpressionOrQuotedQueryDelegate(this, request);
				case AstTypes.TptExternalName :
				    return new TptExternalNameDelegate(this, request);
				case AstTypes.TptFactor :
				    return new TptFactorDelegate(this, request);
				case AstTypes.TptFactorWithSign :
				    return new TptFactorWithSignDelegate(this, request);
				case AstTypes.TptFastExportOutmod :
				    return new TptFastExportOutmodDelegate(this, request);
				case AstTypes.TptFastloadInmod :
				    return new TptFastloadInmodDelegate(this, request);
				case AstTypes.TptFilterInputOutput :
				    return new TptFilterInputOutputDelegate(this, request);
				case AstTypes.TptFromSelect :
				    return new TptFromSelectDelegate(this, request);
				case AstTypes.TptFromTable :
				    return new TptFromTableDelegate(this, request);
				case AstTypes.TptFromTableOrSelect :
				    return new TptFromTableOrSelectDelegate(this, request);
				case AstTypes.TptGenericOperatorSpecification :
				    return new TptGenericOperatorSpecificationDelegate(this, request);
				case AstTypes.TptInsertFor :
				    return new TptInsertForDelegate(this, request);
				case AstTypes.TptInsertTableName :
				    return new TptInsertTableNameDelegate(this, request);
				case AstTypes.TptIntegerAttributeDeclaration :
				    return new TptIntegerAttributeDeclarationDelegate(this, request);
				case AstTypes.TptMacroCharsetOrDeffered :
				    return new TptMacroCharsetOrDefferedDelegate(this, request);
				case AstTypes.TptMarkIgnore :
				    return new TptMarkIgnoreDelegate(this, request);
				case AstTypes.TptMetadata :
				    return new TptMetadataDelegate(this, request);
				case AstTypes.TptMetadataOrUsingExtension :
				    return new TptMetadataOrUsingExtensionDelegate(this, request);
				case AstTypes.TptMultiloadInmod :
				    return new TptMultiloadInmodDelegate(this, request);
				case AstTypes.TptNullDatatype :
				    return new TptNullDatatypeDelegate(this, request);
				case AstTypes.TptNullPredicate :
				    return new TptNullPredicateDelegate(this, request);
				case AstTypes.TptNumericValueExpression :
				    return new TptNumericValueExpressionDelegate(this, request);
				case AstTypes.TptOfOperator :
				    return new TptOfOperatorDelegate(this, request);
				case AstTypes.TptOperatorSpecification :
				    return new TptOperatorSpecificationDelegate(this, request);
				case AstTypes.TptOperatorTypeWithSchema :
				    return new TptOperatorTypeWithSchemaDelegate(this, request);
				case AstTypes.TptOsCommand :
				    return new TptOsCommandDelegate(this, request);
				case AstTypes.TptOutputSchemaSpec :
				    return new TptOutputSchemaSpecDelegate(this, request);
				case AstTypes.TptParenthesizedDelimitedTableName :
				    return new TptParenthesizedDelimitedTableNameDelegate(this, request);
				case AstTypes.TptParenthesizedValueExpression :
				    return new TptParenthesizedValueExpressionDelegate(this, request);
				case AstTypes.TptProducerConsumerGenericOperator :
				    return new TptProducerConsumerGenericOperatorDelegate(this, request);
				case AstTypes.TptProducerOperatorName :
				    return new TptProducerOperatorNameDelegate(this, request);
				case AstTypes.TptProducerOperatorSpec :
				    return new TptProducerOperatorSpecDelegate(this, request);
				case AstTypes.TptProducerTemplateSpec :
				    return new TptProducerTemplateSpecDelegate(this, request);
				case AstTypes.TptQuerySpecification :
				    return new TptQuerySpecificationDelegate(this, request);
				case AstTypes.TptQuotedQuery :
				    return new TptQuotedQueryDelegate(this, request);
				case AstTypes.TptSchemaColumnSpecification :
				    return new TptSchemaColumnSpecificationDelegate(this, request);
				case AstTypes.TptSchemaElementList :
				    return new TptSchemaElementListDelegate(this, request);
				case AstTypes.TptSchemaOrOperator :
				    return new TptSchemaOrOperatorDelegate(this, request);
				case AstTypes.TptSchemaSpecification :
				    return new TptSchemaSpecificationDelegate(this, request);
				case AstTypes.TptSerializeOn :
				    return new TptSerializeOnDelegate(this, request);
				case AstTypes.TptSetJobVariable :
				    return new TptSetJobVariableDelegate(this, request);
				case AstTypes.TptSetJobVariableSequence :
				    return new TptSetJobVariableSequenceDelegate(this, request);
				case AstTypes.TptStandalone :
				    return new TptStandaloneDelegate(this, request);
				case AstTypes.TptStandardOperatorSpecification :
				    return new TptStandardOperatorSpecificationDelegate(this, request);
				case AstTypes.TptStandardOperatorTypes :
				    return new TptStandardOperatorTypesDelegate(this, request);
				case AstTypes.TptStep :
				    return new TptStepDelegate(this, request);
				case AstTypes.TptStepSequence :
				    return new TptStepSequenceDelegate(this, request);
				case AstTypes.TptStringConcatenation :
				    return new TptStringConcatenationDelegate(this, request);
				case AstTypes.TptStringExpression :
				    return new TptStringExpressionDelegate(this, request);
				case AstTypes.TptStringValueExprConcatenation :
				    return new TptStringValueExprConcatenationDelegate(this, request);
				case AstTypes.TptStringValueExpression :
				    return new TptStringValueExpressionDelegate(this, request);
				case AstTypes.TptStringValueExprWithSign :
				    return new TptStringValueExprWithSignDelegate(this, request);
				case AstTypes.TptUnionAll :
				    return new TptUnionAllDelegate(this, request);
				case AstTypes.TptUnit :
				    return new TptUnitDelegate(this, request);
				case AstTypes.TptUpdateStandalone :
				    return new TptUpdateStandaloneDelegate(this, request);
				case AstTypes.TptUseColumnNames :
				    return new TptUseColumnNamesDelegate(this, request);
				case AstTypes.TptUsingCharacter :
				    return new TptUsingCharacterDelegate(this, request);
				case AstTypes.TptUsingExtension :
				    return new TptUsingExtensionDelegate(this, request);
				case AstTypes.TptValueExpressionAs :
				    return new TptValueExpressionAsDelegate(this, request);
				case AstTypes.TptVarcharAttributeDeclaration :
				    return new TptVarcharAttributeDeclarationDelegate(this, request);
				case AstTypes.TptViaOperator :
				    return new TptViaOperatorDelegate(this, request);
				
				
				// Kinds with the "TPump" or "TP" prefix. TPImport is part of this group even
				// though its prefix is shorter.
				case AstTypes.TPumpExit :
				    return new TPumpExitDelegate(this, request);
				case AstTypes.TPumpMsg :
				    return new TPumpMsgDelegate(this, request);
				case AstTypes.TPumpName :
				    return new TPumpNameDelegate(this, request);
				case AstTypes.TPumpNotify :
				    return new TPumpNotifyDelegate(this, request);
				case AstTypes.TPumpNotifyKeyword :
				    return new TPumpNotifyKeywordDelegate(this, request);
				case AstTypes.TPumpNotifyMode :
				    return new TPumpNotifyModeDelegate(this, request);
				case AstTypes.TPumpText :
				    return new TPumpTextDelegate(this, request);
				case AstTypes.TPImport :
				    return new TPImportDelegate(this, request);
				case AstTypes.TPumpArraySupport :
				    return new TPumpArraySupportDelegate(this, request);
				case AstTypes.TPumpBeginLoad :
				    return new TPumpBeginLoadDelegate(this, request);
				case AstTypes.TPumpCheckpoint :
				    return new TPumpCheckpointDelegate(this, request);
				case AstTypes.TPumpDataEncryption :
				    return new TPumpDataEncryptionDelegate(this, request);
				case AstTypes.TPumpDmlLabel :
				    return new TPumpDmlLabelDelegate(this, request);
				case AstTypes.TPumpDmlLabelDoInsert :
				    return new TPumpDmlLabelDoInsertDelegate(this, request);
				case AstTypes.TPumpDmlLabelDuplicate :
				    return new TPumpDmlLabelDuplicateDelegate(this, request);
				case AstTypes.TPumpDmlLabelExtra :
				    return new TPumpDmlLabelExtraDelegate(this, request);
				case AstTypes.TPumpDmlLabelMarkIgnore :
				    return new TPumpDmlLabelMarkIgnoreDelegate(this, request);
				case AstTypes.TPumpDmlLabelMissing :
				    return new TPumpDmlLabelMissingDelegate(this, request);
				case AstTypes.TPumpDmlLabelPartition :
				    return new TPumpDmlLabelPartitionDelegate(this, request);
				case AstTypes.TPumpDmlLabelSerializeOn :
				    return new TPumpDmlLabelSerializeOnDelegate(this, request);
				case AstTypes.TPumpDmlLabelUse :
				    return new TPumpDmlLabelUseDelegate(this, request);
				case AstTypes.TPumpEndLoad :
				    return new TPumpEndLoadDelegate(this, request);
				case AstTypes.TPumpErrorTable :
				    return new TPumpErrorTableDelegate(this, request);
				case AstTypes.TPumpErrorTableErrCount :
				    return new TPumpErrorTableErrCountDelegate(this, request);
				case AstTypes.TPumpField :
				    return new TPumpFieldDelegate(this, request);
				case AstTypes.TPumpFieldStatement :
				    return new TPumpFieldStatementDelegate(this, request);
				case AstTypes.TPumpFiller :
				    return new TPumpFillerDelegate(this, request);
				case AstTypes.TPumpLatency :
				    return new TPumpLatencyDelegate(this, request);
				case AstTypes.TPumpLayout :
				    return new TPumpLayoutDelegate(this, request);
				case AstTypes.TPumpLogOff :
				    return new TPumpLogOffDelegate(this, request);
				case AstTypes.TPumpLogOn :
				    return new TPumpLogOnDelegate(this, request);
				case AstTypes.TPumpLogTable :
				    return new TPumpLogTableDelegate(this, request);
				case AstTypes.TPumpMacroDB :
				    return new TPumpMacroDBDelegate(this, request);
				case AstTypes.TPumpNoAtomicUpsert :
				    return new TPumpNoAtomicUpsertDelegate(this, request);
				case AstTypes.TPumpNoMonitor :
				    return new TPumpNoMonitorDelegate(this, request);
				case AstTypes.TPumpNullIf :
				    return new TPumpNullIfDelegate(this, request);
				case AstTypes.TPumpPack :
				    return new TPumpPackDelegate(this, request);
				case AstTypes.TPumpPackMaximum :
				    return new TPumpPackMaximumDelegate(this, request);
				case AstTypes.TPumpRate :
				    return new TPumpRateDelegate(this, request);
				case AstTypes.TPumpRetryTimes :
				    return new TPumpRetryTimesDelegate(this, request);
				case AstTypes.TPumpRobust :
				    return new TPumpRobustDelegate(this, request);
				case AstTypes.TPumpSerialize :
				    return new TPumpSerializeDelegate(this, request);
				case AstTypes.TPumpSleep :
				    return new TPumpSleepDelegate(this, request);
				case AstTypes.TPumpTenacity :
				    return new TPumpTenacityDelegate(this, request);
				// This case label is spelled "Tpump", unlike the "TPump" labels above. Labels are
				// matched by the constant's value, so the spelling only matters for finding the
				// case by name.
				case AstTypes.TpumpUnit :
				    return new TpumpUnitDelegate(this, request);
				}
				 // Control reaches this break only when the language extent matches but no inner
				 // case handles the node kind. It leaves the outer switch and falls through to the
				 // base lookup, so an unknown node kind here is handed on rather than rejected.
				 break;
			}
			// This is the single fallback for both misses: any other language extent, and any node
			// kind this extent does not handle. The base lookup decides what happens to those
			// requests, so this override only adds handlers and never removes any. Adding a case
			// above hides whatever the base lookup would return for that node kind in this extent.
			return base.CreateDelegate(languageExtent, astType, request);
		}
	}
}
