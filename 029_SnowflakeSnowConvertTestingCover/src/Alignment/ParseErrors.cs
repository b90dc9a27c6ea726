using System.Linq;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment
{
    /// <summary>
    /// Reports whether the grammar made sense of a piece of text, for both sides of the alignment.
    /// </summary>
    internal static class ParseErrors
    {
        /// <summary>True when the grammar could not make sense of the node or anything beneath it.</summary>
        public static bool Within(ICompound node) =>
            node.IsError || node.Descendants().OfType<ICompound>().Any(child => child.IsError);
    }
}
