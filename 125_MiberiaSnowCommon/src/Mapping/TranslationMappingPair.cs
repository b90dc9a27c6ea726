using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// One source-to-target translation region in a
/// <c>.mapping.json</c> artifact: the source snippet, how it was rendered,
/// and which target artifact(s) cite it.
/// </summary>
/// <param name="PairKind">The kind of pair that rendered the snippet.</param>
/// <param name="SourceKind">The source-tree runtime type name.</param>
/// <param name="SourceLineStart">First source line of the snippet.</param>
/// <param name="SourceLineEnd">Last source line of the snippet.</param>
/// <param name="SourceText">The source snippet.</param>
/// <param name="Targets">Target files citing this snippet.</param>
/// <param name="TargetFile">Target output file for the pair; may be <c>null</c>.</param>
internal sealed record TranslationMappingPair(
    string PairKind,
    string SourceKind,
    int SourceLineStart,
    int SourceLineEnd,
    string SourceText,
    IEnumerable<string> Targets,
    string? TargetFile)
{
    /// <summary>
    /// Builds a mapping pair from a rendered source snippet: the source
    /// runtime type name, the PrettyPrint snippet, the line bounds and the
    /// target-file attribution.
    /// </summary>
    internal static TranslationMappingPair BuildPair(
        ICompound source,
        string pairKind,
        IEnumerable<string> targets,
        string? targetFile,
        int sourceLineStart,
        int sourceLineEnd,
        AstLocatorToken locator,
        IDecorated? decorated)
    {
        // FullName is null for some runtime types, such as generic parameters, so the short Name
        // is the fallback and the kind is never null.
        string sourceKind = source.GetType().FullName ?? source.GetType().Name;
        // The snippet is rendered through the same PrettyPrint path as the conversion, with the
        // locator and optional decorations, so SourceText matches the text the pair was built
        // from.
        string sourceText = CommonUtils.PrettyPrint(source, locator, true, false, decorated);
        return new TranslationMappingPair(
            pairKind, sourceKind, sourceLineStart, sourceLineEnd, sourceText, targets, targetFile);
    }
}
