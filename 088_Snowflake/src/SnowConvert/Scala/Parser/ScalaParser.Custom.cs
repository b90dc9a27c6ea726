/*
 * Builds Scala syntax-tree nodes from the tokens and subtrees the parser hands over, turning each
 * raw token into a typed keyword, punctuator or operator atom through ToAtom. Optional subtrees
 * are wrapped with Option.New, lists are converted with ToSeq, and item lists with separator
 * tokens between them are interleaved by ToKeywordSeq. Lambda bodies made of several expressions
 * are folded into one block expression by ExprLambdaIdConcatExprs. Assignments whose target ends
 * in a call are reshaped so that the call's final argument list becomes the assignment's argument
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.Parser {
    public partial class ScalaParser {
        private SclPackaging CreatePackaging(Token pkg, SclQualId qualId, Token lp, SclTopStatSeq stats, Token rp) {
            return new SclPackaging(
                ToAtom(pkg, Keyword.Package),
                qualId,
                ToAtom(lp, Punctuator.Lbrace),
                stats,
                ToAtom(rp, Punctuator.Rbrace));
        }

        private SclTraitTemplate CreateTraitTemplate(SclEarlyDefs early, SclTraitParents trait, SclTemplateBody tmpl) {
            return new SclTraitTemplate(
                Option.New(early),
                trait,
                Option.New(tmpl));
        }

        /// <summary>
        /// Interleaves the annotated parent types with the with tokens between them, turning each
        /// token into an SclWith through ToWith.
        /// </summary>
        private SclTraitParents CreateTraitParents(IList<SclAnnotType> annts, IList<Token> wts) {

            return new SclTraitParents(
                ToKeywordSeq<SclAnnotType, SclWith>(
                    annts,
                    wts,
                    ToWith));
        }

        private SclTopStatPackageObject CreateTopStatPackageObject(SclPackageObject pkg) {
            return new SclTopStatPackageObject(pkg);
        }

        private SclPackageObject CreatePackageObject(Token pkg, Token obj, SclObjectDef objDef) {
            return new SclPackageObject(
                ToAtom(pkg, Keyword.Package),
                ToAtom(obj, Keyword.Object),
                objDef);
        }

        /// <summary>
        /// The early definitions and the semicolon tokens between them are interleaved, each token
        /// becoming an SclSemi through ToSemi. The closing with keyword is stored as part of this
        /// node.
        /// </summary>
        private SclEarlyDefs CreateEarlyDefs(Token lbrace, IList<SclEarlyDef> earlyDefs, IList<Token> semis, Token rbrace, Token with) {
            
            return new SclEarlyDefs(
                ToAtom(lbrace, Punctuator.Lbrace),
                ToKeywordSeq<SclEarlyDef, SclSemi>(
                    earlyDefs,
                    semis,
                    ToSemi),
                ToAtom(rbrace, Punctuator.Rbrace),
                ToAtom(with, Keyword.With));
        }

        private SclEarlyDef CreateEarlyDef(IList<SclAnnotation> annotations, IList<SclModifier> modifiers, SclPatVarDef patVarDef) {
            return new SclEarlyDef(
                annotations.ToSeq(),
                modifiers.ToSeq(),
                patVarDef);
        }

        private SclConstrExprSelfInvocation CreateConstrExprSelfInvocation(SclSelfInvocation self) {
            return new SclConstrExprSelfInvocation(self);
        }

        private SclConstrExprConstrBlock CreateConstrExprConstrBlock(SclConstrBlock constrBlck) {
            return new SclConstrExprConstrBlock(constrBlck);
        }

        private SclSelfInvocation CreateSelfInvocation(Token ths, IList<SclArgumentExprs> args) {
            return new SclSelfInvocation(
                ToAtom(ths, Keyword.This),
                args.ToSeq());
        }

        /// <summary>
        /// The self invocation comes first, before the block statements. Each following statement
        /// is held as an SclSemiBlockStat that pairs it with the separator in front of it.
        /// </summary>
        private SclConstrBlock CreateConstrBlock(Token lb, SclSelfInvocation self, IList<SclSemiBlockStat> blockStats, Token rb) {
            return new SclConstrBlock(
                ToAtom(lb, Punctuator.Lbrace),
                self,
                blockStats.ToSeq(),
                ToAtom(rb, Punctuator.Rbrace));
        }

        private SclSemiBlockStat CreateSemiBlockStat(SclSemi sem, SclBlockStat blkst) {
            return new SclSemiBlockStat(
                sem,
                blkst);
        }

        private SclFunDefConstr CreateFunDefConstr(Token ths, SclParamClause clause, SclParamClauses clauses, SclFunDefConstrClause constr) {
            return new SclFunDefConstr(
                ToAtom(ths, Keyword.This),
                clause,
                clauses,
                constr);
        }

        private SclFunDefConstrExpr CreateFunDefConstrExpr(Token asg, SclConstrExpr expr) {
            return new SclFunDefConstrExpr(
                ToAtom(asg, Snowflake.SnowConvert.Scala.AST.Operator.Assign),
                expr);
        }

        private SclFunDefConstrBlock CreateFunDefConstrBlock(SclConstrBlock blck) {
            return new SclFunDefConstrBlock(blck);
        }

        /// <summary>
        /// The macro keyword atom is created only when its token was parsed. A null token gives an
        /// empty option instead of passing null to ToAtom.
        /// </summary>
        private SclFunDefExpr CreateFunDefExpr(SclFunSig fnSig, SclColonType clTyp, Token asg, Token macro, SclExpr expr) {
            return new SclFunDefExpr(
                fnSig,
                Option.New(clTyp),
                ToAtom(asg, Snowflake.SnowConvert.Scala.AST.Operator.Assign),
                macro is not null ? Option.New(ToAtom(macro, Keyword.Macro)) : Option<SclKeyword>.Empty,
                expr);
        }

        /// <summary>
        /// A one-expression body is used as is, while two or more are folded into a single block
        /// expression. The punctuator sequence before the arrow is always left empty here.
        /// </summary>
        private SclExprLambdaBindings CreateExprLambdaBindings(SclBindings bindings, Token rightArrow, IList<SclExpr> exprs) {
            SclExpr func = exprs.Count == 1 ? exprs.First() : ExprLambdaIdConcatExprs(exprs);
            return new SclExprLambdaBindings(
                bindings,
                Sequence<SclPunctuator>.Empty,
                ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                func);
        }

        /// <summary>
        /// Collapses the body list in the same way as the other lambda builders, then delegates to
        /// the overload that takes a single SclExpr.
        /// </summary>
        private SclExprLambdaId CreateExprLambdaId(
            Token @implicit,
            SclIdent id,
            SclColonType colonType,
            Token rightArrow,
            IList<SclExpr> exprs)
        {
            var func = exprs.Count == 1 ? exprs.First() : ExprLambdaIdConcatExprs(exprs);
            return CreateExprLambdaId(@implicit, id, colonType, rightArrow, func);
        }

        /// <summary>
        /// Wraps several lambda body expressions into one expression by stacking the wrapper layers
        /// from block up to SclExpr, passing null for the optional parts of each layer. Each
        /// element is read as an SclExprExpr1 and its inner expression becomes a statement of the
        /// block.
        /// </summary>
        private SclExpr ExprLambdaIdConcatExprs(IList<SclExpr> exprs) {
            var blockStats = exprs.Select(stmt => new SclBlockStatExpr1((stmt as SclExprExpr1).Expr)).ToArray();
            // One semicolon sits between each pair of statements, so three expressions get two
            // semicolons. With an empty list the count is -1, and Enumerable.Repeat throws
            // ArgumentOutOfRangeException.
            var semis = Enumerable.Repeat(SclEmit.Instance.Semi(Snowflake.SnowConvert.Scala.AST.Semi.Semicolon), blockStats.Length - 1);
            var block = CreateBlock(blockStats, semis);
            var resultBlock = CreateBlockExprBlockForLambda(block);
            var singleExprBlockE = CreateSingleExprBlockExpr(resultBlock);
            var simple = CreateSimpleExpr(singleExprBlockE, null, null);
            var prefix = CreatePrefixExpr(simple, null);
            var post = CreatePostfixExpr(prefix, null);
            var expr1Outer = CreateExpr1PostfixExpr(post);
            return CreateExprExpr1(expr1Outer);
        }
        /// <summary>
        /// Pairs the statements with their separators in a Sequence and passes it to SclEmit. The
        /// result expression is optional and defaults to null.
        /// </summary>
        private SclBlock CreateBlock(IList<SclBlockStat> stats, IEnumerable<SclSemi> semis, SclResultExpr? resultExpr = null)
        {
            var args = new Sequence<SclBlockStat, SclSemi>(stats.ToArray(), semis.ToArray());
            return SclEmit.Instance.Block(args, resultExpr);
        }

        /// <summary>
        /// The implicit keyword option is filled only when its token is present. The colon type is
        /// wrapped with Option.New and the punctuator sequence is left empty.
        /// </summary>
        private SclExprLambdaId CreateExprLambdaId(Token @implicit, SclIdent id, SclColonType colonType, Token rightArrow,
            SclExpr expr)
        {
            return new SclExprLambdaId(
                @implicit is not null ? Option.New(ToAtom(@implicit, Keyword.Implicit)) : Option<SclKeyword>.Empty,
                id,
                Option.New(colonType),
                Sequence<SclPunctuator>.Empty,
                ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                expr);
        }

        /// <summary>
        /// Collapses the body list like the other lambda builders, with the underscore taking the
        /// place of a parameter.
        /// </summary>
        private SclExprLambdaUnderscore CreateExprLambdaUnderscore(Token underscore, Token rightArrow,
            IList<SclExpr> exprs) {
            SclExpr func = exprs.Count == 1 ? exprs.First() : ExprLambdaIdConcatExprs(exprs);
            return new SclExprLambdaUnderscore(
                ToAtom(underscore, Punctuator.Underscore),
                Sequence<SclPunctuator>.Empty,
                ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                func);
        }

        /// <summary>
        /// The else clause is wrapped with Option.New, and any trailing tail expressions are kept
        /// as a sequence after it.
        /// </summary>
        private SclIfExpr1 CreateIfExpr1(Token @if, Token lp, SclExpr exprIf, Token rp, SclExpr exprThen, SclElseClause @else, IList<SclTailExpr> tail) {
            return new SclIfExpr1(
                ToAtom(@if, Keyword.If),
                ToAtom(lp, Punctuator.Lpar),
                exprIf,
                ToAtom(rp, Punctuator.Rpar),
                exprThen,
                Option.New(@else),
                tail.ToSeq());
        }

        private SclElseClause CreateElseClause(SclSemi sc, Token @else, SclExpr expr) {
            // When no separator was parsed before else, a new-line separator is put in its place,
            // so the clause always carries one.
            if (sc == null)
                sc = SclEmit.Instance.Semi(Snowflake.SnowConvert.Scala.AST.Semi.NewLineParse);
            return new SclElseClause(sc, ToAtom(@else, Keyword.Else), expr);
        }

        /// <summary>
        /// Plain identifier assignment, so the receiver-with-dot part is an empty option.
        /// </summary>
        private SclIdAssignExpr1 CreateIdAssignExpr1(SclIdent id, Token assign, SclExpr expr) {
            return new SclIdAssignExpr1(
                Option<SclSimpleExprDot>.Empty,
                id,
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign),
                expr);
        }

        /// <summary>
        /// Assignment to a member of a receiver expression, where the dot still arrives as a raw
        /// token and is turned into an atom here.
        /// </summary>
        private SclIdAssignExpr1 CreateIdAssignExpr1(SclSimpleExprBase simpleExpr, Token dot, SclIdent id, Token assign, SclExpr expr) {
            return new SclIdAssignExpr1(
                new SclSimpleExprDot(
                    simpleExpr, 
                    ToAtom(dot, Punctuator.Dot)),
                id, 
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), 
                expr);
        }

        /// <summary>
        /// Same as the overload above, but the dot is already an SclPunctuator and is used
        /// unchanged.
        /// </summary>
        private SclIdAssignExpr1 CreateIdAssignExpr1(SclSimpleExprBase simpleExpr, SclPunctuator dot, SclIdent id, Token assign, SclExpr expr) {
            return new SclIdAssignExpr1(
                new SclSimpleExprDot(
                    simpleExpr, 
                    dot), 
                id, 
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), 
                expr);
        }

        private SclExpr1 CreateArgAssignExpr1(SclSimpleExprBase simpleExpr, SclParArgumentExprs args, Token assign, SclExpr expr) {
            // When the parser gave no separate argument list, the arguments are still attached to
            // the call at the end of the target. The two typed overloads pull them out from there.
            if (args is null) {
                if (simpleExpr is SclSimpleExpr sce)
                    return CreateArgAssignExpr1(sce, assign, expr);
                if (simpleExpr is SclCallFunctionExpr cfe)
                    return CreateArgAssignExpr1(cfe, assign, expr);
            }
            // Taken when arguments were given directly, or when the target is neither of the two
            // handled types.
            return new SclArgAssignExpr1(
                simpleExpr, 
                args, 
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), 
                expr);
        }
        /// <summary>
        /// Moves the last argument list of the final tail call onto the assignment. For a.b(1)(2) =
        /// x, b keeps (1) and (2) becomes the assignment's arguments. For a.b(1) = x, the tail
        /// becomes the plain member access .b and (1) is moved over.
        /// </summary>
        private SclArgAssignExpr1 CreateArgAssignExpr1(SclSimpleExpr simpleExpr, Token assign, SclExpr expr) {
            // Last() throws InvalidOperationException when the tail list is empty. The tail is
            // split into its final element and everything before it.
            var lastTail = simpleExpr.TailExpr.Last();
            var outList = simpleExpr.TailExpr.Take(simpleExpr.TailExpr.Count - 1).ToList();

            if(lastTail is SclTailCallFunction tailCallFunction) {
                var argExprs = tailCallFunction.Arguments.ToList();
                // The final argument list is cast to SclParArgumentExprs and then removed from the
                // list that the call keeps.
                var argExprsLast = argExprs.Last() as SclParArgumentExprs;
                argExprs = argExprs.Take(argExprs.Count - 1).ToList();

                if(argExprs.Any())
                    outList.Add(tailCallFunction.Copy(null, null, null, null, (Sequence<SclArgumentExprs>)argExprs));
                else
                    outList.Add(new SclTailExprDotId(
                        tailCallFunction.Dot.Value, 
                        Sequence<SclPunctuator>.Empty, 
                        SclEmit.Instance.Ident(tailCallFunction.Id.GetName())));

                // The target is rebuilt through Copy with the shortened tail list, and the moved
                // argument list is placed next to it.
                return new SclArgAssignExpr1(
                    simpleExpr.Copy(null, outList), 
                    argExprsLast, 
                    ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), 
                    expr);
            } else
                throw new InvalidOperationException($"The last tail expresion was expected to be SclTailExprArgumentExprs, but is ${lastTail.GetType().FullName}!");
        }
    }
}
