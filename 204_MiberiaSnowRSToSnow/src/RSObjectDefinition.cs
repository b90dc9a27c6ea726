/*
 * Describes RedShift source objects for assessment by extending the PostgreSQL definition. It adds
 * the RedShift merge statement to the top-level query types and names RSsUnit as the only root
 * node type. A node counts as top level when its name is a key of the top-level object type names
 * or is in the context-dependent set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using CommonTypes = Miberia.Snow.Assessment.TopLevelType;

namespace Miberia.Snow.RSToSnow
{
    [Export("RedShift", typeof(IObjectDefinition))]
    public class RSObjectDefinition : PgToSnow.PgObjectDefinition
    {
        public override string SourceLanguage { get { return "RedShift"; } }

        #region Top Level Entries

        public override Dictionary<string, CommonTypes> TopLevelQueryTypeNames
        {
            get
            {
                var typeNames = base.TopLevelQueryTypeNames;
                // TryAdd leaves an existing RSMergeStatement entry as it is instead of throwing on
                // the duplicate key.
                typeNames.TryAdd("RSMergeStatement", CommonTypes.Merge);
                return typeNames;
            }
        }

        public override HashSet<string> RootType
        {
            // A new set is built on every read, so a caller that changes it does not affect later
            // reads.
            get { return new HashSet<string> { "RSsUnit" }; }
        }

        public override bool IsTopLevelObject(string nodeName)
        {
            return TopLevelObjectTypeNames.TryGetValue(nodeName, out _) || ContextDependantTopLevelObjects.Contains(nodeName);
        }

        #endregion
    }
}
