
/*
 * Code-unit validator for Sybase. It passes the dependency graph, the Sybase object definition and
 * its own qualified-name formatter to the base validator.
 */
namespace Miberia.Snow.SyToSnow
{
    using System.ComponentModel.Composition;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.TSqlToSnow;

    [Export]
    public class SyCodeUnitValidator: CodeUnitValidator
    {
        [ImportingConstructor]
        public SyCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("Sybase")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new SyQualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Adds no members to the base formatter. Its internal constructor limits creation to this
        /// assembly.
        /// </summary>
        protected class SyQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal SyQualifiedNameFormatter()
            { }
        }
    }
}
