/*
 * Builds the Netezza code unit validator from the dependency graph and the "Netezza" object
 * definition. It adds a name formatter that inherits all behaviour from QualifiedNameFormatter.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Netezza.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.NzToSnow
{
    [Export]
    public class NzCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public NzCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("Netezza")] IObjectDefinition objectDefinition)
             : base(dependencyGraph, objectDefinition, new NzQualifiedNameFormatter())
        {
        }
        protected class NzQualifiedNameFormatter : QualifiedNameFormatter
        {
            /// <summary>
            /// Internal, so only this assembly can create the formatter; the validator's base call
            /// is where the instance is made.
            /// </summary>
            internal NzQualifiedNameFormatter()
            {
            }
        }
    }
}
