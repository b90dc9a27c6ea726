/*
 * Builds syntax-tree nodes for script commands out of tokens and subtrees that the parser has
 * already matched. The commands covered are notify, exit-on-delay, separator, message output,
 * formchar, footing, compile, the export variants, show controls, severity and error level, and
 * TPT operator definitions. Each builder wraps raw tokens through ToOperator, ToKeyword, ToLiteral
 * or ToPunctuator and passes the results to a node constructor. Optional clauses become null or
 * Option.Empty when their token is absent. The two CreateSeveritySequence overloads produce the
 * TdsSeverity items that the list overload of CreateErrorLevel then joins with commas.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using TdsToken = Miberia.T12Data.Script.Ast.Keyword;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Parser;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// The second notify argument is optional: arg2c is its keyword and arg2l an optional
        /// literal after it. If arg2c is null, arg2 stays null even when arg2l is set. If arg2c is
        /// present but arg2l is null, the parameter gets an empty Option literal rather than null.
        /// </summary>
        private TdsNotify CreateNotify(Token point, Token set, Token notify, Token arg1, Token arg2c, Token arg2l)
        {
            TdsNotifyParameter arg2 = null;
            if (arg2c != null)
            {
                if (arg2l == null)
                    arg2 = new TdsNotifyParameter(ToKeyword(arg2c), default(Option<TdsLiteral>));
                else
                    arg2 = new TdsNotifyParameter(ToKeyword(arg2c), ToLiteral(arg2l));
            }
            return new TdsNotify(
                ToOperator(point),
                ToKeyword(set),
                ToKeyword(notify),
                ToKeyword(arg1),
                arg2
                 );
        }
        private TdsExitOnDelay CreateExitOnDelay(Token point, Token set, Token exit, Token off)
        {
            return new TdsExitOnDelay(ToOperator(point), ToKeyword(set), ToKeyword(exit), ToKeyword(off));
        }
        /// <summary>
        /// Builds the ON form, where the max-req-time clause (maxReqTime with value t) and the rc
        /// clause are each optional. When both are present, the rc parameter is nested inside the
        /// max-req-time parameter. When only rc is present, it becomes the ON parameters directly.
        /// When neither is present, tdsOnParameters stays null and the ON keyword stands alone.
        /// </summary>
        private TdsExitOnDelay CreateExitOnDelay(Token point, Token set, Token exit, Token on, Token maxReqTime, Token t, Token rc, Token rcValue)
        {
            TdsExitOnDelayOnParameter tdsExitOnDelayOnParameter;
            TdsOnParameters tdsOnParameters = null;
            TdsMaxReqTimeParameter tdsMaxReqTimeParameter = null;
            TdsRCParameter tdsRCParameter = null;
            if (rc != null)
            {
                // rcValue is dereferenced here, so the caller must supply it whenever rc is
                // non-null. An integer constant becomes a literal, and any other token kind is
                // handed to CreateStatusCodeKeyWord.
                if (rcValue.kind == Tokens._INTCON)
                {
                    tdsRCParameter = new TdsRCParameter(ToKeyword(rc), ToLiteral(rcValue));
                }
                else
                {
                    tdsRCParameter = new TdsRCParameter(ToKeyword(rc), CreateStatusCodeKeyWord(rcValue));
                }
            }
            if (maxReqTime != null)
            {
                tdsMaxReqTimeParameter = new TdsMaxReqTimeParameter(ToKeyword(maxReqTime), ToLiteral(t), tdsRCParameter);
                tdsOnParameters = new TdsOnParameters(tdsMaxReqTimeParameter);
            }
            // This check keeps rc from being attached twice: once max-req-time exists, rc is
            // already nested in it.
            if (tdsMaxReqTimeParameter == null && tdsRCParameter != null)
            {
                tdsOnParameters = new TdsOnParameters(tdsRCParameter);
            }
            // The ON parameter is always created, even when tdsOnParameters is null.
            tdsExitOnDelayOnParameter = new TdsExitOnDelayOnParameter(ToKeyword(on),tdsOnParameters);
            return new TdsExitOnDelay(ToOperator(point), ToKeyword(set), ToKeyword(exit), tdsExitOnDelayOnParameter);
        }

        private TdsSeparator CreateSeparator(Token point, Token set, Token separator, Token columnsSeparator, Token all)
        {
            return new TdsSeparator(ToOperator(point), ToKeyword(set), ToKeyword(separator), ToLiteral(columnsSeparator), ToKeyword(all));
        }
        /// <summary>
        /// The variant without a byte-order token delegates to the full overload, passing null for
        /// bom.
        /// </summary>
        private TdsMessageOut CreateMessageOut(Token point, Token msgOut, Token fileK, Token eq, TdsPath file)
        {
            return CreateMessageOut(point,msgOut,null, fileK,eq,file);
        } 
        private TdsMessageOut CreateMessageOut(Token point, Token msgOut, Token bom, Token fileK, Token eq, TdsPath file)
        {
            return new TdsMessageOut(ToOperator(point), ToKeyword(msgOut), ToKeyword(bom), ToKeyword(fileK), ToOperator(eq), file);
        }
        private TdsFormchar CreateFormchar(Token point, Token set, Token formchar, Token argument)
        {
            // The argument is optional. A hex constant is stored as a literal and any other token
            // as a keyword, both wrapped in TdsKeywordOrNumber. With no argument, null is passed
            // through.
            TdsKeywordOrNumber arg=null;
            if (argument == null)
                arg = null;
            else if (argument.kind == Tokens._HEXCON)
                arg = new TdsKeywordOrNumber(ToLiteral(argument));
            else
                arg = new TdsKeywordOrNumber(ToKeyword(argument));
            return new TdsFormchar(ToOperator(point), ToKeyword(set), ToKeyword(formchar),arg);
        }

        private TdsFooting CreateFooting(Token point, Token set, Token footing, Token text)
        {
            return new TdsFooting(ToOperator(point), ToKeyword(set), ToKeyword(footing), ToLiteral(text));
        }

        /// <summary>
        /// Only with is tested. spl is converted only when with is present, so an spl token without
        /// with is dropped.
        /// </summary>
        private TdsCompile CreateCompile(Token point, Token compile, Token fileK, Token eq, TdsPath file, Token with, Token spl)
        {
            TdsWithParameter tdsSpl = null;
            if (with != null)
                tdsSpl = new TdsWithParameter(ToKeyword(with), ToKeyword(spl));
            return new TdsCompile(ToOperator(point), ToKeyword(compile), ToKeyword(fileK), ToOperator(eq), file, tdsSpl);
        }
        
        private TdsExportReset CreateExportReset(Token point, Token export, Token reset)
        {
            return new TdsExportReset(ToOperator(point), ToKeyword(export), ToKeyword(reset));
        }
        private TdsExportIndicData CreateExportIndicData(Token point, Token export, Token indicData, TdsDeferTransOrDeferLimit deferTransOrLimit, TdsFileOrDdName file)
        {
            // A null defer clause is turned into Option.Empty so that the node records absence
            // explicitly instead of holding null.
            Option<TdsDeferTransOrDeferLimit> defOrLimit = deferTransOrLimit != null ? Option.New(deferTransOrLimit) : Option.Empty;
            return new TdsExportIndicData(ToOperator(point), ToKeyword(export), ToKeyword(indicData), defOrLimit, file);
        }
        private TdsExportData CreateExportData(Token point, Token export, Token data, TdsFileOrDdName file)
        {
            return new TdsExportData(ToOperator(point), ToKeyword(export), ToKeyword(data), file);
        }
        private TdsExportDif CreateExportDif(Token point, Token export, Token dif, Token bNB, Token dataLabels, TdsFileOrDdName file)
        {
            // The two modifiers are optional independently of each other. Either, both or neither
            // may be present, and each missing one becomes Option.Empty.
            Option<TdsKeyword> tdsBnb = bNB != null ? Option.New(ToKeyword(bNB)) : Option.Empty;
            Option<TdsKeyword> tdsDataLabels = dataLabels != null ? Option.New(ToKeyword(dataLabels)) : Option.Empty;
            return new TdsExportDif(ToOperator(point), ToKeyword(export), ToKeyword(dif), tdsBnb, tdsDataLabels, file);
        }
        private TdsExportReport CreateExportReport(Token point, Token export, Token report, Token bomNoBom, Token ejectNoEject, TdsFileOrDdName file)
        {
            // Follows the same independent-optional pattern as the DIF export, here for the BOM
            // and eject modifiers.
            Option<TdsKeyword> tdsBomNoBom = bomNoBom != null ? Option.New(ToKeyword(bomNoBom)) : Option.Empty;
            Option<TdsKeyword> tdsejectNoEject = ejectNoEject != null ? Option.New(ToKeyword(ejectNoEject)) : Option.Empty;
            return new TdsExportReport(ToOperator(point), ToKeyword(export), ToKeyword(report), tdsBomNoBom, tdsejectNoEject, file);
        }
        private TdsExportFile CreateExportFile(Token point, Token export, TdsFileOrDdName file)
        {
            return new TdsExportFile(ToOperator(point), ToKeyword(export), file);
        }
        private TdsShowControls CreateShowControls(Token point, Token show, Token controls, Token session1, Token session2)
        {
            return new TdsShowControls(ToOperator(point), ToKeyword(show), ToKeyword(controls), ToKeyword(session1), ToKeyword(session2));
        }
        /// <summary>
        /// The single-token form delegates with session1 set to null and places cmd in the session2
        /// slot.
        /// </summary>
        private TdsShowControls CreateShowControls(Token point, Token show, Token controls, Token cmd)
        {
            return CreateShowControls(point,show,controls,null,cmd);
        }
        
        /// <summary>
        /// Builds a parenthesized list of error numbers followed by the severity keyword and its
        /// value. SequenceExt.ToSeq interleaves the full errnos list with the full comma list,
        /// converting items with ToLiteral and separators with ToComma. For example, errnos [10,
        /// 20, 30] with two commas gives 10 , 20 , 30.
        /// </summary>
        private TdsSeverity CreateSeveritySequence(Token lp, IList<Token> errnos, IList<Token> com, Token rp, Token sev, Token n)
        {
            // A null comma list is replaced by an empty one so that com.Count can be read. This
            // covers a list with a single error number, which has no commas.
            if (com == null)
            {
                com = new List<Token>();
            }
            TdsLiteralPunctuatorSequence errNo = new TdsLiteralPunctuatorSequence(SequenceExt.ToSeq<Token, Token, TdsLiteral, TdsComma>(errnos, 0, errnos.Count, com, 0, com.Count, ToLiteral, ToComma));
            return new TdsSeverity(new TdsSeverityParameter(new TdsErroNoParameters(ToPunctuator(lp), errNo, ToPunctuator(rp))), ToKeyword(sev), ToLiteral(n));
        }
        /// <summary>
        /// In the single-value form, val is optional. It is null-checked here, and if absent the
        /// severity parameter is null. An integer constant becomes a literal, and any other token
        /// kind becomes a keyword.
        /// </summary>
        private TdsSeverity CreateSeveritySequence(Token val, Token sev, Token n)
        {
            TdsSeverityParameter value = null;
            if (val != null)
            {
                if (val.kind == Tokens._INTCON)
                    value = new TdsSeverityParameter(ToLiteral(val));
                else
                    value = new TdsSeverityParameter(ToKeyword(val));
            }

            return new TdsSeverity(value, ToKeyword(sev), ToLiteral(n));
        }
        private TdsErrorLevel CreateErrorLevel(Token point, Token set, Token err, Token onOff)
        {
            return new TdsErrorLevel(ToOperator(point), ToKeyword(set), ToKeyword(err), ToKeyword(onOff));
        }
        /// <summary>
        /// Joins already-built severity nodes into a comma-separated sequence. A null comma list is
        /// replaced by an empty one, as in the parenthesized severity builder.
        /// </summary>
        private TdsErrorLevel CreateErrorLevel(Token point, Token set, Token err, IList<TdsSeverity> severities, IList<Token> commas)
        {
            if (commas == null)
            {
                commas = new List<Token>();
            }
            // The items are already TdsSeverity nodes, so the element converter handed to ToSeq is
            // the identity function.
            Func<TdsSeverity, TdsSeverity> fun = x => x;
            TdsSeveritySequence val = new TdsSeveritySequence(SequenceExt.ToSeq<TdsSeverity, Token, TdsSeverity, TdsComma>(severities, 0, severities.Count, commas, 0, commas.Count, fun, ToComma));
            return new TdsErrorLevel(ToOperator(point), ToKeyword(set), ToKeyword(err), val);
        }
        

        private TdsTptDefineOperator CreateTptDefineOperator(Token def, Token op, TdsTptProducerOperatorName sa, TdsTptDescription desc, Choice<TdsTptStandardOperatorSpecification,TdsTptGenericOperatorSpecification> operatorType, TdsTptAttributeAssignmentList attrlist, Token sm)
        {
            // The define and operator keywords go through the two-argument ToKeyword, which is
            // given the expected keyword kind alongside the token. operatorType carries either the
            // standard or the generic specification.
            return new TdsTptDefineOperator(ToKeyword(def, TdsToken.Define), ToKeyword(op, TdsToken.Operator), sa, desc, operatorType,attrlist, ToPunctuator(sm));
        }

        /// <summary>
        /// The attr token is converted through ToAttrOrAttributesKeyword. The declarations and
        /// their commas are paired by ToCommaSeq between the two parenthesis punctuators.
        /// </summary>
        private TdsTptAttributeAssignmentList CreateTptAttrDeclarationList(Token attr, Token lpar, IList<TdsTptAttributeDeclarationType> ce, IList<Token> commas, Token rpar)
        {
            return new TdsTptAttributeAssignmentList(ToAttrOrAttributesKeyword(attr),ToPunctuator(lpar),ToCommaSeq(ce,commas),ToPunctuator(rpar));
        }

        private TdsTptAttributeAssignment CreateTptAttributeAssignment(TdsSingleAccess sa, Token eq, TdsTptExpressionOrQuotedQuery lit)
        {
            return new TdsTptAttributeAssignment(sa,ToOperator(eq),lit);
        }

        private TdsTptIntegerAttributeDeclaration CreateTptIntegerAttribute(Token integ, TdsSingleAccess sa, Token eq, TdsExpr lit)
        {
            // The integer declaration takes a general expression as its value. The varchar
            // declaration below instead takes a string expression or a quoted query.
            return new TdsTptIntegerAttributeDeclaration(ToKeyword(integ,TdsToken.Integer),sa,ToOperator(eq),lit);
        }

        private TdsTptVarcharAttributeDeclaration CreateTptVarcharAttribute(Token varc, TdsSingleAccess sa, Token eq, TdsTptExpressionOrQuotedQuery lit)
        {
            return new TdsTptVarcharAttributeDeclaration(ToKeyword(varc, TdsToken.Varchar), sa, ToOperator(eq), lit);
        }

        private TdsTptExpressionOrQuotedQuery CreateTptExpressionOrQuotedQuery(Choice<TdsTptStringExpression,TdsTptQuotedQuery> opt)
        {
            return new TdsTptExpressionOrQuotedQuery(opt);
        }

        /// <summary>
        /// A quoted query is made of the opening punctuator, an already parsed script element, a
        /// punctuator after it, and a closing punctuator. All three tokens are wrapped the same way
        /// with ToPunctuator.
        /// </summary>
        private TdsTptQuotedQuery CreateTptQuotedQuery(Token ap, IScriptTopLevelElement sql, Token sm, Token ap2)
        {
            return new TdsTptQuotedQuery(ToPunctuator(ap), sql, ToPunctuator(sm),ToPunctuator(ap2));
        }

        /// <summary>
        /// Standard and generic specifications share the type keyword and type option. Only the
        /// generic one also carries an external name.
        /// </summary>
        private TdsTptStandardOperatorSpecification CreateTptStandardOperator(Token tp, TdsTptOperatorTypeOption sa)
        {
            return new TdsTptStandardOperatorSpecification(ToKeyword(tp, TdsToken.Type),sa);
        }

        private TdsTptGenericOperatorSpecification CreateTptGenericOperator(Token tp, TdsTptOperatorTypeOption sa, TdsTptExternalName en)
        {
            return new TdsTptGenericOperatorSpecification(ToKeyword(tp, TdsToken.Type), sa, en);
        }

        /// <summary>
        /// Pairs an operator type option with a schema specification and wraps no tokens.
        /// </summary>
        private TdsTptOperatorTypeWithSchema CreateTptStandardOperatorWithSchema(TdsTptOperatorTypeOption tp, TdsTptSchemaSpecification sa)
        {
            return new TdsTptOperatorTypeWithSchema(tp, sa);
        }
    }
}
