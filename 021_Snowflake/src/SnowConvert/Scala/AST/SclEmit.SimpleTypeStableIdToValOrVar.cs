/*
 * Factory methods that build Scala syntax nodes and tokens. Each public builder fills in defaults
 * for its optional parts: a null node becomes an empty Option or Sequence, and the fixed
 * punctuation, keyword or operator tokens are created with the caller's comments. The finished
 * parts then go to an internal Create method, which only calls the node constructor. The token
 * factories at the bottom attach metadata from CreateEmitMetadata using the Scala language
 * services. The constructor wires the separator factories to those token factories through
 * Instance, and a few Create methods give a node NoLocation when it has no start token or no
 * content.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclEmit: Emit
{
    
    /// <summary>
    /// NewSeparator is reached through the type name, so each assignment is a static setting on
    /// that closed generic type, shared by all code that asks for a comma, semicolon, with,
    /// vertical bar or dot separator. The lambdas read Instance only when they are called, and each
    /// call returns a new token carrying a fresh, empty Comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private SclEmit()
    {
        SeparatorFactory<SclComma>.NewSeparator
            = () => Instance.Comma(new Comments());

        SeparatorFactory<SclSemi>.NewSeparator 
            = () => Instance.Semi(new Comments());
        
        SeparatorFactory<SclWith>.NewSeparator 
            = () => Instance.With(new Comments());

        SeparatorFactory<SclVertical>.NewSeparator 
            = () => Instance.Vertical(new Comments());

        SeparatorFactory<SclDot>.NewSeparator 
            = () => Instance.Dot(new Comments());
    }

    /// <summary>
    /// A stable id whose GetStart() is null has no first token to be placed by, so the node gets
    /// NoLocation; otherwise the location-free constructor is used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeStableId CreateSimpleTypeStableId(SclStableId stableId)
    {
        return stableId.GetStart() == null ?
            new SclSimpleTypeStableId(stableId, ref NoLocation) :
            new SclSimpleTypeStableId(stableId);
    }
    
    /// <summary>
    /// A null typeArgs becomes a fresh Instance.TypeArgs(), so the node built here has an args
    /// part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypeTypeArgs SimpleTypeTypeArgs(SclSimpleType sympleType,SclTypeArgs typeArgs=null)
     => CreateSimpleTypeTypeArgs(sympleType,typeArgs??Instance.TypeArgs());
    
    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeTypeArgs CreateSimpleTypeTypeArgs(SclSimpleType sympleType, SclTypeArgs typeArgs) 
     => new SclSimpleTypeTypeArgs(sympleType,typeArgs);
    
    /// <summary>
    /// Only the bounds are optional; the leading underscore is built here and carries the given
    /// comments. Passing null works because the node converts implicitly to its Option wrapper in
    /// the ?? expression, so a missing lowerType or upperType becomes Option.Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypeTypeBound SimpleTypeTypeBound(SclLowerType lowerType=null,SclUpperType upperType=null,Comments comments=default)
     => CreateSimpleTypeTypeBound(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore,comments),lowerType??Option<SclLowerType>.Empty,upperType??Option<SclUpperType>.Empty);
    
    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeTypeBound CreateSimpleTypeTypeBound(SclPunctuator underscore, Option<SclLowerType> lowerType, Option<SclUpperType> upperType) 
     => new SclSimpleTypeTypeBound(underscore,lowerType,upperType);
    
    /// <summary>
    /// The same comments value is given to both the opening and the closing parenthesis; a null
    /// types becomes Instance.Types().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypeTypes SimpleTypeTypes(SclTypes types =null,Comments comments=default)
     => CreateSimpleTypeTypes(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar,comments),types??Instance.Types(),Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar,comments));
    
    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeTypes CreateSimpleTypeTypes(SclPunctuator lpar, SclTypes types, SclPunctuator rpar) 
     => new SclSimpleTypeTypes(lpar,types,rpar);
    
    /// <summary>
    /// Every part except id is optional: a null clause or bound becomes Option.Empty and a null
    /// view or colon list becomes Sequence.Empty, so the node built here gets empty wrappers
    /// instead of null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeParamId TypeParamId(SclIdent id,SclTypeParamClause typeParamClause=null,SclLowerType lowerType=null,SclUpperType upperType=null,Sequence<SclViewType> viewTypes=null,Sequence<SclColonType> colonTypes=null)
     => CreateTypeParamId(id,typeParamClause??Option<SclTypeParamClause>.Empty,lowerType??Option<SclLowerType>.Empty,upperType??Option<SclUpperType>.Empty,viewTypes??Sequence<SclViewType>.Empty,colonTypes??Sequence<SclColonType>.Empty);
    
    [ExcludeFromCodeCoverage]
    internal SclTypeParamId CreateTypeParamId(SclIdent id, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes) 
     => new SclTypeParamId(id,typeParamClause,lowerType,upperType,viewTypes,colonTypes);
    
    /// <summary>
    /// Same defaults as TypeParamId, but the name is an underscore token created with the given
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeParamUnderscore TypeParamUnderscore(SclTypeParamClause typeParamClause=null,SclLowerType lowerType=null,SclUpperType upperType=null,Sequence<SclViewType> viewTypes=null,Sequence<SclColonType> colonTypes=null,Comments comments=default)
     => CreateTypeParamUnderscore(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore,comments),typeParamClause??Option<SclTypeParamClause>.Empty,lowerType??Option<SclLowerType>.Empty,upperType??Option<SclUpperType>.Empty,viewTypes??Sequence<SclViewType>.Empty,colonTypes??Sequence<SclColonType>.Empty);
    
    [ExcludeFromCodeCoverage]
    internal SclTypeParamUnderscore CreateTypeParamUnderscore(SclPunctuator underscore, Option<SclTypeParamClause> typeParamClause, Option<SclLowerType> lowerType, Option<SclUpperType> upperType, Sequence<SclViewType> viewTypes, Sequence<SclColonType> colonTypes) 
     => new SclTypeParamUnderscore(underscore,typeParamClause,lowerType,upperType,viewTypes,colonTypes);
    
    /// <summary>
    /// Builds a function type such as (Int) =&gt; String, with the right arrow operator created
    /// between the argument types and the result type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeFunctionArgTypes TypeFunctionArgTypes(SclFunctionArgTypes functionArgTypes,SclType type,Comments comments=default)
     => CreateTypeFunctionArgTypes(functionArgTypes,Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow,comments),type);
    
    [ExcludeFromCodeCoverage]
    internal SclTypeFunctionArgTypes CreateTypeFunctionArgTypes(SclFunctionArgTypes functionArgTypes, SclOperator rightArrow, SclType type) 
     => new SclTypeFunctionArgTypes(functionArgTypes,rightArrow,type);
    
    /// <summary>
    /// A null existentialClause leaves the infix type without an existential part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeInfixType TypeInfixType(SclInfixType infixType,SclExistentialClause existentialClause=null)
     => CreateTypeInfixType(infixType,existentialClause??Option<SclExistentialClause>.Empty);
    
    [ExcludeFromCodeCoverage]
    internal SclTypeInfixType CreateTypeInfixType(SclInfixType infixType, Option<SclExistentialClause> existentialClause) 
     => new SclTypeInfixType(infixType,existentialClause);
    
    /// <summary>
    /// Builds a by-name parameter type, an arrow followed by the type, and the arrow takes the
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclParamTypeLambda ParamTypeLambda(SclType type,Comments comments=default)
     => CreateParamTypeLambda(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow,comments),type);
    
    [ExcludeFromCodeCoverage]
    internal SclParamTypeLambda CreateParamTypeLambda(SclOperator rightArrow, SclType type) 
     => new SclParamTypeLambda(rightArrow,type);
    
    [ExcludeFromCodeCoverage]
    public SclParamTypeType ParamTypeType(SclType type)
     => CreateParamTypeType(type);
    
    [ExcludeFromCodeCoverage]
    internal SclParamTypeType CreateParamTypeType(SclType type) 
     => new SclParamTypeType(type);
    
    /// <summary>
    /// Builds a repeated parameter type such as String*, using the Multiply operator token after
    /// the type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclParamTypeTypeAsterix ParamTypeTypeAsterix(SclType type,Comments comments=default)
     => CreateParamTypeTypeAsterix(type,Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Multiply,comments));
    
    [ExcludeFromCodeCoverage]
    internal SclParamTypeTypeAsterix CreateParamTypeTypeAsterix(SclType type, SclOperator multiply) 
     => new SclParamTypeTypeAsterix(type,multiply);
    
    /// <summary>
    /// Builds the default-value tail of a parameter, an assign token followed by the expression,
    /// which Param takes as its optional expr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclAssignExpr AssignExpr(SclExpr expr,Comments comments=default)
     => CreateAssignExpr(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Assign,comments),expr);
    
    [ExcludeFromCodeCoverage]
    internal SclAssignExpr CreateAssignExpr(SclOperator assign, SclExpr expr) 
     => new SclAssignExpr(assign,expr);
    
    /// <summary>
    /// The colon token gets the comments; Param uses this node for its optional type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclColonParamType ColonParamType(SclParamType paramType,Comments comments=default)
     => CreateColonParamType(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon,comments),paramType);
    
    [ExcludeFromCodeCoverage]
    internal SclColonParamType CreateColonParamType(SclPunctuator colon, SclParamType paramType) 
     => new SclColonParamType(colon,paramType);
    
    /// <summary>
    /// A null list becomes an empty comma-separated sequence, and both brackets share the given
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunTypeParamClause FunTypeParamClause(Sequence<SclTypeParam,SclComma> typeParams =null,Comments comments=default)
     => CreateFunTypeParamClause(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbracket,comments),typeParams??Sequence<SclTypeParam,SclComma>.Empty,Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbracket,comments));
    
    [ExcludeFromCodeCoverage]
    internal SclFunTypeParamClause CreateFunTypeParamClause(SclPunctuator lbracket, Sequence<SclTypeParam, SclComma> typeParams, SclPunctuator rbracket) 
     => new SclFunTypeParamClause(lbracket,typeParams,rbracket);
    
    /// <summary>
    /// Tokens are made in source order: left parenthesis, implicit keyword, optional params, right
    /// parenthesis, each token with the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclImplicitParams ImplicitParams(SclParams @params=null,Comments comments=default)
     => CreateImplicitParams(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar,comments),Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Implicit,comments),@params??Option<SclParams>.Empty,Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar,comments));
    
    [ExcludeFromCodeCoverage]
    internal SclImplicitParams CreateImplicitParams(SclPunctuator lpar, SclKeyword @implicit, Option<SclParams> @params, SclPunctuator rpar) 
     => new SclImplicitParams(lpar,@implicit,@params,rpar);
    
    /// <summary>
    /// The argument order differs from CreateParam, which takes annotations first; null
    /// annotations, type or default become empty wrappers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclParam Param(SclIdent id,Sequence<SclAnnotation> annotations=null,SclColonParamType paramType=null,SclAssignExpr expr=null)
     => CreateParam(annotations??Sequence<SclAnnotation>.Empty,id,paramType??Option<SclColonParamType>.Empty,expr??Option<SclAssignExpr>.Empty);
    
    [ExcludeFromCodeCoverage]
    internal SclParam CreateParam(Sequence<SclAnnotation> annotations, SclIdent id, Option<SclColonParamType> paramType, Option<SclAssignExpr> expr) 
     => new SclParam(annotations,id,paramType,expr);
    
    /// <summary>
    /// With params null, the clause holds only the two parentheses and an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclParamClause ParamClause(SclParams @params=null,Comments comments=default)
     => CreateParamClause(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar,comments),@params??Option<SclParams>.Empty,Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar,comments));
    
    [ExcludeFromCodeCoverage]
    internal SclParamClause CreateParamClause(SclPunctuator lpar, Option<SclParams> @params, SclPunctuator rpar) 
     => new SclParamClause(lpar,@params,rpar);
    
    [ExcludeFromCodeCoverage]
    public SclParamClauses ParamClauses(Sequence<SclParamClause> paramClause=null,SclImplicitParams implicitParams=null)
     => CreateParamClauses(paramClause??Sequence<SclParamClause>.Empty,implicitParams??Option<SclImplicitParams>.Empty);
    
    /// <summary>
    /// With no clause and no implicit list the node has nothing to be located by, so it is built
    /// with NoLocation; for example, ParamClauses() with no arguments takes this branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclParamClauses CreateParamClauses(Sequence<SclParamClause> paramClause, Option<SclImplicitParams> implicitParams) 
     => paramClause.IsEmpty && !implicitParams.HasValue?
        new SclParamClauses(paramClause,implicitParams,ref NoLocation):
        new SclParamClauses(paramClause,implicitParams);
    
    /// <summary>
    /// ?? binds tighter than ?:, so the test is (newLine ?? paramsNewLineDefaultValue): an explicit
    /// true or false wins, and null falls back to that default. When the result is true, a NewLine
    /// punctuator with the comments is added, else Option.Empty; for example, Params(newLine:
    /// false) adds none whatever the default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclParams Params(Sequence<SclParam,SclComma> @params=null,bool? newLine=null,Comments comments=default)
     => CreateParams(@params??Sequence<SclParam,SclComma>.Empty,newLine??paramsNewLineDefaultValue?Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.NewLine,comments):Option<SclPunctuator>.Empty);
    
    /// <summary>
    /// Empty params with no newline token get NoLocation, matching CreateParamClauses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclParams CreateParams(Sequence<SclParam, SclComma> @params, Option<SclPunctuator> newLine) 
     => @params.IsEmpty && @params.IsEmpty && !newLine.HasValue?
        new SclParams(@params,newLine,ref NoLocation):
        new SclParams(@params,newLine);
    
    /// <summary>
    /// Builds a Comments set from up to four comment lists by position; null lists are passed on to
    /// Add as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        => new Comments().Add(above, left, right, below);
    
    /// <summary>
    /// Same as the overload above, but atomText is also handed to Add.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(
            string atomText,
            Sequence<IComment> above = null,
            Sequence<IComment> left = null,
            Sequence<IComment> right = null,
            Sequence<IComment> below = null)
        => new Comments().Add(atomText, above, left, right, below);
    
    /// <summary>
    /// Every token factory from here on follows one pattern: metadata for the Scala language
    /// services and the given comments comes from CreateEmitMetadata and is passed by reference
    /// into the token constructor, and the out variable md is not read afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclKeyword Keyword(Keyword kind, Comments comments = default)
        => new SclKeyword(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclWith With(Comments comments = default)
        => new SclWith(ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclComma Comma(Comments comments = default)
        => new SclComma(ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclDot Dot(Comments comments = default)
        => new SclDot(ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclPunctuator Punctuator(Punctuator kind, Comments comments = default)
        => new SclPunctuator(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclSemi Semi(Comments comments = default)
        => new SclSemi(ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    /// <summary>
    /// Unlike the overload above, this one sets the semicolon's kind explicitly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSemi Semi(Semi kind, Comments comments = default)
        => new SclSemi(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclVertical Vertical(Comments comments = default)
        => new SclVertical(ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclIdent Ident(string value, Comments comments = default)
        => new SclIdent(value, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclImplicitOrLazy ImplicitOrLazy(SclImplicitOrLazyEnum kind, Comments comments = default)
        => new SclImplicitOrLazy(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    /// <summary>
    /// Three overloads build a literal: from text with a kind, from a kind alone, or from an
    /// existing LiteralValue.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclLiteralValue LiteralValue(string text, LiteralKind kind, Comments comments = default)
        => new SclLiteralValue(text,kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclLiteralValue LiteralValue(LiteralKind kind, Comments comments = default)
        => new SclLiteralValue(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclLiteralValue LiteralValue(LiteralValue value, Comments comments = default)
        => new SclLiteralValue(value, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclLocalModifierKeyword LocalModifierKeyword(SclModifierLocalEnum kind, Comments comments = default)
        => new SclLocalModifierKeyword(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclOperator Operator(Operator kind, Comments comments = default)
        => new SclOperator(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclPlusOrMinusOperator PlusOrMinusOperator(SclPlusOrMinus kind, Comments comments = default)
        => new SclPlusOrMinusOperator(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
    
    [ExcludeFromCodeCoverage]
    public SclValOrVar ValOrVar(SclVanorbeZoum kind, Comments comments = default)
        => new SclValOrVar(kind, ref CreateEmitMetadata(SclLanguageServices.Instance, comments, out var md));
}
