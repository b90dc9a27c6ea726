/*
 * Builds Scala syntax-tree nodes for templates, declarations, parameters, blocks, paths,
 * annotations and interpolated strings from tokens and child nodes the parser has already
 * recognised. Each factory turns raw tokens into atoms tagged with the keyword, punctuator,
 * operator or literal kind the grammar expects at that spot. Grammar parts that may be absent are
 * wrapped with Option.New, and child lists are converted to sequences. Repeated items and their
 * separators, such as commas, semicolons or dots, are merged into one sequence through ToCommaSeq
 * or ToKeywordSeq, so each separator list travels with the item list it belongs to. The methods
 * hold no state, and larger nodes are assembled from the results of smaller ones as rules reduce.
 */
namespace Snowflake.SnowConvert.Scala.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Common.AST;
    // Using declarations
    using Zenletia.Parsers.Coco;
    using AST;

    public partial class ScalaParser
    {
        /// <summary>
        /// The self type and the statements are optional inside the braces. Statements and the
        /// semicolons between them go to ToKeywordSeq, with ToSemi turning each separator token
        /// into its node.
        /// </summary>
        SclTemplateBody CreateTemplateBody(Token lb, SclSelfType slftyp, IList<SclTemplateStat> stats, IList<Token> semis, Token rb) => new(
            ToAtom(lb, Punctuator.Lbrace),
            Option.New(slftyp),
            ToKeywordSeq(stats, semis, ToSemi), ToAtom(rb, Punctuator.Rbrace)
        );

        SclTemplateStatExpr CreateTemplateStatExpr(SclExpr expr) => new(expr);

        SclTemplateStatImport CreateTemplateStatImport(SclImport imp) => new(imp);

        /// <summary>
        /// Annotation and modifier lists become sequences kept apart from the definition they
        /// prefix. CreateTemplateStatDcl does the same for abstract declarations.
        /// </summary>
        SclTemplateStatDef CreateTemplateStatDef(IList<SclAnnotation> annts, IList<SclModifier> mods, SclDef def) => new(annts.ToSeq(), mods.ToSeq(), def);

        SclTemplateStatDcl CreateTemplateStatDcl(IList<SclAnnotation> annts, IList<SclModifier> mods, SclDcl dcl) => new(annts.ToSeq(), mods.ToSeq(), dcl);

        /// <summary>
        /// The val or var keyword atom sits on the outer node, while CreateValDcl and CreateVarDcl
        /// build the same ids, colon and type shape beneath it.
        /// </summary>
        SclDclValDcl CreateDclValDcl(Token val, SclValDcl valDcl) => new(ToAtom(val, Keyword.Val), valDcl);

        SclValDcl CreateValDcl(SclIds ids, Token colon, SclType type) => new(ids, ToAtom(colon, Punctuator.Colon), type);

        SclDclVarDcl CreateDclVarDcl(Token var, SclVarDcl varDcl) => new(ToAtom(var, Keyword.Var), varDcl);

        SclVarDcl CreateVarDcl(SclIds ids, Token colon, SclType type) => new(ids, ToAtom(colon, Punctuator.Colon), type);

        SclDclFunDcl CreateDclFunDcl(Token def, SclFunDcl funDcl) => new(ToAtom(def, Keyword.Def), funDcl);

        /// <summary>
        /// The result type after the signature is optional, as in an abstract def with no declared
        /// type.
        /// </summary>
        SclFunDcl CreateFunDcl(SclFunSig funSig, SclColonType colonType) => new(funSig, Option.New(colonType));

        SclDclTypeDcl CreateDclTypeDcl(Token type, SclTypeDcl typeDcl) => new(ToAtom(type, Keyword.Type), typeDcl);

        /// <summary>
        /// Type parameters and both bounds are each optional, so a bare type member can carry only
        /// its identifier.
        /// </summary>
        SclTypeDcl CreateTypeDcl(SclIdent id, SclTypeParamClause typeParamClause, SclLowerType lowerType, SclUpperType upperType) => new(
            id, Option.New(typeParamClause), Option.New(lowerType), Option.New(upperType)
        );

        SclFunSig CreateFunSig(SclIdent id, SclFunTypeParamClause fnTypePrm, SclParamClauses paramClauses) => new(id, Option.New(fnTypePrm), Option.New(paramClauses));

        /// <summary>
        /// The implicit parameter clause is optional and is kept apart from the ordinary clauses.
        /// </summary>
        SclParamClauses CreateParamClauses(IList<SclParamClause> paramClauses, SclImplicitParams implicitParams) => new(paramClauses.ToSeq(), Option.New(implicitParams));

        SclParamClause CreateParamClause(Token lp, SclParams sclParams, Token rp) => new(ToAtom(lp, Punctuator.Lpar), Option.New(sclParams), ToAtom(rp, Punctuator.Rpar));

        SclParams CreateParams(IList<SclParam> @params, IList<Token> commas, Token nl)
        {
            // Equal counts mean a separator follows the last parameter, as with two params and two
            // commas. In that shape a node is built only when a newline token is present, and null
            // is returned otherwise.
            if(@params is not null && @params.Count == commas?.Count)
            {
                return nl is null
                    ? null
                    : new SclParams(ToCommaSeq(@params, commas), Option.New(ToAtom(nl, Punctuator.NewLineParse)));
            }
            // Every other shape takes this branch with no newline part, for example two params
            // with one comma, a null parameter list, or a null comma list.
            return new SclParams(ToCommaSeq(@params, commas), Option.Empty);
        } 

        SclParam CreateParam(IList<SclAnnotation> annotations, SclIdent id, SclColonParamType paramType, SclAssignExpr expr) => new(
            annotations.ToSeq(), id, Option.New(paramType), Option.New(expr)
        );

        SclAnnotType CreateAnnotType(SclSimpleType sclSimpleType, IList<SclAnnotation> sclAnnotations) => new(sclSimpleType, sclAnnotations.ToSeq());

        /// <summary>
        /// These three factories cover Scala's parameter type forms: a plain type, a by-name type
        /// after =&gt;, and a repeated type followed by *, whose asterisk atom is tagged as the
        /// multiply operator.
        /// </summary>
        SclParamType CreateParamTypeType(SclType type) => new SclParamTypeType(type);

        SclParamType CreateParamTypeLambda(Token lambda, SclType type) => new SclParamTypeLambda(ToAtom(lambda, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow), type);

        SclParamType CreateParamTypeAsterix(SclType type, Token asterix) => new SclParamTypeTypeAsterix(type, ToAtom(asterix, Snowflake.SnowConvert.Scala.AST.Operator.Multiply));

        /// <summary>
        /// A bound holds its operator token and type, and CreateTypeDcl attaches bounds as its
        /// optional lower and upper parts.
        /// </summary>
        SclLowerType CreateLowerType(Token lower, SclType type) => new(ToAtom(lower, Snowflake.SnowConvert.Scala.AST.Operator.LowerType), type);

        SclUpperType CreateUpperType(Token upper, SclType type) => new(ToAtom(upper, Snowflake.SnowConvert.Scala.AST.Operator.UpperType), type);

        SclColonType CreateColonType(Token colon, SclType type) => new(ToAtom(colon, Punctuator.Colon), type);

        SclColonParamType CreateColonParamType(Token colon, SclParamType paramType) => new(ToAtom(colon, Punctuator.Colon), paramType);

        SclAssignExpr CreateAssignExpr(Token assign, SclExpr expr) => new(ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), expr);

        SclBlockStatExpr1 CreateBlockStatExpr1(SclExpr1 sclExpr1) => new(sclExpr1);

        SclBlockStatImport CreateBlockStatImport(SclImport import) => new(import);

        /// <summary>
        /// A single implicit or lazy token is classified by ToImplicitOrLazy, while annotations
        /// still arrive as a list.
        /// </summary>
        SclBlockStatDef CreateBlockStatDef(IList<SclAnnotation> annotations, Token implicitOrLazy, SclDef def) => new(annotations.ToSeq(), ToImplicitOrLazy(implicitOrLazy), def);

        SclBlockStatTmplDef CreateBlockStatTmplDef(IList<SclAnnotation> annotations, IList<SclModifierLocal> localModifiers, SclTmplDef tmplDef) => new(annotations.ToSeq(), localModifiers.ToSeq(), tmplDef);

        /// <summary>
        /// The trailing result expression is optional, so a block of statements alone is accepted.
        /// </summary>
        SclBlock CreateBlock(IList<SclBlockStat> stats, IList<Token> semis, SclResultExpr sclResultExpr) => new(
            ToKeywordSeq(stats, semis, ToSemi), Option.New(sclResultExpr)
        );

        SclTypes CreateTypes(IList<SclType> typs, IList<Token> commas) => new(ToCommaSeq(typs, commas));

        SclTypeArgs CreateTypeArgs(Token lb, SclTypes typs, Token rb) => new(ToAtom(lb, Punctuator.Lbracket), typs, ToAtom(rb, Punctuator.Rbracket));

        SclAnnotation CreateAnnotation(Token at, SclSimpleType sclSimpleType, IList<SclArgumentExprs> sclArgumentExprs) => new(ToAtom(at, Punctuator.At), sclSimpleType, sclArgumentExprs.ToSeq());

        SclTmplDefTraitDef CreateTmplDefTraitDef(Token trt, SclTraitDef trtdf) => new(ToAtom(trt, Keyword.Trait), trtdf);

        SclTraitDef CreateTraitDef(SclIdent id, SclTypeParamClause typ, SclTraitTemplateOpt tmpl) => new(id, Option.New(typ), tmpl);

        SclTraitTemplateOptTraitTemplate CreateTraitTemplateOptTraitTemplate(Token ext, SclTraitTemplate tmpl) => new(ToAtom(ext, Keyword.Extends), tmpl);

        /// <summary>
        /// Unlike CreateTraitTemplateOptTraitTemplate, the extends keyword is optional here. It is
        /// checked for null before any atom is made, so a bare template body gets an empty option.
        /// </summary>
        SclTraitTemplateOptTemplateBody CreateTraitTemplateOptTemplateBody(Token ext, SclTemplateBody tmpl) => new(ext is not null ? Option.New(ToAtom(ext, Keyword.Extends)) : Option.Empty, tmpl);

        SclTopStatImport CreateTopStatImport(SclImport imp) => new(imp);

        /// <summary>
        /// Models expr match { cases } and keeps the match keyword and both braces as separate
        /// atoms around the case clauses.
        /// </summary>
        SclExpr1PostfixMatch CreateExpr1PostfixMatch(SclPostfixExpr expr, Token mtch, Token lb, SclCaseClauses clauss, Token rb) => new(expr, ToAtom(mtch, Keyword.Match), ToAtom(lb, Punctuator.Lbrace), clauss, ToAtom(rb, Punctuator.Rbrace));

        /// <summary>
        /// No token is passed in, and the node is built from the semicolon punctuator alone.
        /// </summary>
        SclTopStatComment CreateTopStatComment() => new(Punctuator.Semicolon);

        SclTopStatScript CreateTopStatScript(IList<SclTemplateStat> stats, IList<Token> semis) => new(ToKeywordSeq(stats, semis, ToSemi));

        SclPath CreatePath(IList<SclPath1> paths, IList<Token> dots) => new(ToKeywordSeq(paths, dots, ToDot));

        SclPath1Id CreatePath1Id(SclIdent id) => new(id);

        SclPath1This CreatePath1This(Token @this) => new(ToAtom(@this, Keyword.This));

        /// <summary>
        /// Models the template self type this: T =&gt; with an atom for each of its fixed tokens.
        /// </summary>
        SclSelfTypeThis CreateSelfTypeThis(Token @this, Token colon, SclType type, Token rightArrow) => new(ToAtom(@this, Keyword.This), ToAtom(colon, Punctuator.Colon), type, ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow));

        /// <summary>
        /// The bracketed class qualifier between super and the dot is optional, as in
        /// super[Base].name.
        /// </summary>
        SclPath1SuperId CreatePath1SuperId(Token super, SclClassQualifier classQualifier, Token dot, SclIdent id) => new(ToAtom(super, Keyword.Super), Option.New(classQualifier), ToAtom(dot, Punctuator.Dot), id);

        SclClassQualifier CreateClassQualifier(Token lb, SclIdent id, Token rb) => new(ToAtom(lb, Punctuator.Lbracket), id, ToAtom(rb, Punctuator.Rbracket));

        SclInterpolation CreateInterpolation(Token ipStr, IList<SclInterpolationItem> items) => new(ToAtom(ipStr, LiteralKind.String), items.ToSeq());

        SclInterpolatedString CreateInterpolatedString(Token ipStr) => new(ToAtom(ipStr, LiteralKind.String));

        // blk is not created when we reduce R807, because there's no need to create it for $$,, which is the only returning
        // option in R807 where it's used. 
        SclInterpolatedBlock CreateInterpolatedBlock(Token lb, SclBlock blk, Token rb)
        {
            // Substituting a block with no statements and no result expression means the node
            // always holds a block.
            blk ??= new SclBlock(Sequence<SclBlockStat, SclSemi>.Empty, Option.Empty);
            // The braces go through the ToLbraceAtom and ToRbraceAtom helpers instead of ToAtom.
            return new SclInterpolatedBlock(ToLbraceAtom(lb), blk, ToRbraceAtom(rb));
        }

        SclInterpolatedId CreateInterpolatedId(Token ipstring, SclIdent id) => new(ToAtom(ipstring, LiteralKind.String), id);

        /// <summary>
        /// Variant type parameters and their commas are interleaved by ToCommaSeq inside the square
        /// brackets.
        /// </summary>
        SclTypeParamClause CreateTypeParamClause(Token lb, IList<SclVariantTypeParam> itms, IList<Token> cmms, Token rb) => new(
            ToAtom(lb, Punctuator.Lbracket), ToCommaSeq(itms, cmms), ToAtom(rb, Punctuator.Rbracket)
        );

        /// <summary>
        /// The optional variance sign token is classified by ToPlusOrMinus before it is combined
        /// with the annotations and the type parameter.
        /// </summary>
        SclVariantTypeParam CreateVariantTypeParam(IList<SclAnnotation> annts, Token plusOrMin, SclTypeParam typ) => new(
            annts.ToSeq(), ToPlusOrMinus(plusOrMin), typ
        );
    }
}
