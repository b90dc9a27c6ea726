using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Resolves a type named in script code to the class declarations of the
/// script's own syntax trees, and lists the settable members of those classes.
/// Purely syntactic: no semantic model is involved.
/// </summary>
[Export(typeof(ISsisClassCatalog))]
public sealed class SsisClassCatalog : ISsisClassCatalog
{
    /// <summary>
    /// The code with every whitespace character removed.
    /// </summary>
    public static string Unspaced(string code)
    {
        return new(code.Where(character => !char.IsWhiteSpace(character)).ToArray());
    }

    /// <summary>
    /// The last metadata segment of a type name, or the type's text when the
    /// name has no metadata segments.
    /// </summary>
    public string SimpleName(TypeSyntax type)
    {
        // For "A.B.Foo" this gives "Foo"; for "List<int>" it falls back to the full text.
        return Segments(type) is { Count: > 0 } r ? r[^1] : type.ToString();
    }

    /// <summary>
    /// Settable members of the class bodies: public instance properties with a
    /// set or init accessor without modifiers, and public instance fields that
    /// are neither readonly nor const.
    /// <para>
    /// Maps each member to its declared type as returned by Spelled. TryAdd
    /// keeps the first declaration of any repeated member.
    /// </para>
    /// </summary>
    public IReadOnlyDictionary<string, string> Members(
        IReadOnlyList<TypeDeclarationSyntax> declarations)
    {
        var members = new Dictionary<string, string>(StringComparer.Ordinal);

        foreach (var member in declarations.SelectMany(declaration => declaration.Members))
        {
            switch (member)
            {
                // A property whose declared type is not a TypeSyntax is skipped.
                case PropertyDeclarationSyntax { Type: TypeSyntax spelled } property
                    when IsSettable(property):
                    members.TryAdd(property.Identifier.ValueText, Spelled(spelled));
                    break;
                case FieldDeclarationSyntax field when IsSettable(field.Modifiers):
                    foreach (var variable in field.Declaration.Variables)
                    {
                        // A repeated name, across partial declarations or fields, keeps the type
                        // first met in declaration order.
                        members.TryAdd(
                            variable.Identifier.ValueText,
                            Spelled(field.Declaration.Type));
                    }

                    break;
            }
        }

        return members;
    }

    /// <summary>
    /// The declarations behind a type name: every non-interface type
    /// declaration path of the script trees that equals the name's dotted
    /// segments or ends with them at a dot boundary, one bucket per path.
    /// </summary>
    public IReadOnlyList<IReadOnlyList<TypeDeclarationSyntax>> Declarations(
        SsisScriptTrees trees,
        TypeSyntax type)
    {
        IReadOnlyList<string> segments = Segments(type);
        // Generic, array, nullable and predefined names have no segments and resolve to nothing.
        if (segments.Count == 0)
        {
            return Array.Empty<IReadOnlyList<TypeDeclarationSyntax>>();
        }

        var walker = new Walker();
        foreach (var root in trees.Roots)
        {
            walker.Visit(root);
        }

        string qualified = string.Join('.', segments);
        var result = new List<IReadOnlyList<TypeDeclarationSyntax>>();
        // Paths keeps first-seen order, so buckets come back in the order the walker met them; a
        // partial class split over trees lands in one bucket under one path.
        result.AddRange(walker.Paths
            .Where(path => path == qualified || path.EndsWith("." + qualified, StringComparison.Ordinal))
            .Select(path => walker.ByPath[path]));
        return result;
    }

    /// <summary>
    /// The metadata segments of a name: a simple identifier, or a qualified
    /// chain whose last segment is a simple identifier. Any other name has none.
    /// </summary>
    private static IReadOnlyList<string> Segments(TypeSyntax type) => type switch
    {
        IdentifierNameSyntax identifier => [identifier.Identifier.ValueText],
        QualifiedNameSyntax qualified
            when Segments(qualified.Left) is { Count: > 0 } inner
                 && Segments(qualified.Right) is [var name] => [.. inner, name],
        AliasQualifiedNameSyntax alias => Segments(alias.Name),
        _ => [],
    };

    /// <summary>
    /// The type of a property or field spelled without whitespace, with
    /// nullable forms written as a '?' suffix, System-qualified names reduced
    /// to their right side and BCL type names folded to their keywords.
    /// </summary>
    private static string Spelled(TypeSyntax type) => type switch
    {
        NullableTypeSyntax nullable => Spelled(nullable.ElementType) + "?",
        GenericNameSyntax
        {
            // Only the bare "Nullable<T>" form folds to "T?"; "System.Nullable<T>" is first
            // reduced to its right side through the qualified case.
            Identifier.ValueText: "Nullable",
            TypeArgumentList: { Arguments.Count: 1 } arguments,
        } => Spelled(arguments.Arguments[0]) + "?",
        PredefinedTypeSyntax predefined => predefined.Keyword.ValueText,
        QualifiedNameSyntax qualified when IsSystem(qualified.Left) => Spelled(qualified.Right),
        AliasQualifiedNameSyntax alias => Spelled(alias.Name),
        IdentifierNameSyntax identifier => KeywordOf(identifier.Identifier.ValueText),
        _ => Unspaced(type.ToString()),
    };

    /// <summary>
    /// The name is 'System' or 'alias::System'.
    /// </summary>
    private static bool IsSystem(NameSyntax name) => name switch
    {
        IdentifierNameSyntax { Identifier.ValueText: "System" } => true,
        AliasQualifiedNameSyntax { Name: IdentifierNameSyntax { Identifier.ValueText: "System" } } => true,
        _ => false,
    };

    /// <summary>
    /// The BCL type names of the predefined-type keywords.
    /// </summary>
    private static readonly Dictionary<string, string> Keywords = new(StringComparer.Ordinal)
    {
        ["Boolean"] = "bool",
        ["Byte"] = "byte",
        ["SByte"] = "sbyte",
        ["Char"] = "char",
        ["Decimal"] = "decimal",
        ["Double"] = "double",
        ["Single"] = "float",
        ["Int16"] = "short",
        ["UInt16"] = "ushort",
        ["Int32"] = "int",
        ["UInt32"] = "uint",
        ["Int64"] = "long",
        ["UInt64"] = "ulong",
        ["String"] = "string",
        ["Object"] = "object",
    };

    private static string KeywordOf(string name) =>
        Keywords.TryGetValue(name, out string? keyword) ? keyword : name;

    /// <summary>
    /// Accessor modifiers such as "private set" disqualify it; expression-bodied properties have no
    /// accessor list and are never settable.
    /// </summary>
    private static bool IsSettable(PropertyDeclarationSyntax property) => IsPublicInstance(property.Modifiers)
                                                                          && property.AccessorList is { } accessors
                                                                          && accessors.Accessors.Any(accessor =>
                                                                              (accessor.IsKind(SyntaxKind.SetAccessorDeclaration)
                                                                               ||
                                                                               accessor.IsKind(SyntaxKind
                                                                                   .InitAccessorDeclaration))
                                                                              && accessor.Modifiers.Count == 0);

    /// <summary>
    /// Const fields carry no static keyword, so they must be excluded here on their own.
    /// </summary>
    private static bool IsSettable(SyntaxTokenList modifiers) =>
        IsPublicInstance(modifiers) && !modifiers.Any(SyntaxKind.ReadOnlyKeyword)
                                    && !modifiers.Any(SyntaxKind.ConstKeyword);

    private static bool IsPublicInstance(SyntaxTokenList modifiers) =>
        modifiers.Any(SyntaxKind.PublicKeyword) && !modifiers.Any(SyntaxKind.StaticKeyword);

    private sealed class Walker : CSharpSyntaxWalker
    {
        public Dictionary<string, List<TypeDeclarationSyntax>> ByPath { get; } = new(StringComparer.Ordinal);

        public List<string> Paths { get; } = new();

        private readonly List<string> path = new();

        public override void Visit(SyntaxNode? node)
        {
            string? name = node switch
            {
                TypeDeclarationSyntax type => type.Identifier.ValueText,
                BaseNamespaceDeclarationSyntax ns => Unspaced(ns.Name.ToString()),
                _ => null,
            };
            // Any other node is walked through without touching the path.
            if (name is null)
            {
                base.Visit(node);
                return;
            }

            // The namespace name is added as one segment with its dots, so "namespace A.B" and
            // nested "namespace A { namespace B" yield the same path.
            path.Add(name);
            // Interfaces still push a path segment so nested types keep their full path, but they
            // are never recorded as declarations.
            if (node is TypeDeclarationSyntax { } declaration && node is not InterfaceDeclarationSyntax)
            {
                Add(string.Join('.', path), declaration);
            }

            base.Visit(node);
            // Pops the segment after the children, so the path always mirrors the current nesting
            // depth.
            path.RemoveAt(path.Count - 1);
        }

        private void Add(string key, TypeDeclarationSyntax declaration)
        {
            if (!ByPath.TryGetValue(key, out List<TypeDeclarationSyntax>? bucket))
            {
                bucket = new();
                ByPath[key] = bucket;
                Paths.Add(key);
            }

            bucket.Add(declaration);
        }
    }
}
