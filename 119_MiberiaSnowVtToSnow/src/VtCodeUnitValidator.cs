/*
 * Code unit validator for Vertica, built from the dependency graph, the "Vertica" object
 * definition and a nested name formatter that fixes the object hierarchy.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow
{
    [Export]
    public class VtCodeUnitValidator 
        : CodeUnitValidator
    {
        [ImportingConstructor]
        public VtCodeUnitValidator(IDependencyGraph dependencyGraph, 
            [Import("Vertica")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new VtQualifiedNameFormatter()) { }

        protected class VtQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal VtQualifiedNameFormatter()
            {
            }

            /// <summary>
            /// Holds two placeholder levels, database then schema; a new list is built on every
            /// read, so changing one result never affects the next.
            /// </summary>
            protected override List<string> DbmsObjectHierarchy => new List<string>() {
                "<NoDB>",
                "<NoSchema>"
            };
        }
    }
}
