/*
 * Factory methods that grammar actions in the parser call to turn scanner tokens and already-built
 * subtrees into AST nodes for field, drop, notify, message, exit, session, error-table,
 * work-table, log-table and layout clauses. Nodes are built bottom-up: child results such as
 * CreateMLFieldStatement, CreateMLNullIfExpression, CreateFieldDrop or CreateCommonMacroCharset
 * are passed into the parent creator. Raw tokens become atoms through the class's ToOperator,
 * ToKeyword, ToLiteral, ToIdent, ToPunctuator and CreateLiteralExpr helpers. Several private
 * converters map a token kind onto a small enum and build a typed keyword atom that keeps the
 * token text; they return null for a null token and throw InvalidOperationException for any other
 * kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.T12Data.Script.Parser {
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser {
        /// <summary>
        /// The parser's SqlDataType is wrapped in a TdsDataType, so the filler carries the
        /// script-level type node; the dot, keyword and identifier tokens become operator, keyword
        /// and literal atoms in that order.
        /// </summary>
        protected TdsCommonFiller CreateCommonFiller (Token point, Token tk, Token ident, TdsStartPosition pos, SqlDataType dataType)
            => new TdsCommonFiller(ToOperator(point), ToKeyword(tk), ToLiteral(ident), pos, new TdsDataType(dataType));

        /// <summary>
        /// Combines the leading dot, FIELD keyword and field name with the statement, null-if and
        /// drop parts built beforehand by CreateMLFieldStatement, CreateMLNullIfExpression and
        /// CreateFieldDrop; the keyword is passed with Keyword.Field alongside the token.
        /// </summary>
        protected TdsMLField CreateMLField(Token point, Token field, Token id, TdsMLFieldStatement stat, TdsMLNullIfExpression ni, TdsFieldDrop dr)
            => new TdsMLField(ToOperator(point), ToKeyword(field, global::Miberia.T12Data.Script.Ast.Keyword.Field), ToLiteral(id), stat, ni, dr);

        protected TdsMLNullIfExpression CreateMLNullIfExpression(Token ni, TdsExpr cond)
            => new TdsMLNullIfExpression(ToKeyword(ni, global::Miberia.T12Data.Script.Ast.Keyword.NullIf), cond);

        /// <summary>
        /// The first leading/trailing and nulls/blanks pair and the optional second pair after AND
        /// go through converters that return null for a null token, so an absent second pair leaves
        /// those parts null.
        /// </summary>
        protected TdsFieldDrop CreateFieldDrop(Token dr, Token lt, Token nb, Token and, Token ltopt, Token nbopt)
            => new TdsFieldDrop(ToKeyword(dr, global::Miberia.T12Data.Script.Ast.Keyword.Drop), ToLeadingOrTrailingKeyword(lt), ToNullsOrBlanksKeyword(nb), ToKeyword(and, global::Miberia.T12Data.Script.Ast.Keyword.And), ToLeadingOrTrailingKeyword(ltopt), ToNullsOrBlanksKeyword(nbopt));

        /// <summary>
        /// LEADING maps to Leading and TRAILING to Trailing; the atom keeps tk.val, the token's own
        /// text, next to the enum value.
        /// </summary>
        TdsLeadingOrTrailingKeyword ToLeadingOrTrailingKeyword(Token tk) {
            if (tk is null)
                return null;

            LeadingOrTrailingKeyword key;
            if (tk.kind == Tokens._LEADING)
                key = LeadingOrTrailingKeyword.Leading;
            else if (tk.kind == Tokens._TRAILING)
                key = LeadingOrTrailingKeyword.Trailing;
            else
                throw new InvalidOperationException($"Unknown LeadingOrTrailingKeyword with kind {tk.kind}.");

            // metadata starts as default and is handed by ref to CreateAtomMetadata, whose ref
            // return goes straight into the constructor's ref parameter.
            AtomMetadata metadata = default;
            return new TdsLeadingOrTrailingKeyword(tk.val, key, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Same pattern as ToLeadingOrTrailingKeyword: NULLS maps to Nulls and BLANKS to Blanks,
        /// null gives null and other kinds throw.
        /// </summary>
        TdsNullsOrBlanksKeyword ToNullsOrBlanksKeyword(Token tk) {
            if (tk is null)
                return null;

            NullsOrBlanksKeyword key;
            if (tk.kind == Tokens._NULLS)
                key = NullsOrBlanksKeyword.Nulls;
            else if (tk.kind == Tokens._BLANKS)
                key = NullsOrBlanksKeyword.Blanks;
            else
                throw new InvalidOperationException($"Unknown LeadingOrTrailingKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsNullsOrBlanksKeyword(tk.val, key, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// pos comes from CreateStartPosition and can be null when the position token was an
        /// identifier or absent; the data type is wrapped the same way as in CreateCommonFiller.
        /// </summary>
        protected TdsMLFieldStatement CreateMLFieldStatement(TdsStartPosition pos, SqlDataType td)
            => new TdsMLFieldStatement(pos, new TdsDataType(td));

        /// <summary>
        /// Mirrors CreateMLField but adds the macro charset part from CreateCommonMacroCharset and
        /// a trailing KEY token passed with Keyword.Key.
        /// </summary>
        protected TdsTPumpField CreateTPField(Token point, Token field, Token id, TdsTPumpFieldStatement stat, TdsCommonMacrocharset mc, TdsTPumpNullIf ni, TdsFieldDrop dr, Token ky)
            => new TdsTPumpField(ToOperator(point), ToKeyword(field, global::Miberia.T12Data.Script.Ast.Keyword.Field), ToLiteral(id), stat, mc, ni, dr, ToKeyword(ky, global::Miberia.T12Data.Script.Ast.Keyword.Key));

        protected TdsTPumpNullIf CreateTPNullIf(Token ni, TdsExpr cond)
            => new TdsTPumpNullIf(ToKeyword(ni, global::Miberia.T12Data.Script.Ast.Keyword.NullIf), cond);

        protected TdsTPumpFieldStatement CreateTPFieldStatement(TdsStartPosition pos, SqlDataType td)
            => new TdsTPumpFieldStatement(pos, new TdsDataType(td));

        /// <summary>
        /// The cast requires concat to be a SqlConcatenation at runtime; any other SqlExpr makes it
        /// throw InvalidCastException, while a null reference passes through as null.
        /// </summary>
        protected TdsConcatenation CreateMLConcatenation(SqlExpr concat)
            => new TdsConcatenation((SqlConcatenation)concat);

        /// <summary>
        /// emq holds the exit, message or queue alternative the grammar matched; only this low
        /// variant admits a queue, the high-or-medium variant takes exit or message only.
        /// </summary>
        protected TdsMLNotifyLow CreateMLNotifyLow(Token tk, Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> emq)
            => new TdsMLNotifyLow(ToKeyword(tk), emq);

        protected TdsMLQueue CreateMLQueue(Token tk, TdsLiteralExpr le)
            => new TdsMLQueue(ToKeyword(tk), le);

        protected TdsMLNotify CreateMLNotify(Token tk, TdsMLNotifyMode md)
            => new TdsMLNotify(ToKeyword(tk), md);

        /// <summary>
        /// Overload for a mode given as a raw token, which becomes a plain keyword atom instead of
        /// a prebuilt TdsMLNotifyMode node.
        /// </summary>
        protected TdsMLNotify CreateMLNotify(Token tk, Token md)
            => new TdsMLNotify(ToKeyword(tk), ToKeyword(md));

        /// <summary>
        /// The level token is turned into a typed HIGH or MEDIUM keyword, so a token of any other
        /// kind throws here rather than producing a node.
        /// </summary>
        protected TdsMLNotifyHighOrMedium CreateMLNotifyHighOrMedium(Token tk, Choice<TdsMLExit, TdsMLMsg> em)
            => new TdsMLNotifyHighOrMedium(ToMLHighOrMediumKeyword(tk), em);

        /// <summary>
        /// HIGH maps to High and MEDIUM to Medium; null returns null and any other kind throws
        /// InvalidOperationException.
        /// </summary>
        protected TdsMLHighOrMediumKeyword ToMLHighOrMediumKeyword(Token tk) {
            if (tk is null)
                return null;

            HighOrMediumKeywords key;
            if (tk.kind == Tokens._HIGH) {
                key = HighOrMediumKeywords.High;
            }
            else if (tk.kind == Tokens._MEDIUM) {
                key = HighOrMediumKeywords.Medium;
            }
            else {
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            }

            AtomMetadata metadata = default;
            return new TdsMLHighOrMediumKeyword(tk.val, key, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// The message keyword goes through ToMLMsgKeyword so MSG, MSG64 and MSGEON stay
        /// distinguishable; ss becomes a literal atom.
        /// </summary>
        protected TdsMLMsg CreateMLMsg(Token tk, Token ss)
            => new TdsMLMsg(ToMLMsgKeyword(tk), ToLiteral(ss));

        /// <summary>
        /// The switch maps the MSG, MSG64 and MSGEON token kinds to Msg, Msg64 and Msgeon; any
        /// other kind reaches default and throws.
        /// </summary>
        protected TdsMLMsgKeyword ToMLMsgKeyword(Token tk) {
            if (tk is null)
                return null;

            MsgKeywords key;
            switch (tk.kind) {
                case Tokens.MSG:
                    key = MsgKeywords.Msg;
                    break;
                case Tokens.MSG64:
                    key = MsgKeywords.Msg64;
                    break;
                case Tokens.MSGEON:
                    key = MsgKeywords.Msgeon;
                    break;
                default:
                    throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            }

            AtomMetadata metadata = default;
            return new TdsMLMsgKeyword(tk.val, key, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// The exit node joins the typed keyword from ToExitKeyword, an identifier atom and the
        /// text node built by CreateMLText.
        /// </summary>
        protected TdsMLExit CreateMLExit(Token tk, Token id, TdsMLText tx)
            => new TdsMLExit(ToExitKeyword(tk), ToIdent(id), tx);

        /// <summary>
        /// EXIT, EXIT64 and EXITEON map to Exit, Exit64 and Exiteon; null returns null and other
        /// kinds throw.
        /// </summary>
        protected TdsExitKeyword ToExitKeyword(Token tk) {
            if (tk is null)
                return null;

            ExitKeywords key;
            switch (tk.kind) {
                case Tokens.EXIT:
                    key = ExitKeywords.Exit;
                    break;
                case Tokens.EXIT64:
                    key = ExitKeywords.Exit64;
                    break;
                case Tokens.EXITEON:
                    key = ExitKeywords.Exiteon;
                    break;
                default:
                    throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            }

            AtomMetadata metadata = default;
            return new TdsExitKeyword(tk.val, key, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected TdsMLText CreateMLText(Token tk, Token ss)
            => new TdsMLText(ToKeyword(tk), ToLiteral(ss));

        protected TdsMLDataEncryption CreateMLDataEncryption(Token tk, TdsLiteralExpr vl)
            => new TdsMLDataEncryption(ToKeyword(tk), vl);

        /// <summary>
        /// tm is converted by ToMLAmpCheckKeyword, so only NONE, APPLY or ALL tokens, or null, are
        /// accepted for the mode.
        /// </summary>
        protected TdsMLAmpCheck CreateMLAmpCheck(Token tk, Token tm)
            => new TdsMLAmpCheck(ToKeyword(tk), ToMLAmpCheckKeyword(tm));

        /// <summary>
        /// NONE maps to None, APPLY to Apply and ALL to All, each atom keeping the token text.
        /// </summary>
        protected TdsMLAmpCheckKeyword ToMLAmpCheckKeyword(Token tk) {
            if (tk is null)
                return null;

            AmpCheckKeywords key;
            switch (tk.kind) {
                case Tokens.NONE:
                    key = AmpCheckKeywords.None;
                    break;
                case Tokens.APPLY:
                    key = AmpCheckKeywords.Apply;
                    break;
                case Tokens.ALL:
                    key = AmpCheckKeywords.All;
                    break;
                default:
                    throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
            }

            AtomMetadata metadata = default;
            return new TdsMLAmpCheckKeyword(tk.val, key, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected TdsMLTenacity CreateMLTenacity(TdsCommonTenacity tenacity)
            => new TdsMLTenacity(tenacity);

        protected TdsMLSleep CreateMLSleep(TdsCommonSleep sleep)
            => new TdsMLSleep(sleep);

        protected TdsMLTableWait CreateMLTableWait(Token tk, TdsLiteralExpr mn)
            => new TdsMLTableWait(ToKeyword(tk), mn);

        /// <summary>
        /// mx.kind is read before anything else, so mx must not be null. A star token such as "*"
        /// is kept as an operator atom, while a number such as "8" becomes a literal expression;
        /// min is built separately by CreateMLoadSessionsMin.
        /// </summary>
        protected TdsMLSessions CreateMLoadSessions(Token tk, Token mx, TdsMLSessionsMin min) {
            if (mx.kind == Tokens._STAR) {
                return new TdsMLSessions(ToKeyword(tk), ToOperator(mx), min);
            }

            return new TdsMLSessions(ToKeyword(tk), CreateLiteralExpr(mx), min);
        }

        /// <summary>
        /// Same star-or-literal choice as the maximum: "*" yields an operator atom, any other token
        /// goes through CreateLiteralExpr; tk must not be null.
        /// </summary>
        protected TdsMLSessionsMin CreateMLoadSessionsMin(Token tk) {
            if (tk.kind == Tokens._STAR) {
                return new TdsMLSessionsMin(ToOperator(tk));
            }

            return new TdsMLSessionsMin(CreateLiteralExpr(tk));
        }

        TdsMLCheckpoint CreateMLCheckpoint(Token tk, TdsLiteralExpr rate)
            => new TdsMLCheckpoint(ToKeyword(tk), rate);

        /// <summary>
        /// Holds two separate literal expressions, m and n, both parsed before this call.
        /// </summary>
        TdsMLErrLimit CreateMLErrLimit(Token tk, TdsLiteralExpr m, TdsLiteralExpr n)
            => new TdsMLErrLimit(ToKeyword(tk), m, n);

        /// <summary>
        /// Each entry in names is a pair built by CreateMLErrorTablesNames; ToCommaSeq receives the
        /// entries together with the comma tokens that separated them.
        /// </summary>
        TdsMLErrorTables CreateMLErrorTables(Token tk, IList<TdsMLErrorTablesNames> names, IList<Token> commas)
            => new TdsMLErrorTables(ToKeyword(tk), ToCommaSeq(names, commas));

        TdsMLErrorTablesNames CreateMLErrorTablesNames(TdsTableName tname01, TdsTableName tname02) {
            return new TdsMLErrorTablesNames(tname01, tname02);
        }

        TdsMLWorkTables CreateMLWorkTables(Token tkworktables, IList<TdsTableName> tablenames, IList<Token> commas)
            => new TdsMLWorkTables(ToKeyword(tkworktables), ToCommaSeq(tablenames, commas));

        TdsMLBeginDeleteMLoad CreateMLBeginDeleteMLoad(Token point, Token tkbegin, Token tkdelete, Token tkmload, Token tktables, TdsTableName tablename, TdsMLBeginOption op)
            => new TdsMLBeginDeleteMLoad(ToOperator(point), ToKeyword(tkbegin), ToKeyword(tkdelete), ToKeyword(tkmload), ToKeyword(tktables), tablename, op);

        /// <summary>
        /// The table names are joined with their comma tokens by ToCommaSeq, while the option list
        /// has no separators and is turned into a sequence with ToSeq.
        /// </summary>
        TdsMLBeginMLoad CreateMLBeginMLoad(Token point, Token tkbegin, Token tkimport, Token tkmload, Token tknodrop, Token tktables, IList<TdsTableName> tablenames, IList<Token> commas, IList<TdsMLBeginOption> op)
            => new TdsMLBeginMLoad(ToOperator(point), ToKeyword(tkbegin), ToKeyword(tkimport), ToKeyword(tkmload), ToKeyword(tknodrop), ToKeyword(tktables), ToCommaSeq(tablenames, commas), op.ToSeq());

        TdsTPumpEndLoad CreateTPEndLoad(Token point, Token end, Token load)
            => new TdsTPumpEndLoad(ToOperator(point), ToKeyword(end), ToKeyword(load));

        TdsTPumpName CreateTPName(Token point, Token name, TdsSingleAccess ex)
            => new TdsTPumpName(ToOperator(point), ToKeyword(name), ex);

        TdsTPumpLogTable CreateTPLogTable(TdsCommonLogTable logtable)
            => new TdsTPumpLogTable(logtable);

        TdsMLLogTable CreateMLLogTable(TdsCommonLogTable logtable)
            => new TdsMLLogTable(logtable);

        TdsCommonSleep CreateCommonSleep(Token sleep, TdsLiteralExpr ex)
            => new TdsCommonSleep(ToKeyword(sleep), ex);

        /// <summary>
        /// The same common log-table node is wrapped by both CreateTPLogTable and CreateMLLogTable;
        /// the keyword is passed with Keyword.LogTable.
        /// </summary>
        TdsCommonLogTable CreateCommonLogTable(Token point, Token lt, TdsTableName tableName) {
            return new TdsCommonLogTable(ToOperator(point), ToKeyword(lt, global::Miberia.T12Data.Script.Ast.Keyword.LogTable), tableName);
        }

        /// <summary>
        /// A null token or an identifier means no explicit start position and yields null; "*"
        /// yields a TdsStar, an integer constant such as "1" yields a TdsPosition around its
        /// literal, and any other kind throws.
        /// </summary>
        TdsStartPosition CreateStartPosition(Token starOrInteger) {
            if (starOrInteger is null || starOrInteger.kind == Tokens._IDENT)
                return null;

            if (starOrInteger.kind == Tokens._STAR)
                return new TdsStar(ToOperator(starOrInteger));

            if (starOrInteger.kind == Tokens._INTCON)
                return new TdsPosition(CreateLiteralExpr(starOrInteger));

            throw new InvalidOperationException($"Unknown Start position token with kind {starOrInteger.kind}.");
        }

        /// <summary>
        /// Each parenthesis is optional: a null token becomes Option.Empty, otherwise the
        /// punctuator is wrapped with Option.New; the cast gives both branches of the conditional
        /// the same Option&lt;TdsPunctuator&gt; type.
        /// </summary>
        TdsCommonMacrocharset CreateCommonMacroCharset(Token mc, Token lpar, TdsSingleAccess sa, Token rpar) {
            return new TdsCommonMacrocharset(ToKeyword(mc), lpar is not null ? Option.New(ToPunctuator(lpar)) : (Option<TdsPunctuator>)Option.Empty, sa, rpar is not null ? Option.New(ToPunctuator(rpar)) : (Option<TdsPunctuator>)Option.Empty);
        }

        /// <summary>
        /// Unlike CreateMLoadLayout, this layout also carries the macro charset part between the
        /// name and the continue-if or indicators part.
        /// </summary>
        TdsTPumpLayout CreateTPLayout(Token point, Token ly, Token i, TdsCommonMacrocharset macro, TdsContinueIfOrIndicators ci) {
            return new TdsTPumpLayout(ToOperator(point), ToKeyword(ly), ToIdent(i), macro, ci);
        }

        TdsMLLayout CreateMLoadLayout(Token point, Token ly, Token i, TdsContinueIfOrIndicators ci) {
            return new TdsMLLayout(ToOperator(point), ToKeyword(ly), ToIdent(i), ci);
        }

        /// <summary>
        /// s holds either a bare keyword or a continue-if clause built by CreateContinueIf.
        /// </summary>
        TdsContinueIfOrIndicators CreateContinueIfOrIndicators(Choice<TdsKeyword, TdsContinueIf> s) {
            return new TdsContinueIfOrIndicators(s);
        }

        /// <summary>
        /// The CONTINUEIF keyword is passed with Keyword.ContinueIf, and expr is the condition
        /// already parsed as a TdsExpr.
        /// </summary>
        TdsContinueIf CreateContinueIf(Token ci, TdsExpr expr) {
            return new TdsContinueIf(ToKeyword(ci, global::Miberia.T12Data.Script.Ast.Keyword.ContinueIf), expr);
        }
    }
}
