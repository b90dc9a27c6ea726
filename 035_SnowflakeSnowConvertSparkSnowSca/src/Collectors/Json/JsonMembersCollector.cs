/*
 * Walks the members of a JSON object, looking for Jupyter cell members. A cell member that is not
 * the source, inside an object judged to be a code or markdown cell, advances the shared notebook
 * cell counter. The source member of a code cell goes to the cell inventory. An array source adds
 * one item per element, and any other value adds a single item for the whole value.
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
    public class JsonMembersCollector : JsonCollectorBase<JsonMembers>
    {
        private const string CommandText = "command";

        protected override void Collect(JsonMembers node, IPySclCollectorContext ctx)
        {
            foreach (var member in node.Member)
            {
                if (JsonCollectorHelper.IsJupyterCell(member))
                {
                    // The code and markdown tests look at the enclosing object, while the cell and
                    // source tests look at the member itself.
                    var isJupyterCode = JsonCollectorHelper.IsJupyterCode(node);
                    var isMarkdown = JsonCollectorHelper.IsJupyterMarkdown(node);
                    var isSource = JsonCollectorHelper.IsJupyterSource(member);
                    // Markdown cells also advance the count, even though none of their content is
                    // inventoried.
                    if ((isJupyterCode || isMarkdown) && !isSource)
                    {
                        ctx.CurrentNotebookCellId++;
                    }

                    if (isJupyterCode && isSource)
                    {
                        if (member.Element is JsonArray array)
                        {
                            // An empty source array adds nothing.
                            if (array.Elements.HasValue)
                            {
                                foreach (var element in array.Elements.Value.Element)
                                {
                                    AddCellInventoryItem(ctx, element);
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
