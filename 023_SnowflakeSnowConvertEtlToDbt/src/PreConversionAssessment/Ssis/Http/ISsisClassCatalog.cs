using System.Collections.Generic;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Looks up the declarations of a class across the script's files and their members.
/// </summary>
public interface ISsisClassCatalog
{
    /// <summary>
    /// One inner list per match, since a partial class can be declared across several files.
    /// </summary>
    IReadOnlyList<IReadOnlyList<TypeDeclarationSyntax>> Declarations(SsisScriptTrees trees, TypeSyntax type);
    /// <summary>
    /// The type's name without qualifiers or generic arguments.
    /// </summary>
    string SimpleName(TypeSyntax type);
    /// <summary>
    /// Members merged across all partial declarations, keyed by name.
    /// </summary>
    IReadOnlyDictionary<string, string> Members(IReadOnlyList<TypeDeclarationSyntax> declarations);
}
