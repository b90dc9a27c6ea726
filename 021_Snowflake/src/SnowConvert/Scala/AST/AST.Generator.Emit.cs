/*
 * Builds Scala syntax-tree nodes for paths, identifier lists, class parameters and type
 * constructs. Each public builder makes the keyword, punctuator or operator tokens its construct
 * needs through Instance, handing the same comments value to each of those tokens. It turns null
 * optional arguments into empty sequences or options and passes everything to an internal Create
 * method that calls the node constructor. For nodes made only of lists or optional parts, the
 * Create method checks whether every part is empty and then calls a constructor overload that
 * takes a default LocationInfo by reference. Some builders fill a required child by calling
 * another public builder on Instance, such as ClassParams, Refinement, Types, Path or StableId.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using LocationInfo = Zenletia.Common.AST.LocationInfo;
namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclEmit : Emit
{
    /// <summary>
    /// Produces super, an optional class qualifier, a dot and then the identifier, in that order.
    /// The comments value goes on both the Super keyword and the Dot punctuator. For example,
    /// passing only an identifier x gives super . x with an empty qualifier option, and adding a
    /// ClassQualifier for T gives super [T] . x.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPath1SuperId Path1SuperId(SclIdent id, SclClassQualifier? classQualifier = null, Comments comments = default)
    {
        return CreatePath1SuperId(Instance.Keyword(AST.Keyword.Super, comments), classQualifier ?? Option<SclClassQualifier>.Empty, Instance.Punctuator(AST.Punctuator.Dot, comments), id);
    }

    /// <summary>
    /// Takes tokens that are already built and fills in no defaults, so the caller decides the
    /// keyword, the dot and any comments on them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclPath1SuperId CreatePath1SuperId(SclKeyword super, Option<SclClassQualifier> classQualifier, SclPunctuator dot, SclIdent id)
    {
        return new SclPath1SuperId(super, classQualifier, dot, id);
    }

    /// <summary>
    /// Produces a path element holding only the This keyword, which carries the given comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPath1This Path1This(Comments comments = default)
    {
        return CreatePath1This(Instance.Keyword(AST.Keyword.This, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclPath1This CreatePath1This(SclKeyword @this)
    {
        return new SclPath1This(@this);
    }

    /// <summary>
    /// A null argument becomes an empty dot-separated sequence, which leads CreatePath into its
    /// empty branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPath Path(Sequence<SclPath1, SclDot>? paths = null)
    {
        return CreatePath(paths ?? Sequence<SclPath1, SclDot>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclPath CreatePath(Sequence<SclPath1, SclDot> paths)
    {
        // An empty sequence gets the constructor overload that receives a default LocationInfo by
        // reference. A sequence with at least one element uses the overload without a location.
        if (paths.IsEmpty && paths.IsEmpty)
        {
            var location = default(LocationInfo);
            return new SclPath(paths, ref location);
        }
        return new SclPath(paths);
    }

    /// <summary>
    /// Wraps the identifier in Lbracket and Rbracket punctuators that share one comments value,
    /// giving the [id] part used by Path1SuperId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassQualifier ClassQualifier(SclIdent id, Comments comments = default)
    {
        return CreateClassQualifier(Instance.Punctuator(AST.Punctuator.Lbracket, comments), id, Instance.Punctuator(AST.Punctuator.Rbracket, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclClassQualifier CreateClassQualifier(SclPunctuator lbracket, SclIdent id, SclPunctuator rbracket)
    {
        return new SclClassQualifier(lbracket, id, rbracket);
    }

    /// <summary>
    /// Builds a comma-separated identifier list; a null argument becomes an empty list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclIds Ids(Sequence<SclIdent, SclComma>? ids = null)
    {
        return CreateIds(ids ?? Sequence<SclIdent, SclComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclIds CreateIds(Sequence<SclIdent, SclComma> ids)
    {
        // Same rule as CreatePath: an empty list takes the default-location overload, a non-empty
        // one the plain overload.
        if (ids.IsEmpty && ids.IsEmpty)
        {
            var location = default(LocationInfo);
            return new SclIds(ids, ref location);
        }
        return new SclIds(ids);
    }

    /// <summary>
    /// Builds a dot-separated qualified identifier from plain identifiers rather than path
    /// elements; null becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclQualId QualId(Sequence<SclIdent, SclDot>? ids = null)
    {
        return CreateQualId(ids ?? Sequence<SclIdent, SclDot>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclQualId CreateQualId(Sequence<SclIdent, SclDot> ids)
    {
        // An empty identifier sequence gets the default LocationInfo; any other goes to the plain
        // constructor.
        if (ids.IsEmpty && ids.IsEmpty)
        {
            var location = default(LocationInfo);
            return new SclQualId(ids, ref location);
        }
        return new SclQualId(ids);
    }

    /// <summary>
    /// Builds the same dot-separated Path1 shape as Path but as a stable identifier node; null
    /// becomes empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclStableId StableId(Sequence<SclPath1, SclDot>? paths = null)
    {
        return CreateStableId(paths ?? Sequence<SclPath1, SclDot>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclStableId CreateStableId(Sequence<SclPath1, SclDot> paths)
    {
        // The empty case passes a default LocationInfo by reference, matching CreatePath.
        if (paths.IsEmpty && paths.IsEmpty)
        {
            var location = default(LocationInfo);
            return new SclStableId(paths, ref location);
        }
        return new SclStableId(paths);
    }

    /// <summary>
    /// Only the identifier and parameter type are required. The node stores annotations, modifiers,
    /// optional val or var, identifier, a generated Colon, parameter type and optional default
    /// assignment, in that order. For example, ClassParam(x, T) yields x : T with empty annotation
    /// and modifier lists and no val, var or default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassParam ClassParam(SclIdent id, SclParamType paramType, Sequence<SclAnnotation>? annotation = null, Sequence<SclModifier>? modifier = null, SclValOrVar? valOrVar = null, SclAssignExpr? assignExpr = null, Comments comments = default)
    {
        return CreateClassParam(annotation ?? Sequence<SclAnnotation>.Empty, modifier ?? Sequence<SclModifier>.Empty, valOrVar ?? Option<SclValOrVar>.Empty, id, Instance.Punctuator(AST.Punctuator.Colon, comments), paramType, assignExpr ?? Option<SclAssignExpr>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclClassParam CreateClassParam(Sequence<SclAnnotation> annotation, Sequence<SclModifier> modifier, Option<SclValOrVar> valOrVar, SclIdent id, SclPunctuator colon, SclParamType paramType, Option<SclAssignExpr> assignExpr)
    {
        return new SclClassParam(annotation, modifier, valOrVar, id, colon, paramType, assignExpr);
    }

    /// <summary>
    /// Surrounds optional class parameters with Lpar and Rpar. A null argument leaves the option
    /// empty, so the result is just ( ).
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassParamClause ClassParamClause(SclClassParams? classParams = null, Comments comments = default)
    {
        return CreateClassParamClause(Instance.Punctuator(AST.Punctuator.Lpar, comments), classParams ?? Option<SclClassParams>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclClassParamClause CreateClassParamClause(SclPunctuator lpar, Option<SclClassParams> classParams, SclPunctuator rpar)
    {
        return new SclClassParamClause(lpar, classParams, rpar);
    }

    /// <summary>
    /// Combines zero or more parameter clauses with an optional implicit parameter clause; nulls
    /// become an empty sequence and an empty option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassParamClauses ClassParamClauses(Sequence<SclClassParamClause>? classParamClause = null, SclImplicitClassParams? implicitClassParams = null)
    {
        return CreateClassParamClauses(classParamClause ?? Sequence<SclClassParamClause>.Empty, implicitClassParams ?? Option<SclImplicitClassParams>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclClassParamClauses CreateClassParamClauses(Sequence<SclClassParamClause> classParamClause, Option<SclImplicitClassParams> implicitClassParams)
    {
        // The default location is used only when there are no clauses and no implicit parameters.
        // Either one being present selects the plain constructor.
        if (classParamClause.IsEmpty && !implicitClassParams.HasValue)
        {
            var location = default(LocationInfo);
            return new SclClassParamClauses(classParamClause, implicitClassParams, ref location);
        }
        return new SclClassParamClauses(classParamClause, implicitClassParams);
    }

    /// <summary>
    /// A null newLine falls back to classParamsNewLineDefaultValue. True adds a NewLine punctuator
    /// carrying the comments, and false leaves the option empty, so passing false omits the token
    /// whatever the default is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassParams ClassParams(Sequence<SclClassParam, SclComma>? classParamSeq = null, bool? newLine = null, Comments comments = default)
    {
        return CreateClassParams(
            classParamSeq ?? Sequence<SclClassParam, SclComma>.Empty,
            (newLine ?? classParamsNewLineDefaultValue) ? Instance.Punctuator(AST.Punctuator.NewLine, comments) : Option<SclPunctuator>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclClassParams CreateClassParams(Sequence<SclClassParam, SclComma> classParamSeq, Option<SclPunctuator> newLine)
    {
        // The default-location branch needs both an empty parameter sequence and no NewLine token.
        // If the default turns NewLine on, a bare ClassParams() call takes the plain overload.
        if (classParamSeq.IsEmpty && classParamSeq.IsEmpty && !newLine.HasValue)
        {
            var location = default(LocationInfo);
            return new SclClassParams(classParamSeq, newLine, ref location);
        }
        return new SclClassParams(classParamSeq, newLine);
    }

    /// <summary>
    /// Tokens are made in source order: Lpar, Implicit keyword, parameters, Rpar, all with the same
    /// comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclImplicitClassParams ImplicitClassParams(SclClassParams? classParams = null, Comments comments = default)
    {
        var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
        var implicitWord = Instance.Keyword(AST.Keyword.Implicit, comments);
        // The node requires a ClassParams value rather than an option, so a null argument is
        // replaced by a full ClassParams() node, which also applies the newline default.
        var classParamsSafeOption = classParams ?? Instance.ClassParams();
        var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);
        return CreateImplicitClassParams(lpar, implicitWord, classParamsSafeOption, rpar);
    }

    [ExcludeFromCodeCoverage]
    internal SclImplicitClassParams CreateImplicitClassParams(SclPunctuator lpar, SclKeyword @implicit, SclClassParams classParams, SclPunctuator rpar)
    {
        return new SclImplicitClassParams(lpar, @implicit, classParams, rpar);
    }

    /// <summary>
    /// Takes with-separated annotated types plus an optional refinement; nulls become an empty
    /// sequence and an empty option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclCompoundTypeAnnotType CompoundTypeAnnotType(Sequence<SclAnnotType, SclWith>? annotTypes = null, SclRefinement? refinement = null)
    {
        return CreateCompoundTypeAnnotType(annotTypes ?? Sequence<SclAnnotType, SclWith>.Empty, refinement ?? Option<SclRefinement>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclCompoundTypeAnnotType CreateCompoundTypeAnnotType(Sequence<SclAnnotType, SclWith> annotTypes, Option<SclRefinement> refinement)
    {
        // Only an empty type sequence with no refinement gets the default LocationInfo; anything
        // else uses the plain constructor.
        if (annotTypes.IsEmpty && annotTypes.IsEmpty && !refinement.HasValue)
        {
            var location = default(LocationInfo);
            return new SclCompoundTypeAnnotType(annotTypes, refinement, ref location);
        }
        return new SclCompoundTypeAnnotType(annotTypes, refinement);
    }

    /// <summary>
    /// The node requires a refinement, so null is replaced by Refinement(), which yields braces
    /// with no statements inside.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclCompoundTypeRefinement CompoundTypeRefinement(SclRefinement? refinement = null)
    {
        var safeRefineOption = refinement ?? Instance.Refinement();
        return CreateCompoundTypeRefinement(safeRefineOption);
    }

    [ExcludeFromCodeCoverage]
    internal SclCompoundTypeRefinement CreateCompoundTypeRefinement(SclRefinement refinement)
    {
        return new SclCompoundTypeRefinement(refinement);
    }

    /// <summary>
    /// Puts the Type keyword before the type declaration inside an existential clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclExistentialDclType ExistentialDclType(SclTypeDcl typeDcl, Comments comments = default)
    {
        return CreateExistentialDclType(Instance.Keyword(AST.Keyword.Type, comments), typeDcl);
    }

    [ExcludeFromCodeCoverage]
    internal SclExistentialDclType CreateExistentialDclType(SclKeyword type, SclTypeDcl typeDcl)
    {
        return new SclExistentialDclType(type, typeDcl);
    }

    /// <summary>
    /// Puts the Val keyword before the value declaration, the val counterpart of
    /// ExistentialDclType.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclExistentialDclVal ExistentialDclVal(SclValDcl valDcl, Comments comments = default)
    {
        return CreateExistentialDclVal(Instance.Keyword(AST.Keyword.Val, comments), valDcl);
    }

    [ExcludeFromCodeCoverage]
    internal SclExistentialDclVal CreateExistentialDclVal(SclKeyword val, SclValDcl valDcl)
    {
        return new SclExistentialDclVal(val, valDcl);
    }

    /// <summary>
    /// Wraps an infix type as function argument types without adding any tokens, which is why it
    /// takes no comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunctionArgTypesInfixType FunctionArgTypesInfixType(SclInfixType infixType)
    {
        return CreateFunctionArgTypesInfixType(infixType);
    }

    [ExcludeFromCodeCoverage]
    internal SclFunctionArgTypesInfixType CreateFunctionArgTypesInfixType(SclInfixType infixType)
    {
        return new SclFunctionArgTypesInfixType(infixType);
    }

    /// <summary>
    /// Surrounds comma-separated parameter types with parentheses. Because the parentheses are
    /// always present, an empty list still gives ( ), and the Create method has no empty-location
    /// branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunctionArgTypesParamTypes FunctionArgTypesParamTypes(Sequence<SclParamType, SclComma>? paramTypes = null, Comments comments = default)
    {
        return CreateFunctionArgTypesParamTypes(Instance.Punctuator(AST.Punctuator.Lpar, comments), paramTypes ?? Sequence<SclParamType, SclComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclFunctionArgTypesParamTypes CreateFunctionArgTypesParamTypes(SclPunctuator lpar, Sequence<SclParamType, SclComma> paramTypes, SclPunctuator rpar)
    {
        return new SclFunctionArgTypesParamTypes(lpar, paramTypes, rpar);
    }

    /// <summary>
    /// Wraps a declaration as a refinement statement without extra tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclRefineStatDcl RefineStatDcl(SclDcl dcl)
    {
        return CreateRefineStatDcl(dcl);
    }

    [ExcludeFromCodeCoverage]
    internal SclRefineStatDcl CreateRefineStatDcl(SclDcl dcl)
    {
        return new SclRefineStatDcl(dcl);
    }

    /// <summary>
    /// Adds the Type keyword, carrying the comments, in front of a type definition used as a
    /// refinement statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclRefineStatType RefineStatType(SclTypeDef typeDef, Comments comments = default)
    {
        return CreateRefineStatType(Instance.Keyword(AST.Keyword.Type, comments), typeDef);
    }

    [ExcludeFromCodeCoverage]
    internal SclRefineStatType CreateRefineStatType(SclKeyword type, SclTypeDef typeDef)
    {
        return new SclRefineStatType(type, typeDef);
    }

    /// <summary>
    /// Pairs a simple type with the annotations that follow it; null annotations become an empty
    /// sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclAnnotType AnnotType(SclSimpleType sympleType, Sequence<SclAnnotation>? annotation = null)
    {
        return CreateAnnotType(sympleType, annotation ?? Sequence<SclAnnotation>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclAnnotType CreateAnnotType(SclSimpleType sympleType, Sequence<SclAnnotation> annotation)
    {
        return new SclAnnotType(sympleType, annotation);
    }

    /// <summary>
    /// Produces a Colon followed by a type. SelfTypeId uses it as its optional type annotation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclColonType ColonType(SclType type, Comments comments = default)
    {
        return CreateColonType(Instance.Punctuator(AST.Punctuator.Colon, comments), type);
    }

    [ExcludeFromCodeCoverage]
    internal SclColonType CreateColonType(SclPunctuator colon, SclType type)
    {
        return new SclColonType(colon, type);
    }

    /// <summary>
    /// Produces forSome, then braces around semicolon-separated existential declarations. One
    /// comments value is attached to all three generated tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclExistentialClause ExistentialClause(Sequence<SclExistentialDcl, SclSemi>? existentialDcl = null, Comments comments = default)
    {
        return CreateExistentialClause(
            Instance.Keyword(AST.Keyword.ForSome, comments),
            Instance.Punctuator(AST.Punctuator.Lbrace, comments),
            existentialDcl ?? Sequence<SclExistentialDcl, SclSemi>.Empty,
            Instance.Punctuator(AST.Punctuator.Rbrace, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclExistentialClause CreateExistentialClause(SclKeyword forSome, SclPunctuator lbrace, Sequence<SclExistentialDcl, SclSemi> existentialDcl, SclPunctuator rbrace)
    {
        return new SclExistentialClause(forSome, lbrace, existentialDcl, rbrace);
    }

    /// <summary>
    /// Pairs an infix identifier with the compound type to its right. InfixType stores a sequence
    /// of these pairs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclIdCompoundType IdCompoundType(SclIdent id, SclCompoundType compoundType)
    {
        return CreateIdCompoundType(id, compoundType);
    }

    [ExcludeFromCodeCoverage]
    internal SclIdCompoundType CreateIdCompoundType(SclIdent id, SclCompoundType compoundType)
    {
        return new SclIdCompoundType(id, compoundType);
    }

    /// <summary>
    /// Holds a first compound type followed by zero or more identifier and compound-type pairs.
    /// With a null or empty sequence it holds only the first type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclInfixType InfixType(SclCompoundType compoundType, Sequence<SclIdCompoundType>? idCompoundType = null)
    {
        return CreateInfixType(compoundType, idCompoundType ?? Sequence<SclIdCompoundType>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclInfixType CreateInfixType(SclCompoundType compoundType, Sequence<SclIdCompoundType> idCompoundType)
    {
        return new SclInfixType(compoundType, idCompoundType);
    }

    /// <summary>
    /// Places the LowerType operator before the bound type; UpperType and ViewType follow the same
    /// pattern with their own operators.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclLowerType LowerType(SclType type, Comments comments = default)
    {
        return CreateLowerType(Instance.Operator(AST.Operator.LowerType, comments), type);
    }

    [ExcludeFromCodeCoverage]
    internal SclLowerType CreateLowerType(SclOperator lowerType, SclType type)
    {
        return new SclLowerType(lowerType, type);
    }

    /// <summary>
    /// Surrounds semicolon-separated refinement statements with braces. A null list gives an empty
    /// pair of braces, the value CompoundTypeRefinement uses when none is given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclRefinement Refinement(Sequence<SclRefineStat, SclSemi>? refineStats = null, Comments comments = default)
    {
        return CreateRefinement(Instance.Punctuator(AST.Punctuator.Lbrace, comments), refineStats ?? Sequence<SclRefineStat, SclSemi>.Empty, Instance.Punctuator(AST.Punctuator.Rbrace, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclRefinement CreateRefinement(SclPunctuator lbrace, Sequence<SclRefineStat, SclSemi> refineStats, SclPunctuator rbrace)
    {
        return new SclRefinement(lbrace, refineStats, rbrace);
    }

    /// <summary>
    /// The brackets are always generated. A null argument becomes Types(), an empty Types node
    /// built through the default-location branch of CreateTypes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeArgs TypeArgs(SclTypes? types = null, Comments comments = default)
    {
        return CreateTypeArgs(Instance.Punctuator(AST.Punctuator.Lbracket, comments), types ?? Instance.Types(), Instance.Punctuator(AST.Punctuator.Rbracket, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclTypeArgs CreateTypeArgs(SclPunctuator lbracket, SclTypes types, SclPunctuator rbracket)
    {
        return new SclTypeArgs(lbracket, types, rbracket);
    }

    /// <summary>
    /// Surrounds comma-separated variant type parameters with brackets; null becomes an empty list,
    /// giving [ ].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeParamClause TypeParamClause(Sequence<SclVariantTypeParam, SclComma>? variantTypeSeq = null, Comments comments = default)
    {
        return CreateTypeParamClause(Instance.Punctuator(AST.Punctuator.Lbracket, comments), variantTypeSeq ?? Sequence<SclVariantTypeParam, SclComma>.Empty, Instance.Punctuator(AST.Punctuator.Rbracket, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclTypeParamClause CreateTypeParamClause(SclPunctuator lbracket, Sequence<SclVariantTypeParam, SclComma> variantTypeSeq, SclPunctuator rbracket)
    {
        return new SclTypeParamClause(lbracket, variantTypeSeq, rbracket);
    }

    /// <summary>
    /// Builds a comma-separated type list; null becomes empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypes Types(Sequence<SclType, SclComma>? types = null)
    {
        return CreateTypes(types ?? Sequence<SclType, SclComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SclTypes CreateTypes(Sequence<SclType, SclComma> types)
    {
        // As in the other list nodes, only an empty sequence gets the default LocationInfo passed
        // by reference.
        if (types.IsEmpty && types.IsEmpty)
        {
            var location = default(LocationInfo);
            return new SclTypes(types, ref location);
        }
        return new SclTypes(types);
    }

    /// <summary>
    /// Places the UpperType operator before the bound type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclUpperType UpperType(SclType type, Comments comments = default)
    {
        return CreateUpperType(Instance.Operator(AST.Operator.UpperType, comments), type);
    }

    [ExcludeFromCodeCoverage]
    internal SclUpperType CreateUpperType(SclOperator upperType, SclType type)
    {
        return new SclUpperType(upperType, type);
    }

    /// <summary>
    /// The type parameter comes first in the parameter list because C# requires required parameters
    /// before optional ones. The node stores annotations, the optional plus or minus operator, and
    /// then the type parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclVariantTypeParam VariantTypeParam(SclTypeParam typeParam, Sequence<SclAnnotation>? annotations = null, SclPlusOrMinusOperator? plusOrMinus = null)
    {
        return CreateVariantTypeParam(annotations ?? Sequence<SclAnnotation>.Empty, plusOrMinus ?? Option<SclPlusOrMinusOperator>.Empty, typeParam);
    }

    [ExcludeFromCodeCoverage]
    internal SclVariantTypeParam CreateVariantTypeParam(Sequence<SclAnnotation> annotations, Option<SclPlusOrMinusOperator> plusOrMinus, SclTypeParam typeParam)
    {
        return new SclVariantTypeParam(annotations, plusOrMinus, typeParam);
    }

    /// <summary>
    /// Places the ViewType operator before the type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclViewType ViewType(SclType type, Comments comments = default)
    {
        return CreateViewType(Instance.Operator(AST.Operator.ViewType, comments), type);
    }

    [ExcludeFromCodeCoverage]
    internal SclViewType CreateViewType(SclOperator viewType, SclType type)
    {
        return new SclViewType(viewType, type);
    }

    /// <summary>
    /// Produces the identifier, an optional ColonType and a RightArrow operator; without a colon
    /// type it gives id =&gt;.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSelfTypeId SelfTypeId(SclIdent id, SclColonType? colonType = null, Comments comments = default)
    {
        return CreateSelfTypeId(id, colonType ?? Option<SclColonType>.Empty, Instance.Operator(AST.Operator.RightArrow, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclSelfTypeId CreateSelfTypeId(SclIdent id, Option<SclColonType> colonType, SclOperator rightArrow)
    {
        return new SclSelfTypeId(id, colonType, rightArrow);
    }

    /// <summary>
    /// Unlike SelfTypeId, the type is required here, so This, Colon, the type and RightArrow are
    /// always present, all sharing one comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSelfTypeThis SelfTypeThis(SclType type, Comments comments = default)
    {
        return CreateSelfTypeThis(Instance.Keyword(AST.Keyword.This, comments), Instance.Punctuator(AST.Punctuator.Colon, comments), type, Instance.Operator(AST.Operator.RightArrow, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclSelfTypeThis CreateSelfTypeThis(SclKeyword @this, SclPunctuator colon, SclType type, SclOperator rightArrow)
    {
        return new SclSelfTypeThis(@this, colon, type, rightArrow);
    }

    /// <summary>
    /// Joins a simple type and an identifier with a Numsign punctuator between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypeId SimpleTypeId(SclSimpleType sympleType, SclIdent id, Comments comments = default)
    {
        return CreateSimpleTypeId(sympleType, Instance.Punctuator(AST.Punctuator.Numsign, comments), id);
    }

    [ExcludeFromCodeCoverage]
    internal SclSimpleTypeId CreateSimpleTypeId(SclSimpleType sympleType, SclPunctuator numsign, SclIdent id)
    {
        return new SclSimpleTypeId(sympleType, numsign, id);
    }

    /// <summary>
    /// A null path becomes Path(), an empty path node. The Dot punctuator and Type keyword always
    /// follow the path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypePathType SimpleTypePathType(SclPath? path = null, Comments comments = default)
    {
        return CreateSimpleTypePathType(path ?? Instance.Path(), Instance.Punctuator(AST.Punctuator.Dot, comments), Instance.Keyword(AST.Keyword.Type, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SclSimpleTypePathType CreateSimpleTypePathType(SclPath path, SclPunctuator dot, SclKeyword type)
    {
        return new SclSimpleTypePathType(path, dot, type);
    }

    /// <summary>
    /// A null argument becomes StableId(), an empty stable identifier built with the default
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSimpleTypeStableId SimpleTypeStableId(SclStableId? stableId = null)
    {
        return CreateSimpleTypeStableId(stableId ?? Instance.StableId());
    }
}
