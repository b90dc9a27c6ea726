/*
 * Creates a TransformationVisitors bound to the container and registers that same instance as an
 * export in it. Later imports of TransformationVisitors resolve to the returned object.
 */
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace Miberia.Snow.ConversionTool
{
    static class TransformationVisitorsExt
    {
        internal static TransformationVisitors Export(CompositionContainer container)
        {
            var transforms = new TransformationVisitors(container);
            AttributedModelServices.ComposeExportedValue(container, transforms);
            return transforms;
        }
    }
}
