/*
 * Exposes mutable scope state for Oracle conversion: the implicit schema, the package name, the
 * procedural context, and a stack of enclosing SELECT bodies.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraScopeInformationContext
    {
        string CurrentImplicitSchema { get; set; }
        string CurrentPackageName { get; set; }
        Stack<OraSelectBody> CurrentSelect { get; set; }
        ProceduralContext ProceduralContext { get; set; }
    }
}
