/*
 * Validates BigQuery code units by giving the shared base validator the dependency graph, the
 * "BigQuery" object definition and a BigQuery name formatter.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export]
    public class BQCodeUnitValidator: CodeUnitValidator
    {
        [ImportingConstructor]
        public BQCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("BigQuery")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new BQQualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Declares nothing of its own, so every formatting rule comes from QualifiedNameFormatter.
        /// </summary>
        protected class BQQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal BQQualifiedNameFormatter()
            {
            }
        }


    }
}
