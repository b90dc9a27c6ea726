/*
 * Hooks PowerCenter sources, identified by "InfPcSource", into the shared preprocess base. Its
 * contract name matches the one the PowerCenter folder and dialect delegates are exported under,
 * and each file's context holds the builder and the item name.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Context;
using Miberia.Snow.Common;

[Export(typeof(IEtlPreprocessTask))]
public class InfPcPreprocessTask : BaseEtlPreprocessTask<InfPcPreprocessContext>
{
    [ImportingConstructor]
    public InfPcPreprocessTask(TransformationVisitors transformationVisitors) : base(transformationVisitors) { }

    public override string SourceType => "InfPcSource";

    protected override string PreprocessContract => "InfPcPreprocess";

    protected override InfPcPreprocessContext CreateContext(IAstSource source, ref AstSourceBuilder builder) =>
        new()
        {
            ItemInstance = builder,
            ParentFilePath = source.GetItemName(),
        };
}
