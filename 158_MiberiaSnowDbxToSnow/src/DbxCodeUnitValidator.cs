/*
 * Exports the Databricks code unit validator, which the base validator drives with the injected
 * dependency graph, the Databricks object definition and a Databricks qualified name formatter.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.DbxToSnow
{
    [Export]
    public class DbxCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public DbxCodeUnitValidator(IDependencyGraph dependencyGraph,
                                  [Import("Databricks")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new DbxQualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Adds no behaviour; all formatting is inherited from QualifiedNameFormatter.
        /// </summary>
        protected class DbxQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal DbxQualifiedNameFormatter() : base()
            {
            }
        }
    }
}
