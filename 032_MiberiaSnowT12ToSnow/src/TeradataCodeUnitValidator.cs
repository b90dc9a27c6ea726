/*
 * Teradata variant of the shared code unit validator. It receives the object definition exported
 * under "Teradata" through MEF and gives the base class its own qualified name formatter. Every
 * TdsUnit node is counted as top level before the base rule is consulted.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export]
    public class TeradataCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public TeradataCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("Teradata")] IObjectDefinition objectDefinition) : base(dependencyGraph, objectDefinition, new TeradataQualifiedNameFormatter())
        {
        }

        public override bool ShouldCountAsTopLevel(ICompound node, ISnowReportContext ctx)
        {
            // The type test short-circuits, so the base check runs only for nodes that are not
            // TdsUnit.
            return node is TdsUnit || base.ShouldCountAsTopLevel(node, ctx);
        }

        protected class TeradataQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal TeradataQualifiedNameFormatter()
            {
            }

            protected override List<string> DbmsObjectHierarchy
            {
                get
                {
                    // The hierarchy has one placeholder level, "N/A", and a new list is built on
                    // each access.
                    return new List<string>
                    {
                        "N/A"
                    };
                }
            }
        }
    }
}
