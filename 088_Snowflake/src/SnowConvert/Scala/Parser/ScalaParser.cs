/*
 * Builds Scala syntax-tree nodes from the raw tokens and sub-nodes that the grammar rules produce.
 * Each factory method turns tokens into typed atoms through helpers such as ToAtom, ToIdent and
 * ToCommaSeq, then wraps them in the matching node type. The node types cover bindings, imports,
 * modifiers, function calls, compilation units, packages and definitions. A few methods reshape
 * their input: they split stable ids, mutate the lists they are given, or fall back to a unit that
 * holds only a comment. The static start sets, follow sets and recovery setups declared here are
 * shared by every parser instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine;

namespace Snowflake.SnowConvert.Scala.Parser
{
	public partial class ScalaParser : BaseParser<SclSource>
	{
		/// <summary>
		/// Token values are compared against this text in CreatePathForCallFunction to decide
		/// between a `this` path and an identifier path.
		/// </summary>
		private const string This = "this";
		/// <summary>
		/// Maps one immutable array of strings to another; being readonly, it is fixed once the
		/// instance is constructed.
		/// </summary>
		private readonly Func<ImmutableArray<string>, ImmutableArray<string>> parsingErrorCustomization;

        /// <summary>
        /// Static, so one nesting configuration is shared by all parser instances.
        /// </summary>
        protected static NestingPairs StandardNesting;

        /// <summary>
        /// Start sets for the val, var, object and top-statement constructs, plus a raw set of
        /// token kinds for template statements; all static and shared.
        /// </summary>
        private static StartSet ValStart;
        private static StartSet VarStart;
        private static StartSet ObjectStart;
        private static StartSet TopStatStart;
        private static ImmutableHashSet<int> TemplateStatFollowSet;

        /// <summary>
        /// Follow sets used alongside the start sets; static, like the recovery setups below.
        /// </summary>
        private static FollowSet ExpressionFollow;
        private static FollowSet SemiColonFollow;
        private static FollowSet TopStatFollow;
        private static FollowSet BlockFollow;
        private static FollowSet ParExprFollow;
        private static FollowSet TemplateStatFollow;

        /// <summary>
        /// Recovery setups, one per construct, shared statically by all parser instances.
        /// </summary>
        private static RecoverySetup UnitRecovery;
        private static RecoverySetup ValRecovery;
        private static RecoverySetup VarRecovery;
        private static RecoverySetup TopStatRecovery;
        private static RecoverySetup TmplDefObjectDefRecovery;
        private static RecoverySetup BlockRecovery;
        private static RecoverySetup ParExprRecovery;
        private static RecoverySetup ParArgsRecovery;
        private static RecoverySetup TemplateStatRecovery;

        /// <summary>
        /// Key string under which the current token is stored.
        /// </summary>
        private const string CurrentTokenKey = "CurrentToken";


        /// <summary>
        /// The parentheses become atoms and the bindings are interleaved with their commas into a
        /// single comma sequence.
        /// </summary>
        private SclBindings CreateBindings(Token lp
            , IList<SclBinding> bindings
            , IList<Token> commas
            , Token rp)
        {
            return new SclBindings(
                ToLparAtom(lp),
                ToCommaSeq(bindings, commas),
                ToRparAtom(rp));
        }

        /// <summary>
        /// The colon type is wrapped in an Option because a binding identifier may appear without a
        /// type annotation.
        /// </summary>
        private SclBindingId CreateBindingId(SclIdent id, SclColonType colonType)
        {
            return new SclBindingId(
                id,
                Option.New(colonType)
                );
        }

        private SclBindingUnderscore CreateBindingUnderscore(Token underscore,
            SclColonType colonType)
        {
            return new SclBindingUnderscore(
                ToUnderscoreAtom(underscore),
                Option.New(colonType)
                );
        }

        private SclImport CreateImport(Token imp,
             IList<SclImportExpr> expr,
             IList<Token> cmms)
        {
            return new SclImport(
                ToAtom(imp, Keyword.Import),
                ToCommaSeq(expr, cmms)
            );
        }

        private SclImportExprId CreateImportExprId(SclStableId stid,
            Token dt, SclIdent id)
        {
            return new SclImportExprId(
                stid,
                ToAtom(dt, Punctuator.Dot),
                id
                );
        }

        /// <summary>
        /// Re-splits a stable id whose last path element is the imported name. For `a.b.c`, the
        /// stable id becomes `a.b` and `c` becomes the imported identifier. For `a.b._`, the result
        /// is an underscore import of `a.b`. The last path element must be an SclPath1Id, and the
        /// stable id needs at least one path element. The dot is freshly emitted rather than taken
        /// from a source token.
        /// </summary>
        private SclImportExpr CreateImportExprIdOrUnderscore(SclStableId stableId)
        {
            var idOrUnderscore = stableId.Paths.Last as SclPath1Id;
            var path = stableId.Paths.Take(stableId.Paths.Count - 1).ToArray();
            var dot = SclEmit.Instance.Dot();
            stableId = SclEmit.Instance.StableId(path);

            // A wildcard import arrives as an identifier with text `_`, so it is detected here by
            // its text rather than by token kind.
            if (idOrUnderscore!.Id.Text == "_")
            {
                var und = SclEmit.Instance.Punctuator(Punctuator.Underscore);
                return new SclImportExprUnderscore(stableId, dot, und);
            }

            return new SclImportExprId(stableId, dot, idOrUnderscore.Id);
        }

        private SclImportExprUnderscore CreateImportExprUnderscore(SclStableId id,
            Token dt, Token und)
        {
            return new SclImportExprUnderscore(
                id,
                ToAtom(dt, Punctuator.Dot),
                ToAtom(und, Punctuator.Underscore)
                );
        }

        private SclImportExprImportSelector CreateImportExprImportSelector(SclStableId id,
            Token dt, SclImportSelectors implSeq)
        {
            return new SclImportExprImportSelector(
                id,
                ToAtom(dt, Punctuator.Dot),
                implSeq);

        }

        /// <summary>
        /// For a selector list such as `{a, b, _}`, the trailing wildcard is passed separately as a
        /// comma and an underscore. When both are present, an underscore selector and that comma
        /// are appended to the caller's lists, so those lists are mutated. The sequence is then
        /// built from the extended lists.
        /// </summary>
        private SclImportSelectors CreateImportSelectors(Token lb, IList<SclImportSelector> itms,
            IList<Token> cmms, Token comma, Token und, Token rb)
        {
            if (comma != null && und != null)
            {
                var cur = CreateImportSelectorUnderscore(und);
                itms.Add(cur);
                cmms.Add(comma);
            }
            var seq = ToCommaSeq(itms, cmms);
            return new SclImportSelectors(
                ToAtom(lb, Punctuator.Lbrace),
                seq,
                ToAtom(rb, Punctuator.Rbrace)
                );
        }


        private SclImportSelectorId CreateImportSelectorId(SclIdent id)
        {
            return new SclImportSelectorId(id);
        }

        private SclImportSelectorUnderscore CreateImportSelectorUnderscore(Token und)
        {
            return new SclImportSelectorUnderscore(
                ToAtom(und, Punctuator.Underscore)
                );
        }

        private SclImportSelectorLambdaId CreateImportSelectorLambdaId(SclIdent id,
            Token arrw, SclIdent id2)
        {
            // Renaming selector of the form `a => b`; the arrow token becomes a RightArrow
            // operator atom.
            return new SclImportSelectorLambdaId(id, 
                ToAtom(arrw, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                id2
                );
        }

        /// <summary>
        /// Hiding or wildcard-rename selector of the form `a =&gt; _`.
        /// </summary>
        private SclImportSelectorLambdaUnderscore CreateImportSelectorLambdaUnderscore(SclIdent id,
                Token arrw, Token undr)
        {
            return new SclImportSelectorLambdaUnderscore(
                id,
                ToAtom(arrw, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                ToAtom(undr, Punctuator.Underscore)
                );
        }

        /// <summary>
        /// The local modifier's keyword is resolved from the token by ToLocalModifierKeyword rather
        /// than by a fixed keyword.
        /// </summary>
        private SclModifierLocal CreateModifierLocal(Token tk) 
        {
            return new SclModifierLocal(ToLocalModifierKeyword(tk));
        }

        private SclModifierAccess CreateModifierAccess(SclAccessModifier accs)
        {
            return new SclModifierAccess(accs);
        }

        private SclModifierOverride CreateModifierOverride(Token ovr)
        {
            return new SclModifierOverride(
                ToAtom(ovr, Keyword.Override));
        }

        /// <summary>
        /// The qualifier, such as `[this]` or `[Id]`, is optional and so is wrapped in an Option.
        /// </summary>
        private SclAccessModifierProtected CreateAccessModifierProtected(Token prt, SclAccessQualifier qual)
        {
            return new SclAccessModifierProtected(
                ToAtom(prt, Keyword.Protected),
                Option.New(qual)
                );
        }

        private SclAccessModifierPrivate CreateAccessModifierPrivate(Token pvt, SclAccessQualifier qual)
        {
            return new SclAccessModifierPrivate(
                ToAtom(pvt, Keyword.Private),
                Option.New(qual)
                );
        }

        private SclAccessQualifierThis CreateAccessQualifierThis(Token lb, Token ths, Token rb)
        {
            return new SclAccessQualifierThis(
                ToAtom(lb, Punctuator.Lbracket),
                ToAtom(ths, Keyword.This),
                ToAtom(rb, Punctuator.Rbracket)
                );
        }

        private SclAccessQualifierId CreateAccessQualifierId(Token lb, SclIdent id, Token rb)
        {
            return new SclAccessQualifierId(
                ToAtom(lb, Punctuator.Lbracket),
                id,
                ToAtom(rb, Punctuator.Rbracket)
                );
        }

        /// <summary>
        /// Constructor annotation: the `@` atom, then the annotated simple type, then its argument
        /// expressions.
        /// </summary>
        private SclConstrAnnotation CreateConstrAnnotation(Token at, SclSimpleType smpl,
            SclArgumentExprs args)
        {
            return new SclConstrAnnotation(
                ToAtom(at, Punctuator.At),
                smpl,
                args
                );
        }

        /// <summary>
        /// Builds a dotted receiver path followed by a call and its tail expressions. The dot at
        /// index ids.Count - 1 is removed from the caller's list so that only separators between
        /// ids remain. For example, ids [a, b] with dots [., .] keeps just the first dot, giving
        /// path `a.b`. A null tail becomes an empty list, and the call function is inserted at
        /// position 0 so it comes first in the tail sequence.
        /// </summary>
        private SclSimpleExpr CreateCallFunctionExpr(IList<Token> ids, IList<Token> dots,
            SclTailCallFunction callFunction, IList<SclTailExpr> tail)
        {
            var paths = ids.Select(x => CreatePathForCallFunction(x));
            dots.RemoveAt(ids.Count - 1);
            var dotsTk = dots.Select(x=> ToDot(x));
            var singleExpr = new SclSingleExprPath(
                new SclPath(new Sequence<SclPath1, SclDot>(paths.ToList(), dotsTk.ToList()))
                );
            tail = tail ?? new List<SclTailExpr> {};
            tail.Insert(0, callFunction);
            return new SclSimpleExpr(singleExpr, tail.ToSeq());
        }

        /// <summary>
        /// The leading dot and the type arguments are each optional and become empty Options when
        /// their token or node is null. The name token is always turned into an identifier path.
        /// </summary>
        private SclTailCallFunction CreateTailCallFunction(Token dt, IList<Token> nls, Token id,
                   SclTypeArgs typeArgs, IList<SclArgumentExprs> args)
        {

            Option<SclPunctuator> dots = dt != null? Option.New(ToDotAtom(dt)) : Option.Empty;
            Option<SclTypeArgs> typeAg = typeArgs != null? Option.New(typeArgs) : Option.Empty;
            var path = new SclPath1Id(ToIdent(id));
            return new SclTailCallFunction(dots, NlsTokensToSeqNewLines(nls) ,path , typeAg, args.ToSeq());
        }

        /// <summary>
        /// A null tail yields the empty sequence instead of converting a null list.
        /// </summary>
        private SclCallFunctionExpr CreateCallFunctionExpr(SclTailCallFunction callF,
                      IList<SclTailExpr> tail = null)
        {
            if(tail == null)
            {
                return new SclCallFunctionExpr(callF, Sequence<SclTailExpr>.Empty);
            }
            return new SclCallFunctionExpr(callF, tail.ToSeq());
        }

        /// <summary>
        /// A receiver segment whose text is exactly `this` becomes a keyword path; any other token
        /// becomes an identifier path.
        /// </summary>
        private SclPath1 CreatePathForCallFunction(Token tk)
        {
            if (tk.val.Equals(This))
            {
                return new SclPath1This(
                    ToAtom(tk, Keyword.This));
            }
            return new SclPath1Id(ToIdent(tk));
        }

        /// <summary>
        /// When neither packages nor top statements were parsed, the unit is built by
        /// CreateUnitTopStatComment instead. Otherwise, packages are paired with their semicolons
        /// through ToSemi. The nls list is read unconditionally for its Count, and its tokens
        /// become NewLineParse punctuators only when there are any.
        /// </summary>
        private SclUnit CreateUnit(IList<SclPackage> pkgs, IList<Token> semis,
            SclTopStatSeq topDefs, IList<Token> nls)
        {
            if (pkgs == null && topDefs == null)
            {
                return CreateUnitTopStatComment();
            }
            var pckgs = ToKeywordSeq(pkgs, semis, ToSemi);
            var nlsTk = Sequence<SclPunctuator>.Empty;
            if (nls.Count > 0)
            {
                nlsTk = Sequence.Create(nls.Select(nl => ToAtom(nl, Punctuator.NewLineParse)).ToArray());
            }
            return new SclUnit(
                pckgs,
                nlsTk,
                Option.New(topDefs))
                ;
        }

        /// <summary>
        /// Builds a unit with no packages or newlines whose only top statement is a comment node.
        /// When the comments filter returns a non-null collection, the collected comments are
        /// attached through AddCommentsAbove, so the source comments survive in an otherwise empty
        /// unit.
        /// </summary>
        private SclUnit CreateUnitTopStatComment()
        {
            var pkgs = Sequence<SclPackage, SclSemi>.Empty;
            var nlWs = Sequence<SclPunctuator>.Empty;

            var comment = CreateTopStatComment();

            var topStatSeq =
                CreateTopStatSeq(new List<SclTopStat>() { comment }, new List<Token>());

            var unit = new SclUnit(pkgs, nlWs, topStatSeq);

            if (CommentsFilter.GetAllComments() != null)
            {
                unit = CommentsManager.ApplyToComments(unit, AddCommentsAbove);
            }

            return unit;
        }

        /// <summary>
        /// The closing semicolon is always a freshly emitted punctuator, not a source token.
        /// </summary>
        private SclPackage CreatePackage(Token pkg, SclQualId ids)
        {
            return new SclPackage(
                ToAtom(pkg, Keyword.Package),
                ids,
                SclEmit.Instance.Punctuator(Punctuator.Semicolon));
        }

        private SclDefPatVarDef CreateDefPatVarDef(SclPatVarDef patVarDef)
        {
            return new SclDefPatVarDef(patVarDef);
        }

        private SclPatVarDefVal CreatePatVarDefVal(Token val, SclPatDef patDef)
        {
            return new SclPatVarDefVal(ToAtom(val, Keyword.Val), patDef);
        }

        private SclPatVarDefVar CreatePatVarDefVar(Token var, SclVarDef varDef)
        {
            return new SclPatVarDefVar(ToAtom(var, Keyword.Var), varDef);
        }

        private SclVarDefPatDef CreateVarDefPatDef(SclPatDef patDef)
        {
            return new SclVarDefPatDef(patDef);
        }

        /// <summary>
        /// Represents the `var ids: Type = _` form: colon, type, equals sign and underscore are
        /// each turned into atoms.
        /// </summary>
        private SclVarDefIdsType CreateVarDefIdsType(SclIds ids, Token colon, SclType type, Token assign, Token underscore)
        {
            return new SclVarDefIdsType(ids,
                ToAtom(colon, Punctuator.Colon),
                type,
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Equal),
                ToAtom(underscore, Punctuator.Underscore));
        }

        /// <summary>
        /// The patterns are joined with their commas, and the colon type is passed through as
        /// given. The equals sign becomes an Equal operator atom before the right-hand expression.
        /// </summary>
        private SclPatDef CreatePatDef(IList<SclPattern2> pattern2s, IList<Token> commas, 
            SclColonType colonType, Token assign, SclExpr expr)
        {
            return new SclPatDef(
                ToCommaSeq(pattern2s, commas),
                colonType,
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Equal),
                expr
            );
        }

        private SclDefTypeDef CreateDefTypeDef(Token type, SclTypeDef typeDef)
        {
            return new SclDefTypeDef(
                ToAtom(type, Keyword.Type),
                typeDef);
        }

        private SclDefTmplDef CreateDefTmplDef(SclTmplDef tmplDf)
        {
            return new SclDefTmplDef(tmplDf);
        }

        /// <summary>
        /// The type parameter clause is optional and wrapped in an Option; the equals sign precedes
        /// the aliased type.
        /// </summary>
        private SclTypeDef CreateTypeDef(SclIdent id, SclTypeParamClause typeParamClause, Token assign, SclType type)
        {
            return new SclTypeDef(id, Option.New(typeParamClause),
                ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Equal),
                type);
        }

        private SclDefFunDef CreateDefFunDef(Token df, SclFunDef fndf)
        {
            return new SclDefFunDef(ToAtom(df, Keyword.Def), fndf);
        }

        /// <summary>
        /// The block between the braces is wrapped in an Option, so a body with no statements can
        /// still be represented.
        /// </summary>
        private SclFunDefBlock CreateFunDefBlock(SclFunSig fnsg, Token lb,
                   SclBlock blck, Token rb)
        {
            return new SclFunDefBlock(
                fnsg,
                ToAtom(lb, Punctuator.Lbrace),
                Option.New(blck),
                ToAtom(rb, Punctuator.Rbrace)
                );
        }

        private SclTopStatPackaging CreateTopStatPackaging(SclPackaging pkg)
        {
            return new SclTopStatPackaging(pkg);
        }
    }
}
