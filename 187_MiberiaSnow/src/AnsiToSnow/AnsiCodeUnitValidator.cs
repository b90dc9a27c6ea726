/*
 * Validates Ansi code units against the dependency graph and the "Ansi" object definition.
 * Qualified names are formatted with a two-level hierarchy of placeholder levels.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export]
public class AnsiCodeUnitValidator : CodeUnitValidator
{
    [ImportingConstructor]
    public AnsiCodeUnitValidator(
        IDependencyGraph dependencyGraph,
        [Import("Ansi")] IObjectDefinition objectDefinition)
        : base(dependencyGraph, objectDefinition, new AnsiQualifiedNameFormatter())
    {
    }

    protected class AnsiQualifiedNameFormatter : QualifiedNameFormatter
    {
        internal AnsiQualifiedNameFormatter() { }

        /// <summary>
        /// A new list is built on every read, so a caller that changes it does not affect later
        /// reads.
        /// </summary>
        protected override List<string> DbmsObjectHierarchy => new List<string> { "<NoDB>", "<NoSchema>" };
    }
}
