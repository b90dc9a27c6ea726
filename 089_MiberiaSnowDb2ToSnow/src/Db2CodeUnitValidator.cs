/*
 * Exports the DB2 code unit validator, which hands the dependency graph, the DB2 object definition
 * and a DB2 qualified-name formatter to the shared validator.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow
{
    [Export]
		
		public class Db2CodeUnitValidator
        : CodeUnitValidator
    {

        [ImportingConstructor]
        public Db2CodeUnitValidator(
            IDependencyGraph dependencyGraph,
            [Import("DB2")]IObjectDefinition objectDefinition)
         : base(dependencyGraph, objectDefinition, new Db2QualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Adds nothing to the base formatter, and its internal constructor limits creation to this
        /// assembly.
        /// </summary>
        protected class Db2QualifiedNameFormatter : QualifiedNameFormatter
        {
            internal Db2QualifiedNameFormatter()
            {
            }
        }
    }
}
