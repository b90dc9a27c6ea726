/*
 * Code unit validator for Greenplum. It passes the dependency graph, the Greenplum object
 * definition and its own formatter to the base validator.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    [Export]
    public class GPCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public GPCodeUnitValidator(
            IDependencyGraph dependencyGraph,
            [Import("Greenplum")] IObjectDefinition objectDefinition)
            : base(
                  dependencyGraph,
                  objectDefinition,
                  new GPQualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Adds nothing to QualifiedNameFormatter; its internal constructor lets only this assembly
        /// create instances, such as the one passed to the base above.
        /// </summary>
        protected class GPQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal GPQualifiedNameFormatter()
            {
            }
        }
    }
}
