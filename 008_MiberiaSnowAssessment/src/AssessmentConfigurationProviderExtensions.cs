/*
 * Resolves a source's file extension by looking up the configuration for the source's language and
 * asking its file definition.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;

public static class AssessmentConfigurationProviderExtensions
{
    public static FileExtensions GetFileExtension(this IAssessmentConfigurationProvider provider, IAstSource source)
        => provider.GetConfigurationForDialect(source.Language).FileDefinition.GetFileExtension(source);
}
