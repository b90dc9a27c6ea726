/*
 * Builds Scala syntax-tree nodes from parsed tokens: value definitions, trait templates, qualified
 * names, types, parameters, and method declarations and definitions. Qualified ids from
 * CreateQualId feed CreateType. CreateType wraps them in an infix type and, while array tokens
 * remain, hands off to CreateArrayType, which recurses back into CreateType. Parameters built by
 * CreateParameter are joined by CreateParamList and then placed into method signatures. Two
 * helpers change their inputs: MapMatchingIds rewrites token values in place, and CreateArrayType
 * empties the array-token list it is given.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Javap.Parser
{
    public partial class JavapParser : Zenletia.Common.Tools.Parser.BaseParser<SclSource>
    {
        /// <summary>
        /// Produces the statement `val &lt;valueIdent&gt; = &lt;EnumValue&gt;`, with no annotations
        /// and no modifier. The left side is a stable-id pattern made of one identifier with no
        /// sub-patterns.
        /// </summary>
        private SclBlockStatDef GetEnumValueAssignment(string valueIdent)
        {
            var path = new SclPath1Id(SclEmit.Instance.Ident(valueIdent));
            var pattern2Pattern3 = new SclPattern2Pattern3(
                new SclPattern3(new SclSimplePatternStableId(
                    new SclPath(GetSequence(new List<SclPath1> { path }, ToDot, 20))
                    ), SequenceExt.ToSeq(new List<SclIdSimplePattern>())));
            // The pattern list holds a single element, so no comma separator is emitted.
            var pattern2s = GetSequence(new List<SclPattern2> { pattern2Pattern3 }, ToComma, 28);
            var exprPath = new SclPath1Id(SclEmit.Instance.Ident(EnumValue));
            // The right-hand side is a bare path to EnumValue, with no tail expressions and no
            // postfix identifier.
            var expr = new SclExpr1PostfixExpr(new SclPostfixExpr(
                new SclPrefixSimpleExpr(new SclSimpleExpr(new SclSingleExprPath(new SclPath(new List<SclPath1> { exprPath })), SequenceExt.ToSeq(new List<SclTailExpr>()))),
                Option.Empty));
            SclExprExpr1 expr1 = new SclExprExpr1(Sequence<SclPunctuator>.Empty, expr);
            var patDef = new SclPatDef(pattern2s, Option.Empty,
                SclEmit.Instance.Operator(Operator.Assign), expr1);
            var defVal = new SclDefPatVarDef(new SclPatVarDefVal(SclEmit.Instance.Keyword(Keyword.Val), patDef));
            return new SclBlockStatDef(SequenceExt.ToSeq(new List<SclAnnotation>()),
                Option.Empty,
                defVal);
        }

        /// <summary>
        /// Emits `trait` followed by the parents joined with `with`, and no early definitions. For
        /// example, parents A and B give `A with B`.
        /// </summary>
        private SclTraitTemplateOpt GetTraitTemplateOpt(IList<SclAnnotType> qualIds, SclTemplateBody body)
        {
            var forKeyword = SclEmit.Instance.Keyword(Keyword.Trait);
            var traitParents = new SclTraitParents(GetSequence(qualIds, ToWith, 20));
            var traitTemplate = new SclTraitTemplate(Option.Empty, traitParents, body);
            return new SclTraitTemplateOptTraitTemplate(forKeyword, traitTemplate);
        }

        private SclTopStatTmplDef CreateTypeDcl(IList<Token> modifiers, SclTmplDef traitDef)
        {
            // The cast requires GetModifiers to return an actual List<SclModifier>; any other
            // IList implementation throws InvalidCastException here.
            var scalaModifiers = (List<SclModifier>)GetModifiers(modifiers);
            return new SclTopStatTmplDef(new List<SclAnnotation>(), scalaModifiers, traitDef);
        }

        private SclAnnotType CreateAnnotType(SclQualId qualId, SclTypeArgs typeArgs = null)
        {
            return GetAnnotType(qualId, typeArgs);
        }

        /// <summary>
        /// Concatenates the identifiers of both ids, so `a.b` and `c` give `a.b.c`. When the second
        /// id is null, the first instance is returned unchanged.
        /// </summary>
        private SclQualId CreateQualId(SclQualId qualId1, SclQualId qualId2)
        {
            if (qualId2 is null)
                return qualId1;
            return new SclQualId(Sequence.Create<SclIdent, SclDot>(qualId1.Ids.Concat(qualId2.Ids).ToList(), null, false));
        }
        /// <summary>
        /// Replaces each token value that is a key in mappingTypes with its mapped value, and
        /// leaves other tokens untouched. The change happens on the caller's tokens, so it also
        /// affects every later use of those tokens.
        /// </summary>
        private void MapMatchingIds(IList<Token> ids)
        {
            foreach (var id in ids)
            {
                if (mappingTypes.ContainsKey(id.val))
                {
                    id.val = mappingTypes[id.val];
                }
            }
        }
        private SclQualId CreateQualId(IList<Token> ids, IList<Token> dots)
        {
            // Mapping runs before conversion so that the identifiers in the syntax tree carry the
            // mapped names.
            MapMatchingIds(ids);
            // Interleaves the identifier tokens with the dot tokens to form the dotted name.
            return new SclQualId(SequenceExt.ToSeq(ids, dots,
                this, (JavapParser p, Token id) => p.ToIdent(id), (JavapParser p, Token dot) => p.ToDot(dot), 0, -1, 0, -1));
        }

        private SclTemplateStatDcl CreateTemplateStatDcl(IList<Token> tokens, SclDcl dcl)
        {
            var scalaModifiers = (List<SclModifier>)GetModifiers(tokens);
            return new SclTemplateStatDcl(new List<SclAnnotation>(), scalaModifiers, dcl);
        }
        /// <summary>
        /// Unlike CreateTemplateStatDcl, this does not cast the modifiers; it wraps them in a
        /// sequence instead.
        /// </summary>
        private SclTemplateStatDef CreateTemplateStatDef(IList<Token> tokens, SclDef def)
        {
            var scalaModifiers = GetModifiers(tokens);
            return new SclTemplateStatDef(new List<SclAnnotation>(), SequenceExt.ToSeq(scalaModifiers), def);
        }

        /// <summary>
        /// Produces `val ident: type`, a declaration with no initializer.
        /// </summary>
        private SclDclValDcl CreateVariableDeclaration(SclType type, SclIdent ident)
        {
            var keyword = SclEmit.Instance.Keyword(Keyword.Val);
            var valdcl = new SclValDcl(new SclIds(new SclIdent[] { ident }), Punctuator.Colon, type);
            return new SclDclValDcl(keyword, valdcl);
        }

        private SclType CreateType(SclQualId qualId, IList<Token> arry, SclTypeArgs typeArgs = null)
        {
            // The default annotated types come from the qualified id. When type arguments are
            // supplied, they are replaced by a single simple type carrying those arguments.
            var scalaTypes = GetScalaAnnotTypes(qualId);
            if (typeArgs != null)
            {
                var simpleType = new SclSimpleTypeTypeArgs(GetSclSimpleTypeStableId(qualId), typeArgs);
                scalaTypes = new List<SclAnnotType> { new SclAnnotType(simpleType, Sequence<SclAnnotation>.Empty) };
            }
            // Wraps the type as an infix type with no further operands and no existential clause.
            var annotType = new SclInfixType(new SclCompoundTypeAnnotType(scalaTypes.ToList(), Option.Empty), new List<SclIdCompoundType>());
            var typeInfix = new SclTypeInfixType(annotType, Option<SclExistentialClause>.Empty);
            // A null or empty list means the type is not an array, so it is returned as is.
            if (arry != null && arry.Count > 0)
                return CreateArrayType(typeInfix, arry);
            return typeInfix;
        }
        /// <summary>
        /// Consumes one array token per call and wraps the type as `Array[type]`, then recurses
        /// through CreateType with the remaining tokens. For example, `Int` with two tokens becomes
        /// `Array[Int]` and then `Array[Array[Int]]`, and the recursion stops when the list is
        /// empty. The caller's list ends up empty.
        /// </summary>
        private SclType CreateArrayType(SclType type, IList<Token> arry)
        {
            arry.RemoveAt(0);
            var qualId = new SclQualId(new List<SclIdent> { ArrayId });
            var types = new SclTypes(new List<SclType> { type });
            var typeArgs = new SclTypeArgs(SclEmit.Instance.Punctuator(Punctuator.Lbracket), types, SclEmit.Instance.Punctuator(Punctuator.Rbracket));
            return CreateType(qualId, arry, typeArgs);
        }
        /// <summary>
        /// Returns a one-element qualified id holding the Any identifier.
        /// </summary>
        private SclQualId CreateQualdQuestion()
        {
            return new SclQualId(new List<SclIdent> { CreateAnyId() });
        }
        private SclIdent CreateAnyId()
        {
            return SclEmit.Instance.Ident(Any);
        }

        /// <summary>
        /// Produces `[T1, T2, ...]`, with the types separated by commas.
        /// </summary>
        private SclTypeArgs CreateTypeArgs(IList<SclType> itms)
        {
            var types = new SclTypes(GetSequence(itms, ToComma, 28));
            return new SclTypeArgs(Punctuator.Lbracket, types, Punctuator.Rbracket);
        }

        /// <summary>
        /// A non-null elipsis token turns the parameter into the repeated form `T*`. Otherwise it
        /// stays a plain `T`.
        /// </summary>
        private SclParam CreateParameter(SclType type, Token elipsis)
        {
            SclParamType modifier;
            if (elipsis != null)
            {
                var asterix = SclEmit.Instance.Operator(Operator.Multiply);
                modifier = new SclParamTypeTypeAsterix(type, asterix);
            }
            else
            {
                modifier = new SclParamTypeType(type);
            }
            // Each call takes a fresh generated name from GetNextIdentValue, because the input
            // tokens supply no parameter names.
            var ident = SclEmit.Instance.Ident(GetNextIdentValue());
            var varargclause = new SclColonParamType(SclEmit.Instance.Punctuator(Punctuator.Colon), modifier);
            return new SclParam(new List<SclAnnotation>(), ident, varargclause, Option<SclAssignExpr>.Empty);
        }
        private SclParams CreateParamList(IList<SclParam> @params, IList<Token> commas)
        {
            // Pairs the parameters with the given comma tokens and adds no trailing punctuator.
            return new SclParams(ToCommaSeq(@params, commas), Option<SclPunctuator>.Empty);
        }

        /// <summary>
        /// Produces `def name[gen](params): type` with exactly one parameter clause, no implicit
        /// parameters, and no body.
        /// </summary>
        private SclDclFunDcl CreateMethodDeclaration(SclFunTypeParamClause gen, SclType type, SclIdent ident, SclParams @params)
        {
            var defKeyword = SclEmit.Instance.Keyword(Keyword.Def);
            var paramClause = new SclParamClause(Punctuator.Lpar, @params, Punctuator.Rpar);
            var paramClauses = new SclParamClauses(new List<SclParamClause> { paramClause }, Option<SclImplicitParams>.Empty);
            var funSig = new SclFunSig(ident, Option.New(gen), paramClauses);
            var colonType = new SclColonType(Punctuator.Colon, type);
            var funDcl = new SclFunDcl(funSig, colonType);
            return new SclDclFunDcl(defKeyword, funDcl);
        }
        /// <summary>
        /// Builds the same signature as CreateMethodDeclaration but adds `= {}`, so the method is
        /// defined with an empty body.
        /// </summary>
        private SclDefFunDef CreateMethodDefinition(SclFunTypeParamClause gen, SclType type, SclIdent ident, SclParams @params)
        {
            var operatorAssignment = SclEmit.Instance.Operator(Operator.Assign);
            var defKeyword = SclEmit.Instance.Keyword(Keyword.Def);
            // The body is a brace block with no statements and no tail expressions.
            var blockExpr = new SclPostfixExpr(new SclPrefixSimpleExpr(new SclSimpleExpr(new SclSingleExprBlockExpr(
                new SclBlockExprBlock(Punctuator.Lbrace, Option<SclBlock>.Empty, Punctuator.Rbrace)), SequenceExt.ToSeq(new List<SclTailExpr>()))), Option<SclIdent>.Empty);
            var paramClause = new SclParamClause(Punctuator.Lpar, @params, Punctuator.Rpar);
            var paramClauses = new SclParamClauses(new List<SclParamClause> { paramClause }, Option<SclImplicitParams>.Empty);
            var funSig = new SclFunSig(ident, Option.New(gen), paramClauses);
            var colonType = new SclColonType(Punctuator.Colon, type);
            var ex11 = new SclExpr1PostfixExpr(blockExpr);
            var ex1 = new SclExprExpr1(Sequence<SclPunctuator>.Empty, ex11);
            var funDefExpr = new SclFunDefExpr(funSig, colonType, operatorAssignment, Option<SclKeyword>.Empty, ex1);
            return new SclDefFunDef(defKeyword, funDefExpr);
        }
    }
}
