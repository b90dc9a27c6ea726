/*
 * Turns tokens and sub-nodes matched by the grammar productions into AST nodes for a TPT job
 * script: producer and consumer operator specs, APPLY ... TO OPERATOR clauses, DML groups and
 * their options, DEFINE JOB with its steps, bracketed or parenthesized expression lists, and file
 * paths. Most Create methods wrap raw tokens as typed keyword or punctuator atoms through
 * ToKeyword and ToPunctuator, join item lists with their comma tokens through ToCommaSeq, and pass
 * already-built child nodes through unchanged. The path helpers decide, from token positions and
 * the IsPathFirstToken state, whether the next token still belongs to the same path. The atom
 * converters at the end attach metadata built from each token.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using Keyword = Miberia.T12Data.Script.Ast.Keyword;
using Punctuator = Miberia.T12Data.Script.Ast.Punctuator;
using LiteralKind = Miberia.T12Data.Script.Ast.LiteralKind;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        #region aparen-start lparen-tptProducerOperatorSpec rparen-end
        
        /// <summary>
        /// The lpar and rpar tokens go through ToPunctuator, which throws InvalidOperationException
        /// for any token kind that punctuatorMap does not contain.
        /// </summary>
        private TdsTptProducerOperatorSpec CreateTptProducerOperatorSpec(Token lpar, Choice<TdsTptProducerOperatorName, TdsTptProducerTemplateSpec> ch, TdsTptBracketCount nl, TdsTptAttributeAssignmentList asl, Token rpar)
        {
            return new TdsTptProducerOperatorSpec(ToPunctuator(lpar), ch.Value2, nl, asl, ToPunctuator(rpar));
        }

        #endregion
        
        
        #region aparen-start lparen-tptProducerOperatorName ?-contextSensitive rparen-end
        
        private TdsTptProducerOperatorName CreateTptProducerOperatorName(TdsSingleAccess sa, Token lpar, Token rpar)
        {
            // The parentheses after the name are optional; a null token becomes Option.Empty
            // rather than a null punctuator, so the node tells a bare name apart from a name
            // followed by "()".
            return new TdsTptProducerOperatorName(sa, lpar != null ? Option.New(ToPunctuator(lpar)) : Option.Empty, rpar != null ? Option.New(ToPunctuator(rpar)) : Option.Empty);
        }

        #endregion

        #region aparen-start lparen-tptProducerTemplateSpec rparen-end
        
        private TdsTptProducerTemplateSpec CreateTptProducerTemplateSpec(TdsSingleAccess sa, TdsTptParenthesizedDelimitedTableName tn)
        {
            return new TdsTptProducerTemplateSpec(sa, tn);
        }

        #endregion
        
        #region lparen-tptParenthesizedDelimitedTableName rparen-2
        
        private TdsTptParenthesizedDelimitedTableName CreateTptParenthesizedDelimitedTableName(Token lpar, TdsTptDelimitedTableOrSingleAccess ch, Token rpar)
        {
            return new TdsTptParenthesizedDelimitedTableName(ToPunctuator(lpar), ch, ToPunctuator(rpar));
        }

        #endregion

        
        #region dl.val=="DELIMITED" ?-contextSensitive tptParenthesizedDelimitedTableName-2 tptProducerOperatorName-contextSensitive #-4 tptDelimitedTableName-3
        
        private TdsTptDelimitedTableOrSingleAccess CreateTptDelimitedTableNameOrSingleAccess(Choice<TdsTptDelimitedTableName, TdsSingleAccess> ch)
        {
            return new TdsTptDelimitedTableOrSingleAccess(ch);
        }

        #endregion

        #region "DELIMITED" literalExpr-2
        
        private TdsTptDelimitedTableName CreateTptDelimitedTableName(Token dl, TdsLiteralExpr le)
        {
            // The keyword kind is fixed to Delimited from the token alone; this ToKeyword overload
            // never looks at the token's text.
            return new TdsTptDelimitedTableName(ToKeyword(dl, global::Miberia.T12Data.Script.Ast.Keyword.Delimited), le);
        }

        #endregion
        

        #region ap.val=="APPLY" es.val<>"TO" ?-contextSensitive ?-contextSensitive ?-contextSensitive nl-2 to-3 op-4 ospec-5
        
        private TdsTptApplyToOperator CreateTptApplyToOperator(Token ap, TdsTptDmlExprSequence es, Token to, Token op, Choice<TdsTptOperatorSpecification, TdsTptConsumerOperatorSpec> ospec)
        {
            // All three keyword tokens get fixed kinds (Apply, To, Operator), and ospec stays a
            // Choice, so the node keeps whichever of the two operator specification forms was
            // parsed.
            return new TdsTptApplyToOperator(ToKeyword(ap, global::Miberia.T12Data.Script.Ast.Keyword.Apply), es, ToKeyword(to, global::Miberia.T12Data.Script.Ast.Keyword.To), ToKeyword(op, global::Miberia.T12Data.Script.Ast.Keyword.Operator), ospec);
        }

        #endregion


        #region lpar-2 tptProducerOperatorName lpar-4 ?-contextSensitive rpar-5
        
        private TdsTptOperatorSpecification CreateTptOperatorSpecification(Token lpar, TdsTptProducerOperatorName es, TdsTptAttributeAssignmentList to, Token rpar)
        {
            return new TdsTptOperatorSpecification(ToPunctuator(lpar), es, to, ToPunctuator(rpar));
        }

        #endregion
        

        #region lpar tptProducerOperatorName tptBracketCount?2 tptAttributeAssignmentList?4 rpar-6
        
        /// <summary>
        /// Has the same shape as the operator specification above, plus an optional bracket count
        /// taken as a finished node; a missing count arrives as a null node.
        /// </summary>
        private TdsTptConsumerOperatorSpec CreateTptConsumerOperatorSpec(Token lpar, TdsTptProducerOperatorName es, TdsTptBracketCount bc, TdsTptAttributeAssignmentList to, Token rpar)
        {
            return new TdsTptConsumerOperatorSpec(ToPunctuator(lpar), es, bc, to, ToPunctuator(rpar));
        }

        #endregion

        #region lbrack-tptInstantCount expr literalExpr-2 singleAccess-3 rbrack-4
        
        private TdsTptBracketCount CreateTptInstantCount(Token lbrack, Choice<TdsLiteralExpr, TdsSingleAccess> es, Token rbrack)
        {
            // The bracketed count holds either a literal, as in "[2]", or a name, and the Choice
            // keeps which one was matched.
            return new TdsTptBracketCount(ToPunctuator(lbrack), es, ToPunctuator(rbrack));
        }

        #endregion

        

        #region lbrack-parenthesizedNameSequence singleAccess * ","-3 rbrack-4
        
        private TdsParenthesizedNameSequence CreateParenthesizedNameSequence(Token lbrack, IList<TdsSingleAccess> ce, IList<Token> commas, Token rbrack)
        {
            // ToCommaSeq builds one sequence from the names and the comma tokens that separate
            // them, so the commas are kept in the node as well.
            return new TdsParenthesizedNameSequence(ToPunctuator(lbrack), ToCommaSeq(ce, commas), ToPunctuator(rbrack));
        }

        #endregion
        #region tptDmlExprSequence tptDmlExpression + ","-2
        
        private TdsTptDmlExprSequence CreateTptDmlExprSequence(IList<TdsTptDmlExpression> ce, IList<Token> commas)
        {
            return new TdsTptDmlExprSequence(ToCommaSeq(ce, commas));
        }

        #endregion
        #region tptDmlExpression tptDmlOperand 
        
        private TdsTptDmlExpression CreateTptDmlExpression(Choice<TdsKeyword, TdsTptDmlGroup, TdsTptCaseDmlExpr> ch)
        {
            return new TdsTptDmlExpression(ch);
        }

        #endregion
        #region tptCaseDmlExpr cs-1 wh-2 singleAccess-3 th-4 tptDmlExpression-5 el-6 tptDmlExpression2 nd-8
        
        private TdsTptCaseDmlExpr CreateTptCaseDmlExpr(Token cs, Token wh, TdsExpr es, Token th, TdsTptDmlExpression expr, Token el, TdsTptDmlExpression expr2, Token nd)
        {
            // The keyword tokens are mapped in source order CASE, WHEN, THEN, ELSE, END; End_ is
            // the enum member used for END. Both branch results are full DML expressions, so a
            // branch can be another CASE.
            return new TdsTptCaseDmlExpr(ToKeyword(cs, global::Miberia.T12Data.Script.Ast.Keyword.Case), ToKeyword(wh, global::Miberia.T12Data.Script.Ast.Keyword.When), es, ToKeyword(th, global::Miberia.T12Data.Script.Ast.Keyword.Then), expr, ToKeyword(el, global::Miberia.T12Data.Script.Ast.Keyword.Else), expr2, ToKeyword(nd, global::Miberia.T12Data.Script.Ast.Keyword.End_));
        }
        #endregion  
        

        
        #region tptDmlGroup lpar-1 tptDmlSpecification + ","-2 rpar?3 tptDmlOptions?4
        
        private TdsTptDmlGroup CreateTptDmlGroup(Token lpar, IList<TdsTptDmlSpecification> cs,  IList<Token> commas, Token rpar, TdsTptDmlOptions op)
        {
            // When the optional closing parenthesis is absent, rpar is null and ToPunctuator
            // returns null instead of throwing; a missing options clause likewise arrives as a
            // null op.
            return new TdsTptDmlGroup(ToPunctuator(lpar), ToCommaSeq(cs, commas), ToPunctuator(rpar), op);
        }

        #endregion
        #region tptDmlSpecification tptExpressionOrQuotedQuery 
        
        private TdsTptDmlSpecification CreateTptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> cs)
        {
            return new TdsTptDmlSpecification(cs);
        }

        #endregion
        
        #region dl-1 ins-2 literalExpr?3
        
        private TdsTptInsertTableName CreateTptInsertTableName(Token dl, Token ins, TdsLiteralExpr expr)
        {
            // The leading token goes through ToPunctuator rather than a keyword converter, so its
            // kind must be present in punctuatorMap or construction throws.
            return new TdsTptInsertTableName(ToPunctuator(dl), ToKeyword(ins, global::Miberia.T12Data.Script.Ast.Keyword.Insert),  expr);
        }

        #endregion
        
        #region ex-1 TdsTableName-2 tk-3 sm-4
        
        private TdsTptExecuteStatement CreateTptExecuteStatement(Token ex, TdsTableName ins, Token tk, Token sm)
        {
            return new TdsTptExecuteStatement(ToExecOrExecuteKeyword(ex), ins, ToUpdateInsertOrDeleteKeyword(tk), ToPunctuator(sm));
        }

        #endregion
        #region tptDmlOptions tptDmlOptionsChoice + ","-1 tptArraySupport?2 tptSerializeOn?3 tptUseColumnNames?4
        
        private TdsTptDmlOptions CreateTptDmlOptions(IList<TdsTptDmlOptionsChoice> items, TdsTptArraySupport tk, TdsTptSerializeOn sm, TdsTptUseColumnNames us)
        {
            // The three trailing clauses are optional and are passed as they arrive, null when
            // absent; only the repeated option choices are turned into a sequence.
            return new TdsTptDmlOptions(items.ToSeq(), tk, sm, us);
        }

        #endregion
        #region tptDmlOptionsChoice tptMarkIgnore + ","-1 tptInsertFor+ ","-2 rs
        
        private TdsTptDmlOptionsChoice CreateTptDmlOptionsChoice(Choice<TdsTptMarkIgnore, TdsTptInsertFor> ch, Token rs)
        {
            // Keyword here is the using alias for the same enum that the other factories name by
            // its full global path.
            return new TdsTptDmlOptionsChoice(ch, ToKeyword(rs, Keyword.Rows));
        }

        #endregion
        #region tptMarkIgnore mi ch
        
        private TdsTptMarkIgnore CreateTptMarkIgnore(Token mi,Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> ch)
        {
            return new TdsTptMarkIgnore(ToMarkIgnoreKeyword(mi), ch);
        }

        #endregion
        #region tptDmlMissingExtra mi ch
        
        private TdsTptDmlMissingExtra CreateTptDmlMissingExtra(Token mi, Token ch)
        {
            return new TdsTptDmlMissingExtra(ToMissingOrExtraKeyword(mi), ToUpdateDeleteKeyword(ch));
        }

        #endregion
        #region tptInsertFor ins-1 fr-2 ms?3 up?4
        
        private TdsTptInsertFor CreateTptInsertFor(Token ins, Token fr, Token ms, Token up)
        {
            // MISSING and UPDATE are optional: "INSERT FOR MISSING UPDATE" fills both options,
            // while plain "INSERT FOR" leaves both Option.Empty.
            return new TdsTptInsertFor(ToKeyword(ins, global::Miberia.T12Data.Script.Ast.Keyword.Insert), ToKeyword(fr, global::Miberia.T12Data.Script.Ast.Keyword.For), ms!=null ? Option.New(ToKeyword(ms, global::Miberia.T12Data.Script.Ast.Keyword.Missing)) : Option.Empty, up != null ? Option.New(ToKeyword(up, global::Miberia.T12Data.Script.Ast.Keyword.Update)) : Option.Empty);
        }

        #endregion
        
        #region us-1 ch-2
        
        private TdsTptUseColumnNames CreateTptUseColumnNames(Token us, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ch)
        {
            // The column list is either a single name or a bracketed name sequence; the Choice
            // keeps which form was written.
            return new TdsTptUseColumnNames(ToKeyword(us, global::Miberia.T12Data.Script.Ast.Keyword.Use), ch);
        }

        #endregion

        #region ar-1 ch-2 tk-3
        
        private TdsTptArraySupport CreateTptArraySupport(Token ar, Token ch, Token tk)
        {
            return new TdsTptArraySupport(ToKeyword(ar, global::Miberia.T12Data.Script.Ast.Keyword.Array), ToKeyword(ch, global::Miberia.T12Data.Script.Ast.Keyword.Support), ToOnOffKeywords(tk));
        }

        #endregion
        #region ser-1 on-2 singleAccess|parenthesizedNameSequence-3
        
        /// <summary>
        /// This overload shares its name with the array-support factory above; its different
        /// parameter list selects it, and it builds the SERIALIZE ON clause, not array support.
        /// </summary>
        private TdsTptSerializeOn CreateTptArraySupport(Token ser, Token on, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ch)
        {
            return new TdsTptSerializeOn(ToKeyword(ser, global::Miberia.T12Data.Script.Ast.Keyword.Serialize), ToKeyword(on, global::Miberia.T12Data.Script.Ast.Keyword.On), ch);
        }

        #endregion

        #region parenDr-defineJob def-2 jb-3 singleAccess-4 description-5 lpar-6 tptDefineSchemaOrOperator *-7 _apply&tptStepSequence-(8|9) rpar-10
        
        private TdsTptDefineJob CreateTptDefineJob(TdsTptSetJobVariableSequence js, TdsTptUsingCharacter uc, Token def, Token jb, TdsSingleAccess sa, TdsTptDescription desc, Token lpar, IList<TdsTptSchemaOrOperator> ds, Choice<TdsTptApplyStatement, TdsTptStepSequence> ch, Token rpar)
        {
            // The definitions list becomes a sequence through Sequence.Create, and the body Choice
            // holds either one APPLY statement or a sequence of named steps.
            return new TdsTptDefineJob(js, uc, ToKeyword(def, global::Miberia.T12Data.Script.Ast.Keyword.Define), ToKeyword(jb, global::Miberia.T12Data.Script.Ast.Keyword.Job), sa, desc, ToPunctuator(lpar), Sequence.Create(ds), ch, ToPunctuator(rpar));
        }

        #endregion
        #region tptSetJobVariableSequence tptSetJobVariable + ","-1
        
        private TdsTptSetJobVariableSequence CreateTptSetJobVariableSequence(IList<TdsTptSetJobVariable> ce, IList<Token> commas)
        {
            // The job-variable assignments are kept with their separating commas, so the sequence
            // keeps the source layout.
            return new TdsTptSetJobVariableSequence(ToCommaSeq(ce, commas));
        }

        #endregion
        #region tptSetJobVariable set-1 variable-2 ap-3 literalExpr-4
        
        private TdsTptSetJobVariable CreateTptSetJobVariable(Token set, TdsSingleAccess sa, Token eq, TdsLiteralExpr le, Token sm)
        {
            // The "=" token goes through ToOperator and the terminating token through
            // ToPunctuator, so each of them must map in its converter.
            return new TdsTptSetJobVariable(ToKeyword(set, global::Miberia.T12Data.Script.Ast.Keyword.Set), sa, ToOperator(eq), le, ToPunctuator(sm));
        }

        #endregion
        #region tptUsingCharacter; us-1 cr-2 set-3 literalExpr | singleAccess-4 CURLY/ASTERISK-5
        
        private TdsTptUsingCharacter CreateTptUsingCharacter(Token us, Token cr, Token set, Choice<TdsLiteralExpr, TdsSingleAccess> le)
        {
            return new TdsTptUsingCharacter(ToKeyword(us, global::Miberia.T12Data.Script.Ast.Keyword.Using), ToCharOrCharacterKeyword(cr), ToKeyword(set, global::Miberia.T12Data.Script.Ast.Keyword.Set), le);
        }

        #endregion
        #region ?-contextSensitive tptDefineSchemaOrOperator tptDefineSchema|tptDefineOperator
        
        private TdsTptSchemaOrOperator CreateTptDefineSchemaOrOperator(Choice<TdsTptDefineSchema, TdsTptDefineOperator> ce)
        {
            return new TdsTptSchemaOrOperator(ce);
        }

        #endregion
        
        #region tptStepSequence tptStep *-1
        
        private TdsTptStepSequence CreateTptStepSequence(IList<TdsTptStep> ce)
        {
            // The step list uses Sequence.Create with no commas, because steps follow one another
            // without separators.
            return new TdsTptStepSequence(Sequence.Create(ce));
        }

        #endregion
        #region st singleAccess lpar-4 tptApplyStatement-5 rpar sm
        
        private TdsTptStep CreateTptStep(Token st, TdsSingleAccess sa, Token lpar, TdsTptApplyStatement ap, Token rpar, Token sm)
        {
            // The node holds the whole STEP name ( apply ) ; form; the trailing token must map as
            // a punctuator.
            return new TdsTptStep(ToKeyword(st, global::Miberia.T12Data.Script.Ast.Keyword.Step), sa, ToPunctuator(lpar), ap, ToPunctuator(rpar), ToPunctuator(sm));
        }

        #endregion
        #region expressionList lbrack expr *-2 ","-3 rbrack
        
        private TdsExpressionList CreateExpressionList(Token lbrack, IList<TdsExpr> ce, IList<Token> commas, Token rbrack)
        {
            // Same shape as CreateExpressionValues below; the two differ only in the enclosing
            // punctuators, brackets here and parentheses there.
            return new TdsExpressionList(ToPunctuator(lbrack), ToCommaSeq(ce,commas), ToPunctuator(rbrack));
        }

        #endregion
        #region expressionValues lparen-2 expr *-3 ","-4 rparen-5
        
        private TdsExpressionValues CreateExpressionValues(Token lparen, IList<TdsExpr> ce, IList<Token> commas, Token rparen)
        {
            return new TdsExpressionValues(ToPunctuator(lparen), ToCommaSeq(ce, commas), ToPunctuator(rparen));
        }

        #endregion

        #region tptStringExpression tptDmlOperand tptStringConcatenation?
        
        private TdsTptStringExpression CreateTptStringExpression(TdsExpr nl, TdsTptStringConcatenation conc)
        {
            // conc is null when no concatenation follows. Because a concatenation holds an
            // operator plus another string expression, a chain such as a, b, c nests to the right:
            // a, then operator plus (b, then operator plus c).
            return new TdsTptStringExpression(nl, conc);
        }

        #endregion
        #region tptStringConcatenation nl-1 expr-2
        
        private TdsTptStringConcatenation CreateTptStringConcatenation(Token nl, TdsTptStringExpression expr)
        {
            // The joining token goes through ToOperator and the right-hand side is already a full
            // string expression, which gives the right-nested chain.
            return new TdsTptStringConcatenation(ToOperator(nl), expr);
        } 

        #endregion

        #region ?-contextSpaceCheck ?-contextCheckIfInsideQuotedPath tdsString [no_space:%prec LEADING_TOKEN] tdsString-2 literalExpr-2 [no_space:%prec LEADING_TOKEN] literalExpr-3 "{"-3 "}"-4 literalExpr-5  variableReference-6
        /// <summary>
        /// Tells whether actual may continue the path after last. With no previous token it returns
        /// false; with no current token it returns true.
        /// </summary>
        private bool PathCheckSpace(Token last, Token actual)
        {
            if (last == null)
                return false;

            if (actual == null)
                return true;
            else
            {
                var ActualPosNoWhiteSpace = actual.pos;
                // Outside the first-token case the two must touch: if last.pos2 is 10 and
                // actual.pos is 10, the difference is 0 and the path continues, but if actual.pos
                // is 11 the path ends there.
                var LastPosNoWhiteSpace = last.pos2; 

                // For the first token of a path the previous token need not touch it; the path may
                // follow "=" or any token kind accepted by ValidePathTokenKind, or start with such a
                // token after the keyword that introduces it (.IMPORT INFILE orders.csv).
                if (IsPathFirstToken)
                    return last.val == "=" || ValidePathTokenKind(last.kind) || ValidePathTokenKind(actual.kind);

                else
                    return ActualPosNoWhiteSpace - LastPosNoWhiteSpace == 0;
            }
        }

        /// <summary>
        /// Only these five kinds count: identifier, integer, point, string and semicolon. Any other
        /// kind before or at a path's first token stops PathCheckSpace from accepting it.
        /// </summary>
        private bool ValidePathTokenKind(int kind)
        {
            switch (kind)
            {
                case Tokens.IDENT:
                case Tokens.INTCON:
                case Tokens.POINT:
                case Tokens.STRINGCON:
                case Tokens.SEMICOLON:
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Returns true only for a token that is neither "," nor ";", so either of those marks the
        /// end of a file name.
        /// </summary>
        private bool RunCheckEndFileName(Token actual)
        {
            return RunCheckComma(actual) && RunCheckSemiColon(actual);
        }

        private bool CheckStartDollar(Token actual)
        {
            // Only the first character is examined, so both "$HOME" and a lone "$" pass.
            return actual.val[0] == '$';
        }

        private bool RunCheckComma(Token actual)
        {
            return actual.val != ",";
        }

        private bool RunCheckSemiColon(Token actual)
        {
            return actual.val != ";";
        }

        private TdsPath CreatePath(IList<TdsLiteral> path)
        {
            // The path node is just the sequence of literal pieces in the order they were
            // collected.
            return new TdsPath(Sequence.Create(path));
        }

        private TdsLiteral ToLiteral(Token tk)
        {

            // The kind defaults to Other, so token kinds not listed below still produce a literal.
            var kind = LiteralKind.Other;

            // A null token gives a null literal, so optional pieces can be passed in without a
            // check at the call site.
            if (tk == null)
                return null;

            switch (tk.kind)
            {
                // String tokens return a TdsNlString through ToNlString instead of a plain literal
                // with a kind.
                case Tokens.STRINGCON:
                    return ToNlString(tk);
                case Tokens.IDENT:
                    kind = LiteralKind.Ident;
                    break;
                case Tokens.INTCON:
                // Integer, hex and HEXDELI tokens all become Number literals; identifiers become
                // Ident.
                case Tokens.HEXCON:
                    kind = LiteralKind.Number;
                    break;
                case Tokens.HEXDELI:
                    kind = LiteralKind.Number;
                    break;
                default: break;
            }
            // CreateAtomMetadata fills this local metadata from the token, and its result is
            // passed by reference into the node constructor; every converter here passes false as
            // the third argument.
            AtomMetadata Metadata = new AtomMetadata();
            return new TdsLiteral(tk.val, kind, ref CreateAtomMetadata(tk, ref Metadata, false));
        }

        /// <summary>
        /// Has no null guard; ToLiteral only reaches it after its own null check.
        /// </summary>
        private TdsNlString ToNlString(Token tk)
        {
            AtomMetadata Metadata = new AtomMetadata();
            return new TdsNlString(tk.val, ref CreateAtomMetadata(tk, ref Metadata, false));
        }

        private TdsIdent ToIdent(Token tk)
        {
            if (tk == null)
                return null;

            AtomMetadata Metadata = new AtomMetadata();
            return new TdsIdent(tk.val, ref CreateAtomMetadata(tk, ref Metadata, false));
        }

        /// <summary>
        /// The caller fixes the keyword kind, and the token's text is not checked against it; a
        /// null token yields null.
        /// </summary>
        private TdsKeyword ToKeyword(Token tk, Keyword kind)
        {
            if (tk == null)
                return null;

            AtomMetadata Metadata = new AtomMetadata();
            return new TdsKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref Metadata, false));
        }

        private TdsKeyword ToKeyword(Token tk)
        {
            if (tk == null)
                return null;
            Keyword tordKind;
            // An unmapped token kind becomes Keyword.Unknown instead of failing, unlike
            // ToPunctuator below.
            if (!keywordMap.TryGetValue(tk.kind, out tordKind))
            {
                tordKind = Keyword.Unknown;
            }
            AtomMetadata Metadata = new AtomMetadata();
            return new TdsKeyword(tk.val, tordKind, ref CreateAtomMetadata(tk, ref Metadata, false));
        }

        /// <summary>
        /// A null token yields null, so an optional punctuator that was not matched becomes a null
        /// atom.
        /// </summary>
        private TdsPunctuator ToPunctuator(Token tk)
        {
            if (tk == null)
                return null;
            Punctuator kind;
            // An unmapped token kind throws InvalidOperationException with the kind number in the
            // message.
            if (!punctuatorMap.TryGetValue(tk.kind, out kind))
            {
                throw new InvalidOperationException("Unknown punctuator token with kind " + tk.kind + ".");
            }
            AtomMetadata Metadata = new AtomMetadata();
            return new TdsPunctuator(kind, ref CreateAtomMetadata(tk, ref Metadata, false));
        }
        #endregion
    }
}
