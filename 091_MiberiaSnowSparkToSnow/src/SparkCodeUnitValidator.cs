/*
 * Code unit validator exported for MEF, built from the dependency graph and the "Spark" object
 * definition.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.SparkToSnow;

[Export]
public class SparkCodeUnitValidator : CodeUnitValidator
{
    [ImportingConstructor]
    public SparkCodeUnitValidator(IDependencyGraph dependencyGraph,
            [Import("Spark")] IObjectDefinition objectDefinition)
        : base(dependencyGraph, objectDefinition, new SparkQualifiedNameFormatter())
    {
    }
    /// <summary>
    /// Adds nothing to the base formatter; it exists so the validator has a Spark-specific
    /// instance.
    /// </summary>
    protected class SparkQualifiedNameFormatter : QualifiedNameFormatter
    {
        internal SparkQualifiedNameFormatter()
        {
        }
    }
}
