/*
 * Hooks SSIS packages, identified by "DtsxSource", into the shared preprocess base under the
 * "SsisPreprocess" contract that the SSIS delegates are exported with. Each file gets a new
 * context holding the builder and the item name, with an empty executable stack and an empty
 * variable set.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Context;
using Miberia.Snow.Common;

[Export(typeof(IEtlPreprocessTask))]
public class SsisPreprocessTask : BaseEtlPreprocessTask<SsisPreprocessContext>
{
    [ImportingConstructor]
    public SsisPreprocessTask(TransformationVisitors transformationVisitors) : base(transformationVisitors) { }

    public override string SourceType => "DtsxSource";

    protected override string PreprocessContract => "SsisPreprocess";

    protected override SsisPreprocessContext CreateContext(IAstSource source, ref AstSourceBuilder builder) =>
        new()
        {
            ItemInstance = builder,
            ParentFilePath = source.GetItemName(),
        };
}
