/*
 * Provides factory methods that build syntax-tree nodes for script statements and clauses such as
 * WIDTH, IMPORT, LOGON, LOGOFF, SLEEP, TENACITY and CONTINUEIF, and it turns off the missing XML
 * doc-comment warning for them. Each public method turns its nullable bool flags into optional
 * tokens, using a per-node default field when a flag is null. It creates the required keyword
 * tokens through Instance and swaps null sequences for empty ones. It then hands everything, in
 * the node's own order, to an internal Create method whose only job is to call the node
 * constructor.
 */
#pragma warning disable 1591
namespace Miberia.T12Data.Script.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.T12Data.Sql.Ast;

    public partial class TdsEmit : Emit {
        /// <summary>
        /// Coverage tools skip each member marked this way, so these thin builders do not count
        /// toward test coverage figures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsWidth Width(TdsLiteral n, bool? point = null, bool? set = null, Comments comments = null){
            // For Width(n, point: true, set: null), point becomes a Point operator token and set
            // follows widthSetDefaultValue, while the Width keyword is always created. The same
            // comments argument is handed to every token this call creates.
            return this.CreateWidth((point??widthPointDefaultValue)? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,(set??widthSetDefaultValue)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Width, comments),n);;
        }

        [ExcludeFromCodeCoverage]
        internal TdsWidth CreateWidth(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword width, TdsLiteral n){
            return new TdsWidth(point,set,width,n);;
        }

        [ExcludeFromCodeCoverage]
        public TdsWithParameter WithParameter(bool? sPL = null, Comments comments = null){
            // The With keyword is always emitted, and only the SPL keyword after it depends on a
            // flag. A null sPL falls back to withParameterSPLDefaultValue, so the result can
            // differ from explicitly passing false.
            return this.CreateWithParameter(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.With, comments),(sPL??withParameterSPLDefaultValue)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.SPL, comments) : Option<TdsKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsWithParameter CreateWithParameter(TdsKeyword with, Option<TdsKeyword> sPL){
            return new TdsWithParameter(with,sPL);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonDataEncryption CommonDataEncryption(OnOffKeywords onOffKeyword, Comments comments = null){
            // Instance.OnOffKeywords converts the enum choice into a token node, so callers pass a
            // plain OnOffKeywords value instead of building the token themselves.
            return this.CreateCommonDataEncryption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.DataEncryption, comments),Instance.OnOffKeywords(onOffKeyword, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonDataEncryption CreateCommonDataEncryption(TdsKeyword dataEncryption, TdsOnOffKeywords onOffKeyword){
            return new TdsCommonDataEncryption(dataEncryption,onOffKeyword);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonFiller CommonFiller(TdsLiteral fieldName, TdsStartPosition startPosition, TdsDataType dataType, bool? point = null, Comments comments = null){
            return this.CreateCommonFiller((point??commonFillerPointDefaultValue)? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Filler, comments),fieldName,startPosition,dataType);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonFiller CreateCommonFiller(Option<TdsOperator> point, TdsKeyword filler, TdsLiteral fieldName, TdsStartPosition startPosition, TdsDataType dataType){
            return new TdsCommonFiller(point,filler,fieldName,startPosition,dataType);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImport CommonImport(bool? point = null, TdsCommonImportInFile inFileNode = null, TdsCommonImportInModOrHoldFree inModOrHoldFreeNode = null, Sequence<TdsCommonImportPart> parts = null, Sequence<TdsCommonImportApply> applyNode = null, Comments comments = null){
            // The IMPORT keyword is the only required piece. The InFile and InMod/HoldFree nodes
            // are wrapped separately with Option.New, so the caller may supply either, both or
            // neither. A null parts or applyNode becomes Sequence.Empty, so the constructor never
            // receives a null sequence.
            return this.CreateCommonImport((point??commonImportPointDefaultValue)? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Import, comments),Option.New<TdsCommonImportInFile>(inFileNode),Option.New<TdsCommonImportInModOrHoldFree>(inModOrHoldFreeNode),(parts is null)? Sequence<TdsCommonImportPart>.Empty : parts,(applyNode is null)? Sequence<TdsCommonImportApply>.Empty : applyNode);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImport CreateCommonImport(Option<TdsOperator> point, TdsKeyword import, Option<TdsCommonImportInFile> inFileNode, Option<TdsCommonImportInModOrHoldFree> inModOrHoldFreeNode, Sequence<TdsCommonImportPart> parts, Sequence<TdsCommonImportApply> applyNode){
            return new TdsCommonImport(point,import,inFileNode,inModOrHoldFreeNode,parts,applyNode);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportApply CommonImportApply(TdsIdent label, bool? where = null, TdsExpr condition = null, Comments comments = null){
            // The Where keyword flag and the condition are independent. WHERE can therefore be
            // emitted with no condition, or a condition can be stored without the keyword,
            // depending on what the caller passes. Apply is always emitted before the label.
            return this.CreateCommonImportApply(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Apply, comments),label,(where??commonImportApplyWhereDefaultValue)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Where, comments) : Option<TdsKeyword>.Empty,Option.New<TdsExpr>(condition));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportApply CreateCommonImportApply(TdsKeyword apply, TdsIdent label, Option<TdsKeyword> where, Option<TdsExpr> condition){
            return new TdsCommonImportApply(apply,label,where,condition);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormat CommonImportFormat(ITdsFormatSpecification formatSpecification, Comments comments = null){
            // Accepts any ITdsFormatSpecification, so the same FORMAT node wraps text, vartext,
            // non-vartext and the other format variants built by the methods below.
            return this.CreateCommonImportFormat(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Format, comments),formatSpecification);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormat CreateCommonImportFormat(TdsKeyword format, ITdsFormatSpecification formatSpecification){
            return new TdsCommonImportFormat(format,formatSpecification);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatDisplay CommonImportFormatDisplay(bool? efile = null, TdsIdent ddname = null, Comments comments = null){
            // Display and Errors are both mandatory keywords here, so a DISPLAY ERRORS pair is
            // always produced. Only the trailing Efile keyword, chosen by the flag or
            // commonImportFormatDisplayEfileDefaultValue, and the optional ddname vary.
            return this.CreateCommonImportFormatDisplay(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Display, comments),Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Errors, comments),(efile??commonImportFormatDisplayEfileDefaultValue)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Efile, comments) : Option<TdsKeyword>.Empty,Option.New<TdsIdent>(ddname));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatDisplay CreateCommonImportFormatDisplay(TdsKeyword display, TdsKeyword errors, Option<TdsKeyword> efile, Option<TdsIdent> ddname){
            return new TdsCommonImportFormatDisplay(display,errors,efile,ddname);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatExpr CommonImportFormatExpr(TdsLiteralExpr expr){
            return this.CreateCommonImportFormatExpr(expr);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatExpr CreateCommonImportFormatExpr(TdsLiteralExpr expr){
            return new TdsCommonImportFormatExpr(expr);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatNonVartext CommonImportFormatNonVartext(FormatValuesKeywords valueKeywords, Comments comments = null){
            // Instance.FormatValuesKeywords turns the enum into its token node. That keyword node
            // is the whole content of the non-vartext format.
            return this.CreateCommonImportFormatNonVartext(Instance.FormatValuesKeywords(valueKeywords, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatNonVartext CreateCommonImportFormatNonVartext(TdsFormatValuesKeywords valueKeywords){
            return new TdsCommonImportFormatNonVartext(valueKeywords);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatNoStop CommonImportFormatNoStop(Comments comments = null){
            // Builds a node containing just the Nostop keyword; the comments argument is attached
            // to that single token.
            return this.CreateCommonImportFormatNoStop(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Nostop, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatNoStop CreateCommonImportFormatNoStop(TdsKeyword nostop){
            return new TdsCommonImportFormatNoStop(nostop);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatQuote CommonImportFormatQuote(TdsCommonQuoteOption quoteOption, Comments comments = null){
            return this.CreateCommonImportFormatQuote(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Quote, comments),quoteOption);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatQuote CreateCommonImportFormatQuote(TdsKeyword quote, TdsCommonQuoteOption quoteOption){
            return new TdsCommonImportFormatQuote(quote,quoteOption);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatText CommonImportFormatText(Comments comments = null){
            // A single Text keyword forms the entire node.
            return this.CreateCommonImportFormatText(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Text, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatText CreateCommonImportFormatText(TdsKeyword text){
            return new TdsCommonImportFormatText(text);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatTrim CommonImportFormatTrim(TdsCommonTrimOption trimOption, Comments comments = null){
            // Like the quote format, the trim behaviour comes in prebuilt as a
            // TdsCommonTrimOption, made by CommonTrimLeadingTrailingBoth or CommonTrimNone below,
            // and only the Trim keyword is created here.
            return this.CreateCommonImportFormatTrim(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Trim, comments),trimOption);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatTrim CreateCommonImportFormatTrim(TdsKeyword trim, TdsCommonTrimOption trimOption){
            return new TdsCommonImportFormatTrim(trim,trimOption);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatVartext CommonImportFormatVartext(FormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value = null, Comments comments = null){
            // Shares the values-keyword conversion with the non-vartext variant, but it also
            // carries a list of values. A null list is replaced with Sequence.Empty.
            return this.CreateCommonImportFormatVartext(Instance.FormatValuesKeywords(valueKeywords, comments),(value is null)? Sequence<TdsCommonImportFormatValues>.Empty : value);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatVartext CreateCommonImportFormatVartext(TdsFormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value){
            return new TdsCommonImportFormatVartext(valueKeywords,value);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportForThru CommonImportForThru(TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue){
            return this.CreateCommonImportForThru(forThruKeyword,forOrThruValue);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportForThru CreateCommonImportForThru(TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue){
            return new TdsCommonImportForThru(forThruKeyword,forOrThruValue);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportFrom CommonImportFrom(TdsLiteral fromValue, Comments comments = null){
            // The From keyword is created here, and the starting value is passed through as given.
            return this.CreateCommonImportFrom(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.From, comments),fromValue);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFrom CreateCommonImportFrom(TdsKeyword from, TdsLiteral fromValue){
            return new TdsCommonImportFrom(from,fromValue);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportHoldFree CommonImportHoldFree(TdsHoldFreeKeyword holdFree){
            return this.CreateCommonImportHoldFree(holdFree);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportHoldFree CreateCommonImportHoldFree(TdsHoldFreeKeyword holdFree){
            return new TdsCommonImportHoldFree(holdFree);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportInFile CommonImportInFile(TdsPath infileValue = null, bool? axsmod = null, TdsIdent axsmodName = null, TdsLiteralExpr initString = null, Comments comments = null){
            return this.CreateCommonImportInFile(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Infile, comments),infileValue ?? Instance.Path(null),(axsmod??commonImportInFileAxsmodDefaultValue)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Axsmod, comments) : Option<TdsKeyword>.Empty,Option.New<TdsIdent>(axsmodName),Option.New<TdsLiteralExpr>(initString));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportInFile CreateCommonImportInFile(TdsKeyword infile, TdsPath infileValue, Option<TdsKeyword> axsmod, Option<TdsIdent> axsmodName, Option<TdsLiteralExpr> initString){
            return new TdsCommonImportInFile(infile,infileValue,axsmod,axsmodName,initString);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportInMod CommonImportInMod(TdsIdent moduleName, bool? @using = null, bool? lpar = null, Sequence<ITdsUsingParameter> @params = null, bool? rpar = null, Comments comments = null){
            // The Using keyword and the two parentheses each follow their own flag or default
            // field, and nothing ties lpar to rpar. A caller who wants a balanced "( ... )" must
            // make sure both resolve to true. A null parameter list becomes an empty sequence.
            return this.CreateCommonImportInMod(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Inmod, comments),moduleName,(@using??commonImportInModUsingDefaultValue)? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Using, comments) : Option<TdsKeyword>.Empty,(lpar??commonImportInModLparDefaultValue)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments) : Option<TdsPunctuator>.Empty,(@params is null)? Sequence<ITdsUsingParameter>.Empty : @params,(rpar??commonImportInModRparDefaultValue)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments) : Option<TdsPunctuator>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportInMod CreateCommonImportInMod(TdsKeyword inmod, TdsIdent moduleName, Option<TdsKeyword> @using, Option<TdsPunctuator> lpar, Sequence<ITdsUsingParameter> @params, Option<TdsPunctuator> rpar){
            return new TdsCommonImportInMod(inmod,moduleName,@using,lpar,@params,rpar);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonImportLayoutName CommonImportLayoutName(TdsIdent layoutName, Comments comments = null){
            // The Layout keyword is always created, and the layout name follows it unchanged.
            return this.CreateCommonImportLayoutName(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Layout, comments),layoutName);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonImportLayoutName CreateCommonImportLayoutName(TdsKeyword layout, TdsIdent layoutName){
            return new TdsCommonImportLayoutName(layout,layoutName);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonLogOff CommonLogOff(bool? point = null, TdsLiteralExpr retcode = null, Comments comments = null){
            // The optional leading Point operator follows the flag or
            // commonLogOffPointDefaultValue. The return-code expression is wrapped with Option.New
            // and is separate from the LogOff keyword, which is always emitted.
            return this.CreateCommonLogOff((point??commonLogOffPointDefaultValue)? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.LogOff, comments),Option.New<TdsLiteralExpr>(retcode));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonLogOff CreateCommonLogOff(Option<TdsOperator> point, TdsKeyword logOff, Option<TdsLiteralExpr> retcode){
            return new TdsCommonLogOff(point,logOff,retcode);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonLogOn CommonLogOn(bool? point = null, TdsTdpid tdpid = null, TdsLiteralExpr userId = null, bool? comma1 = null, TdsLiteralExpr password = null, TdsAcctid acctId = null, Comments comments = null){
            // Apart from the LogOn keyword, every part of the node is optional and chosen
            // independently: tdpid, userId, password and acctId go through Option.New, and the
            // comma is a flag-driven Comma punctuator. For example, passing only userId and
            // password with comma1 left null emits the comma only when
            // commonLogOnComma1DefaultValue is true.
            return this.CreateCommonLogOn((point??commonLogOnPointDefaultValue)? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.LogOn, comments),Option.New<TdsTdpid>(tdpid),Option.New<TdsLiteralExpr>(userId),(comma1??commonLogOnComma1DefaultValue)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Comma, comments) : Option<TdsPunctuator>.Empty,Option.New<TdsLiteralExpr>(password),Option.New<TdsAcctid>(acctId));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonLogOn CreateCommonLogOn(Option<TdsOperator> point, TdsKeyword logOn, Option<TdsTdpid> tdpid, Option<TdsLiteralExpr> userId, Option<TdsPunctuator> comma1, Option<TdsLiteralExpr> password, Option<TdsAcctid> acctId){
            return new TdsCommonLogOn(point,logOn,tdpid,userId,comma1,password,acctId);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonLogTable CommonLogTable(TdsTableName tableName, bool? point = null, Comments comments = null){
            return this.CreateCommonLogTable((point??commonLogTablePointDefaultValue)? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.LogTable, comments),tableName);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonLogTable CreateCommonLogTable(Option<TdsOperator> point, TdsKeyword logTable, TdsTableName tableName){
            return new TdsCommonLogTable(point,logTable,tableName);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonMacrocharset CommonMacrocharset(TdsSingleAccess serverCharsetName, bool? lpar = null, bool? rpar = null, Comments comments = null){
            // The server charset name sits between two independently flagged parentheses,
            // following the same defaulting pattern as CommonImportInMod.
            return this.CreateCommonMacrocharset(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Macrocharset, comments),(lpar??commonMacrocharsetLparDefaultValue)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments) : Option<TdsPunctuator>.Empty,serverCharsetName,(rpar??commonMacrocharsetRparDefaultValue)? Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments) : Option<TdsPunctuator>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonMacrocharset CreateCommonMacrocharset(TdsKeyword macrocharset, Option<TdsPunctuator> lpar, TdsSingleAccess serverCharsetName, Option<TdsPunctuator> rpar){
            return new TdsCommonMacrocharset(macrocharset,lpar,serverCharsetName,rpar);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonQuoteNo CommonQuoteNo(Comments comments = null){
            // Builds the "no quoting" option, which is a lone No keyword for use with
            // CommonImportFormatQuote.
            return this.CreateCommonQuoteNo(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.No, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonQuoteNo CreateCommonQuoteNo(TdsKeyword no){
            return new TdsCommonQuoteNo(no);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonQuoteOptionalYes CommonQuoteOptionalYes(TdsOptionalYesKeyword keyword, TdsLiteralExpr firstLiteral = null, TdsLiteralExpr secondLiteral = null){
            // The keyword node is prebuilt, and each of the two literals is optional on its own,
            // so a caller may supply neither, only the first, or both.
            return this.CreateCommonQuoteOptionalYes(keyword,Option.New<TdsLiteralExpr>(firstLiteral),Option.New<TdsLiteralExpr>(secondLiteral));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonQuoteOptionalYes CreateCommonQuoteOptionalYes(TdsOptionalYesKeyword keyword, Option<TdsLiteralExpr> firstLiteral, Option<TdsLiteralExpr> secondLiteral){
            return new TdsCommonQuoteOptionalYes(keyword,firstLiteral,secondLiteral);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonSleep CommonSleep(TdsLiteralExpr minutes, Comments comments = null){
            // Stores the Sleep keyword and the minutes expression.
            return this.CreateCommonSleep(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Sleep, comments),minutes);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonSleep CreateCommonSleep(TdsKeyword sleep, TdsLiteralExpr minutes){
            return new TdsCommonSleep(sleep,minutes);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonTenacity CommonTenacity(TdsLiteralExpr hours, Comments comments = null){
            // Same shape as CommonSleep, but with the Tenacity keyword and an hours expression.
            return this.CreateCommonTenacity(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Tenacity, comments),hours);
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonTenacity CreateCommonTenacity(TdsKeyword tenacity, TdsLiteralExpr hours){
            return new TdsCommonTenacity(tenacity,hours);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonTrimLeadingTrailingBoth CommonTrimLeadingTrailingBoth(TdsLeadingTrailingBothKeyword keyword, TdsLiteralExpr literalValue = null){
            // The trim-side keyword is prebuilt, and the optional literal goes through Option.New,
            // so the trim node can exist without a literal.
            return this.CreateCommonTrimLeadingTrailingBoth(keyword,Option.New<TdsLiteralExpr>(literalValue));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonTrimLeadingTrailingBoth CreateCommonTrimLeadingTrailingBoth(TdsLeadingTrailingBothKeyword keyword, Option<TdsLiteralExpr> literalValue){
            return new TdsCommonTrimLeadingTrailingBoth(keyword,literalValue);;
        }

        [ExcludeFromCodeCoverage]
        public TdsCommonTrimNone CommonTrimNone(Comments comments = null){
            // The alternative to CommonTrimLeadingTrailingBoth, made of just the None keyword.
            return this.CreateCommonTrimNone(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.None, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsCommonTrimNone CreateCommonTrimNone(TdsKeyword none){
            return new TdsCommonTrimNone(none);;
        }

        [ExcludeFromCodeCoverage]
        public TdsContinueIf ContinueIf(TdsExpr condition, Comments comments = null){
            // The ContinueIf keyword is always created. The condition expression is passed through
            // as given and is not wrapped in an Option, since this node requires it.
            return this.CreateContinueIf(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ContinueIf, comments),condition);
        }

        [ExcludeFromCodeCoverage]
        internal TdsContinueIf CreateContinueIf(TdsKeyword continueIf, TdsExpr condition){
            return new TdsContinueIf(continueIf,condition);;
        }

        [ExcludeFromCodeCoverage]
        public TdsContinueIfOrIndicators ContinueIfOrIndicators(Choice<TdsKeyword, TdsContinueIf> continueOrIndicators){
            return this.CreateContinueIfOrIndicators(continueOrIndicators);
        }
    }
}
