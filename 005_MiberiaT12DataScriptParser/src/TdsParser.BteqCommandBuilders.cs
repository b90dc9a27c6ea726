/*
 * Turns scanner tokens and already-built child nodes into typed syntax-tree nodes for dot-prefixed
 * script commands such as GOTO, LABEL, EXIT/QUIT, the SET options, the IMPORT forms, LOGON, RUN
 * and REPEAT. Each builder wraps its tokens with the parser's conversion helpers (ToOperator for
 * the leading dot, ToKeyword, ToIdent, ToLiteral, ToPunctuator) and passes them in source order to
 * the node's constructor. Optional trailing clauses are built only when every token they need is
 * present; otherwise the clause is null or Option.Empty. The builders keep no state of their own,
 * so each call stands alone.
 */
namespace Miberia.T12Data.Script.Parser {
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Common.AST;
    using ArtinAst = Zenletia.Common.AST;
    using Miberia.T12Data.Script.Ast;
    using SnowFlake.Common.Script.Ast;
    
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser {
        
        /// <summary>
        /// Maps a keyword token to the status-code node for its kind: ActivityCount, ErrorCode,
        /// ErrorLevel, WarningCode or SystemReturnCode. The keyword is converted before the switch,
        /// and the new node wraps that same converted keyword. Any other kind gives null, so
        /// callers must accept a null status code. For example, an ErrorCode token yields a
        /// TdsErrorCodeStatusCode around its keyword.
        /// </summary>
        private TdsStatusCodeKeyWord CreateStatusCodeKeyWord(Token tk) {
            TdsKeyword atom = this.ToKeyword(tk);
            TdsStatusCodeKeyWord result = null;
            switch (atom.Kind) {
                case Keyword.ActivityCount:
                    result = new TdsActivityCountStatusCode(atom);
                    break;
                case Keyword.ErrorCode:
                    result = new TdsErrorCodeStatusCode(atom);
                    break;
                case Keyword.ErrorLevel:
                    result = new TdsErrorLevelStatusCode(atom);
                    break;
                case Keyword.WarningCode:
                    result = new TdsWarningStatusCode(atom);
                    break;
                case Keyword.SystemReturnCode:
                    result = new TdsSystemReturnStatusCode(atom);
                    break;
                default:
                    result = null;
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Forwards to CreateLiteralExpr, so a null token also gives null here.
        /// </summary>
        private TdsLiteralExpr ToLiteralExpr(Token tk) {
            return this.CreateLiteralExpr(tk);
        }
        
        /// <summary>
        /// The null check lets callers pass absent optional tokens, such as a missing password or
        /// account id, and get a null expression instead of converting a null token.
        /// </summary>
        private TdsLiteralExpr CreateLiteralExpr(Token tk) {
            if ((tk == null)) {
                return null;
            }
            return new TdsLiteralExpr(this.ToLiteral(tk));
        }
        
        private TdsSingleAccess CreateSingleAccess(Token tk) {
            return new TdsSingleAccess(this.ToIdent(tk));
        }
        
        /// <summary>
        /// Builds the GOTO form whose target is a bare identifier; the label slot is left as
        /// Option.Empty.
        /// </summary>
        private TdsGoto CreateGotoIdent(Token point, Token gotoKeyword, Token ident) {
            return new TdsGoto(this.ToOperator(point), this.ToKeyword(gotoKeyword), this.ToIdent(ident), Option.Empty);
        }
        
        /// <summary>
        /// Builds the GOTO form whose target is an already-built label; the identifier slot is left
        /// as Option.Empty, so exactly one target is filled.
        /// </summary>
        private TdsGoto CreateGotoLabel(Token point, Token gotoKeyword, TdsLabel label) {
            return new TdsGoto(this.ToOperator(point), this.ToKeyword(gotoKeyword), Option.Empty, label);
        }
        
        private TdsExitOrQuit CreateExitOrQuit(Token point, Token exitOrQuit, Token argument) {
            return new TdsExitOrQuit(this.ToOperator(point), this.ToKeyword(exitOrQuit), this.ExitOrQuitArgumentToAtom(argument));
        }
        
        /// <summary>
        /// Sorts the optional EXIT/QUIT argument into one of three cases: no token, a literal, or a
        /// status-code keyword.
        /// </summary>
        private Option<TdsExitOrQuitArguments> ExitOrQuitArgumentToAtom(Token tk) {
            if ((tk == null)) {
                return Option<TdsExitOrQuitArguments>.Empty;
            }
            // Integer constants and identifiers are both stored as literals. For example, QUIT 8
            // gives a literal argument, while QUIT ERRORCODE falls through to the status-code
            // path.
            if (((tk.kind == Tokens._INTCON) 
                        || (tk.kind == Tokens._IDENT))) {
                return new TdsExitOrQuitArguments(this.ToLiteral(tk));
            }
            // Any other token kind is treated as a status keyword. If its kind is not one of the
            // five handled in CreateStatusCodeKeyWord, the argument wraps null.
            return new TdsExitOrQuitArguments(this.CreateStatusCodeKeyWord(tk));
        }
        
        private TdsLogOff CreateLogOff(Token point, Token logOff) {
            return new TdsLogOff(this.ToOperator(point), this.ToKeyword(logOff));
        }
        
        private TdsLabel CreateLabel(Token point, Token labelKeyword, Token ident) {
            return new TdsLabel(this.ToOperator(point), this.ToKeyword(labelKeyword), this.ToIdent(ident));
        }
        
        /// <summary>
        /// This and the other SET-style builders convert the option's value with ToKeyword, not
        /// ToLiteral, so the value token is kept as a keyword such as ON or OFF.
        /// </summary>
        private TdsRecordMode CreateRecordMode(Token point, Token set, Token rmode, Token value) {
            return new TdsRecordMode(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(rmode), this.ToKeyword(value));
        }
        
        private TdsEncryption CreateEncryption(Token point, Token set, Token encrypt, Token value) {
            return new TdsEncryption(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(encrypt), this.ToKeyword(value));
        }
        
        private TdsRepeatStop CreateRepeatStop(Token point, Token set, Token rstop, Token value) {
            return new TdsRepeatStop(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(rstop), this.ToKeyword(value));
        }
        
        private TdsExportEject CreateExportEject(Token point, Token set, Token encrypt, Token value) {
            return new TdsExportEject(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(encrypt), this.ToKeyword(value));
        }
        
        /// <summary>
        /// The file or DD-name node is built elsewhere and passed through unchanged.
        /// </summary>
        private TdsImportReport CreateImportReport(Token point, Token import, Token report, TdsFileOrDdName file) {
            return new TdsImportReport(this.ToOperator(point), this.ToKeyword(import), this.ToKeyword(report), file);
        }
        
        /// <summary>
        /// Unlike CreateImportData, this form also carries the total-columns clause between the
        /// deferred-columns and defer-limit clauses. All clause nodes pass through as given.
        /// </summary>
        private TdsImportIndicData CreateImportIndicData(Token point, Token import, Token indicData, TdsDeferCols deferCols, TdsTotCols totCols, TdsDeferLimit deferLimit, TdsFileOrDdName file) {
            return new TdsImportIndicData(this.ToOperator(point), this.ToKeyword(import), this.ToKeyword(indicData), deferCols, totCols, deferLimit, file);
        }
        
        private TdsImportData CreateImportData(Token point, Token import, Token data, TdsDeferCols deferCols, TdsDeferLimit deferLimit, TdsFileOrDdName file) {
            return new TdsImportData(this.ToOperator(point), this.ToKeyword(import), this.ToKeyword(data), deferCols, deferLimit, file);
        }
        
        private TdsImportReset CreateImportReset(Token point, Token import, Token reset) {
            return new TdsImportReset(this.ToOperator(point), this.ToKeyword(import), this.ToKeyword(reset));
        }
        
        private TdsImportFile CreateImportFile(Token point, Token import, TdsFileOrDdName file) {
            return new TdsImportFile(this.ToOperator(point), this.ToKeyword(import), file);
        }
        
        /// <summary>
        /// The separator is the one IMPORT argument kept as a literal, since it is a quoted value
        /// rather than a keyword.
        /// </summary>
        private TdsImportVartext CreateImportVartext(Token dot, Token import, Token vartext, Token separator, TdsDeferCols deferCols, TdsDeferLimit deferLimit, TdsFileOrDdName file) {
            return new TdsImportVartext(this.ToOperator(dot), this.ToKeyword(import), this.ToKeyword(vartext), this.ToLiteral(separator), deferCols, deferLimit, file);
        }
        
        private TdsLargeDataMode CreateLargeDataMode(Token point, Token set, Token encrypt, Token value) {
            return new TdsLargeDataMode(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(encrypt), this.ToKeyword(value));
        }
        
        private TdsLogonPrompt CreateLogonPrompt(Token point, Token set, Token encrypt, Token value) {
            return new TdsLogonPrompt(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(encrypt), this.ToKeyword(value));
        }
        
        private TdsRetCancel CreateRetCancel(Token point, Token set, Token rcancel, Token value) {
            return new TdsRetCancel(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(rcancel), this.ToKeyword(value));
        }
        
        private TdsStatementIndependence CreateStatementIndependence(Token point, Token set, Token stateInd, Token value) {
            return new TdsStatementIndependence(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(stateInd), this.ToKeyword(value));
        }
        
        private TdsRetry CreateRetry(Token point, Token set, Token stateInd, Token value) {
            return new TdsRetry(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(stateInd), this.ToKeyword(value));
        }
        
        private TdsAutoKeyRetrieve CreateAutoKeyRetrieve(Token point, Token set, Token autoKeyRetrieve, Token arg) {
            return new TdsAutoKeyRetrieve(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(autoKeyRetrieve), this.ToKeyword(arg));
        }
        
        private TdsOs CreateOs(Token point, Token os) {
            return new TdsOs(this.ToOperator(point), this.ToKeyword(os));
        }
        
        private TdsTso CreateTso(Token point, Token tso) {
            return new TdsTso(this.ToOperator(point), this.ToKeyword(tso));
        }
        
        /// <summary>
        /// Assembles a logon from up to three parts: an optional server part, the user and
        /// password, and an optional account part. The user id, first comma and password are always
        /// converted. Because CreateLiteralExpr tolerates null, a missing user or password becomes
        /// null rather than failing.
        /// </summary>
        private TdsCommonLogOn CreateCommonLogOn(Token point, Token logon, System.Collections.Generic.IList<TdsTdpidValue> tdpidvalue, Token slash, Token userid, Token comma1, Token pass, Token comma2, Token acctid) {
            TdsTdpid tdpid = null;
            TdsAcctid acctid0 = null;
            // The server part needs both the server values and the slash after them; if either is
            // absent, tdpid stays null. For example, LOGON user,pass has no slash, so only the
            // user and password parts are set.
            if (((tdpidvalue != null) 
                        && (slash != null))) {
                tdpid = new TdsTdpid(tdpidvalue.ToSeq(), this.ToPunctuator(slash));
            }
            // The account part needs both the second comma and the account token, so a trailing
            // comma without an account id is dropped.
            if (((comma2 != null) 
                        && (acctid != null))) {
                acctid0 = new TdsAcctid(this.ToPunctuator(comma2), this.CreateLiteralExpr(acctid));
            }
            return new TdsCommonLogOn(this.ToOperator(point), this.ToKeyword(logon), tdpid, this.CreateLiteralExpr(userid), this.ToPunctuator(comma1), this.CreateLiteralExpr(pass), acctid0);
        }
        
        /// <summary>
        /// Builds one server value, with an optional port. The port part is created only when both
        /// the colon and the port token exist, so a host with no colon keeps tdpidPort null.
        /// </summary>
        private TdsTdpidValue CreateTdpidValue(Token tdpid, Token point, Token colon, Token port) {
            TdsTdpidPort tdpidPort = null;
            if (((colon != null) 
                        && (port != null))) {
                tdpidPort = new TdsTdpidPort(this.ToPunctuator(colon), this.ToLiteral(port));
            }
            return new TdsTdpidValue(this.ToLiteral(tdpid), this.ToOperator(point), tdpidPort);
        }
        
        private TdsHelp CreateHelp(Token point, Token help, Token bteq) {
            return new TdsHelp(this.ToOperator(point), this.ToKeyword(help), this.ToKeyword(bteq));
        }
        
        /// <summary>
        /// The SKIP clause is kept only if the comma, the SKIP keyword, the equals sign and the
        /// count are all present. If any one of them is missing, the whole clause is dropped and
        /// skip0 stays null.
        /// </summary>
        private TdsRun CreateRun(Token point, Token run, Token command, Token equals1, TdsPath filename, Token comma, Token skip, Token equals2, Token n) {
            TdsSkip skip0 = null;
            if ((((comma != null) 
                        && (skip != null)) 
                        && ((equals2 != null) && (n != null)))) {
                skip0 = new TdsSkip(this.ToPunctuator(comma), this.ToKeyword(skip), this.ToOperator(equals2), this.ToLiteral(n));
            }
            return new TdsRun(this.ToOperator(point), this.ToKeyword(run), this.ToKeyword(command), this.ToOperator(equals1), filename, skip0);
        }
        
        /// <summary>
        /// The width value is kept as a literal token, so it is not validated as a number here.
        /// </summary>
        private TdsWidth CreateWidth(Token point, Token set, Token width, Token n) {
            return new TdsWidth(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(width), this.ToLiteral(n));
        }
        
        /// <summary>
        /// Builds the repeat form that reruns the previous request. It has no keyword token, only
        /// the leading dot, an equals operator and the repeat count as a literal.
        /// </summary>
        private TdsRepeatPrevious CreateRepeatPreviousStatement(Token point, Token eq, Token times) {
            return new TdsRepeatPrevious(this.ToOperator(point), this.ToOperator(eq), this.ToLiteral(times));
        }
        
        /// <summary>
        /// The loop argument is already resolved by the caller into a literal, an operator or a
        /// keyword with a numeric value. The PACK and REQBUFLEN options are each paired with their
        /// number through CreateKeywordWithNumericValue.
        /// </summary>
        private TdsRepeat CreateRepeatStatement(Token point, Token repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArgument, Token pack, Token p, Token reqbuflen, Token b, System.Collections.Generic.IList<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> stats, System.Collections.Generic.IList<Token> semiColons) {
            TdsKeywordWithNumericValue packUnit = this.CreateKeywordWithNumericValue(pack, p);
            TdsKeywordWithNumericValue reqbuflen0 = this.CreateKeywordWithNumericValue(reqbuflen, b);
            // The nested statements and their semicolons are handed over together so that
            // ToSemiColonSeq can pair each statement with its terminator.
            return new TdsRepeat(this.ToOperator(point), this.ToKeyword(repeat), loopArgument, packUnit, reqbuflen0, this.ToSemiColonSeq(stats, semiColons));
        }
        
        private TdsTmsmmsg CreateTmsmmsg(Token point, Token tmsmmsg, Token args) {
            return new TdsTmsmmsg(this.ToOperator(point), this.ToKeyword(tmsmmsg), this.ToKeyword(args));
        }
        
        /// <summary>
        /// Same shape as the SET builders above: the dot, the SET keyword, the option keyword and
        /// the option's value, all but the dot converted with ToKeyword.
        /// </summary>
        private TdsEchoreq CreateEchoreq(Token point, Token set, Token echo, Token args) {
            return new TdsEchoreq(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(echo), this.ToKeyword(args));
        }
        
        private TdsErrorOnDBSWarning CreateErrorOnDBSWarning(Token point, Token set, Token err, Token args) {
            return new TdsErrorOnDBSWarning(this.ToOperator(point), this.ToKeyword(set), this.ToKeyword(err), this.ToKeyword(args));
        }
    }
}
