/*
 * Turns the tokens and sub-nodes that the Scala grammar rules match into typed syntax-tree nodes:
 * expressions, literals, punctuation and keyword atoms, comma-separated sequences, template
 * definitions and type forms. Each atom is built from its token's text together with metadata from
 * CreateAtomMetadata, so the tree keeps each token's source information. Optional grammar parts
 * arrive as null tokens or nodes and are wrapped in Option or turned into empty sequences. Token
 * kinds outside what a factory accepts make it throw InvalidOperationException, so an unexpected
 * kind stops tree building instead of producing a wrong node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser;

public partial class ScalaParser: BaseParser<SclSource>
{
    SclExpr1 CreateExpr1PostfixExpr(SclPostfixExpr expr) 
        => new SclExpr1PostfixExpr(expr);
    /// <summary>
    /// The trailing identifier is optional, so it is wrapped with Option.New.
    /// </summary>
    SclPostfixExpr CreatePostfixExpr(SclInfixExpr expr, SclIdent id = null) 
        => new SclPostfixExpr(expr, Option.New(id));
    /// <summary>
    /// A null operator token means the rule matched a plain simple expression, with no prefix.
    /// </summary>
    SclPrefixExpr CreatePrefixExpr(SclSimpleExprBase expr, Token op = null) 
        => op is not null ? CreatePrefixOperatorExpr(expr, op) : CreatePrefixSimpleExpr(expr);
    /// <summary>
    /// Each unary operator token kind maps to its own node type, and the operator atom records the
    /// matching Operator kind; any other kind throws.
    /// </summary>
    SclPrefixExpr CreatePrefixOperatorExpr(SclSimpleExprBase expr, Token op)
        => op.kind switch 
        {
            Tokens.MINUS => new SclNegative(ToAtom(op, Snowflake.SnowConvert.Scala.AST.Operator.Negative), expr),
            Tokens.PLUS => new SclPositive(ToAtom(op, Snowflake.SnowConvert.Scala.AST.Operator.Positive), expr),
            Tokens.TILDE => new SclBitNot(ToAtom(op, Snowflake.SnowConvert.Scala.AST.Operator.BitNot), expr),
            Tokens.EXCLAMATION => new SclNot(ToAtom(op, Snowflake.SnowConvert.Scala.AST.Operator.Not), expr),
            _ => throw new InvalidOperationException($"Unknown operator: {op.val}[{op.kind}].")
        };
    SclPrefixExpr CreatePrefixSimpleExpr(SclSimpleExprBase expr)
        => new SclPrefixSimpleExpr(expr);
    /// <summary>
    /// With neither an operator nor a right operand, the left operand is returned unchanged, so a
    /// single operand needs no wrapper. An operator token of one of the listed kinds becomes a
    /// binary node whose operator is kept as an identifier, along with any type arguments. Every
    /// other case throws.
    /// </summary>
    SclInfixExpr CreateBinaryExpression(SclInfixExpr left, Token op, SclTypeArgs typeArgs, SclInfixExpr right)
        => (op, right) switch
        {
            (null, null) => left,
            ({ } tk, _) when tk.kind is 1 or 49 or Tokens.PLUS or Tokens.MINUS or Tokens.TILDE or 62 or 63 or 64 or 65 => 
                new SclBinaryIdentExpr(left, ToIdent(op), Option.New(typeArgs), right),
            _ => throw new InvalidOperationException($"Unknown operator: {op.val}[{op.kind}].")
        };

    /// <summary>
    /// Attaches the newline tokens that follow each expression before the expressions are joined
    /// with their commas. The list passed in is changed in place. Example: with 3 expressions and 2
    /// newline groups, only the first two expressions are copied with newlines and the third is
    /// left as it is.
    /// </summary>
    SclExprs CreateExprs(IList<SclExpr> exprs, IList<Token> commas, IList<IList<Token>> nls)
    {
        for (var c = 0; c < exprs.Count; c++)
            if (nls is not null && c < nls.Count)
                exprs[c] = exprs[c].Copy(NlsTokensToSeqNewLines(nls[c]), null);
        return new SclExprs(ToCommaSeq(exprs, commas));
    }

    /// <summary>
    /// Each newline token becomes a NewLineParse punctuator, keeping its source metadata.
    /// </summary>
    Sequence<SclPunctuator> NlsTokensToSeqNewLines(IList<Token> nls)
    {
        var seq = Sequence<SclPunctuator>.Empty;
        // A null or empty token list yields Sequence.Empty rather than a sequence with no items.
        if (nls is not null && nls.Count > 0)
             seq = Sequence.Create(nls.Select((Token nl) => ToAtom(nl, Punctuator.NewLineParse)).ToArray());
 
        return seq;
    }
    
    SclSingleExprLiteral CreateSingleExprLiteral(Token value)
        => new SclSingleExprLiteral(ToAtom(value, ToLiteral(value)));

    
    /// <summary>
    /// The literal kind comes from the token kind, and for numbers also from a case-insensitive
    /// suffix. Example: "10L" gives Long and "10" gives Integer; "1.5f" gives FLoating and "1.5"
    /// gives Double. Other token kinds throw.
    /// </summary>
    LiteralKind ToLiteral(Token tk)
        => tk.kind switch
            {
                Tokens.INTLITERAL => tk.val.EndsWith("L", StringComparison.OrdinalIgnoreCase) ? 
                    LiteralKind.Long : 
                    LiteralKind.Integer,
                Tokens.FLOATLITERAL => tk.val.EndsWith("F", StringComparison.OrdinalIgnoreCase) ? 
                    LiteralKind.FLoating :
                    LiteralKind.Double,
                Tokens.STRINGLITERAL => LiteralKind.String,
                Tokens.CHARLITERAL => LiteralKind.Char,
                Tokens.NULL => LiteralKind.Null,
                Tokens.TRUE or Tokens.FALSE => LiteralKind.Boolean,
                Tokens.SYMBOLLITERAL => LiteralKind.Symbol,
                _ => throw new InvalidOperationException("Unknown literal: " + tk.val)
            };


    SclIdent ToIdent(Token tk)
        => new SclIdent(tk.val, ref CreateAtomMetadata(tk, false));

    SclDot ToDot(Token tk)
        => new SclDot(ref CreateAtomMetadata(tk, false));

    SclOperator ToAtom(Token tk, Operator kind)
        => new SclOperator(tk.val, kind, ref CreateAtomMetadata(tk, false));

    SclKeyword ToAtom(Token tk, Keyword kind) 
        => new SclKeyword(kind, ref CreateAtomMetadata(tk, false));

    SclPunctuator ToAtom(Token tk, Punctuator kind)
        => new SclPunctuator(kind, ref CreateAtomMetadata(tk, false));

    SclLiteralValue ToAtom(Token tk, LiteralKind kind)
        => new SclLiteralValue(tk.val, kind, ref CreateAtomMetadata(tk, false));

    SclPunctuator ToLparAtom(Token tk)
        => ToAtom(tk, Punctuator.Lpar);

    SclPunctuator ToRparAtom(Token tk)
        => ToAtom(tk, Punctuator.Rpar);

    SclPunctuator ToLbraceAtom(Token tk)
        => ToAtom(tk, Punctuator.Lbrace);

    SclPunctuator ToRbraceAtom(Token tk)
        => ToAtom(tk, Punctuator.Rbrace);

    SclPunctuator ToUnderscoreAtom(Token tk)
        =>  ToAtom(tk, Punctuator.Underscore);
   
    SclPunctuator ToDotAtom(Token tk)
        =>  ToAtom(tk, Punctuator.Dot);

    /// <summary>
    /// Returns null for a missing token, so callers can pass optional tokens straight in. It
    /// matches the underscore-prefixed kinds _PLUS and _MINUS, not the PLUS and MINUS kinds used
    /// for operators.
    /// </summary>
    SclPlusOrMinusOperator ToPlusOrMinus(Token tk)
    { 
        if (tk is null)
            return null;
        SclPlusOrMinus kind;

        if(tk.kind == Tokens._PLUS)
            kind = SclPlusOrMinus.Plus;
        
        else if (tk.kind == Tokens._MINUS)
            kind =  SclPlusOrMinus.Minus;
        else 
            throw new InvalidOperationException("Unknown For Argument Option: " + tk.val);

        return new SclPlusOrMinusOperator(tk.val, kind, ref CreateAtomMetadata(tk, false));

    }

    /// <summary>
    /// Returns null for a missing token. Only _VAL and _VAR are accepted, and the node comes from
    /// SclEmit.Instance.ValOrVar for the chosen kind.
    /// </summary>
    SclValOrVar ToValOrVar(Token tk)
    {
        if(tk is null)
            return null;
        SclVanorbeZoum kind;

        if(tk.kind == Tokens._VAL)
            kind = SclVanorbeZoum.Val;
        else if (tk.kind == Tokens._VAR)
            kind = SclVanorbeZoum.Var;
        else 
            throw new InvalidOperationException("Unknown For Argument Option: " + tk.val);
        

        return SclEmit.Instance.ValOrVar(kind);
    }

    /// <summary>
    /// Returns null for a missing token. Only _IMPLICIT and _LAZY are accepted; any other kind
    /// throws.
    /// </summary>
    SclImplicitOrLazy ToImplicitOrLazy(Token tk){
        if(tk is null)
            return null;
        SclImplicitOrLazyEnum kind;
        if(tk.kind == Tokens._IMPLICIT)
            kind = SclImplicitOrLazyEnum.Implicit;
        else if(tk.kind == Tokens._LAZY)
            kind = SclImplicitOrLazyEnum.Lazy;
        else 
            throw new InvalidOperationException("Expected a ImplicitOrLazyEnum Token to match to, but get: " + tk.val);       
        return new SclImplicitOrLazy(kind, ref CreateAtomMetadata(tk, false));
    }

    /// <summary>
    /// Returns null for a missing token. Five modifier token kinds are accepted, each mapped to its
    /// SclModifierLocalEnum value; anything else throws.
    /// </summary>
    SclLocalModifierKeyword ToLocalModifierKeyword(Token tk)
    {
         if(tk is null)
            return null;
        SclModifierLocalEnum kind;
        if(tk.kind == Tokens._ABSTRACT)
            kind = SclModifierLocalEnum.Abstract;
        else if (tk.kind == Tokens._FINAL) 
            kind = SclModifierLocalEnum.Final;
        else if(tk.kind == Tokens._IMPLICIT)
            kind = SclModifierLocalEnum.Implicit;
        else if (tk.kind == Tokens._LAZY)
            kind = SclModifierLocalEnum.Lazy;  
        else if (tk.kind == Tokens._SEALED)
            kind = SclModifierLocalEnum.Sealed;
        else 
            throw new InvalidOperationException("Unknown For Argument Option: " + tk.val);

        return new SclLocalModifierKeyword(kind, ref CreateAtomMetadata(tk, false));

    }

    /// <summary>
    /// Interleaves the items with comma atoms built by ToComma.
    /// </summary>
    Sequence<T, SclComma> ToCommaSeq<T>(IList<T> items, IList<Token> commas) where T: class, IAst
        => ToKeywordSeq(items, commas,this.ToComma);

    /// <summary>
    /// Builds the sequence from the full range of both lists. Items go through unchanged via Nop,
    /// and each separator token is converted by func.
    /// </summary>
    Sequence<TItem, TSep> ToKeywordSeq<TItem, TSep>(IList<TItem> items, IList<Token> seps, Func<Token, TSep> func ) 
        where TItem : class, IAst 
        where TSep : Atom
        => items.ToSeq(0, Count(items), 
        seps, 0, Count(seps), 
        this.Nop, func);

     /// <summary>
     /// A null list counts as 0, so a missing items or separator list becomes an empty range
     /// instead of throwing.
     /// </summary>
     int Count<T>(IList<T> list) => list?.Count ?? 0;

    T Nop<T>(T x) => x;

    /// <summary>
    /// Returns null for a missing token, matching the other separator factories below.
    /// </summary>
    SclComma ToComma(Token tk)
    {
        if (tk is null)
            return null;
        return new SclComma(ref CreateAtomMetadata(tk, false));
    }

    SclVertical ToVertical(Token tk)
    {
        if (tk is null)
            return null;
        return new SclVertical(ref CreateAtomMetadata(tk, false));
    }
    
    SclWith ToWith(Token tk)
    {
        if (tk is null)
            return null;
        return new SclWith(ref CreateAtomMetadata(tk, false));
    }

    SclSemi ToSemi(Token tk)
    {
        if (tk is null)
            return null;
        // Only a semicolon token gives Semicolon; any other token reaching here is treated as a
        // parsed newline.
        var ter = (tk.kind == Tokens._SEMICOLON) ? Snowflake.SnowConvert.Scala.AST.Semi.Semicolon : Snowflake.SnowConvert.Scala.AST.Semi.NewLineParse;
        return new SclSemi(ter, ref CreateAtomMetadata(tk, false));
    }

    /// <summary>
    /// Annotations and modifiers are turned into sequences; the template definition itself is
    /// required.
    /// </summary>
    SclTopStatTmplDef CreateTopStatTmplDef(IList<SclAnnotation> ann, IList<SclModifier> mod, SclTmplDef tmpldf) 
        => new SclTopStatTmplDef(ann.ToSeq(), mod.ToSeq(), tmpldf);

    /// <summary>
    /// The case keyword is optional, so a null token gives an empty Option; the class keyword token
    /// must be present.
    /// </summary>
    SclTmplDefClassDef CreateTmplDefClassDef(Token cse, Token cls, SclClassDef clsdf) 
        => new SclTmplDefClassDef(cse is not null ? Option.New(ToAtom(cse, Keyword.Case)) : Option<SclKeyword>.Empty,
            ToAtom(cls, Keyword.Class), clsdf);

    /// <summary>
    /// Same shape as the class definition: the case keyword is optional and the object keyword is
    /// required.
    /// </summary>
    SclTmplDefObjectDef CreateTmplDefObjectDef(Token cse, Token obj, SclObjectDef clsdf)
        => new SclTmplDefObjectDef(cse is not null ? Option.New(ToAtom(cse, Keyword.Case)) : Option<SclKeyword>.Empty,
            ToAtom(obj, Keyword.Object), clsdf);

    SclObjectDef CreateObjectDef(SclIdent id, SclClassTemplateOpt classTemplateOpt)
        => new SclObjectDef(id, classTemplateOpt);

    /// <summary>
    /// The type parameters, access modifier and parameter clauses may be absent, so they are
    /// wrapped with Option.New, while the constructor annotations become a sequence.
    /// </summary>
    SclClassDef CreateClassDef(SclIdent id, SclTypeParamClause typ, IList<SclConstrAnnotation> annts, SclAccessModifier accs, SclClassParamClauses prms, SclClassTemplateOpt clsTmpl) 
        => new SclClassDef(id, Option.New(typ), annts.ToSeq(), Option.New(accs), Option.New(prms), clsTmpl);

    SclClassTemplateOptClassTemplate CreateClassTemplateOptClassTemplate(Token ext, SclClassTemplate clstmpl) 
        => new SclClassTemplateOptClassTemplate(ToAtom(ext, Keyword.Extends), clstmpl);

    /// <summary>
    /// The extends keyword may be absent before a template body; a null token gives an empty
    /// Option.
    /// </summary>
    SclClassTemplateOptTemplateBody CreateClassTemplateOptTemplateBody(Token extd, SclTemplateBody tmplbdy) 
        => new SclClassTemplateOptTemplateBody(extd is not null ? Option.New(ToAtom(extd, Keyword.Extends)) : Option<SclKeyword>.Empty, tmplbdy);

    /// <summary>
    /// Early definitions and the template body are optional; the class parents are required.
    /// </summary>
    SclClassTemplate CreateClassTemplate(SclEarlyDefs early, SclClassParents parents, SclTemplateBody tmpl) 
        => new SclClassTemplate(Option.New(early), parents, Option.New(tmpl));

    /// <summary>
    /// The parent constructor comes first, followed by the sequence of with-annotated types.
    /// </summary>
    SclClassParents CreateClassParents(SclConstr constr, IList<SclWithAnnotType> withAnnotTypes) 
        => new SclClassParents(constr, withAnnotTypes.ToSeq());

    SclConstr CreateConstr(SclAnnotType annot, IList<SclArgumentExprs> argExprs) 
        => new SclConstr(annot, argExprs.ToSeq());

    SclWithAnnotType CreateWithAnnotType(Token wt, SclAnnotType annot)
        => new SclWithAnnotType(ToAtom(wt, Keyword.With), annot);

    /// <summary>
    /// The first compound type starts the chain, and each following identifier and compound type
    /// pair extends it.
    /// </summary>
    SclInfixType CreateInfixType(SclCompoundType compoundType, IList<SclIdCompoundType> idCompoundTypes)
        => new SclInfixType(compoundType, idCompoundTypes.ToSeq());

    SclIdCompoundType CreateIdCompoundType(SclIdent id, SclCompoundType compoundType)
        => new SclIdCompoundType(id, compoundType);

    SclTypeInfixType CreateTypeInfixType(SclInfixType infixType, SclExistentialClause existentialClause)
        => new SclTypeInfixType(infixType, Option.New(existentialClause));

    /// <summary>
    /// Builds a path-type node from the path, its dot token and the type keyword token.
    /// </summary>
    SclSimpleTypePathType CreateSimpleTypePathType(SclPath path, Token dot, Token typ)
        => new SclSimpleTypePathType(path, ToAtom(dot, Punctuator.Dot), ToAtom(typ, Keyword.Type));

    SclSimpleTypeStableId CreateSimpleTypeStableId(SclStableId stbid)
        => new SclSimpleTypeStableId(stbid);

    SclSimpleTypeTypes CreateSimpleTypeTypes(Token lp, SclTypes typs, Token rp)
        => new SclSimpleTypeTypes(ToAtom(lp, Punctuator.Lpar), typs, ToAtom(rp, Punctuator.Rpar));

    /// <summary>
    /// Builds a bounded wildcard from the underscore token; the lower and upper bounds are each
    /// optional.
    /// </summary>
    SclSimpleTypeTypeBound CreateSimpleTypeTypeBound(Token und, SclLowerType lowerType, SclUpperType upperType)
        => new SclSimpleTypeTypeBound(ToAtom(und, Punctuator.Underscore), Option.New(lowerType), Option.New(upperType));

    SclSimpleTypeTypeArgs CreateSimpleTypeTypeArgs(SclSimpleType smpl, SclTypeArgs typArgs)
        => new SclSimpleTypeTypeArgs(smpl, typArgs);

    /// <summary>
    /// The number-sign token becomes a Numsign punctuator placed between the simple type and the
    /// identifier.
    /// </summary>
    SclSimpleTypeId CreateSimpleTypeId(SclSimpleType smpl, Token numSign, SclIdent id)
        => new SclSimpleTypeId(smpl, ToAtom(numSign, Punctuator.Numsign), id);
}
