/*
 * For DBC archive notebooks, each member that is a Databricks cell advances the current notebook
 * cell id. When that cell holds code, the member's element is also recorded as a cell inventory
 * item under the new id.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Json;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class JsonMemberCollector : JsonCollectorBase<JsonMember>
{
    public override void Collect(JsonMember node, IPySclCollectorContext ctx)
    {
        if (ctx.NotebookType == NotebookType.DbcArchive && JsonCollectorHelper.IsDatabricksCell(node))
        {
            // The id moves on before the code check, so cells that hold no code still take up a
            // number.
            ctx.CurrentNotebookCellId++;
            if (JsonCollectorHelper.IsDatabricksCellCode(node))
            {
                AddCellInventoryItem(ctx, node.Element);
            }
        }
    }
}
