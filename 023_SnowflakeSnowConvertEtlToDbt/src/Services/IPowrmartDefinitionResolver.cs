/*
 * Resolves an InfPc instance element to its transformation, source or target definition, and to
 * the reusable-transformation key it comes from.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IPowrmartDefinitionResolver
{
    /// <summary>
    /// The NotNullWhen attributes tell the compiler that both out values are non-null whenever this
    /// returns true.
    /// </summary>
    bool TryGetTransformationDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcTransformation? definition,
        [NotNullWhen(true)] out string? fullName);

    ReusableTransformationKey? GetDeclaringOrigin(InfPcInstanceElement instance);

    InfPcTarget? GetTargetDefinition(InfPcInstanceElement instance);

    bool TryGetSourceDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcSourceElement? definition,
        [NotNullWhen(true)] out string? owningFolderName);
}
