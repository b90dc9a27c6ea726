/*
 * Builds Scala syntax-tree nodes for function, value, class, trait, object, type and package
 * definitions, and for whole units and notebooks. Each node kind has a public builder and an
 * internal Create method. The builder replaces each omitted optional argument with an empty Option
 * or Sequence, or with a default child built through Instance. It also creates the node's fixed
 * tokens (braces, keywords, "=", ":"), each carrying the caller's comments, then hands everything
 * to Create. Some Create methods check whether every child is empty and, if so, pass the shared
 * NoLocation by ref so the node gets an empty location.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST;

#pragma warning disable CS8618
public partial class SclEmit : Zenletia.Common.AST.Emit
{
    /// <summary>The empty location the emitter builds nodes with when they have no first token (passed by ref, never written).</summary>
    private static Zenletia.Common.AST.LocationInfo NoLocation;

    /// <summary>
    /// Builds a block-bodied function definition: the signature, then "{", the optional block and
    /// "}". Both braces carry the same comments value. A null block becomes an empty Option, so the
    /// node still has both braces around nothing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunDefBlock FunDefBlock(SclFunSig funSig, SclBlock? block = null, Zenletia.Common.AST.Comments comments = default)
        => CreateFunDefBlock(funSig, Instance.Punctuator(AST.Punctuator.Lbrace, comments), block ?? Zenletia.Common.AST.Option<SclBlock>.Empty, Instance.Punctuator(AST.Punctuator.Rbrace, comments));

    /// <summary>
    /// Only constructs the node. The arguments must already be in token order: signature, opening
    /// brace, body, closing brace.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefBlock CreateFunDefBlock(SclFunSig funSig, SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace)
        => new SclFunDefBlock(funSig, lbrace, block, rbrace);

    /// <summary>
    /// Builds an auxiliary constructor definition starting with a "this" keyword that carries the
    /// comments. A missing first parameter clause is replaced by Instance.ParamClause(null), so
    /// that child is never absent. Missing further clauses become an empty Option. The required
    /// constructor clause comes last in the node even though it is the first parameter here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunDefConstr FunDefConstr(SclFunDefConstrClause funDefConstrClause, SclParamClause? paramClause = null, SclParamClauses? paramClauses = null, Zenletia.Common.AST.Comments comments = default)
        => CreateFunDefConstr(Instance.Keyword(AST.Keyword.This, comments), paramClause ?? Instance.ParamClause(null), paramClauses ?? Zenletia.Common.AST.Option<SclParamClauses>.Empty, funDefConstrClause);

    /// <summary>
    /// Constructor arguments follow source order: "this", first clause, further clauses, then the
    /// constructor clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefConstr CreateFunDefConstr(SclKeyword @this, SclParamClause paramClause, Zenletia.Common.AST.Option<SclParamClauses> paramClauses, SclFunDefConstrClause funDefConstrClause)
        => new SclFunDefConstr(@this, paramClause, paramClauses, funDefConstrClause);

    /// <summary>
    /// Builds an expression-bodied function definition: signature, optional ": Type", "=", optional
    /// "macro" keyword, then the expression. The null-coalescing operator binds tighter than the
    /// conditional, so the test is (macro ?? funDefExprMacroDefaultValue). For example, macro =
    /// true always emits the keyword. With macro = null, the class default decides.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunDefExpr FunDefExpr(SclFunSig funSig, SclExpr expr, SclColonType? colonType = null, bool? macro = null, Zenletia.Common.AST.Comments comments = default)
        => CreateFunDefExpr(funSig, colonType ?? Zenletia.Common.AST.Option<SclColonType>.Empty, Instance.Operator(AST.Operator.Assign, comments), macro ?? funDefExprMacroDefaultValue ? Instance.Keyword(AST.Keyword.Macro, comments) : Zenletia.Common.AST.Option<SclKeyword>.Empty, expr);

    /// <summary>
    /// The macro keyword sits between the "=" operator and the expression in the node, matching the
    /// order the builder produces.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefExpr CreateFunDefExpr(SclFunSig funSig, Zenletia.Common.AST.Option<SclColonType> colonType, SclOperator assign, Zenletia.Common.AST.Option<SclKeyword> macro, SclExpr expr)
        => new SclFunDefExpr(funSig, colonType, assign, macro, expr);

    /// <summary>
    /// Wraps a pattern definition with a leading "val" keyword that carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPatVarDefVal PatVarDefVal(SclPatDef patDef, Zenletia.Common.AST.Comments comments = default)
        => CreatePatVarDefVal(Instance.Keyword(AST.Keyword.Val, comments), patDef);

    [ExcludeFromCodeCoverage]
    internal SclPatVarDefVal CreatePatVarDefVal(SclKeyword val, SclPatDef patDef)
        => new SclPatVarDefVal(val, patDef);

    /// <summary>
    /// Wraps a variable definition with a leading "var" keyword that carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPatVarDefVar PatVarDefVar(SclVarDef varDef, Zenletia.Common.AST.Comments comments = default)
        => CreatePatVarDefVar(Instance.Keyword(AST.Keyword.Var, comments), varDef);

    [ExcludeFromCodeCoverage]
    internal SclPatVarDefVar CreatePatVarDefVar(SclKeyword @var, SclVarDef varDef)
        => new SclPatVarDefVar(@var, varDef);

    /// <summary>
    /// Builds a class definition from an identifier and five optional parts. No tokens are created
    /// here and there is no comments parameter. Each null part becomes an empty Option or Sequence,
    /// so ClassDef(id) yields a node with only the identifier filled.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassDef ClassDef(SclIdent id, SclTypeParamClause? typeParamClause = null, Zenletia.Common.AST.Sequence<SclConstrAnnotation>? constrAnnotations = null, SclAccessModifier? accessModifier = null, SclClassParamClauses? classParamClauses = null, SclClassTemplateOpt? classTemplateOpt = null)
        => CreateClassDef(id, typeParamClause ?? Zenletia.Common.AST.Option<SclTypeParamClause>.Empty, constrAnnotations ?? Zenletia.Common.AST.Sequence<SclConstrAnnotation>.Empty, accessModifier ?? Zenletia.Common.AST.Option<SclAccessModifier>.Empty, classParamClauses ?? Zenletia.Common.AST.Option<SclClassParamClauses>.Empty, classTemplateOpt ?? Zenletia.Common.AST.Option<SclClassTemplateOpt>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclClassDef CreateClassDef(SclIdent id, Zenletia.Common.AST.Option<SclTypeParamClause> typeParamClause, Zenletia.Common.AST.Sequence<SclConstrAnnotation> constrAnnotations, Zenletia.Common.AST.Option<SclAccessModifier> accessModifier, Zenletia.Common.AST.Option<SclClassParamClauses> classParamClauses, Zenletia.Common.AST.Option<SclClassTemplateOpt> classTemplateOpt)
        => new SclClassDef(id, typeParamClause, constrAnnotations, accessModifier, classParamClauses, classTemplateOpt);

    /// <summary>
    /// Builds class parents from one constructor plus any number of "with" types. A null list
    /// becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassParents ClassParents(SclConstr constr, Zenletia.Common.AST.Sequence<SclWithAnnotType>? withAnnotTypes = null)
        => CreateClassParents(constr, withAnnotTypes ?? Zenletia.Common.AST.Sequence<SclWithAnnotType>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclClassParents CreateClassParents(SclConstr constr, Zenletia.Common.AST.Sequence<SclWithAnnotType> withAnnotTypes)
        => new SclClassParents(constr, withAnnotTypes);

    /// <summary>
    /// Builds a class template. The required parents are placed between the optional early
    /// definitions and the optional body, which differs from this method's parameter order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclClassTemplate ClassTemplate(SclClassParents classParents, SclEarlyDefs? earlyDefs = null, SclTemplateBody? templateBody = null)
        => CreateClassTemplate(earlyDefs ?? Zenletia.Common.AST.Option<SclEarlyDefs>.Empty, classParents, templateBody ?? Zenletia.Common.AST.Option<SclTemplateBody>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclClassTemplate CreateClassTemplate(Zenletia.Common.AST.Option<SclEarlyDefs> earlyDefs, SclClassParents classParents, Zenletia.Common.AST.Option<SclTemplateBody> templateBody)
        => new SclClassTemplate(earlyDefs, classParents, templateBody);

    /// <summary>
    /// Builds a constructor call from an annotated type and any argument lists. A null value
    /// becomes an empty sequence, not a single empty argument list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclConstr Constr(SclAnnotType annotType, Zenletia.Common.AST.Sequence<SclArgumentExprs>? argumentExprs = null)
        => CreateConstr(annotType, argumentExprs ?? Zenletia.Common.AST.Sequence<SclArgumentExprs>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclConstr CreateConstr(SclAnnotType annotType, Zenletia.Common.AST.Sequence<SclArgumentExprs> argumentExprs)
        => new SclConstr(annotType, argumentExprs);

    /// <summary>
    /// Builds a constructor block "{ selfInvocation statements }". When no self-invocation is
    /// given, Instance.SelfInvocation(null) supplies one. That default gets its "this" keyword with
    /// default comments, not the comments passed here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclConstrBlock ConstrBlock(SclSelfInvocation? selfInvocation = null, Zenletia.Common.AST.Sequence<SclSemiBlockStat>? blockStats = null, Zenletia.Common.AST.Comments comments = default)
        => CreateConstrBlock(Instance.Punctuator(AST.Punctuator.Lbrace, comments), selfInvocation ?? Instance.SelfInvocation(null), blockStats ?? Zenletia.Common.AST.Sequence<SclSemiBlockStat>.Empty, Instance.Punctuator(AST.Punctuator.Rbrace, comments));

    [ExcludeFromCodeCoverage]
    internal SclConstrBlock CreateConstrBlock(SclPunctuator lbrace, SclSelfInvocation selfInvocation, Zenletia.Common.AST.Sequence<SclSemiBlockStat> blockStats, SclPunctuator rbrace)
        => new SclConstrBlock(lbrace, selfInvocation, blockStats, rbrace);

    /// <summary>
    /// Builds one early definition. Annotations and modifiers default to empty sequences and are
    /// placed before the required pattern or variable definition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclEarlyDef EarlyDef(SclPatVarDef patVarDef, Zenletia.Common.AST.Sequence<SclAnnotation>? annotations = null, Zenletia.Common.AST.Sequence<SclModifier>? modifiers = null)
        => CreateEarlyDef(annotations ?? Zenletia.Common.AST.Sequence<SclAnnotation>.Empty, modifiers ?? Zenletia.Common.AST.Sequence<SclModifier>.Empty, patVarDef);

    [ExcludeFromCodeCoverage]
    internal SclEarlyDef CreateEarlyDef(Zenletia.Common.AST.Sequence<SclAnnotation> annotations, Zenletia.Common.AST.Sequence<SclModifier> modifiers, SclPatVarDef patVarDef)
        => new SclEarlyDef(annotations, modifiers, patVarDef);

    /// <summary>
    /// Builds "{ definitions } with". Both braces and the trailing "with" keyword carry the same
    /// comments. A null list gives "{ } with" with no entries.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclEarlyDefs EarlyDefs(Zenletia.Common.AST.Sequence<SclEarlyDef, SclSemi>? earlyDef = null, Zenletia.Common.AST.Comments comments = default)
        => CreateEarlyDefs(Instance.Punctuator(AST.Punctuator.Lbrace, comments), earlyDef ?? Zenletia.Common.AST.Sequence<SclEarlyDef, SclSemi>.Empty, Instance.Punctuator(AST.Punctuator.Rbrace, comments), Instance.Keyword(AST.Keyword.With, comments));

    [ExcludeFromCodeCoverage]
    internal SclEarlyDefs CreateEarlyDefs(SclPunctuator lbrace, Zenletia.Common.AST.Sequence<SclEarlyDef, SclSemi> earlyDef, SclPunctuator rbrace, SclKeyword @with)
        => new SclEarlyDefs(lbrace, earlyDef, rbrace, @with);

    /// <summary>
    /// Builds an abstract function declaration: the signature plus an optional result type, with no
    /// "=" or body token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunDcl FunDcl(SclFunSig funSig, SclColonType? colonType = null)
        => CreateFunDcl(funSig, colonType ?? Zenletia.Common.AST.Option<SclColonType>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclFunDcl CreateFunDcl(SclFunSig funSig, Zenletia.Common.AST.Option<SclColonType> colonType)
        => new SclFunDcl(funSig, colonType);

    /// <summary>
    /// Builds a function signature from its identifier, optional type parameters and optional
    /// parameter clauses. Both optional parts default to empty Options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclFunSig FunSig(SclIdent id, SclFunTypeParamClause? funTypeParamClause = null, SclParamClauses? paramClauses = null)
        => CreateFunSig(id, funTypeParamClause ?? Zenletia.Common.AST.Option<SclFunTypeParamClause>.Empty, paramClauses ?? Zenletia.Common.AST.Option<SclParamClauses>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclFunSig CreateFunSig(SclIdent id, Zenletia.Common.AST.Option<SclFunTypeParamClause> funTypeParamClause, Zenletia.Common.AST.Option<SclParamClauses> paramClauses)
        => new SclFunSig(id, funTypeParamClause, paramClauses);

    /// <summary>
    /// A null unit is replaced by Instance.Unit(null), which passes all-empty children to
    /// CreateUnit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclNotebook Notebook(SclUnit? unit = null)
        => CreateNotebook(unit ?? Instance.Unit(null));

    /// <summary>
    /// Uses the NoLocation overload when the unit has no start token, so a notebook built around an
    /// empty unit gets an empty location. Otherwise the constructor that takes only the unit is
    /// used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclNotebook CreateNotebook(SclUnit unit)
        => unit.GetStart() is null ? new SclNotebook(unit, ref NoLocation) : new SclNotebook(unit);

    /// <summary>
    /// Builds an object definition from its identifier and optional template. There are no keyword
    /// tokens at this level; PackageObject adds them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclObjectDef ObjectDef(SclIdent id, SclClassTemplateOpt? classTemplateOpt = null)
        => CreateObjectDef(id, classTemplateOpt ?? Zenletia.Common.AST.Option<SclClassTemplateOpt>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclObjectDef CreateObjectDef(SclIdent id, Zenletia.Common.AST.Option<SclClassTemplateOpt> classTemplateOpt)
        => new SclObjectDef(id, classTemplateOpt);

    /// <summary>
    /// Builds a package clause: a "package" keyword, a qualified id (Instance.QualId(null) when
    /// omitted) and an optional newline punctuator. As in FunDefExpr, (newLine ??
    /// packageNewLineDefaultValue) decides whether the newline token is present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPackage Package(SclQualId? id = null, bool? newLine = null, Zenletia.Common.AST.Comments comments = default)
        => CreatePackage(Instance.Keyword(AST.Keyword.Package, comments), id ?? Instance.QualId(null), newLine ?? packageNewLineDefaultValue ? Instance.Punctuator(AST.Punctuator.NewLine, comments) : Zenletia.Common.AST.Option<SclPunctuator>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclPackage CreatePackage(SclKeyword package, SclQualId id, Zenletia.Common.AST.Option<SclPunctuator> newLine)
        => new SclPackage(package, id, newLine);

    /// <summary>
    /// Builds "package object" followed by the object definition. Both keywords carry the same
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPackageObject PackageObject(SclObjectDef objectDef, Zenletia.Common.AST.Comments comments = default)
        => CreatePackageObject(Instance.Keyword(AST.Keyword.Package, comments), Instance.Keyword(AST.Keyword.Object, comments), objectDef);

    [ExcludeFromCodeCoverage]
    internal SclPackageObject CreatePackageObject(SclKeyword package, SclKeyword @object, SclObjectDef objectDef)
        => new SclPackageObject(package, @object, objectDef);

    /// <summary>
    /// Builds a braced package: "package qualId { statements }". A missing id and a missing
    /// statement list are replaced by Instance.QualId(null) and Instance.TopStatSeq(null), so every
    /// child is present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPackaging Packaging(SclQualId? qualId = null, SclTopStatSeq? topStatSeq = null, Zenletia.Common.AST.Comments comments = default)
        => CreatePackaging(Instance.Keyword(AST.Keyword.Package, comments), qualId ?? Instance.QualId(null), Instance.Punctuator(AST.Punctuator.Lbrace, comments), topStatSeq ?? Instance.TopStatSeq(null), Instance.Punctuator(AST.Punctuator.Rbrace, comments));

    [ExcludeFromCodeCoverage]
    internal SclPackaging CreatePackaging(SclKeyword package, SclQualId qualId, SclPunctuator lbrace, SclTopStatSeq topStatSeq, SclPunctuator rbrace)
        => new SclPackaging(package, qualId, lbrace, topStatSeq, rbrace);

    /// <summary>
    /// Builds a pattern definition: comma-separated patterns (empty when null), an optional type,
    /// "=", then the required expression. The expression is the first parameter here but the last
    /// child of the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPatDef PatDef(SclExpr expr, Zenletia.Common.AST.Sequence<SclPattern2, SclComma>? pattern2 = null, SclColonType? colonType = null, Zenletia.Common.AST.Comments comments = default)
        => CreatePatDef(pattern2 ?? Zenletia.Common.AST.Sequence<SclPattern2, SclComma>.Empty, colonType ?? Zenletia.Common.AST.Option<SclColonType>.Empty, Instance.Operator(AST.Operator.Assign, comments), expr);

    [ExcludeFromCodeCoverage]
    internal SclPatDef CreatePatDef(Zenletia.Common.AST.Sequence<SclPattern2, SclComma> pattern2, Zenletia.Common.AST.Option<SclColonType> colonType, SclOperator assign, SclExpr expr)
        => new SclPatDef(pattern2, colonType, assign, expr);

    /// <summary>
    /// Builds a "this" invocation with any argument lists. A null value gives an invocation with no
    /// argument lists at all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclSelfInvocation SelfInvocation(Zenletia.Common.AST.Sequence<SclArgumentExprs>? argumentExprs = null, Zenletia.Common.AST.Comments comments = default)
        => CreateSelfInvocation(Instance.Keyword(AST.Keyword.This, comments), argumentExprs ?? Zenletia.Common.AST.Sequence<SclArgumentExprs>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclSelfInvocation CreateSelfInvocation(SclKeyword @this, Zenletia.Common.AST.Sequence<SclArgumentExprs> argumentExprs)
        => new SclSelfInvocation(@this, argumentExprs);

    /// <summary>
    /// Builds a statement sequence. A null value becomes the empty sequence, which CreateTopStatSeq
    /// gives an empty location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTopStatSeq TopStatSeq(Zenletia.Common.AST.Sequence<SclTopStat, SclSemi>? topStats = null)
        => CreateTopStatSeq(topStats ?? Zenletia.Common.AST.Sequence<SclTopStat, SclSemi>.Empty);

    /// <summary>
    /// The condition repeats the same test, so it reduces to topStats.IsEmpty. An empty sequence
    /// takes the NoLocation overload, and a non-empty one lets the constructor derive the location
    /// from its contents.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTopStatSeq CreateTopStatSeq(Zenletia.Common.AST.Sequence<SclTopStat, SclSemi> topStats)
        => topStats.IsEmpty && topStats.IsEmpty ? new SclTopStatSeq(topStats, ref NoLocation) : new SclTopStatSeq(topStats);

    /// <summary>
    /// Builds a trait definition from its identifier plus optional type parameters and template.
    /// Both optional parts default to empty Options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTraitDef TraitDef(SclIdent id, SclTypeParamClause? typeParamClause = null, SclTraitTemplateOpt? traitTemplateOpt = null)
        => CreateTraitDef(id, typeParamClause ?? Zenletia.Common.AST.Option<SclTypeParamClause>.Empty, traitTemplateOpt ?? Zenletia.Common.AST.Option<SclTraitTemplateOpt>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclTraitDef CreateTraitDef(SclIdent id, Zenletia.Common.AST.Option<SclTypeParamClause> typeParamClause, Zenletia.Common.AST.Option<SclTraitTemplateOpt> traitTemplateOpt)
        => new SclTraitDef(id, typeParamClause, traitTemplateOpt);

    /// <summary>
    /// Builds trait parents from "with"-separated annotated types. A null value becomes the empty
    /// sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTraitParents TraitParents(Zenletia.Common.AST.Sequence<SclAnnotType, SclWith>? annotTypes = null)
        => CreateTraitParents(annotTypes ?? Zenletia.Common.AST.Sequence<SclAnnotType, SclWith>.Empty);

    /// <summary>
    /// As in CreateTopStatSeq, the repeated test reduces to annotTypes.IsEmpty. An empty parent
    /// list is given NoLocation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTraitParents CreateTraitParents(Zenletia.Common.AST.Sequence<SclAnnotType, SclWith> annotTypes)
        => annotTypes.IsEmpty && annotTypes.IsEmpty ? new SclTraitParents(annotTypes, ref NoLocation) : new SclTraitParents(annotTypes);

    /// <summary>
    /// Missing early definitions and body become empty Options. Missing parents are replaced by
    /// Instance.TraitParents(null), so the parents child is always present, possibly as an
    /// empty-location node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTraitTemplate TraitTemplate(SclEarlyDefs? earlyDefs = null, SclTraitParents? traitParents = null, SclTemplateBody? templateBody = null)
        => CreateTraitTemplate(earlyDefs ?? Zenletia.Common.AST.Option<SclEarlyDefs>.Empty, traitParents ?? Instance.TraitParents(null), templateBody ?? Zenletia.Common.AST.Option<SclTemplateBody>.Empty);

    /// <summary>
    /// NoLocation is used only when all three parts are empty: no early definitions, parents
    /// without a start token, and no body. For example, TraitTemplate() combines two empty Options
    /// with parents built from an empty sequence. Any present part makes the constructor compute
    /// the location from the children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTraitTemplate CreateTraitTemplate(Zenletia.Common.AST.Option<SclEarlyDefs> earlyDefs, SclTraitParents traitParents, Zenletia.Common.AST.Option<SclTemplateBody> templateBody)
        => !earlyDefs.HasValue && traitParents.GetStart() is null && !templateBody.HasValue ? new SclTraitTemplate(earlyDefs, traitParents, templateBody, ref NoLocation) : new SclTraitTemplate(earlyDefs, traitParents, templateBody);

    /// <summary>
    /// Builds an abstract type declaration. Type parameters, lower bound and upper bound each
    /// default to an empty Option independently, so either bound can appear without the other.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeDcl TypeDcl(SclIdent id, SclTypeParamClause? typeParamClause = null, SclLowerType? lowerType = null, SclUpperType? upperType = null)
        => CreateTypeDcl(id, typeParamClause ?? Zenletia.Common.AST.Option<SclTypeParamClause>.Empty, lowerType ?? Zenletia.Common.AST.Option<SclLowerType>.Empty, upperType ?? Zenletia.Common.AST.Option<SclUpperType>.Empty);

    [ExcludeFromCodeCoverage]
    internal SclTypeDcl CreateTypeDcl(SclIdent id, Zenletia.Common.AST.Option<SclTypeParamClause> typeParamClause, Zenletia.Common.AST.Option<SclLowerType> lowerType, Zenletia.Common.AST.Option<SclUpperType> upperType)
        => new SclTypeDcl(id, typeParamClause, lowerType, upperType);

    /// <summary>
    /// Builds a type alias "id [params] = type". The "=" operator carries the comments, and the
    /// required type is placed after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclTypeDef TypeDef(SclIdent id, SclType type, SclTypeParamClause? typeParamClause = null, Zenletia.Common.AST.Comments comments = default)
        => CreateTypeDef(id, typeParamClause ?? Zenletia.Common.AST.Option<SclTypeParamClause>.Empty, Instance.Operator(AST.Operator.Assign, comments), type);

    [ExcludeFromCodeCoverage]
    internal SclTypeDef CreateTypeDef(SclIdent id, Zenletia.Common.AST.Option<SclTypeParamClause> typeParamClause, SclOperator assign, SclType type)
        => new SclTypeDef(id, typeParamClause, assign, type);

    /// <summary>
    /// Builds a compilation unit from package clauses, leading newline punctuators and optional
    /// top-level definitions. Each null part becomes empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclUnit Unit(Zenletia.Common.AST.Sequence<SclPackage, SclSemi>? packages = null, Zenletia.Common.AST.Sequence<SclPunctuator>? newLine = null, SclTopStatSeq? definitions = null)
        => CreateUnit(packages ?? Zenletia.Common.AST.Sequence<SclPackage, SclSemi>.Empty, newLine ?? Zenletia.Common.AST.Sequence<SclPunctuator>.Empty, definitions ?? Zenletia.Common.AST.Option<SclTopStatSeq>.Empty);

    /// <summary>
    /// The packages test appears twice, so the check is: no packages, no newline tokens and no
    /// definitions. Only then is NoLocation used. For example, Unit() and Notebook() with no unit
    /// both reach this branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclUnit CreateUnit(Zenletia.Common.AST.Sequence<SclPackage, SclSemi> packages, Zenletia.Common.AST.Sequence<SclPunctuator> newLine, Zenletia.Common.AST.Option<SclTopStatSeq> definitions)
        => packages.IsEmpty && packages.IsEmpty && newLine.IsEmpty && !definitions.HasValue ? new SclUnit(packages, newLine, definitions, ref NoLocation) : new SclUnit(packages, newLine, definitions);

    /// <summary>
    /// Builds a value declaration "ids : type". Omitted identifiers are replaced by
    /// Instance.Ids(null). The colon punctuator carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclValDcl ValDcl(SclType type, SclIds? ids = null, Zenletia.Common.AST.Comments comments = default)
        => CreateValDcl(ids ?? Instance.Ids(null), Instance.Punctuator(AST.Punctuator.Colon, comments), type);

    [ExcludeFromCodeCoverage]
    internal SclValDcl CreateValDcl(SclIds ids, SclPunctuator colon, SclType type)
        => new SclValDcl(ids, colon, type);

    /// <summary>
    /// Builds a variable declaration the same way as ValDcl: identifiers, colon, then the type,
    /// producing a distinct node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclVarDcl VarDcl(SclType type, SclIds? ids = null, Zenletia.Common.AST.Comments comments = default)
        => CreateVarDcl(ids ?? Instance.Ids(null), Instance.Punctuator(AST.Punctuator.Colon, comments), type);

    [ExcludeFromCodeCoverage]
    internal SclVarDcl CreateVarDcl(SclIds ids, SclPunctuator colon, SclType type)
        => new SclVarDcl(ids, colon, type);

    /// <summary>
    /// Builds "with Type" for class parent lists. The keyword carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclWithAnnotType WithAnnotType(SclAnnotType annotType, Zenletia.Common.AST.Comments comments = default)
        => CreateWithAnnotType(Instance.Keyword(AST.Keyword.With, comments), annotType);

    [ExcludeFromCodeCoverage]
    internal SclWithAnnotType CreateWithAnnotType(SclKeyword @with, SclAnnotType annotType)
        => new SclWithAnnotType(@with, annotType);

    [ExcludeFromCodeCoverage]
    public SclTmplDefClassDef TmplDefClassDef(SclClassDef classDef, bool? @case = null, Zenletia.Common.AST.Comments comments = default)
        => CreateTmplDefClassDef(@case ?? tmplDefClassDefCaseDefaultValue ? Instance.Keyword(AST.Keyword.Case, comments) : Zenletia.Common.AST.Option<SclKeyword>.Empty, Instance.Keyword(AST.Keyword.Class, comments), classDef);

    /// <summary>
    /// The optional "case" keyword precedes "class" in the node, matching Scala source order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTmplDefClassDef CreateTmplDefClassDef(Zenletia.Common.AST.Option<SclKeyword> @case, SclKeyword @class, SclClassDef classDef)
        => new SclTmplDefClassDef(@case, @class, classDef);
}
