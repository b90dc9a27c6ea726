/*
 * Picks a newly built delegate object for a script AST node, based on a language extent and a node
 * type code. The outer switch tests only for extent value 2. For that extent, a nested switch on
 * astType chooses one delegate class per TdsConstants value and builds it from this provider and
 * the visitor request. Any other extent, or an extent-2 type with no case, goes to the base
 * provider's CreateDelegate with the same three arguments. Nothing here reads or stores state, so
 * each matched call makes a fresh instance, and the order of the cases never changes which one is
 * chosen.
 */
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
			// The outer switch has a case only for extent value 2 and no default label. Any other
			// value, say 1, matches nothing, skips the whole block and reaches the base call at
			// the end unchanged. To support another extent, add a sibling case here that ends in a
			// return or a break, because C# does not let one switch section fall into the next.
			switch(languageExtent)
			{
				// Everything this override builds depends on extent 2. In this section the inner
				// switch either returns a delegate or ends without a match. In the second case,
				// the break after the inner switch's closing brace passes the request on to the
				// base provider.
				case 2:
				// The inner switch on astType holds every node type this provider handles, laid
				// out in blocks separated by blank lines that mostly share a name prefix. Case
				// labels must be distinct compile-time constants, so two TdsConstants members with
				// the same value would stop the build instead of one hiding the other. Each
				// section returns at once, so the order of the blocks, and of the cases within
				// them, never changes which delegate is picked.
				switch (astType)
				{
					// The first block covers keyword and token node types. Each case passes this
					// provider and the untouched request to the constructor, so the delegate gets
					// a reference to the provider instance that made it. A new object is created
					// on every call, even when the same astType comes in twice.
					case TdsConstants._ActionsKeyword :
					    return new ActionsKeywordDelegate(this, request);
					case TdsConstants._AttrOrAttributesKeyword :
					    return new AttrOrAttributesKeywordDelegate(this, request);
					case TdsConstants._CharOrCharacterKeyword :
					    return new CharOrCharacterKeywordDelegate(this, request);
					// Example: with languageExtent 2 and astType equal to TdsConstants._Comma, the
					// outer case 2 matches and the inner switch lands here. It returns a new
					// CommaDelegate, and neither the trailing break nor the base call is reached.
					case TdsConstants._Comma :
					    return new CommaDelegate(this, request);
					case TdsConstants._ConsumerOrProducerKeyword :
					    return new ConsumerOrProducerKeywordDelegate(this, request);
					case TdsConstants._ExecExecuteKeyword :
					    return new ExecExecuteKeywordDelegate(this, request);
					case TdsConstants._FormatValuesKeywords :
					    return new FormatValuesKeywordsDelegate(this, request);
					case TdsConstants._ForThruKeyword :
					    return new ForThruKeywordDelegate(this, request);
					case TdsConstants._HoldFreeKeyword :
					    return new HoldFreeKeywordDelegate(this, request);
					// Only the astType value decides the class. Nothing in the request is
					// inspected at this point, so two identifier nodes always get separate
					// IdentDelegate instances whatever their content.
					case TdsConstants._Ident :
					    return new IdentDelegate(this, request);
					case TdsConstants._InsertUpdateKeyword :
					    return new InsertUpdateKeywordDelegate(this, request);
					// _Keyword sits beside many narrower keyword constants such as _OnOffKeywords
					// or _HoldFreeKeyword. A switch matches exactly one label, so a node whose
					// astType is one of the narrower constants never reaches KeywordDelegate
					// through this method.
					case TdsConstants._Keyword :
					    return new KeywordDelegate(this, request);
					case TdsConstants._LeadingOrTrailingKeyword :
					    return new LeadingOrTrailingKeywordDelegate(this, request);
					case TdsConstants._LeadingTrailingBothKeyword :
					    return new LeadingTrailingBothKeywordDelegate(this, request);
					// Literal maps to one class here. A longer name built on the same word, like
					// _LiteralExpr or _LiteralPunctuatorSequence further down, is a separate
					// constant with its own delegate and is not reached through this label.
					case TdsConstants._Literal :
					    return new LiteralDelegate(this, request);
					case TdsConstants._MarkIgnoreKeyword :
					    return new MarkIgnoreKeywordDelegate(this, request);
					case TdsConstants._MissingExtraKeyword :
					    return new MissingExtraKeywordDelegate(this, request);
					case TdsConstants._NlString :
					    return new NlStringDelegate(this, request);
					case TdsConstants._NullsOrBlanksKeyword :
					    return new NullsOrBlanksKeywordDelegate(this, request);
					case TdsConstants._OnOffKeywords :
					    return new OnOffKeywordsDelegate(this, request);
					// _Operator and _OperatorTypesKeyword are two labels. The general operator
					// node and the operator types keyword each get their own delegate class.
					case TdsConstants._Operator :
					    return new OperatorDelegate(this, request);
					case TdsConstants._OperatorTypesKeyword :
					    return new OperatorTypesKeywordDelegate(this, request);
					case TdsConstants._OptionalYesKeyword :
					    return new OptionalYesKeywordDelegate(this, request);
					// Punctuator has its own label and class, separate from the _Comma and
					// _SemiColon labels in the same block. A comma or semicolon node is dispatched
					// by its own constant and never reaches PunctuatorDelegate through this
					// method.
					case TdsConstants._Punctuator :
					    return new PunctuatorDelegate(this, request);
					// SemiColon is matched only by its own label. _StatementSColon further down is
					// a separate constant that returns StatementSColonDelegate instead.
					case TdsConstants._SemiColon :
					    return new SemiColonDelegate(this, request);
					case TdsConstants._UpdateDeleteKeyword :
					    return new UpdateDeleteKeywordDelegate(this, request);
					
					
				// This case and every case after it, up to the closing brace before the break,
				// still belong to the inner switch on astType despite the shallower indentation,
				// so they apply only when languageExtent is 2. This block holds the unprefixed
				// statement and command node types. Many are paired with a matching Parameters or
				// Parameter constant that gets its own delegate class.
				case TdsConstants._AutoKeyRetrieve :
				    return new AutoKeyRetrieveDelegate(this, request);
				case TdsConstants._BteqUnit :
				    return new BteqUnitDelegate(this, request);
				case TdsConstants._BTLogOn :
				    return new BTLogOnDelegate(this, request);
				case TdsConstants._Compile :
				    return new CompileDelegate(this, request);
				case TdsConstants._DecimalDigits :
				    return new DecimalDigitsDelegate(this, request);
				case TdsConstants._Defaults :
				    return new DefaultsDelegate(this, request);
				case TdsConstants._DeferCols :
				    return new DeferColsDelegate(this, request);
				case TdsConstants._DeferLimit :
				    return new DeferLimitDelegate(this, request);
				case TdsConstants._DeferTransOrDeferLimit :
				    return new DeferTransOrDeferLimitDelegate(this, request);
				case TdsConstants._Echoreq :
				    return new EchoreqDelegate(this, request);
				// An empty statement is still a node type with its own delegate. Dispatching it
				// here gives an EmptyStatDelegate rather than passing it to the base provider.
				case TdsConstants._EmptyStat :
				    return new EmptyStatDelegate(this, request);
				case TdsConstants._Encryption :
				    return new EncryptionDelegate(this, request);
				case TdsConstants._EnvVariableCall :
				    return new EnvVariableCallDelegate(this, request);
				case TdsConstants._ErroNoParameters :
				    return new ErroNoParametersDelegate(this, request);
				case TdsConstants._ErrorLevel :
				    return new ErrorLevelDelegate(this, request);
				case TdsConstants._ErrorOnDBSWarning :
				    return new ErrorOnDBSWarningDelegate(this, request);
				case TdsConstants._ErrorOut :
				    return new ErrorOutDelegate(this, request);
				// _ExecuteFile is separate from _ExecExecuteKeyword in the keyword block. The
				// statement node and the bare keyword node each get a different delegate class.
				case TdsConstants._ExecuteFile :
				    return new ExecuteFileDelegate(this, request);
				case TdsConstants._ExitOnDelay :
				    return new ExitOnDelayDelegate(this, request);
				case TdsConstants._ExitOnDelayOnParameter :
				    return new ExitOnDelayOnParameterDelegate(this, request);
				// _ExitOrQuit and _ExitOrQuitArguments are separate labels, so the statement node
				// and its argument node each get their own delegate. The same split repeats for
				// pairs such as _Notify and _NotifyParameter, or _Omit and _OmitParameters.
				case TdsConstants._ExitOrQuit :
				    return new ExitOrQuitDelegate(this, request);
				case TdsConstants._ExitOrQuitArguments :
				    return new ExitOrQuitArgumentsDelegate(this, request);
				case TdsConstants._ExportData :
				    return new ExportDataDelegate(this, request);
				case TdsConstants._ExportDif :
				    return new ExportDifDelegate(this, request);
				case TdsConstants._ExportEject :
				    return new ExportEjectDelegate(this, request);
				case TdsConstants._ExportFile :
				    return new ExportFileDelegate(this, request);
				case TdsConstants._ExportIndicData :
				    return new ExportIndicDataDelegate(this, request);
				case TdsConstants._ExportReport :
				    return new ExportReportDelegate(this, request);
				case TdsConstants._ExportReset :
				    return new ExportResetDelegate(this, request);
				case TdsConstants._ExportWithUserDefineName :
				    return new ExportWithUserDefineNameDelegate(this, request);
				case TdsConstants._FileOrDdName :
				    return new FileOrDdNameDelegate(this, request);
				case TdsConstants._FoldLine :
				    return new FoldLineDelegate(this, request);
				case TdsConstants._FoldLineParameters :
				    return new FoldLineParametersDelegate(this, request);
				case TdsConstants._Footing :
				    return new FootingDelegate(this, request);
				case TdsConstants._Format :
				    return new FormatDelegate(this, request);
				case TdsConstants._Formchar :
				    return new FormcharDelegate(this, request);
				case TdsConstants._Fullyear :
				    return new FullyearDelegate(this, request);
				case TdsConstants._Goto :
				    return new GotoDelegate(this, request);
				case TdsConstants._Hang :
				    return new HangDelegate(this, request);
				case TdsConstants._Heading :
				    return new HeadingDelegate(this, request);
				case TdsConstants._Help :
				    return new HelpDelegate(this, request);
				// _If here is a separate constant from _MLIf in the ML-prefixed block and from
				// _ContinueIf in the Common block. Through this method, each of these constants
				// maps only to its own class.
				case TdsConstants._If :
				    return new IfDelegate(this, request);
				case TdsConstants._ImportData :
				    return new ImportDataDelegate(this, request);
				case TdsConstants._ImportFile :
				    return new ImportFileDelegate(this, request);
				case TdsConstants._ImportIndicData :
				    return new ImportIndicDataDelegate(this, request);
				case TdsConstants._ImportReport :
				    return new ImportReportDelegate(this, request);
				case TdsConstants._ImportReset :
				    return new ImportResetDelegate(this, request);
				case TdsConstants._ImportVartext :
				    return new ImportVartextDelegate(this, request);
				case TdsConstants._IndicatorMode :
				    return new IndicatorModeDelegate(this, request);
				case TdsConstants._IndicData :
				    return new IndicDataDelegate(this, request);
				case TdsConstants._KeywordOrNumber :
				    return new KeywordOrNumberDelegate(this, request);
				case TdsConstants._KeywordWithNumericValue :
				    return new KeywordWithNumericValueDelegate(this, request);
				// _Label and _Goto both map to plain, unprefixed delegates. This method does not
				// link the two; it only builds whichever one the astType names.
				case TdsConstants._Label :
				    return new LabelDelegate(this, request);
				case TdsConstants._LargeDataMode :
				    return new LargeDataModeDelegate(this, request);
				case TdsConstants._Limit :
				    return new LimitDelegate(this, request);
				case TdsConstants._LiteralPunctuatorSequence :
				    return new LiteralPunctuatorSequenceDelegate(this, request);
				case TdsConstants._Logdata :
				    return new LogdataDelegate(this, request);
				case TdsConstants._Logmech :
				    return new LogmechDelegate(this, request);
				case TdsConstants._LogOff :
				    return new LogOffDelegate(this, request);
				case TdsConstants._LogonPrompt :
				    return new LogonPromptDelegate(this, request);
				case TdsConstants._MaxError :
				    return new MaxErrorDelegate(this, request);
				case TdsConstants._MaxReqTimeParameter :
				    return new MaxReqTimeParameterDelegate(this, request);
				case TdsConstants._MessageOut :
				    return new MessageOutDelegate(this, request);
				case TdsConstants._Notify :
				    return new NotifyDelegate(this, request);
				case TdsConstants._NotifyParameter :
				    return new NotifyParameterDelegate(this, request);
				case TdsConstants._Null :
				    return new NullDelegate(this, request);
				case TdsConstants._Omit :
				    return new OmitDelegate(this, request);
				case TdsConstants._OmitParameters :
				    return new OmitParametersDelegate(this, request);
				case TdsConstants._OnParameters :
				    return new OnParametersDelegate(this, request);
				case TdsConstants._Os :
				    return new OsDelegate(this, request);
				case TdsConstants._Pack :
				    return new PackDelegate(this, request);
				case TdsConstants._PageBreak :
				    return new PageBreakDelegate(this, request);
				// _PageBreak and _PageBreakParameters follow the statement-plus-parameters
				// pattern. Asking for the parameters node type returns
				// PageBreakParametersDelegate, not the statement's delegate.
				case TdsConstants._PageBreakParameters :
				    return new PageBreakParametersDelegate(this, request);
				case TdsConstants._PageLength :
				    return new PageLengthDelegate(this, request);
				case TdsConstants._Quiet :
				    return new QuietDelegate(this, request);
				case TdsConstants._RCParameter :
				    return new RCParameterDelegate(this, request);
				case TdsConstants._RecordLength :
				    return new RecordLengthDelegate(this, request);
				case TdsConstants._RecordMode :
				    return new RecordModeDelegate(this, request);
				case TdsConstants._Remark :
				    return new RemarkDelegate(this, request);
				case TdsConstants._Repeat :
				    return new RepeatDelegate(this, request);
				case TdsConstants._RepeatPrevious :
				    return new RepeatPreviousDelegate(this, request);
				case TdsConstants._RepeatStop :
				    return new RepeatStopDelegate(this, request);
				case TdsConstants._ReportAlign :
				    return new ReportAlignDelegate(this, request);
				case TdsConstants._RetCancel :
				    return new RetCancelDelegate(this, request);
				case TdsConstants._RetLimit :
				    return new RetLimitDelegate(this, request);
				case TdsConstants._RetLimitParameter :
				    return new RetLimitParameterDelegate(this, request);
				case TdsConstants._Retry :
				    return new RetryDelegate(this, request);
				case TdsConstants._RTitle :
				    return new RTitleDelegate(this, request);
				case TdsConstants._Run :
				    return new RunDelegate(this, request);
				case TdsConstants._Separator :
				    return new SeparatorDelegate(this, request);
				case TdsConstants._SessionCharset :
				    return new SessionCharsetDelegate(this, request);
				case TdsConstants._SessionRespbuflen :
				    return new SessionRespbuflenDelegate(this, request);
				// Several concepts appear once per prefix block, for example _Sessions here and
				// _FLSessions and _MLSessions further down. They are distinct constants, so a node
				// with one of them is dispatched only to its own class and never to a similarly
				// named class from another block.
				case TdsConstants._Sessions :
				    return new SessionsDelegate(this, request);
				case TdsConstants._SessionSqlflag :
				    return new SessionSqlflagDelegate(this, request);
				case TdsConstants._SessionTransaction :
				    return new SessionTransactionDelegate(this, request);
				case TdsConstants._SessionTworespbufs :
				    return new SessionTworespbufsDelegate(this, request);
				case TdsConstants._SetVariable :
				    return new SetVariableDelegate(this, request);
				case TdsConstants._Severity :
				    return new SeverityDelegate(this, request);
				case TdsConstants._SeverityParameter :
				    return new SeverityParameterDelegate(this, request);
				case TdsConstants._SeveritySequence :
				    return new SeveritySequenceDelegate(this, request);
				case TdsConstants._Show :
				    return new ShowDelegate(this, request);
				case TdsConstants._ShowControls :
				    return new ShowControlsDelegate(this, request);
				case TdsConstants._ShowErrorMap :
				    return new ShowErrorMapDelegate(this, request);
				case TdsConstants._ShowVersions :
				    return new ShowVersionsDelegate(this, request);
				case TdsConstants._SideTitles :
				    return new SideTitlesDelegate(this, request);
				case TdsConstants._SideTitlesParameters :
				    return new SideTitlesParametersDelegate(this, request);
				case TdsConstants._Skip :
				    return new SkipDelegate(this, request);
				case TdsConstants._SkipDouble :
				    return new SkipDoubleDelegate(this, request);
				case TdsConstants._SkipDoubleParameters :
				    return new SkipDoubleParametersDelegate(this, request);
				case TdsConstants._SkipLine :
				    return new SkipLineDelegate(this, request);
				case TdsConstants._SkipLineParameters :
				    return new SkipLineParametersDelegate(this, request);
				case TdsConstants._StatementIndependence :
				    return new StatementIndependenceDelegate(this, request);
				case TdsConstants._StatementSColon :
				    return new StatementSColonDelegate(this, request);
				case TdsConstants._Suppress :
				    return new SuppressDelegate(this, request);
				case TdsConstants._SuppressParameters :
				    return new SuppressParametersDelegate(this, request);
				case TdsConstants._Tdp :
				    return new TdpDelegate(this, request);
				case TdsConstants._Timemsg :
				    return new TimemsgDelegate(this, request);
				case TdsConstants._TitleDashes :
				    return new TitleDashesDelegate(this, request);
				case TdsConstants._TitleDashesParameters :
				    return new TitleDashesParametersDelegate(this, request);
				case TdsConstants._Titles :
				    return new TitlesDelegate(this, request);
				case TdsConstants._Tmsmmsg :
				    return new TmsmmsgDelegate(this, request);
				case TdsConstants._TotCols :
				    return new TotColsDelegate(this, request);
				case TdsConstants._TrimTrailingSpaces :
				    return new TrimTrailingSpacesDelegate(this, request);
				case TdsConstants._Tso :
				    return new TsoDelegate(this, request);
				case TdsConstants._UnderLine :
				    return new UnderLineDelegate(this, request);
				case TdsConstants._UnderLineParameters :
				    return new UnderLineParametersDelegate(this, request);
				case TdsConstants._Width :
				    return new WidthDelegate(this, request);
				case TdsConstants._WithParameter :
				    return new WithParameterDelegate(this, request);
				// _Whitespace closes the unprefixed block. A whitespace node type that reaches
				// this method with extent 2 gets a delegate like any other node.
				case TdsConstants._Whitespace :
				    return new WhitespaceDelegate(this, request);
				
				
				// The Common block gathers node types whose names start with Common. It also holds
				// a few unprefixed ones, such as _ContinueIf, _DmlDuplicate, _FieldDrop and
				// _UsingPipeParameter. The grouping is only layout: moving a case to another block
				// has no effect on dispatch.
				case TdsConstants._CommonDataEncryption :
				    return new CommonDataEncryptionDelegate(this, request);
				case TdsConstants._CommonFiller :
				    return new CommonFillerDelegate(this, request);
				// _CommonImport is followed by a long family of _CommonImport constants for its
				// clauses and format options, each with its own label. A new clause kind needs
				// both a TdsConstants member and a case here; otherwise it goes to the base
				// provider.
				case TdsConstants._CommonImport :
				    return new CommonImportDelegate(this, request);
				case TdsConstants._CommonImportApply :
				    return new CommonImportApplyDelegate(this, request);
				case TdsConstants._CommonImportFormat :
				    return new CommonImportFormatDelegate(this, request);
				case TdsConstants._CommonImportFormatDisplay :
				    return new CommonImportFormatDisplayDelegate(this, request);
				case TdsConstants._CommonImportFormatExpr :
				    return new CommonImportFormatExprDelegate(this, request);
				case TdsConstants._CommonImportFormatNonVartext :
				    return new CommonImportFormatNonVartextDelegate(this, request);
				case TdsConstants._CommonImportFormatNoStop :
				    return new CommonImportFormatNoStopDelegate(this, request);
				case TdsConstants._CommonImportFormatQuote :
				    return new CommonImportFormatQuoteDelegate(this, request);
				case TdsConstants._CommonImportFormatText :
				    return new CommonImportFormatTextDelegate(this, request);
				case TdsConstants._CommonImportFormatTrim :
				    return new CommonImportFormatTrimDelegate(this, request);
				case TdsConstants._CommonImportFormatVartext :
				    return new CommonImportFormatVartextDelegate(this, request);
				case TdsConstants._CommonImportForThru :
				    return new CommonImportForThruDelegate(this, request);
				case TdsConstants._CommonImportFrom :
				    return new CommonImportFromDelegate(this, request);
				case TdsConstants._CommonImportHoldFree :
				    return new CommonImportHoldFreeDelegate(this, request);
				case TdsConstants._CommonImportInFile :
				    return new CommonImportInFileDelegate(this, request);
				case TdsConstants._CommonImportInMod :
				    return new CommonImportInModDelegate(this, request);
				case TdsConstants._CommonImportLayoutName :
				    return new CommonImportLayoutNameDelegate(this, request);
				// _CommonLogOff and _CommonLogOn are separate from the unprefixed _LogOff and from
				// the FL-, ML- and TPump-prefixed log-on and log-off constants. Each label returns
				// only its own delegate class.
				case TdsConstants._CommonLogOff :
				    return new CommonLogOffDelegate(this, request);
				case TdsConstants._CommonLogOn :
				    return new CommonLogOnDelegate(this, request);
				case TdsConstants._CommonLogTable :
				    return new CommonLogTableDelegate(this, request);
				case TdsConstants._CommonMacrocharset :
				    return new CommonMacrocharsetDelegate(this, request);
				case TdsConstants._CommonQuoteNo :
				    return new CommonQuoteNoDelegate(this, request);
				case TdsConstants._CommonQuoteOptionalYes :
				    return new CommonQuoteOptionalYesDelegate(this, request);
				case TdsConstants._CommonSleep :
				    return new CommonSleepDelegate(this, request);
				case TdsConstants._CommonTenacity :
				    return new CommonTenacityDelegate(this, request);
				case TdsConstants._CommonTrimLeadingTrailingBoth :
				    return new CommonTrimLeadingTrailingBothDelegate(this, request);
				case TdsConstants._CommonTrimNone :
				    return new CommonTrimNoneDelegate(this, request);
				case TdsConstants._ContinueIf :
				    return new ContinueIfDelegate(this, request);
				case TdsConstants._ContinueIfOrIndicators :
				    return new ContinueIfOrIndicatorsDelegate(this, request);
				case TdsConstants._DmlDuplicate :
				    return new DmlDuplicateDelegate(this, request);
				case TdsConstants._FieldDrop :
				    return new FieldDropDelegate(this, request);
				case TdsConstants._UsingPipeParameter :
				    return new UsingPipeParameterDelegate(this, request);
				
				
				// The StatusCode block has five labels, each returning the class with the same
				// name plus Delegate. A status code node type with no label here goes to the base
				// provider.
				case TdsConstants._ActivityCountStatusCode :
				    return new ActivityCountStatusCodeDelegate(this, request);
				case TdsConstants._ErrorCodeStatusCode :
				    return new ErrorCodeStatusCodeDelegate(this, request);
				case TdsConstants._ErrorLevelStatusCode :
				    return new ErrorLevelStatusCodeDelegate(this, request);
				case TdsConstants._SystemReturnStatusCode :
				    return new SystemReturnStatusCodeDelegate(this, request);
				case TdsConstants._WarningStatusCode :
				    return new WarningStatusCodeDelegate(this, request);
				
				
				// The expression block covers operations, literal expressions, value lists and
				// single access nodes. _BinaryOperation, _LogicalOperation and
				// _ParentizedOperation are separate labels, so the kind of operation is fixed by
				// the astType the caller supplies, not worked out by this method.
				case TdsConstants._BinaryOperation :
				    return new BinaryOperationDelegate(this, request);
				case TdsConstants._ExpressionValues :
				    return new ExpressionValuesDelegate(this, request);
				case TdsConstants._LiteralExpr :
				    return new LiteralExprDelegate(this, request);
				case TdsConstants._LogicalOperation :
				    return new LogicalOperationDelegate(this, request);
				// _LogicalOperationPart is matched separately from _LogicalOperation, so the whole
				// operation node and each part node get different delegate classes.
				case TdsConstants._LogicalOperationPart :
				    return new LogicalOperationPartDelegate(this, request);
				case TdsConstants._ParentizedOperation :
				    return new ParentizedOperationDelegate(this, request);
				case TdsConstants._SingleAccess :
				    return new SingleAccessDelegate(this, request);
				
				
				// The FE- and FL-prefixed option block follows. As elsewhere, each label is a
				// constant equality test, and the prefix only matches the class name returned.
				case TdsConstants._FEExportFormatOption :
				    return new FEExportFormatOptionDelegate(this, request);
				case TdsConstants._FEExportModeOption :
				    return new FEExportModeOptionDelegate(this, request);
				case TdsConstants._FEExportOutfile :
				    return new FEExportOutfileDelegate(this, request);
				case TdsConstants._FLDisplayErrorsSetRecordOption :
				    return new FLDisplayErrorsSetRecordOptionDelegate(this, request);
				case TdsConstants._FLNoStopSetRecordOption :
				    return new FLNoStopSetRecordOptionDelegate(this, request);
				case TdsConstants._FLQuoteSetRecordKeyword :
				    return new FLQuoteSetRecordKeywordDelegate(this, request);
				case TdsConstants._FLQuoteSetRecordOption :
				    return new FLQuoteSetRecordOptionDelegate(this, request);
				// _FLSetRecord and _FLSetRecordKeyword are separate labels, as are the Quote and
				// Trim keyword-and-option pairs around them. A keyword node and the option node
				// attached to it never share a delegate class.
				case TdsConstants._FLSetRecord :
				    return new FLSetRecordDelegate(this, request);
				case TdsConstants._FLSetRecordKeyword :
				    return new FLSetRecordKeywordDelegate(this, request);
				case TdsConstants._FLTrimSetRecordKeyword :
				    return new FLTrimSetRecordKeywordDelegate(this, request);
				case TdsConstants._FLTrimSetRecordOption :
				    return new FLTrimSetRecordOptionDelegate(this, request);
				
				
				// This block holds the FL-prefixed statements, together with _Acctid,
				// _HeadingOrHeadKeywords and _OutDirOrSSystemKeywords. Those three lack the prefix
				// but sit in the same block, and their placement has no effect on matching.
				case TdsConstants._Acctid :
				    return new AcctidDelegate(this, request);
				case TdsConstants._FLAxsmod :
				    return new FLAxsmodDelegate(this, request);
				case TdsConstants._FLBeginLoading :
				    return new FLBeginLoadingDelegate(this, request);
				case TdsConstants._FLCheckPoint :
				    return new FLCheckPointDelegate(this, request);
				case TdsConstants._FLCheckPointOrIndicators :
				    return new FLCheckPointOrIndicatorsDelegate(this, request);
				case TdsConstants._FLClear :
				    return new FLClearDelegate(this, request);
				case TdsConstants._FLCommaNullIf :
				    return new FLCommaNullIfDelegate(this, request);
				case TdsConstants._FLDataEncryption :
				    return new FLDataEncryptionDelegate(this, request);
				case TdsConstants._FLDateForm :
				    return new FLDateFormDelegate(this, request);
				case TdsConstants._FLDateFormKeyword :
				    return new FLDateFormKeywordDelegate(this, request);
				case TdsConstants._FLDefineKeyword :
				    return new FLDefineKeywordDelegate(this, request);
				case TdsConstants._FLDefineStatement :
				    return new FLDefineStatementDelegate(this, request);
				case TdsConstants._FLDelimiterOrLiteral :
				    return new FLDelimiterOrLiteralDelegate(this, request);
				case TdsConstants._FLEndLoading :
				    return new FLEndLoadingDelegate(this, request);
				case TdsConstants._FLErrLimit :
				    return new FLErrLimitDelegate(this, request);
				case TdsConstants._FLExit :
				    return new FLExitDelegate(this, request);
				case TdsConstants._FLExitKeyword :
				    return new FLExitKeywordDelegate(this, request);
				case TdsConstants._FLFieldName :
				    return new FLFieldNameDelegate(this, request);
				case TdsConstants._FLFieldNameSequence :
				    return new FLFieldNameSequenceDelegate(this, request);
				case TdsConstants._FLFileDDnameAssign :
				    return new FLFileDDnameAssignDelegate(this, request);
				case TdsConstants._FLFileDDnameKeywords :
				    return new FLFileDDnameKeywordsDelegate(this, request);
				case TdsConstants._FLHelp :
				    return new FLHelpDelegate(this, request);
				case TdsConstants._FLHelpTable :
				    return new FLHelpTableDelegate(this, request);
				case TdsConstants._FLHighOrMediumKeyword :
				    return new FLHighOrMediumKeywordDelegate(this, request);
				case TdsConstants._FLINMODAssign :
				    return new FLINMODAssignDelegate(this, request);
				case TdsConstants._FLLogData :
				    return new FLLogDataDelegate(this, request);
				case TdsConstants._FLLogMech :
				    return new FLLogMechDelegate(this, request);
				case TdsConstants._FLLogOffOrQuit :
				    return new FLLogOffOrQuitDelegate(this, request);
				case TdsConstants._FLLogOn :
				    return new FLLogOnDelegate(this, request);
				case TdsConstants._FLLogOffOrQuitKeyword :
				    return new FLLogOffOrQuitKeywordDelegate(this, request);
				case TdsConstants._FLMsg :
				    return new FLMsgDelegate(this, request);
				case TdsConstants._FLMsgKeyword :
				    return new FLMsgKeywordDelegate(this, request);
				case TdsConstants._FLNotify :
				    return new FLNotifyDelegate(this, request);
				case TdsConstants._FLNotifyHighOrMedium :
				    return new FLNotifyHighOrMediumDelegate(this, request);
				case TdsConstants._FLNotifyLow :
				    return new FLNotifyLowDelegate(this, request);
				// _FloadUnit has a lower-case l after the F, unlike the FL prefix of the cases
				// around it. The label and the class name match each other exactly, so renaming
				// one means renaming both.
				case TdsConstants._FloadUnit :
				    return new FloadUnitDelegate(this, request);
				case TdsConstants._FLOs :
				    return new FLOsDelegate(this, request);
				case TdsConstants._FLQueue :
				    return new FLQueueDelegate(this, request);
				case TdsConstants._FLRecordStatement :
				    return new FLRecordStatementDelegate(this, request);
				case TdsConstants._FLRecordThruEndNumber :
				    return new FLRecordThruEndNumberDelegate(this, request);
				case TdsConstants._FLRun :
				    return new FLRunDelegate(this, request);
				// Example: with extent 2 and astType equal to TdsConstants._FLSessions, this label
				// returns a new FLSessionsDelegate. The same extent with _Sessions returns
				// SessionsDelegate from the unprefixed block, and with _MLSessions it returns
				// MLSessionsDelegate, although all three names end in Sessions.
				case TdsConstants._FLSessions :
				    return new FLSessionsDelegate(this, request);
				case TdsConstants._FLSessionsMin :
				    return new FLSessionsMinDelegate(this, request);
				case TdsConstants._FLSetSessionCharset :
				    return new FLSetSessionCharsetDelegate(this, request);
				case TdsConstants._FLShowStatement :
				    return new FLShowStatementDelegate(this, request);
				case TdsConstants._FLShowVersionKeywords :
				    return new FLShowVersionKeywordsDelegate(this, request);
				case TdsConstants._FLShowVersionStatement :
				    return new FLShowVersionStatementDelegate(this, request);
				case TdsConstants._FLSleep :
				    return new FLSleepDelegate(this, request);
				case TdsConstants._FLTenacity :
				    return new FLTenacityDelegate(this, request);
				case TdsConstants._FLText :
				    return new FLTextDelegate(this, request);
				case TdsConstants._HeadingOrHeadKeywords :
				    return new HeadingOrHeadKeywordsDelegate(this, request);
				case TdsConstants._OutDirOrSSystemKeywords :
				    return new OutDirOrSSystemKeywordsDelegate(this, request);
				
				
				// The ML-prefixed block starts with the conditional node types. _MLIf,
				// _MLIfCommand, _MLElse, _MLElseCommand and _MLEndIfCommand are five separate
				// labels, so each piece of a conditional is a node type with its own delegate.
				case TdsConstants._MLElse :
				    return new MLElseDelegate(this, request);
				case TdsConstants._MLElseCommand :
				    return new MLElseCommandDelegate(this, request);
				case TdsConstants._MLEndIfCommand :
				    return new MLEndIfCommandDelegate(this, request);
				case TdsConstants._MLIf :
				    return new MLIfDelegate(this, request);
				case TdsConstants._MLIfCommand :
				    return new MLIfCommandDelegate(this, request);
				// _MLStatementSequence is listed among the conditional types. A sequence node gets
				// a delegate of its own, separate from the delegates chosen for the statement
				// types it groups.
				case TdsConstants._MLStatementSequence :
				    return new MLStatementSequenceDelegate(this, request);
				case TdsConstants._MLAccept :
				    return new MLAcceptDelegate(this, request);
				case TdsConstants._MLAcceptEnvironment :
				    return new MLAcceptEnvironmentDelegate(this, request);
				case TdsConstants._MLAcceptFile :
				    return new MLAcceptFileDelegate(this, request);
				case TdsConstants._MLAmpCheck :
				    return new MLAmpCheckDelegate(this, request);
				case TdsConstants._MLAmpCheckKeyword :
				    return new MLAmpCheckKeywordDelegate(this, request);
				case TdsConstants._MLAxsmod :
				    return new MLAxsmodDelegate(this, request);
				case TdsConstants._MLBeginDeleteMLoad :
				    return new MLBeginDeleteMLoadDelegate(this, request);
				case TdsConstants._MLBeginMLoad :
				    return new MLBeginMLoadDelegate(this, request);
				case TdsConstants._MLCheckpoint :
				    return new MLCheckpointDelegate(this, request);
				case TdsConstants._MLDataEncryption :
				    return new MLDataEncryptionDelegate(this, request);
				case TdsConstants._MLDateForm :
				    return new MLDateFormDelegate(this, request);
				case TdsConstants._MLDateFormKeyword :
				    return new MLDateFormKeywordDelegate(this, request);
				case TdsConstants._MLDisplay :
				    return new MLDisplayDelegate(this, request);
				// _MLDmlLabel and its suffixed variants (DoInsert, MarkIgnore and Missing) each
				// map to their own class. The TPump-prefixed block below splits _TPumpDmlLabel the
				// same way, into more variants.
				case TdsConstants._MLDmlLabel :
				    return new MLDmlLabelDelegate(this, request);
				case TdsConstants._MLDmlLabelDoInsert :
				    return new MLDmlLabelDoInsertDelegate(this, request);
				case TdsConstants._MLDmlLabelMarkIgnore :
				    return new MLDmlLabelMarkIgnoreDelegate(this, request);
				case TdsConstants._MLDmlLabelMissing :
				    return new MLDmlLabelMissingDelegate(this, request);
				case TdsConstants._MLEchoOptions :
				    return new MLEchoOptionsDelegate(this, request);
				case TdsConstants._MLEndMload :
				    return new MLEndMloadDelegate(this, request);
				case TdsConstants._MLEnvironmentKeyword :
				    return new MLEnvironmentKeywordDelegate(this, request);
				case TdsConstants._MLEoc :
				    return new MLEocDelegate(this, request);
				case TdsConstants._MLErrLimit :
				    return new MLErrLimitDelegate(this, request);
				case TdsConstants._MLErrorTables :
				    return new MLErrorTablesDelegate(this, request);
				case TdsConstants._MLErrorTablesNames :
				    return new MLErrorTablesNamesDelegate(this, request);
				case TdsConstants._MLExit :
				    return new MLExitDelegate(this, request);
				case TdsConstants._MLField :
				    return new MLFieldDelegate(this, request);
				case TdsConstants._MLFieldStatement :
				    return new MLFieldStatementDelegate(this, request);
				case TdsConstants._MLFiller :
				    return new MLFillerDelegate(this, request);
				case TdsConstants._MLHighOrMediumKeyword :
				    return new MLHighOrMediumKeywordDelegate(this, request);
				case TdsConstants._MLImport :
				    return new MLImportDelegate(this, request);
				case TdsConstants._MLLayout :
				    return new MLLayoutDelegate(this, request);
				case TdsConstants._MLLeadingOrTrailing :
				    return new MLLeadingOrTrailingDelegate(this, request);
				case TdsConstants._MLLogData :
				    return new MLLogDataDelegate(this, request);
				case TdsConstants._MLLogMech :
				    return new MLLogMechDelegate(this, request);
				case TdsConstants._MLLogOff :
				    return new MLLogOffDelegate(this, request);
				case TdsConstants._MLLogOn :
				    return new MLLogOnDelegate(this, request);
				case TdsConstants._MLLogTable :
				    return new MLLogTableDelegate(this, request);
				case TdsConstants._MLMsg :
				    return new MLMsgDelegate(this, request);
				case TdsConstants._MLMsgKeyword :
				    return new MLMsgKeywordDelegate(this, request);
				case TdsConstants._MLNotify :
				    return new MLNotifyDelegate(this, request);
				case TdsConstants._MLNotifyHighOrMedium :
				    return new MLNotifyHighOrMediumDelegate(this, request);
				case TdsConstants._MLNotifyLow :
				    return new MLNotifyLowDelegate(this, request);
				case TdsConstants._MLNullIfExpression :
				    return new MLNullIfExpressionDelegate(this, request);
				case TdsConstants._MLNullsOrBlanks :
				    return new MLNullsOrBlanksDelegate(this, request);
				// _MloadUnit drops the upper-case L of the ML prefix, as _FloadUnit does in the FL
				// block. The label and the class name still match exactly.
				case TdsConstants._MloadUnit :
				    return new MloadUnitDelegate(this, request);
				case TdsConstants._MLPauseAcquisition :
				    return new MLPauseAcquisitionDelegate(this, request);
				case TdsConstants._MLQueue :
				    return new MLQueueDelegate(this, request);
				case TdsConstants._MLQuit :
				    return new MLQuitDelegate(this, request);
				case TdsConstants._MLReleaseMLoad :
				    return new MLReleaseMLoadDelegate(this, request);
				case TdsConstants._MLRouteMessages :
				    return new MLRouteMessagesDelegate(this, request);
				case TdsConstants._MLSessions :
				    return new MLSessionsDelegate(this, request);
				case TdsConstants._MLSessionsMin :
				    return new MLSessionsMinDelegate(this, request);
				case TdsConstants._MLSetVariableConcatenation :
				    return new MLSetVariableConcatenationDelegate(this, request);
				case TdsConstants._MLSleep :
				    return new MLSleepDelegate(this, request);
				case TdsConstants._MLSystem :
				    return new MLSystemDelegate(this, request);
				case TdsConstants._MLTable :
				    return new MLTableDelegate(this, request);
				case TdsConstants._MLTableWait :
				    return new MLTableWaitDelegate(this, request);
				case TdsConstants._MLTenacity :
				    return new MLTenacityDelegate(this, request);
				case TdsConstants._MLText :
				    return new MLTextDelegate(this, request);
				case TdsConstants._MLToFile :
				    return new MLToFileDelegate(this, request);
				case TdsConstants._MLToFileEchoOptions :
				    return new MLToFileEchoOptionsDelegate(this, request);
				case TdsConstants._MLVariableConcatenation :
				    return new MLVariableConcatenationDelegate(this, request);
				case TdsConstants._MLVariableKeyword :
				    return new MLVariableKeywordDelegate(this, request);
				case TdsConstants._MLVersion :
				    return new MLVersionDelegate(this, request);
				case TdsConstants._MLWorkTables :
				    return new MLWorkTablesDelegate(this, request);
				
				
				// _Position and _Star form a two-case block of their own. With extent 2, either
				// value returns its matching delegate, and nothing else in this method refers to
				// them.
				case TdsConstants._Position :
				    return new PositionDelegate(this, request);
				case TdsConstants._Star :
				    return new StarDelegate(this, request);
				
				
				// This unprefixed block holds shared building blocks such as names, paths, data
				// types, expression lists and the tdpid parts. _Tdpid, _TdpidPort and _TdpidValue
				// are three labels, so the tdpid node and its port and value nodes each get a
				// different delegate.
				case TdsConstants._Concatenation :
				    return new ConcatenationDelegate(this, request);
				case TdsConstants._DataType :
				    return new DataTypeDelegate(this, request);
				case TdsConstants._DBNameDot :
				    return new DBNameDotDelegate(this, request);
				case TdsConstants._ExitKeyword :
				    return new ExitKeywordDelegate(this, request);
				case TdsConstants._ExpressionList :
				    return new ExpressionListDelegate(this, request);
				case TdsConstants._Ignore :
				    return new IgnoreDelegate(this, request);
				case TdsConstants._LiteralHeadingArgument :
				    return new LiteralHeadingArgumentDelegate(this, request);
				case TdsConstants._NameSequence :
				    return new NameSequenceDelegate(this, request);
				case TdsConstants._OnOffArgument :
				    return new OnOffArgumentDelegate(this, request);
				case TdsConstants._ParenthesizedNameSequence :
				    return new ParenthesizedNameSequenceDelegate(this, request);
				case TdsConstants._Path :
				    return new PathDelegate(this, request);
				case TdsConstants._RunWithIgnore :
				    return new RunWithIgnoreDelegate(this, request);
				case TdsConstants._TableName :
				    return new TableNameDelegate(this, request);
				case TdsConstants._Tdpid :
				    return new TdpidDelegate(this, request);
				case TdsConstants._TdpidPort :
				    return new TdpidPortDelegate(this, request);
				case TdsConstants._TdpidValue :
				    return new TdpidValueDelegate(this, request);
				// _Thru and _ThruWithCharposOne are separate constants. The caller chooses between
				// the two forms by the astType it passes; nothing is checked here to tell them
				// apart.
				case TdsConstants._Thru :
				    return new ThruDelegate(this, request);
				case TdsConstants._ThruWithCharposOne :
				    return new ThruWithCharposOneDelegate(this, request);
				case TdsConstants._Unit :
				    return new UnitDelegate(this, request);
				
				
				// The Tpt-prefixed block is the largest. Each label is still a plain equality test
				// on astType, so the block's length has no bearing on which case wins.
				case TdsConstants._TptAdjustUnicode :
				    return new TptAdjustUnicodeDelegate(this, request);
				case TdsConstants._TptApplyQuerySpec :
				    return new TptApplyQuerySpecDelegate(this, request);
				case TdsConstants._TptApplyStatement :
				    return new TptApplyStatementDelegate(this, request);
				case TdsConstants._TptApplyToOperator :
				    return new TptApplyToOperatorDelegate(this, request);
				case TdsConstants._TptArraySupport :
				    return new TptArraySupportDelegate(this, request);
				case TdsConstants._TptAsDeferred :
				    return new TptAsDeferredDelegate(this, request);
				case TdsConstants._TptAttributeAssignment :
				    return new TptAttributeAssignmentDelegate(this, request);
				case TdsConstants._TptAttributeAssignmentList :
				    return new TptAttributeAssignmentListDelegate(this, request);
				case TdsConstants._TptAttributeDeclarationType :
				    return new TptAttributeDeclarationTypeDelegate(this, request);
				case TdsConstants._TptBracketCount :
				    return new TptBracketCountDelegate(this, request);
				case TdsConstants._TptCaseDmlExpr :
				    return new TptCaseDmlExprDelegate(this, request);
				case TdsConstants._TptCaseValueExpr :
				    return new TptCaseValueExprDelegate(this, request);
				case TdsConstants._TptCaseWhenElse :
				    return new TptCaseWhenElseDelegate(this, request);
				case TdsConstants._TptCaseWhenThen :
				    return new TptCaseWhenThenDelegate(this, request);
				case TdsConstants._TptCastNull :
				    return new TptCastNullDelegate(this, request);
				case TdsConstants._TptColumnSpecification :
				    return new TptColumnSpecificationDelegate(this, request);
				case TdsConstants._TptColumnSpecificationSequence :
				    return new TptColumnSpecificationSequenceDelegate(this, request);
				case TdsConstants._TptConsumerOperatorSpec :
				    return new TptConsumerOperatorSpecDelegate(this, request);
				case TdsConstants._TptDataConnector :
				    return new TptDataConnectorDelegate(this, request);
				case TdsConstants._TptDdl :
				    return new TptDdlDelegate(this, request);
				case TdsConstants._TptDefaultMacrocharset :
				    return new TptDefaultMacrocharsetDelegate(this, request);
				// _TptDefineJob, _TptDefineOperator and _TptDefineSchema are three labels for
				// three definition node types, and each returns its own class. Related pieces such
				// as _TptSchemaSpecification or _TptOperatorSpecification are again separate
				// labels.
				case TdsConstants._TptDefineJob :
				    return new TptDefineJobDelegate(this, request);
				case TdsConstants._TptDefineOperator :
				    return new TptDefineOperatorDelegate(this, request);
				case TdsConstants._TptDefineSchema :
				    return new TptDefineSchemaDelegate(this, request);
				case TdsConstants._TptDelimitedTableName :
				    return new TptDelimitedTableNameDelegate(this, request);
				case TdsConstants._TptDelimitedTableOrSingleAccess :
				    return new TptDelimitedTableOrSingleAccessDelegate(this, request);
				case TdsConstants._TptDescription :
				    return new TptDescriptionDelegate(this, request);
				// The DML expression and specification types come in single and sequence forms:
				// _TptDmlExpression with _TptDmlExprSequence, and _TptDmlSpecification with
				// _TptDmlSpecSequence. A sequence node and its elements get different delegates.
				case TdsConstants._TptDmlExpression :
				    return new TptDmlExpressionDelegate(this, request);
				case TdsConstants._TptDmlExprSequence :
				    return new TptDmlExprSequenceDelegate(this, request);
				case TdsConstants._TptDmlGroup :
				    return new TptDmlGroupDelegate(this, request);
				case TdsConstants._TptDmlMissingExtra :
				    return new TptDmlMissingExtraDelegate(this, request);
				case TdsConstants._TptDmlOptions :
				    return new TptDmlOptionsDelegate(this, request);
				case TdsConstants._TptDmlOptionsChoice :
				    return new TptDmlOptionsChoiceDelegate(this, request);
				case TdsConstants._TptDmlSpecification :
				    return new TptDmlSpecificationDelegate(this, request);
				case TdsConstants._TptDmlSpecSequence :
				    return new TptDmlSpecSequenceDelegate(this, request);
				case TdsConstants._TptExecuteStatement :
				    return new TptExecuteStatementDelegate(this, request);
				case TdsConstants._TptExpressionOrQuotedQuery :
				    return new TptExpressionOrQuotedQueryDelegate(this, request);
				case TdsConstants._TptExternalName :
				    return new TptExternalNameDelegate(this, request);
				case TdsConstants._TptFactor :
				    return new TptFactorDelegate(this, request);
				case TdsConstants._TptFactorWithSign :
				    return new TptFactorWithSignDelegate(this, request);
				case TdsConstants._TptFastExportOutmod :
				    return new TptFastExportOutmodDelegate(this, request);
				case TdsConstants._TptFastloadInmod :
				    return new TptFastloadInmodDelegate(this, request);
				case TdsConstants._TptFilterInputOutput :
				    return new TptFilterInputOutputDelegate(this, request);
				case TdsConstants._TptFromSelect :
				    return new TptFromSelectDelegate(this, request);
				case TdsConstants._TptFromTable :
				    return new TptFromTableDelegate(this, request);
				case TdsConstants._TptFromTableOrSelect :
				    return new TptFromTableOrSelectDelegate(this, request);
				case TdsConstants._TptGenericOperatorSpecification :
				    return new TptGenericOperatorSpecificationDelegate(this, request);
				case TdsConstants._TptInsertFor :
				    return new TptInsertForDelegate(this, request);
				case TdsConstants._TptInsertTableName :
				    return new TptInsertTableNameDelegate(this, request);
				case TdsConstants._TptIntegerAttributeDeclaration :
				    return new TptIntegerAttributeDeclarationDelegate(this, request);
				case TdsConstants._TptMacroCharsetOrDeffered :
				    return new TptMacroCharsetOrDefferedDelegate(this, request);
				// _TptMarkIgnore is separate from _MarkIgnoreKeyword in the keyword block and from
				// _MLDmlLabelMarkIgnore and _TPumpDmlLabelMarkIgnore. Each of these four constants
				// returns its own class.
				case TdsConstants._TptMarkIgnore :
				    return new TptMarkIgnoreDelegate(this, request);
				case TdsConstants._TptMetadata :
				    return new TptMetadataDelegate(this, request);
				case TdsConstants._TptMetadataOrUsingExtension :
				    return new TptMetadataOrUsingExtensionDelegate(this, request);
				case TdsConstants._TptMultiloadInmod :
				    return new TptMultiloadInmodDelegate(this, request);
				case TdsConstants._TptNullDatatype :
				    return new TptNullDatatypeDelegate(this, request);
				case TdsConstants._TptNullPredicate :
				    return new TptNullPredicateDelegate(this, request);
				case TdsConstants._TptNumericValueExpression :
				    return new TptNumericValueExpressionDelegate(this, request);
				case TdsConstants._TptOfOperator :
				    return new TptOfOperatorDelegate(this, request);
				case TdsConstants._TptOperatorSpecification :
				    return new TptOperatorSpecificationDelegate(this, request);
				case TdsConstants._TptOperatorTypeWithSchema :
				    return new TptOperatorTypeWithSchemaDelegate(this, request);
				case TdsConstants._TptOsCommand :
				    return new TptOsCommandDelegate(this, request);
				case TdsConstants._TptOutputSchemaSpec :
				    return new TptOutputSchemaSpecDelegate(this, request);
				case TdsConstants._TptParenthesizedDelimitedTableName :
				    return new TptParenthesizedDelimitedTableNameDelegate(this, request);
				case TdsConstants._TptParenthesizedValueExpression :
				    return new TptParenthesizedValueExpressionDelegate(this, request);
				case TdsConstants._TptProducerConsumerGenericOperator :
				    return new TptProducerConsumerGenericOperatorDelegate(this, request);
				case TdsConstants._TptProducerOperatorName :
				    return new TptProducerOperatorNameDelegate(this, request);
				case TdsConstants._TptProducerOperatorSpec :
				    return new TptProducerOperatorSpecDelegate(this, request);
				case TdsConstants._TptProducerTemplateSpec :
				    return new TptProducerTemplateSpecDelegate(this, request);
				case TdsConstants._TptQuerySpecification :
				    return new TptQuerySpecificationDelegate(this, request);
				case TdsConstants._TptQuotedQuery :
				    return new TptQuotedQueryDelegate(this, request);
				case TdsConstants._TptSchemaColumnSpecification :
				    return new TptSchemaColumnSpecificationDelegate(this, request);
				case TdsConstants._TptSchemaElementList :
				    return new TptSchemaElementListDelegate(this, request);
				case TdsConstants._TptSchemaOrOperator :
				    return new TptSchemaOrOperatorDelegate(this, request);
				case TdsConstants._TptSchemaSpecification :
				    return new TptSchemaSpecificationDelegate(this, request);
				case TdsConstants._TptSerializeOn :
				    return new TptSerializeOnDelegate(this, request);
				case TdsConstants._TptSetJobVariable :
				    return new TptSetJobVariableDelegate(this, request);
				case TdsConstants._TptSetJobVariableSequence :
				    return new TptSetJobVariableSequenceDelegate(this, request);
				case TdsConstants._TptStandalone :
				    return new TptStandaloneDelegate(this, request);
				case TdsConstants._TptStandardOperatorSpecification :
				    return new TptStandardOperatorSpecificationDelegate(this, request);
				case TdsConstants._TptStandardOperatorTypes :
				    return new TptStandardOperatorTypesDelegate(this, request);
				// _TptStep and _TptStepSequence follow the same single-versus-sequence split, as
				// do _TptSetJobVariable and _TptSetJobVariableSequence above.
				case TdsConstants._TptStep :
				    return new TptStepDelegate(this, request);
				case TdsConstants._TptStepSequence :
				    return new TptStepSequenceDelegate(this, request);
				case TdsConstants._TptStringConcatenation :
				    return new TptStringConcatenationDelegate(this, request);
				case TdsConstants._TptStringExpression :
				    return new TptStringExpressionDelegate(this, request);
				case TdsConstants._TptStringValueExprConcatenation :
				    return new TptStringValueExprConcatenationDelegate(this, request);
				case TdsConstants._TptStringValueExpression :
				    return new TptStringValueExpressionDelegate(this, request);
				case TdsConstants._TptStringValueExprWithSign :
				    return new TptStringValueExprWithSignDelegate(this, request);
				case TdsConstants._TptUnionAll :
				    return new TptUnionAllDelegate(this, request);
				case TdsConstants._TptUnit :
				    return new TptUnitDelegate(this, request);
				case TdsConstants._TptUpdateStandalone :
				    return new TptUpdateStandaloneDelegate(this, request);
				case TdsConstants._TptUseColumnNames :
				    return new TptUseColumnNamesDelegate(this, request);
				case TdsConstants._TptUsingCharacter :
				    return new TptUsingCharacterDelegate(this, request);
				case TdsConstants._TptUsingExtension :
				    return new TptUsingExtensionDelegate(this, request);
				case TdsConstants._TptValueExpressionAs :
				    return new TptValueExpressionAsDelegate(this, request);
				case TdsConstants._TptVarcharAttributeDeclaration :
				    return new TptVarcharAttributeDeclarationDelegate(this, request);
				case TdsConstants._TptViaOperator :
				    return new TptViaOperatorDelegate(this, request);
				
				
				// The TPump-prefixed block ends the inner switch. It mixes the spellings _TPump,
				// _TPImport and _TpumpUnit, and each label matches its class name exactly, so a
				// search by prefix has to cover all three forms.
				case TdsConstants._TPumpExit :
				    return new TPumpExitDelegate(this, request);
				case TdsConstants._TPumpMsg :
				    return new TPumpMsgDelegate(this, request);
				case TdsConstants._TPumpName :
				    return new TPumpNameDelegate(this, request);
				case TdsConstants._TPumpNotify :
				    return new TPumpNotifyDelegate(this, request);
				case TdsConstants._TPumpNotifyKeyword :
				    return new TPumpNotifyKeywordDelegate(this, request);
				case TdsConstants._TPumpNotifyMode :
				    return new TPumpNotifyModeDelegate(this, request);
				case TdsConstants._TPumpText :
				    return new TPumpTextDelegate(this, request);
				case TdsConstants._TPImport :
				    return new TPImportDelegate(this, request);
				case TdsConstants._TPumpArraySupport :
				    return new TPumpArraySupportDelegate(this, request);
				case TdsConstants._TPumpBeginLoad :
				    return new TPumpBeginLoadDelegate(this, request);
				case TdsConstants._TPumpCheckpoint :
				    return new TPumpCheckpointDelegate(this, request);
				case TdsConstants._TPumpDataEncryption :
				    return new TPumpDataEncryptionDelegate(this, request);
				// The _TPumpDmlLabel family has more variants than the ML one above: Duplicate,
				// Extra, Partition, SerializeOn and Use, in addition to DoInsert, MarkIgnore and
				// Missing. Each variant is its own label and class.
				case TdsConstants._TPumpDmlLabel :
				    return new TPumpDmlLabelDelegate(this, request);
				case TdsConstants._TPumpDmlLabelDoInsert :
				    return new TPumpDmlLabelDoInsertDelegate(this, request);
				case TdsConstants._TPumpDmlLabelDuplicate :
				    return new TPumpDmlLabelDuplicateDelegate(this, request);
				case TdsConstants._TPumpDmlLabelExtra :
				    return new TPumpDmlLabelExtraDelegate(this, request);
				case TdsConstants._TPumpDmlLabelMarkIgnore :
				    return new TPumpDmlLabelMarkIgnoreDelegate(this, request);
				case TdsConstants._TPumpDmlLabelMissing :
				    return new TPumpDmlLabelMissingDelegate(this, request);
				case TdsConstants._TPumpDmlLabelPartition :
				    return new TPumpDmlLabelPartitionDelegate(this, request);
				case TdsConstants._TPumpDmlLabelSerializeOn :
				    return new TPumpDmlLabelSerializeOnDelegate(this, request);
				case TdsConstants._TPumpDmlLabelUse :
				    return new TPumpDmlLabelUseDelegate(this, request);
				case TdsConstants._TPumpEndLoad :
				    return new TPumpEndLoadDelegate(this, request);
				case TdsConstants._TPumpErrorTable :
				    return new TPumpErrorTableDelegate(this, request);
				case TdsConstants._TPumpErrorTableErrCount :
				    return new TPumpErrorTableErrCountDelegate(this, request);
				case TdsConstants._TPumpField :
				    return new TPumpFieldDelegate(this, request);
				case TdsConstants._TPumpFieldStatement :
				    return new TPumpFieldStatementDelegate(this, request);
				case TdsConstants._TPumpFiller :
				    return new TPumpFillerDelegate(this, request);
				case TdsConstants._TPumpLatency :
				    return new TPumpLatencyDelegate(this, request);
				case TdsConstants._TPumpLayout :
				    return new TPumpLayoutDelegate(this, request);
				case TdsConstants._TPumpLogOff :
				    return new TPumpLogOffDelegate(this, request);
				// _TPumpLogOn and _TPumpLogOff are separate from the Common, FL and ML log-on and
				// log-off labels. A node typed with the TPump constant is dispatched only here.
				case TdsConstants._TPumpLogOn :
				    return new TPumpLogOnDelegate(this, request);
				case TdsConstants._TPumpLogTable :
				    return new TPumpLogTableDelegate(this, request);
				case TdsConstants._TPumpMacroDB :
				    return new TPumpMacroDBDelegate(this, request);
				case TdsConstants._TPumpNoAtomicUpsert :
				    return new TPumpNoAtomicUpsertDelegate(this, request);
				case TdsConstants._TPumpNoMonitor :
				    return new TPumpNoMonitorDelegate(this, request);
				case TdsConstants._TPumpNullIf :
				    return new TPumpNullIfDelegate(this, request);
				case TdsConstants._TPumpPack :
				    return new TPumpPackDelegate(this, request);
				case TdsConstants._TPumpPackMaximum :
				    return new TPumpPackMaximumDelegate(this, request);
				case TdsConstants._TPumpRate :
				    return new TPumpRateDelegate(this, request);
				case TdsConstants._TPumpRetryTimes :
				    return new TPumpRetryTimesDelegate(this, request);
				case TdsConstants._TPumpRobust :
				    return new TPumpRobustDelegate(this, request);
				case TdsConstants._TPumpSerialize :
				    return new TPumpSerializeDelegate(this, request);
				case TdsConstants._TPumpSleep :
				    return new TPumpSleepDelegate(this, request);
				case TdsConstants._TPumpTenacity :
				    return new TPumpTenacityDelegate(this, request);
				// _TpumpUnit is the last label. An extent-2 astType that matched no case above
				// leaves the inner switch after this point without returning.
				case TdsConstants._TpumpUnit :
				    return new TpumpUnitDelegate(this, request);
				}
				 // This break is reached only when languageExtent is 2 and no inner case matched,
				 // because every inner case returns. C# does not let control run off the end of a
				 // switch section, so the break is required. It leaves the outer switch so that
				 // the base provider handles the node type.
				 break;
			}
			// This is the shared exit for both fall-back paths: an extent other than 2, or an
			// extent-2 astType with no case. The arguments are passed on unchanged, so the base
			// provider sees exactly what this override received, and whatever it returns comes
			// from its own code.
			return base.CreateDelegate(languageExtent, astType, request);
		}
	}
}
