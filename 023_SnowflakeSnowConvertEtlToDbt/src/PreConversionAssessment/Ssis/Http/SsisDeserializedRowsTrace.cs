using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

// Finds the class whose objects supply the rows a script writes through a bulk copy. It starts at
// each `WriteToServer` on the copy, follows the table handed over to the `Rows.Add` calls that fill
// it, and traces the values read for each row back to the `DeserializeObject` call they came from.
// `null` unless exactly one class is found.
[Export(typeof(ISsisDeserializedRowsTrace))]
public sealed class SsisDeserializedRowsTrace : ISsisDeserializedRowsTrace
{
    private const string Deserialize = "DeserializeObject";

    // The call that hands a DataTable over to write rows into the database.
    private static readonly HashSet<string> WriteCalls = new(StringComparer.Ordinal)
    {
        "WriteToServer", "WriteToServerAsync"
    };

    // Generic sequences whose single type argument is the element type.
    private static readonly HashSet<string> Collections = new(StringComparer.Ordinal)
    {
        "List", "IList", "IEnumerable", "ICollection", "IReadOnlyList", "IReadOnlyCollection", "Collection"
    };

    // Dictionaries whose value type is what an entry read by a string key holds.
    private static readonly HashSet<string> Dictionaries = new(StringComparer.Ordinal)
    {
        "Dictionary", "IDictionary", "IReadOnlyDictionary"
    };

    public TypeSyntax? RowClass(SsisScriptTrees trees, string copy)
    {
        var index = new Index();
        foreach (var root in trees.Roots)
        {
            index.Walk(root);
        }

        // Candidate row classes keyed by their text without whitespace, so the same class found
        // more than once counts once.
        var candidates = new Dictionary<string, TypeSyntax>(StringComparer.Ordinal);
        // Only copies whose receiver is an identifier spelled exactly like `copy` count; a copy
        // reached through a member access or held under another name is never recorded.
        foreach (var write in index.Writes.Where(write => write.Receiver == copy))
        {
            // A table passed as anything but a bare name, or a call with no argument, cannot be
            // followed to its `Rows.Add` calls and adds no candidate.
            if (write.Argument is not IdentifierNameSyntax written)
            {
                continue;
            }

            foreach (var add in RowAdds(index, write.Scope, written.Identifier.ValueText))
            {
                foreach (var origin in Origins(index, add))
                {
                    // TryAdd keeps the first syntax node seen for a key; `List<Foo>` and `List<
                    // Foo >` share one key and count as one class.
                    candidates.TryAdd(SsisClassCatalog.Unspaced(origin.ToString()), origin);
                }
            }
        }

        // Zero candidates or two distinct ones both give `null`, so a script that fills one table
        // from two classes reports none.
        return candidates.Count == 1 ? candidates.Values.First() : null;
    }

    // The method a call resolves to once its target is dropped.
    private static SimpleNameSyntax? NameOf(InvocationExpressionSyntax call)
        => call.Expression switch
        {
            MemberAccessExpressionSyntax access => access.Name,
            SimpleNameSyntax simple => simple,
            _ => null,
        };

    // The type `DeserializeObject` is asked for: the type argument of `DeserializeObject<T>(…)`,
    // or the `typeof(T)` second argument of the non-generic form.
    public static TypeSyntax? DeserializedType(InvocationExpressionSyntax call)
    {
        if (NameOf(call)?.Identifier.ValueText != Deserialize)
        {
            return null;
        }
        
        // Only a single type argument counts; a generic call with more falls through to the
        // `typeof` check.
        if (NameOf(call) is GenericNameSyntax { TypeArgumentList.Arguments: [var argument] })
        {
            return argument;
        }

        // The `typeof` must be the second argument; any arguments after it are ignored.
        if (call.ArgumentList.Arguments is [_, { Expression: TypeOfExpressionSyntax t }, ..])
        {
            return t.Type;
        }

        return null;
    }

    // The element type of a one-dimensional array or of a known generic sequence; `null` for
    // anything else.
    public static TypeSyntax? ElementOf(TypeSyntax type)
        => type switch
        {
            ArrayTypeSyntax { RankSpecifiers: [{ Rank: 1 }] } array => array.ElementType,
            QualifiedNameSyntax qualified => ElementOf(qualified.Right),
            GenericNameSyntax { TypeArgumentList.Arguments: [var argument] } generic
                when Collections.Contains(generic.Identifier.ValueText) => argument,
            _ => null,
        };

    // The value type of a dictionary keyed by `string`; `null` for anything else.
    public static TypeSyntax? ValueOf(TypeSyntax type)
        => type switch
        {
            QualifiedNameSyntax qualified => ValueOf(qualified.Right),
            GenericNameSyntax
            {
                // The key must be written as the `string` keyword, so `Dictionary<String, T>` is
                // not matched.
                TypeArgumentList.Arguments: [PredefinedTypeSyntax key, var value]
            } generic
                when Dictionaries.Contains(generic.Identifier.ValueText) && key.Keyword.IsKind(SyntaxKind.StringKeyword)
                => value,
            _ => null,
        };

    // Whether the type is a sequence of elements.
    private static bool IsCollection(TypeSyntax type) => ElementOf(type) is not null;

    // The expression beneath parentheses, casts, `as`, `!` and `await`.
    private static ExpressionSyntax Unwrapped(ExpressionSyntax expression)
        => expression switch
        {
            ParenthesizedExpressionSyntax p => Unwrapped(p.Expression),
            CastExpressionSyntax c => Unwrapped(c.Expression),
            BinaryExpressionSyntax { OperatorToken.RawKind: (int) SyntaxKind.AsKeyword } a => Unwrapped(a.Left),
            PostfixUnaryExpressionSyntax { OperatorToken.RawKind: (int) SyntaxKind.ExclamationToken } u
                => Unwrapped(u.Operand),
            AwaitExpressionSyntax a => Unwrapped(a.Expression),
            _ => expression,
        };

    // Whether the value is `null` or `default`, which says nothing about the type it stands for.
    private static bool IsNoValue(ExpressionSyntax value)
        => value.IsKind(SyntaxKind.NullLiteralExpression) || value.IsKind(SyntaxKind.DefaultLiteralExpression)
            || value is DefaultExpressionSyntax;

    // The `Rows.Add` calls onto `table` within `scope`, else those anywhere.
    private static List<Index.RowAdd> RowAdds(Index index, SyntaxNode scope, string table)
    {
        var own = index.RowAdds.Where(add => add.Owner == table && Index.Within(add.Members, add.Root, scope)).ToList();
        // Falling back to every file keeps a table filled in a helper method traceable, at the
        // cost of also picking up unrelated tables that share the name.
        return own.Count > 0 ? own : index.RowAdds.Where(add => add.Owner == table).ToList();
    }

    // What the fields read for each row in `add`'s own body were taken out of.
    private static IEnumerable<TypeSyntax> Origins(Index index, Index.RowAdd add)
    {
        var bodies = add.Receivers.SelectMany(argument => argument).ToList();
        // Cell fills are gathered only when exactly one argument is passed and it is a bare name,
        // as in `table.Rows.Add(row)`; `Rows.Add(a, b)` uses only its own arguments.
        if (add.Node.ArgumentList.Arguments is [{ Expression: IdentifierNameSyntax row }])
        {
            // a row added by name also takes the values assigned into its cells within the same block
            if (add.Block is not null)
            {
                // A fill is joined to the add only when the add's innermost block is among the
                // blocks open at the fill, so fills in a sibling block are left out.
                bodies.AddRange(from fill in index.RowFills
                    where fill.Table == row.Identifier.ValueText && fill.Blocks.Contains(add.Block)
                    from value in fill.Values
                    select value);
            }
        }

        // The same receiver read in several arguments is traced once.
        foreach (var value in bodies.Distinct(StringComparer.Ordinal))
        {
            if (RowsOf(index, add, value) is { } origin)
            {
                yield return origin;
            }
        }
    }

    // The type read per row out of `receiver`: the element type of what an enclosing loop over it
    // iterates, else the type it was deserialized into unless that is a sequence.
    private static TypeSyntax? RowsOf(Index index, Index.RowAdd add, string receiver)
    {
        // The innermost enclosing loop with this variable name wins, matching how an inner loop
        // variable shadows an outer one.
        if (add.Loops.LastOrDefault(each => each.Identifier.ValueText == receiver) is { } loop)
        {
            // The loop source must itself trace to a sequence type; for `foreach (var r in items)`
            // with `items` deserialized into `List<Order>`, this gives `Order`.
            return ElementOf(Deserialized(index, loop.Expression, add.Scope));
        }

        // Outside any loop, a receiver deserialized straight into a sequence is left out, since a
        // row reads one element, not the whole list.
        if (Deserialized(index, SyntaxFactory.IdentifierName(receiver), add.Scope) is { } elements
            && !IsCollection(elements))
        {
            return elements;
        }

        return null;
    }

    // The type `expression` was deserialized into: that of a `DeserializeObject` call itself, the
    // value type of a string-keyed dictionary entry, or the one type every assigned value of a
    // named variable that is neither `null` nor `default` was deserialized into.
    private static TypeSyntax? Deserialized(Index index, ExpressionSyntax expression, SyntaxNode scope)
    {
        var value = Unwrapped(expression);
        if (value is InvocationExpressionSyntax call)
        {
            return DeserializedType(call);
        }

        // Only an indexer with one string-literal key on a bare name is followed, as in
        // `data["items"]`; an indexer with a variable or numeric key gives `null`.
        if (value is ElementAccessExpressionSyntax { Expression: IdentifierNameSyntax inner, ArgumentList.Arguments: [{ } key] }
            && SsisCSharpSyntax.StringValue(key.Expression) is not null)
        {
            return ValueOf(Deserialized(index, inner, scope));
        }

        if (value is not IdentifierNameSyntax named)
        {
            return null;
        }

        // `null` and `default` assignments are skipped because they name no type; every other
        // assignment must resolve, or the result is `null`.
        var resolvedValues = AssignedValues(index, named.Identifier.ValueText, scope)
            .Where(assignedValue => !IsNoValue(assignedValue))
            .Select(AssignedType)
            .ToList();
        var resolved = resolvedValues.OfType<TypeSyntax>().ToList();

        // One assignment that is not a `DeserializeObject` call, or two calls that ask for
        // different types, make the variable untraceable.
        return resolved.Count == 0 || resolved.Count != resolvedValues.Count
            || resolved.Select(type => SsisClassCatalog.Unspaced(type.ToString())).Distinct(StringComparer.Ordinal).Count() != 1
            ? null
            : resolved[0];
    }

    private static TypeSyntax? AssignedType(ExpressionSyntax assignedValue)
        => Unwrapped(assignedValue) is InvocationExpressionSyntax call ? DeserializedType(call) : null;

    // Everything assigned to `name` within `scope`, else everything assigned to it in any file.
    private static List<ExpressionSyntax> AssignedValues(Index index, string name, SyntaxNode scope)
    {
        // Assignments within the reading member are preferred; any file is searched only when that
        // member assigns nothing to the name.
        var local = In(index, name, scope).ToList();
        return local.Count > 0
            ? local
            : index.Roots.SelectMany(root => In(index, name, root)).ToList();
    }

    // Every variable initialisation and assignment of `name` within `scope` — the member the read
    // is in, or, without one, the whole file either one was read from.
    private static IEnumerable<ExpressionSyntax> In(Index index, string name, SyntaxNode scope)
        => index.Declarations
                .Where(declared => declared.Name == name && Index.Within(declared.Members, declared.Root, scope))
                .Select(declared => declared.Value)
                .Concat(index.Assignments
                    .Where(assigned => assigned.Name == name && Index.Within(assigned.Members, assigned.Root, scope))
                    .Select(assigned => assigned.Value));

    private sealed class Index : CSharpSyntaxWalker
    {
        private readonly List<MemberDeclarationSyntax> members = new();
        private readonly List<BlockSyntax> blocks = new();
        private readonly List<ForEachStatementSyntax> loops = new();
        private readonly List<List<string>> openValues = new();
        public List<CompilationUnitSyntax> Roots { get; } = new();
        public List<(string Receiver, ExpressionSyntax? Argument, SyntaxNode Scope)> Writes { get; } = new();
        public List<RowAdd> RowAdds { get; } = new();
        public List<(string Table, IReadOnlyList<BlockSyntax> Blocks, List<string> Values)> RowFills { get; } = new();

        public List<(string Name, ExpressionSyntax Value, IReadOnlyList<MemberDeclarationSyntax> Members, CompilationUnitSyntax Root)>
            Declarations
        {
            get;
        } = new();

        public List<(string Name, ExpressionSyntax Value, IReadOnlyList<MemberDeclarationSyntax> Members, CompilationUnitSyntax Root)>
            Assignments
        {
            get;
        } = new();

        public Index() : base(SyntaxWalkerDepth.Node)
        {
        }

        /// <summary>
        /// Valid only during `Walk`, after the file being visited has been added to `Roots`.
        /// </summary>
        private CompilationUnitSyntax Root => Roots[^1];

        // Whether `scope` is the file itself or one of the members that enclose a recorded node.
        public static bool Within(IReadOnlyList<MemberDeclarationSyntax> members, CompilationUnitSyntax root, SyntaxNode scope)
            => ReferenceEquals(scope, root) || members.Any(member => ReferenceEquals(member, scope));

        public void Walk(CompilationUnitSyntax unit)
        {
            Roots.Add(unit);
            Visit(unit);
        }

        public override void Visit(SyntaxNode? node)
        {
            switch (node)
            {
                case MemberDeclarationSyntax member:
                    // `members`, `blocks` and `loops` are stacks pushed before the children are
                    // visited and popped after, so at any node they hold exactly its enclosing
                    // ones, innermost last.
                    members.Add(member);
                    base.Visit(node);
                    members.RemoveAt(members.Count - 1);
                    break;
                case BlockSyntax block:
                    blocks.Add(block);
                    base.Visit(node);
                    blocks.RemoveAt(blocks.Count - 1);
                    break;
                case ForEachStatementSyntax each:
                    loops.Add(each);
                    base.Visit(node);
                    loops.RemoveAt(loops.Count - 1);
                    break;
                default:
                    base.Visit(node);
                    break;
            }
        }

        public override void VisitInvocationExpression(InvocationExpressionSyntax node)
        {
            if (node.Expression is MemberAccessExpressionSyntax { Expression: IdentifierNameSyntax receiver, Name: { } method }
                && WriteCalls.Contains(method.Identifier.ValueText))
            {
                // A call with no argument records a `null` argument, which `RowClass` skips.
                Writes.Add((receiver.Identifier.ValueText, node.ArgumentList.Arguments.FirstOrDefault()?.Expression, Scope()));
            }

            // `table.Rows.Add(…)`: the call is recorded with the identifiers read in each argument.
            if (node.Expression is MemberAccessExpressionSyntax { Name.Identifier.ValueText: "Add" } rowsAccess
                && rowsAccess.Expression is MemberAccessExpressionSyntax { Name.Identifier.ValueText: "Rows" } rowsOf
                && rowsOf.Expression is IdentifierNameSyntax { Identifier.ValueText: { } table })
            {
                var added = new RowAdd(node, table, Scope(), Root, [.. members],
                    blocks.LastOrDefault(), [.. loops], new List<List<string>>());
                RowAdds.Add(added);
                // The callee is visited before any value list is opened, so the table name in
                // `table.Rows.Add` is not counted as a value read.
                Visit(node.Expression);
                foreach (var argument in node.ArgumentList.Arguments)
                {
                    var receivers = new List<string>();
                    added.Receivers.Add(receivers);
                    // The list stays open for the whole argument, so names read inside nested
                    // calls or lambdas in it are counted too.
                    openValues.Add(receivers);
                    Visit(argument);
                    openValues.RemoveAt(openValues.Count - 1);
                }

                // Returning here skips the base visit, so the arguments are not walked a second
                // time and do not record their names twice.
                return;
            }

            base.VisitInvocationExpression(node);
        }

        // `name = …` into a member or a local alike, the two a body's fields are.
        public override void VisitAssignmentExpression(AssignmentExpressionSyntax node)
        {
            if (node.IsKind(SyntaxKind.SimpleAssignmentExpression) && NameAssigned(node.Left) is { } name)
            {
                // Only plain `=` is recorded; a compound assignment such as `+=` is not a new
                // value.
                Assignments.Add((name, node.Right, [.. members], Root));
            }

            // `row[…] = …`: the identifiers read in the value are recorded as filling a cell of `row`.
            if (node.Left is ElementAccessExpressionSyntax { Expression: IdentifierNameSyntax { Identifier.ValueText: { } table } })
            {
                var fill = new List<string>();
                // The table and its index are walked before the value list is opened, so
                // `row[key.Name]` does not count `key` as a filled value.
                RowFills.Add((table, [.. blocks], fill));
                Visit(node.Left);
                openValues.Add(fill);
                Visit(node.Right);
                openValues.RemoveAt(openValues.Count - 1);
                return;
            }

            base.VisitAssignmentExpression(node);
        }

        public override void VisitVariableDeclarator(VariableDeclaratorSyntax node)
        {
            if (node.Initializer is { Value: var value })
            {
                Declarations.Add((node.Identifier.ValueText, value, [.. members], Root));
            }

            base.VisitVariableDeclarator(node);
        }

        // Each identifier whose member is read while a value is being walked is recorded as one
        // that value is read from.
        public override void VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            if (node.Expression is IdentifierNameSyntax { Identifier.ValueText: { } named })
            {
                // Every open list takes the name, so a cell filled inside a `Rows.Add` argument
                // counts for both.
                foreach (var values in openValues)
                {
                    values.Add(named);
                }
            }

            base.VisitMemberAccessExpression(node);
        }

        private static string? NameAssigned(ExpressionSyntax target)
            => target switch
            {
                IdentifierNameSyntax name => name.Identifier.ValueText,
                MemberAccessExpressionSyntax { Expression: ThisExpressionSyntax } access => access.Name.Identifier.ValueText,
                _ => null,
            };

        // The innermost method being walked, else the innermost member, else the file itself.
        private SyntaxNode Scope()
            => members.LastOrDefault(member => member is BaseMethodDeclarationSyntax) ?? (SyntaxNode?)members.LastOrDefault() ?? Root;

        public sealed record RowAdd(
            InvocationExpressionSyntax Node,
            string Owner,
            SyntaxNode Scope,
            CompilationUnitSyntax Root,
            IReadOnlyList<MemberDeclarationSyntax> Members,
            BlockSyntax? Block,
            IReadOnlyList<ForEachStatementSyntax> Loops,
            List<List<string>> Receivers);
    }
}
