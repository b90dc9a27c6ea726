/*
 * Turns tokens that the grammar has already matched into immutable AST nodes, one builder per
 * command form, by running each token through ToOperator, ToKeyword, ToLiteral or ToComma and
 * handing the results to the matching DS constructor. Commands that take a parameter list have a
 * list overload, which passes the literal tokens and the comma tokens together to ToSeq with one
 * converter for each kind, and most also have a single-token overload whose parameter part stays
 * null when that token is absent. The builders read no shared state, so the grammar can call them
 * in any order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using SF = SnowFlake.Common.Script.Ast;
using PDS = Miberia.T12Data.Sql.Parser;
using DS = Miberia.T12Data.Script.Ast;
using CP = System.ComponentModel.Composition;

#pragma warning disable 219
#pragma warning disable 162

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<DS.TdsSource>, SF.IScriptParser
    {
        /// <summary>
        /// List form: ns holds the literal tokens and commas holds the separators between them, and
        /// both are passed to ToSeq over their full ranges (0 to Count), with ToLiteral converting
        /// items and ToComma converting separators; for an input like 1, 2, 3 that means three
        /// literals and two commas.
        /// </summary>
        private DS.TdsFoldLine CreateFoldLine(Token point, Token fet, Token fold, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            // A single-item list yields no separator tokens, so a null commas list is replaced by
            // an empty one before commas.Count is read; ns gets no such guard and must be
            // non-null.
            if (commas == null) commas = new List<Token>();
            
            // spearate the list into literals and commas
            var parameters = new DS.TdsFoldLineParameters (
                new DS.TdsLiteralPunctuatorSequence (ns.ToSeq(0, ns.Count, commas, 0, commas.Count, ToLiteral, t => ToComma(t))));
            
            return new DS.TdsFoldLine (ToOperator(point), ToKeyword(fet), ToKeyword(fold), ToKeyword(onOff), parameters);
        }
        /// <summary>
        /// Single-token form: when the optional token was not matched, parameters stays null and
        /// the node is built without a parameter part; otherwise that token becomes the only
        /// parameter, as a keyword.
        /// </summary>
        private DS.TdsFoldLine CreateFoldLine(Token point, Token fet, Token fold, Token onOff, Token all)
        {
            
            DS.TdsFoldLineParameters parameters = null;
            if (all != null) {
                parameters = new DS.TdsFoldLineParameters (ToKeyword (all));
            }
            
            return new DS.TdsFoldLine (ToOperator(point), ToKeyword(fet), ToKeyword(fold), ToKeyword(onOff), parameters);
        }
        
        
        
        
        
        

        /// <summary>
        /// Parameterless command: just the operator, the two keywords and the on/off keyword, with
        /// nothing to validate here.
        /// </summary>
        private DS.TdsFormat CreateFormat(Token point, Token fet, Token format, Token onOff)
        {
            return new DS.TdsFormat (ToOperator(point), ToKeyword(fet), ToKeyword(format), ToKeyword(onOff));
        }
        
        
        
        /// <summary>
        /// Same four-token shape as CreateFormat, differing only in the node type built.
        /// </summary>
        private DS.TdsFullyear CreateFullyear(Token point, Token fet, Token fy, Token onOff)
        {
            return new DS.TdsFullyear (ToOperator(point), ToKeyword(fet), ToKeyword(fy), ToKeyword(onOff));
        }
        
        
        /// <summary>
        /// Four-token node, same pattern as CreateFormat.
        /// </summary>
        private DS.TdsIndicatorMode CreateIndicatorMode(Token point, Token fet, Token ind, Token onOff)
        {
            return new DS.TdsIndicatorMode (ToOperator(point), ToKeyword(fet), ToKeyword(ind), ToKeyword(onOff));
        }
        
        
        /// <summary>
        /// Four-token node, same pattern as CreateFormat.
        /// </summary>
        private DS.TdsIndicData CreateIndicData(Token point, Token fet, Token ind, Token onOff)
        {
            return new DS.TdsIndicData (ToOperator(point), ToKeyword(fet), ToKeyword(ind), ToKeyword(onOff));
        }
        
        
        
        /// <summary>
        /// Same list handling as CreateFoldLine, but the sequence is wrapped in TdsOmitParameters.
        /// </summary>
        private DS.TdsOmit CreateOmit(Token point, Token fet, Token omit, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            // Substitutes an empty separator list for null so commas.Count is valid when there is
            // only one literal.
            if (commas == null) commas = new List<Token>();
            
            // spearate the list into literals and commas
            var parameters = new DS.TdsOmitParameters (
                new DS.TdsLiteralPunctuatorSequence (ns.ToSeq(0, ns.Count, commas, 0, commas.Count, ToLiteral, t => ToComma(t))));
            return new DS.TdsOmit (ToOperator(point), ToKeyword(fet), ToKeyword(omit), ToKeyword(onOff), parameters);
        }
        /// <summary>
        /// A null optional token leaves the omit node with null parameters instead of an empty
        /// parameter object.
        /// </summary>
        private DS.TdsOmit CreateOmit(Token point, Token fet, Token omit, Token onOff, Token all)
        {
            
            DS.TdsOmitParameters parameters = null;
            if (all != null) {
                parameters = new DS.TdsOmitParameters (ToKeyword (all));
            }
            return new DS.TdsOmit (ToOperator(point), ToKeyword(fet), ToKeyword(omit), ToKeyword(onOff), parameters);
        }
        
        
        
        
        
        
        
        
        
        
        
        /// <summary>
        /// List form for underline; literals and commas are combined exactly as in CreateFoldLine.
        /// </summary>
        private DS.TdsUnderLine CreateUnderLine(Token point, Token fet, Token uline, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            if (commas == null) commas = new List<Token>();
            
            // spearate the list into literals and commas
            var parameters = new DS.TdsUnderLineParameters (
                new DS.TdsLiteralPunctuatorSequence (ns.ToSeq(0, ns.Count, commas, 0, commas.Count, ToLiteral, t => ToComma(t))));
            
            return new DS.TdsUnderLine (ToOperator(point), ToKeyword(fet), ToKeyword(uline), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// Single-token form; parameters stays null when no token was matched.
        /// </summary>
        private DS.TdsUnderLine CreateUnderLine(Token point, Token fet, Token uline, Token onOff, Token all)
        {
            
            DS.TdsUnderLineParameters parameters = null;
            if (all != null) {
                parameters = new DS.TdsUnderLineParameters (ToKeyword (all));
            }
            
            return new DS.TdsUnderLine (ToOperator(point), ToKeyword(fet), ToKeyword(uline), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// The command keyword arrives in a parameter named uline, and it is turned into a keyword
        /// like in every other builder.
        /// </summary>
        private DS.TdsSkipDouble CreateSkipDouble(Token point, Token fet, Token uline, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            if (commas == null) commas = new List<Token>();
            
            // spearate the list into literals and commas
            var parameters = new DS.TdsSkipDoubleParameters (
                new DS.TdsLiteralPunctuatorSequence (ns.ToSeq(0, ns.Count, commas, 0, commas.Count, ToLiteral, t => ToComma(t))));
            
            return new DS.TdsSkipDouble (ToOperator(point), ToKeyword(fet), ToKeyword(uline), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// Single-token form; a null token gives a node whose parameters are null.
        /// </summary>
        private DS.TdsSkipDouble CreateSkipDouble(Token point, Token fet, Token uline, Token onOff, Token all)
        {
            
            DS.TdsSkipDoubleParameters parameters = null;
            if (all != null) {
                parameters = new DS.TdsSkipDoubleParameters (ToKeyword (all));
            }
            
            return new DS.TdsSkipDouble (ToOperator(point), ToKeyword(fet), ToKeyword(uline), ToKeyword(onOff), parameters);
        }
        
        
        /// <summary>
        /// List form for page breaks, with a null comma list normalised first as in the other list
        /// builders.
        /// </summary>
        private DS.TdsPageBreak CreatePageBreak(Token point, Token fet, Token pb, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            if (commas == null) commas = new List<Token>();
            
            // spearate the list into literals and commas
            var parameters = new DS.TdsPageBreakParameters (
                new DS.TdsLiteralPunctuatorSequence (ns.ToSeq(0, ns.Count, commas, 0, commas.Count, ToLiteral, t => ToComma(t))));
            
            return new DS.TdsPageBreak (ToOperator(point), ToKeyword(fet), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// Single-token form; parameters stays null when the optional token is absent.
        /// </summary>
        private DS.TdsPageBreak CreatePageBreak(Token point, Token fet, Token pb, Token onOff, Token all)
        {
            
            DS.TdsPageBreakParameters parameters = null;
            if (all != null) {
                parameters = new DS.TdsPageBreakParameters (ToKeyword (all));
            }
            
            return new DS.TdsPageBreak (ToOperator(point), ToKeyword(fet), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// Unlike the other optional-token builders, the keyword itself is passed as the last
        /// argument rather than wrapped in a parameters object, and it is null when no token was
        /// matched.
        /// </summary>
        private DS.TdsQuiet CreateQuiet(Token point, Token fet, Token quiet, Token onOff, Token all)
        {
            
            DS.TdsKeyword parameters = null;
            if (all != null) {
                parameters = ToKeyword (all);
            }
            
            return new DS.TdsQuiet (ToOperator(point), ToKeyword(fet), ToKeyword(quiet), ToKeyword(onOff), parameters);
        }
        
        
        /// <summary>
        /// Five-token node: the session keyword and the tworespbufs keyword come before the on/off
        /// keyword.
        /// </summary>
        private DS.TdsSessionTworespbufs CreateSessionTworespbufs(Token point, Token fet, Token session, Token tworespbufs, Token onOff)
        {
            return new DS.TdsSessionTworespbufs (ToOperator(point), ToKeyword(fet), ToKeyword(session), ToKeyword(tworespbufs), ToKeyword(onOff));
        }
        
        
        /// <summary>
        /// The value token is converted with ToLiteral, not ToKeyword, so the node carries it as a
        /// literal.
        /// </summary>
        private DS.TdsSessions CreateSessions(Token point, Token fet, Token sessions, Token value)
        {
            return new DS.TdsSessions (ToOperator(point), ToKeyword(fet), ToKeyword(sessions), ToLiteral(value));
        }
        
        /// <summary>
        /// The value token is treated as a keyword, unlike the literal value in CreateSessions.
        /// </summary>
        private DS.TdsSessionSqlflag CreateSqlFlag(Token point, Token fet, Token session, Token sqlflag, Token value)
        {
            return new DS.TdsSessionSqlflag (ToOperator(point), ToKeyword(fet), ToKeyword(session), ToKeyword(sqlflag), ToKeyword(value));
        }
        
        
        
        /// <summary>
        /// Five-token node whose last token, the semantic, is converted to a keyword.
        /// </summary>
        private DS.TdsSessionTransaction CreateSessionTransaction(Token point, Token fet, Token session, Token transaction, Token semantic)
        {
            return new DS.TdsSessionTransaction (ToOperator(point), ToKeyword(fet), ToKeyword(session), ToKeyword(transaction), ToKeyword(semantic));
        }
        
        
        /// <summary>
        /// The charset argument is stored as a literal, while the tokens before it are keywords.
        /// </summary>
        private DS.TdsSessionCharset CreateSessionCharset(Token point, Token fet, Token session, Token charset, Token charsetArgument)
        {
            return new DS.TdsSessionCharset (ToOperator(point), ToKeyword(fet), ToKeyword(session), ToKeyword(charset), ToLiteral(charsetArgument));
        }
        
        
        private DS.TdsSessionRespbuflen CreateSessionRespbuflen(Token point, Token fet, Token session, Token respbuflen, Token buflen)
        {
            // The buffer length may be either a number or a keyword, so the node takes a Choice of
            // the two, and the branch below decides which side is filled.
            Choice<DS.TdsKeyword, DS.TdsLiteral> nested = default(Choice<DS.TdsKeyword, DS.TdsLiteral>);
            // Only an integer-constant token becomes a literal: a token of kind _INTCON takes the
            // first branch, and a token of any other kind falls through to ToKeyword.
            if (buflen.kind == Tokens._INTCON) {
                nested = ToLiteral(buflen);
            }
            else {
                nested = ToKeyword(buflen);
            }
            return new DS.TdsSessionRespbuflen (ToOperator(point), ToKeyword(fet), ToKeyword(session), ToKeyword(respbuflen), nested);
        }

        /// <summary>
        /// Only the list form exists for side titles; the literals and commas are combined as in
        /// CreateFoldLine.
        /// </summary>
        private DS.TdsSideTitles CreateSideTitles(Token point, Token fet, Token pb, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            // An empty list replaces a null comma list so a single-literal parameter list still
            // builds.
            if (commas == null) commas = new List<Token>();
            
            // spearate the list into literals and commas
            var parameters = new DS.TdsSideTitlesParameters (
                new DS.TdsLiteralPunctuatorSequence (ns.ToSeq(0, ns.Count, commas, 0, commas.Count, ToLiteral, t => ToComma(t))));
            
            return new DS.TdsSideTitles (ToOperator(point), ToKeyword(fet), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
    }
}
