using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Artifact builder for <c>CREATE PROCEDURE</c> scripts, including the
/// procedural body.
/// </summary>
[Export(typeof(ITestbedObjectArtifactBuilder))]
public sealed class TestbedProcedureArtifactBuilder : TestbedRoutineArtifactBuilder
{
    /// <summary>
    /// Creates the builder with its composed dependencies.
    /// </summary>
    /// <param name="querySurfaceBuilder">Query-surface builder shared by all artifacts.</param>
    /// <param name="store">Session mining store.</param>
    /// <param name="bindingIndexBuilder">Parameter binding index builder.</param>
    /// <param name="branchParameterIndex">Branch parameter index.</param>
    /// <param name="callArgumentIndex">Outgoing call argument index.</param>
    [ImportingConstructor]
    public TestbedProcedureArtifactBuilder(
        ITestbedQuerySurfaceBuilder querySurfaceBuilder,
        ITestbedMiningStore store,
        ITestbedParameterBindingIndexBuilder bindingIndexBuilder,
        ITestbedBranchParameterIndex branchParameterIndex,
        ITestbedCallArgumentIndex callArgumentIndex)
        : base(querySurfaceBuilder, store, bindingIndexBuilder, branchParameterIndex, callArgumentIndex)
    {
    }

    /// <inheritdoc />
    public override string ObjectType => "PROCEDURE";
}
