/*
 * Adds a LINQ-based prepend for AST sequences that copies the items into a new array with the item
 * first.
 */
using Zenletia.Common.AST;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public static class SequenceExtensions
    {
        public static Sequence<T> Prepend<T>(this Sequence<T> seq, T item) where T : class, IAst
        {
            return seq.AsEnumerable().Prepend(item).ToArray();
        }
    }
}
