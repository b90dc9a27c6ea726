/*
 * Turns tokens the parser has already matched into AST nodes for statements made of a point token,
 * a set keyword, an option keyword and that option's arguments. Each factory converts the point
 * token with ToOperator, the set and option tokens with ToKeyword, and then turns the trailing
 * tokens into literals, keywords or parameter objects. Title dashes, skip line and suppress each
 * have two overloads: one takes a list of number tokens with their commas, the other a single
 * optional keyword token. The methods share no state; they only call the conversion helpers.
 */
namespace Miberia.T12Data.Script.Parser
{
    using System;
    using System.Collections;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.Tools.Parser;
    using System.Collections.Generic;
    using SnowFlake.Common.Script.Ast;
    using Miberia.T12Data.Script.Ast;
    using Zenletia.Common.AST;
    
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser  {
    #region .Net limitation workarounds

        /// <summary>
        /// If all is null, parameters stays null and the node is built with no parameters object at
        /// all, not with an empty one.
        /// </summary>
        private TdsSideTitles CreateSideTitles(Token point, Token set, Token pb, Token onOff, Token all)
        {
            TdsSideTitlesParameters parameters = null;
            
            if (all != null)
            {
                parameters = new TdsSideTitlesParameters(ToKeyword(all));
            }
            
            return new TdsSideTitles(ToOperator(point), ToKeyword(set), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// Builds the list form of the statement. ns must not be null because its Count is read,
        /// while commas may be null.
        /// </summary>
        private TdsTitleDashes CreateTitleDashes(Token point, Token set, Token pb, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            // A missing comma list is replaced by an empty one so that commas.Count is 0 and ToSeq
            // still gets a valid range. This covers, for example, a single number given with no
            // separators.
            if (commas == null)
            {
                commas = new List<Token>();
            }
            
            // Passes the full range of both lists to ToSeq, which converts number tokens with
            // ToLiteral and comma tokens with ToComma into one literal-punctuator sequence.
            var parameters = new TdsTitleDashesParameters(new TdsLiteralPunctuatorSequence(SequenceExt.ToSeq(ns, 0, ns.Count, commas, 0, commas.Count, t => ToLiteral(t), t => ToComma(t))));
            
            return new TdsTitleDashes(ToOperator(point), ToKeyword(set), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// The keyword form of the same statement. A null all gives a null parameters object, as in
        /// CreateSideTitles.
        /// </summary>
        private TdsTitleDashes CreateTitleDashes(Token point, Token set, Token pb, Token onOff, Token all)
        {
            TdsTitleDashesParameters parameters = null;
            
            if (all != null)
            {
                parameters = new TdsTitleDashesParameters(ToKeyword(all));
            }
            
            return new TdsTitleDashes(ToOperator(point), ToKeyword(set), ToKeyword(pb), ToKeyword(onOff), parameters);
        }

        private TdsErrorOut CreateErrorOut(Token point, Token set, Token errout, Token args)
        {
            return new TdsErrorOut(ToOperator(point), ToKeyword(set), ToKeyword(errout), ToKeyword(args));
        }

        private TdsMaxError CreateMaxError(Token point, Token set, Token maxerr, Token errval)
        {
            return new TdsMaxError(ToOperator(point), ToKeyword(set), ToKeyword(maxerr), ToLiteral(errval));
        }
        
        private TdsPageLength CreatePageLength(Token point, Token set, Token pagel, Token length)
        {
            return new TdsPageLength(ToOperator(point), ToKeyword(set), ToKeyword(pagel), ToLiteral(length));
        }
        
        private TdsDefaults CreateDefaults(Token point, Token set, Token def)
        {
            return new TdsDefaults(ToOperator(point), ToKeyword(set), ToKeyword(def));
        }
        
        private TdsNull CreateNull(Token point, Token set, Token nll, Token a, Token str)
        {
            return new TdsNull(ToOperator(point), ToKeyword(set), ToKeyword(nll), ToKeyword(a), ToLiteral(str));
        }
        
        private TdsHeading CreateHeading(Token point, Token set, Token heading, ITdsHeadingArgument argument)
        {
            // A null argument becomes Option.Empty and any other argument is wrapped with
            // Option.New. The heading token is converted with ToHeadingOrHeadKeywords rather than
            // ToKeyword.
            return new TdsHeading(ToOperator(point), ToKeyword(set), ToHeadingOrHeadKeywords(heading), argument != null ? Option.New(argument) : Option.Empty);
        }
        
        private TdsTitles CreateTitles(Token point, Token set, Token titles, Token onOrOff)
        {
            // The result of ToOnOffKeywords is cast to TdsKeyword. If that helper returned
            // something else, the cast would throw InvalidCastException.
            return new TdsTitles(ToOperator(point), ToKeyword(set), ToKeyword(titles), (TdsKeyword) ToOnOffKeywords(onOrOff));
        }
        
        private TdsRecordLength CreateRecordLength(Token point, Token set, Token recl, Token eq, Token length)
        {
            // The eq token is stored as an operator, and length is stored as a keyword, not as a
            // literal.
            return new TdsRecordLength(ToOperator(point), ToKeyword(set), ToKeyword(recl), ToOperator(eq), ToKeyword(length));
        }
        
        private TdsSetVariable CreateSetVariable(Token point, Token set, Token name, Token to, TdsExpr exp)
        {
            return new TdsSetVariable(ToOperator(point), ToKeyword(set), ToIdent(name), ToKeyword(to), exp);        
        }
        
        private TdsTdp CreateTdp(Token point, Token set, Token tdp, TdsPath file)
        {
            return new TdsTdp(ToOperator(point), ToKeyword(set), ToKeyword(tdp), file);
        }
        
        /// <summary>
        /// Same list handling as CreateTitleDashes: a null commas list becomes empty, and ns must
        /// be present.
        /// </summary>
        private TdsSkipLine CreateSkipLine(Token point, Token set, Token pb, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            if (commas == null)
            {
                commas = new List<Token>();
            }
            
            var parameters = new TdsSkipLineParameters(new TdsLiteralPunctuatorSequence(SequenceExt.ToSeq(ns, 0, ns.Count, commas, 0, commas.Count, t => ToLiteral(t), t => ToComma(t))));
 
            return new TdsSkipLine(ToOperator(point), ToKeyword(set), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// A null all leaves parameters null.
        /// </summary>
        private TdsSkipLine CreateSkipLine(Token point, Token set, Token pb, Token onOff, Token all)
        {
            TdsSkipLineParameters parameters = null;
            
            if (all != null)
            {
                parameters = new TdsSkipLineParameters(ToKeyword(all));
            }
            
            return new TdsSkipLine(ToOperator(point), ToKeyword(set), ToKeyword(pb), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// List form of suppress. A null comma list is treated as empty before ToSeq is called.
        /// </summary>
        private TdsSuppress CreateSuppress(Token point, Token set, Token supp, Token onOff, IList<Token> ns, IList<Token> commas)
        {
            if (commas == null)
            {
                commas = new List<Token>();
            }
            
            var parameters = new TdsSuppressParameters(new TdsLiteralPunctuatorSequence(SequenceExt.ToSeq(ns, 0, ns.Count, commas, 0, commas.Count, t => ToLiteral(t), t => ToComma(t))));
            
            return new TdsSuppress(ToOperator(point), ToKeyword(set), ToKeyword(supp), ToKeyword(onOff), parameters);
        }
        
        /// <summary>
        /// Keyword form of suppress. A missing all token means no parameters object.
        /// </summary>
        private TdsSuppress CreateSuppress(Token point, Token set, Token supp, Token onOff, Token all)
        {
            TdsSuppressParameters parameters = null;
            
            if (all != null)
            {
                parameters = new TdsSuppressParameters(ToKeyword(all));
            }
            
            return new TdsSuppress(ToOperator(point), ToKeyword(set), ToKeyword(supp), ToKeyword(onOff), parameters);
        }
        
        private TdsTrimTrailingSpaces CreateTrimTrailingSpaces(Token point, Token set, Token trimt, Token onOff)
        {
            return new TdsTrimTrailingSpaces(ToOperator(point), ToKeyword(set), ToKeyword(trimt), ToKeyword(onOff));
        }
        
        /// <summary>
        /// reqbuflen and b form an optional trailing pair. CreateKeywordWithNumericValue returns
        /// null unless both are present.
        /// </summary>
        private TdsPack CreatePackStatement(Token point, Token set, Token pack, Token n, Token reqbuflen, Token b)
        {
            return new TdsPack(ToOperator(point), ToKeyword(set), ToKeyword(pack), ToLiteral(n), CreateKeywordWithNumericValue(reqbuflen, b));
        }
        
        /// <summary>
        /// Pairs a keyword token with its numeric value token. If either token is missing, the
        /// result is null, so a keyword with no value is dropped rather than half-built.
        /// </summary>
        private TdsKeywordWithNumericValue CreateKeywordWithNumericValue(Token keyword, Token value)
        {
            if (keyword != null && value != null)
            {
                return new TdsKeywordWithNumericValue(ToKeyword(keyword), ToLiteral(value));
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Chooses among three argument shapes. With no arg, the default Option value is used. A
        /// token of kind _DEFAULT becomes a keyword. Any other token, such as a number, becomes a
        /// literal.
        /// </summary>
        private TdsDecimalDigits CreateDecimalDigits(Token point, Token set, Token dd, Token arg)
        {
            if (arg == null)
            {
                return new TdsDecimalDigits(ToOperator(point), ToKeyword(set), ToKeyword(dd), default(Option<TdsKeywordOrNumber>));
            }
            else if (arg.kind == Tokens._DEFAULT)
            {
                return new TdsDecimalDigits(ToOperator(point), ToKeyword(set), ToKeyword(dd), new TdsKeywordOrNumber(ToKeyword(arg)));
            }
            else
            {
                return new TdsDecimalDigits(ToOperator(point), ToKeyword(set), ToKeyword(dd), new TdsKeywordOrNumber(ToLiteral(arg)));
            }
        }
        
        private TdsReportAlign CreateReportAlign(Token point, Token set, Token ra, Token arg)
        {
            return new TdsReportAlign(ToOperator(point), ToKeyword(set), ToKeyword(ra), ToKeyword(arg));
        }
        
        /// <summary>
        /// n1 is required, since its kind is read without a null check. n2 is optional.
        /// </summary>
        private TdsRetLimit CreateRetLimit(Token point, Token set, Token retlimit, Token n1, Token n2)
        {
            Choice<TdsAtom, TdsLiteral> first;
            // second starts as Option.Empty and is only replaced when n2 is present.
            Option<TdsRetLimitParameter> second = Option.Empty;
            
            // An integer constant becomes a literal, and any other token kind is stored as an
            // operator. For example, an INTCON token gives a literal in first, while a symbol
            // token gives an operator atom.
            if (n1.kind == Tokens._INTCON)
            {
                first = ToLiteral(n1);
            }
            else
            {
                first = ToOperator(n1);
            }

            if (n2 != null)
            {
                // The same choice is applied to n2, and the result is wrapped in
                // TdsRetLimitParameter.
                if (n2.kind == Tokens._INTCON)
                {
                    second = new TdsRetLimitParameter(ToLiteral(n2));
                }
                else
                {
                    second = new TdsRetLimitParameter(ToOperator(n2));
                }
            }
            
            return new TdsRetLimit(ToOperator(point), ToKeyword(set), ToKeyword(retlimit), first, second);
        }
        
        private TdsRTitle CreateRTitle(Token point, Token set, Token rtitle, Token args)
        {
            // The rtitle argument is kept as a literal.
            return new TdsRTitle(ToOperator(point), ToKeyword(set), ToKeyword(rtitle), ToLiteral(args));
        }
        
        private TdsTimemsg CreateTimemsg(Token point, Token set, Token time, Token args)
        {
            // Unlike CreateRTitle, the argument here is converted with ToKeyword, so it is stored
            // as a keyword rather than as a literal.
            return new TdsTimemsg(ToOperator(point), ToKeyword(set), ToKeyword(time), ToKeyword(args));
        }
    #endregion

    }
}
