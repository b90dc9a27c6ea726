/*
 * Spark object definition, exported as "Spark", whose root node type is SparksUnit.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.SparkToSnow;

[Export("Spark", typeof(IObjectDefinition))]
public class SparkObjectDefinition : HvObjectDefinition
{
    public override string SourceLanguage => "Spark";

    /// <summary>
    /// Each read builds a new set, so changes made by a caller never persist.
    /// </summary>
    public override HashSet<string> RootType =>
        new() { "SparksUnit" };
}
