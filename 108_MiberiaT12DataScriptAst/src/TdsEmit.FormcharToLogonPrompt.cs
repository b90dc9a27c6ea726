/*
 * Builds syntax-tree nodes for script statements such as Formchar, Goto, If, the Import variants
 * and LogonPrompt, each through a public factory and an internal Create method. The public factory
 * turns optional bool flags into optional operator or keyword tokens and creates the fixed keyword
 * tokens through Instance. It wraps optional child nodes in Option and then hands everything to
 * the matching Create method in the node's child order. Each Create method only forwards its
 * arguments unchanged to the node constructor. The one Comments value given to a factory is passed
 * to every token that factory creates.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Script.Ast {
    public partial class TdsEmit {
        /// <summary>
        /// A null flag falls back to the matching per-statement default field, because `??` binds
        /// tighter than `?:`. For example, point: null with formcharPointDefaultValue true yields
        /// Option.New(Point operator), while point: false yields Option&lt;TdsOperator&gt;.Empty
        /// whatever the default is. The Formchar keyword is always created, and value is wrapped in
        /// Option.New as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFormchar Formchar(bool? point = default,  bool? set = default,  TdsKeywordOrNumber value = default,  Comments comments = default) => CreateFormchar(
            point ?? formcharPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? formcharSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Formchar, comments),
            Option.New(value));
        /// <summary>
        /// Forwards the four children to the TdsFormchar constructor in the order point, set,
        /// keyword, value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFormchar CreateFormchar(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsKeyword formchar,  Option<TdsKeywordOrNumber> value) => new TdsFormchar(point,@set,@formchar,@value);

        /// <summary>
        /// Resolves three flags the same way: point, set and onOrOff each fall back to their own
        /// fullyear default field when null. Only the Fullyear keyword itself is always present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFullyear Fullyear(bool? point = default,  bool? set = default,  bool? onOrOff = default,  Comments comments = default) => CreateFullyear(
            point ?? fullyearPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? fullyearSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Fullyear, comments),
            @onOrOff ?? fullyearOnOrOffDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments)) : Option<TdsKeyword>.Empty);
        /// <summary>
        /// Passes the already-resolved optional tokens and the required Fullyear keyword straight
        /// to the TdsFullyear constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFullyear CreateFullyear(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsKeyword fullyear,  Option<TdsKeyword> onOrOff) => new TdsFullyear(point,@set,@fullyear,onOrOff);

        /// <summary>
        /// Only point is a flag here. The Goto keyword is always created, and both labelName and
        /// label are wrapped in Option.New independently, so a caller may supply either one, both
        /// or neither.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsGoto Goto(bool? point = default,  TdsIdent labelName = default,  TdsLabel label = default,  Comments comments = default) => CreateGoto(
            point ?? gotoPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Goto, comments),
            Option.New(labelName),
            Option.New(label));
        /// <summary>
        /// Forwards point, the Goto keyword, labelName and label to TdsGoto in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsGoto CreateGoto(Option<TdsOperator> point,  TdsKeyword @goto,  Option<TdsIdent> labelName,  Option<TdsLabel> label) => new TdsGoto(point,@goto,@labelName,@label);

        /// <summary>
        /// The Hang keyword is always created. The optional literal n is wrapped in Option.New
        /// after the keyword, and only point is flag-driven.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsHang Hang(bool? point = default,  TdsLiteral n = default,  Comments comments = default) => CreateHang(
            point ?? hangPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Hang, comments),
            Option.New(n));
        /// <summary>
        /// Constructs TdsHang from point, keyword and n without changing them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsHang CreateHang(Option<TdsOperator> point,  TdsKeyword hang,  Option<TdsLiteral> n) => new TdsHang(point,@hang,@n);

        /// <summary>
        /// headingOrHead is required and is converted to a token by Instance.HeadingOrHeadKeywords
        /// with the same comments. point and set resolve against their heading defaults when null,
        /// and argument may be any ITdsHeadingArgument wrapped in Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsHeading Heading(HeadingOrHeadKeywords headingOrHead,  bool? point = default,  bool? set = default,  ITdsHeadingArgument argument = default,  Comments comments = default) => CreateHeading(
            point ?? headingPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? headingSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.HeadingOrHeadKeywords(headingOrHead, comments),
            Option.New(argument));
        /// <summary>
        /// Child order is point, set, the heading-or-head token, then argument, matching the
        /// constructor's parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsHeading CreateHeading(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsHeadingOrHeadKeywords headingOrHead,  Option<ITdsHeadingArgument> argument) => new TdsHeading(point,@set,@headingOrHead,@argument);

        /// <summary>
        /// Besides the optional point, this always creates two keywords, Help followed by Bteq,
        /// each carrying the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsHelp Help(bool? point = default,  Comments comments = default) => CreateHelp(
            point ?? helpPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Help, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Bteq, comments));
        /// <summary>
        /// Forwards point and both required keywords to TdsHelp.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsHelp CreateHelp(Option<TdsOperator> point,  TdsKeyword help,  TdsKeyword bteq) => new TdsHelp(point,@help,@bteq);

        /// <summary>
        /// conditions and instruction are required and are placed between the If and Then keywords
        /// and after Then. Because instruction is typed as ITdsScriptStatement, another statement
        /// node built by these factories, including another If, can be nested there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsIf If(TdsExpr conditions,  ITdsScriptStatement instruction,  bool? point = default,  Comments comments = default) => CreateIf(
            point ?? ifPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.If, comments),
            conditions,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Then, comments),
            instruction);
        /// <summary>
        /// Passes point, If keyword, conditions, Then keyword and instruction in source order to
        /// TdsIf.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsIf CreateIf(Option<TdsOperator> point,  TdsKeyword @if,  TdsExpr conditions,  TdsKeyword then,  ITdsScriptStatement instruction) => new TdsIf(point,@if,@conditions,@then,@instruction);

        /// <summary>
        /// file is the first parameter but becomes the last child. The order passed on is point,
        /// Import, Data, deferCols, deferLimit, file, so callers can supply the required file
        /// positionally while leaving the optional parts defaulted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImportData ImportData(TdsFileOrDdName file,  bool? point = default,  TdsDeferCols deferCols = default,  TdsDeferLimit deferLimit = default,  Comments comments = default) => CreateImportData(
            point ?? importDataPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Import, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Data, comments),
            Option.New(deferCols),
            Option.New(deferLimit),
            file);
        /// <summary>
        /// Forwards the six children unchanged to TdsImportData.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportData CreateImportData(Option<TdsOperator> point,  TdsKeyword import,  TdsKeyword data,  Option<TdsDeferCols> deferCols,  Option<TdsDeferLimit> deferLimit,  TdsFileOrDdName file) => new TdsImportData(point,@import,@data,@deferCols,@deferLimit,@file);

        /// <summary>
        /// The simplest import form, with the optional point, the Import keyword and the required
        /// file, and no second keyword after Import.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImportFile ImportFile(TdsFileOrDdName file,  bool? point = default,  Comments comments = default) => CreateImportFile(
            point ?? importFilePointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Import, comments),
            file);
        /// <summary>
        /// Constructs TdsImportFile from point, Import keyword and file.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportFile CreateImportFile(Option<TdsOperator> point,  TdsKeyword import,  TdsFileOrDdName file) => new TdsImportFile(point,@import,@file);

        /// <summary>
        /// Like ImportData but with the IndicData keyword and an extra optional totCols wrapped
        /// between deferCols and deferLimit. The required file again moves from first parameter to
        /// last child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImportIndicData ImportIndicData(TdsFileOrDdName file,  bool? point = default,  TdsDeferCols deferCols = default,  TdsTotCols totCols = default,  TdsDeferLimit deferLimit = default,  Comments comments = default) => CreateImportIndicData(
            point ?? importIndicDataPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Import, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.IndicData, comments),
            Option.New(deferCols),
            Option.New(totCols),
            Option.New(deferLimit),
            file);
        /// <summary>
        /// Forwards all seven children to TdsImportIndicData in the same order it received them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportIndicData CreateImportIndicData(Option<TdsOperator> point,  TdsKeyword import,  TdsKeyword indicData,  Option<TdsDeferCols> deferCols,  Option<TdsTotCols> totCols,  Option<TdsDeferLimit> deferLimit,  TdsFileOrDdName file) => new TdsImportIndicData(point,@import,@indicData,@deferCols,@totCols,@deferLimit,@file);

        /// <summary>
        /// Builds point, Import, Report, then the required file, with no optional defer or total
        /// parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImportReport ImportReport(TdsFileOrDdName file,  bool? point = default,  Comments comments = default) => CreateImportReport(
            point ?? importReportPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Import, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Report, comments),
            file);
        /// <summary>
        /// Constructs TdsImportReport with the children unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportReport CreateImportReport(Option<TdsOperator> point,  TdsKeyword import,  TdsKeyword report,  TdsFileOrDdName file) => new TdsImportReport(point,@import,@report,@file);

        /// <summary>
        /// Takes no file. It creates the Import and Reset keywords after the optional point.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImportReset ImportReset(bool? point = default,  Comments comments = default) => CreateImportReset(
            point ?? importResetPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Import, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Reset, comments));
        /// <summary>
        /// Forwards point and the two keywords to TdsImportReset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportReset CreateImportReset(Option<TdsOperator> point,  TdsKeyword import,  TdsKeyword reset) => new TdsImportReset(point,@import,@reset);

        /// <summary>
        /// Both separator and file are required. separator is placed directly after the Vartext
        /// keyword and before the optional deferCols and deferLimit, and file comes last.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsImportVartext ImportVartext(TdsLiteral separator,  TdsFileOrDdName file,  bool? point = default,  TdsDeferCols deferCols = default,  TdsDeferLimit deferLimit = default,  Comments comments = default) => CreateImportVartext(
            point ?? importVartextPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Import, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Vartext, comments),
            separator,
            Option.New(deferCols),
            Option.New(deferLimit),
            file);
        /// <summary>
        /// Passes the seven children straight to the TdsImportVartext constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportVartext CreateImportVartext(Option<TdsOperator> point,  TdsKeyword import,  TdsKeyword vartext,  TdsLiteral separator,  Option<TdsDeferCols> deferCols,  Option<TdsDeferLimit> deferLimit,  TdsFileOrDdName file) => new TdsImportVartext(point,@import,@vartext,@separator,@deferCols,@deferLimit,@file);

        /// <summary>
        /// Three flags resolve against their indicatorMode default fields when null. The
        /// IndicatorMode keyword is always present, and onOrOff, when enabled, becomes an OnOrOff
        /// keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsIndicatorMode IndicatorMode(bool? point = default,  bool? set = default,  bool? onOrOff = default,  Comments comments = default) => CreateIndicatorMode(
            point ?? indicatorModePointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? indicatorModeSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.IndicatorMode, comments),
            @onOrOff ?? indicatorModeOnOrOffDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments)) : Option<TdsKeyword>.Empty);
        /// <summary>
        /// Forwards point, set, keyword and onOrOff to TdsIndicatorMode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsIndicatorMode CreateIndicatorMode(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsKeyword indicatorMode,  Option<TdsKeyword> onOrOff) => new TdsIndicatorMode(point,@set,@indicatorMode,@onOrOff);

        /// <summary>
        /// Same shape as IndicatorMode but keyed on the IndicData keyword and its own indicData
        /// default fields, so changing one statement's defaults does not affect the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsIndicData IndicData(bool? point = default,  bool? set = default,  bool? onOrOff = default,  Comments comments = default) => CreateIndicData(
            point ?? indicDataPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? indicDataSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.IndicData, comments),
            @onOrOff ?? indicDataOnOrOffDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments)) : Option<TdsKeyword>.Empty);
        /// <summary>
        /// Constructs TdsIndicData from the resolved children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsIndicData CreateIndicData(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsKeyword indicData,  Option<TdsKeyword> onOrOff) => new TdsIndicData(point,@set,@indicData,@onOrOff);

        /// <summary>
        /// Takes no comments and creates no tokens. The caller's Choice between a keyword and a
        /// literal is passed through as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsKeywordOrNumber KeywordOrNumber(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral) => CreateKeywordOrNumber(keywordOrLiteral);
        /// <summary>
        /// Wraps the choice in a new TdsKeywordOrNumber.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsKeywordOrNumber CreateKeywordOrNumber(Choice<TdsKeyword, TdsLiteral> keywordOrLiteral) => new TdsKeywordOrNumber(keywordOrLiteral);

        /// <summary>
        /// Has no point flag. The keyword is always ConfigurationKeyword and carries the comments,
        /// and the required integer literal follows it untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsKeywordWithNumericValue KeywordWithNumericValue(TdsLiteral integer,  Comments comments = default) => CreateKeywordWithNumericValue(
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.ConfigurationKeyword, comments),
            integer);
        /// <summary>
        /// Forwards the keyword and integer to TdsKeywordWithNumericValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsKeywordWithNumericValue CreateKeywordWithNumericValue(TdsKeyword configurationKeyword,  TdsLiteral integer) => new TdsKeywordWithNumericValue(configurationKeyword,@integer);

        /// <summary>
        /// Builds point, the Label keyword, then labelName wrapped in Option.New. A TdsLabel made
        /// here can also be passed as the label argument of Goto.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLabel Label(bool? point = default,  TdsIdent labelName = default,  Comments comments = default) => CreateLabel(
            point ?? labelPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Label, comments),
            Option.New(labelName));
        /// <summary>
        /// Constructs TdsLabel from its three children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLabel CreateLabel(Option<TdsOperator> point,  TdsKeyword label,  Option<TdsIdent> labelName) => new TdsLabel(point,@label,@labelName);

        /// <summary>
        /// point, set and onOrOff fall back to the largeDataMode default fields when null. The
        /// LargeDataMode keyword is always created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLargeDataMode LargeDataMode(bool? point = default,  bool? set = default,  bool? onOrOff = default,  Comments comments = default) => CreateLargeDataMode(
            point ?? largeDataModePointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? largeDataModeSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.LargeDataMode, comments),
            @onOrOff ?? largeDataModeOnOrOffDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments)) : Option<TdsKeyword>.Empty);
        /// <summary>
        /// Passes the resolved children unchanged to TdsLargeDataMode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLargeDataMode CreateLargeDataMode(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsKeyword largeDataMode,  Option<TdsKeyword> onOrOff) => new TdsLargeDataMode(point,@set,@largeDataMode,@onOrOff);

        /// <summary>
        /// Unlike the statement factories, this has no point or set flag. It always creates a Comma
        /// punctuator, the Limit keyword and an Equals operator, followed by the required maxLimit
        /// and an optional maxLimitOpc wrapped in Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLimit Limit(TdsLiteralExpr maxLimit,  TdsLiteralExpr maxLimitOpc = default,  Comments comments = default) => CreateLimit(
            Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Comma, comments),
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Limit, comments),
            Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Equals, comments),
            maxLimit,
            Option.New(maxLimitOpc));
        /// <summary>
        /// Forwards comma, keyword, operator and both limit expressions to TdsLimit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLimit CreateLimit(TdsPunctuator comma,  TdsKeyword limit,  TdsOperator equals,  TdsLiteralExpr maxLimit,  Option<TdsLiteralExpr> maxLimitOpc) => new TdsLimit(comma,limit,equals,maxLimit,maxLimitOpc);

        /// <summary>
        /// A null sequence is replaced with Sequence&lt;TdsLiteral, TdsComma&gt;.Empty, so the
        /// Create method always receives a sequence object from this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLiteralPunctuatorSequence LiteralPunctuatorSequence(Sequence<TdsLiteral, TdsComma> literalPunctuator = default) => CreateLiteralPunctuatorSequence(literalPunctuator ?? Sequence<TdsLiteral, TdsComma>.Empty);
        /// <summary>
        /// Picks the constructor by whether the sequence has any elements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLiteralPunctuatorSequence CreateLiteralPunctuatorSequence(Sequence<TdsLiteral, TdsComma> literalPunctuator) {
            // The empty case is handled separately from the non-empty one.
            if (literalPunctuator.IsEmpty && literalPunctuator.IsEmpty) {
                // A zero-initialized LocationInfo is created for the empty case.
                var location = default(LocationInfo);
                // It is passed by reference to the constructor overload that takes an explicit
                // location.
                return new TdsLiteralPunctuatorSequence(literalPunctuator, ref location);
            }
            // A non-empty sequence uses the constructor without an explicit location.
            return new TdsLiteralPunctuatorSequence(literalPunctuator);
        }

        /// <summary>
        /// A two-part statement made of the optional point followed by the Logdata keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLogdata Logdata(bool? point = default,  Comments comments = default) => CreateLogdata(
            point ?? logdataPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Logdata, comments));
        /// <summary>
        /// Constructs TdsLogdata from point and keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLogdata CreateLogdata(Option<TdsOperator> point,  TdsKeyword logdata) => new TdsLogdata(point,@logdata);

        /// <summary>
        /// Builds the optional point and the Logmech keyword, with the same shape as Logdata.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLogmech Logmech(bool? point = default,  Comments comments = default) => CreateLogmech(
            point ?? logmechPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Logmech, comments));
        /// <summary>
        /// Forwards both children to TdsLogmech.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLogmech CreateLogmech(Option<TdsOperator> point,  TdsKeyword logmech) => new TdsLogmech(point,@logmech);

        /// <summary>
        /// Builds the optional point and the LogOff keyword, resolving point against
        /// logOffPointDefaultValue when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLogOff LogOff(bool? point = default,  Comments comments = default) => CreateLogOff(
            point ?? logOffPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.LogOff, comments));
        /// <summary>
        /// Constructs TdsLogOff from point and keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLogOff CreateLogOff(Option<TdsOperator> point,  TdsKeyword logOff) => new TdsLogOff(point,@logOff);

        /// <summary>
        /// point, set and onOrOff each fall back to their logonPrompt default fields when null. The
        /// LogonPrompt keyword is always created with the given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLogonPrompt LogonPrompt(bool? point = default,  bool? set = default,  bool? onOrOff = default,  Comments comments = default) => CreateLogonPrompt(
            point ?? logonPromptPointDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments)) : Option<TdsOperator>.Empty,
            @set ?? logonPromptSetDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments)) : Option<TdsKeyword>.Empty,
            Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.LogonPrompt, comments),
            @onOrOff ?? logonPromptOnOrOffDefaultValue ? Zenletia.Common.AST.Option.New(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments)) : Option<TdsKeyword>.Empty);
        /// <summary>
        /// Forwards point, set, keyword and onOrOff to TdsLogonPrompt in constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLogonPrompt CreateLogonPrompt(Option<TdsOperator> point,  Option<TdsKeyword> @set,  TdsKeyword logonPrompt,  Option<TdsKeyword> onOrOff) => new TdsLogonPrompt(point,@set,@logonPrompt,@onOrOff);
    }
}
