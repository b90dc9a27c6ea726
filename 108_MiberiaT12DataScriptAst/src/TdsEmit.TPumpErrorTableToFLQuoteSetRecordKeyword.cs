/*
 * Builds syntax-tree nodes for TPump load scripts and for the plain tokens they contain. Each
 * public method takes convenient inputs: nullable flags, nullable child nodes, enum kinds and an
 * optional Comments value. It turns them into the exact node arguments by creating keyword and
 * operator tokens through Instance, wrapping optional children with Option.New and settling null
 * flags from default-value fields. It then hands off to an internal Create method that only calls
 * the node constructor. The token methods at the end each build emit metadata from the given
 * comments before constructing the token.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Unlike the public builders below, this takes tokens that are already built, so the
        /// caller must supply the error-table keyword and the count literal. The percentage literal
        /// is passed through as an Option, which may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpErrorTableErrCount CreateTPumpErrorTableErrCount(TdsKeyword errorTable, TdsLiteral errCount, Option<TdsLiteral> empercent)
        {
            return new TdsTPumpErrorTableErrCount(errorTable, errCount, empercent);
        }

        /// <summary>
        /// Point and key are tri-state. True adds the Point operator or the Key keyword, false
        /// leaves that slot as an empty Option, and null defers to tPumpFieldPointDefaultValue or
        /// tPumpFieldKeyDefaultValue. For example, TPumpField(name, stmt) with a false point
        /// default and a true key default yields no Point, a Field keyword and a Key keyword. The
        /// one comments value is attached to each token made here, but not to fieldName or
        /// fieldStatement, which the caller builds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpField TPumpField(TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement, bool? point = null, TdsCommonMacrocharset servername = null, TdsTPumpNullIf nullIfExpr = null, TdsFieldDrop dropStatement = null, bool? key = null, Comments comments = default)
        {
            // Arguments are passed in constructor order: Point, Field, name, statement, server
            // name, NULLIF, drop and Key. Reordering them changes the node's child layout. The
            // three optional child nodes are wrapped with Option.New here instead of being
            // null-checked.
            return CreateTPumpField((point ?? tPumpFieldPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Field, comments), fieldName, fieldStatement, Option.New(servername), Option.New(nullIfExpr), Option.New(dropStatement), (key ?? tPumpFieldKeyDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Key, comments) : Option<TdsKeyword>.Empty);
        }

        /// <summary>
        /// Internal counterpart that takes every optional part as an already-resolved Option. No
        /// default fields are consulted, so the caller alone decides which tokens appear.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpField CreateTPumpField(Option<TdsOperator> point, TdsKeyword field, TdsLiteral fieldName, TdsTPumpFieldStatement fieldStatement, Option<TdsCommonMacrocharset> servername, Option<TdsTPumpNullIf> nullIfExpr, Option<TdsFieldDrop> dropStatement, Option<TdsKeyword> key)
        {
            return new TdsTPumpField(point, field, fieldName, fieldStatement, servername, nullIfExpr, dropStatement, key);
        }

        /// <summary>
        /// Adds no tokens of its own. The node is made only of the caller's start position and data
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpFieldStatement TPumpFieldStatement(TdsStartPosition startPosition, TdsDataType dataType)
        {
            return CreateTPumpFieldStatement(startPosition, dataType);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpFieldStatement CreateTPumpFieldStatement(TdsStartPosition startPosition, TdsDataType dataType)
        {
            return new TdsTPumpFieldStatement(startPosition, dataType);
        }

        /// <summary>
        /// Wraps the shared filler node so that it can sit in a TPump script. Nothing is added or
        /// defaulted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpFiller TPumpFiller(TdsCommonFiller filler)
        {
            return CreateTPumpFiller(filler);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpFiller CreateTPumpFiller(TdsCommonFiller filler)
        {
            return new TdsTPumpFiller(filler);
        }

        /// <summary>
        /// The Latency keyword is created in every case. NoTimerProcess is added only when the flag
        /// is true, or when it is null and tPumpLatencyNoTimerProcessDefaultValue is true. For
        /// example, TPumpLatency(lit, false) gives just Latency and the seconds literal. Both
        /// keywords receive the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLatency TPumpLatency(TdsLiteral seconds, bool? noTimerProcess = null, Comments comments = default)
        {
            return CreateTPumpLatency(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Latency, comments), seconds, (noTimerProcess ?? tPumpLatencyNoTimerProcessDefaultValue) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NoTimerProcess, comments) : Option<TdsKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpLatency CreateTPumpLatency(TdsKeyword latency, TdsLiteral seconds, Option<TdsKeyword> noTimerProcess)
        {
            return new TdsTPumpLatency(latency, seconds, noTimerProcess);
        }

        /// <summary>
        /// Follows the same Point rule as TPumpField, using tPumpLayoutPointDefaultValue when point
        /// is null. Comments go on the Point and Layout tokens only. The character-set and
        /// indicator parts are wrapped with Option.New, and layoutname is used as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLayout TPumpLayout(TdsIdent layoutname, bool? point = null, TdsCommonMacrocharset macrocharset = null, TdsContinueIfOrIndicators indicators = null, Comments comments = default)
        {
            return CreateTPumpLayout((point ?? tPumpLayoutPointDefaultValue) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Layout, comments), layoutname, Option.New(macrocharset), Option.New(indicators));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpLayout CreateTPumpLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsCommonMacrocharset> macrocharset, Option<TdsContinueIfOrIndicators> indicators)
        {
            return new TdsTPumpLayout(point, layout, layoutname, macrocharset, indicators);
        }

        /// <summary>
        /// A null logOff is replaced by a fresh Instance.CommonLogOff(), so CreateTPumpLogOff
        /// receives that object on this path rather than null. Passing your own node keeps any
        /// comments already on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLogOff TPumpLogOff(TdsCommonLogOff logOff = null)
        {
            var new_logOff_2 = logOff ?? Instance.CommonLogOff();
            return CreateTPumpLogOff(new_logOff_2);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogOff CreateTPumpLogOff(TdsCommonLogOff logOff)
        {
            return new TdsTPumpLogOff(logOff);
        }

        /// <summary>
        /// Mirrors TPumpLogOff: a null logOn is replaced by Instance.CommonLogOn() before
        /// construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLogOn TPumpLogOn(TdsCommonLogOn logOn = null)
        {
            var new_logOn_3 = logOn ?? Instance.CommonLogOn();
            return CreateTPumpLogOn(new_logOn_3);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogOn CreateTPumpLogOn(TdsCommonLogOn logOn)
        {
            return new TdsTPumpLogOn(logOn);
        }

        /// <summary>
        /// Unlike LogOff and LogOn, there is no fallback here. The logTable argument goes straight
        /// to the constructor as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLogTable TPumpLogTable(TdsCommonLogTable logTable)
        {
            return CreateTPumpLogTable(logTable);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogTable CreateTPumpLogTable(TdsCommonLogTable logTable)
        {
            return new TdsTPumpLogTable(logTable);
        }

        /// <summary>
        /// Pairs a MacroDB keyword, which carries the comments, with the caller's database
        /// identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpMacroDB TPumpMacroDB(TdsIdent dBName, Comments comments = default)
        {
            return CreateTPumpMacroDB(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.MacroDB, comments), dBName);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpMacroDB CreateTPumpMacroDB(TdsKeyword macroDB, TdsIdent dBName)
        {
            return new TdsTPumpMacroDB(macroDB, dBName);
        }

        /// <summary>
        /// The node consists of a single NoAtomicUpsert keyword, so any comments passed attach to
        /// that keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpNoAtomicUpsert TPumpNoAtomicUpsert(Comments comments = default)
        {
            return CreateTPumpNoAtomicUpsert(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NoAtomicUpsert, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpNoAtomicUpsert CreateTPumpNoAtomicUpsert(TdsKeyword noAtomicUpsert)
        {
            return new TdsTPumpNoAtomicUpsert(noAtomicUpsert);
        }

        /// <summary>
        /// Single-keyword node built the same way as TPumpNoAtomicUpsert, using the NoMonitor
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpNoMonitor TPumpNoMonitor(Comments comments = default)
        {
            return CreateTPumpNoMonitor(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NoMonitor, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpNoMonitor CreateTPumpNoMonitor(TdsKeyword noMonitor)
        {
            return new TdsTPumpNoMonitor(noMonitor);
        }

        /// <summary>
        /// The NullIf keyword carries the comments. The condition expression is used as given and
        /// is not checked here. TPumpField accepts the result as its nullIfExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpNullIf TPumpNullIf(TdsExpr condition, Comments comments = default)
        {
            return CreateTPumpNullIf(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NullIf, comments), condition);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpNullIf CreateTPumpNullIf(TdsKeyword nullIf, TdsExpr condition)
        {
            return new TdsTPumpNullIf(nullIf, condition);
        }

        /// <summary>
        /// Pack keyword followed by the caller's literal giving the statement count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpPack TPumpPack(TdsLiteral statements, Comments comments = default)
        {
            return CreateTPumpPack(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Pack, comments), statements);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpPack CreateTPumpPack(TdsKeyword pack, TdsLiteral statements)
        {
            return new TdsTPumpPack(pack, statements);
        }

        /// <summary>
        /// Single PackMaximum keyword with no value, in contrast to TPumpPack, which needs a
        /// literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpPackMaximum TPumpPackMaximum(Comments comments = default)
        {
            return CreateTPumpPackMaximum(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.PackMaximum, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpPackMaximum CreateTPumpPackMaximum(TdsKeyword packMaximum)
        {
            return new TdsTPumpPackMaximum(packMaximum);
        }

        /// <summary>
        /// Rate keyword plus the caller's statement-rate literal. The literal's text is not parsed
        /// or range-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpRate TPumpRate(TdsLiteral statementRate, Comments comments = default)
        {
            return CreateTPumpRate(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Rate, comments), statementRate);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpRate CreateTPumpRate(TdsKeyword rate, TdsLiteral statementRate)
        {
            return new TdsTPumpRate(rate, statementRate);
        }

        /// <summary>
        /// RetryTimes keyword plus the times literal. As with Rate, the value is taken as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpRetryTimes TPumpRetryTimes(TdsLiteral times, Comments comments = default)
        {
            return CreateTPumpRetryTimes(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.RetryTimes, comments), times);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpRetryTimes CreateTPumpRetryTimes(TdsKeyword retryTimes, TdsLiteral times)
        {
            return new TdsTPumpRetryTimes(retryTimes, times);
        }

        /// <summary>
        /// Takes the enum value instead of a token and converts it with Instance.OnOffKeywords. The
        /// Robust keyword and the on/off token therefore share the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpRobust TPumpRobust(OnOffKeywords onOff, Comments comments = default)
        {
            return CreateTPumpRobust(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Robust, comments), Instance.OnOffKeywords(onOff, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpRobust CreateTPumpRobust(TdsKeyword robust, TdsOnOffKeywords onOff)
        {
            return new TdsTPumpRobust(robust, onOff);
        }

        /// <summary>
        /// Built the same way as TPumpRobust: the Serialize keyword and the on/off token made from
        /// the enum value share one comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpSerialize TPumpSerialize(OnOffKeywords onOrOff, Comments comments = default)
        {
            return CreateTPumpSerialize(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Serialize, comments), Instance.OnOffKeywords(onOrOff, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpSerialize CreateTPumpSerialize(TdsKeyword serialize, TdsOnOffKeywords onOrOff)
        {
            return new TdsTPumpSerialize(serialize, onOrOff);
        }

        /// <summary>
        /// Wraps the shared sleep node without adding any token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpSleep TPumpSleep(TdsCommonSleep sleep)
        {
            return CreateTPumpSleep(sleep);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpSleep CreateTPumpSleep(TdsCommonSleep sleep)
        {
            return new TdsTPumpSleep(sleep);
        }

        /// <summary>
        /// Wraps the shared tenacity node without adding any token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpTenacity TPumpTenacity(TdsCommonTenacity tenacity)
        {
            return CreateTPumpTenacity(tenacity);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpTenacity CreateTPumpTenacity(TdsCommonTenacity tenacity)
        {
            return new TdsTPumpTenacity(tenacity);
        }

        /// <summary>
        /// A null stats argument becomes Sequence.Empty, so CreateTpumpUnit never sees null from
        /// this path. Calling TpumpUnit() with no arguments gives an empty unit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTpumpUnit TpumpUnit(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats = null)
        {
            return CreateTpumpUnit(stats ?? Sequence<SnowFlake.Common.Script.Ast.IScriptStat>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsTpumpUnit CreateTpumpUnit(Sequence<SnowFlake.Common.Script.Ast.IScriptStat> stats)
        {
            // The two cases use different constructor overloads. An empty sequence is passed
            // together with a default LocationInfo by ref, while a non-empty sequence uses the
            // overload without one.
            if (stats.IsEmpty)
            {
                // This must be a local variable because the constructor takes it by ref. It is
                // left at its default value.
                LocationInfo meta = default;
                return new TdsTpumpUnit(stats, ref meta);
            }

            return new TdsTpumpUnit(stats);
        }

        #region Meta elements
        /// <summary>
        /// Starts from a new Comments value and returns what Add returns, not the local. The result
        /// therefore holds whether Add changes the value in place or returns a new one. Any of the
        /// four positions may be left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        {
            var comments = new Comments();
            return comments.Add(above, left, right, below);
        }

        /// <summary>
        /// Same as the overload above, except that atomText goes to Add ahead of the four comment
        /// positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        {
            var comments = new Comments();
            return comments.Add(atomText, above, left, right, below);
        }
        #endregion

        /// <summary>
        /// Every token method from here on follows one pattern. It declares a default EmitMetadata
        /// local, passes it by ref to CreateEmitMetadata along with TdsLanguageServices.Instance
        /// and the comments, and hands the returned ref to the token constructor. When comments is
        /// omitted, default(Comments) is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsActionsKeyword ActionsKeyword(ActionsKeywords kind, Comments comments = default(Comments))
        {
            // The local exists only so that it can be passed by ref. CreateEmitMetadata fills it
            // in, and the ref it returns is what the constructor receives.
            EmitMetadata meta = default;
            return new TdsActionsKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsAttrOrAttributesKeyword AttrOrAttributesKeyword(AttrOrAttributes kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsAttrOrAttributesKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsCharOrCharacterKeyword CharOrCharacterKeyword(CharacterOrChar kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsCharOrCharacterKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// The comma token has no kind or text, so its emit metadata is its only input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsComma Comma(Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsComma(ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsConsumerOrProducerKeyword ConsumerOrProducerKeyword(ConsumerOrProducer kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsConsumerOrProducerKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsExecExecuteKeyword ExecExecuteKeyword(ExecOrExecute kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsExecExecuteKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsFormatValuesKeywords FormatValuesKeywords(FormatValuesKeywords kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsFormatValuesKeywords(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsForThruKeyword ForThruKeyword(ForThru kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsForThruKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsHoldFreeKeyword HoldFreeKeyword(FreeHold kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsHoldFreeKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// Identifiers take free text instead of an enum kind. The text is not validated here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsIdent Ident(string text, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsIdent(text, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsInsertUpdateKeyword InsertUpdateKeyword(InsertUpdate kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsInsertUpdateKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// Every keyword token in the TPump builders above is made through this method by way of
        /// Instance.Keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsKeyword Keyword(Keyword kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsLeadingOrTrailingKeyword LeadingOrTrailingKeyword(LeadingOrTrailingKeyword kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsLeadingOrTrailingKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsLeadingTrailingBothKeyword LeadingTrailingBothKeyword(LeadingTrailingBoth kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsLeadingTrailingBothKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// A literal needs both its text and its LiteralKind. The text is stored as given, with no
        /// check that it matches the kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLiteral Literal(string text, LiteralKind kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsLiteral(text, kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsMarkIgnoreKeyword MarkIgnoreKeyword(MarkIgnore kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsMarkIgnoreKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsMissingExtraKeyword MissingExtraKeyword(MissingExtra kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsMissingExtraKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// Takes raw text like Ident. The string is not changed or checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsNlString NlString(string text, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsNlString(text, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsNullsOrBlanksKeyword NullsOrBlanksKeyword(NullsOrBlanksKeyword kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsNullsOrBlanksKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// TPumpRobust and TPumpSerialize use this method to turn their enum values into tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsOnOffKeywords OnOffKeywords(OnOffKeywords kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsOnOffKeywords(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// TPumpField and TPumpLayout create their optional Point token through this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsOperator Operator(Operator kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsOperator(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsOperatorTypesKeyword OperatorTypesKeyword(OperatorTypes kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsOperatorTypesKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsOptionalYesKeyword OptionalYesKeyword(OptionalYes kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsOptionalYesKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsPunctuator Punctuator(Punctuator kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsPunctuator(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// Like Comma, this token has no kind, so only metadata from the comments is attached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsSemiColon SemiColon(Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsSemiColon(ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        [ExcludeFromCodeCoverage]
        public TdsUpdateDeleteKeyword UpdateDeleteKeyword(UpdateDelete kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsUpdateDeleteKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }

        /// <summary>
        /// Builds the keyword token for the QuoteSetRecordKeyword enum, using the same metadata
        /// steps as the other token methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLQuoteSetRecordKeyword FLQuoteSetRecordKeyword(QuoteSetRecordKeyword kind, Comments comments = default(Comments))
        {
            EmitMetadata meta = default;
            return new TdsFLQuoteSetRecordKeyword(kind, ref CreateEmitMetadata(TdsLanguageServices.Instance, comments, ref meta));
        }
    }
}
