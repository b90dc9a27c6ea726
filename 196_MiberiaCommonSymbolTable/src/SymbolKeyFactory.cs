using Zenletia.Common.Store;
using System;
using System.Linq;

namespace Miberia.Common.SymbolTable;

public class SymbolKeyFactory
{
    /// <summary>
    /// If <paramref name="name"/> has multiple segments, a <see cref="QualifiedSymbolKey"/>
    /// will be returned, otherwise a <see cref="SymbolKey"/> is provided.
    /// </summary>
    public static Interfaces.ISymbolKey CreateKey(string name)
    {
        // Any dot makes a qualified key. "a..b" gives an empty middle part, and ".a" gives an
        // empty first part.
        if (name.IndexOf('.') != -1)
        {
            return new QualifiedSymbolKey(
                name.Split('.').Select(i => (Interfaces.ISymbolKey)new SymbolKey(i)).ToList());
        }
        else
        {
            return new SymbolKey(name);
        }
    }
}
