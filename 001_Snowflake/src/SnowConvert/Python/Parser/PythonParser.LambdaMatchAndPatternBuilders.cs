/*
 * Builds Python syntax-tree nodes from tokens and sub-nodes handed in by grammar rules: lambda
 * parameter lists and lambdas, conditional expressions, binary and unary operators, program roots,
 * magic commands and match-statement patterns. Raw tokens become atoms tagged with their keyword,
 * operator or punctuator kind through ToAtom and ToComma. Lists become sequences through ToSeq, or
 * through ToKeywordSeq, which pairs items with their separator tokens. Parts that may be absent
 * are wrapped with Option.New. One method guards nesting depth through the shared recursionDepth
 * counter, and an empty program gets a placeholder comment statement so that source comments can
 * still be attached.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {

        #region MethodCreationHelpers

        protected PyLambdaParamsSlashWithDefault CreateLambdaParamsSlashWithDefault(PyLambdaSlashWithDefault lambdaSlashWithDefault, IList<PyLambdaParamWithDefault> lambdaParamWithDefault, PyLambdaStarEtc lambdastaretc)
        {
            // Both parameter lists are turned into sequences; the star part is passed through as
            // received.
            return new PyLambdaParamsSlashWithDefault(lambdaSlashWithDefault, lambdaParamWithDefault.ToSeq(), lambdastaretc);
        }

        protected PyLambdaParamsSlashNoDefault CreateLambdaParamsSlashNoDefault(PyLambdaSlashNoDefault lambdaSlashNoDefault, IList<PyLambdaParamNoDefault> lambdaParamNoDefault, IList<PyLambdaParamWithDefault> lambdaParamWithDefault, PyLambdaStarEtc lambdastaretc)
        {
            return new PyLambdaParamsSlashNoDefault(lambdaSlashNoDefault, lambdaParamNoDefault.ToSeq(), lambdaParamWithDefault.ToSeq(), lambdastaretc);
        }

        protected PyLambDef CreateLambDef(Token lambda, PyLambdaParams lambdaParams, Token colon, PyExpr expr)
        {
            // The parameter list is wrapped in an option because a lambda such as `lambda: 0` has
            // no parameters.
            return new PyLambDef(ToAtom(lambda, Keyword.Lambda), Option.New(lambdaParams), ToAtom(colon, Punctuator.Colon), expr);
        }

        protected PyExprLambDef CreateExprLambDef(PyLambDef lambDef)
        {
            return new PyExprLambDef(lambDef);
        }

        protected PyLitStringOptBackSlash CreateLitStringOptBackSlash(PyLitString literalString, Token backSlash)
        {
            // The backslash atom comes first in the node even though the literal string is the
            // first parameter.
            return new PyLitStringOptBackSlash(ToAtom(backSlash, Punctuator.BackSlash), literalString);
        }

        protected PyLitStringLiteral CreateLitStringLiteral(PyLiteralString literalString)
        {
            return new PyLitStringLiteral(literalString);
        }

        /// <summary>
        /// Counts nesting of `if ... else` rules in recursionDepth. Once the count reaches
        /// MaxRecursionDepth, the rule is run through BaseParser.DeepRecursionPatch instead of a
        /// direct call. The static lambda receives the parser explicitly rather than capturing
        /// this.
        /// </summary>
        protected PyIfFExprElse CaseIfDisjunctionElseDeepRecursionValidation(in Fragment<Token> s)
        {
            recursionDepth++;
            PyIfFExprElse result;
            // The test is equality, so the patch path is taken exactly when the depth hits the
            // limit.
            if (recursionDepth == MaxRecursionDepth)
            {
                // recursionDepth is passed by ref so the patch helper adjusts the counter itself;
                // this branch does not decrement it.
                result = BaseParser.DeepRecursionPatch<PyIfFExprElse, PythonParser>(
                    in s, static (in Fragment<Token> fragment, PythonParser parser) => parser.IfDisjunctionElseRule(fragment),
                    this, CancellationToken, ref recursionDepth
                );
            }
            else
            {
                result = IfDisjunctionElseRule(s);
                // Undoing the increment after the rule returns keeps sibling conditionals from
                // inheriting this call's depth.
                recursionDepth--;
            }
            return result;
        }
        protected PyFExprIf CreateFExprIf(PyFExpr fExpr, PyIfFExprElse ifFExprElse)
        {
            // The else part is optional in the node, so it is wrapped in an option.
            return new PyFExprIf(fExpr, Option.New(ifFExprElse));
        }

        protected PyIfFExprElse CreateIfFExprElse(Token token1, PyFExpr fExpr, Token token2, PyExpr expr)
        {
            // For `a if b else c`, token1 is the `if` keyword and token2 the `else` keyword.
            return new PyIfFExprElse(ToAtom(token1, Keyword.If), fExpr, ToAtom(token2, Keyword.Else), expr);
        }
        protected PyBinaryOperator CreateBinaryOperator(Token token)
        {
            // Maps a single operator token to its BinaryOperator, so a DOUBLE_SLASH token `//`
            // yields FDiv and PERCENTAGE yields Modulo. Any kind not listed throws
            // ArgumentException naming the token text.
            BinaryOperator @operator = token.kind switch
            {
                Tokens.AT => BinaryOperator.At,
                Tokens.PLUS => BinaryOperator.Plus,
                Tokens.MINUS => BinaryOperator.Minus,
                Tokens.PIPE => BinaryOperator.BtwsOr,
                Tokens.CIRCUMFLEX => BinaryOperator.BtwsXor,
                Tokens.AMPERSAND => BinaryOperator.BtwsAnd,
                Tokens.DOUBLE_STAR => BinaryOperator.DoubleStar,
                Tokens.SHIFTL => BinaryOperator.ShiftLeft,
                Tokens.SHIFTR => BinaryOperator.ShiftRight,
                Tokens.DOUBLE_SLASH => BinaryOperator.FDiv,
                Tokens.PERCENTAGE => BinaryOperator.Modulo,
                Tokens.SLASH => BinaryOperator.Div,
                Tokens.DOUBLE_EQUAL => BinaryOperator.Eql,
                Tokens.DISTINCT => BinaryOperator.Distinct,
                Tokens.DISTINCT_LG => BinaryOperator.Distinct_LG,
                Tokens.OR => BinaryOperator.Or,
                Tokens.AND => BinaryOperator.And,
                Tokens.IN => BinaryOperator.In,
                Tokens.STAR => BinaryOperator.Star,
                Tokens.GT => BinaryOperator.GreaterThan,
                Tokens.LT => BinaryOperator.LessThan,
                Tokens.GT_EQUAL => BinaryOperator.GreaterOrEqual,
                Tokens.LT_EQUAL => BinaryOperator.LessOrEqual,
                _ => throw new ArgumentException("Invalid value for argument token: " + token.val)
            };

            // Position metadata comes from the operator token; the second output of
            // CreateAtomMetadata is discarded.
            return new PyBinaryOperator(@operator, ref CreateAtomMetadata(token, out _));
        }
        /// <summary>
        /// Handles two-word operators: `is not` gives IsNot and `not in` gives NotIn. Any other
        /// pair, including the reversed order `not is`, throws.
        /// </summary>
        protected PyBinaryOperator CreateBinaryOperator(Token token1, Token token2)
        {
            BinaryOperator @operator;
            if (token1.kind == Tokens.IS && token2.kind == Tokens.NOT)
            {
                @operator = BinaryOperator.IsNot;
            }
            else if (token1.kind == Tokens.NOT && token2.kind == Tokens.IN)
            {
                @operator = BinaryOperator.NotIn;
            }
            else
            {
                throw new ArgumentException("Invalid value for arguments tokens: " + token1.val + " and " + token2.val);
            }

            // Metadata comes from the first token only, so the operator's position is that of its
            // first word.
            return new PyBinaryOperator(@operator, ref CreateAtomMetadata(token1, out _));
        }
        /// <summary>
        /// Maps a prefix token to its UnaryOperator; for `~x` the INVERT token yields Invert, and
        /// any other kind throws.
        /// </summary>
        protected PyUnaryOperator CreateUnaryOperator(Token token)
        {
            UnaryOperator @operator = token.kind switch
            {
                Tokens.MINUS => UnaryOperator.Minus,
                Tokens.PLUS => UnaryOperator.Plus,
                Tokens.NOT => UnaryOperator.Not,
                Tokens.INVERT => UnaryOperator.Invert,
                _ => throw new ArgumentException("Invalid value for argument token: " + token.val)
            };

            return new PyUnaryOperator(@operator, ref CreateAtomMetadata(token, out _));
        }

        public PyProgram CreateProgram(IList<PyStat> stats)
        {
            // A null or empty statement list yields a placeholder program rather than an empty
            // sequence.
            if (stats == null || stats.Count == 0)
            {
                return CreateProgramCommentStat();
            }

            return new PyProgram(stats.ToSeq());
        }

        private PyProgram CreateProgramCommentStat()
        {
            // The placeholder is a single comment statement wrapped in one simple statement, with
            // no semicolon separator.
            var comment = PyEmit.Instance.CommentStat(default);
            var smallStat = PyEmit.Instance.SimpleStat(Sequence.Create<PySmallStat, PySemiColon>([comment], null), default, default);
            var pyProgram = new PyProgram(Sequence.Create<PyStat>(smallStat));

            // Comment attachment with AddAboveComment runs only when the comments filter returns a
            // non-null collection, so a program without statements can still carry its comments.
            if (CommentsFilter.GetAllComments() != null)
            {
                pyProgram = CommentsManager.ApplyToComments(
                    pyProgram,
                    AddAboveComment
                );
            }

            return pyProgram;
        }

        protected PyMagicExpr CreateMagicExpr(PyMagicName name, Token args)
        {
            // ToMagicArgs returns null for empty argument text; Option.New then wraps that result.
            var pyArgs = ToMagicArgs(args);
            return new PyMagicExpr(name, Option.New(pyArgs));
        }

		private PyMagicArgs ToMagicArgs(Token tk)
		{
			// A null or empty token value produces no argument node; the token itself must not be
			// null, since its val is read.
			if (string.IsNullOrEmpty(tk.val))
			{
				return null;
			}
			var val = new PyMagicArgs(tk.val, ref CreateAtomMetadata(tk, out _));
			return val;
		}

		protected PyMagicName ToMagicName(Token token)
		{
			// A null token gives a null name instead of an exception.
			return token is not null ? new PyMagicName(token.val, ref CreateAtomMetadata(token, out _)) : null;
		}

		protected PyMatch CreateMatch(Token match, PySubjectExpr subExpr, Token colon, IList<PyCaseBlock> caseBlocks)
        {
            // The match keyword and colon become tagged atoms, and the case blocks become a
            // sequence.
            return new(ToAtom(match, Keyword.Match),
                       subExpr,
                       ToAtom(colon, Punctuator.Colon),
                       caseBlocks.ToSeq());
        }

        protected PySubjectStarNamedExpr CreateSubjectStarNamedExpr(PyStarNamedExpr starNamedExpr, Token comma, PyStarNamedExprs starNamedExprs)
        {
            // The remaining star-named expressions after the comma are optional, so they are
            // wrapped in an option.
            return new(starNamedExpr, ToComma(comma), Option.New(starNamedExprs));
        }

        protected PyCaseBlock CreateCaseBlock(Token @case, PyPatterns patterns, PyGuard guard, Token colon, PyBlock block)
        {
            // The guard is passed as received, without option wrapping, unlike the optional parts
            // of other nodes.
            return new(ToAtom(@case, Keyword.Case),
                       patterns,
                       guard,
                       ToAtom(colon, Punctuator.Colon),
                       block);
        }

        protected PyGuard CreateGuard(Token @if, PyNamedExpr namedExpr)
        {
            return new(ToAtom(@if, Keyword.If), namedExpr);
        }

        private PyOrPattern CreateOrPattern(IList<PyClosedPattern> cps, IList<Token> pipes)
        {
            // Pairs closed patterns with their pipe separators; `1 | 2 | 3` gives three patterns
            // and two pipes.
            return new(ToKeywordSeq(cps, pipes, ToPipe));
        }

        protected PyAsPatternCaptureTarget CreateAsPatternCaptureTarget(Token @as, PyCapturePattern cp)
        {
            return new(ToAtom(@as, Keyword.As), cp);
        }
        protected PyValuePattern CreateValuePattern(PyAttr attr)
        {
            return new(attr);
        }

        public PyGroupPattern CreateGroupPattern(Token lpar, PyPattern ptrn, Token rpar)
        {
            // Builds a parenthesised pattern such as `(x)` from its two paren atoms and the inner
            // pattern.
            return new(ToAtom(lpar, Punctuator.Lpar), ptrn, ToAtom(rpar, Punctuator.Rpar));
        }

        protected PyCPLiteralPatternOrStr CreateCPLiteralPatternOrStr(PyLiteralPatternOrStr lpos)
        {
            return new(lpos);
        }
        private PyCPUnderscore CreateCPUnderscore(Token underscore)
        {
            // Builds the wildcard `_` pattern as a single underscore atom.
            return new(ToAtom(underscore, Punctuator.Underscore));
        }

        protected PyBMaybeSeqPattern CreateBMaybeSeqPattern(Token lbracket, PyMaybeSequencePattern maybeSequencePattern, Token rbracket)
        {
            // The bracket contents are optional, so `[]` yields an empty option between the two
            // bracket atoms.
            return new(
                ToAtom(lbracket, Punctuator.Lbracket),
                Option.New(maybeSequencePattern),
                ToAtom(rbracket, Punctuator.Rbracket)
            );
        }

        protected PyPOpenSeqPattern CreatePOpenSeqPattern(Token lpar, PyOpenSequencePattern openSequencePattern, Token rpar)
        {
            return new(
                ToAtom(lpar, Punctuator.Lpar),
                Option.New(openSequencePattern),
                ToAtom(rpar, Punctuator.Rpar)
            );
        }

        protected PyOpenSequencePattern CreateOpenSequencePattern(PyMaybeStarPattern maybeStarPattern, Token comma, PyMaybeSequencePattern maybeSequencePattern)
        {
            // An open sequence is its first item, a comma and an optional rest; `case a,` has no
            // rest.
            return new(maybeStarPattern, ToComma(comma), Option.New(maybeSequencePattern));
        }

        protected PyMaybeSequencePattern CreateMaybeSequencePattern(IList<PyMaybeStarPattern> maybeStarPatterns, IList<Token> commas, Token comma)
        {
            // Items are paired with separator commas, and the trailing comma is kept apart as an
            // option; `[a, b,]` gives two items, one separator and a trailing comma.
            return new(ToKeywordSeq(maybeStarPatterns, commas, ToComma), Option.New(ToComma(comma)));
        }

        protected PyMaybeSPattern CreateMaybeSPattern(PyStarPattern starPattern)
        {
            return new PyMaybeSPattern(starPattern);
        }
        protected PyMaybePattern CreateMaybePattern(PyPattern pattern)
        {
            return new PyMaybePattern(pattern);
        }
        protected PyStarCapturePattern CreateStarCapturePattern(Token star, PyCapturePattern capturePattern)
        {
            // Builds `*name`, a star operator atom followed by the capture target.
            return new(ToAtom(star, Operator.Star), capturePattern);
        }
        protected PyStarWildcard CreateStarWildcard(Token star, Token underscore)
        {
            // Builds `*_`, the star operator followed by an underscore atom.
            return new(ToAtom(star, Operator.Star), ToAtom(underscore, Punctuator.Underscore));
        }
        protected PyMappingPattern CreateMappingPattern(Token lbrace, PyItemsPattern itemsPattern,
                                                        Token comma1, PyDoubleStarPattern doubleStarPattern,
                                                        Token comma2, Token rbrace)
        {
            // For `{k: v, **rest,}`, comma1 separates the items from the double-star part and
            // comma2 is the trailing comma. Each of these parts may be missing, so each is wrapped
            // in an option.
            return new(
                      ToAtom(lbrace, Punctuator.Lbrace),
                      Option.New(itemsPattern),
                      Option.New(ToComma(comma1)),
                      Option.New(doubleStarPattern),
                      Option.New(ToComma(comma2)),
                      ToAtom(rbrace, Punctuator.Rbrace)
                   );
        }

        protected PyKPLiteralPatternOrStr CreateKPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr)
        {
            return new PyKPLiteralPatternOrStr(literalPatternOrStr);
        }

        protected PyKeyAttrPattern CreateKeyAttrPattern(PyAttr attr)
        {
            return new PyKeyAttrPattern(attr);
        }

		protected PyKeyValuePattern CreateKeyValuePattern(PyKeyPattern keyPattern, Token colon, PyPattern pattern)
		{
			return new PyKeyValuePattern(keyPattern, Punctuator.Colon, pattern);
		}

		protected PyItemsPattern CreateItemsPattern(IList<PyKeyValuePattern> keyValuePtrn, IList<Token> commas)
        {
            // Key-value patterns are paired with their separating commas.
            return new PyItemsPattern(ToKeywordSeq(keyValuePtrn, commas, ToComma));
        }

        protected PyDoubleStarPattern CreateDoubleStarPattern(Token doubleStar, PyCapturePattern capturePattern)
        {
            // Builds `**rest`, the double-star operator atom followed by the capture target.
            return new PyDoubleStarPattern(ToAtom(doubleStar, Operator.DoubleStar), capturePattern);
        }

		protected PyCapturePattern CreateCapturePattern(PyName name)
		{
			return new PyCapturePattern(name);
		}

        private PyClassPattern CreateClassPattern(PyAttr attr, Token lpar, PyPositionalPatterns positionalPatterns, PyComma pyComma, PyKeywordPatterns keywordPatterns, Token comma2, Token rpar)
        {
            // For `Point(1, 2, y=3,)`, pyComma is an already-built node separating positional from
            // keyword patterns, while comma2 is the trailing comma token. Positional, keyword and
            // both comma parts are optional.
            return new(attr, ToAtom(lpar, Punctuator.Lpar), Option.New(positionalPatterns), Option.New(pyComma), Option.New(keywordPatterns), Option.New(ToComma(comma2)), ToAtom(rpar, Punctuator.Rpar));
        }
        private PyPositionalPatterns CreatePositionalPatterns(IList<PyPattern> patterns, IList<Token> commas)
        {
            // Positional patterns are paired with their separating commas in one keyword sequence.
            return new(ToKeywordSeq(patterns, commas, ToComma));
        }
        #endregion

    }
}
