/*
 * MEF-exported PostgreSQL code-unit validator that wraps the dependency graph and object
 * definition with its own qualified-name formatter.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export]
public class PgCodeUnitValidator : CodeUnitValidator
{
    [ImportingConstructor]
    public PgCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("PostgreSQL")] IObjectDefinition objectDefinition)
        : base(dependencyGraph, objectDefinition, new PgQualifiedNameFormatter())
    { }

    /// <summary>
    /// Adds no behaviour to QualifiedNameFormatter.
    /// </summary>
    protected class PgQualifiedNameFormatter : QualifiedNameFormatter
    {
        internal PgQualifiedNameFormatter()
        {
        }
    }
}
