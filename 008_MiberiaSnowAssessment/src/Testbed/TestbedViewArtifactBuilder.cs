/*
 * Turns a code unit item into a view model by asking the injected query surface builder for the
 * item's object id's surface, then copying that surface's branches, predicates, edges,
 * assignments, semi/anti entries and JSON sources into a view typed VIEW.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Builds a view artifact from the accumulated branches of its query surface.
/// </summary>
[Export(typeof(ITestbedObjectArtifactBuilder))]
[method: ImportingConstructor]
public sealed class TestbedViewArtifactBuilder(
    ITestbedQuerySurfaceBuilder querySurfaceBuilder) : ITestbedObjectArtifactBuilder
{
    /// <inheritdoc/>
    public string ObjectType => "VIEW";

    /// <inheritdoc/>
    public ITestbedObjectModel? Build(ICodeUnitItem item)
    {
        // When the builder yields null, Build returns null instead of an empty view.
        if (querySurfaceBuilder.Build(item.ObjectId) is not { } querySurface)
        {
            return null;
        }

        // JsonSources goes through the object initializer, not the constructor arguments.
        return new TestbedView(
            item.ObjectId,
            ObjectType,
            querySurface.Branches,
            querySurface.Predicates,
            querySurface.Edges,
            querySurface.Assignments,
            querySurface.SemiAnti)
        {
            JsonSources = querySurface.JsonSources,
        };
    }
}
