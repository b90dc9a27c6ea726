/*
 * Object definition for Sybase, naming "SysUnit" as the root node type.
 */
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(IObjectDefinition))]
    public class SyObjectDefinition : TSqlObjectDefinition
    {
        public override string SourceLanguage => "Sybase";
        /// <summary>
        /// A new set is built on every read, so callers that change it do not affect later reads.
        /// </summary>
        public override HashSet<string> RootType => new HashSet<string> { "SysUnit" };
    }
}
