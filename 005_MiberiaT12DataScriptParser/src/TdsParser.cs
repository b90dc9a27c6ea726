/*
 * Turns scanner tokens and already-built child nodes into script AST nodes for the TPump, ML and
 * FL command families, plus a few pieces they share. Each Create method takes the tokens that the
 * grammar has matched. It wraps each token through a converter (ToKeyword, ToLiteral, ToOperator,
 * ToIdent, or one of the enum-keyword converters here) and passes the results to the node's
 * constructor. The To...Keyword converters return null for a null token, so optional grammar parts
 * can be passed straight through. They throw InvalidOperationException for any token kind they do
 * not list. Shared parts such as tenacity, sleep and filler are built once and then wrapped by
 * family-specific nodes.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>,
        IScriptParser
    {
        #region TPump

        /// <summary>
        /// The on/off token goes through ToOnOffKeywords instead of ToKeyword, so the node can hold
        /// which of the two settings was written, not just the raw keyword.
        /// </summary>
        protected TdsTPumpRobust CreateTPRobust(Token tk, Token onoff)
        {
            return new TdsTPumpRobust(ToKeyword(tk), ToOnOffKeywords(onoff));
        }

        protected TdsTPumpNoMonitor CreateTPNoMonitor(Token tk)
        {
            return new TdsTPumpNoMonitor(ToKeyword(tk));
        }

        protected TdsTPumpNoAtomicUpsert CreateTPNoAtomicUpsert(Token tk)
        {
            return new TdsTPumpNoAtomicUpsert(ToKeyword(tk));
        }

        /// <summary>
        /// The sleep clause arrives already built as a shared TdsCommonSleep, and this only wraps
        /// it in the TPump-specific node; CreateFLSleep wraps the same type for the FL family.
        /// </summary>
        protected TdsTPumpSleep CreateTPSleep(TdsCommonSleep ss)
        {
            return new TdsTPumpSleep(ss);
        }

        protected TdsTPumpRetryTimes CreateTPRetryTimes(Token tk, Token n)
        {
            return new TdsTPumpRetryTimes(ToKeyword(tk), ToLiteral(n));
        }

        protected TdsTPumpRate CreateTPRate(Token rate, Token nn)
        {
            return new TdsTPumpRate(ToKeyword(rate), ToLiteral(nn));
        }

        /// <summary>
        /// The seconds value becomes a literal while the trailing token becomes a keyword; all
        /// three are passed in the order the constructor expects.
        /// </summary>
        protected TdsTPumpLatency CreateTPLatency(Token tk, Token seconds, Token notimer)
        {
            return new TdsTPumpLatency(ToKeyword(tk), ToLiteral(seconds), ToKeyword(notimer));
        }

        protected TdsTPumpPackMaximum CreateTPPackMaximum(Token tk)
        {
            return new TdsTPumpPackMaximum(ToKeyword(tk));
        }

        protected TdsTPumpPack CreateTPPack(Token pc, Token n)
        {
            return new TdsTPumpPack(ToKeyword(pc), ToLiteral(n));
        }

        protected TdsTPumpTenacity CreateTPTenacity(TdsCommonTenacity ten)
        {
            return new TdsTPumpTenacity(ten);
        }

        protected TdsTPumpArraySupport CreateTPArraySupport(Token tk, Token onoff)
        {
            return new TdsTPumpArraySupport(ToKeyword(tk), ToOnOffKeywords(onoff));
        }

        /// <summary>
        /// Both the count and the percent token are kept as literals.
        /// </summary>
        protected TdsTPumpErrorTableErrCount CreateTPErrorTableErrCount(Token er, Token count, Token percent)
        {
            return new TdsTPumpErrorTableErrCount(ToKeyword(er), ToLiteral(count), ToLiteral(percent));
        }

        /// <summary>
        /// The table name comes in as an already-built TdsTableName node, while the three trailing
        /// tokens are each turned into keywords.
        /// </summary>
        protected TdsTPumpErrorTable CreateTPErrorTable(Token er,
            TdsTableName nm, Token ap, Token nodrop, Token queuetable)
        {
            return new TdsTPumpErrorTable(ToKeyword(er), nm,
                ToKeyword(ap), ToKeyword(nodrop), ToKeyword(queuetable));
        }

        /// <summary>
        /// The leading point token is wrapped as an operator, not a keyword. The two number tokens
        /// become literals, and the list of compound nodes is turned into a sequence with ToSeq.
        /// </summary>
        protected TdsTPumpBeginLoad CreateTPBeginLoad(
            Token point, Token bg, Token ld, Token ss, Token nm, Token th, IList<TdsCompound> c)
        {
            return new TdsTPumpBeginLoad(ToOperator(point), ToKeyword(bg), ToKeyword(ld), ToKeyword(ss),
                ToLiteral(nm), ToLiteral(th), c.ToSeq());
        }

        #endregion

        #region Multi Load

        /// <summary>
        /// The accessed items and the commas between them come in as two separate lists, and
        /// ToCommaSeq joins them into one sequence. The source is a Choice holding either a file
        /// node or an environment node.
        /// </summary>
        protected TdsMLAccept CreateMLAccept(Token point, Token ac, IList<TdsSingleAccess> sg, IList<Token> commas,
            Token fr, Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> foe)
        {
            return new TdsMLAccept(ToOperator(point), ToKeyword(ac), ToCommaSeq(sg, commas),
                ToKeyword(fr), foe);
        }

        protected TdsMLAcceptEnvironment CreateMLAcceptEnvironment(Token env, Token var, Token id)
        {
            // The environment and variable tokens each go through their own enum converter, so the
            // node knows which spelling was used.
            return new TdsMLAcceptEnvironment(ToMLEnvironmentKeyword(env), ToMLVariableKeyword(var), ToIdent(id));
        }

        protected TdsMLAcceptFile CreateMLAcceptFile(Token fl, TdsPath ex, TdsIgnore ig)
        {
            return new TdsMLAcceptFile(ToKeyword(fl), ex, ig);
        }

        /// <summary>
        /// Maps the two spellings of the variable keyword to VarOrVariableKeyword while keeping the
        /// original token text. For example, a token of kind Tokens._VARIABLE yields type Variable
        /// with tk.val unchanged, and a null token yields null.
        /// </summary>
        protected TdsMLVariableKeyword ToMLVariableKeyword(Token tk)
        {
            if (tk == null)
                return null;
            VarOrVariableKeyword type;
            if (tk.kind == Tokens._VAR)
                type = VarOrVariableKeyword.Var;
            else if (tk.kind == Tokens._VARIABLE)
                type = VarOrVariableKeyword.Variable;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            // A default AtomMetadata local is passed by ref to CreateAtomMetadata together with
            // the token, and the reference it returns is handed to the constructor. Every
            // enum-keyword converter in this class follows this same pattern.
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsMLVariableKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// Maps _ENV to Env and _ENVIRONMENT to Environment in the same way as ToMLVariableKeyword;
        /// a null token gives null and any other kind throws.
        /// </summary>
        protected TdsMLEnvironmentKeyword ToMLEnvironmentKeyword(Token tk)
        {
            if (tk == null)
                return null;
            EnvironmentOrEnvKeyword type;
            if (tk.kind == Tokens._ENV)
                type = EnvironmentOrEnvKeyword.Env;
            else if (tk.kind == Tokens._ENVIRONMENT)
                type = EnvironmentOrEnvKeyword.Environment;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsMLEnvironmentKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// The text token becomes a literal, and the path is an already-built TdsPath node.
        /// </summary>
        protected TdsMLDisplay CreateMLDisplay(Token point, Token display, Token text, Token to,
            Token file, TdsPath ex)
        {
            return new TdsMLDisplay(ToOperator(point), ToKeyword(display), ToLiteral(text), ToKeyword(to),
                ToKeyword(file), ex);
        }

        /// <summary>
        /// The ignore clause is built separately by CreateIgnore and attached here together with
        /// the file path.
        /// </summary>
        protected TdsRunWithIgnore CreateRunWithIgnore(Token point, Token rn, Token fi, TdsPath filePath, TdsIgnore ig)
        {
            return new TdsRunWithIgnore(ToOperator(point), ToKeyword(rn), ToKeyword(fi), filePath, ig);
        }

        /// <summary>
        /// The range part is a Choice: either a bare TdsThru, or a TdsThruWithCharposOne that puts
        /// a start expression in front of a thru.
        /// </summary>
        protected TdsIgnore CreateIgnore(Token ig, Choice<TdsThruWithCharposOne, TdsThru> thru)
        {
            return new TdsIgnore(ToKeyword(ig), thru);
        }

        /// <summary>
        /// Nests an existing TdsThru node after the leading literal expression instead of copying
        /// its parts.
        /// </summary>
        protected TdsThruWithCharposOne CreateThruWithCharposOne(TdsLiteralExpr ex, TdsThru th)
        {
            return new TdsThruWithCharposOne(ex, th);
        }

        protected TdsThru CreateThru(Token th, TdsLiteralExpr ex)
        {
            return new TdsThru(ToKeyword(th), ex);
        }

        #endregion

        #region File Load

        protected TdsFLRun CreateFLRun(Token point, Token tr, Token tf, TdsPath filePath)
        {
            return new TdsFLRun(ToOperator(point), ToKeyword(tr), ToKeyword(tf), filePath);
        }

        protected TdsFLOs CreateFLOs(Token Os)
        {
            return new TdsFLOs(ToKeyword(Os));
        }

        protected TdsMLSystem CreateMLSystem(Token point, Token tk)
        {
            return new TdsMLSystem(ToOperator(point), ToKeyword(tk));
        }

        protected TdsMLEoc CreateMLEoc(Token point, Token tp)
        {
            return new TdsMLEoc(ToOperator(point), ToKeyword(tp));
        }

        protected TdsMLPauseAcquisition CreateMLPauseAcquisition(Token point, Token tp, Token ac)
        {
            return new TdsMLPauseAcquisition(ToOperator(point), ToKeyword(tp), ToKeyword(ac));
        }

        /// <summary>
        /// The table names and their separating commas are merged by ToCommaSeq, in the same way as
        /// in CreateMLAccept.
        /// </summary>
        protected TdsMLReleaseMLoad CreateMLReleaseMLoad(Token point, Token rl, Token ml, IList<TdsTableName> names, IList<Token> commas, Token tin, Token apply)
        {
            return new TdsMLReleaseMLoad(ToOperator(point), ToKeyword(rl), ToKeyword(ml),
                ToCommaSeq(names, commas), ToKeyword(tin), ToKeyword(apply));
        }

        protected TdsMLDateForm CreateMLDateForm(Token point, Token tk, Token dt)
        {
            // The date-form token goes through ToMLDateFormKeyword, so only the two listed kinds
            // are accepted.
            return new TdsMLDateForm(ToOperator(point), ToKeyword(tk), ToMLDateFormKeyword(dt));
        }

        /// <summary>
        /// Accepts only _INTEGERDATE and _ANSIDATE, mapping them to IntegerDate and Ansidate in the
        /// DateFormKeyword enum.
        /// </summary>
        protected TdsMLDateFormKeyword ToMLDateFormKeyword(Token tk)
        {
            if (tk == null)
                return null;
            DateFormKeyword type;
            if (tk.kind == Tokens._INTEGERDATE)
                type = DateFormKeyword.IntegerDate;
            else if (tk.kind == Tokens._ANSIDATE)
                type = DateFormKeyword.Ansidate;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsMLDateFormKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        protected TdsFLDateForm CreateFLDateForm(Token tk, Token dt)
        {
            return new TdsFLDateForm(ToKeyword(tk), ToFLDateFormKeyword(dt));
        }

        /// <summary>
        /// Uses the same token kinds and the same DateFormKeyword enum as ToMLDateFormKeyword, but
        /// returns the FL-specific node type.
        /// </summary>
        protected TdsFLDateFormKeyword ToFLDateFormKeyword(Token tk)
        {
            if (tk == null)
                return null;
            DateFormKeyword type;
            if (tk.kind == Tokens._INTEGERDATE)
                type = DateFormKeyword.IntegerDate;
            else if (tk.kind == Tokens._ANSIDATE)
                type = DateFormKeyword.Ansidate;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsFLDateFormKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// Takes the same arguments as CreateMLAxsmod and differs only in the node type it returns.
        /// </summary>
        protected TdsFLAxsmod CreateFLAxsmod(Token tk, Token id, TdsLiteralExpr ex)
        {
            return new TdsFLAxsmod(ToKeyword(tk), ToIdent(id), ex);
        }

        protected TdsMLAxsmod CreateMLAxsmod(Token tk, Token id, TdsLiteralExpr ex)
        {
            return new TdsMLAxsmod(ToKeyword(tk), ToIdent(id), ex);
        }

        protected TdsMLLogMech CreateMLLogMech(Token point, Token tk)
        {
            return new TdsMLLogMech(ToOperator(point), ToKeyword(tk));
        }

        /// <summary>
        /// Same shape as the ML variant: a point operator followed by one keyword.
        /// </summary>
        protected TdsFLLogMech CreateFLLogMech(Token point, Token tk)
        {
            return new TdsFLLogMech(ToOperator(point), ToKeyword(tk));
        }

        protected TdsMLLogData CreateMLLogData(Token point, Token tk)
        {
            return new TdsMLLogData(ToOperator(point), ToKeyword(tk));
        }

        protected TdsFLLogData CreateFLLogData(Token point, Token tk)
        {
            return new TdsFLLogData(ToOperator(point), ToKeyword(tk));
        }

        /// <summary>
        /// The table name is passed through as a node, while both leading tokens become keywords.
        /// </summary>
        protected TdsFLHelpTable CreateFLHelpTable(Token tkhelp, Token tktable, TdsTableName name)
        {
            return new TdsFLHelpTable(ToKeyword(tkhelp), ToKeyword(tktable), name);
        }

        protected TdsFLHelp CreateFLHelp(Token tk)
        {
            return new TdsFLHelp(ToKeyword(tk));
        }

        protected TdsFLClear CreateFLClear(Token tk)
        {
            return new TdsFLClear(ToKeyword(tk));
        }

        #endregion

        #region Common

        /// <summary>
        /// The shared tenacity node is wrapped later by CreateTPTenacity or CreateFLTenacity; the
        /// number comes in as an already-built literal expression.
        /// </summary>
        protected TdsCommonTenacity CreateCommonTenacity(Token tk, TdsLiteralExpr mn)
        {
            return new TdsCommonTenacity(ToKeyword(tk), mn);
        }

        protected TdsFLTenacity CreateFLTenacity(TdsCommonTenacity tenacity)
        {
            return new TdsFLTenacity(tenacity);
        }

        protected TdsFLSleep CreateFLSleep(TdsCommonSleep sleep)
        {
            return new TdsFLSleep(sleep);
        }

        /// <summary>
        /// The low level accepts three kinds of action (exit, msg, queue), while
        /// CreateFLNotifyHighOrMedium accepts only exit or msg.
        /// </summary>
        protected TdsFLNotifyLow CreateFLNotifyLow(Token tk, Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> emq)
        {
            return new TdsFLNotifyLow(ToKeyword(tk), emq);
        }

        protected TdsFLQueue CreateFLQueue(Token tk, TdsLiteralExpr le)
        {
            return new TdsFLQueue(ToKeyword(tk), le);
        }

        /// <summary>
        /// This overload takes an already-built mode node; the next one takes a raw token and
        /// stores it as a plain keyword.
        /// </summary>
        protected TdsFLNotify CreateFLNotify(Token tk, TdsFLNotifyMode md)
        {
            return new TdsFLNotify(ToKeyword(tk), md);
        }
        protected TdsFLNotify CreateFLNotify(Token tk, Token md)
        {
            return new TdsFLNotify(ToKeyword(tk), ToKeyword(md));
        }
        protected TdsFLNotifyHighOrMedium CreateFLNotifyHighOrMedium(Token tk, Choice<TdsFLExit, TdsFLMsg> em)
        {
            // The level token goes through ToFLHighOrMediumKeyword, so it must be of kind _HIGH or
            // _MEDIUM or be null.
            return new TdsFLNotifyHighOrMedium(ToFLHighOrMediumKeyword(tk), em);
        }

        /// <summary>
        /// Maps _HIGH and _MEDIUM to HighOrMediumKeywords; any other kind throws.
        /// </summary>
        protected TdsFLHighOrMediumKeyword ToFLHighOrMediumKeyword(Token tk)
        {
            if (tk == null)
                return null;
            HighOrMediumKeywords type;
            if (tk.kind == Tokens._HIGH)
                type = HighOrMediumKeywords.High;
            else if (tk.kind == Tokens._MEDIUM)
                type = HighOrMediumKeywords.Medium;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsFLHighOrMediumKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        protected TdsFLMsg CreateFLMsg(Token tk, Token ss)
        {
            // The keyword goes through ToFLMsgKeyword, so only its three listed kinds are
            // accepted, and the string token becomes a literal.
            return new TdsFLMsg(ToFLMsgKeyword(tk), ToLiteral(ss));
        }

        /// <summary>
        /// Three kinds are accepted here: _MSG, _MSG64 and _MSGEON, mapped to Msg, Msg64 and
        /// Msgeon.
        /// </summary>
        protected TdsFLMsgKeyword ToFLMsgKeyword(Token tk)
        {
            if (tk == null)
                return null;
            MsgKeywords type;
            if (tk.kind == Tokens._MSG)
                type = MsgKeywords.Msg;
            else if (tk.kind == Tokens._MSG64)
                type = MsgKeywords.Msg64;
            else if (tk.kind == Tokens._MSGEON)
                type = MsgKeywords.Msgeon;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsFLMsgKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        protected TdsFLExit CreateFLExit(Token tk, Token id, TdsFLText tx)
        {
            // The optional text part comes in as an already-built TdsFLText from CreateFLText.
            return new TdsFLExit(ToFLExitKeyword(tk), ToIdent(id), tx);
        }

        /// <summary>
        /// Same three-way mapping as ToFLMsgKeyword, for _EXIT, _EXIT64 and _EXITEON.
        /// </summary>
        protected TdsFLExitKeyword ToFLExitKeyword(Token tk)
        {
            if (tk == null)
                return null;
            ExitKeywords type;
            if (tk.kind == Tokens._EXIT)
                type = ExitKeywords.Exit;
            else if (tk.kind == Tokens._EXIT64)
                type = ExitKeywords.Exit64;
            else if (tk.kind == Tokens._EXITEON)
                type = ExitKeywords.Exiteon;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            AtomMetadata metadata = default(AtomMetadata);
            return new TdsFLExitKeyword(tk.val, type, ref CreateAtomMetadata(tk, ref metadata));
        }

        protected TdsFLText CreateFLText(Token tk, Token ss)
        {
            return new TdsFLText(ToKeyword(tk), ToLiteral(ss));
        }

        #endregion

        #region 17.10 PACK TPump

        /// <summary>
        /// The filler is built once as a TdsCommonFiller and wrapped here for TPump, or by
        /// CreateMLFiller for ML.
        /// </summary>
        protected TdsTPumpFiller CreateTPFiller(TdsCommonFiller filler)
        {
            return new TdsTPumpFiller(filler);
        }

        #endregion

        #region ML Filler

        protected TdsMLFiller CreateMLFiller(TdsCommonFiller filler)
        {
            return new TdsMLFiller(filler);
        }

        #endregion
    }
}
