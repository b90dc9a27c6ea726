/*
 * Builds Scala syntax-tree nodes for the parser's grammar productions. Each Create method receives
 * raw tokens and already-built child nodes, turns each token into an atom tagged with a keyword,
 * punctuator or operator through ToAtom, and returns a new node. Most methods wrap their inputs
 * directly, covering try/catch/finally, case clauses and the pattern forms. A few restructure
 * their input instead. CreateArgAssignExpr1 splits a call into an assignment target and its last
 * argument list. The two CreateCaseClauseWo... methods rebuild a case clause whose pattern type
 * contains a function type, moving its arrow and right side into a block through the shared
 * helpers below.
 */
namespace Snowflake.SnowConvert.Scala.Parser 
{ 
	using System; 
	using System.Linq; 
    using AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Parser;
    using System.Collections.Generic;
    using System.IO;
    using Token = Zenletia.Parsers.Coco.Token; 

	public partial class ScalaParser : BaseParser<SclSource> 
	{ 
		#region Productions 
		
		private SclArgAssignExpr1 CreateArgAssignExpr1 (
            SclCallFunctionExpr callFunction, 
            Token assign, 
            SclExpr expr)
		{
			// Both branches fill these two: the argument list that becomes the assignment's
			// argument part, and the expression it is applied to.
			SclArgumentExprs exprs = null;
			SclSimpleExprBase simpleExpr = null;
			// When the tail list ends in an argument list, that list is split off and the callee
			// is the same call minus that last tail. Otherwise the last argument list of the call
			// itself is used.
			if (callFunction.TailExpr.Any() && callFunction.TailExpr.Last() is SclTailExprArgumentExprs)
			{
				exprs = (callFunction.TailExpr.Last() as SclTailExprArgumentExprs)?.Arguments;
				// Keeps every tail except the last one, so a call with a single tail is left with
				// an empty sequence.
				var tailExprs = callFunction.TailExpr.Take(callFunction.TailExpr.Count - 1).ToArray();
				Sequence<SclTailExpr> tailSeq = tailExprs.Any() ? Sequence.Create(tailExprs): Sequence<SclTailExpr>.Empty;
				simpleExpr = callFunction.Copy(null, tailSeq);
			}
			else
			{
				// No trailing argument tail, so the call's own last argument list becomes the
				// assignment arguments. The callee is rebuilt as a one-element path from the
				// call's Id, with all its tails kept.
				exprs = callFunction.CallFunction.Arguments.Last();
				simpleExpr = new SclSimpleExpr(
					new SclSingleExprPath(
						new SclPath(new Sequence<SclPath1, SclDot>(new SclPath1[] { callFunction.CallFunction.Id }, Sequence<SclDot>.Empty))),
					callFunction.TailExpr);
			}
			// Only a parenthesized argument list can form this assignment node. Any other argument
			// form reaches the throw below.
			if(exprs is SclParArgumentExprs argumentExprs)
			{
				return new SclArgAssignExpr1(simpleExpr, argumentExprs, ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), expr);
			}
            throw new InvalidOperationException($"The last tail expression was expected to be SclTailExprArgumentExprs, but is ${exprs.GetType().FullName}!");
        }
		
		private SclSingleExprPath CreateSingleExprPath (
            SclPath path)
		{
			return (new SclSingleExprPath(path));
		}


        private SclTryExpr1 CreateTryExpr1(
            Token @try,
            SclTryClause tryClause,
            SclCatchClause catchClause,
            SclFinallyClause finallyClause)
        {
            // Each clause is passed through unchanged. Only the try keyword is converted into an
            // atom.
            return (new SclTryExpr1(ToAtom(@try, Keyword.Try), tryClause, catchClause, finallyClause));
        }


        private SclTryClauseExpr CreateTryClauseExpr(
            SclExpr expr)
        {
            return (new SclTryClauseExpr(expr));
        }


        private SclTryClauseBlock CreateTryClauseBlock(
            Token lbrace,
            SclBlock block,
            Token rbrace)
        {
            // The braces are kept as atoms so that both delimiters stay in the tree around the
            // block.
            return (new SclTryClauseBlock(ToAtom(lbrace, Punctuator.Lbrace), block, ToAtom(rbrace, Punctuator.Rbrace)));
        }


        private SclCatchClause CreateCatchClause(
            Token @catch,
            Token lbrace,
            SclCaseClauses caseClauses,
            Token rbrace)
        {
            // The catch body is the same case-clause list used by match expressions, enclosed in
            // its own brace atoms.
            return (new SclCatchClause(ToAtom(@catch, Keyword.Catch), ToAtom(lbrace, Punctuator.Lbrace), caseClauses, ToAtom(rbrace, Punctuator.Rbrace)));
        }


        private SclFinallyClause CreateFinallyClause(
            Token @finally,
            SclExpr expr)
        {
            return (new SclFinallyClause(ToAtom(@finally, Keyword.Finally), expr));
        }


        private SclCaseClauses CreateCaseClauses(
            Sequence<SclCaseClause> caseClauses)
        {
            return (new SclCaseClauses(caseClauses));
        }


        private SclCaseClause CreateCaseClause(
            Token @case,
            SclPattern pattern,
            SclGuard guard,
            Token rightArrow,
            SclBlock block)
        {
            // Guard and block are optional parts of a case clause, so both are wrapped in Option
            // before the node is built.
            return (new SclCaseClause(ToAtom(@case, Keyword.Case), pattern, Option.New(guard), ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow), Option.New(block)));
        }


        /// <summary>
        /// Rebuilds a case clause whose body is a call with arguments, when the parser read the
        /// arrow and the first body name as part of a function type in the pattern. The parsed
        /// arguments, an optional separator and the rest of the body come in as separate
        /// parameters.
        /// </summary>
        private SclCaseClause CreateCaseClauseWoBlockArgumentExprs(
            Token @case,
            SclPattern pattern,
            SclArgumentExprs restFirstBlockStat,
            Token semi,
            SclBlock restBlock = null)
        {
            // The last function type in the pattern is the one to undo. The pattern must contain
            // one, because RightArrow is read from it below without a null check.
            var typeFunctionArgTypes = pattern.DescendentCompounds(false).OfType<SclTypeFunctionArgTypes>().LastOrDefault();
            var block = CreateBlockFromTypeFunctionArgTypesWithArgumentExprs(typeFunctionArgTypes, restFirstBlockStat, semi, restBlock);
            // The arrow token from inside the function type is reused as the case clause's own
            // arrow, so it keeps its original source position.
            var rightArrow = typeFunctionArgTypes.RightArrow;
            pattern = CreatePatternWithoutLastTypeFunctionArgTypes(pattern, typeFunctionArgTypes);

            // The rebuilt clause never has a guard. A guard would have to be handled by
            // CreateCaseClause instead.
            return (new SclCaseClause(
                ToAtom(@case, Keyword.Case),
                pattern,
                Option.New<SclGuard>(null),
                rightArrow,
                Option.New(block)));
        }


        private SclBlock CreateBlockFromTypeFunctionArgTypesWithArgumentExprs(
            SclTypeFunctionArgTypes typeFunctionArgTypes,
            SclArgumentExprs restFirstBlockStat = null,
            Token semi = null,
            SclBlock restBlock = null)
        {
            // The last stable id in the function type's Type part becomes the head of the first
            // block statement.
            var stableId = typeFunctionArgTypes?.Type.DescendentCompounds(false).OfType<SclStableId>().LastOrDefault();
            SclTailExpr[] tails = null;
            // tails stays null when no argument list was parsed, so the statement is the bare path
            // with nothing applied to it.
            if (restFirstBlockStat is not null)
            {
                tails = new[] { new SclTailExprArgumentExprs(restFirstBlockStat) };
            }
            var blockStat = new SclBlockStatExpr1(
                new SclExpr1PostfixExpr(
                    new SclPostfixExpr(
                        new SclPrefixSimpleExpr(
                            new SclSimpleExpr(new SclSingleExprPath((SclPath)(object)stableId), tails)
                        ),
                        Option.New<SclIdent>(null)
                    )
                )
            );

            return InsertBlockStatIntoBlock(blockStat, semi, restBlock);
        }


        /// <summary>
        /// Same repair as the argument-list variant, but for a body that begins with an assignment
        /// such as name = value. The assignment is rebuilt from the function type's last
        /// identifier.
        /// </summary>
        private SclCaseClause CreateCaseClauseWoBlockAssign(
            Token @case,
            SclPattern pattern,
            Token assign,
            SclExpr restFirstBlockStat,
            Token semi = null,
            SclBlock restBlock = null)
        {
            var typeFunctionArgTypes = pattern.DescendentCompounds(false).OfType<SclTypeFunctionArgTypes>().LastOrDefault();
            var block = CreateBlockFromTypeFunctionArgTypesWithAssign(typeFunctionArgTypes, assign, restFirstBlockStat, semi, restBlock);
            var rightArrow = typeFunctionArgTypes.RightArrow;
            pattern = CreatePatternWithoutLastTypeFunctionArgTypes(pattern, typeFunctionArgTypes);

            return (new SclCaseClause(
                ToAtom(@case, Keyword.Case),
                pattern,
                Option.New<SclGuard>(null),
                rightArrow,
                Option.New(block)));
        }


        private SclBlock CreateBlockFromTypeFunctionArgTypesWithAssign(
            SclTypeFunctionArgTypes typeFunctionArgTypes,
            Token assign,
            SclExpr restFirstBlockStat,
            Token semi = null,
            SclBlock restBlock = null)
        {
            // The assignment target is the last identifier of the last stable id in the function
            // type's Type part. The chain has no null checks, so that id must exist.
            var ident = typeFunctionArgTypes.Type.DescendentCompounds(false).OfType<SclStableId>().LastOrDefault().DescendentAtoms(false).OfType<SclIdent>().LastOrDefault();
            var blockStat = new SclBlockStatExpr1(
                new SclIdAssignExpr1(
                    Option.New<SclSimpleExprDot>(null),
                    ident,
                    ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign),
                    restFirstBlockStat)
            );

            return InsertBlockStatIntoBlock(blockStat, semi, restBlock);
        }


        /// <summary>
        /// Puts a new first statement in front of an existing block. The block keeps restBlock's
        /// result expression, or no result when there is no rest block.
        /// </summary>
        private SclBlock InsertBlockStatIntoBlock(
            SclBlockStat firstBlockStat,
            Token semi,
            SclBlock restBlock)
        {
            var stats = new[] { firstBlockStat };
            // With no rest block there is one statement and no separators.
            var semis = new Token[] { };
            if (restBlock is not null)
            {
                stats = stats.Concat(restBlock.Stats).ToArray();
                // Separators go between statements, so there is one fewer than statements. For a
                // rest block of 2 statements this gives 3 statements and 2 separators.
                Array.Resize(ref semis, restBlock.Stats.Count);
                semis[0] = semi;
                // Every separator slot gets the same semi token, so all separators carry that one
                // token's position.
                for (int i = 1; i < semis.Count(); i++)
                {
                    semis[i] = semi;
                }
            }

            return new SclBlock(
                ToKeywordSeq(stats, semis, ToSemi),
                restBlock is not null ? restBlock.Result : Option.New<SclResultExpr>(null));
        }

        /// <summary>
        /// Rewrites the last alternative of a pattern so that its type is the function type's infix
        /// type. This removes the arrow part that was moved into the block.
        /// </summary>
        private SclPattern CreatePatternWithoutLastTypeFunctionArgTypes(
            SclPattern pattern,
            SclTypeFunctionArgTypes lastTypeFunctionArgTypes)
        {
            var typeInfixType = new SclTypeInfixType(
                lastTypeFunctionArgTypes.DescendentCompounds(false).OfType<SclFunctionArgTypesInfixType>().LastOrDefault().InfixType,
                Option.New<SclExistentialClause>(null));

            // The cast requires the last alternative to be the id-with-type form. Any other
            // Pattern1 kind throws InvalidCastException.
            var lastPatternSeq = (SclPattern1Id)pattern.PatternSeq.Last;
            var lastPatternSeqCopy = lastPatternSeq.Copy(lastPatternSeq.Id, typeInfixType);

            var newPatternSeq = new SclPattern1[pattern.PatternSeq.Count];
            // All alternatives except the last are copied unchanged. The last slot is filled with
            // the rewritten copy right after the loop.
            for (int i = 0; i < pattern.PatternSeq.Count - 1; i++)
            {
                newPatternSeq[i] = pattern.PatternSeq[i];
            }
            newPatternSeq[newPatternSeq.Count() - 1] = lastPatternSeqCopy;

            return pattern.Copy(newPatternSeq);
        }

		private SclPattern CreatePattern (
            IList<SclPattern1> pt1, 
            IList<Token> verts)
		{
			// ToKeywordSeq pairs the alternatives with the vertical-bar tokens between them.
			return (new SclPattern(ToKeywordSeq(pt1, verts, ToVertical)));
		}


        private SclPattern1Id CreatePattern1Id(
            SclIdent id,
            Token cl,
            SclType typ)
        {
            return (new SclPattern1Id(id, ToAtom(cl, Punctuator.Colon), typ));
        }


        private SclPattern1Underscore CreatePattern1Underscore(
            Token und,
            Token cl,
            SclType typ)
        {
            return (new SclPattern1Underscore(ToAtom(und, Punctuator.Underscore), ToAtom(cl, Punctuator.Colon), typ));
        }


        private SclPattern1Pattern2 CreatePattern1Pattern2(
            SclPattern2 pt2)
        {
            return (new SclPattern1Pattern2(pt2));
        }


        private SclPattern2Id CreatePattern2Id(
            SclIdent id,
            Token at,
            SclPattern3 pt3)
        {
            // The @ binder is optional. A null token gives an empty option instead of an atom.
            var atOption = at is null ? Option<SclPunctuator>.Empty : Option.New(ToAtom(at, Punctuator.At));
            return (new SclPattern2Id(id, atOption, Option.New(pt3)));
        }


        private SclPattern2Pattern3 CreatePattern2Pattern3(
            SclPattern3 pt3)
        {
            return (new SclPattern2Pattern3(pt3));
        }


        private SclPattern3 CreatePattern3(
            SclSimplePattern smpl, 
            IList<SclIdSimplePattern> idSimp)
        {
            // The trailing identifier and simple-pattern pairs are turned into a sequence, which
            // can be empty.
            return (new SclPattern3(smpl, idSimp.ToSeq()));
        }


        private SclIdSimplePattern CreateIdSimplePattern(
            SclIdent id,
            SclSimplePattern smpl)
        {
            return (new SclIdSimplePattern(id, smpl));
        }


        private SclSimplePatternUnderscore CreateSimplePatternUnderscore(
            Token underscore)
        {
            return (new SclSimplePatternUnderscore(ToAtom(underscore, Punctuator.Underscore)));
        }


        private SclSimplePatternLiteral CreateSimplePatternLiteral(
            Token literalValue)
        {
            // The token is converted twice: ToLiteral derives the literal kind from the token, and
            // ToAtom pairs that kind with the token.
            return (new SclSimplePatternLiteral(new SclSingleExprLiteral(ToAtom(literalValue, ToLiteral(literalValue)))));
        }


        private SclSimplePatternStableId CreateSimplePatternStableId(
            SclStableId id)
        {
            return (new SclSimplePatternStableId(id));
        }


        private SclSimplePatternStableIdPatterns CreateSimplePatternStableIdPatterns(
            SclStableId id,
            Token lpar,
            SclPatterns patterns,
            Token rpar)
        {
            return (new SclSimplePatternStableIdPatterns(id, ToAtom(lpar, Punctuator.Lpar), Option.New(patterns), ToAtom(rpar, Punctuator.Rpar)));
        }


        private SclSimplePatternStableIdPatternsWildcard CreateSimplePatternStableIdPatternsWildcard(
            SclStableId id,
            Token lpar,
            SclPatternsComma patternsComma,
            SclIdAt idAt,
            Token underscore,
            Token multiply,
            Token rpar)
        {
            // The patterns before the wildcard and the name@ binder are optional. The underscore
            // and asterisk tokens are always required.
            return (new SclSimplePatternStableIdPatternsWildcard(
                id,
                ToAtom(lpar, Punctuator.Lpar),
                Option.New(patternsComma),
                Option.New(idAt),
                ToAtom(underscore, Punctuator.Underscore),
                ToAtom(multiply, Snowflake.SnowConvert.Scala.AST.Operator.Multiply),
                ToAtom(rpar, Punctuator.Rpar)));
        }


        private SclSimplePatternPatterns CreateSimplePatternPatterns(
            Token lpar,
            SclPatterns patterns,
            Token rpar)
        {
            return (new SclSimplePatternPatterns(ToAtom(lpar, Punctuator.Lpar), Option.New(patterns), ToAtom(rpar, Punctuator.Rpar)));
        }


        private SclPatternsPattern CreatePatternsPattern(
            SclPattern patterns,
            SclCommaPatterns commaPatterns)
        {
            return (new SclPatternsPattern(patterns, Option.New(commaPatterns)));
        }


        private SclPatternsWildcard CreatePatternsWildcard(
            Token underscore,
            Token asterisk)
        {
            // The asterisk in _* is tagged with the Multiply operator, the same kind used by the
            // wildcard form in extractor patterns.
            return (new SclPatternsWildcard(ToAtom(underscore, Punctuator.Underscore), ToAtom(asterisk, Snowflake.SnowConvert.Scala.AST.Operator.Multiply)));
        }


        private SclCommaPatterns CreateCommaPatterns(
            Token comma,
            SclPatterns patterns)
        {
            // A leading comma followed by the remaining patterns. CreatePatternsPattern takes this
            // as its optional tail.
            return (new SclCommaPatterns(ToAtom(comma, Punctuator.Comma), patterns));
        }


        private SclPatternsComma CreatePatternsComma(
            SclPatterns patterns,
            Token comma)
        {
            // The patterns come before the comma. This form is used by the wildcard extractor
            // pattern for the patterns that come before _*.
            return (new SclPatternsComma(patterns, ToAtom(comma, Punctuator.Comma)));
        }

		#endregion
	} 
} 
