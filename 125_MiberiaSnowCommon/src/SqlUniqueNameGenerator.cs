using System;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public class SqlUniqueNameGenerator : IUniqueNameGenerator
{
    /// <summary>
    /// Generates a name template suffixed with the current tick count.
    /// </summary>
    public string GenerateName()
    {
        // The "{0}" placeholder is left for the caller to fill in; the tick suffix is what makes
        // successive names differ.
        return "{0}_" + DateTime.Now.Ticks;
    }
}
