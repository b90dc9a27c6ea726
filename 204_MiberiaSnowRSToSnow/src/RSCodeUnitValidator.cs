/*
 * Checks whether a Redshift code unit translated successfully. It relies on the base validator
 * together with the dependency graph, the Redshift object definition and a Redshift name
 * formatter.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
	/// <summary>
	/// Evaluates if the translation of a source unit was successfull
	/// </summary>
	[Export]
	public class RSCodeUnitValidator : CodeUnitValidator
	{
		[ImportingConstructor]
        public RSCodeUnitValidator(IDependencyGraph dependencyGraph, [Import("RedShift")] IObjectDefinition objectDefinition)
        : base(dependencyGraph, objectDefinition, new RSQualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Adds nothing to QualifiedNameFormatter. Its internal constructor means only this
        /// assembly can create it.
        /// </summary>
        protected class RSQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal RSQualifiedNameFormatter()
            {
            }
        }
	}
}
