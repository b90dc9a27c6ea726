/*
 * Tells assessment how to classify Ansi nodes by class name. AnsisUnit is the root type, create
 * statements map to object kinds, and insert, delete, update and select nodes map to query kinds.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(IObjectDefinition))]
public class AnsiObjectDefinition : ObjectDefinition
{
    public override string SourceLanguage => "Ansi";

    /// <summary>
    /// This set is rebuilt on every read, while the dictionaries and sets below are created once
    /// per instance.
    /// </summary>
    public override HashSet<string> RootType => new HashSet<string> { "AnsisUnit" };

    public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } =
        new Dictionary<string, TopLevelType>
        {
            { "SqlCreateTable", TopLevelType.Table },
            { "SqlCreateExternalTable", TopLevelType.ExternalTable },
            { "SqlCreateView", TopLevelType.View },
            { "SqlCreateProcedure", TopLevelType.Procedure },
            { "SqlCreateFunction", TopLevelType.Function }
        };

    public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } =
        new Dictionary<string, TopLevelType>
        {
            { "SqlInsertStatement", TopLevelType.Insert },
            { "SqlDeleteStatement", TopLevelType.Delete},
            { "SqlUpdateStatement", TopLevelType.Update},
            { "SqlSelect", TopLevelType.Select},
            { "SqlSetOperation", TopLevelType.Select},
        };

    /// <summary>
    /// Both code unit node sets start empty, so no node name is listed here as supported or
    /// unsupported.
    /// </summary>
    public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>();

    public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>();
}
