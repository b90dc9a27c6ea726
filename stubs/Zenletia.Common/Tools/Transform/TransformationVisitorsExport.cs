// Replaces the container extension Export() of the maker's framework (namespace
// Zenletia.VPlatform.Services.Transform, not in the first commit) that 120's TaskManager calls on a new
// conversion container (`var transformationVisitors = container.Export();`): it makes the container's
// TransformationVisitors, exports it into the container (where 015 EFProcess and the tasks look it up) and
// returns it.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Tools.Transform;

namespace Zenletia.VPlatform.Services.Transform;

public static class TransformationVisitorsExport
{
    public static TransformationVisitors Export(this CompositionContainer container)
    {
        ArgumentNullException.ThrowIfNull(container);
        var visitors = new TransformationVisitors(container);
        container.ComposeExportedValue(visitors);
        return visitors;
    }
}
