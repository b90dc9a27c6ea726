/*
 * Builds SSIS expression syntax-tree nodes in code through one shared factory object. Each public
 * method takes the meaningful child nodes and creates the operator or punctuator tokens the node
 * needs, attaching any supplied comments to those tokens. It then hands everything to an internal
 * Create method that only calls the node constructor. Leaf tokens get their emit metadata from the
 * inherited CreateEmitMetadata, using SsisExprLanguageServices.Instance. Building the singleton
 * also registers how sequences create new comma separators.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.SsisExpr.AST;

public class SsisExprEmit : Emit
{
    /// <summary>
    /// The constructor is private, so this field holds the only instance. Initializing it runs that
    /// constructor, which installs the comma separator factory before any factory method can be
    /// reached through the type.
    /// </summary>
    public static readonly SsisExprEmit Instance = new SsisExprEmit();

    /// <summary>
    /// Public builders create their own tokens. The comments argument goes onto the generated
    /// operator token, not onto left or right, so a comment passed here is printed with the "="
    /// token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprAssignment Assignment(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateAssignment(left, Instance.Operator(AST.Operator.Assign, comments), right);

    /// <summary>
    /// Internal Create methods take tokens already built, for callers that want to reuse or
    /// customize the tokens instead of having fresh ones made.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SsisExprAssignment CreateAssignment(SsisExprExpression left, SsisExprOperator assign, SsisExprExpression right)
        => new SsisExprAssignment(left, assign, right);

    /// <summary>
    /// All the binary builders from here through Modulus follow the same pattern: make an Operator
    /// token of the matching kind with the given comments, then place it between left and right.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprPlus Plus(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreatePlus(left, Instance.Operator(AST.Operator.Plus, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprPlus CreatePlus(SsisExprExpression left, SsisExprOperator plus, SsisExprExpression right)
        => new SsisExprPlus(left, plus, right);

    [ExcludeFromCodeCoverage]
    public SsisExprMinus Minus(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateMinus(left, Instance.Operator(AST.Operator.Minus, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprMinus CreateMinus(SsisExprExpression left, SsisExprOperator minus, SsisExprExpression right)
        => new SsisExprMinus(left, minus, right);

    [ExcludeFromCodeCoverage]
    public SsisExprMultiply Multiply(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateMultiply(left, Instance.Operator(AST.Operator.Multiply, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprMultiply CreateMultiply(SsisExprExpression left, SsisExprOperator multiply, SsisExprExpression right)
        => new SsisExprMultiply(left, multiply, right);

    [ExcludeFromCodeCoverage]
    public SsisExprDiv Div(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateDiv(left, Instance.Operator(AST.Operator.Divide, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprDiv CreateDiv(SsisExprExpression left, SsisExprOperator divide, SsisExprExpression right)
        => new SsisExprDiv(left, divide, right);

    [ExcludeFromCodeCoverage]
    public SsisExprOr Or(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateOr(left, Instance.Operator(AST.Operator.Or, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprOr CreateOr(SsisExprExpression left, SsisExprOperator or, SsisExprExpression right)
        => new SsisExprOr(left, or, right);

    [ExcludeFromCodeCoverage]
    public SsisExprAnd And(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateAnd(left, Instance.Operator(AST.Operator.And, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprAnd CreateAnd(SsisExprExpression left, SsisExprOperator and, SsisExprExpression right)
        => new SsisExprAnd(left, and, right);

    [ExcludeFromCodeCoverage]
    public SsisExprGreaterThan GreaterThan(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateGreaterThan(left, Instance.Operator(AST.Operator.GreaterThan, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprGreaterThan CreateGreaterThan(SsisExprExpression left, SsisExprOperator greaterThan, SsisExprExpression right)
        => new SsisExprGreaterThan(left, greaterThan, right);

    [ExcludeFromCodeCoverage]
    public SsisExprLessThan LessThan(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateLessThan(left, Instance.Operator(AST.Operator.LessThan, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprLessThan CreateLessThan(SsisExprExpression left, SsisExprOperator lessThan, SsisExprExpression right)
        => new SsisExprLessThan(left, lessThan, right);

    [ExcludeFromCodeCoverage]
    public SsisExprGreaterEqualThan GreaterEqualThan(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateGreaterEqualThan(left, Instance.Operator(AST.Operator.GreaterEqualThan, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprGreaterEqualThan CreateGreaterEqualThan(SsisExprExpression left, SsisExprOperator greaterEqualThan, SsisExprExpression right)
        => new SsisExprGreaterEqualThan(left, greaterEqualThan, right);

    [ExcludeFromCodeCoverage]
    public SsisExprLessEqualThan LessEqualThan(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateLessEqualThan(left, Instance.Operator(AST.Operator.LessEqualThan, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprLessEqualThan CreateLessEqualThan(SsisExprExpression left, SsisExprOperator lessEqualThan, SsisExprExpression right)
        => new SsisExprLessEqualThan(left, lessEqualThan, right);

    /// <summary>
    /// EqualsThan builds its token from Operator.Equals and NotEqualToThan from
    /// Operator.NotEqualTo. Only the node type records which comparison was meant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprEqualsThan EqualsThan(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateEqualsThan(left, Instance.Operator(AST.Operator.Equals, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprEqualsThan CreateEqualsThan(SsisExprExpression left, SsisExprOperator equals, SsisExprExpression right)
        => new SsisExprEqualsThan(left, equals, right);

    [ExcludeFromCodeCoverage]
    public SsisExprNotEqualToThan NotEqualToThan(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateNotEqualToThan(left, Instance.Operator(AST.Operator.NotEqualTo, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprNotEqualToThan CreateNotEqualToThan(SsisExprExpression left, SsisExprOperator notEqualTo, SsisExprExpression right)
        => new SsisExprNotEqualToThan(left, notEqualTo, right);

    [ExcludeFromCodeCoverage]
    public SsisExprModulus Modulus(SsisExprExpression left, SsisExprExpression right, Comments comments = default)
        => CreateModulus(left, Instance.Operator(AST.Operator.Modulus, comments), right);

    [ExcludeFromCodeCoverage]
    internal SsisExprModulus CreateModulus(SsisExprExpression left, SsisExprOperator modulus, SsisExprExpression right)
        => new SsisExprModulus(left, modulus, right);

    /// <summary>
    /// A null or omitted args becomes Sequence.Empty, so a call always has an argument sequence,
    /// for example "NAME()". Both parenthesis tokens are built with the same comments value, so a
    /// comment given here is attached to each of them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprCall Call(SsisExprIdent functionName, Sequence<SsisExprExpression, SsisExprComma> args = default, Comments comments = default)
        => CreateCall(functionName, Instance.Punctuator(AST.Punctuator.Lpar, comments), args is null ? Sequence<SsisExprExpression, SsisExprComma>.Empty : args, Instance.Punctuator(AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal SsisExprCall CreateCall(SsisExprIdent functionName, SsisExprPunctuator lpar, Sequence<SsisExprExpression, SsisExprComma> args, SsisExprPunctuator rpar)
        => new SsisExprCall(functionName, lpar, args, rpar);

    /// <summary>
    /// No tokens are created here, so there is no comments parameter. Any parentheses belong to the
    /// type section passed in.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprCast Cast(SsisExprBaseTypeCastTypeSection typeSection, SsisExprExpression expr)
        => CreateCast(typeSection, expr);

    [ExcludeFromCodeCoverage]
    internal SsisExprCast CreateCast(SsisExprBaseTypeCastTypeSection typeSection, SsisExprExpression expr)
        => new SsisExprCast(typeSection, expr);

    /// <summary>
    /// Produces condition ? thenExpr : elseExpr. The question and colon tokens are both built from
    /// the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprConditionalExpr ConditionalExpr(SsisExprExpression condition, SsisExprExpression thenExpr, SsisExprExpression elseExpr, Comments comments = default)
        => CreateConditionalExpr(condition, Instance.Punctuator(AST.Punctuator.Question, comments), thenExpr, Instance.Punctuator(AST.Punctuator.Colon, comments), elseExpr);

    [ExcludeFromCodeCoverage]
    internal SsisExprConditionalExpr CreateConditionalExpr(SsisExprExpression condition, SsisExprPunctuator question, SsisExprExpression thenExpr, SsisExprPunctuator colon, SsisExprExpression elseExpr)
        => new SsisExprConditionalExpr(condition, question, thenExpr, colon, elseExpr);

    /// <summary>
    /// Places a Dot punctuator between two identifier-access nodes. The comments go onto that dot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprDottedAccess DottedAccess(SsisExprIdentifierAccess source, SsisExprIdentifierAccess member, Comments comments = default)
        => CreateDottedAccess(source, Instance.Punctuator(AST.Punctuator.Dot, comments), member);

    [ExcludeFromCodeCoverage]
    internal SsisExprDottedAccess CreateDottedAccess(SsisExprIdentifierAccess source, SsisExprPunctuator dot, SsisExprIdentifierAccess member)
        => new SsisExprDottedAccess(source, dot, member);

    /// <summary>
    /// IdAccess, QualifiedAccess and VariableAccess each wrap a single identifier with no extra
    /// tokens. Only the node type chosen tells them apart.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprIdAccess IdAccess(SsisExprIdent id)
        => CreateIdAccess(id);

    [ExcludeFromCodeCoverage]
    internal SsisExprIdAccess CreateIdAccess(SsisExprIdent id)
        => new SsisExprIdAccess(id);

    /// <summary>
    /// Wraps a literal token, built by LiteralValue, as an expression node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprLiteralExpr LiteralExpr(SsisExprLiteralValue value)
        => CreateLiteralExpr(value);

    [ExcludeFromCodeCoverage]
    internal SsisExprLiteralExpr CreateLiteralExpr(SsisExprLiteralValue value)
        => new SsisExprLiteralExpr(value);

    /// <summary>
    /// Uses the same Operator.Minus kind as the binary Minus builder. The unary and binary forms
    /// differ only in node type and in having one operand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprNegative Negative(SsisExprExpression expr, Comments comments = default)
        => CreateNegative(Instance.Operator(AST.Operator.Minus, comments), expr);

    [ExcludeFromCodeCoverage]
    internal SsisExprNegative CreateNegative(SsisExprOperator minus, SsisExprExpression expr)
        => new SsisExprNegative(minus, expr);

    /// <summary>
    /// Parenthesizes expr as "(expr)". Both parentheses carry the given comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprNestedExpr NestedExpr(SsisExprExpression expr, Comments comments = default)
        => CreateNestedExpr(Instance.Punctuator(AST.Punctuator.Lpar, comments), expr, Instance.Punctuator(AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal SsisExprNestedExpr CreateNestedExpr(SsisExprPunctuator lpar, SsisExprExpression expr, SsisExprPunctuator rpar)
        => new SsisExprNestedExpr(lpar, expr, rpar);

    /// <summary>
    /// Unlike Negative and Positive, logical negation uses a Punctuator token of kind Exclamation
    /// rather than an Operator token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprNot Not(SsisExprExpression expr, Comments comments = default)
        => CreateNot(Instance.Punctuator(AST.Punctuator.Exclamation, comments), expr);

    [ExcludeFromCodeCoverage]
    internal SsisExprNot CreateNot(SsisExprPunctuator exclamation, SsisExprExpression expr)
        => new SsisExprNot(exclamation, expr);

    /// <summary>
    /// Unary plus reuses Operator.Plus, mirroring how Negative reuses Operator.Minus.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprPositive Positive(SsisExprExpression expr, Comments comments = default)
        => CreatePositive(Instance.Operator(AST.Operator.Plus, comments), expr);

    [ExcludeFromCodeCoverage]
    internal SsisExprPositive CreatePositive(SsisExprOperator plus, SsisExprExpression expr)
        => new SsisExprPositive(plus, expr);

    [ExcludeFromCodeCoverage]
    public SsisExprQualifiedAccess QualifiedAccess(SsisExprIdent id)
        => CreateQualifiedAccess(id);

    [ExcludeFromCodeCoverage]
    internal SsisExprQualifiedAccess CreateQualifiedAccess(SsisExprIdent id)
        => new SsisExprQualifiedAccess(id);

    /// <summary>
    /// Type section of the form "(type)", used as the typeSection argument of Cast.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprSingleTypeCastSection SingleTypeCastSection(SsisExprIdent typeName, Comments comments = default)
        => CreateSingleTypeCastSection(Instance.Punctuator(AST.Punctuator.Lpar, comments), typeName, Instance.Punctuator(AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal SsisExprSingleTypeCastSection CreateSingleTypeCastSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator rpar)
        => new SsisExprSingleTypeCastSection(lpar, typeName, rpar);

    /// <summary>
    /// Type section "(type, length, precision)". The two separate comma tokens are created in order
    /// comma1 then comma2, and each carries the same comments as the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprTypeCastLengthCodePrecSection TypeCastLengthCodePrecSection(SsisExprIdent typeName, SsisExprLiteralValue length, SsisExprLiteralValue precision, Comments comments = default)
        => CreateTypeCastLengthCodePrecSection(Instance.Punctuator(AST.Punctuator.Lpar, comments), typeName, Instance.Punctuator(AST.Punctuator.Comma, comments), length, Instance.Punctuator(AST.Punctuator.Comma, comments), precision, Instance.Punctuator(AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal SsisExprTypeCastLengthCodePrecSection CreateTypeCastLengthCodePrecSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma1, SsisExprLiteralValue length, SsisExprPunctuator comma2, SsisExprLiteralValue precision, SsisExprPunctuator rpar)
        => new SsisExprTypeCastLengthCodePrecSection(lpar, typeName, comma1, length, comma2, precision, rpar);

    /// <summary>
    /// Type section "(type, length)" with a single comma token between the type name and the
    /// length.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprTypeCastLengthSection TypeCastLengthSection(SsisExprIdent typeName, SsisExprLiteralValue length, Comments comments = default)
        => CreateTypeCastLengthSection(Instance.Punctuator(AST.Punctuator.Lpar, comments), typeName, Instance.Punctuator(AST.Punctuator.Comma, comments), length, Instance.Punctuator(AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal SsisExprTypeCastLengthSection CreateTypeCastLengthSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma, SsisExprLiteralValue length, SsisExprPunctuator rpar)
        => new SsisExprTypeCastLengthSection(lpar, typeName, comma, length, rpar);

    [ExcludeFromCodeCoverage]
    public SsisExprVariableAccess VariableAccess(SsisExprIdent id)
        => CreateVariableAccess(id);

    [ExcludeFromCodeCoverage]
    internal SsisExprVariableAccess CreateVariableAccess(SsisExprIdent id)
        => new SsisExprVariableAccess(id);

    /// <summary>
    /// A null or omitted exprs becomes Sequence.Empty, so CreateProg never receives null from this
    /// path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprProg Prog(Sequence<SsisExprExpression> exprs = default)
        => CreateProg(exprs is null ? Sequence<SsisExprExpression>.Empty : exprs);

    [ExcludeFromCodeCoverage]
    internal SsisExprProg CreateProg(Sequence<SsisExprExpression> exprs)
    {
        // An empty program is constructed with an explicit default LocationInfo, passed by
        // reference. A non-empty one uses the constructor overload that takes no location.
        if (exprs.IsEmpty)
        {
            LocationInfo location = default;
            return new SsisExprProg(exprs, ref location);
        }

        return new SsisExprProg(exprs);
    }

    [ExcludeFromCodeCoverage]
    public Comments Comments(
        Sequence<IComment> above = default,
        Sequence<IComment> left = default,
        Sequence<IComment> right = default,
        Sequence<IComment> below = default)
    {
        // Starts from an empty Comments value and adds the four position groups: above, left,
        // right and below. Any group left at its default adds nothing of its own to the result.
        Comments comments = default;
        return comments.Add(above, left, right, below);
    }

    [ExcludeFromCodeCoverage]
    public Comments Comments(
        string atomText,
        Sequence<IComment> above = default,
        Sequence<IComment> left = default,
        Sequence<IComment> right = default,
        Sequence<IComment> below = default)
    {
        // Same as the overload above, but also passes atomText to Add along with the four position
        // groups.
        Comments comments = default;
        return comments.Add(atomText, above, left, right, below);
    }

    [ExcludeFromCodeCoverage]
    public SsisExprComma Comma(Comments comments = default)
    {
        // Every leaf-token builder follows this pattern. A default EmitMetadata local is passed by
        // reference to CreateEmitMetadata together with the language services and comments, and
        // the reference it returns goes straight into the token constructor.
        EmitMetadata metadata = default;
        return new SsisExprComma(ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprIdent Ident(string value, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // The identifier text is stored as given. This factory does not check or change it.
        return new SsisExprIdent(value, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprIdentMultipleLines IdentMultipleLines(string value, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // Takes the same string input as Ident but produces a distinct token type,
        // SsisExprIdentMultipleLines.
        return new SsisExprIdentMultipleLines(value, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprKeyword Keyword(Keyword kind, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // Builds a keyword token from a Keyword kind value, with comments attached through the
        // emit metadata.
        return new SsisExprKeyword(kind, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprLiteralValue LiteralValue(int kind, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // Literal token that has only a kind code and no text. The text-taking overload below
        // should be used when the literal's spelling matters.
        return new SsisExprLiteralValue(kind, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprLiteralValue LiteralValue(string text, int kind, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // The text is kept alongside the integer kind. This factory does not check the two against
        // each other.
        return new SsisExprLiteralValue(text, kind, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprOperator Operator(Operator kind, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // Called by every operator-based builder above. Each call makes a new token, so nodes
        // never share an operator token.
        return new SsisExprOperator(kind, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    public SsisExprPunctuator Punctuator(Punctuator kind, Comments comments = default)
    {
        EmitMetadata metadata = default;
        // Called for every parenthesis, comma inside a type section, question mark, colon, dot and
        // exclamation token. Each call returns a fresh token.
        return new SsisExprPunctuator(kind, ref CreateEmitMetadata(SsisExprLanguageServices.Instance, comments, ref metadata));
    }

    [ExcludeFromCodeCoverage]
    private SsisExprEmit()
    {
        // The lambda reads Instance only when a separator is actually requested, not here. So it
        // still works even though Instance has not been assigned while this constructor runs.
        // Separators created this way are comma tokens with no comments.
        SeparatorFactory<SsisExprComma>.NewSeparator = () => Instance.Comma();
    }
}
