/*
 * Registers through MEF a routine artifact builder for the FUNCTION object type. All constructor
 * dependencies pass unchanged to the shared routine base, and only ObjectType differs.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Testbed;

[Export(typeof(ITestbedObjectArtifactBuilder))]
public sealed class TestbedFunctionArtifactBuilder : TestbedRoutineArtifactBuilder {
	[ImportingConstructor]
	public TestbedFunctionArtifactBuilder(
		ITestbedQuerySurfaceBuilder querySurfaceBuilder,
		ITestbedMiningStore store,
		ITestbedParameterBindingIndexBuilder bindingIndexBuilder,
		ITestbedBranchParameterIndex branchParameterIndex,
		ITestbedCallArgumentIndex callArgumentIndex)
		: base(querySurfaceBuilder, store, bindingIndexBuilder, branchParameterIndex, callArgumentIndex) {
	}

	public override string ObjectType => "FUNCTION";
}
