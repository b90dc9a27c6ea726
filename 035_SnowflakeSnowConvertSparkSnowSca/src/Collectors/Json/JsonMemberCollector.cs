/*
 * Inspects each JSON member of a notebook as the walk reaches it. A member that marks a notebook
 * cell advances the shared cell counter in the context. A member that holds Databricks cell code
 * is added to the cell inventory.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Json
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class JsonMemberCollector : JsonCollectorBase<JsonMember>
    {
        private const string CommandText = "command";

        protected override void Collect(JsonMember node, IPySclCollectorContext ctx)
        {
            // The counter is bumped before the code check, so if one member passes both tests the
            // counter has already moved when the item is added.
            if (JsonCollectorHelper.IsNotebookCell(node))
            {
                ctx.CurrentNotebookCellId++;
            }

            if (JsonCollectorHelper.IsDatabricksCellCode(node))
            {
                AddCellInventoryItem(ctx, node.Element);
            }
        }
    }
}
