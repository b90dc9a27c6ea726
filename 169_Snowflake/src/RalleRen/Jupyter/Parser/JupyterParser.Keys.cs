// Added: TryGetElementByKey, which the notebook-language lookups of JupyterParser call but the first commit
// does not hold; written from its callers (a member of a JSON object looked up by its key).
using System;
using System.Linq;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Jupyter.Parser
{
    public partial class JupyterParser
    {
        /// <summary>
        /// The element of the member named <paramref name="key"/> (the quoted key compared without case, as the
        /// cell-type lookup does) when it is a <typeparamref name="T"/>; false when there is no such member.
        /// </summary>
        private static bool TryGetElementByKey<T>(JsonMembers members, string key, out T element)
            where T : JsonElement
        {
            element = members?.Member
                .FirstOrDefault(m => string.Equals(m.String.Text, "\"" + key + "\"", StringComparison.OrdinalIgnoreCase))?
                .Element as T;
            return element != null;
        }
    }
}
