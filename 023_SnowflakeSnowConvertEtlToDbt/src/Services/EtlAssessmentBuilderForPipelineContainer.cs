using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Buffers per-component status, subtype, declaration name, issues and extra info for one
/// container, then flushes them to the file builder in RegisterPendingEntries. Components are keyed
/// by fullName with default (ordinal) comparison.
/// </summary>
public class EtlAssessmentBuilderForPipelineContainer : IEtlAssessmentBuilderForPipelineContainer
{
    private IEtlAssessmentBuilderForFile fileBuilder;
    private string categoryName;
    private string containerName;

    private HashSet<string> namesToCheck = new HashSet<string>();
    private Dictionary<string, EtlReplatformStatus> statusMap = new Dictionary<string, EtlReplatformStatus>();
    private Dictionary<string, string> declarationMap = new Dictionary<string, string>();
    private Dictionary<string, string> subtypes = new Dictionary<string, string>();

    private Dictionary<string, List<(IssueName, object[])>> ewis = new Dictionary<string, List<(IssueName, object[])>>();
    private Dictionary<string, Dictionary<string, object>> additionalInfo = new Dictionary<string, Dictionary<string, object>>();

    public EtlAssessmentBuilderForPipelineContainer(string categoryName, string containerName, IEtlAssessmentBuilderForFile fileBuilder)
    {
        this.fileBuilder = fileBuilder;
        this.categoryName = categoryName;
        this.containerName = containerName;
    }

    /// <summary>
    /// Registers an EWI for a given fullName.
    /// </summary>
    public void RegisterEwi(string fullName, IssueName issueName, params object[] args)
    {
        if (!ewis.TryGetValue(fullName, out var ewiList))
        {
            ewiList = new List<(IssueName, object[])>();
            ewis[fullName] = ewiList;
        }

        // Issues are appended, not deduplicated: registering the same issue twice for one
        // component reports it twice.
        ewiList.Add((issueName, args));
    }

    /// <summary>
    /// Registers additional information for a given fullName.
    /// </summary>
    public void RegisterAdditionalInfo(string fullName, string propertyName, object value)
    {
        // Called without any status, subtype or declaration registration, a name is still not
        // added to namesToCheck, so its info is never written by RegisterPendingEntries.
        if (!additionalInfo.TryGetValue(fullName, out var infoList))
        {
            infoList = new Dictionary<string, object>();
            additionalInfo[fullName] = infoList;
        }
        
        // If the property already exists and both values are dictionaries, merge them
        if (infoList.TryGetValue(propertyName, out var existingValue) && 
            existingValue is Dictionary<string, object> existingDict && 
            value is Dictionary<string, object> newDict)
        {
            foreach (var kvp in newDict)
            {
                existingDict[kvp.Key] = kvp.Value;
            }
        }
        else
        {
            infoList[propertyName] = value;
        }
    }

    /// <summary>
    /// Registers the subtype for a given fullName.
    /// </summary>
    public void RegisterSubtype(string fullName, string subtype)
    {
        // Each Register* call adds the name to namesToCheck, so any one of them is enough for the
        // component to get a replatform entry.
        namesToCheck.Add(fullName);
        subtypes[fullName] = subtype;
    }

    /// <summary>
    /// Registers the status for a given fullName.
    /// </summary>
    public void RegisterStatus(string fullName, EtlReplatformStatus status)
    {
        namesToCheck.Add(fullName);
        statusMap[fullName] = status;
    }

    /// <summary>
    /// Checks if a status has been registered for a given fullName.
    /// </summary>
    /// <param name="fullName">The full name of the component.</param>
    /// <returns>True if a status has been registered, otherwise false.</returns>
    public bool HasStatus(string fullName)
    {
        return statusMap.ContainsKey(fullName);
    }

    /// <summary>
    /// Registers the declaration name for a given fullName.
    /// </summary>
    public void RegisterDeclarationName(string fullName, string declarationName)
    {
        namesToCheck.Add(fullName);
        declarationMap[fullName] = declarationName;
    }

    /// <summary>
    /// Serializes a dictionary of additional information to a string format.
    /// </summary>
    /// <param name="additionalInfos">The dictionary of additional information to serialize.</param>
    /// <returns>A string representation of the provided additional information.</returns>
    private string GetAdditionalValueString(Dictionary<string, object> additionalInfos)
    {
        return EtlAdditionalInfoSerializer.Serialize(additionalInfos);
    }

    /// <summary>
    /// Writes one replatform entry per registered component, then its issues. Components known only
    /// through RegisterEwi or RegisterAdditionalInfo get no entry here.
    /// </summary>
    public void RegisterPendingEntries()
    {
        foreach (var fullName in namesToCheck)
        {
            IssueName[] issues = Array.Empty<IssueName>();
            if (ewis.TryGetValue(fullName, out var ewiList))
            {
                issues = ewiList.Select(e => e.Item1).ToArray();
            }
            
            // Subtype
            if (!subtypes.TryGetValue(fullName, out var subtype))
            {
                // Missing values fall back to "N/A" subtype, NotAssessed status and an empty
                // declaration name, so every entry is complete.
                subtype = "N/A";
            }            

            // Status - check for container override, then instance variable, then default
            EtlReplatformStatus status;
            // The override is asked per component but takes no fullName, so when a subclass
            // returns a value it replaces the status of every component in the container.
            var overrideStatus = GetStatusOverrideForContainerChild();
            if (overrideStatus.HasValue)
            {
                status = overrideStatus.Value;
            }
            else if (!statusMap.TryGetValue(fullName, out status))
            {
                status = EtlReplatformStatus.NotAssessed;
            }

            // Declaration name
            if (!declarationMap.TryGetValue(fullName, out var declarationName))
            {
                declarationName = string.Empty;
            }
            
            // AdditionalInfo    
            string additionalInfoValue = string.Empty;
            if (!additionalInfo.TryGetValue(fullName, out var additionalInfos))
            {
                additionalInfos = null;
            }
            else
            {
                // Additional info is serialized only when present; absent info stays as an empty
                // string.
                additionalInfoValue = GetAdditionalValueString(additionalInfos);
            }

            // Get the display name - this can be overridden for flattened containers
            var displayName = GetDisplayNameForElement(fullName);

            fileBuilder.RegisterReplatformEntry(
                categoryName,
                fullName,
                subtype,
                status,
                issues,
                kind: GetDefaultKindForContainerChild(),
                additionalInfoValue,
                declarationName,
                displayName: displayName
            );

            if (ewis.TryGetValue(fullName, out ewiList))
            {
                foreach (var (issueName, args) in ewiList)
                {
                    // Use displayName for flattened containers, fullName for normal containers
                    string componentFullName = displayName ?? fullName;
                    fileBuilder.RegisterEwiEntry(componentFullName, issueName, args);
                }
            }
        }
    }

    public IReadOnlyList<(IssueName Name, object[] Args)> GetCollectedIssuesWithArgs()
    {
        // Flattens issues from all components, in per-component registration order; component
        // order follows dictionary enumeration.
        return ewis.Values.SelectMany(ewiList => ewiList).ToList();
    }

    public IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> GetCollectedIssuesByComponent()
    {
        var collectedIssuesByComponent = new Dictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>>(ewis.Count);

        foreach (var (fullName, ewiList) in ewis)
        {
            // Copies each list so later RegisterEwi calls do not change the returned snapshot.
            collectedIssuesByComponent[fullName] = ewiList.ToList();
        }

        return collectedIssuesByComponent;
    }

    public IReadOnlySet<string> GetAssessedComponents()
    {
        // Includes components that have only issues, unlike the set written by
        // RegisterPendingEntries.
        var assessedComponents = new HashSet<string>(namesToCheck, StringComparer.Ordinal);
        assessedComponents.UnionWith(ewis.Keys);
        return assessedComponents;
    }

    /// <summary>
    /// Passed as defaultKind for every entry; subclasses override it to label the container's
    /// children.
    /// </summary>
    protected virtual string GetDefaultKindForContainerChild()
    {
        return "N/A";
    }

    /// <summary>
    /// Override this method to provide a status override for container child elements.
    /// This is used to mark elements as out of scope based on context.
    /// </summary>
    /// <returns>The status to override, or null to use the registered status.</returns>
    protected virtual EtlReplatformStatus? GetStatusOverrideForContainerChild()
    {
        return null;
    }

    /// <summary>
    /// Override this method to provide a custom display name for the element.
    /// This is used for flattened containers to show the full path in the assessment.
    /// </summary>
    /// <param name="fullName">The original full name of the element</param>
    /// <returns>The display name to use in the assessment report, or null to use the fullName as-is.</returns>
    protected virtual string GetDisplayNameForElement(string fullName)
    {
        return null;
    }
}
