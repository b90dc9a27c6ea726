/*
 * Builds the expression part of the Python AST from tokens and sub-nodes that the grammar has
 * already matched. Each builder turns raw tokens into atoms through ToAtom, tagged with a keyword,
 * operator or punctuator. Comma-separated lists are built by ToKeywordSeq, which pairs items with
 * their separator tokens converted by ToComma. The binary builders for each precedence level
 * return the left operand unchanged when the operator token is null, so one grammar rule can yield
 * either a bare operand or a binary node. Optional backslash line-continuation tokens are stored
 * in the nodes beside the operators they surround.
 */
#pragma warning disable CS0105
using System;
using System.Collections;
using System.Linq;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Systems = System;
using Snowflake.SnowConvert.Python.AST;
using Output = Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.AST;
#pragma warning restore


namespace Snowflake.SnowConvert.Python.Parser {
    public partial class PythonParser : BaseParser<PySource> {
        /// <summary>
        /// The separator commas go into the keyword sequence together with the items. The separate
        /// comma token is passed on as its own optional part of the node.
        /// </summary>
        protected Output.PyStarExprs CreateStarExprs(IList<PyStarExpr> exprs, IList<Token> commas, Token comma) {
            return new Output.PyStarExprs(ToKeywordSeq<PyStarExpr, PyComma>(exprs, commas, ToComma), Option.New(ToComma(comma)));
        }

        /// <summary>
        /// Builds the node for `yield from expr`, keeping both keyword tokens as atoms next to the
        /// delegated expression.
        /// </summary>
        protected Output.PyYieldExprFrom CreateYieldExprFrom(Token @yield, Token from, PyExpr expr) {
            return new Output.PyYieldExprFrom(ToAtom(@yield, Keyword.Yield), ToAtom(from, Keyword.From), expr);
        }

        /// <summary>
        /// Handles `yield`, with the following star expressions wrapped as an optional part.
        /// </summary>
        protected Output.PyYieldExprStar CreateYieldExprStar(Token tk, Output.PyStarExprs exprs) {
            return new Output.PyYieldExprStar(ToAtom(tk, Keyword.Yield), Option.New(exprs));
        }

        protected Output.PyStarExprStar CreateStarExprStar(Output.PyStarBitwiseOr expr) {
            return new Output.PyStarExprStar(expr);
        }

        protected Output.PyStarExprExpr CreateStarExprExpr(Output.PyExpr expr) {
            return new Output.PyStarExprExpr(expr);
        }

        /// <summary>
        /// Works like CreateStarExprs, but also keeps an optional backslash continuation as a
        /// punctuator atom.
        /// </summary>
        protected Output.PyStarNamedExprs CreateStarNamedExprs(IList<PyStarNamedExpr> exprs, IList<Token> commas, Token comma, Token backSlash) {
            return new Output.PyStarNamedExprs(ToKeywordSeq<PyStarNamedExpr, PyComma>(exprs, commas, ToComma), Option.New(ToComma(comma)), Option.New(ToAtom(backSlash, Punctuator.BackSlash)));
        }

        protected Output.PyStarNameExprStar CreateStarNameExprStar(Output.PyStarBitwiseOr expr) {
            return new Output.PyStarNameExprStar(expr);
        }

        protected Output.PyStarNameExprNamed CreateStarNameExprNamed(Output.PyNamedExpr expr) {
            return new Output.PyStarNameExprNamed(expr);
        }

        /// <summary>
        /// The leading `*` token is tagged as Operator.Star and paired with the operand that
        /// follows it.
        /// </summary>
        protected Output.PyStarBitwiseOr CreateStarBitwiseOr(Token tk, Output.PyFExpr expr) {
            return new Output.PyStarBitwiseOr(ToAtom(tk, Operator.Star), expr);
        }

        protected Output.PyNamedExprName CreateNamedExprName(Output.PyAssignmentExpr assignmentExpr) {
            return new Output.PyNamedExprName(assignmentExpr);
        }

        protected Output.PyNamedExprExpr CreateNamedExprExpr(Output.PyExpr expr) {
            return new Output.PyNamedExprExpr(expr);
        }

        /// <summary>
        /// Builds `name := expr`; the token is tagged Operator.Walrus.
        /// </summary>
        protected Output.PyAssignmentExpr CreateAssignmentExpr(Output.PyName name, Token tk, Output.PyExpr expr) {
            return new Output.PyAssignmentExpr(name, ToAtom(tk, Operator.Walrus), expr);
        }

        /// <summary>
        /// Unlike the starred lists, this sequence has no separate trailing-comma part, so only the
        /// separators are kept.
        /// </summary>
        protected Output.PyExprs CreateExprs(IList<PyExpr> exprs, IList<Token> commas) {
            return new Output.PyExprs(ToKeywordSeq<PyExpr, PyComma>(exprs, commas, ToComma));
        }

        protected Output.PyTypeHint CreateTypeHint(Output.PyExpr expr) {
            return new Output.PyTypeHint(expr);
        }

        /// <summary>
        /// The prefix slot is left empty and the backslash goes in the slot after `not`, because
        /// the continuation follows the keyword.
        /// </summary>
        protected Output.PyFExpr CreateInversionNot(Token backSlash, Token not, Output.PyFExpr inversion) {
            return new PyUnaryExpr(Option.Empty, ToAtom(not, UnaryOperator.Not), Option.New(ToAtom(backSlash, Punctuator.BackSlash)), inversion);
        }

        /// <summary>
        /// Builds an `and` node with optional continuations on both sides of the keyword. The right
        /// side is whatever inversion the grammar matched next.
        /// </summary>
        protected Output.PyFExpr CreateConjunctionOpInversion(Output.PyFExpr leftExpr, Token leftBackSlash, Token and, Token backSlash, Output.PyFExpr rightExpr) {
            return new PyBinaryExpr(leftExpr, ToAtom(leftBackSlash, Punctuator.BackSlash), ToAtom(and, BinaryOperator.And), ToAtom(backSlash, Punctuator.BackSlash), rightExpr);
        }

        protected Output.PyFExpr CreateDisjunctionOpConjunction(Output.PyFExpr leftExpr, Token leftBackSlash, Token or, Token backSlash, Output.PyFExpr rightExpr) {
            return new PyBinaryExpr(leftExpr, ToAtom(leftBackSlash, Punctuator.BackSlash), ToAtom(or, BinaryOperator.Or), ToAtom(backSlash, Punctuator.BackSlash), rightExpr);
        }

        /// <summary>
        /// The comparison operator is already a PyBinaryOperator, so it is placed directly instead
        /// of going through CreateBinaryOperator.
        /// </summary>
        protected Output.PyFExpr CreateCompareOpBitwiseOrPair(Output.PyFExpr leftExpr, Token leftBackSlash, Output.PyBinaryOperator cmpOp, Token backSlash, Output.PyFExpr rightExpr) {
            return new PyBinaryExpr(leftExpr, ToAtom(leftBackSlash, Punctuator.BackSlash), cmpOp, ToAtom(backSlash, Punctuator.BackSlash), rightExpr);
        }

        /// <summary>
        /// For `a | b`, token is the `|` token and the result is a binary node of a and b. For a
        /// lone `a`, token is null and btwsXor is returned as is. The backslash arguments are used
        /// only in the binary case.
        /// </summary>
        protected Output.PyFExpr CreateBitwiseOr(Output.PyFExpr btwsXor, Token backSlash1, Token token, Token backSlash2, Output.PyFExpr btwsOr) {
            if (token == null) {
                return btwsXor;
            } else {
                return new PyBinaryExpr(btwsXor, ToAtom(backSlash1, Punctuator.BackSlash), CreateBinaryOperator(token), ToAtom(backSlash2, Punctuator.BackSlash), btwsOr);
            }
        }

        /// <summary>
        /// Xor has no continuation slots, so both backslash positions are Option.Empty.
        /// </summary>
        protected Output.PyFExpr CreateBitwiseXor(Output.PyFExpr btwsAnd, Token token, Output.PyFExpr btwsXor) {
            if (token == null) {
                return btwsAnd;
            } else {
                return new PyBinaryExpr(btwsAnd, Option.Empty, CreateBinaryOperator(token), Option.Empty, btwsXor);
            }
        }

        /// <summary>
        /// Here a continuation is kept only before the operator; the slot after it stays empty.
        /// </summary>
        protected Output.PyFExpr CreateBitwiseAnd(Output.PyFExpr shiftExpr, Token backSlash, Token token, Output.PyFExpr btwsAnd) {
            if (token == null) {
                return shiftExpr;
            } else {
                return new PyBinaryExpr(shiftExpr, ToAtom(backSlash, Punctuator.BackSlash), CreateBinaryOperator(token), Option.Empty, btwsAnd);
            }
        }

        /// <summary>
        /// Shift expressions carry no backslash slots; a null token falls back to the plain sum.
        /// </summary>
        protected Output.PyFExpr CreateShiftExpr(Output.PyFExpr sum, Token token, Output.PyFExpr shiftExpr) {
            if (token == null) {
                return sum;
            } else {
                return new PyBinaryExpr(sum, Option.Empty, CreateBinaryOperator(token), Option.Empty, shiftExpr);
            }
        }

        /// <summary>
        /// The right operand is the node built for the rest of the additive chain. When it is
        /// itself a sum from this method, `a + b - c` nests as a + (b - c) in the tree.
        /// </summary>
        protected Output.PyFExpr CreateSum(Output.PyFExpr term, Token backSlash1, Token token, Token backSlash2, Output.PyFExpr sum) {
            if (token == null) {
                return term;
            } else {
                return new PyBinaryExpr(term, ToAtom(backSlash1, Punctuator.BackSlash), CreateBinaryOperator(token), ToAtom(backSlash2, Punctuator.BackSlash), sum);
            }
        }

        /// <summary>
        /// Only a continuation after the operator is kept, in the fourth slot; the one before stays
        /// empty.
        /// </summary>
        protected Output.PyFExpr CreateTerm(Output.PyFExpr factor, Token token, Token backSlash, Output.PyFExpr term) {
            if (token == null) {
                return factor;
            } else {
                return new PyBinaryExpr(factor, Option.Empty, CreateBinaryOperator(token), ToAtom(backSlash, Punctuator.BackSlash), term);
            }
        }

        /// <summary>
        /// Builds a unary `+`, `-` or `~` style factor with a continuation before the operator,
        /// converted through CreateUnaryOperator.
        /// </summary>
        protected Output.PyFExpr CreateFactorOp(Token backSlash, Token op, Output.PyFExpr factor) {
            return new PyUnaryExpr(Option.New(ToAtom(backSlash, Punctuator.BackSlash)), CreateUnaryOperator(op), Option.Empty, factor);
        }

        /// <summary>
        /// Rebuilds a power from the unary node made by CreateDoubleStarFactor. For `2 ** 3`,
        /// doubleStarFactor is unary(`**`, 3). Its operator text is looked up with
        /// GetBinaryFromText and cast, giving binary(2, `**`, 3). A null factor returns primary.
        /// Any other node type yields null.
        /// </summary>
        protected Output.PyFExpr CreatePower(Output.PyFExpr primary, Output.PyFExpr doubleStarFactor) {
            if (doubleStarFactor == null) {
                return primary;
            } else if (doubleStarFactor is PyUnaryExpr unaryExpr) {
                Output.PyBinaryOperator binaryOperator = (Output.PyBinaryOperator)PyBinaryOperator.GetBinaryFromText(unaryExpr.Operator.Text);
                return new Output.PyBinaryExpr(primary, Option.Empty, binaryOperator, Option.Empty, unaryExpr.Expr);
            }
            return null;
        }

        /// <summary>
        /// With no operator token the factor passes through. Otherwise the `**` is held temporarily
        /// as a unary operator so CreatePower can reinterpret it.
        /// </summary>
        protected Output.PyFExpr CreateDoubleStarFactor(Token op, Output.PyFExpr factor) {
            if (op == null) {
                return factor;
            } else {
                return new PyUnaryExpr(Option.Empty, CreateUnaryOperator(op), Option.Empty, factor);
            }
        }

        /// <summary>
        /// The trailing accessors (calls, attribute names, subscripts) are turned from a list into
        /// a sequence in source order. An optional await sits in front.
        /// </summary>
        protected Output.PyFExpr CreatePrimaryAtomElem(Output.PyAwait await, Token backSlash1, Output.PyAtomElem atomElem, Token backSlash2, IList<Output.PyTail> tails) {
            return new PyPrimaryAtomElem(await, ToAtom(backSlash1, Punctuator.BackSlash), atomElem, ToAtom(backSlash2, Punctuator.BackSlash), tails.ToSeq());
        }

        /// <summary>
        /// Same layout as CreatePrimaryAtomElem, but the head is a function call rather than an
        /// atom element.
        /// </summary>
        protected Output.PyPrimary CreatePrimaryFuncCall(Output.PyAwait await, Token backSlash1, Output.PyFuncCall funcCall, Token backSlash2, IList<Output.PyTail> tails) {
            return new PyPrimaryFuncCall(await, ToAtom(backSlash1, Punctuator.BackSlash), funcCall, ToAtom(backSlash2, Punctuator.BackSlash), tails.ToSeq());
        }

        /// <summary>
        /// Builds a `.call(...)` tail, with optional continuations on both sides of the dot.
        /// </summary>
        private Output.PyTailFuncCall CreateTailFuncCall(Token backSlash1, Token dotToken, Token backSlash2, Output.PyFuncCall funcCall) {
            return new PyTailFuncCall(Option.New(ToAtom(backSlash1, Punctuator.BackSlash)), ToAtom(dotToken, Punctuator.Dot), Option.New(ToAtom(backSlash2, Punctuator.BackSlash)), funcCall);
        }

        /// <summary>
        /// A null backSlashes list becomes an empty list, so the node always gets a sequence.
        /// Otherwise each token is mapped to a backslash punctuator.
        /// </summary>
        private Output.PyFuncCall CreateFuncCall(Output.PyName name, Token backSlash, Token lPar, Output.PyArguments arguments, Token rPar, IList<Token> backSlashes = null) {
            IList<Output.PyPunctuator> slashes = backSlashes == null ? new List<Output.PyPunctuator>() : backSlashes.Select(tk => ToAtom(tk, Punctuator.BackSlash)).ToList();
            return new Output.PyFuncCall(name, ToAtom(backSlash, Punctuator.BackSlash), ToAtom(lPar, Punctuator.Lpar), arguments, ToAtom(rPar, Punctuator.Rpar), slashes.ToSeq());
        }

        /// <summary>
        /// CreateAtomMetadata fills metadata through its out parameter and its return value is
        /// discarded. The node is then built from that metadata by reference.
        /// </summary>
        protected Output.PyAwait CreateAwait(Token token) {
            _ = CreateAtomMetadata(token, out AtomMetadata metadata);
            return new Output.PyAwait(ref metadata);
        }

        protected Output.PyTailDotName CreateTailDotName(Token backSlash, PyDotName dotName) {
            return new Output.PyTailDotName(ToAtom(backSlash, Punctuator.BackSlash), dotName);
        }

        protected Output.PyTailBSlices CreateTailBSlices(PyBracedSlices bracedSlices) {
            return new PyTailBSlices(bracedSlices);
        }

        protected Output.PySliceSingle CreateSliceSingle(PySlice slice) {
            return new Output.PySliceSingle(slice);
        }

        /// <summary>
        /// The trailing comma arrives here already as a PyComma node, while the separators are
        /// still tokens converted by ToComma.
        /// </summary>
        protected Output.PySliceMultiple CreateSliceMultiple(IList<PySliceStarredExpr> slices, IList<Token> commas, PyComma comma) {
            return new Output.PySliceMultiple(ToKeywordSeq<PySliceStarredExpr, PyComma>(slices, commas, ToComma), comma);
        }

        protected Output.PySliceExprSlice CreateSliceExprSlice(Output.PySlice slice) {
            return new PySliceExprSlice(slice);
        }

        protected Output.PySliceStarred CreateSliceStarred(Output.PyStarredExpr starredExpr) {
            return new PySliceStarred(starredExpr);
        }

        /// <summary>
        /// Uses the same metadata-only construction as CreateAwait, with no keyword tag.
        /// </summary>
        protected Output.PyComma CreateComma(Token token) {
            _ = CreateAtomMetadata(token, out AtomMetadata metadata);
            return new Output.PyComma(ref metadata);
        }

        protected Output.PySliceExpr CreateSliceExpr(PyNamedExpr expr) {
            return new PySliceExpr(expr);
        }

        /// <summary>
        /// For `a[1:2:3]`, expr1 holds 1, token is the first colon, expr2 holds 2 and colonExpr
        /// holds `:3`. Each bound is optional.
        /// </summary>
        protected Output.PySliceColon CreateSliceColon(Output.PyExpr expr1, Token token, Output.PyExpr expr2, Output.PyColonExpr colonExpr) {
            return new PySliceColon(Option.New(expr1), ToAtom(token, Punctuator.Colon), Option.New(expr2), Option.New(colonExpr));
        }

        /// <summary>
        /// Holds the step part of a slice: the second colon and its optional expression.
        /// </summary>
        protected Output.PyColonExpr CreateColonExpr(Token token, Output.PyExpr expr) {
            return new PyColonExpr(ToAtom(token, Punctuator.Colon), Option.New(expr));
        }

        /// <summary>
        /// Builds the `async` marker the same way as CreateAwait.
        /// </summary>
        protected Output.PyAsync CreateAsync(Token token) {
            _ = CreateAtomMetadata(token, out AtomMetadata metadata);
            return new Output.PyAsync(ref metadata);
        }

        protected Output.PyTailGenExp CreateTailGenExp(Output.PyGenExp genExp) {
            return new PyTailGenExp(genExp);
        }

        /// <summary>
        /// This is the parenthesised generator form whose element is a walrus assignment. The
        /// parentheses are kept as Lpar/Rpar atoms.
        /// </summary>
        protected Output.PyGenExpAssign CreateGenExpAssign(Token token1, Output.PyAssignmentExpr assignmentExpr, Output.PyForIfClauses forIfClauses, Token token2) {
            return new PyGenExpAssign(ToAtom(token1, Punctuator.Lpar), assignmentExpr, forIfClauses, ToAtom(token2, Punctuator.Rpar));
        }

        /// <summary>
        /// This is the same generator form, but with a plain expression as the element.
        /// </summary>
        protected Output.PyGenExpExp CreateGenExpExp(Token token1, Output.PyExpr expr, Output.PyForIfClauses forIfClauses, Token token2) {
            return new PyGenExpExp(ToAtom(token1, Punctuator.Lpar), expr, forIfClauses, ToAtom(token2, Punctuator.Rpar));
        }

        /// <summary>
        /// The clauses are kept as a sequence in the order they were matched.
        /// </summary>
        protected Output.PyForIfClauses CreateForIfClauses(IList<Output.PyForIfClause> forIfClauses) {
            return new Output.PyForIfClauses(forIfClauses.ToSeq());
        }
    }
}
