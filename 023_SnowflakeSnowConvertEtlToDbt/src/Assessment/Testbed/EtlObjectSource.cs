/*
 * Wraps each object in the ETL mining registry as a testbed emission keyed by its store key and
 * display id. The registry snapshot is read once, when iteration first starts, so objects
 * registered after that are not seen in that pass. Each emission holds a delegate, so Build and
 * its query-surface lookup run only when the consumer invokes it.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>Emits one testbed routine object per object in the ETL mining registry. Each object's model
/// is built lazily from the query surface recorded under its store key; an object without a query
/// surface yields no model.</summary>
[Export(typeof(ITestbedObjectSource))]
public sealed class EtlObjectSource : ITestbedObjectSource
{
    private readonly IEtlMiningObjectRegistry registry;
    private readonly ITestbedQuerySurfaceBuilder querySurfaceBuilder;

    [ImportingConstructor]
    public EtlObjectSource(IEtlMiningObjectRegistry registry, ITestbedQuerySurfaceBuilder querySurfaceBuilder)
    {
        this.registry = registry;
        this.querySurfaceBuilder = querySurfaceBuilder;
    }

    public IEnumerable<TestbedObjectToEmit> Enumerate()
    {
        // Each lambda captures its own loop variable, so every deferred Build sees the object it
        // was yielded with.
        foreach (EtlMinedObject mined in registry.Snapshot())
            yield return new TestbedObjectToEmit(
                mined.StoreKey,
                mined.DisplayId,
                () => Build(mined));
    }

    private ITestbedObjectModel Build(EtlMinedObject mined)
    {
        // The surface is looked up by the object's store key. The surface's branch, predicate,
        // edge, assignment and semi/anti data go to the constructor, and its other lists are
        // passed unchanged to init properties.
        TestbedQuerySurface? surface = querySurfaceBuilder.Build(mined.StoreKey);
        return surface is null
            ? null
            : new TestbedRoutineObject(
                mined.DisplayId,
                mined.ObjectType,
                surface.Branches,
                surface.Predicates,
                surface.Edges,
                surface.Assignments,
                surface.SemiAnti)
            {
                DerivedColumns = surface.DerivedColumns,
                DerivedColumnDefinitions = surface.DerivedColumnDefinitions,
                InputFiles = surface.InputFiles,
                KeyUsages = surface.KeyUsages,
                InsertTargets = surface.InsertTargets,
                HttpRequests = surface.HttpRequests,
                ScriptInputFiles = surface.ScriptInputFiles
            };
    }
}
