/*
 * Parses expression text into an InfExpr syntax tree by hand-written recursive descent over the
 * token fragment produced by the scanner and the comments filter. ParseExpr first rejects text
 * whose parentheses nest too deeply. It then initializes the base parser with a string buffer,
 * scans every token, and requires SingleExpression to consume all of them. ParseSource parses one
 * leading Expression and wraps it in a program node. Precedence follows the call chain
 * OrExpression, AndExpression, EqualityExpression, RelationalExpression, ConcatenativeExpression,
 * AdditiveExpression, MultiplicativeExpression and PrimaryExpr, whose loops fold left-associative
 * binary nodes through the Create* factories. Each rule walks its own cursor, resets to the
 * recorded root before every alternative, and returns null when no alternative matches.
 */
namespace Snowflake.SnowConvert.InfExpr.Parser
{
    /// <summary>
    /// Derives from BaseParser with InfExprSource as its result type. The overrides supply the
    /// scanner, the comments filter, identifier recognition and the source-level parse. The private
    /// rule methods form the grammar, and the Create* and ToAtom helpers turn matched tokens into
    /// AST nodes.
    /// </summary>
    public class InfExprParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.InfExpr.AST.InfExprSource>
    {
        /// <summary>
        /// Upper bound on the running '(' depth, checked by EnsureNestingDepthWithinLimit before
        /// any scanning. With 150, text that opens 150 parentheses without closing any still
        /// passes, and the 151st '(' throws.
        /// </summary>
        private const int MaxParenthesisNestingDepth = 150;
        public InfExprParser(): base (1)
        {
        }
        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter (Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // The filter is built around this parser instance; ParseSource and ParseExpr both read
            // their tokens through CommentsFilter.ScanAll.
            return new CommentsFilter(this);
        }
        /// <summary>
        /// Scans all tokens, parses a single Expression from the start, and wraps it in a
        /// one-element InfExprProg. Unlike ParseExpr, it does not require the expression to consume
        /// every token. It also calls neither Init nor the nesting check itself.
        /// </summary>
        protected override Snowflake.SnowConvert.InfExpr.AST.InfExprSource ParseSource()
        {
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens;
            // ToFragment turns the filtered token stream into the fragment that every rule method
            // walks with its own cursor.
            tokens = CommentsFilter.ScanAll().ToFragment();
            // Expression returns null when nothing matches, and that null then becomes the single
            // element of the program array built below.
            var expr = Expression(in tokens);
            var prog = new Snowflake.SnowConvert.InfExpr.AST.InfExprProg((Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression>)new Snowflake.SnowConvert.InfExpr.AST.InfExprExpression[] { expr });
            // The program passed here is never null, so CreateSource's CreateCommentedRoot
            // fallback is not taken on this path.
            return this.CreateSource(prog);
        }
        /// <summary>
        /// Public entry point for one expression string. The depth check runs on the raw text
        /// before Init, so an over-deep input throws InvalidOperationException without being
        /// scanned. The result is null when the tokens do not form one complete expression. For
        /// example, with a b, SingleExpression parses a and then finds a token left over.
        /// </summary>
        public Snowflake.SnowConvert.InfExpr.AST.InfExprExpression ParseExpr(string code, System.Threading.CancellationToken cancellationToken = default)
        {
            EnsureNestingDepthWithinLimit(code);
            // Init receives a null first argument, a string buffer over the code, and the caller's
            // cancellation token. The token is passed nowhere else in this class.
            Init(null, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken);
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens = CommentsFilter.ScanAll().ToFragment();
            // SingleExpression is used rather than Expression, so trailing tokens make the whole
            // parse fail instead of being ignored.
            return SingleExpression(in tokens);
        }
        /// <summary>
        /// Each nested parenthesis costs a full descent from Expression through every precedence
        /// level down to PrimaryExpr, so call-stack depth grows with nesting. This scan rejects
        /// deep input before that descent starts. Null text returns at once without any check.
        /// </summary>
        private static void EnsureNestingDepthWithinLimit(string code)
        {
            if (code == null)
                return;
            int depth = 0;
            // Text between single quotes is skipped, so parentheses inside string literals do not
            // count. A doubled quote leaves string mode and re-enters it. In 'it''s (' the quotes
            // go in, out and in again, so the '(' is skipped and the final quote ends the string.
            bool inString = false;
            foreach (char ch in code)
            {
                if (inString)
                {
                    if (ch == '\'')
                        inString = false;
                }
                else if (ch == '\'')
                {
                    inString = true;
                }
                else if (ch == '(')
                {
                    depth++;
                    // The test is on the running depth, not on the total number of '(' characters.
                    // So (a)(b)(c) only ever reaches depth 1, while 151 '(' in a row with no ')'
                    // between them throws on the last one.
                    if (depth > MaxParenthesisNestingDepth)
                        throw new System.InvalidOperationException($"Informatica expression exceeds the maximum supported parenthesis nesting depth of {MaxParenthesisNestingDepth}.");
                }
                else if (ch == ')')
                {
                    depth--;
                }
            }
        }
        /// <summary>
        /// Maps an operator token's kind to the AST Operator enum used in InfExprOperator atoms.
        /// Any other kind, including NOTKW and the parenthesis tokens, throws
        /// ArgumentOutOfRangeException. The binary Create* methods call this before their own
        /// switch on the kind, so an unmapped token throws here first.
        /// </summary>
        Snowflake.SnowConvert.InfExpr.AST.Operator GetOperatorKind(Zenletia.Parsers.Coco.Token optk)
{
switch(optk.kind){
// TIMES serves both as multiplication and as the star argument in Call, so a star argument also
// carries the Multiply operator kind.
case Tokens.TIMES:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Multiply;
case Tokens.DIVISION:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Divide;
case Tokens.PERC:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Modulus;
case Tokens.MINUS:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Minus;
case Tokens.PLUS:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Plus;
case Tokens.ANDKW:
return Snowflake.SnowConvert.InfExpr.AST.Operator.And;
case Tokens.ORKW:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Or;
case Tokens.LT:
return Snowflake.SnowConvert.InfExpr.AST.Operator.LessThan;
case Tokens.LTEQ:
return Snowflake.SnowConvert.InfExpr.AST.Operator.LessEqualThan;
case Tokens.GTEQ:
return Snowflake.SnowConvert.InfExpr.AST.Operator.GreaterEqualThan;
case Tokens.GT:
return Snowflake.SnowConvert.InfExpr.AST.Operator.GreaterThan;
case Tokens.EQL:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Equals;
case Tokens.NOTEQUALS:
return Snowflake.SnowConvert.InfExpr.AST.Operator.NotEqualTo;
case Tokens.DIFFERENT:
return Snowflake.SnowConvert.InfExpr.AST.Operator.Different;
case Tokens.CARET_NOT_EQUALS:
return Snowflake.SnowConvert.InfExpr.AST.Operator.CaretNotEqualTo;
// Both concatenation token kinds collapse into the single ConcatPipe operator kind.
case Tokens.CONCATPIPE:
case Tokens.CONCATEXCL:
return Snowflake.SnowConvert.InfExpr.AST.Operator.ConcatPipe;
default:
throw new System.ArgumentOutOfRangeException(nameof(optk));}
}protected override bool IsIdent(Zenletia.Parsers.Coco.Token tk)
{
// Only IDENT counts as an identifier for the base parser; SESSION_VAR tokens do not, even though
// FunctionName accepts them as function names.
return tk.kind == Tokens.IDENT;
}
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
{
// Returns a new Scanner over whatever buffer it is given; ParseExpr's Init is handed a
// StringBuffer over the code.
return new Scanner(buffer);
        }protected virtual Snowflake.SnowConvert.InfExpr.AST.InfExprSource CreateSource(Snowflake.SnowConvert.InfExpr.AST.InfExprProg unit)
{
// When unit is null, the root comes from CreateCommentedRoot instead. The cast to Compound
// requires the chosen object to be one. The metadata is still built from unit, whether it is null
// or not.
Zenletia.Common.AST.Compound root = (Zenletia.Common.AST.Compound)((object)unit ?? CreateCommentedRoot());
return new Snowflake.SnowConvert.InfExpr.AST.InfExprSource(CreateSourceMetadata(unit), root);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprIdent CreateIdentifier(Zenletia.Parsers.Coco.Token token)
{
// The identifier node gets the token's raw text from val, plus atom metadata built from that same
// token.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprIdent(token.val, ref CreateAtomMetadata(token));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprVariableRef CreateVarRef(Zenletia.Parsers.Coco.Token token)
{
// Same shape as CreateIdentifier, but builds a variable reference. VarRef uses it for SESSION_VAR
// tokens, while FunctionName turns the same token kind into an identifier instead.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprVariableRef(token.val, ref CreateAtomMetadata(token));
        }Zenletia.Common.AST.Sequence<T, Snowflake.SnowConvert.InfExpr.AST.InfExprComma> ToCommaSeq<T>(System.Collections.Generic.IList<T> items, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas) where T : class, Zenletia.Common.AST.IAst
{
// Zips the item list with the comma tokens into one comma-separated sequence. Items pass through
// unchanged via Nop, and each comma token becomes an InfExprComma via ToComma. Both ranges start
// at 0 and cover the whole list as measured by Count. For f(a, b, c) that means three items and
// two commas.
return items.ToSeq<T, Zenletia.Parsers.Coco.Token, T, Snowflake.SnowConvert.InfExpr.AST.InfExprComma>(0, Count(items), commas, 0, Count(commas), Nop<T>
        , ToComma);
}
/// <summary>
/// Returns 0 for a null list, so ToCommaSeq treats an absent argument or comma list as empty.
/// </summary>
private static int Count<T>(System.Collections.Generic.IList<T> list)
{
return (list != null) ? list.Count : 0;
}
/// <summary>
/// Identity converter handed to ToSeq for the items, which need no conversion.
/// </summary>
private static T Nop<T>(T x) => x;        Snowflake.SnowConvert.InfExpr.AST.InfExprComma ToComma(Zenletia.Parsers.Coco.Token tk)
{
// A null comma token yields a null comma node rather than throwing.
return tk == null ? null : new Snowflake.SnowConvert.InfExpr.AST.InfExprComma(ref CreateAtomMetadata(tk));
        }public Snowflake.SnowConvert.InfExpr.AST.InfExprOperator ToAtom(Zenletia.Parsers.Coco.Token tk, Snowflake.SnowConvert.InfExpr.AST.Operator kind)
{
// The three ToAtom overloads differ only in the enum they take, which selects the node type:
// Operator gives InfExprOperator, Keyword gives InfExprKeyword, and Punctuator gives
// InfExprPunctuator. Each returns null for a null token.
return tk == null ? null : new Snowflake.SnowConvert.InfExpr.AST.InfExprOperator(kind, ref CreateAtomMetadata(tk));
}
public Snowflake.SnowConvert.InfExpr.AST.InfExprKeyword ToAtom(Zenletia.Parsers.Coco.Token tk, Snowflake.SnowConvert.InfExpr.AST.Keyword kind)
{
return tk == null ? null : new Snowflake.SnowConvert.InfExpr.AST.InfExprKeyword(kind, ref CreateAtomMetadata(tk));
}
public Snowflake.SnowConvert.InfExpr.AST.InfExprPunctuator ToAtom(Zenletia.Parsers.Coco.Token tk, Snowflake.SnowConvert.InfExpr.AST.Punctuator kind)
{
return tk == null ? null : new Snowflake.SnowConvert.InfExpr.AST.InfExprPunctuator(kind, ref CreateAtomMetadata(tk));
}
        /// <summary>
        /// Builds a call whose only argument is the star, as in COUNT(*). The TIMES token becomes
        /// an InfExprStar wrapping an operator atom, and the comma list is empty, so the argument
        /// sequence has one item and no separators.
        /// </summary>
        Snowflake.SnowConvert.InfExpr.AST.InfExprCall CreateCallWithStarExpression(Snowflake.SnowConvert.InfExpr.AST.InfExprIdent name, Zenletia.Parsers.Coco.Token lp, Zenletia.Parsers.Coco.Token multiply, Zenletia.Parsers.Coco.Token rp)
{
var args = ToCommaSeq(new System.Collections.Generic.List<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> { new Snowflake.SnowConvert.InfExpr.AST.InfExprStar (ToAtom(multiply, GetOperatorKind(multiply)))}, new System.Collections.Generic.List<Zenletia.Parsers.Coco.Token> { });
return new Snowflake.SnowConvert.InfExpr.AST.InfExprCall(name, ToAtom(lp, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), args, ToAtom(rp, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprCall CreateCallWithStarAndFilterExpression(Snowflake.SnowConvert.InfExpr.AST.InfExprIdent name, Zenletia.Parsers.Coco.Token lp, Zenletia.Parsers.Coco.Token multiply, Zenletia.Parsers.Coco.Token comma, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression filterExpr, Zenletia.Parsers.Coco.Token rp)
{
// The star comes first, then the filter expression, joined by the single comma token. For COUNT(*,
// x > 0) the sequence is the star and x > 0, with one comma between them.
var args = new System.Collections.Generic.List<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> { new Snowflake.SnowConvert.InfExpr.AST.InfExprStar (ToAtom(multiply, GetOperatorKind(multiply))), filterExpr};
var commas = new System.Collections.Generic.List<Zenletia.Parsers.Coco.Token>  { comma };
return new Snowflake.SnowConvert.InfExpr.AST.InfExprCall(name, ToAtom(lp, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), ToCommaSeq(args, commas), ToAtom(rp, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprCall CreateCallExpression(Snowflake.SnowConvert.InfExpr.AST.InfExprIdent name, Zenletia.Parsers.Coco.Token lp, System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rp)
{
// args and commas come straight from the Seq helper in Call. If Seq leaves them null for empty
// parentheses, ToCommaSeq's Count treats that as an empty list.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprCall (name, ToAtom(lp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), ToCommaSeq (args, commas), ToAtom(rp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprUdfCall CreateUdfCallExpression(Zenletia.Parsers.Coco.Token udftok, Zenletia.Parsers.Coco.Token dot, Snowflake.SnowConvert.InfExpr.AST.InfExprIdent name, Zenletia.Parsers.Coco.Token lp, System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rp)
{
// The UDF keyword and the dot become atoms in front of the name; the argument list is then built
// exactly as for a plain call.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprUdfCall (ToAtom(udftok, Snowflake.SnowConvert.InfExpr.AST.Keyword.Udf), ToAtom(dot, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Dot), name, ToAtom(lp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), ToCommaSeq (args, commas), ToAtom(rp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprSpCall CreateStoredProcCallExpression(Zenletia.Parsers.Coco.Token sp, Zenletia.Parsers.Coco.Token dot, Snowflake.SnowConvert.InfExpr.AST.InfExprIdent name, Zenletia.Parsers.Coco.Token lp, System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rp)
{
// Same layout as the UDF form, led by the SP keyword atom.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprSpCall (ToAtom(sp, Snowflake.SnowConvert.InfExpr.AST.Keyword.Sp), ToAtom(dot, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Dot), name, ToAtom(lp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), ToCommaSeq (args, commas), ToAtom(rp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprLookupCall CreateLookupCallExpression(Zenletia.Parsers.Coco.Token lkp, Zenletia.Parsers.Coco.Token dot, Snowflake.SnowConvert.InfExpr.AST.InfExprIdent name, Zenletia.Parsers.Coco.Token lp, System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rp)
{
// Same layout as the UDF form, led by the LKP keyword atom.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprLookupCall (ToAtom(lkp, Snowflake.SnowConvert.InfExpr.AST.Keyword.Lkp), ToAtom(dot, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Dot), name, ToAtom(lp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), ToCommaSeq (args, commas), ToAtom(rp,Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateConcatenativeExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// A null right operand returns the left side unchanged, so no node is built. Otherwise
// GetOperatorKind runs first, and the switch accepts only the two concatenation tokens. Both
// produce InfExprConcatPipe.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var resultOp = ToAtom(op, kind);
switch (op.kind)
{
case Tokens.CONCATPIPE:
case Tokens.CONCATEXCL:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprConcatPipe (leftOrExp, resultOp, right);
default:
throw new System.ArgumentOutOfRangeException(nameof(op));
};
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateEqualityExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// Each of the four equality-style tokens gets its own node type. For a = b, the EQL token yields
// InfExprEqualsThan holding an Equals operator atom.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var resultOp = ToAtom(op, kind);
switch (op.kind)
{
case Tokens.EQL:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprEqualsThan (leftOrExp, resultOp, right);
case Tokens.NOTEQUALS:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprNotEqualToThan (leftOrExp, resultOp, right);
case Tokens.DIFFERENT:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprDifferent (leftOrExp, resultOp, right);
case Tokens.CARET_NOT_EQUALS:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprCaretNotEqualToThan (leftOrExp, resultOp, right);
default:
throw new System.ArgumentOutOfRangeException(nameof(op));
};
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateRelationalExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// Relational tokens map one-to-one onto node types. A token that GetOperatorKind accepts but that
// is not relational, such as PLUS, reaches the default case and throws.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var resultOp = ToAtom(op, kind);
switch (op.kind)
{
case Tokens.GT:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterThan (leftOrExp, resultOp, right);
case Tokens.GTEQ:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprGreaterEqualThan (leftOrExp, resultOp, right);
case Tokens.LT:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprLessThan (leftOrExp, resultOp, right);
case Tokens.LTEQ:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprLessEqualThan (leftOrExp, resultOp, right);
default:
throw new System.ArgumentOutOfRangeException(nameof(op));
};
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateAndExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// There is no switch on the token kind here: any token GetOperatorKind accepts becomes the
// operator of an InfExprAnd. AndExpression passes only ANDKW tokens.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var resultOp = ToAtom(op, kind);
return new Snowflake.SnowConvert.InfExpr.AST.InfExprAnd (leftOrExp, resultOp, right);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateOrExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// As with CreateAndExpression, the kind is not checked beyond GetOperatorKind; OrExpression passes
// only ORKW tokens.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var resultOp = ToAtom(op, kind);
return new Snowflake.SnowConvert.InfExpr.AST.InfExprOr (leftOrExp, resultOp, right);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprPositive CreatePositiveExpression (Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expr)
{
// UnaryExpression calls this only after PrimaryExpr has matched, passing the PLUS token, which
// yields an operator atom of kind Plus.
var kind = GetOperatorKind (op);
return new Snowflake.SnowConvert.InfExpr.AST.InfExprPositive (ToAtom(op, kind), expr);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprNegative CreateNegativeExpression (Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expr)
{
// Called with the MINUS token, which yields a Minus atom. The operand is whatever PrimaryExpr
// matched, so -5 becomes a Negative node around the literal 5.
var kind = GetOperatorKind (op);
return new Snowflake.SnowConvert.InfExpr.AST.InfExprNegative (ToAtom(op, kind), expr);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateAdditiveExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// For a - b, the MINUS token selects InfExprMinus; for a + b, PLUS selects InfExprPlus.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var resultOp = ToAtom(op, kind);
switch (op.kind)
{
case Tokens.MINUS:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprMinus (leftOrExp, resultOp, right);
case Tokens.PLUS:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprPlus (leftOrExp, resultOp, right);
default:
throw new System.ArgumentOutOfRangeException(nameof(op));
};
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateMultiplicativeExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprExpression leftOrExp, Zenletia.Parsers.Coco.Token op, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression right)
{
// TIMES, DIVISION and PERC select InfExprMultiply, InfExprDiv and InfExprModulus. Call builds its
// star argument through the CreateCallWithStar* methods and does not route through here.
if (right == null)
return leftOrExp;
var kind = GetOperatorKind (op);
var atomOp = ToAtom(op, kind);
switch (op.kind)
{
case Tokens.TIMES:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprMultiply(leftOrExp, atomOp, right);
case Tokens.DIVISION:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprDiv (leftOrExp, atomOp, right);
case Tokens.PERC:
return new Snowflake.SnowConvert.InfExpr.AST.InfExprModulus (leftOrExp, atomOp, right);
default:
throw new System.ArgumentOutOfRangeException(nameof(op));
};
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateNestedExpr (Zenletia.Parsers.Coco.Token lp, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expr, Zenletia.Parsers.Coco.Token rp)
{
// Keeps both parenthesis tokens as atoms, so the grouping survives in the tree. PrimaryExpr builds
// this node for an Expression between LPAR and RPAR.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprNestedExpr (ToAtom(lp, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Lpar), expr, ToAtom(rp, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Rpar));
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateNotExpr (Zenletia.Parsers.Coco.Token notkw, Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expr)
{
// The NOT token becomes a Keyword atom rather than an operator atom, so GetOperatorKind is not
// called for it and has no NOTKW case.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprNot (ToAtom(notkw, Snowflake.SnowConvert.InfExpr.AST.Keyword.Not), expr);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateIdAccessExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprIdent id)
{
// Wraps a bare identifier used as a value. This is the next-to-last fallback in PrimaryExpr, tried
// just before literals.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprIdAccess (id);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateVarRefAccessExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprVariableRef varRef)
{
// Wraps a lone SESSION_VAR reference used as a value.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprVarRefAccess (varRef);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateTaskPropertyAccessExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprVariableRef taskRef, Zenletia.Parsers.Coco.Token dot, Snowflake.SnowConvert.InfExpr.AST.InfExprIdent propertyName)
{
// Holds the SESSION_VAR reference, the DOT atom and the property identifier, from PrimaryExpr's
// VarRef DOT Ident alternative.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprTaskPropertyAccess (taskRef, ToAtom(dot, Snowflake.SnowConvert.InfExpr.AST.Punctuator.Dot), propertyName);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateInstanceTableNameAccessExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprVariableRef instanceRef, Zenletia.Parsers.Coco.Token at, Snowflake.SnowConvert.InfExpr.AST.InfExprIdent tableName)
{
// Built from PrimaryExpr's VarRef AT Ident alternative; the AT token becomes a Punctuator.At atom.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprInstanceTableNameAccess (instanceRef, ToAtom(at, Snowflake.SnowConvert.InfExpr.AST.Punctuator.At), tableName);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprExpression CreateLiteralExpression (Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralValue literalValue)
{
// Wraps the literal value node so it can stand wherever an expression is expected.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralExpr (literalValue);
        }Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralValue CreateLiteral(Zenletia.Parsers.Coco.Token tk, Snowflake.SnowConvert.InfExpr.AST.LiteralKind kind)
{
// The LiteralKind is stored as its int value, together with the token's raw text. Literal passes
// Number for INTCON, RealNumber for REALCON and String for STRINGCON.
return new Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralValue(tk.val, (int) kind, ref CreateAtomMetadata(tk));
        }
        /// <summary>
        /// Reports every single-token comparison to MλMatched or MλFailed and returns the flag
        /// unchanged, so it can sit inside the &amp;&amp; chains. When MoveNext returns false at
        /// the end of the fragment, the &amp;&amp; short-circuits and nothing is reported.
        /// </summary>
        private bool TrackMatch(Zenletia.Parsers.Coco.Token token, bool matched)
        {
            if (matched)
                MλMatched(token);
            else
                MλFailed(token);
            return matched;
        }
        /// <summary>
        /// Tries three call shapes in order: a name with a comma-separated argument list, a name
        /// with the star plus one filter expression, and a name with the star alone. For COUNT(*),
        /// the first shape fails because '*' neither starts an Expression nor is RPAR. The second
        /// fails on the missing comma, and the third succeeds. Returns null when none fits.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprCall Call(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            // After MλAlloc succeeds, root records c's RootIndex; the Reset calls below return to
            // it before the next alternative and before returning null.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // Save comes before handing a sub-fragment to FunctionName. On failure Rollback
                // runs; on success Sync and then Commit run. Every sub-rule call in this class
                // follows this bracket.
                c.c.Save();
                fragment = c.c.CreateFragment();
                var name = this.FunctionName(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // The function name must be followed directly by LPAR; that token is kept as
                    // the call's left parenthesis atom.
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                    {
                        var left = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args = null;
                        System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
                        // Seq parses Expression items separated by COMMA tokens, collecting the
                        // items into args and the separators into commas. The bounds 0 and
                        // int.MaxValue allow an empty list, as in NOW().
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(this.Seq<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression, InfExprParser>(this, ref fragment, (parser, items) => parser.Expression(in items), Tokens._COMMA, ref args, ref commas, false, 0, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext()
                                && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                            {
                                var right = c.c.Value;
                                // SyncParent runs before a successful return. The failure paths
                                // fall out of the nested ifs to Reset(root) instead.
                                c.c.SyncParent();
                                return this.CreateCallExpression(name, left, args, commas, right);
                            }
                        }
                    }
                }
            }
            // Second shape: name, LPAR, TIMES, COMMA, Expression, RPAR. FunctionName is parsed
            // again from the same starting point, because the first attempt's work was discarded
            // by the reset.
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var name = this.FunctionName(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                    {
                        var lp = c.c.Value;
                        if (c.c.MoveNext()
                            && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMES, this, default)))
                        {
                            var starExpr = c.c.Value;
                            if (c.c.MoveNext()
                                && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMMA, this, default)))
                            {
                                var comma = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                // The filter is a full Expression, so it may use any operator
                                // level, for example a > 0 AND b < 5.
                                var filterExpr = this.Expression(in fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(filterExpr))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (c.c.MoveNext()
                                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                                    {
                                        var right = c.c.Value;
                                        c.c.SyncParent();
                                        return this.CreateCallWithStarAndFilterExpression(name, lp, starExpr, comma, filterExpr, right);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Third shape, name LPAR TIMES RPAR, built by CreateCallWithStarExpression.
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var name = this.FunctionName(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                    {
                        var left = c.c.Value;
                        if (c.c.MoveNext()
                            && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMES, this, default)))
                        {
                            var starExpr = c.c.Value;
                            if (c.c.MoveNext()
                                && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                            {
                                var right = c.c.Value;
                                c.c.SyncParent();
                                return this.CreateCallWithStarExpression(name, left, starExpr, right);
                            }
                        }
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches SP, DOT, Ident, LPAR, an argument list and RPAR as one fixed sequence with no
        /// alternatives. The name comes from Ident, so unlike Call it accepts only an IDENT token,
        /// not a SESSION_VAR. The argument list is parsed exactly as in Call and may be empty.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression StoredProcCall(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // The first token must be SP. Any other token makes the method fall straight
                // through to Reset(root) and return null.
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SP, this, default)))
                {
                    var sp = c.c.Value;
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this, default)))
                    {
                        var dot = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var name = Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext()
                                && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                            {
                                var lp = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args = null;
                                System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
                                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression, InfExprParser>(this, ref fragment, (parser, items) => parser.Expression(in items), Tokens._COMMA, ref args, ref commas, false, 0, int.MaxValue)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (c.c.MoveNext()
                                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                                    {
                                        var rp = c.c.Value;
                                        c.c.SyncParent();
                                        return this.CreateStoredProcCallExpression(sp, dot, name, lp, args, commas, rp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Same sequence as StoredProcCall with LKP in place of SP, built into an
        /// InfExprLookupCall.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression LookupCall(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LKP, this, default)))
                {
                    var lkp = c.c.Value;
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this, default)))
                    {
                        var dot = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var name = Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext()
                                && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                            {
                                var lp = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args = null;
                                System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
                                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression, InfExprParser>(this, ref fragment, (parser, items) => parser.Expression(in items), Tokens._COMMA, ref args, ref commas, false, 0, int.MaxValue)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (c.c.MoveNext()
                                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                                    {
                                        var rp = c.c.Value;
                                        c.c.SyncParent();
                                        return this.CreateLookupCallExpression(lkp, dot, name, lp, args, commas, rp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Same sequence as StoredProcCall with UDF in place of SP, built into an InfExprUdfCall.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression UdfCall(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._UDF, this, default)))
                {
                    var udftok = c.c.Value;
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this, default)))
                    {
                        var dot = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var name = Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext()
                                && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                            {
                                var lp = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                System.Collections.Generic.IList<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression> args = null;
                                System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
                                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<Snowflake.SnowConvert.InfExpr.AST.InfExprExpression, InfExprParser>(this, ref fragment, (parser, items) => parser.Expression(in items), Tokens._COMMA, ref args, ref commas, false, 0, int.MaxValue)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (c.c.MoveNext()
                                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                                    {
                                        var rp = c.c.Value;
                                        c.c.SyncParent();
                                        return this.CreateUdfCallExpression(udftok, dot, name, lp, args, commas, rp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Accepts either an IDENT, through Ident, or a lone SESSION_VAR token. The SESSION_VAR
        /// case becomes an InfExprIdent through CreateIdentifier, not a variable reference, so Call
        /// always receives the same name node type. IDENT is tried first; a SESSION_VAR fails Ident
        /// and is then matched by the second attempt.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprIdent FunctionName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var ident = this.Ident(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ident))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return ident;
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SESSION_VAR, this, default)))
                {
                    var sessionVar = c.c.Value;
                    c.c.SyncParent();
                    return CreateIdentifier(sessionVar);
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses one OrExpression and succeeds only if MoveNext then finds no further token, so
        /// the expression must cover the whole fragment. For a + b ), OrExpression stops before the
        /// RPAR, and the leftover token makes the result null.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression SingleExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var expr = this.OrExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // MoveNext returning true means a token remains; that path falls through to
                    // Reset and null.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return expr;
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Top of the precedence chain. It delegates to OrExpression and leaves any following
        /// tokens for the caller. Argument lists, parenthesized groups and call filters rely on
        /// this, since they must stop at COMMA or RPAR.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression Expression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var expr = this.OrExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return expr;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Sits between RelationalExpression and AdditiveExpression, so concatenation binds looser
        /// than + and - but tighter than comparisons. a + b || c = d parses as ((a + b) || c) = d.
        /// Repeated operators fold to the left: a || b || c becomes ConcatPipe(ConcatPipe(a, b),
        /// c).
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression ConcatenativeExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.AdditiveExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    bool extended;
                    // Each round saves the cursor, reads one token, and tries the operator
                    // alternatives against that same token. A round that extends the expression
                    // commits and loops again. A round that does not is undone by the Rollback
                    // after the loop, leaving the token for the caller.
                    do
                    {
                        extended = false;
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        for (int alternative = 0; alternative < 2 && !extended; alternative++)
                        {
                            var current = c.c.Value;
                            // The "!" form is matched here. CreateConcatenativeExpression and
                            // GetOperatorKind map it to the same concatenation node as CONCATPIPE.
                            bool matched = current != null && (alternative == 0
                                ? current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CONCATPIPE, this, default)
                                : current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CONCATEXCL, this, default));
                            if (!TrackMatch(current, matched))
                                continue;
                            var op = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            // The right operand is another AdditiveExpression, not a
                            // ConcatenativeExpression; the loop, not recursion, handles
                            // repetition, which keeps the fold left-associative.
                            var right = this.AdditiveExpression(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                            {
                                // A matched operator with no valid right operand rolls back the
                                // operand attempt and moves to the next alternative on the same
                                // token. If nothing extends, the operator token is left
                                // unconsumed, so Expression returns only the left part, and
                                // SingleExpression then fails on the leftover.
                                c.c.Rollback();
                                continue;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            var combined = this.CreateConcatenativeExpression(leftOrExp, op, right);
                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            {
                                leftOrExp = combined;
                                // This Commit pairs with the Save at the top of the round, keeping
                                // both the operator and its operand consumed.
                                c.c.Commit();
                                extended = true;
                            }
                        }
                    }
                    while (extended);
                    // Pairs with the Save of the last, unsuccessful round, whether that round
                    // ended at end of input or on a token that is not an operator.
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Compares ConcatenativeExpression operands with GT, LT, GTEQ or LTEQ, folding to the
        /// left, so a &lt; b &lt; c becomes LessThan(LessThan(a, b), c). Loop and cursor pairing
        /// are the same as in ConcatenativeExpression.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression RelationalExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.ConcatenativeExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    bool extended;
                    do
                    {
                        extended = false;
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        // Four alternatives are checked against the one token read this round; the
                        // for loop stops as soon as one of them extends the expression.
                        for (int alternative = 0; alternative < 4 && !extended; alternative++)
                        {
                            var current = c.c.Value;
                            bool matched = current != null && alternative switch
                            {
                                0 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._GT, this, default),
                                1 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LT, this, default),
                                2 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._GTEQ, this, default),
                                _ => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LTEQ, this, default)
                            };
                            if (!TrackMatch(current, matched))
                                continue;
                            var op = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var right = this.ConcatenativeExpression(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                            {
                                c.c.Rollback();
                                continue;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            var combined = this.CreateRelationalExpression(leftOrExp, op, right);
                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            {
                                leftOrExp = combined;
                                c.c.Commit();
                                extended = true;
                            }
                        }
                    }
                    while (extended);
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Sits above RelationalExpression, so a &lt; b = c parses as (a &lt; b) = c. It accepts
        /// EQL, NOTEQUALS, DIFFERENT and CARET_NOT_EQUALS, and CreateEqualityExpression keeps each
        /// as its own node type. Chains fold left: a = b = c becomes EqualsThan(EqualsThan(a, b),
        /// c).
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression EqualityExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.RelationalExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    bool extended;
                    do
                    {
                        extended = false;
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        for (int alternative = 0; alternative < 4 && !extended; alternative++)
                        {
                            var current = c.c.Value;
                            bool matched = current != null && alternative switch
                            {
                                0 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EQL, this, default),
                                1 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NOTEQUALS, this, default),
                                2 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DIFFERENT, this, default),
                                _ => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CARET_NOT_EQUALS, this, default)
                            };
                            if (!TrackMatch(current, matched))
                                continue;
                            var op = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var right = this.RelationalExpression(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                            {
                                c.c.Rollback();
                                continue;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            var combined = this.CreateEqualityExpression(leftOrExp, op, right);
                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            {
                                leftOrExp = combined;
                                c.c.Commit();
                                extended = true;
                            }
                        }
                    }
                    while (extended);
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Joins EqualityExpression operands with ANDKW from left to right, so a AND b AND c
        /// becomes And(And(a, b), c). With only one operator to try, it uses a plain while loop
        /// that breaks on the first round that does not extend.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression AndExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.EqualityExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    while (true)
                    {
                        // The outer Save is settled either by the Commit after a combined node or
                        // by the Rollback after the loop. The inner Save around the operand is
                        // settled by its own Commit or Rollback.
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        if (!TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ANDKW, this, default)))
                            break;
                        var op = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var right = this.EqualityExpression(in fragment);
                        // For a AND with nothing usable after it, this rollback and the break
                        // leave the ANDKW token unconsumed, and the method returns a alone.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        var combined = this.CreateAndExpression(leftOrExp, op, right);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            break;
                        leftOrExp = combined;
                        c.c.Commit();
                    }
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Lowest binary precedence: joins AndExpression operands with ORKW, so a OR b AND c parses
        /// as Or(a, And(b, c)). Loop and cursor handling are the same as in AndExpression.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression OrExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.AndExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    while (true)
                    {
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        if (!TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ORKW, this, default)))
                            break;
                        var op = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var right = this.AndExpression(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        var combined = this.CreateOrExpression(leftOrExp, op, right);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            break;
                        leftOrExp = combined;
                        c.c.Commit();
                    }
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Applies PLUS and MINUS between MultiplicativeExpression operands, folding to the left. a
        /// - b - c becomes Minus(Minus(a, b), c), grouped as (a - b) - c rather than a - (b - c).
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression AdditiveExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.MultiplicativeExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    bool extended;
                    do
                    {
                        extended = false;
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        for (int alternative = 0; alternative < 2 && !extended; alternative++)
                        {
                            var current = c.c.Value;
                            // PLUS is tried before MINUS, both against the same token read at the
                            // top of the round.
                            bool matched = current != null && (alternative == 0
                                ? current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PLUS, this, default)
                                : current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINUS, this, default));
                            if (!TrackMatch(current, matched))
                                continue;
                            var op = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var right = this.MultiplicativeExpression(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                            {
                                c.c.Rollback();
                                continue;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            var combined = this.CreateAdditiveExpression(leftOrExp, op, right);
                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            {
                                leftOrExp = combined;
                                c.c.Commit();
                                extended = true;
                            }
                        }
                    }
                    while (extended);
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Applies TIMES, DIVISION and PERC between PrimaryExpr operands, folding to the left, so a
        /// / b * c becomes Multiply(Div(a, b), c). Because unary signs live in PrimaryExpr, -a * b
        /// parses as Multiply(Negative(a), b).
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression MultiplicativeExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var first = this.PrimaryExpr(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var leftOrExp = first;
                    bool extended;
                    do
                    {
                        extended = false;
                        c.c.Save();
                        if (!c.c.MoveNext())
                            break;
                        for (int alternative = 0; alternative < 3 && !extended; alternative++)
                        {
                            var current = c.c.Value;
                            bool matched = current != null && alternative switch
                            {
                                0 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMES, this, default),
                                1 => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DIVISION, this, default),
                                _ => current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PERC, this, default)
                            };
                            if (!TrackMatch(current, matched))
                                continue;
                            var op = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var right = this.PrimaryExpr(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(right))
                            {
                                c.c.Rollback();
                                continue;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            var combined = this.CreateMultiplicativeExpression(leftOrExp, op, right);
                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(combined))
                            {
                                leftOrExp = combined;
                                c.c.Commit();
                                extended = true;
                            }
                        }
                    }
                    while (extended);
                    c.c.Rollback();
                    c.c.SyncParent();
                    return leftOrExp;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Tries alternatives in a fixed order and returns the first that matches: unary and call
        /// forms, a parenthesized Expression, VarRef DOT Ident, VarRef AT Ident, a lone VarRef, a
        /// lone Ident, then a Literal. Longer forms come before their prefixes. If the bare Ident
        /// came before Call, f(a) would stop at f. If the lone VarRef came first, a SESSION_VAR
        /// followed by DOT would never reach the property form.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression PrimaryExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // UnaryExpression covers NOT, unary plus and minus, and all four call forms.
                var unary = this.UnaryExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(unary))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return unary;
                }
            }
            c.c.Reset(root);
            // Second alternative: an Expression between LPAR and RPAR becomes an
            // InfExprNestedExpr, so the grouping stays visible in the tree.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default)))
                {
                    var left = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The inner Expression need not consume everything, so it stops at the RPAR
                    // that must follow. Each level of nesting re-enters Expression and the whole
                    // precedence chain; this is the recursion that EnsureNestingDepthWithinLimit
                    // bounds.
                    var expr = this.Expression(in fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        if (c.c.MoveNext()
                            && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default)))
                        {
                            var right = c.c.Value;
                            c.c.SyncParent();
                            return this.CreateNestedExpr(left, expr, right);
                        }
                    }
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // VarRef is parsed again in each of the three SESSION_VAR alternatives. A failed
                // DOT or AT test discards the earlier match through Reset(root).
                var taskRef = this.VarRef(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(taskRef))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this, default)))
                    {
                        var dot = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var propertyName = this.Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(propertyName))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return this.CreateTaskPropertyAccessExpression(taskRef, dot, propertyName);
                        }
                    }
                }
            }
            c.c.Reset(root);
            // Differs from the task property form only in requiring AT instead of DOT after the
            // reference.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var instanceRef = this.VarRef(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(instanceRef))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext()
                        && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AT, this, default)))
                    {
                        var at = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var tableName = this.Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tableName))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return this.CreateInstanceTableNameAccessExpression(instanceRef, at, tableName);
                        }
                    }
                }
            }
            c.c.Reset(root);
            // A lone SESSION_VAR is reached only when neither DOT nor AT followed it in the two
            // alternatives above.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var varRef = this.VarRef(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(varRef))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return this.CreateVarRefAccessExpression(varRef);
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // A bare IDENT becomes an identifier access only after every call form has been
                // tried and has failed.
                var id = this.Ident(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(id))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return this.CreateIdAccessExpression(id);
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Literals come last. A token that matches nothing here, such as a stray RPAR,
                // makes PrimaryExpr return null.
                var literalValue = this.Literal(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalValue))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return this.CreateLiteralExpression(literalValue);
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Alternatives in order: NOTKW, PLUS and MINUS, each followed by a PrimaryExpr, then Call,
        /// LookupCall, StoredProcCall and UdfCall. A prefix applies to a PrimaryExpr, not a full
        /// expression, so NOT a = b parses as EqualsThan(Not(a), b). Prefixes can stack through
        /// PrimaryExpr calling back here, as in - - a.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprExpression UnaryExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NOTKW, this, default)))
                {
                    var notkw = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Recursion here goes from PrimaryExpr to UnaryExpression and back to
                    // PrimaryExpr, so each stacked prefix adds two frames; the nesting check
                    // counts only parentheses.
                    var expr = this.PrimaryExpr(in fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return this.CreateNotExpr(notkw, expr);
                    }
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PLUS, this, default)))
                {
                    var plus = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var expr = this.PrimaryExpr(in fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return this.CreatePositiveExpression(plus, expr);
                    }
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINUS, this, default)))
                {
                    var minus = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var expr = this.PrimaryExpr(in fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return this.CreateNegativeExpression(minus, expr);
                    }
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Call is tried before the keyword-led call forms; it needs a FunctionName first,
                // which is an IDENT or a SESSION_VAR.
                var call = this.Call(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(call))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return call;
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var lookupCall = this.LookupCall(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lookupCall))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return lookupCall;
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var storedProcCall = this.StoredProcCall(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(storedProcCall))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return storedProcCall;
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var udfCall = this.UdfCall(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(udfCall))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return udfCall;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Three single-token alternatives: INTCON gives LiteralKind.Number, REALCON gives
        /// RealNumber, and STRINGCON gives String. Any other token returns null.
        /// </summary>
        private Snowflake.SnowConvert.InfExpr.AST.InfExprLiteralValue Literal(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INTCON, this, default)))
                {
                    var token = c.c.Value;
                    c.c.SyncParent();
                    return CreateLiteral(token, Snowflake.SnowConvert.InfExpr.AST.LiteralKind.Number);
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._REALCON, this, default)))
                {
                    var token = c.c.Value;
                    c.c.SyncParent();
                    return CreateLiteral(token, Snowflake.SnowConvert.InfExpr.AST.LiteralKind.RealNumber);
                }
            }
            c.c.Reset(root);
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._STRINGCON, this, default)))
                {
                    var token = c.c.Value;
                    c.c.SyncParent();
                    return CreateLiteral(token, Snowflake.SnowConvert.InfExpr.AST.LiteralKind.String);
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches exactly one IDENT token and builds an InfExprIdent from it. FunctionName, the
        /// keyword-led calls, and the property and table-name accessors all use it.
        /// </summary>
        public Snowflake.SnowConvert.InfExpr.AST.InfExprIdent Ident(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IDENT, this, default)))
                {
                    var token = c.c.Value;
                    c.c.SyncParent();
                    return this.CreateIdentifier(token);
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches exactly one SESSION_VAR token and builds an InfExprVariableRef. The same token
        /// kind becomes an identifier when FunctionName reads it instead.
        /// </summary>
        public Snowflake.SnowConvert.InfExpr.AST.InfExprVariableRef VarRef(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && TrackMatch(c.c.Value, c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SESSION_VAR, this, default)))
                {
                    var token = c.c.Value;
                    c.c.SyncParent();
                    return this.CreateVarRef(token);
                }
            }
            c.c.Reset(root);
            return null;
        }
    }
}
