using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Scans the expressions a mapping actually carries (transformation field expressions and table
/// attributes of every transformation it reaches) for PowerCenter built-in session variables,
/// case-insensitively.
/// </summary>
public static class InfPcBuiltInVariableUsageExtractor
{
    /// <summary>
    /// Canonical built-in variable names recognised by the scan.
    /// </summary>
    public static readonly string[] KnownBuiltInVariables =
    {
        "SESSSTARTTIME",
        "PMSESSIONNAME",
        "PMWORKFLOWNAME",
        "PMWORKFLOWRUNID",
        "PMFOLDERNAME",
    };

    /// <summary>
    /// Recognised built-in canonical names referenced by the mapping's own expressions and by the
    /// transformation definitions it reaches (inline pipelines, mapplets and instantiated reusable
    /// transformations). Ordered as <see cref="KnownBuiltInVariables"/>.
    /// </summary>
    public static IReadOnlyList<string> Extract(
        IEnumerable<InfPcFolder>? allFolders,
        InfPcFolder folder,
        InfPcMapping mapping,
        Microsoft.Extensions.Logging.ILogger? logger = null)
    {
        // Case-insensitive, so "$$sessstarttime" and "SESSSTARTTIME" count as one hit before the
        // canonical spelling is added.
        var found = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var parser = new InfExprParser();

        // The mapping name is only used in warning messages; a missing name becomes an empty
        // string.
        foreach (var transformation in CollectReachableTransformations(mapping, folder, allFolders, mapping.Name.Value.AsString()?.Trim() ?? string.Empty, logger))
        {
            foreach (var field in transformation.TransformFields)
            {
                if (field.Expression.HasValue)
                {
                    CollectFrom(parser, field.Expression.Value?.Value?.AsString(), found);
                }
            }

            foreach (var attribute in transformation.TableAttributes)
            {
                // Table attributes are scanned the same way as field expressions, since built-ins
                // can appear in attribute text such as SQL overrides.
                CollectFrom(parser, attribute.Value.Value.AsString(), found);
            }
        }

        // Filtering the known list, not the set, gives a fixed output order no matter which
        // expression found a name first.
        return KnownBuiltInVariables.Where(found.Contains).ToList();
    }

    /// <summary>
    /// Adds every known built-in an expression references into <paramref name="found"/>. Two
    /// independent paths, deliberately NOT short-circuited: an expression can hold both a
    /// <c>$</c>-prefixed reference and a bare reference side by side.
    ///
    /// The <c>$</c> forms go through <see cref="InfPcVariableReferenceUtils.FindVariableTokens"/>;
    /// the bare form walks the parsed AST, so a name inside a string literal never counts.
    /// </summary>
    private static void CollectFrom(InfExprParser parser, string? expression, HashSet<string> found)
    {
        // Empty or whitespace text is skipped before parsing, so the parser and the token scan
        // never see it.
        if (string.IsNullOrWhiteSpace(expression)) return;

        // A parse failure loses only the bare-name path; the token scan below still runs on the
        // raw text.
        try
        {
            var ast = parser.ParseExpr(expression);
            if (ast is not null)
            {
                foreach (var identifier in ReferencedIdentifiers(ast))
                {
                    AddKnownBuiltIn(identifier, found);
                }
            }
        }
        catch (Exception)
        {
            // Unparseable expression: fall back to token-only scanning below.
        }

        // This runs even after a successful parse, because a $-prefixed reference may not surface
        // as an identifier node.
        foreach (var token in InfPcVariableReferenceUtils.FindVariableTokens(expression))
        {
            AddKnownBuiltIn(token.VariableName, found);
        }
    }

    private static void AddKnownBuiltIn(string referencedName, HashSet<string> found)
    {
        // The prefix is stripped so that "$$PMFOLDERNAME" and "PMFOLDERNAME" map to the same
        // canonical name.
        var referenced = InfPcNameUtilities.StripVariablePrefix(referencedName);
        var canonical = KnownBuiltInVariables.FirstOrDefault(known =>
            string.Equals(known, referenced, StringComparison.OrdinalIgnoreCase));
        if (canonical is not null) found.Add(canonical);
    }

    /// <summary>
    /// Every identifier an expression references that could be a built-in: the
    /// <see cref="InfExprIdAccess"/> and <see cref="InfExprVarRefAccess"/> nodes of the whole tree,
    /// walked via <see cref="Compound.Descendants"/>.
    /// </summary>
    private static IEnumerable<string> ReferencedIdentifiers(InfExprExpression ast)
    {
        // The root is added first because Descendants does not include the node itself; a bare
        // identifier expression would otherwise be missed.
        foreach (var node in Enumerable.Repeat((IAst)ast, 1).Concat(ast.Descendants()))
        {
            var name = node switch
            {
                InfExprIdAccess idAccess => idAccess.Id.Text,
                InfExprVarRefAccess varRef => varRef.VarRef.Text,
                _ => null,
            };

            if (!string.IsNullOrEmpty(name)) yield return name;
        }
    }

    /// <summary>
    /// The transformations the mapping can actually reach: its own pipeline elements, plus—through
    /// INSTANCE elements—the transformations of the mapplets and reusable transformations they
    /// refer to. SOURCE and TARGET instances are skipped. Cycles are guarded per kind, since a
    /// mapplet or reusable transformation could in principle instance itself.
    /// </summary>
    private static IEnumerable<InfPcTransformation> CollectReachableTransformations(
        InfPcMapping mapping, InfPcFolder folder, IEnumerable<InfPcFolder>? allFolders, string mappingName, Microsoft.Extensions.Logging.ILogger? logger)
    {
        var visitedMapplets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var visitedTransformations = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var pending = new Queue<(IInfPcPipelineContainer Container, InfPcFolder ContainerFolder)>();
        // Breadth-first walk, starting from the mapping and the folder it lives in.
        pending.Enqueue((mapping, folder));

        while (pending.Count > 0)
        {
            var (container, containerFolder) = pending.Dequeue();

            foreach (var transformation in container.GetTransformations())
            {
                var name = transformation.Name.Value.AsString()?.Trim();
                // Inline transformation names are recorded so that a later INSTANCE with the same
                // name is not resolved and scanned a second time as a reusable definition.
                if (!string.IsNullOrEmpty(name)) visitedTransformations.Add(name);
                yield return transformation;
            }

            foreach (var instance in container.GetInstances())
            {
                var referencedName = instance.TransformationName.Value?.Value.AsString()?.Trim();
                if (string.IsNullOrEmpty(referencedName)) continue;

                if (InfPcAstUtilities.IsMapplet(instance))
                {
                    // The mapplet is marked visited before resolution, so an unresolvable name is
                    // warned about only once, and a self-referencing mapplet cannot loop.
                    if (!visitedMapplets.Add(referencedName)) continue;

                    var (mapplet, _) = InfPcAstUtilities.FindMappletByName(allFolders, containerFolder, referencedName);
                    if (mapplet is null)
                    {
                        logger?.LogWarning(
                            "INSTANCE references mapplet '{MappletName}' that does not resolve to a MAPPLET definition reachable from mapping '{MappingName}'; its expressions are not scanned for built-in variables, so a control variable it needs may be left unseeded.",
                            referencedName, mappingName);
                        continue;
                    }

                    // Nested lookups must start from the mapplet's own folder, because its
                    // instances resolve relative to where it is defined.
                    pending.Enqueue((mapplet, FindDefiningFolder(mapplet, allFolders, containerFolder)));
                }
                else
                {
                    var instanceType = instance.Type.Value?.Value.AsString()?.Trim();
                    if (string.Equals(instanceType, "SOURCE", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(instanceType, "TARGET", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // A reusable transformation is returned directly and never queued, because
                    // only mapplets contain further instances.
                    if (!visitedTransformations.Add(referencedName)) continue;

                    var (reusable, _) = InfPcAstUtilities.FindReusableTransformationByName(allFolders, containerFolder, referencedName);
                    if (reusable is null)
                    {
                        logger?.LogWarning(
                            "INSTANCE references transformation '{TransformationName}' that is neither defined inline nor resolvable to a reusable definition reachable from mapping '{MappingName}'; its expressions are not scanned for built-in variables, so a control variable it needs may be left unseeded.",
                            referencedName, mappingName);
                        continue;
                    }

                    yield return reusable;
                }
            }
        }
    }

    /// <summary>
    /// The instance may live in a different folder than the mapplet it refers to. The folder that
    /// defines the mapplet is the one whose own <c>Mapplets</c> collection contains it; falling back
    /// to the folder the instance was found in keeps the scan going if the definition can't be
    /// located.
    /// </summary>
    private static InfPcFolder FindDefiningFolder(
        InfPcMapplet mapplet, IEnumerable<InfPcFolder>? allFolders, InfPcFolder consumingFolder)
    {
        // Matching uses reference identity, so a same-named mapplet in another folder is not
        // mistaken for the definition.
        return allFolders?.FirstOrDefault(candidate => candidate.Mapplets.Any(candidateMapplet => ReferenceEquals(candidateMapplet, mapplet)))
            ?? consumingFolder;
    }
}
