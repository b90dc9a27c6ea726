/*
 * For Ipynb notebooks, walks each member of a JSON object, advances the notebook cell id and
 * records the source of code cells as cell inventory items. The code and markdown checks look at
 * the whole object, while the source check looks at each member. Within one cell object, each cell
 * member that is not the source moves the id on. Source entries are recorded under the id reached
 * at that point.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Json;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class JsonMembersCollector : JsonCollectorBase<JsonMembers>
{
    public override void Collect(JsonMembers node, IPySclCollectorContext ctx)
    {
        if(ctx.NotebookType == NotebookType.Ipynb)
        {
            foreach (var member in node.Member)
            {
                if (JsonCollectorHelper.IsJupyterCell(member))
                {
                    var jupyterCode = JsonCollectorHelper.IsJupyterCode(node);
                    var jupyterMarkdown = JsonCollectorHelper.IsJupyterMarkdown(node);
                    var jupyterSource = JsonCollectorHelper.IsJupyterSource(member);

                    if ((jupyterCode || jupyterMarkdown) && !jupyterSource)
                    {
                        ctx.CurrentNotebookCellId++;
                    }

                    if (jupyterCode && jupyterSource)
                    {
                        // A source given as an array is recorded one element per item. An array
                        // with no Elements value records nothing, and a source of any other shape
                        // is recorded as one item.
                        if(member.Element is JsonArray jsonArray)
                        {
                            if (jsonArray.Elements.HasValue)
                            {
                                foreach(var jsonElement in jsonArray.Elements.Value.Element)
                                {
                                    AddCellInventoryItem(ctx, jsonElement);
                                }
                            }
                        }
                        else
                        {
                            AddCellInventoryItem(ctx, member.Element);
                        }
                    }
                }
            }
        }
    }
}
