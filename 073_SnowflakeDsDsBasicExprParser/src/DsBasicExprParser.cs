/*
 * Turns DsBasicExpr text into an AST by backtracking recursive descent over a fully scanned token
 * list. ParseExpr and ParseSource run SingleExpression and wrap its one expression in a program.
 * They return an empty program when the tokens do not form exactly one expression. The rule
 * methods form a precedence chain from OrExpression down to PrimaryExpr; each one allocates a
 * cursor on its fragment, records RootIndex, tries its alternatives through TryParseRule,
 * TryAlternative and TryExtendBinary, and resets to that point when nothing matches. Token tests
 * go through ReportMatch, and the Create methods turn matched tokens and subexpressions into nodes
 * that carry atom metadata.
 */
namespace Snowflake.Ds.DsBasicExpr.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Zenletia.Parsers.Coco.Buffers;
    using AST = Snowflake.Ds.DsBasicExpr.AST;
    using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using Token = Zenletia.Parsers.Coco.Token;

    public class DsBasicExprParser : BaseParser<AST.DsBasicExprSource>
    {
        /// <summary>
        /// Raw Token.kind values. IsIdent tests against IdentKind, and the builders for or, and,
        /// concatenation and relational operators compare the operator token's kind with the others
        /// to choose a keyword node over an operator node.
        /// </summary>
        private const int IdentKind = 1;
        private const int AndKeywordKind = 9;
        private const int OrKeywordKind = 10;
        private const int CatKeywordKind = 12;
        private const int FirstRelationalKeywordKind = 15;
        private const int LastRelationalKeywordKind = 20;

        /// <summary>
        /// Rule methods take the fragment as an in parameter, which Func cannot express. This
        /// delegate lets TryParseRule, TryAlternative and TryExtendBinary receive rule methods such
        /// as OrExpression as method groups.
        /// </summary>
        private delegate T Rule<T>(in Fragment<Token> s);

        public DsBasicExprParser() : base(1)
        {
        }

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new CommentsFilter(this);
        }

        /// <summary>
        /// Unlike ParseExpr, this does not call Init and has no shortcut for empty text; it scans
        /// through whatever state the base parser already holds.
        /// </summary>
        protected override AST.DsBasicExprSource ParseSource()
        {
            // All tokens are scanned up front, and the rules then move back and forth over this
            // list through cursors and fragments.
            var ts = CommentsFilter.ScanAll();
            var fr = ts.ToFragment();
            // SingleExpression returns null unless the tokens form exactly one expression. In that
            // case the program is built with no expressions rather than holding a partial tree.
            var unit = SingleExpression(in fr);
            if (unit == null)
            {
                // An empty program, not null, so callers always receive a source object.
                var euprog = new AST.DsBasicExprProg(Array.Empty<AST.DsBasicExprExpression>());
                return CreateSource(euprog);
            }
            var prog = new AST.DsBasicExprProg(new AST.DsBasicExprExpression[] { unit });
            return CreateSource(prog);
        }

        /// <summary>
        /// Parse a DsBasicExpr expression (not always a valid expression) to obtain the the AST 
        /// </summary>
        /// <param name="code"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public AST.DsBasicExprSource ParseExpr(string code, System.Threading.CancellationToken cancellationToken = default)
        {
            // Null or empty text returns a source with an empty program and an empty text string
            // at once, without calling Init, so no buffer is set up for it.
            if (string.IsNullOrEmpty(code))
            {
                var emptyProg = new AST.DsBasicExprProg(Array.Empty<AST.DsBasicExprExpression>());
                return new AST.DsBasicExprSource("", emptyProg);
            }
            // Init comes first so that ScanAll below reads from a buffer over this code; the
            // cancellation token is passed to the base parser at the same point.
            base.Init(null, new StringBuffer(code), cancellationToken);
            var ts = CommentsFilter.ScanAll();
            var fr = ts.ToFragment();
            // From here the steps mirror ParseSource. Trailing tokens after a complete expression,
            // as in "a + b )", make SingleExpression return null, and the result is an empty
            // program.
            var unit = SingleExpression(in fr);
            if (unit == null)
            {
                var euprog = new AST.DsBasicExprProg(Array.Empty<AST.DsBasicExprExpression>());
                return CreateSource(euprog);
            }
            var prog = new AST.DsBasicExprProg(new AST.DsBasicExprExpression[] { unit });
            return CreateSource(prog);
        }

        /// <summary>
        /// This function return the corresponding kind operator according to the token
        /// </summary>
        /// <param name="optk"> Token which we obtain the operator</param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        private AST.Operator GetOperatorKind(Token optk)
        {
            // Maps the operator token kinds that the rules accept to AST operators. Keyword tokens
            // are not listed, so a keyword routed here throws. The or, and, relational and
            // concatenation builders check the kind first and send keyword tokens to
            // GetKeywordKind instead.
            return optk.kind switch
            {
                Tokens.PLUS => AST.Operator.Plus,
                Tokens.MINUS => AST.Operator.Minus,
                Tokens.STAR => AST.Operator.Multiply,
                Tokens.COLON => AST.Operator.Concat,
                Tokens.EXCL => AST.Operator.Exclamation,
                Tokens.SLASH => AST.Operator.Divide,
                Tokens.CARET => AST.Operator.Power,
                Tokens.DOUBLESTAR => AST.Operator.DoubleStar,
                Tokens.HASH => AST.Operator.Hash,
                Tokens.LT => AST.Operator.Lt,
                Tokens.GT => AST.Operator.Gt,
                Tokens.LTEQ => AST.Operator.Le,
                Tokens.GTEQ => AST.Operator.Ge,
                Tokens.LTGT => AST.Operator.LtGt,
                Tokens.GTLT => AST.Operator.GtLt,
                Tokens.EQLT => AST.Operator.EqLt,
                Tokens.EQGT => AST.Operator.GtEq,
                Tokens.EQ => AST.Operator.Eq,
                Tokens.HASHGT => AST.Operator.HashGt,
                Tokens.HASHLT => AST.Operator.HashLt,
                Tokens.AMP => AST.Operator.Ampersand,
                _ => throw new NotImplementedException($"Unknown operator token kind: {optk.kind}")
            };
        }

        /// <summary>
        /// This function return the corresponding keyword kind according to the token
        /// </summary>
        /// <param name="kwtk"> Token which we obtain the Keyword</param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        private AST.Keyword GetKeywordKind(Token kwtk)
        {
            // Is and null are not routed through this switch; CreateNullPredicate gives them fixed
            // kinds. Not, if, then and else are listed, but CreateNotExpr and CreateIfExpression
            // pass their kinds directly, so the builders that read kinds from tokens here are the
            // or, and, cat, match and relational ones.
            return kwtk.kind switch
            {
                Tokens.ANDKW => AST.Keyword.And,
                Tokens.ORKW => AST.Keyword.Or,
                Tokens.NOTKW => AST.Keyword.Not,
                Tokens.CATKW => AST.Keyword.Cat,
                Tokens.MATCHESKW => AST.Keyword.Matches,
                Tokens.MATCHKW => AST.Keyword.Match,
                Tokens.EQKW => AST.Keyword.Eq,
                Tokens.NEKW => AST.Keyword.Ne,
                Tokens.LTKW => AST.Keyword.Lt,
                Tokens.GTKW => AST.Keyword.Gt,
                Tokens.LEKW => AST.Keyword.Le,
                Tokens.GEKW => AST.Keyword.Ge,
                Tokens.IFKW => AST.Keyword.If,
                Tokens.THENKW => AST.Keyword.Then,
                Tokens.ELSEKW => AST.Keyword.Else,
                _ => throw new NotImplementedException($"Unknown keyword token kind: {kwtk.kind}")
            };
        }

        /// <summary>
        /// Custom function to indentify identifiers token
        /// </summary>
        /// <param name="tk">nodo a identificar</param>
        /// <returns></returns>
        protected override bool IsIdent(Token tk)
        {
            // Uses the raw IdentKind constant, not the Tokens._IDENT member that the Ident rule
            // matches with.
            return tk.kind == IdentKind;
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// The CreateCommentedRoot fallback runs only when a null program is passed; ParseSource
        /// and ParseExpr always pass a newly built one. The metadata starts as a default value and
        /// is passed by reference to CreateSourceMetadata, whose returned reference goes straight
        /// to the constructor.
        /// </summary>
        protected virtual AST.DsBasicExprSource CreateSource(AST.DsBasicExprProg unit)
        {
            Compound? root = (Compound?)unit ?? base.CreateCommentedRoot();
            var metadata = default(AstSourceMetadata);
            return new AST.DsBasicExprSource(ref base.CreateSourceMetadata(unit, ref metadata), root);
        }

        /// <summary>
        /// The identifier name is the token text unchanged. Its position data comes from
        /// CreateAtomMetadata over the same token, as for every atom built in this class.
        /// </summary>
        private AST.DsBasicExprIdent CreateIdentifier(Token token)
        {
            var metadata = default(AtomMetadata);
            return new AST.DsBasicExprIdent(token.val, ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Pairs expression items with their separator tokens for call arguments, dynamic array
        /// indices and substring subscripts. Either list may be null, and Count turns that into
        /// zero. Items pass through Nop unchanged, and each comma token becomes a comma atom
        /// through ToComma. For f(x, y), the sequence is built from 2 items and 1 comma.
        /// </summary>
        private Sequence<T, AST.DsBasicExprComma> ToCommaSeq<T>(IList<T> items, IList<Token> commas)
          where T : class, IAst
        {
            return SequenceExt.ToSeq<T, Token, T, AST.DsBasicExprComma>
              (
                items, 0, Count(items),
                commas, 0, Count(commas),
                Nop<T>, ToComma
              );
        }

        /// <summary>
        /// Null-tolerant count, so callers can pass lists that are still null.
        /// </summary>
        private static int Count<T>(IList<T> list)
        {
            if (list != null) return list.Count;
            return 0;
        }

        /// <summary>
        /// Identity mapping, used where ToSeq needs an item converter but the items are already AST
        /// nodes.
        /// </summary>
        private static T Nop<T>(T x)
        {
            return x;
        }

        /// <summary>
        /// Returns null for a null token, so a missing separator stays null instead of throwing.
        /// </summary>
        private AST.DsBasicExprComma ToComma(Token tk)
        {
            var metadata = default(AtomMetadata);
            if (tk != null) return new AST.DsBasicExprComma(ref CreateAtomMetadata(tk, ref metadata, false));
            return null;
        }

        /// <summary>
        /// Every ToAtom overload maps a null token to a null node. Builders such as
        /// CreateCallExpression and CreateNestedExpr can therefore pass tokens straight through
        /// without their own checks.
        /// </summary>
        public AST.DsBasicExprOperator ToAtom(Token tk, AST.Operator kind)
        {
            if (tk == null) return null;
            var metadata = default(AtomMetadata);
            return new AST.DsBasicExprOperator(kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// The keyword kind comes from the caller, either through GetKeywordKind or as a fixed
        /// value such as Is, Null, Not, If, Then or Else.
        /// </summary>
        public AST.DsBasicExprKeyword ToAtom(Token tk, AST.Keyword kind)
        {
            if (tk == null) return null;
            var metadata = default(AtomMetadata);
            return new AST.DsBasicExprKeyword(kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Used for the bracket pairs: parentheses for calls and nesting, Langle and Rangle for
        /// dynamic array access, and Lbrack and Rbrack for substring access.
        /// </summary>
        public AST.DsBasicExprPunctuator ToAtom(Token tk, AST.Punctuator kind)
        {
            if (tk == null) return null;
            var metadata = default(AtomMetadata);
            return new AST.DsBasicExprPunctuator(kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Function to create the AST call expression
        /// </summary>
        /// <param name="name">name of the call</param>
        /// <param name="lp">left parenthesis operator token</param>
        /// <param name="args">arguments list</param>
        /// <param name="commas">comma token</param>
        /// <param name="rp">right parenthesis operator token</param>
        /// <returns>AST call expression object</returns>
        private AST.DsBasicExprCall CreateCallExpression
        (
            AST.DsBasicExprIdent name, Token lp, IList<AST.DsBasicExprExpression> args,
            IList<Token> commas, Token rp)
        {
            // The name comes from FunctionName, and the arguments come from TryExpressionList. In
            // Call, args and commas start as null, and ToCommaSeq treats null lists as empty.
            return new AST.DsBasicExprCall(name, ToAtom(lp, AST.Punctuator.Lpar), ToCommaSeq(args, commas), ToAtom(rp, AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Function to create the 'or' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateOrExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Both the or keyword and the ! operator arrive here from OrExpression. Only a token
            // whose kind equals OrKeywordKind becomes a keyword node; any other goes through
            // GetOperatorKind, so ! yields a binary node with the Exclamation operator. With a
            // null operator or a null right side, the left expression is returned as is.
            if (right != null && op != null) return op.kind switch
            {
                OrKeywordKind => new AST.DsBasicExprKeywordBinaryExpr(leftOrExp, ToAtom(op, GetKeywordKind(op)), right),
                _ => new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right),
            };
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'and' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateAndExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Same shape as CreateOrExpression, for the and keyword and &. A kind equal to
            // AndKeywordKind gives a keyword node, and & gives a binary node with the Ampersand
            // operator.
            if (right != null && op != null) return op.kind switch
            {
                AndKeywordKind => new AST.DsBasicExprKeywordBinaryExpr(leftOrExp, ToAtom(op, GetKeywordKind(op)), right),
                _ => new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right),
            };
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'match' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateMatchExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Match and matches always go through GetKeywordKind, so only keyword tokens may be
            // passed here. The result is a dedicated match node rather than a keyword binary node.
            if (right != null && op != null) return new AST.DsBasicExprMatchExpr(leftOrExp, ToAtom(op, GetKeywordKind(op)), right);
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'relational' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateRelationalExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Comparison tokens come from RelationalExpression's operator list. Kinds in the
            // closed range from FirstRelationalKeywordKind to LastRelationalKeywordKind become
            // keyword comparisons. Any other kind is looked up with GetOperatorKind, which throws
            // if the kind is missing from that switch.
            if (right != null && op != null) return op.kind switch
            {
                >= FirstRelationalKeywordKind and <= LastRelationalKeywordKind => new AST.DsBasicExprKeywordBinaryExpr(leftOrExp, ToAtom(op, GetKeywordKind(op)), right),
                _ => new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right),
            };
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'is [not] null' predicate node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="isTok">is token</param>
        /// <param name="notTok">not token, if any</param>
        /// <param name="nullTok">null token</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateNullPredicate(AST.DsBasicExprExpression leftOrExp, Token isTok, Token notTok, Token nullTok)
        {
            // Both is and null are required; without either of them the left expression comes back
            // unchanged. Only not is optional, and its absence is stored as an empty option rather
            // than as a null atom.
            if (isTok == null || nullTok == null) return leftOrExp;
            var isKw = ToAtom(isTok, AST.Keyword.Is);
            // The cast gives both branches of the conditional a common option type.
            var notKw = notTok != null ? (Option<AST.DsBasicExprKeyword>)ToAtom(notTok, AST.Keyword.Not) : Option.Empty;
            var nullKw = ToAtom(nullTok, AST.Keyword.Null);
            return new AST.DsBasicExprNullPredicate(leftOrExp, isKw, notKw, nullKw);
        }

        /// <summary>
        /// Function to create the 'concatenative' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateConcatenativeExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Handles the colon and the cat keyword. A kind equal to CatKeywordKind gives a
            // keyword node, and a colon goes through GetOperatorKind to the Concat operator.
            if (right != null && op != null) return op.kind switch
            {
                CatKeywordKind => new AST.DsBasicExprKeywordBinaryExpr(leftOrExp, ToAtom(op, GetKeywordKind(op)), right),
                _ => new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right),
            };
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'additive' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateAdditiveExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Plus and minus become plain binary nodes. Chaining happens in AdditiveExpression's
            // loop, so a - b - c ends up as ((a - b) - c).
            if (right != null && op != null) return new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'multiplicative' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateMultiplicativeExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Star and slash are handled the same way. MultiplicativeExpression supplies
            // exponentiation operands, so a * b ^ c nests the power on the right: a * (b ^ c).
            if (right != null && op != null) return new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'exponentiation' binary node element
        /// </summary>
        /// <param name="leftOrExp">expression of the left</param>
        /// <param name="op">operator token</param>
        /// <param name="right">expression of the right</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateExponentiationExpression(AST.DsBasicExprExpression leftOrExp, Token op, AST.DsBasicExprExpression right)
        {
            // Caret and double star both become binary nodes. The loop in ExponentiationExpression
            // groups them to the left, so 2 ^ 3 ^ 2 is built as ((2 ^ 3) ^ 2).
            if (right != null && op != null) return new AST.DsBasicExprBinaryExpr(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
            return leftOrExp;
        }

        /// <summary>
        /// Function to create the 'not' unary node element
        /// </summary>
        /// <param name="notkw">not token</param>
        /// <param name="expr">expression</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateNotExpr(Token notkw, AST.DsBasicExprExpression expr)
        {
            // The keyword kind is fixed as Not here instead of being read from the token.
            return new AST.DsBasicExprNot(ToAtom(notkw, AST.Keyword.Not), expr);
        }

        /// <summary>
        /// Function to create the 'excl' unary node element
        /// </summary>
        /// <param name="excltk">token</param>
        /// <param name="expr">expression</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateExclUnaryExpr(Token excltk, AST.DsBasicExprExpression expr)
        {
            // Builds the prefix ! from NotExpression. The operator kind is read from the token, so
            // it is Exclamation, the same operator the binary ! in CreateOrExpression uses, but
            // here it is wrapped in a unary node.
            return new AST.DsBasicExprUnaryExpr(ToAtom(excltk,GetOperatorKind(excltk)), expr);
        }

        /// <summary>
        /// Function to create the 'negative' unary node element
        /// </summary>
        /// <param name="op">operator token</param>
        /// <param name="expr">expression</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateNegativeExpression(Token op, AST.DsBasicExprExpression expr)
        {
            // Used for both prefix plus and prefix minus. A null operator leaves the operand
            // unwrapped.
            if (op == null) return expr;
            return new AST.DsBasicExprUnaryExpr(ToAtom(op, GetOperatorKind(op)), expr);
        }

        /// <summary>
        /// Function to create the 'nested' group element
        /// </summary>
        /// <param name="lp">left parenthesis operator token</param>
        /// <param name="expr">expression</param>
        /// <param name="rp">right parenthesis operator token</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprExpression CreateNestedExpr(Token lp, AST.DsBasicExprExpression expr, Token rp)
        {
            // The parentheses are kept as punctuator atoms, so the nested node holds the brackets
            // as well as the inner expression.
            return new AST.DsBasicExprNestedExpr(ToAtom(lp, AST.Punctuator.Lpar), expr, ToAtom(rp, AST.Punctuator.Rpar));
        }

        private AST.DsBasicExprExpression CreateIdAccessExpression(AST.DsBasicExprIdent id)
        {
            // A bare identifier becomes a reference node. Call names instead stay plain
            // identifiers inside the call node.
            return new AST.DsBasicExprIdentRef(id);
        }

        private AST.DsBasicExprExpression CreateLiteralExpression(AST.DsBasicExprLiteral literalValue)
        {
            return new AST.DsBasicExprLiteralExpr(literalValue);
        }

        private AST.DsBasicExprLiteral CreateLiteral(Token tk, AST.LiteralKind kind)
        {
            var metadata = default(AtomMetadata);
            // The token text is stored as is, with no numeric conversion, and the literal kind is
            // stored as its integer value.
            return new AST.DsBasicExprLiteral(tk.val, (int)kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        private AST.DsBasicExprLiteral CreateStringLiteral(Token tk, AST.LiteralKind kind)
        {
            var metadata = default(AtomMetadata);
            // Same body as CreateLiteral. The token text is stored exactly as scanned, so any
            // delimiters the scanner leaves in it stay in the value.
            return new AST.DsBasicExprLiteral(tk.val, (int)kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        private AST.DsBasicExprExpression CreateAtVariable(Token tk)
        {
            var metadata = default(AtomMetadata);
            // The first character of the token text is dropped from the name, while the metadata
            // still covers the whole token. For a token text "@total", the identifier name is
            // "total".
            return new AST.DsBasicExprAtVariable(new AST.DsBasicExprIdent(tk.val.Substring(1), ref CreateAtomMetadata(tk, ref metadata, false)));
        }

        private AST.DsBasicExprExpression CreateHashParamExpression(Token tk)
        {
            // Unlike CreateAtVariable, no character is stripped and no wrapper node is added, so a
            // hash parameter differs from a plain identifier reference only by its text.
            var metadata = default(AtomMetadata);
            // Store as DsBasicExprIdentRef with the full #name text.
            return new AST.DsBasicExprIdentRef(new AST.DsBasicExprIdent(tk.val, ref CreateAtomMetadata(tk, ref metadata, false)));
        }

        private AST.DsBasicExprExpression CreateDynArrayAccess(
            AST.DsBasicExprExpression array, Token la,
            IList<AST.DsBasicExprExpression> indices, IList<Token> commas, Token ra)
        {
            // Accesses are built inside out, so x<1><2> becomes an access whose target is the
            // access x<1>.
            return new AST.DsBasicExprDynArrayAccess(array, ToAtom(la, AST.Punctuator.Langle),
                ToCommaSeq(indices, commas), ToAtom(ra, AST.Punctuator.Rangle));
        }

        private AST.DsBasicExprExpression CreateSubstringAccess(
            AST.DsBasicExprExpression str, Token lb,
            IList<AST.DsBasicExprExpression> indices, IList<Token> commas, Token rb)
        {
            // This is called only after all angle-bracket accesses are done, so a<1>[2] wraps the
            // dynamic array access inside the substring access.
            return new AST.DsBasicExprSubstringAccess(str, ToAtom(lb, AST.Punctuator.Lbrack),
                ToCommaSeq(indices, commas), ToAtom(rb, AST.Punctuator.Rbrack));
        }

        /// <summary>
        /// Creates an if expression AST node from the parsed components.
        /// </summary>
        /// <param name="ifkw">if token</param>
        /// <param name="condition">condition expression</param>
        /// <param name="thenkw">then token</param>
        /// <param name="thenExpr">then expression</param>
        /// <param name="elsekw">else token</param>
        /// <param name="elseExpr">else expression</param>
        /// <returns>an AST expression</returns>
        private AST.DsBasicExprIfExpression CreateIfExpression(
            Token ifkw,
            AST.DsBasicExprExpression condition,
            Token thenkw,
            AST.DsBasicExprExpression thenExpr,
            Token elsekw,
            AST.DsBasicExprExpression elseExpr)
        {
            // IfExpression reaches this only after matching if, then and else and parsing all
            // three parts, so the else branch is never absent here.
            var ifKw = ToAtom(ifkw, AST.Keyword.If);
            var thenKw = ToAtom(thenkw, AST.Keyword.Then);
            var elseKw = ToAtom(elsekw, AST.Keyword.Else);
            return new AST.DsBasicExprIfExpression(ifKw, condition, thenKw, thenExpr, elseKw, elseExpr);
        }

        /// <summary>
        /// Reports the outcome of matching a token and returns it.
        /// </summary>
        private bool ReportMatch(Token token, bool isMatch)
        {
            // Every token test reports its outcome through MλMatched or MλFailed before the result
            // is used. Returning the flag lets the call sit inside the && chains of the rules. One
            // token can be reported several times; in OrExpression, for example, a token is
            // reported as failed against or and then matched against !.
            if (isMatch)
            {
                this.MλMatched(token);
            }
            else
            {
                this.MλFailed(token);
            }
            return isMatch;
        }

        /// <summary>
        /// Applies a rule on a fragment created at the cursor, committing on success and rolling back on failure.
        /// </summary>
        private bool TryParseRule<T>(ref CursorForFragment<Token> cursor, Rule<T> rule, out T result)
            where T : class
        {
            // The rule runs on a fragment created at the current position. Whether its result
            // counts as failure is decided by MatcherOps.MλIsFail, not by a plain null check. On
            // success, Sync runs before Commit.
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            result = rule(in fragment);
            if (MatcherOps.MλIsFail(result))
            {
                cursor.c.Rollback();
                return false;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            return true;
        }

        /// <summary>
        /// Tries one alternative that consists of a single rule.
        /// </summary>
        private bool TryAlternative<T>(in Fragment<Token> s, ref CursorForFragment<Token> cursor, ref int restorePoint, Rule<T> rule, out T result)
            where T : class
        {
            // If MλAlloc fails, no rule runs and the cursor is reset to whatever restorePoint
            // already holds, which is 0 at first or the value left by an earlier alternative.
            // restorePoint is passed by reference so that a chain of alternatives, as in
            // PrimaryExpr, shares it.
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, rule, out result))
                {
                    // SyncParent runs only on success, after the inner commit in TryParseRule.
                    cursor.c.SyncParent();
                    return true;
                }
            }
            cursor.c.Reset(restorePoint);
            result = null;
            return false;
        }

        /// <summary>
        /// Parses the right operand of a matched binary operator and combines it with the left one.
        /// </summary>
        private bool TryExtendBinary(
            ref CursorForFragment<Token> cursor,
            Rule<AST.DsBasicExprExpression> operand,
            Func<AST.DsBasicExprExpression, Token, AST.DsBasicExprExpression, AST.DsBasicExprExpression> create,
            ref AST.DsBasicExprExpression left)
        {
            // The operator token is read before the right operand is parsed, so the node gets this
            // token rather than whatever the cursor holds after the operand rule has run.
            var op = cursor.c.Value;
            if (!TryParseRule(ref cursor, operand, out var right))
            {
                return false;
            }
            // left is replaced only after both the operand parse and the builder's result pass
            // MλIsFail. On either failure it keeps its old value, and the calling loop stops.
            var result = create(left, op, right);
            if (MatcherOps.MλIsFail(result))
            {
                return false;
            }
            left = result;
            return true;
        }

        /// <summary>
        /// Parses a comma separated list of expressions.
        /// </summary>
        private bool TryExpressionList(ref CursorForFragment<Token> cursor, ref IList<AST.DsBasicExprExpression> items, ref IList<Token> commas)
        {
            // Same save, rollback and commit pattern as TryParseRule, but around the base Seq
            // helper. Seq is given Expression as the item parser and the comma token as separator,
            // and it fills the lists passed by reference. Each item is a full Expression, so
            // indices and arguments may contain any operator.
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            if (NullableMatcherOps.MλIsFail<bool>(base.Seq<AST.DsBasicExprExpression, DsBasicExprParser>(this, ref fragment,
                new BaseParser.SequenceElementParser<AST.DsBasicExprExpression, DsBasicExprParser>((p, s2) => p.Expression(in s2)),
                Tokens._COMMA, ref items, ref commas, false, 0, int.MaxValue)))
            {
                cursor.c.Rollback();
                return false;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            return true;
        }

        /// <summary>
        /// Matches the 'null' keyword and builds the null predicate.
        /// </summary>
        private bool TryNullPredicate(ref CursorForFragment<Token> cursor, Token isTok, Token notTok, ref AST.DsBasicExprExpression left)
        {
            // Reached with the cursor on is or on not. Only the very next token is tested, and it
            // must be null.
            if (!cursor.c.MoveNext()
                || !ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NULLKW, this, default(RObjectType))))
            {
                return false;
            }
            // The null token is the current value. notTok is null when the caller takes the plain
            // is null form.
            var nullExpr = CreateNullPredicate(left, isTok, notTok, cursor.c.Value);
            if (MatcherOps.MλIsFail(nullExpr))
            {
                return false;
            }
            left = nullExpr;
            return true;
        }

        /// <summary>
        /// Top-level rule for the whole token list. OrExpression must succeed, and MoveNext must
        /// then find no token left, so an expression followed by anything else is rejected as a
        /// whole. On rejection the cursor is reset and null is returned, which both callers turn
        /// into an empty program.
        /// </summary>
        private AST.DsBasicExprExpression SingleExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, OrExpression, out var expr) && !cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return expr;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        private AST.DsBasicExprExpression Expression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            // Entry used for nested positions: parentheses, the three if parts and list items.
            // Unlike SingleExpression, it does not require the input to end afterwards.
            return TryAlternative(in s, ref cursor, ref restorePoint, OrExpression, out var expr) ? expr : null;
        }

        /// <summary>
        /// Lowest precedence level: and-expressions joined by the or keyword or by !, grouped to
        /// the left. For a or b or c, the loop builds ((a or b) or c).
        /// </summary>
        private AST.DsBasicExprExpression OrExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, AndExpression, out var left))
                {
                    while (true)
                    {
                        // Each iteration saves first. A successful extension commits that save,
                        // and the Rollback after the loop pairs with the save of the final,
                        // unmatched iteration.
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        // If or matches but its right operand fails, the same token is still
                        // tested against ! and reported as a failure, and then the loop stops. For
                        // ! a ! b, the first ! is taken as a prefix by NotExpression and the
                        // second is joined here. The result is a binary Exclamation node over the
                        // unary ! a and b.
                        if ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ORKW, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, AndExpression, CreateOrExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._EXCL, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, AndExpression, CreateOrExpression, ref left)))
                        {
                            cursor.c.Commit();
                            continue;
                        }
                        break;
                    }
                    // Pairs with the save of the last iteration; the tree grouped to the left is
                    // returned.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Second level: not-expressions joined by the and keyword or by &amp;, grouped to the left
        /// as in OrExpression. And binds tighter than or, so a or b and c gives a or (b and c).
        /// </summary>
        private AST.DsBasicExprExpression AndExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, NotExpression, out var left))
                {
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        if ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ANDKW, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, NotExpression, CreateAndExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._AMP, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, NotExpression, CreateAndExpression, ref left)))
                        {
                            cursor.c.Commit();
                            continue;
                        }
                        break;
                    }
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Three alternatives in order: prefix not, prefix !, then MatchExpression. Both prefixes
        /// recurse into NotExpression, so not not a nests two not nodes. Because the operand is a
        /// whole match expression, not a = b negates the comparison: not (a = b).
        /// </summary>
        private AST.DsBasicExprExpression NotExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOTKW, this, default(RObjectType))))
                {
                    var notkw = cursor.c.Value;
                    if (TryParseRule(ref cursor, NotExpression, out var expr))
                    {
                        cursor.c.SyncParent();
                        return CreateNotExpr(notkw, expr);
                    }
                }
            }
            // After a failed prefix attempt the cursor goes back to the recorded root before the
            // next alternative allocates again.
            cursor.c.Reset(restorePoint);
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._EXCL, this, default(RObjectType))))
                {
                    var excltk = cursor.c.Value;
                    if (TryParseRule(ref cursor, NotExpression, out var operand))
                    {
                        cursor.c.SyncParent();
                        return CreateExclUnaryExpr(excltk, operand);
                    }
                }
            }
            cursor.c.Reset(restorePoint);
            // No prefix led to an operand, so the match level is tried as a single alternative.
            return TryAlternative(in s, ref cursor, ref restorePoint, MatchExpression, out var matchExpr) ? matchExpr : null;
        }

        /// <summary>
        /// Takes at most one match or matches operator, with relational expressions on both sides.
        /// There is no loop, so in a match b match c only a match b is built here, and the rest is
        /// left to the callers.
        /// </summary>
        private AST.DsBasicExprExpression MatchExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, RelationalExpression, out var left))
                {
                    // If no match keyword follows, or its right operand fails, Restore returns to
                    // this save and the plain relational expression is returned.
                    cursor.c.Save();
                    if (cursor.c.MoveNext()
                        && ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MATCHKW, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, RelationalExpression, CreateMatchExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MATCHESKW, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, RelationalExpression, CreateMatchExpression, ref left))))
                    {
                        cursor.c.SyncParent();
                        return left;
                    }
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Builds comparisons grouped to the left, then allows at most one trailing is null or is
        /// not null test over the whole comparison. For a = b is null, the result is a null
        /// predicate whose operand is the binary node a = b.
        /// </summary>
        private AST.DsBasicExprExpression RelationalExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, ConcatenativeExpression, out var left))
                {
                    // Candidate comparison tokens, tried in this order at each operator position;
                    // a new array is built on every call. Each failed test is reported through
                    // ReportMatch, so one position can log many failures before a kind matches.
                    var operators = new[]
                    {
                        Tokens._EQ, Tokens._HASH, Tokens._LTGT, Tokens._GTLT, Tokens._LT, Tokens._GT,
                        Tokens._LTEQ, Tokens._GTEQ, Tokens._EQLT, Tokens._EQGT, Tokens._HASHGT, Tokens._HASHLT,
                        Tokens._EQKW, Tokens._NEKW, Tokens._LTKW, Tokens._GTKW, Tokens._LEKW, Tokens._GEKW
                    };
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        bool extended = false;
                        // For a < b, the first pass reaches _LT, parses b as the right operand and
                        // builds a binary node with the Lt operator. The next pass finds no token
                        // and stops.
                        foreach (var kind in operators)
                        {
                            if (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, ConcatenativeExpression, CreateRelationalExpression, ref left))
                            {
                                extended = true;
                                break;
                            }
                        }
                        // Either the token matched none of the kinds or every matching kind's
                        // operand failed. The loop ends, and the Rollback below pairs with this
                        // iteration's save.
                        if (!extended)
                        {
                            break;
                        }
                        cursor.c.Commit();
                    }
                    cursor.c.Rollback();

                    // Optional null test, tried once after the comparisons.
                    cursor.c.Save();
                    if (cursor.c.MoveNext()
                        && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ISKW, this, default(RObjectType))))
                    {
                        var isTok = cursor.c.Value;
                        // A second save lets the not check be abandoned. For a is null, the null
                        // token fails the not test, Restore returns to just after is, and
                        // TryNullPredicate below moves onto null without a not token.
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            if (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOTKW, this, default(RObjectType)))
                                && TryNullPredicate(ref cursor, isTok, cursor.c.Value, ref left))
                            {
                                cursor.c.SyncParent();
                                return left;
                            }
                            cursor.c.Restore();
                        }
                        // This is the is null form: the builder gets a null notTok and stores an
                        // empty option.
                        if (TryNullPredicate(ref cursor, isTok, null, ref left))
                        {
                            cursor.c.SyncParent();
                            return left;
                        }
                        cursor.c.Rollback();
                    }
                    // No null test matched, so the cursor goes back to the save before is and only
                    // the comparisons are returned.
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Concatenation by colon or the cat keyword over additive operands, grouped to the left.
        /// It binds tighter than comparisons, so a : b = c compares the concatenation a : b with c.
        /// </summary>
        private AST.DsBasicExprExpression ConcatenativeExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, AdditiveExpression, out var left))
                {
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        if ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, AdditiveExpression, CreateConcatenativeExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CATKW, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, AdditiveExpression, CreateConcatenativeExpression, ref left)))
                        {
                            cursor.c.Commit();
                            continue;
                        }
                        break;
                    }
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Plus and minus over multiplicative operands, grouped to the left. Worked example a + b *
        /// c: the first operand is a, plus matches, and the right operand rule parses b * c whole,
        /// giving a + (b * c).
        /// </summary>
        private AST.DsBasicExprExpression AdditiveExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, MultiplicativeExpression, out var left))
                {
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        if ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PLUS, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, MultiplicativeExpression, CreateAdditiveExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MINUS, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, MultiplicativeExpression, CreateAdditiveExpression, ref left)))
                        {
                            cursor.c.Commit();
                            continue;
                        }
                        break;
                    }
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Star and slash over exponentiation operands, grouped to the left with the same save,
        /// commit and rollback loop as the levels above.
        /// </summary>
        private AST.DsBasicExprExpression MultiplicativeExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, ExponentiationExpression, out var left))
                {
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        if ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, ExponentiationExpression, CreateMultiplicativeExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SLASH, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, ExponentiationExpression, CreateMultiplicativeExpression, ref left)))
                        {
                            cursor.c.Commit();
                            continue;
                        }
                        break;
                    }
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Caret and double star over unary operands. Because the operands are unary expressions,
        /// prefix signs bind tighter: -2 ^ 2 becomes (-2) ^ 2, a power node whose left side is the
        /// unary minus.
        /// </summary>
        private AST.DsBasicExprExpression ExponentiationExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, UnaryExpression, out var left))
                {
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        if ((ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CARET, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, UnaryExpression, CreateExponentiationExpression, ref left))
                            || (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DOUBLESTAR, this, default(RObjectType)))
                                && TryExtendBinary(ref cursor, UnaryExpression, CreateExponentiationExpression, ref left)))
                        {
                            cursor.c.Commit();
                            continue;
                        }
                        break;
                    }
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Prefix plus or minus, applied recursively, so --a gives two nested unary nodes. When
        /// neither sign leads to an operand, the postfix rule is tried as the only other
        /// alternative.
        /// </summary>
        private AST.DsBasicExprExpression UnaryExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The save comes after MoveNext, so after a failed plus operand Restore
                    // returns to the sign token, and the minus test reads the same token again.
                    cursor.c.Save();
                    if (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PLUS, this, default(RObjectType))))
                    {
                        var op = cursor.c.Value;
                        if (TryParseRule(ref cursor, UnaryExpression, out var expr))
                        {
                            cursor.c.SyncParent();
                            return CreateNegativeExpression(op, expr);
                        }
                        cursor.c.Restore();
                    }
                    if (ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MINUS, this, default(RObjectType))))
                    {
                        var op = cursor.c.Value;
                        if (TryParseRule(ref cursor, UnaryExpression, out var expr))
                        {
                            cursor.c.SyncParent();
                            return CreateNegativeExpression(op, expr);
                        }
                        cursor.c.Restore();
                    }
                    // Neither sign led to an operand. The rollback pairs with the save above, and
                    // the Reset below returns to the root.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(restorePoint);
            return TryAlternative(in s, ref cursor, ref restorePoint, PostfixExpression, out var postfix) ? postfix : null;
        }

        /// <summary>
        /// Parses a primary expression followed first by any number of angle-bracket accesses and
        /// then by any number of square-bracket accesses. Once the square-bracket loop starts,
        /// angle brackets are not looked for again, so a[1]&lt;2&gt; builds only a[1] here and
        /// leaves &lt;2&gt; to the callers.
        /// </summary>
        private AST.DsBasicExprExpression PostfixExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, PrimaryExpr, out var expr))
                {
                    // indices and commas are declared once and passed to TryExpressionList in
                    // every iteration.
                    IList<AST.DsBasicExprExpression> indices = null;
                    IList<Token> commas = null;
                    while (true)
                    {
                        cursor.c.Save();
                        // A < here is only a tentative access. For a < b, the list parses b but no
                        // > follows, so the loop breaks and the rollback returns to before the <.
                        // RelationalExpression then reads it as a less-than comparison.
                        if (!cursor.c.MoveNext()
                            || !ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LT, this, default(RObjectType))))
                        {
                            break;
                        }
                        var la = cursor.c.Value;
                        if (!TryExpressionList(ref cursor, ref indices, ref commas)
                            || !cursor.c.MoveNext()
                            || !ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._GT, this, default(RObjectType))))
                        {
                            break;
                        }
                        var ra = cursor.c.Value;
                        var access = CreateDynArrayAccess(expr, la, indices, commas, ra);
                        if (MatcherOps.MλIsFail(access))
                        {
                            break;
                        }
                        expr = access;
                        cursor.c.Commit();
                    }
                    // Pairs with the save of the iteration that ended the angle-bracket loop.
                    cursor.c.Rollback();

                    // Separate lists for subscripts, shared across iterations of the second loop
                    // in the same way.
                    IList<AST.DsBasicExprExpression> subscripts = null;
                    IList<Token> subscriptCommas = null;
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext()
                            || !ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LBRACK, this, default(RObjectType))))
                        {
                            break;
                        }
                        var lb = cursor.c.Value;
                        if (!TryExpressionList(ref cursor, ref subscripts, ref subscriptCommas)
                            || !cursor.c.MoveNext()
                            || !ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RBRACK, this, default(RObjectType))))
                        {
                            break;
                        }
                        var rb = cursor.c.Value;
                        var substring = CreateSubstringAccess(expr, lb, subscripts, subscriptCommas, rb);
                        if (MatcherOps.MλIsFail(substring))
                        {
                            break;
                        }
                        expr = substring;
                        cursor.c.Commit();
                    }
                    // Pairs with the last square-bracket save. expr now holds the primary wrapped
                    // by every access that completed.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return expr;
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Alternatives in order: parenthesised expression, if expression, call, at-variable, hash
        /// parameter, identifier, literal. Call comes before Ident, so f(x) becomes a call, while a
        /// lone f fails the call for lack of a left parenthesis and is then read as an identifier.
        /// Null is returned when none matches.
        /// </summary>
        private AST.DsBasicExprExpression PrimaryExpr(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                {
                    var lp = cursor.c.Value;
                    // The inner part is a full Expression, so parentheses reset precedence: (a or
                    // b) and c keeps the or inside the nested node.
                    if (TryParseRule(ref cursor, Expression, out var expr)
                        && cursor.c.MoveNext()
                        && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                    {
                        var rp = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateNestedExpr(lp, expr, rp);
                    }
                }
            }
            // The failed parenthesis attempt is undone before the shared restorePoint is handed to
            // the alternatives below.
            cursor.c.Reset(restorePoint);
            if (TryAlternative(in s, ref cursor, ref restorePoint, IfExpression, out var ifExpr))
            {
                return ifExpr;
            }
            if (TryAlternative(in s, ref cursor, ref restorePoint, Call, out var call))
            {
                return call;
            }
            if (TryAlternative(in s, ref cursor, ref restorePoint, AtVarExpr, out var atVar))
            {
                return atVar;
            }
            if (TryAlternative(in s, ref cursor, ref restorePoint, HashParamExpr, out var hashParam))
            {
                return hashParam;
            }
            if (TryAlternative(in s, ref cursor, ref restorePoint, Ident, out var id))
            {
                return CreateIdAccessExpression(id);
            }
            if (TryAlternative(in s, ref cursor, ref restorePoint, Literal, out var literalValue))
            {
                return CreateLiteralExpression(literalValue);
            }
            return null;
        }

        /// <summary>
        /// If, then and else are all required, and each part is a full Expression; without else the
        /// whole alternative fails. In if a then b else c + 1, the else part is c + 1, because the
        /// else expression extends as far as it can.
        /// </summary>
        private AST.DsBasicExprExpression IfExpression(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IFKW, this, default(RObjectType))))
                {
                    var ifkw = cursor.c.Value;
                    if (TryParseRule(ref cursor, Expression, out var condition)
                        && cursor.c.MoveNext()
                        && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._THENKW, this, default(RObjectType))))
                    {
                        var thenkw = cursor.c.Value;
                        if (TryParseRule(ref cursor, Expression, out var thenExpr)
                            && cursor.c.MoveNext()
                            && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ELSEKW, this, default(RObjectType))))
                        {
                            var elsekw = cursor.c.Value;
                            if (TryParseRule(ref cursor, Expression, out var elseExpr))
                            {
                                cursor.c.SyncParent();
                                return CreateIfExpression(ifkw, condition, thenkw, thenExpr, elsekw, elseExpr);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// The function name, left parenthesis, comma-separated arguments and right parenthesis
        /// must all match. Any failure resets to the root and returns null, so PrimaryExpr can try
        /// the next alternative.
        /// </summary>
        private AST.DsBasicExprCall Call(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            IList<AST.DsBasicExprExpression> args = null;
            IList<Token> commas = null;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (TryParseRule(ref cursor, FunctionName, out var name)
                    && cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                {
                    var lp = cursor.c.Value;
                    if (TryExpressionList(ref cursor, ref args, ref commas)
                        && cursor.c.MoveNext()
                        && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                    {
                        var rp = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateCallExpression(name, lp, args, commas, rp);
                    }
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Any identifier may name a function; this is Ident tried as a single alternative.
        /// </summary>
        private AST.DsBasicExprIdent FunctionName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            return TryAlternative(in s, ref cursor, ref restorePoint, Ident, out var id) ? id : null;
        }

        /// <summary>
        /// Single-token rule whose token text is passed to CreateAtVariable, which drops the first
        /// character.
        /// </summary>
        private AST.DsBasicExprExpression AtVarExpr(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ATVAR, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateAtVariable(tk);
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Single-token rule whose full token text becomes an identifier reference.
        /// </summary>
        private AST.DsBasicExprExpression HashParamExpr(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._HASHPARAM, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateHashParamExpression(tk);
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Five single-token alternatives, each with its own allocation and reset: integer, real,
        /// single-quoted, double-quoted and backslash strings. The literal kind stored with the
        /// node comes from which alternative matched, not from inspecting the text.
        /// </summary>
        private AST.DsBasicExprLiteral Literal(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateLiteral(tk, AST.LiteralKind.Integer);
                }
            }
            cursor.c.Reset(restorePoint);
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._REALCON, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateLiteral(tk, AST.LiteralKind.RealNumber);
                }
            }
            cursor.c.Reset(restorePoint);
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SQSTRINGCON, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateStringLiteral(tk, AST.LiteralKind.SingleQuoteString);
                }
            }
            cursor.c.Reset(restorePoint);
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DQSTRINGCON, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateStringLiteral(tk, AST.LiteralKind.DoubleQuoteString);
                }
            }
            cursor.c.Reset(restorePoint);
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BSSTRINGCON, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateStringLiteral(tk, AST.LiteralKind.BackslashString);
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }

        /// <summary>
        /// Public single-token rule matching Tokens._IDENT. PrimaryExpr uses it for references, and
        /// FunctionName uses it for call names.
        /// </summary>
        public AST.DsBasicExprIdent Ident(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int restorePoint = 0;
            if (s.MλAlloc(ref cursor))
            {
                restorePoint = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportMatch(cursor.c.Value, cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))))
                {
                    var tk = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateIdentifier(tk);
                }
            }
            cursor.c.Reset(restorePoint);
            return null;
        }
    }
}
