using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Per-language rules for classifying, sizing and scoring source objects.
/// </summary>
public interface IObjectDefinition
{
    public string SourceLanguage { get; }
    // List of object types that need to be shown on the object inventory.
    // Mandatory to define the name property.
    public Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; }
    // List of object types that need to be shown on the object inventory, 
    // but not estimation
    // Mandatory to define the name property.
    public Dictionary<string, TopLevelType> TopLevelDataControlTypeNames { get; }
    // List of object types that need to be shown on the object inventory, 
    // but not estimation
    // Mandatory to define the name property.
    public Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; }
    // List of object scripting types that need to be shown on the object inventory.
    // Mandatory to define the name propert
    public Dictionary<string, ScriptCommandType> ScriptCommandTypeNames { get; }
    // Types within TopLevelObject type names
    public HashSet<string> SupportedTopLevelCodeUnitNodes { get; }
    // Types within TopLevelObject type names
    public HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; }
    // Complete type names 
    public HashSet<string> TopLevelTypeNames { get; }
    // Types indexed by name
    public HashSet<string> TopLevelCodeUnits { get; }
    /// <summary>
    /// Totals that top-level types roll up into; see ShouldCountInTotalCategory.
    /// </summary>
    public IEnumerable<TopLevelObjectTotal> TotalCategories { get; }
    /// <summary>
    /// Node type names that count as roots.
    /// </summary>
    public HashSet<string> RootType { get; }
    public string ScriptingLanguageName { get; }
    // User-defined top-level types for non-standard code units (e.g. "Store Proc", "Scalar Function")
    public IEnumerable<CustomTopLevelObject> CustomizedTopLevelObjects { get; }
    //List of top level types that should may fall intro functional difference because of contextual information
    public HashSet<string> ContextDependantTopLevelObjects { get; }
    /// <summary>
    /// Maps exact custom object summary strings to a TopLevelType without regex.
    /// Keys must match the exact string produced by GetObjectSummaryKey() for the object type.
    /// </summary>
    public Dictionary<string, TopLevelType> CustomObjectSummaryKeyMappings { get; }
    //Get the predefined details for a given node;
    string GetObjectSummaryKey(IDetailedConversionEntry nodeConversionEntry);
    /// <summary>
    /// Scores an object type; the score is a double, not a whole number.
    /// </summary>
    double GetObjectScore(string objectType);
    /// <summary>
    /// The out type is meaningful only when the method returns true.
    /// </summary>
    bool IsTopLevelObject(ObjectSummary objectSummary, out TopLevelType type);
    bool IsTopLevelObject(string nodeName);
    bool IsTopLevelCodeUnit(ObjectSummary objectSummary);
    bool IsDataControlLanguage(string nodeName, out TopLevelType type);
    bool IsScriptCommand(string nodeName, out ScriptCommandType type);
    /// <summary>
    /// The out total is null when the type counts toward no total category.
    /// </summary>
    bool ShouldCountInTotalCategory(TopLevelType type, out TopLevelObjectTotal? total);
    /// <summary>
    /// Size and manual effort both come from lines of code and object type.
    /// </summary>
    string GetObjectSize(int loc, string objectType);
    int GetObjectManualEffort(int loc, string objectType);
    /// <summary>
    /// Gives a priority for a size string returned by GetObjectSize.
    /// </summary>
    int GetSizePriority(string size);
    bool ShouldShowConversionEntry(IDetailedConversionEntry entry);
    /// <summary>
    /// Microsoft TSQL-specific routine type mapping. Overridden by Super-T languages.
    /// </summary>
    TopLevelType GetTopLevelType(Zenletia.Common.AST.ICompound node, ISnowReportContext reportContext);

}
