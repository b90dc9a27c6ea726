/*
 * Netezza object definition over the PostgreSQL one, naming NzsUnit as the root node type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Netezza.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
    [Export("Netezza", typeof(IObjectDefinition))]
    public class NzObjectDefinition : PgObjectDefinition
    {
        public override string SourceLanguage => "Netezza";

        /// <summary>
        /// The getter builds a new set on every access, so changes made by a caller are not kept.
        /// </summary>
        public override HashSet<string> RootType => new()
        {
            nameof(NzsUnit),
        };
    }
}
