/*
 * Exports a code unit validator that passes the dependency graph, the "Snowflake" object
 * definition and its own name formatter to the base.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export]
    public  class SfCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public SfCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("Snowflake")] IObjectDefinition objectDefinition) : base(dependencyGraph, objectDefinition, new SfQualifiedNameFormatter()) 
        {
        }

        /// <summary>
        /// Adds nothing to the base formatter. Its internal constructor keeps construction inside
        /// this assembly.
        /// </summary>
        protected class SfQualifiedNameFormatter : CodeUnitValidator.QualifiedNameFormatter
        {
            internal SfQualifiedNameFormatter()
            {
            }
        }
    }
}
