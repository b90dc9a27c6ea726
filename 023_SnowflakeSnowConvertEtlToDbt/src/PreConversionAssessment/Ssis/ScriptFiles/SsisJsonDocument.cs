namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>The JSON shape a script deserializes, its flattened members and the variable that holds it.</summary>
public sealed record SsisJsonDocument(TestbedScriptJsonRoot Root, IReadOnlyList<TestbedScriptJsonMember> Members, string Variable);

/// <summary>Reads the document a script deserializes, straight from its syntax tree.</summary>
/// <remarks>
/// The class named at the deserialize call supplies the member names and types.
/// </remarks>
[Export(typeof(ISsisJsonDocumentReader))]
public sealed class SsisJsonDocumentReader : ISsisJsonDocumentReader
{
    private const int NestingDepth = 3;

    private const char PathSeparator = '.';

    private readonly ISsisClassCatalog catalog;

    [ImportingConstructor]
    public SsisJsonDocumentReader(ISsisClassCatalog catalog) => this.catalog = catalog;

    /// <inheritdoc/>
    public SsisJsonDocument? Read(SsisScriptTrees trees, IReadOnlyList <SyntaxNode> within, IReadOnlyList <SyntaxNode> excluded)
    {
        var indexes = within.Select(SsisSyntaxIndex.Of).ToList();
        var invocations = indexes
            .SelectMany(index => index.Invocations)
            .Where(call => !excluded.Any(other => ReferenceEquals(other.SyntaxTree, call.SyntaxTree) && other.Span.Contains(call.Span)))
            .ToList();
        var candidates = new List <(InvocationExpressionSyntax Call, TypeSyntax Type)>();
        foreach (var call in invocations)
        {
            if (SsisDeserializedRowsTrace.DeserializedType(call) is { } deserialized)
            {
                candidates.Add((call, deserialized));
            }
        }
        // A script with no deserialize call outside the excluded nodes has no document.
        if (candidates.Count == 0)
        {
            return null;
        }
        // The first call whose result is assigned names the variable. When none is assigned, the
        // variable is null.
        var variable = candidates
            .Select(candidate => SsisCSharpSyntax.AssignedTo(candidate.Call))
            .FirstOrDefault(name => name is not null);
        // Type names are compared with spaces removed, so "List<Row>" and "List< Row >" count as
        // the same class.
        if (candidates.Select(candidate => SsisClassCatalog.Unspaced(candidate.Type.ToString())).Distinct(StringComparer.Ordinal).Count() != 1)
        {
            // Calls that deserialize into different classes give no shape, only the variable.
            return new SsisJsonDocument(null, null, variable);
        }
        var type = candidates[0].Type;
        var name = type.ToString();
        if (SsisDeserializedRowsTrace.ElementOf(type) is { } element)
        {
            // A list of rows is a table with a row per entry; the script sees one entry.
            return new SsisJsonDocument(new TestbedScriptJsonRoot(TestbedScriptJsonRootKind.Array, null, name), Members(trees, element)!, variable);
        }
        // The value type is unwrapped first and then its element, so only a dictionary whose
        // values are lists reaches this branch.
        if (SsisDeserializedRowsTrace.ElementOf(SsisDeserializedRowsTrace.ValueOf(type)) is { } value)
        {
            // A dictionary of lists is read through its key; the list's element gives the members.
            return new SsisJsonDocument(new TestbedScriptJsonRoot(TestbedScriptJsonRootKind.KeyedArray, Key(indexes, variable), name), Members(trees, value)!, variable);
        }
        return new SsisJsonDocument(new TestbedScriptJsonRoot(TestbedScriptJsonRootKind.Object, null, name), Members(trees, type)!, variable);
    }

    /// <summary>
    /// The single string key the script indexes the variable with, as in <c>variable["key"]</c>.
    /// </summary>
    private static string? Key(IReadOnlyList <SsisSyntaxIndex> indexes, string? variable)
    {
        if (variable is null)
        {
            return null;
        }
        var keys = indexes
            .SelectMany(index => index.ElementAccesses)
            .Where(access => access.Expression is IdentifierNameSyntax { } name && name.Identifier.ValueText == variable)
            .Select(access =>
            {
                var arguments = access.ArgumentList.Arguments;
                // Only a single string argument gives a key. Any other access yields null, and
                // that null counts as a second distinct key, so no key is reported.
                return arguments.Count == 1 && arguments[0] is { } argument ? SsisCSharpSyntax.StringValue(argument.Expression) : null;
            }).Distinct(StringComparer.Ordinal).ToList();
        // Only one distinct key names the entry read.
        return keys is [{ } key] ? key : null;
    }

    /// <summary>Flattens a class's members, recursing into any member whose type is a top-level class.</summary>
    private List <TestbedScriptJsonMember>? Members(SsisScriptTrees trees, TypeSyntax type)
    {
        // The members are null when no script declares the class, or when more than one
        // declaration matches it.
        if (Declaration(trees, type) is not { } declarations)
        {
            return null;
        }
        var members = new List <TestbedScriptJsonMember>();
        Flatten(trees, declarations, string.Empty, NestingDepth, members);
        return members;
    }

    private void Flatten(SsisScriptTrees trees, IReadOnlyList <TypeDeclarationSyntax> declarations, string prefix, int depth, List <TestbedScriptJsonMember> members)
    {
        foreach (var (name, type) in catalog.Members(declarations))
        {
            // The prefix already ends with the separator, or is empty at the top level.
            var path = prefix + name;
            // The depth counts down from three, so a path holds at most four names, as in
            // Order.Customer.Address.City. A class nested deeper is kept as one leaf carrying its
            // type name.
            if (depth > 0 && Declaration(trees, SyntaxFactory.ParseTypeName(type)) is { } nested)
            {
                Flatten(trees, nested, path + PathSeparator, depth - 1, members);
            }
            else
            {
                members.Add(new TestbedScriptJsonMember(path, type));
            }
        }
    }

    /// <summary>The top-level classes the named type refers to, or <c>null</c> when no script declares it.</summary>
    private IReadOnlyList <TypeDeclarationSyntax>? Declaration(SsisScriptTrees trees, TypeSyntax type)
    {
        var references = catalog.Declarations(trees, type);
        // The catalog may match several declaration sets or none. Only a single match is used, so
        // an ambiguous name is treated like an undeclared one.
        return references is [{ } declarations] ? declarations : null;
    }
}
