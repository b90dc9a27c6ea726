using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Pre-indexes a ScriptMain parse tree in one traversal: object creations,
/// invocations, element accesses, foreach loops, identifiers, literals,
/// `continue` statements and local values, with the if/foreach scope they
/// live in where that matters. Rules query these lists instead of
/// re-walking the tree for every candidate.
/// </summary>
public sealed class SsisSyntaxIndex : CSharpSyntaxWalker
{
    /// <summary>
    /// A scope is an if or foreach node chained to the scope it sits in; the outermost code has a
    /// null scope.
    /// </summary>
    public sealed record Scope(SyntaxNode Node, Scope? Parent);

    public List<(ObjectCreationExpressionSyntax Node, Scope Scope)> Creations { get; } = [];
    public List<InvocationExpressionSyntax> Invocations { get; } = [];
    public List<ElementAccessExpressionSyntax> ElementAccesses { get; } = [];
    public List<ForEachStatementSyntax> ForEaches { get; } = [];
    public List<IdentifierNameSyntax> Identifiers { get; } = [];
    public List<LiteralExpressionSyntax> Literals { get; } = [];

    /// <summary>
    /// Each `continue` carries the nearest enclosing loop, since which loop a
    /// statement skips is a property of the statement, not of the file.
    /// </summary>
    public List<(ContinueStatementSyntax Node, CSharpSyntaxNode? Loop)> Continues { get; } = [];

    /// <summary>
    /// A declaration with an initializer, or an assignment to an identifier,
    /// kept with the scope it lives in. `HttpClient hc = new HttpClient()` and
    /// `client = newClient ?? new HttpClient()` put their constructor inside
    /// this tuple, which is what lets a call anchor look one step back.
    /// </summary>
    public List<(string Name, ExpressionSyntax Value, SyntaxNode Node, Scope Scope)> Locals { get; } = [];

    private Scope? scope;
    /// <summary>
    /// Holds every loop currently being walked, innermost on top, so a continue can read its own
    /// loop.
    /// </summary>
    private readonly Stack<CSharpSyntaxNode> loops = new();

    /// <summary>
    /// Node depth keeps the walk off tokens and trivia; only nodes are recorded.
    /// </summary>
    private SsisSyntaxIndex() : base(SyntaxWalkerDepth.Node)
    {
    }

    public static SsisSyntaxIndex Of(SyntaxNode root)
    {
        var index = new SsisSyntaxIndex();
        index.Visit(root);
        return index;
    }

    /// <summary>
    /// True when <paramref name="node"/> lies inside <paramref name="outer"/>
    /// (a node does not lie within itself). Span containment rather than the
    /// parent chain, so a scope is a range and not an ancestor link.
    /// </summary>
    public static bool Within(SyntaxNode outer, SyntaxNode node)
    {
        return !ReferenceEquals(outer, node) && outer.Span.Contains(node.Span);
    }

    public override void Visit(SyntaxNode? node)
    {
        if (node == null)
        {
            return;
        }

        // Recording comes before the scope push, so an if or foreach is filed under the scope
        // around it, not under itself.
        Record(node);

        var previous = scope;
        // Only if and foreach open a scope; for, while and do count as loops for continue but open
        // no scope.
        var block = node is IfStatementSyntax or ForEachStatementSyntax;
        var loop = node is CommonForEachStatementSyntax or ForStatementSyntax or WhileStatementSyntax or DoStatementSyntax;

        if (block)
        {
            scope = new Scope(node, scope);
        }
        if (loop && node is CSharpSyntaxNode loopNode)
        {
            loops.Push(loopNode);
        }

        // Pushes are undone after the children in reverse order, so siblings never see each
        // other's scope or loop.
        base.Visit(node);

        if (loop)
        {
            loops.Pop();
        }
        if (block)
        {
            scope = previous;
        }
    }

    private void Record(SyntaxNode node)
    {
        switch (node)
        {
            case ObjectCreationExpressionSyntax creation:
                // The scope may be null for code outside any if or foreach; the null-forgiving
                // operator does not change that.
                Creations.Add((creation, scope!));
                break;
            case InvocationExpressionSyntax invocation:
                Invocations.Add(invocation);
                break;
            case ElementAccessExpressionSyntax access:
                ElementAccesses.Add(access);
                break;
            case ForEachStatementSyntax each:
                ForEaches.Add(each);
                break;
            case IdentifierNameSyntax identifier:
                Identifiers.Add(identifier);
                break;
            case LiteralExpressionSyntax literal:
                Literals.Add(literal);
                break;
            case ContinueStatementSyntax continueStatement:
                // A continue outside any loop is still recorded, with a null loop.
                CSharpSyntaxNode? loop = null;
                if (loops.Count > 0)
                {
                    loop = loops.Peek();
                }
                Continues.Add((continueStatement, loop));
                break;
            // Declarations without an initializer are not recorded as locals.
            case VariableDeclaratorSyntax { Initializer.Value: { } declarationValue } declaration:
                Locals.Add((declaration.Identifier.ValueText, declarationValue, declaration, scope!));
                break;
            // Only plain assignments to a bare name count; compound assignments such as += and
            // targets like a.b or a[i] are skipped.
            case AssignmentExpressionSyntax { Left: IdentifierNameSyntax target } assignment
                    when assignment.IsKind(SyntaxKind.SimpleAssignmentExpression):
                Locals.Add((target.Identifier.ValueText, assignment.Right, assignment, scope!));
                break;
        }
    }
}
