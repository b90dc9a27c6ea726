/*
 * Builds Python syntax-tree nodes for parameter lists, slash and star parameter groups,
 * type-comment suffixes, simple statements, assignments and except clauses. Most node kinds have a
 * public factory paired with an internal Create method. The public factory takes nullable
 * arguments, replaces null sequences with Sequence.Empty, passes other nullable parts through
 * Option.New, and makes the fixed tokens (commas, colons, keywords, operators) through Instance
 * using the caller's Comments value. The Create method hands the finished parts to the node
 * constructor in the node's own child order. Nodes are assembled bottom-up: parameters feed
 * parameter groups, which feed the slash and star forms.
 */
namespace Miberia.Python.AST;

using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class PyEmit : Zenletia.Common.AST.Emit
{
    /// <summary>
    /// Unlike most factories here, this one receives the double-star operator as a finished token
    /// from the caller instead of building it through Instance. ExcludeFromCodeCoverage on every
    /// member makes coverage tools skip these one-line factories.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyKwds CreateKwds(PyOperator doubleStar, PyParamNoDefault paramNoDefault) => new PyKwds(doubleStar, paramNoDefault);

    /// <summary>
    /// Only the name is required; the annotation, null or not, is handed to Option.New, so the node
    /// always receives an Option for that slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParam Param(PyName name, PyAnnotation? annotation = null) => CreateParam(name, Option.New<PyAnnotation>(annotation));

    /// <summary>
    /// Receives an already-built Option, so calling it directly skips the nullable-to-Option step
    /// done by Param.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParam CreateParam(PyName name, Option<PyAnnotation> annotation) => new PyParam(name, annotation);

    /// <summary>
    /// The default and the type comment are converted independently, so any combination of present
    /// and absent parts can be built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamMaybeDefault ParamMaybeDefault(PyParam param, PyDefault? @default = null, PyTypeComment? typeComment = null) => CreateParamMaybeDefault(param, Option.New<PyDefault>(@default), Option.New<PyTypeComment>(typeComment));

    [ExcludeFromCodeCoverage]
    internal PyParamMaybeDefault CreateParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment) => new PyParamMaybeDefault(param, @default, typeComment);

    /// <summary>
    /// Builds the comma from Punctuator.Comma with the given comments. The public signature lists
    /// typeComment before comments, but the Create call places the comma before typeComment to
    /// match the node's child order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamMaybeDefaultComma ParamMaybeDefaultComma(PyParam param, PyDefault? @default = null, PyTypeComment? typeComment = null, Comments comments = default) => CreateParamMaybeDefaultComma(param, Option.New<PyDefault>(@default), Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), Option.New<PyTypeComment>(typeComment));

    /// <summary>
    /// The argument order param, default, comma, typeComment must match the
    /// PyParamMaybeDefaultComma constructor; the Option values are passed through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamMaybeDefaultComma CreateParamMaybeDefaultComma(PyParam param, Option<PyDefault> @default, PyPunctuator comma, Option<PyTypeComment> typeComment) => new PyParamMaybeDefaultComma(param, @default, comma, typeComment);

    /// <summary>
    /// No default slot exists here, so only the optional type comment is converted to an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamNoDefault ParamNoDefault(PyParam param, PyTypeComment? typeComment = null) => CreateParamNoDefault(param, Option.New<PyTypeComment>(typeComment));

    [ExcludeFromCodeCoverage]
    internal PyParamNoDefault CreateParamNoDefault(PyParam param, Option<PyTypeComment> typeComment) => new PyParamNoDefault(param, typeComment);

    /// <summary>
    /// Only the comma token is created, so the comments value attaches to that comma alone.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamNoDefaultComma ParamNoDefaultComma(PyParam param, PyTypeComment? typeComment = null, Comments comments = default) => CreateParamNoDefaultComma(param, Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), Option.New<PyTypeComment>(typeComment));

    [ExcludeFromCodeCoverage]
    internal PyParamNoDefaultComma CreateParamNoDefaultComma(PyParam param, PyPunctuator comma, Option<PyTypeComment> typeComment) => new PyParamNoDefaultComma(param, comma, typeComment);

    /// <summary>
    /// All three parts are optional. The ?? fallbacks ensure CreateParamsNoDefault never receives a
    /// null sequence, only Sequence.Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamsNoDefault ParamsNoDefault(Sequence<PyParamNoDefault>? paramsNoDefault = null, Sequence<PyParamWithDefault>? paramsWithDefault = null, PyStarEtc? starEtc = null) => CreateParamsNoDefault(paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty, paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty, Option.New<PyStarEtc>(starEtc));

    [ExcludeFromCodeCoverage]
    internal PyParamsNoDefault CreateParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
    {
        // The empty-node overload is chosen only when both sequences are empty and the star part
        // has no value. For example, ParamsNoDefault() with no arguments supplies two
        // Sequence.Empty values plus the Option made from a null starEtc.
        if (paramsNoDefault.IsEmpty && paramsWithDefault.IsEmpty && !starEtc.HasValue)
        {
            // A default-initialised LocationInfo is passed by ref to the overload used for the
            // empty case.
            LocationInfo location = default;
            return new PyParamsNoDefault(paramsNoDefault, paramsWithDefault, starEtc, ref location);
        }
        // A single no-default parameter, a single with-default parameter, or a present star part
        // is enough to reach the plain constructor.
        return new PyParamsNoDefault(paramsNoDefault, paramsWithDefault, starEtc);
    }

    /// <summary>
    /// The slash group is the one required part; the parameter sequences after it default to
    /// Sequence.Empty and the star part becomes an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamsSlashNoDefault ParamsSlashNoDefault(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault>? paramsNoDefault = null, Sequence<PyParamWithDefault>? paramsWithDefault = null, PyStarEtc? starEtc = null) => CreateParamsSlashNoDefault(slashNoDefault, paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty, paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty, Option.New<PyStarEtc>(starEtc));

    /// <summary>
    /// No empty check is made here, unlike CreateParamsNoDefault, so the plain constructor is used
    /// in every case.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyParamsSlashNoDefault CreateParamsSlashNoDefault(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) => new PyParamsSlashNoDefault(slashNoDefault, paramsNoDefault, paramsWithDefault, starEtc);

    /// <summary>
    /// Only with-default parameters may follow the slash group in this form; there is no sequence
    /// of no-default parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamsSlashWithDefault ParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault>? paramsWithDefault = null, PyStarEtc? starEtc = null) => CreateParamsSlashWithDefault(slashWithDefault, paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty, Option.New<PyStarEtc>(starEtc));

    [ExcludeFromCodeCoverage]
    internal PyParamsSlashWithDefault CreateParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) => new PyParamsSlashWithDefault(slashWithDefault, paramsWithDefault, starEtc);

    /// <summary>
    /// The star part is required here, so the factory simply forwards it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamsStarEtc ParamsStarEtc(PyStarEtc starEtc) => CreateParamsStarEtc(starEtc);

    [ExcludeFromCodeCoverage]
    internal PyParamsStarEtc CreateParamsStarEtc(PyStarEtc starEtc) => new PyParamsStarEtc(starEtc);

    /// <summary>
    /// Both parts are optional; a null sequence becomes Sequence.Empty before
    /// CreateParamsWithDefault checks for the empty case.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamsWithDefault ParamsWithDefault(Sequence<PyParamWithDefault>? paramsWithDefault = null, PyStarEtc? starEtc = null) => CreateParamsWithDefault(paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty, Option.New<PyStarEtc>(starEtc));

    [ExcludeFromCodeCoverage]
    internal PyParamsWithDefault CreateParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
    {
        // For example, ParamsWithDefault() takes the empty-node branch when the star Option has no
        // value. ParamsWithDefault(seq) with one element uses the plain constructor even without a
        // star part.
        if (paramsWithDefault.IsEmpty && !starEtc.HasValue)
        {
            LocationInfo location = default;
            return new PyParamsWithDefault(paramsWithDefault, starEtc, ref location);
        }
        return new PyParamsWithDefault(paramsWithDefault, starEtc);
    }

    /// <summary>
    /// Unlike ParamMaybeDefault, the default is a required, non-nullable argument and is passed
    /// through without wrapping.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamWithDefault ParamWithDefault(PyParam param, PyDefault @default, PyTypeComment? typeComment = null) => CreateParamWithDefault(param, @default, Option.New<PyTypeComment>(typeComment));

    [ExcludeFromCodeCoverage]
    internal PyParamWithDefault CreateParamWithDefault(PyParam param, PyDefault @default, Option<PyTypeComment> typeComment) => new PyParamWithDefault(param, @default, typeComment);

    /// <summary>
    /// The comma is created here with the given comments, and the Create call orders the parts as
    /// param, default, comma, typeComment.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParamWithDefaultComma ParamWithDefaultComma(PyParam param, PyDefault @default, PyTypeComment? typeComment = null, Comments comments = default) => CreateParamWithDefaultComma(param, @default, Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), Option.New<PyTypeComment>(typeComment));

    [ExcludeFromCodeCoverage]
    internal PyParamWithDefaultComma CreateParamWithDefaultComma(PyParam param, PyDefault @default, PyPunctuator comma, Option<PyTypeComment> typeComment) => new PyParamWithDefaultComma(param, @default, comma, typeComment);

    /// <summary>
    /// The slash is represented by the Div operator. The same comments value is given to both the
    /// slash and the comma, so a comment passed here is attached to each token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySlashComma SlashComma(Comments comments = default) => CreateSlashComma(Instance.Operator(Miberia.Python.AST.Operator.Div, comments), Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments));

    [ExcludeFromCodeCoverage]
    internal PySlashComma CreateSlashComma(PyOperator div, PyPunctuator comma) => new PySlashComma(div, comma);

    /// <summary>
    /// Only the slash token is created; this node holds a single Div operator and no comma.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySlashLARPar SlashLARPar(Comments comments = default) => CreateSlashLARPar(Instance.Operator(Miberia.Python.AST.Operator.Div, comments));

    [ExcludeFromCodeCoverage]
    internal PySlashLARPar CreateSlashLARPar(PyOperator div) => new PySlashLARPar(div);

    /// <summary>
    /// The public signature lists the required slash part first so the sequence can be an optional
    /// trailing argument. CreateSlashNoDefault takes the parameters first, matching the node's
    /// child order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySlashNoDefault SlashNoDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyParamNoDefault>? paramsNoDefault = null) => CreateSlashNoDefault(paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty, slashCommaOrSlash);

    [ExcludeFromCodeCoverage]
    internal PySlashNoDefault CreateSlashNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash) => new PySlashNoDefault(paramsNoDefault, slashCommaOrSlash);

    /// <summary>
    /// The arguments are reordered as in SlashNoDefault: both parameter sequences default to
    /// Sequence.Empty and are passed ahead of the slash part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySlashWithDefault SlashWithDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyParamNoDefault>? paramsNoDefault = null, Sequence<PyParamWithDefault>? paramsWithDefault = null) => CreateSlashWithDefault(paramsNoDefault ?? Sequence<PyParamNoDefault>.Empty, paramsWithDefault ?? Sequence<PyParamWithDefault>.Empty, slashCommaOrSlash);

    [ExcludeFromCodeCoverage]
    internal PySlashWithDefault CreateSlashWithDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash) => new PySlashWithDefault(paramsNoDefault, paramsWithDefault, slashCommaOrSlash);

    /// <summary>
    /// Wraps a finished keyword-arguments node; no tokens are created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarEtcKwds StarEtcKwds(PyKwds kwds) => CreateStarEtcKwds(kwds);

    [ExcludeFromCodeCoverage]
    internal PyStarEtcKwds CreateStarEtcKwds(PyKwds kwds) => new PyStarEtcKwds(kwds);

    /// <summary>
    /// The star operator and the comma both receive the same comments value. A null parameter
    /// sequence becomes Sequence.Empty, and kwds is converted through Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarEtcMaybeDefault StarEtcMaybeDefault(Sequence<PyParamMaybeDefault>? paramMaybeDefault = null, PyKwds? kwds = null, Comments comments = default) => CreateStarEtcMaybeDefault(Instance.Operator(Miberia.Python.AST.Operator.Star, comments), Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), paramMaybeDefault ?? Sequence<PyParamMaybeDefault>.Empty, Option.New<PyKwds>(kwds));

    [ExcludeFromCodeCoverage]
    internal PyStarEtcMaybeDefault CreateStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds) => new PyStarEtcMaybeDefault(star, comma, paramMaybeDefault, kwds);

    /// <summary>
    /// Creates a star operator followed by a required parameter; no comma token is made here,
    /// unlike StarEtcMaybeDefault.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarEtcNoDefault StarEtcNoDefault(PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault>? paramsMaybeDefault = null, PyKwds? kwds = null, Comments comments = default) => CreateStarEtcNoDefault(Instance.Operator(Miberia.Python.AST.Operator.Star, comments), paramNoDefault, paramsMaybeDefault ?? Sequence<PyParamMaybeDefault>.Empty, Option.New<PyKwds>(kwds));

    [ExcludeFromCodeCoverage]
    internal PyStarEtcNoDefault CreateStarEtcNoDefault(PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds) => new PyStarEtcNoDefault(star, paramNoDefault, paramsMaybeDefault, kwds);

    /// <summary>
    /// The comma token is created here, and the optional type comment is converted to an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTypeCommentSuffixComma TypeCommentSuffixComma(PyTypeComment? typeComment = null, Comments comments = default) => CreateTypeCommentSuffixComma(Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), Option.New<PyTypeComment>(typeComment));

    [ExcludeFromCodeCoverage]
    internal PyTypeCommentSuffixComma CreateTypeCommentSuffixComma(PyPunctuator comma, Option<PyTypeComment> typeComment) => new PyTypeCommentSuffixComma(comma, typeComment);

    [ExcludeFromCodeCoverage]
    public PyTypeCommentSuffixSingle TypeCommentSuffixSingle(PyTypeComment? typeComment = null) => CreateTypeCommentSuffixSingle(Option.New<PyTypeComment>(typeComment));

    /// <summary>
    /// This mirrors the empty-node checks above, with the lone type-comment Option as the only
    /// deciding part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTypeCommentSuffixSingle CreateTypeCommentSuffixSingle(Option<PyTypeComment> typeComment)
    {
        // For example, TypeCommentSuffixSingle() with no argument takes this branch when the
        // Option made from null reports no value. Passing a type comment uses the plain
        // constructor.
        if (!typeComment.HasValue)
        {
            LocationInfo location = default;
            return new PyTypeCommentSuffixSingle(typeComment, ref location);
        }
        return new PyTypeCommentSuffixSingle(typeComment);
    }

    /// <summary>
    /// The If keyword and the colon share the comments value. A null then falls back to
    /// Instance.Block(null), while a null else becomes an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyIf2 If2(PyExpr condition, PyBlock? then = null, PyElse? @else = null, Comments comments = default) => CreateIf2(Instance.Keyword(Miberia.Python.AST.Keyword.If, comments), condition, Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), then ?? Instance.Block(null), Option.New<PyElse>(@else));

    [ExcludeFromCodeCoverage]
    internal PyIf2 CreateIf2(PyKeyword @if, PyExpr condition, PyPunctuator colon, PyBlock then, Option<PyElse> @else) => new PyIf2(@if, condition, colon, then, @else);

    /// <summary>
    /// Places an Assign operator token between left and right, with comments attached to that
    /// operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignment2 Assignment2(PyExpr left, PyExpr right, Comments comments = default) => CreateAssignment2(left, Instance.Operator(Miberia.Python.AST.Operator.Assign, comments), right);

    [ExcludeFromCodeCoverage]
    internal PyAssignment2 CreateAssignment2(PyExpr left, PyOperator assign, PyExpr right) => new PyAssignment2(left, assign, right);

    /// <summary>
    /// Turns the AssignOperator value into a token through Instance.AssignOperator and wraps it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAugAssign AugAssign(AssignOperator assignOperator, Comments comments = default) => CreateAugAssign(Instance.AssignOperator(assignOperator, comments));

    [ExcludeFromCodeCoverage]
    internal PyAugAssign CreateAugAssign(PyAssignOperator assignOperator) => new PyAugAssign(assignOperator);

    /// <summary>
    /// In the node, the comma comes before the expression, matching the CreateCommaExpr argument
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyCommaExpr CommaExpr(PyExpr expr, Comments comments = default) => CreateCommaExpr(Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments), expr);

    [ExcludeFromCodeCoverage]
    internal PyCommaExpr CreateCommaExpr(PyPunctuator comma, PyExpr expr) => new PyCommaExpr(comma, expr);

    /// <summary>
    /// Wraps an expression as a statement node without adding any tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyExprStat ExprStat(PyExpr expr) => CreateExprStat(expr);

    [ExcludeFromCodeCoverage]
    internal PyExprStat CreateExprStat(PyExpr expr) => new PyExprStat(expr);

    /// <summary>
    /// The For and In keywords and the colon all receive the same comments. A null aSequence falls
    /// back to Instance.ExprSequence(null) and a null body to Instance.Block(null), so the node
    /// receives non-null children for these slots.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyFor2 For2(PyExpr variable, PyExprSequence? aSequence = null, PyBlock? body = null, Comments comments = default) => CreateFor2(Instance.Keyword(Miberia.Python.AST.Keyword.For, comments), variable, Instance.Keyword(Miberia.Python.AST.Keyword.In, comments), aSequence ?? Instance.ExprSequence(null), Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(null));

    [ExcludeFromCodeCoverage]
    internal PyFor2 CreateFor2(PyKeyword @for, PyExpr variable, PyKeyword @in, PyExprSequence aSequence, PyPunctuator colon, PyBlock body) => new PyFor2(@for, variable, @in, aSequence, colon, body);

    /// <summary>
    /// Follows the same pattern as If2: the While keyword and the colon share comments, a null body
    /// becomes Instance.Block(null), and else becomes an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyWhile2 While2(PyExpr condition, PyBlock? body = null, PyElse? @else = null, Comments comments = default) => CreateWhile2(Instance.Keyword(Miberia.Python.AST.Keyword.While, comments), condition, Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(null), Option.New<PyElse>(@else));

    [ExcludeFromCodeCoverage]
    internal PyWhile2 CreateWhile2(PyKeyword @while, PyExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else) => new PyWhile2(@while, condition, colon, body, @else);

    /// <summary>
    /// The Assign operator is placed before the right-hand side, so this node models the "= value"
    /// part of an annotated assignment.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignAnnotatedRhs AssignAnnotatedRhs(PyAnnotatedRhs annottatedRhs, Comments comments = default) => CreateAssignAnnotatedRhs(Instance.Operator(Miberia.Python.AST.Operator.Assign, comments), annottatedRhs);

    [ExcludeFromCodeCoverage]
    internal PyAssignAnnotatedRhs CreateAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs) => new PyAssignAnnotatedRhs(assign, annottatedRhs);

    /// <summary>
    /// All three parts arrive already built, so no tokens or Options are created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignAugAssign AssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated) => CreateAssignAugAssign(singleTarget, augAssign, annotated);

    [ExcludeFromCodeCoverage]
    internal PyAssignAugAssign CreateAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated) => new PyAssignAugAssign(singleTarget, augAssign, annotated);

    /// <summary>
    /// Builds name, colon and annotation expression, followed by the optional assignment part from
    /// AssignAnnotatedRhs; only the colon is created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignName AssignName(PyName name, PyExpr expr, PyAssignAnnotatedRhs? assignAnnotatedRhs = null, Comments comments = default) => CreateAssignName(name, Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), expr, Option.New<PyAssignAnnotatedRhs>(assignAnnotatedRhs));

    [ExcludeFromCodeCoverage]
    internal PyAssignName CreateAssignName(PyName name, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs) => new PyAssignName(name, colon, expr, assignAnnotatedRhs);

    /// <summary>
    /// Creates three tokens (left parenthesis, right parenthesis and colon) that all share the
    /// comments value. The target is placed between the parentheses, and the colon comes before the
    /// annotation expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignSingle AssignSingle(PySingleTarget singleTarget, PyExpr expr, PyAssignAnnotatedRhs? assignAnnotatedRhs = null, Comments comments = default) => CreateAssignSingle(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), singleTarget, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments), Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), expr, Option.New<PyAssignAnnotatedRhs>(assignAnnotatedRhs));

    [ExcludeFromCodeCoverage]
    internal PyAssignSingle CreateAssignSingle(PyPunctuator lpar, PySingleTarget singleTarget, PyPunctuator rpar, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs) => new PyAssignSingle(lpar, singleTarget, rpar, colon, expr, assignAnnotatedRhs);

    /// <summary>
    /// Only the colon is created; the subscript or attribute target arrives already built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignSingleSubs AssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyExpr expr, PyAssignAnnotatedRhs? assignAnnotatedRhs = null, Comments comments = default) => CreateAssignSingleSubs(singleSubscrptAttributeTarget, Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), expr, Option.New<PyAssignAnnotatedRhs>(assignAnnotatedRhs));

    [ExcludeFromCodeCoverage]
    internal PyAssignSingleSubs CreateAssignSingleSubs(PySingleSubscriptAttributeTarget singleSubscrptAttributeTarget, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs) => new PyAssignSingleSubs(singleSubscrptAttributeTarget, colon, expr, assignAnnotatedRhs);

    /// <summary>
    /// The required right-hand side comes first in the public signature. CreateAssignStar receives
    /// the targets first, and a null target sequence becomes Sequence.Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignStar AssignStar(PyAnnotatedRhs annotatedRhs, Sequence<PyStarTargetsAssign>? starTargetsAssign = null) => CreateAssignStar(starTargetsAssign ?? Sequence<PyStarTargetsAssign>.Empty, annotatedRhs);

    [ExcludeFromCodeCoverage]
    internal PyAssignStar CreateAssignStar(Sequence<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs) => new PyAssignStar(starTargetsAssign, annotatedRhs);

    /// <summary>
    /// Pairs each star-target group with its own Assign operator, so a chain like a = b = value can
    /// be held as a sequence of these nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarTargetsAssign StarTargetsAssign(PyStarTargets starTargets, Comments comments = default) => CreateStarTargetsAssign(starTargets, Instance.Operator(Miberia.Python.AST.Operator.Assign, comments));

    [ExcludeFromCodeCoverage]
    internal PyStarTargetsAssign CreateStarTargetsAssign(PyStarTargets starTargets, PyOperator assign) => new PyStarTargetsAssign(starTargets, assign);

    /// <summary>
    /// Creates the As keyword with the given comments and places it before the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAsName AsName(PyName name, Comments comments = default) => CreateAsName(Instance.Keyword(Miberia.Python.AST.Keyword.As, comments), name);

    [ExcludeFromCodeCoverage]
    internal PyAsName CreateAsName(PyKeyword @as, PyName name) => new PyAsName(@as, name);

    /// <summary>
    /// The Except keyword and the colon share comments. The exception expression is optional and
    /// wrapped in an Option, and a null body falls back to Instance.Block(null).
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyExcept Except(PyExprAsName? exprAsName = null, PyBlock? body = null, Comments comments = default) => CreateExcept(Instance.Keyword(Miberia.Python.AST.Keyword.Except, comments), Option.New<PyExprAsName>(exprAsName), Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(null));

    [ExcludeFromCodeCoverage]
    internal PyExcept CreateExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body) => new PyExcept(except, exprAsName, colon, body);

    /// <summary>
    /// All parts are optional. A null list becomes Sequence.Empty, and the else and finally parts
    /// are converted separately through Option.New before CreateExcepts is called.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyExcepts Excepts(Sequence<PyExcept>? excepts = null, PyElse? @else = null, PyFinally? @finally = null) => CreateExcepts(excepts ?? Sequence<PyExcept>.Empty, Option.New<PyElse>(@else), Option.New<PyFinally>(@finally));
}
