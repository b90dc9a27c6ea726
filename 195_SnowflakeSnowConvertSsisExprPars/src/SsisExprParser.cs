/*
 * Turns SSIS expression text into an AST. It scans the text into tokens and runs a backtracking
 * recursive-descent parser over the token fragment. ParseSource and ParseExpr both call
 * SingleExpression, which accepts the input only when one conditional or assignment expression
 * uses up every token. Precedence comes from how the rules nest: ConditionalExpression sits over
 * the or, and, equality, relational, additive and multiplicative levels, each a left-associative
 * chain built by BinaryExpression, down to PrimaryExpr and UnaryExpression. Each rule records the
 * cursor's root index and tries its alternatives in order; on failure it resets the cursor and
 * returns null so the caller can try its next alternative. The Create and ToAtom helpers wrap
 * matched tokens in atom metadata and build the node types.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.SsisExpr.AST;
using static Snowflake.SnowConvert.SsisExpr.Parser.Tokens;
using AtomMetadata = Zenletia.Common.AST.AtomMetadata;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Snowflake.SnowConvert.SsisExpr.Parser
{
    /// <summary>
    /// A parser for the SSIS expression language.
    /// </summary>
    public class SsisExprParser : BaseParser<SsisExprSource>
    {
        /// <summary>
        /// Shape shared by every grammar rule so rules can be passed to TryRule and
        /// BinaryExpression as values; a rule reads the given token fragment and returns a node, or
        /// null when it does not match.
        /// </summary>
        private delegate T RuleParser<T>(in Fragment<Token> s);

        /// <summary>
        /// One operator token set per binary precedence level. BinaryExpression checks the kinds in
        /// array order, and the first kind that matches and is followed by a valid operand extends
        /// the chain.
        /// </summary>
        private static readonly int[] RelationalOperators = { _GT, _LT, _GTEQ, _LTEQ };
        private static readonly int[] EqualityOperators = { _EQL, _NOTEQUALS };
        private static readonly int[] AndOperators = { _AND };
        private static readonly int[] OrOperators = { _OR };
        private static readonly int[] AdditiveOperators = { _PLUS, _MINUS };
        private static readonly int[] MultiplicativeOperators = { _TIMES, _DIVISION, _MODULUS };

        public SsisExprParser()
            : base(1)
        {
        }

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new CommentsFilter(this);
        }

        protected override SsisExprSource ParseSource()
        {
            // All tokens are scanned up front and wrapped in a fragment, so the rule methods can
            // walk forward and backtrack over them.
            var ts = CommentsFilter.ScanAll();
            var newFragment = FragmentExtensions.ToFragment(ts);
            // A null result from SingleExpression is still placed in the one-element program
            // sequence built next; the program always holds exactly this single slot.
            var open = this.SingleExpression(in newFragment);

            var expResult = new SsisExprProg(
                (Sequence<SsisExprExpression>)new SsisExprExpression[] { open });
            return CreateSource(expResult);
        }

        /// <summary>
        /// Parses the SSIS Expression statement provided.
        /// </summary>
        /// <param name="code">A string containing the SSIS Expression code.</param>
        /// <returns>A SsisExprExpression object.</returns>
        public SsisExprExpression ParseExpr(string code, CancellationToken cancellationToken)
        {
            // Init runs first with the string buffer over code, null as its first argument and the
            // cancellation token, so the ScanAll that follows reads this string.
            Init(null, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken);
            var ts = CommentsFilter.ScanAll();
            var newFragment = FragmentExtensions.ToFragment(ts);
            // Uses the same entry rule as ParseSource but returns the bare expression with no
            // program or source wrapper. Null means the code was not one complete conditional or
            // assignment expression.
            var result = this.SingleExpression(in newFragment);

            return result;
        }

        #region Operators
        /// <summary>
        /// Maps an operator token's kind to the AST Operator value for every binary and unary
        /// Create helper. Any kind not listed throws NotImplementedException, so only tokens that a
        /// rule has already matched as operators should reach this method.
        /// </summary>
        private Operator GetOperatorKind(Token optk)
        {
            switch (optk.kind)
            {
                case TIMES: return Operator.Multiply;
                case DIVISION: return Operator.Divide;
                case PLUS: return Operator.Plus;
                case MINUS: return Operator.Minus;
                case OR: return Operator.Or;
                case AND: return Operator.And;
                case GT: return Operator.GreaterThan;
                case LT: return Operator.LessThan;
                case GTEQ: return Operator.GreaterEqualThan;
                case LTEQ: return Operator.LessEqualThan;
                case EQL: return Operator.Equals;
                case NOTEQUALS: return Operator.NotEqualTo;
                case ASSIGN: return Operator.Assign;
                case MODULUS: return Operator.Modulus;
                default: throw new NotImplementedException();
            }
        }
        #endregion
        /// <summary>
        /// Determines whether the specified token is an identifier.
        /// </summary>
        protected override bool IsIdent(Token tk)
        {
            // Only the plain _IDENT kind counts here; qualified identifier and variable tokens do
            // not.
            return tk.kind == _IDENT;
        }

        /// <summary>
        /// Creates the scanner associated with this parser.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// Builds the sequence of a list node from the parsed items and their separating commas.
        /// </summary>
        /// <param name="items">The list of items parsed.</param>
        /// <param name="commas">The list of commas parsed.</param>
        private Sequence<T, SsisExprComma> ToCommaSeq<T>(
            IList<T> items, IList<Token> commas)
            where T : class, IAst
        {
            // Pairs parsed items with their separating commas in one sequence node. Items pass
            // through Nop unchanged, and each comma token becomes an SsisExprComma through
            // ToComma. Count turns a null list into 0, so a call whose argument and comma lists
            // were never filled still gets counts of 0 for both.
            return items.ToSeq<T, Token, T, SsisExprComma>(0, Count(items), commas, 0, Count(commas), Nop<T>, ToComma);
        }

        private static int Count<T>(IList<T> list)
        {
            return list == null ? 0 : list.Count;
        }

        /// <summary>
        /// Identity mapping given to ToSeq so parsed items are stored as they are.
        /// </summary>
        private static T Nop<T>(T x) { return x; }

        /// <summary>
        /// Creates an Atom object for a comma.
        /// </summary>
        private SsisExprComma ToComma(Token tk)
        {
            AtomMetadata metadata = default;
            // A missing token yields no comma node. Otherwise the default metadata is filled by
            // CreateAtomMetadata, which takes it and returns it by reference, before the node is
            // built.
            if (tk is null)
                return null;
            return new SsisExprComma(ref CreateAtomMetadata(tk, ref metadata, false));
        }

        #region Operators
        /// <summary>
        /// Wraps a matched operator token as an atom tagged with the given Operator. A null token
        /// gives null rather than an atom.
        /// </summary>
        public SsisExprOperator ToAtom(Token tk, Operator kind)
        {
            if (tk is null)
                return null;
            AtomMetadata metadata = default;
            return new SsisExprOperator(kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }
        #endregion

        #region Keywords
        /// <summary>
        /// Same pattern as the operator overload, tagging the atom with a Keyword value.
        /// </summary>
        public SsisExprKeyword ToAtom(Token tk, Keyword kind)
        {
            if (tk is null)
                return null;
            AtomMetadata metadata = default;
            return new SsisExprKeyword(kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }
        #endregion

        #region Punctuators
        /// <summary>
        /// Punctuator variant, used here for parentheses, commas, the dot, the question mark, the
        /// colon and the negation token.
        /// </summary>
        public SsisExprPunctuator ToAtom(Token tk, Punctuator kind)
        {
            if (tk is null)
                return null;
            AtomMetadata metadata = default;
            return new SsisExprPunctuator(kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }
        #endregion
        /// <summary>
        /// Builds a call node from the function name, both parenthesis tokens and the comma
        /// sequence of arguments collected by Call.
        /// </summary>
        private SsisExprCall CreateCallExpression(
            SsisExprIdent name,
            Token lp,
            IList<SsisExprExpression> args, IList<Token> commas, Token rp)
        {

            return new SsisExprCall(
                name,
                ToAtom(lp, Punctuator.Lpar),
                ToCommaSeq(args, commas),
                ToAtom(rp, Punctuator.Rpar));

        }

        /// <summary>
        /// Used as BinaryExpression's combine step at the equality level. A null right returns the
        /// left operand unchanged. Otherwise the token kind picks the node class: an EQL token
        /// between a and b yields SsisExprEqualsThan(a, operator atom, b), and any other kind
        /// throws.
        /// </summary>
        private SsisExprExpression CreateEqualityExpression(SsisExprExpression leftOrExp, Token op, SsisExprExpression right)
        {
            if (right is not null)
                switch (op.kind)
                {
                    case EQL: return new SsisExprEqualsThan(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case NOTEQUALS: return new SsisExprNotEqualToThan(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    default: throw new NotImplementedException();
                }
            return leftOrExp;
        }

        /// <summary>
        /// Relational counterpart: one of four node classes is chosen by the token kind, and other
        /// kinds throw NotImplementedException.
        /// </summary>
        private SsisExprExpression CreateRelationalExpression(SsisExprExpression leftOrExp, Token op, SsisExprExpression right)
        {
            if (right is not null)
                switch (op.kind)
                {
                    case GT: return new SsisExprGreaterThan(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case GTEQ: return new SsisExprGreaterEqualThan(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case LT: return new SsisExprLessThan(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case LTEQ: return new SsisExprLessEqualThan(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    default: throw new NotImplementedException();
                }
            return leftOrExp;
        }
        /// <summary>
        /// No switch is needed here because AndOperators holds a single kind. The node keeps the
        /// operator atom mapped through GetOperatorKind.
        /// </summary>
        private SsisExprExpression CreateAndExpression(SsisExprExpression leftOrExp, Token op, SsisExprExpression right)
        {
            if (right is not null)
            {
                var opOp = ToAtom(op, GetOperatorKind(op));
                return new SsisExprAnd(leftOrExp, opOp, right);
            }
            return leftOrExp;
        }
        /// <summary>
        /// Same as the and helper, for OrOperators' single kind.
        /// </summary>
        private SsisExprExpression CreateOrExpression(SsisExprExpression leftOrExp, Token op, SsisExprExpression right)
        {
            if (right is not null)
            {
                var opOp = ToAtom(op, GetOperatorKind(op));
                return new SsisExprOr(leftOrExp, opOp, right);
            }
            return leftOrExp;
        }
        /// <summary>
        /// The plus token is mapped through GetOperatorKind, so a token of another kind would throw
        /// instead of building the node.
        /// </summary>
        private SsisExprPositive CreatePositiveExpression(Token op, SsisExprExpression expr)
        {
            return new SsisExprPositive(ToAtom(op, GetOperatorKind(op)), expr);
        }
        /// <summary>
        /// Minus counterpart of the unary plus helper.
        /// </summary>
        private SsisExprNegative CreateNegativeExpression(Token op, SsisExprExpression expr)
        {
            return new SsisExprNegative(ToAtom(op, GetOperatorKind(op)), expr);
        }
        /// <summary>
        /// A MINUS token between a and b gives SsisExprMinus, and a PLUS token gives SsisExprPlus;
        /// a null right returns a unchanged.
        /// </summary>
        private SsisExprExpression CreateAdditiveExpression(SsisExprExpression leftOrExp, Token op, SsisExprExpression right)
        {
            if (right is not null)
                switch (op.kind)
                {
                    case MINUS: return new SsisExprMinus(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case PLUS: return new SsisExprPlus(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    default: throw new NotImplementedException();
                }
            return leftOrExp;
        }
        /// <summary>
        /// Chooses the multiply, divide or modulus node by token kind; other kinds throw.
        /// </summary>
        private SsisExprExpression CreateMultiplicativeExpression(SsisExprExpression leftOrExp, Token op, SsisExprExpression right)
        {
            if (right is not null)
                switch (op.kind)
                {
                    case TIMES: return new SsisExprMultiply(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case DIVISION: return new SsisExprDiv(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    case MODULUS: return new SsisExprModulus(leftOrExp, ToAtom(op, GetOperatorKind(op)), right);
                    default: throw new NotImplementedException();
                }
            return leftOrExp;
        }

        /// <summary>
        /// The program becomes the root when present; otherwise CreateCommentedRoot supplies one.
        /// Source metadata is derived from the program through CreateSourceMetadata, and because
        /// the method is virtual a subclass can assemble the source differently.
        /// </summary>
        protected virtual SsisExprSource CreateSource(SsisExprProg unit)
        {
            var root = (Compound)unit ?? CreateCommentedRoot();

            AstSourceMetadata metadata = default;
            var result = new SsisExprSource(ref CreateSourceMetadata(unit, ref metadata), root);
            return result;
        }
        /// <summary>
        /// Keeps the token's raw text. VariableIdent also uses this for variable tokens, so plain
        /// and variable names share SsisExprIdent.
        /// </summary>
        private SsisExprIdent CreateIdentifier(Token token)
        {
            AtomMetadata metadata = default;
            return new SsisExprIdent(token.val, ref CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Builds the node for a _QUALIFIED_IDENT token, keeping the whole token text as one value.
        /// </summary>
        private SsisExprIdent CreateQualifiedIdentifier(Token token)
        {
            AtomMetadata metadata = default;
            return new SsisExprIdentMultipleLines(token.val, ref CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Keeps both parenthesis atoms around the inner expression so the grouping stays in the
        /// tree.
        /// </summary>
        private SsisExprExpression CreateNestedExpr(Token lp, SsisExprExpression expr, Token rp)
        {
            return new SsisExprNestedExpr(ToAtom(lp, Punctuator.Lpar), expr, ToAtom(rp, Punctuator.Rpar));
        }

        /// <summary>
        /// Returns only the condition when no question token was matched, which lets
        /// ConditionalExpression call it on both of its exit paths. With a question token, all five
        /// parts form the conditional node.
        /// </summary>
        private SsisExprExpression CreateConditionalExpr(SsisExprExpression conditionOrResult, Token qtk, SsisExprExpression thenExpr, Token colontk, SsisExprExpression elseExpr)
        {
            if (qtk is not null)
                return new SsisExprConditionalExpr(conditionOrResult, ToAtom(qtk, Punctuator.Question), thenExpr, ToAtom(colontk, Punctuator.Colon), elseExpr);
            return conditionOrResult;
        }

        /// <summary>
        /// The negation token is tagged as Punctuator.Exclamation and is not mapped through
        /// GetOperatorKind.
        /// </summary>
        private SsisExprExpression CreateNotExpr(Token notkw, SsisExprExpression expr)
        {
            return new SsisExprNot(ToAtom(notkw, Punctuator.Exclamation), expr);
        }

        /// <summary>
        /// Wraps a plain identifier as an access node; PrimaryExpr uses it alone or as either side
        /// of a dotted access.
        /// </summary>
        private SsisExprIdentifierAccess CreateIdAccessExpression(SsisExprIdent id)
        {
            return new SsisExprIdAccess(id);
        }

        /// <summary>
        /// Cast whose type section holds only a type name between parentheses, followed by the
        /// operand.
        /// </summary>
        private SsisExprExpression CreateSimpleTypeCast(Token lpar, SsisExprIdent typeName, Token rpar, SsisExprExpression exp)
        {
            return new SsisExprCast(
                new SsisExprSingleTypeCastSection(
                    ToAtom(lpar, Punctuator.Lpar),
                    typeName,
                    ToAtom(rpar, Punctuator.Rpar)),
                exp);
        }

        /// <summary>
        /// Cast whose type section adds one literal after a comma, for a shape like (type, 10)
        /// operand.
        /// </summary>
        private SsisExprExpression CreateSimpleTypeCastWithLength(Token lpar, SsisExprIdent typeName, Token comma, SsisExprLiteralValue lengthLiteral, Token rpar, SsisExprExpression exp)
        {
            return new SsisExprCast(
                new SsisExprTypeCastLengthSection(
                    ToAtom(lpar, Punctuator.Lpar),
                    typeName,
                    ToAtom(comma, Punctuator.Comma),
                    lengthLiteral,
                    ToAtom(rpar, Punctuator.Rpar)),
                exp);
        }

        /// <summary>
        /// Cast whose type section holds two literals, each after its own comma, in the order they
        /// were parsed.
        /// </summary>
        private SsisExprExpression CreateSimpleTypeCastWithLengthAndPrecision(Token lpar, SsisExprIdent typeName, Token comma1, SsisExprLiteralValue lengthLiteral, Token comma2, SsisExprLiteralValue precisionLiteral, Token rpar, SsisExprExpression exp)
        {
            return new SsisExprCast(
                new SsisExprTypeCastLengthCodePrecSection(
                    ToAtom(lpar, Punctuator.Lpar),
                    typeName,
                    ToAtom(comma1, Punctuator.Comma),
                    lengthLiteral,
                    ToAtom(comma2, Punctuator.Comma),
                    precisionLiteral,
                    ToAtom(rpar, Punctuator.Rpar)),
                exp);
        }

        /// <summary>
        /// Access node for a qualified identifier token.
        /// </summary>
        private SsisExprIdentifierAccess CreateQualifiedAccessExpression(SsisExprIdent id)
        {
            return new SsisExprQualifiedAccess(id);
        }
        /// <summary>
        /// Access node for a variable token; CreateAssignmentExpression also uses it to build the
        /// assignment target.
        /// </summary>
        private SsisExprVariableAccess CreateVariableAccessExpression(SsisExprIdent id)
        {
            return new SsisExprVariableAccess(id);
        }
        /// <summary>
        /// A dotted access holds exactly one dot between two identifier accesses.
        /// </summary>
        private SsisExprExpression CreateDottedAccessExpression(SsisExprIdentifierAccess objAccess, Token dotToken, SsisExprIdentifierAccess memberAccess)
        {
            return new SsisExprDottedAccess(objAccess, ToAtom(dotToken, Punctuator.Dot), memberAccess);
        }

        private SsisExprExpression CreateLiteralExpression(SsisExprLiteralValue literalValue)
        {
            return new SsisExprLiteralExpr(literalValue);
        }
        /// <summary>
        /// Keeps the token text as written, with the LiteralKind stored as an int.
        /// </summary>
        private SsisExprLiteralValue CreateLiteral(Token tk, LiteralKind kind)
        {
            AtomMetadata metadata = default;
            return new SsisExprLiteralValue(tk.val, (int)kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }
        /// <summary>
        /// The target is always a variable access built from the variable identifier, and the
        /// operator atom is tagged Operator.Assign directly.
        /// </summary>
        private SsisExprExpression CreateAssignmentExpression(SsisExprIdent varId, Token assignOp, SsisExprExpression expr)
        {
            return new SsisExprAssignment(CreateVariableAccessExpression(varId), ToAtom(assignOp, Operator.Assign), expr);
        }

        #region Parsing helpers
        /// <summary>
        /// Moves to the next token and matches it against the expected kind.
        /// </summary>
        private bool TryToken(ref CursorForFragment<Token> cursor, int kind, out Token token)
        {
            // The cursor moves forward before the test, so a mismatch still leaves it one token
            // ahead; the enclosing rule's Reset or TryRule's rollback undoes that. At end of input
            // this returns false without calling MλFailed.
            token = null;
            if (!cursor.c.MoveNext())
                return false;
            // On a match, MλMatched is reported and the token is handed out; otherwise MλFailed
            // receives the token that was seen.
            if (cursor.c.Value != null && cursor.c.Value.MλMatch(kind, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                token = cursor.c.Value;
                return true;
            }
            this.MλFailed(cursor.c.Value);
            return false;
        }

        /// <summary>
        /// Applies a sub rule at the current position, committing on success and rolling back on failure.
        /// </summary>
        private bool TryRule<T>(ref CursorForFragment<Token> cursor, RuleParser<T> rule, out T result)
            where T : class
        {
            // The sub-rule runs on its own fragment created at the saved mark. A failed result
            // rolls the cursor back to that mark. Success syncs the cursor to where the sub-rule
            // stopped and commits, so the caller continues after the tokens it used.
            cursor.c.Save();
            var frag = cursor.c.CreateFragment();
            var temp = rule(in frag);
            // Rules here signal failure by returning null; FailOps decides whether temp counts as
            // a failure.
            if (FailOps.MλIsFail(temp))
            {
                cursor.c.Rollback();
                result = null;
                return false;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            result = temp;
            return true;
        }

        /// <summary>
        /// Parses a left associative chain of operands joined by any of the given operators.
        /// </summary>
        private SsisExprExpression BinaryExpression(
            in Fragment<Token> s,
            RuleParser<SsisExprExpression> operand,
            int[] operators,
            Func<SsisExprExpression, Token, SsisExprExpression, SsisExprExpression> combine)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            // The first operand is required; if it fails, the method resets to initialIndex and
            // returns null.
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, operand, out var left0))
                {
                    // For a - b + c at the additive level, left0 starts as a. The first pass
                    // matches MINUS, parses b and makes Minus(a, b). The second matches PLUS and
                    // makes Plus(Minus(a, b), c), so chains group to the left.
                    var extended = true;
                    while (extended)
                    {
                        extended = false;
                        // Each pass sets a mark before reading the next token. A pass that extends
                        // the chain commits its mark. The last pass, which fails or finds no
                        // token, leaves its mark for the Rollback after the loop.
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                            break;
                        foreach (var kind in operators)
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch(kind, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                                continue;
                            }
                            this.MλMatched(cursor.c.Value);
                            var op1 = cursor.c.Value;
                            // When the operator matched but no operand follows, the remaining
                            // kinds are tested against the same token. If none extends the chain,
                            // the loop ends and the operator stays unused: a + followed by )
                            // returns just a.
                            if (!TryRule(ref cursor, operand, out var right2))
                                continue;
                            var combined = combine(left0, op1, right2);
                            if (!FailOps.MλIsFail(combined))
                            {
                                left0 = combined;
                                cursor.c.Commit();
                                extended = true;
                                break;
                            }
                        }
                    }
                    // Undoes the last pass's lookahead so the cursor sits right after the last
                    // operand that joined the chain.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return left0;
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        #endregion

        private SsisExprCall Call(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            // Filled by Seq with the argument nodes and the comma tokens between them; both stay
            // null until then.
            IList<SsisExprExpression> temp1 = null;
            IList<Token> temp11 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // FunctionName accepts any plain identifier, so a call is recognized only by the
                // opening parenthesis that follows the name.
                if (TryRule(ref cursor, FunctionName, out var ident1)
                    && TryToken(ref cursor, _LPAR, out var func_open2))
                {
                    cursor.c.Save();
                    var frag0 = cursor.c.CreateFragment();
                    // Arguments are full Expressions separated by commas, from 0 up to
                    // int.MaxValue of them. If Seq reports failure, the mark is rolled back and
                    // the call does not match.
                    if (NullableFailOps.MλIsFail(Seq<SsisExprExpression, SsisExprParser>(this, ref frag0, (p, s2) => p.Expression(in s2), _COMMA, ref temp1, ref temp11, false, 0, int.MaxValue)))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // The closing parenthesis must come right after the last argument;
                        // otherwise the rule falls through to the reset below.
                        if (TryToken(ref cursor, _RPAR, out var func_close3))
                        {
                            cursor.c.SyncParent();
                            return CreateCallExpression(ident1, func_open2, temp1, temp11, func_close3);
                        }
                    }
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprIdent FunctionName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, Ident, out var ident0))
                {
                    cursor.c.SyncParent();
                    return ident0;
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression SingleExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Conditional is tried first and accepted only if no token follows it. For an
                // assignment, this alternative stops after the variable and leaves the assignment
                // operator unread, so MoveNext succeeds and the assignment alternative takes over.
                if (TryRule(ref cursor, ConditionalExpression, out var e0) && !cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return e0;
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, AssignmentExpression, out var e1) && !cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return e1;
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression Expression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Order is the reverse of SingleExpression: assignment first, because the
                // conditional alternative would succeed on the variable alone and cut the
                // assignment short. Call arguments, parenthesized bodies and assignment values all
                // come through here.
                if (TryRule(ref cursor, AssignmentExpression, out var e0))
                {
                    cursor.c.SyncParent();
                    return e0;
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, ConditionalExpression, out var e1))
                {
                    cursor.c.SyncParent();
                    return e1;
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression RelationalExpression(in Fragment<Token> s)
        {
            // Precedence is fixed by the operand rule each level passes in: relational chains take
            // additive operands, equality takes relational, and so on. So a + b > c groups as (a +
            // b) > c.
            return BinaryExpression(in s, AdditiveExpression, RelationalOperators, CreateRelationalExpression);
        }
        private SsisExprExpression EqualityExpression(in Fragment<Token> s)
        {
            return BinaryExpression(in s, RelationalExpression, EqualityOperators, CreateEqualityExpression);
        }
        private SsisExprExpression AndExpression(in Fragment<Token> s)
        {
            return BinaryExpression(in s, EqualityExpression, AndOperators, CreateAndExpression);
        }
        private SsisExprExpression ConditionalExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            // Hold the optional question, then, colon and else parts. They are cleared again when
            // that tail fails, so CreateConditionalExpr returns the or-expression alone.
            Token qtk1 = null;
            SsisExprExpression thenExpr2 = null;
            Token colontk3 = null;
            SsisExprExpression elseExpr4 = null;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, OrExpression, out var orExp0))
                {
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch(_QUESTION, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            qtk1 = cursor.c.Value;
                            // Both branches are full ConditionalExpressions, so a ? b : c ? d : e
                            // nests as a ? b : (c ? d : e).
                            if (TryRule(ref cursor, ConditionalExpression, out thenExpr2)
                                && TryToken(ref cursor, _COLON, out colontk3)
                                && TryRule(ref cursor, ConditionalExpression, out elseExpr4))
                            {
                                cursor.c.SyncParent();
                                return CreateConditionalExpr(orExp0, qtk1, thenExpr2, colontk3, elseExpr4);
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        // Restore goes back to the point before the question token. A partial
                        // tail, such as a question with no colon, is left unread, and
                        // SingleExpression then fails because tokens remain.
                        cursor.c.Restore();
                        qtk1 = null;
                        thenExpr2 = null;
                        colontk3 = null;
                        elseExpr4 = null;
                    }
                    // Also reached when no token follows the or-expression; the nulls make the
                    // result the or-expression itself.
                    cursor.c.SyncParent();
                    return CreateConditionalExpr(orExp0, qtk1, thenExpr2, colontk3, elseExpr4);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression OrExpression(in Fragment<Token> s)
        {
            return BinaryExpression(in s, AndExpression, OrOperators, CreateOrExpression);
        }
        private SsisExprExpression AdditiveExpression(in Fragment<Token> s)
        {
            return BinaryExpression(in s, MultiplicativeExpression, AdditiveOperators, CreateAdditiveExpression);
        }
        private SsisExprExpression MultiplicativeExpression(in Fragment<Token> s)
        {
            return BinaryExpression(in s, PrimaryExpr, MultiplicativeOperators, CreateMultiplicativeExpression);
        }
        private SsisExprIdentifierAccess IdentifierAccess(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Plain identifiers are tried before qualified ones, and each alternative matches
                // a single token of its kind.
                if (TryRule(ref cursor, Ident, out var ident0))
                {
                    cursor.c.SyncParent();
                    return CreateIdAccessExpression(ident0);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, QualifiedIdent, out var qident1))
                {
                    cursor.c.SyncParent();
                    return CreateQualifiedAccessExpression(qident1);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression PrimaryExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // The first alternative that succeeds wins. UnaryExpression comes first and also
                // covers calls and casts. So f(x) is read as a call before the identifier
                // alternative can take f alone, and a parenthesized type name followed by a
                // primary is read as a cast before the parenthesized form.
                if (TryRule(ref cursor, UnaryExpression, out var expression0))
                {
                    cursor.c.SyncParent();
                    return expression0;
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Parentheses may hold a full Expression, including assignments and conditionals.
                if (TryToken(ref cursor, _LPAR, out var lpar1)
                    && TryRule(ref cursor, Expression, out var e1)
                    && TryToken(ref cursor, _RPAR, out var rpar2))
                {
                    cursor.c.SyncParent();
                    return CreateNestedExpr(lpar1, e1, rpar2);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // The dotted form must come before the bare identifier; otherwise the bare
                // alternative would succeed on the first name and leave the dot unread.
                if (TryRule(ref cursor, IdentifierAccess, out var ia0)
                    && TryToken(ref cursor, _DOT, out var dot1)
                    && TryRule(ref cursor, IdentifierAccess, out var ia1))
                {
                    cursor.c.SyncParent();
                    return CreateDottedAccessExpression(ia0, dot1, ia1);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, IdentifierAccess, out var ia3))
                {
                    cursor.c.SyncParent();
                    return ia3;
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Variables are tried next, then literals, and a token that fits none of these
                // makes the rule return null.
                if (TryRule(ref cursor, VariableIdent, out var vident4))
                {
                    cursor.c.SyncParent();
                    return CreateVariableAccessExpression(vident4);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, Literal, out var literal5))
                {
                    cursor.c.SyncParent();
                    return CreateLiteralExpression(literal5);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression UnaryExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // The operand of negation, unary plus and unary minus is a PrimaryExpr, not a full
                // expression, so the prefix binds tightest: -a * b gives Multiply(Negative(a), b).
                // Repeated prefixes nest through PrimaryExpr, so two minus tokens give
                // Negative(Negative(x)).
                if (TryToken(ref cursor, _NOT, out var notkw0)
                    && TryRule(ref cursor, PrimaryExpr, out var notExpr0))
                {
                    cursor.c.SyncParent();
                    return CreateNotExpr(notkw0, notExpr0);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryToken(ref cursor, _PLUS, out var plus1)
                    && TryRule(ref cursor, PrimaryExpr, out var epos1))
                {
                    cursor.c.SyncParent();
                    return CreatePositiveExpression(plus1, epos1);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryToken(ref cursor, _MINUS, out var minus2)
                    && TryRule(ref cursor, PrimaryExpr, out var eneg2))
                {
                    cursor.c.SyncParent();
                    return CreateNegativeExpression(minus2, eneg2);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Call is tried before Cast. The two cannot both match from the same token,
                // because a call starts with a name and a cast with a parenthesis.
                if (TryRule(ref cursor, Call, out var call3))
                {
                    cursor.c.SyncParent();
                    return call3;
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryRule(ref cursor, Cast, out var cexpr4))
                {
                    cursor.c.SyncParent();
                    return cexpr4;
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression Cast(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // All three forms start with a parenthesis and a type name. The shortest form is
                // tried first and fails at the comma for longer ones, after which the cursor
                // resets and the next form reads again from the parenthesis. The cast operand is a
                // PrimaryExpr.
                if (TryToken(ref cursor, _LPAR, out var lpar0)
                    && TryRule(ref cursor, Ident, out var typeName1)
                    && TryToken(ref cursor, _RPAR, out var rpar2)
                    && TryRule(ref cursor, PrimaryExpr, out var primExp3))
                {
                    cursor.c.SyncParent();
                    return CreateSimpleTypeCast(lpar0, typeName1, rpar2, primExp3);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryToken(ref cursor, _LPAR, out var lpar4)
                    && TryRule(ref cursor, Ident, out var typeName5)
                    && TryToken(ref cursor, _COMMA, out var comma6)
                    && TryRule(ref cursor, Literal, out var lengthLiteral7)
                    && TryToken(ref cursor, _RPAR, out var rpar8)
                    && TryRule(ref cursor, PrimaryExpr, out var primExp9))
                {
                    cursor.c.SyncParent();
                    return CreateSimpleTypeCastWithLength(lpar4, typeName5, comma6, lengthLiteral7, rpar8, primExp9);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryToken(ref cursor, _LPAR, out var lpar10)
                    && TryRule(ref cursor, Ident, out var typeName11)
                    && TryToken(ref cursor, _COMMA, out var comma12)
                    && TryRule(ref cursor, Literal, out var lengthLiteral13)
                    && TryToken(ref cursor, _COMMA, out var comma14)
                    && TryRule(ref cursor, Literal, out var precisionLiteral15)
                    && TryToken(ref cursor, _RPAR, out var rpar16)
                    && TryRule(ref cursor, PrimaryExpr, out var primExp17))
                {
                    cursor.c.SyncParent();
                    return CreateSimpleTypeCastWithLengthAndPrecision(lpar10, typeName11, comma12, lengthLiteral13, comma14, precisionLiteral15, rpar16, primExp17);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprLiteralValue Literal(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Integer, real and string constants each get their own LiteralKind, tried in that
                // order against a single token.
                if (TryToken(ref cursor, _INTCON, out var tk0))
                {
                    cursor.c.SyncParent();
                    return CreateLiteral(tk0, LiteralKind.Number);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryToken(ref cursor, _REALCON, out var tk1))
                {
                    cursor.c.SyncParent();
                    return CreateLiteral(tk1, LiteralKind.RealNumber);
                }
            }
            cursor.c.Reset(initialIndex);

            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                if (TryToken(ref cursor, _STRINGCON, out var tk2))
                {
                    cursor.c.SyncParent();
                    return CreateLiteral(tk2, LiteralKind.String);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        public SsisExprIdent Ident(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Matches exactly one _IDENT token; function names and cast type names come
                // through here too.
                if (TryToken(ref cursor, _IDENT, out var tk0))
                {
                    cursor.c.SyncParent();
                    return CreateIdentifier(tk0);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        public SsisExprIdent QualifiedIdent(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // Matches exactly one _QUALIFIED_IDENT token and keeps its text as one value.
                if (TryToken(ref cursor, _QUALIFIED_IDENT, out var tk0))
                {
                    cursor.c.SyncParent();
                    return CreateQualifiedIdentifier(tk0);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        public SsisExprIdent VariableIdent(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // A variable token becomes a plain SsisExprIdent; callers wrap it as a variable
                // access or an assignment target.
                if (TryToken(ref cursor, _VARIABLE, out var tk0))
                {
                    cursor.c.SyncParent();
                    return CreateIdentifier(tk0);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }
        private SsisExprExpression AssignmentExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            var initialIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                initialIndex = cursor.c.RootIndex;
                // The target must be a variable token, and the value is a full Expression, so
                // chained assignments nest to the right: v1 = v2 = x gives Assignment(v1,
                // Assignment(v2, x)).
                if (TryRule(ref cursor, VariableIdent, out var varId0)
                    && TryToken(ref cursor, _ASSIGN, out var assign1)
                    && TryRule(ref cursor, Expression, out var ex1))
                {
                    cursor.c.SyncParent();
                    return CreateAssignmentExpression(varId0, assign1, ex1);
                }
            }
            cursor.c.Reset(initialIndex);
            return null;
        }

    }
}
