/*
 * Finds each SqlBulkCopy created in the script trees and works out its destination table, column
 * mappings and connection terms. One pass of the nested walker over every tree records four lists:
 * copy creations, SqlConnection creations, DestinationTableName assignments and ColumnMappings.Add
 * calls. Each entry is keyed by a variable name, and Read then joins the lists on that name.
 * Positions are kept as (file index, span start) pairs so a mapping's enclosing loops can be
 * ordered against the copy's creation even across files. A caller-supplied delegate turns
 * expressions into terms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>Walks the <see cref="SsisScriptTrees"/> Roslyn trees for the .NET Framework SQL bulk load.</summary>
/// <remarks>
/// An import fills a <c>SqlBulkCopy</c> from a <c>SqlConnection</c>:
/// 
/// <code>
/// var bulkCopy = new SqlBulkCopy(connection);
/// bulkCopy.DestinationTableName = "dbo.product";
/// bulkCopy.ColumnMappings.Add("ProductId", "PRODUCT_ID");
/// bulkCopy.WriteToServer(dataTable);           // dataTable comes from an HTTP read
/// </code>
/// 
/// BulkCopy carries no data of its own, so the destination table and the column
/// mappings are read from the variable the copy is assigned to, by that variable's name.
/// </remarks>
[Export(typeof(ISsisScriptBulkCopyReader))]
public sealed class SsisScriptBulkCopyReader : ISsisScriptBulkCopyReader
{
    private const string BulkCopyType = "SqlBulkCopy";

    private const string ConnectionType = "SqlConnection";

    private const string DestinationTableProperty = "DestinationTableName";

    private const string ColumnMappingsProperty = "ColumnMappings";

    private const string AddMethod = "Add";

    private const string ForEachMethod = "ForEach";

    /// <summary>A C# identifier.</summary>
    private static readonly Regex Identifier = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <inheritdoc />
    public IReadOnlyList<SsisScriptBulkCopy> Read(SsisScriptTrees trees, Func<ExpressionSyntax, IReadOnlyList<SsisScriptTerm>> terms)
    {
        // A single walker serves all trees, so its lists gather entries from every file and names
        // are matched across files.
        Walker walker = new Walker();

        for (int index = 0; index < trees.Roots.Count; index++)
        {
            // File must be set before Visit, because the walker stamps every recorded position
            // with it.
            walker.File = index;
            walker.Visit(trees.Roots[index]);
        }

        List<SsisScriptBulkCopy> copies = new List<SsisScriptBulkCopy>();

        foreach ((ObjectCreationExpressionSyntax creation, string? name, (int File, int Position) created) in walker.Copies)
        {
            SsisScriptValue? destination = null;
            List<SsisScriptColumnMapping>? columns = null;

            // A null name means the creation was neither declared into nor simply assigned to a
            // variable. Destination and columns then stay null, which sets "unknown" apart from an
            // empty mapping list.
            if (name != null)
            {
                destination = DestinationTable(walker, name, terms);
                columns = Mappings(walker, name, created);
            }

            IReadOnlyList<SsisScriptTerm> connection = Array.Empty<SsisScriptTerm>();
            ArgumentListSyntax? arguments = creation.ArgumentList;

            // The first constructor argument is taken as the connection. For new SqlBulkCopy() the
            // argument list is empty, so the terms stay empty.
            if (arguments != null && arguments.Arguments.Count > 0)
            {
                connection = Connection(walker, arguments.Arguments[0].Expression, terms);
            }

            copies.Add(new SsisScriptBulkCopy(destination, columns, connection, name));
        }

        return copies;
    }

    /// <summary><c>bulkCopy.DestinationTableName = ...</c>.</summary>
    private static SsisScriptValue? DestinationTable(Walker walker, string name, Func<ExpressionSyntax, IReadOnlyList<SsisScriptTerm>> terms)
    {
        List<(string Target, ExpressionSyntax Value)> statements = walker.DestinationTables.Where(table => table.Target == name).ToList();

        // No assignment, or more than one, gives null. For example, two copies both named bulkCopy
        // that each set a table yield two statements, so neither gets a destination.
        if (statements.Count != 1)
        {
            return null;
        }

        ExpressionSyntax value = statements[0].Value;

        if (value.ToString().Length == 0)
        {
            return null;
        }

        return new SsisScriptValue(value.ToString(), terms(value));
    }

    /// <summary><c>bulkCopy.ColumnMappings.Add(src, dst)</c>.</summary>
    private static List<SsisScriptColumnMapping> Mappings(Walker walker, string name, (int File, int Position) created)
    {
        List<SsisScriptColumnMapping> mappings = new List<SsisScriptColumnMapping>();

        // Every Add on a matching name counts, whatever its file or position, and repeated calls
        // give repeated mappings.
        foreach ((string target, SeparatedSyntaxList<ArgumentSyntax> arguments, IReadOnlyList<(int, int)> loops) in walker.Adds.Where(add => add.Target == name))
        {
            string? source = null;
            string? destination = null;

            // Only two-argument calls are read as source and destination. Any other arity still
            // adds a mapping, with both names null.
            if (arguments.Count == 2)
            {
                source = SsisCSharpSyntax.StringValue(arguments[0]);
                destination = SsisCSharpSyntax.StringValue(arguments[1]);
            }

            // Tuple comparison orders by file first, then position. A copy created at (0, 120)
            // with its Add inside a loop starting at (0, 300) gives 300 >= 120, so InLoop is true.
            // A loop starting at (0, 50) also encloses the creation, so it does not count.
            mappings.Add(new SsisScriptColumnMapping(source, destination, loops.Any(loop => loop.CompareTo(created) >= 0)));
        }

        return mappings;
    }

    /// <summary>Terms of the connection a copy is created with, from its connection string where the connection is created in the script.</summary>
    private static IReadOnlyList<SsisScriptTerm> Connection(Walker walker, ExpressionSyntax argument, Func<ExpressionSyntax, IReadOnlyList<SsisScriptTerm>> terms)
    {
        // Handles an inline new SqlConnection(...) passed straight to the copy.
        if (argument is ObjectCreationExpressionSyntax { } creation && IsNamed(creation.Type, ConnectionType))
        {
            return FirstArgument(creation, terms);
        }

        // A variable is resolved only when its text is plain ASCII letters, digits and
        // underscores. Any other name falls through to the terms of the argument itself.
        if (argument is IdentifierNameSyntax variable && Identifier.IsMatch(variable.Identifier.Text))
        {
            List<(string? Name, ObjectCreationExpressionSyntax Creation)> connections = walker.Connections.Where(connection => connection.Name == variable.Identifier.Text).ToList();

            // An unknown or ambiguous connection variable gives the terms of the variable
            // expression rather than a connection string.
            if (connections.Count != 1)
            {
                return terms(argument);
            }

            return FirstArgument(connections[0].Creation, terms);
        }

        return terms(argument);
    }

    /// <summary>Terms of the first argument of a creation, when it has one.</summary>
    private static IReadOnlyList<SsisScriptTerm> FirstArgument(ObjectCreationExpressionSyntax creation, Func<ExpressionSyntax, IReadOnlyList<SsisScriptTerm>> terms)
    {
        ArgumentListSyntax? arguments = creation.ArgumentList;

        // A creation with no parentheses, or with empty ones, gives no terms.
        if (arguments is null || arguments.Arguments.Count == 0)
        {
            return Array.Empty<SsisScriptTerm>();
        }

        return terms(arguments.Arguments[0].Expression);
    }

    /// <summary>The variable a <c>new</c> value is assigned or declared into.</summary>
    private static string? AssignedTo(ObjectCreationExpressionSyntax creation)
    {
        SyntaxNode? parent = creation.Parent;

        // Covers var x = new T(...), which yields x.
        if (parent is EqualsValueClauseSyntax && parent.Parent is VariableDeclaratorSyntax declaration)
        {
            return declaration.Identifier.Text;
        }

        // Only a plain = whose right side is this very creation counts. The name comes from
        // SsisCSharpSyntax.RightmostName on the left side.
        if (parent is AssignmentExpressionSyntax assignment && assignment.IsKind(SyntaxKind.SimpleAssignmentExpression) && ReferenceEquals(assignment.Right, creation))
        {
            return SsisCSharpSyntax.RightmostName(assignment.Left);
        }

        // Creations passed as arguments, returned, or used in any other expression have no
        // variable.
        return null;
    }

    /// <summary>A type named <paramref name="name"/>, whether written alone or namespace-qualified.</summary>
    private static bool IsNamed(TypeSyntax type, string name)
    {
        // Matches SqlBulkCopy or a dotted name such as System.Data.SqlClient.SqlBulkCopy. Generic
        // and global::-qualified forms give false.
        return type switch
        {
            IdentifierNameSyntax identifier => identifier.Identifier.Text == name,
            QualifiedNameSyntax qualified => qualified.Right is IdentifierNameSyntax { Identifier.Text: var text } && text == name && IsDotted(qualified.Left),
            _ => false
        };
    }

    /// <summary>
    /// True only when every segment of the qualifier is a plain identifier.
    /// </summary>
    private static bool IsDotted(NameSyntax name)
    {
        return name switch
        {
            IdentifierNameSyntax => true,
            QualifiedNameSyntax qualified => qualified.Right is IdentifierNameSyntax && IsDotted(qualified.Left),
            _ => false
        };
    }

    /// <summary>Collects bulk copies, their connections, their mappings, and the loops each mapping sits in.</summary>
    private sealed class Walker : CSharpSyntaxWalker
    {
        /// <summary>
        /// Stack of the start positions of the loops enclosing the node being visited.
        /// </summary>
        private readonly List<(int File, int Position)> loops = new List<(int, int)>();

        /// <summary>File being walked.</summary>
        public int File { get; set; }

        /// <summary>Bulk copy creations, their variable, and where they sit.</summary>
        public List<(ObjectCreationExpressionSyntax Creation, string? Name, (int File, int Position) Created)> Copies { get; } = new();

        /// <summary><c>copy.DestinationTableName = ...</c>.</summary>
        public List<(string Target, ExpressionSyntax Value)> DestinationTables { get; } = new();

        /// <summary><c>copy.ColumnMappings.Add(...)</c>.</summary>
        public List<(string Target, SeparatedSyntaxList<ArgumentSyntax> Arguments, IReadOnlyList<(int File, int Position)> Loops)> Adds { get; } = new();

        /// <summary>SQL connection creations and the variable each is assigned to.</summary>
        public List<(string? Name, ObjectCreationExpressionSyntax Creation)> Connections { get; } = new();

        /// <inheritdoc />
        public override void Visit(SyntaxNode? node)
        {
            // The loop is pushed before its children are visited and popped afterwards, so every
            // node inside sees all enclosing loops, outermost first.
            if (node is not null && IsLoop(node))
            {
                // For a ForEach call the recorded start is the invocation's own start.
                loops.Add((File, node.SpanStart));
                base.Visit(node);
                loops.RemoveAt(loops.Count - 1);
                return;
            }

            base.Visit(node);
        }

        /// <inheritdoc />
        public override void VisitObjectCreationExpression(ObjectCreationExpressionSyntax node)
        {
            // A creation without parentheses, such as new SqlBulkCopy { ... }, is not recorded.
            if (node.ArgumentList is not null && IsNamed(node.Type, BulkCopyType))
            {
                Copies.Add((node, AssignedTo(node), (File, node.SpanStart)));
            }
            else if (node.ArgumentList is not null && IsNamed(node.Type, ConnectionType))
            {
                Connections.Add((AssignedTo(node), node));
            }

            // Children are still visited, so a connection created inside the copy's arguments is
            // also recorded.
            base.VisitObjectCreationExpression(node);
        }

        /// <inheritdoc />
        public override void VisitAssignmentExpression(AssignmentExpressionSyntax node)
        {
            if (node.IsKind(SyntaxKind.SimpleAssignmentExpression) && node.Left is MemberAccessExpressionSyntax { Name: { } member } access && member.Identifier.Text == DestinationTableProperty)
            {
                // For bulkCopy.DestinationTableName = "dbo.product", the key is the name
                // RightmostName gives for bulkCopy.
                DestinationTables.Add((SsisCSharpSyntax.RightmostName(access.Expression)!, node.Right));
            }

            base.VisitAssignmentExpression(node);
        }

        /// <inheritdoc />
        public override void VisitInvocationExpression(InvocationExpressionSyntax node)
        {
            // Matches x.ColumnMappings.Add(...) only when Add is a plain, non-generic name.
            if (node.Expression is MemberAccessExpressionSyntax { Name: IdentifierNameSyntax { Identifier: { Text: var method } }, Expression: MemberAccessExpressionSyntax { Name: { } member } access }
                && method == AddMethod
                && member.Identifier.Text == ColumnMappingsProperty)
            {
                // The stack is copied here because it keeps changing as the walk goes on.
                Adds.Add((SsisCSharpSyntax.RightmostName(access.Expression)!, node.ArgumentList.Arguments, loops.ToArray()));
            }

            base.VisitInvocationExpression(node);
        }

        private static bool IsLoop(SyntaxNode node)
        {
            // Any invocation of a member named ForEach counts as a loop, whatever it is called on.
            return node is ForStatementSyntax or CommonForEachStatementSyntax or WhileStatementSyntax or DoStatementSyntax
                || (node is InvocationExpressionSyntax { Expression: MemberAccessExpressionSyntax { Name: { } method } } && method.Identifier.Text == ForEachMethod);
        }
    }
}
