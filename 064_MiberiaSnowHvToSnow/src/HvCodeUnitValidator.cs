/*
 * Builds the Hive code-unit validator through composition from the dependency graph and the "Hive"
 * object definition. It passes a HvQualifiedNameFormatter that adds no behavior to the base
 * formatter.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export]
    public class HvCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public HvCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("Hive")] IObjectDefinition objectDefinition) : base(dependencyGraph, objectDefinition, new HvQualifiedNameFormatter())
        {
        }

        protected class HvQualifiedNameFormatter : QualifiedNameFormatter
        {
            /// <summary>
            /// The constructor is internal, so only this assembly can create the formatter.
            /// </summary>
            internal HvQualifiedNameFormatter()
            {
            }
        }
    }
}
