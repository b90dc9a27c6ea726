/*
 * Turns a name into a key. A dotted name becomes a qualified key with one simple key per segment,
 * and any other name becomes a single simple key.
 */
using System.Linq;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.Common.SymbolTable
{
    public class SymbolKeyFactory
    {
        public static ISymbolKey CreateKey(string name)
        {
            if (name.IndexOf('.') != -1)
            {
                return new QualifiedSymbolKey(name.Split('.')
                    .Select(i => new SymbolKey(i))
                    .ToList<ISymbolKey>());
            }
            return new SymbolKey(name);
        }
    }
}
