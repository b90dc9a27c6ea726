/*
 * Holds per-language assessment settings in static tables keyed by the source language name, and
 * answers for whichever language CurrentLanguage selects. Only the Scala key is filled in. Callers
 * set CurrentLanguage first. The getters then return the matching entry, or an empty result when
 * no language is set.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Common.Scala;
using System.IO;

namespace Snowflake.SnowConvert.SparkSnow.Common.AssessmentMode;

public static class AssessmentModeLanguageData
{
    private const string Scala = nameof(SourceLanguage.Scala);
    private const string Scl = nameof(Scl);
    /// <summary>
    /// Starts empty, so the guarded getters return empty results until a language is assigned.
    /// </summary>
    public static string CurrentLanguage { get; set; } = string.Empty;

    private static Dictionary<string, List<string>> CollectAssessmentContracts { get; } = new()
    {
        { Scala, [$"{Scala}->Snow"] }
    };

    private static Dictionary<string, bool> EnableEmbeddedCategory { get; } = new()
    {
        { Scala, true }
    };

    private static Dictionary<string, List<string>> LanguagePrefixes { get; } = new()
    {
        { Scala, [Scl] }
    };

    private static Dictionary<string, HashSet<string>> RequiredObjectDetails { get; } = new()
    {
        { Scala, [nameof(SclObjectDef)] }
    };

    private static Dictionary<string, List<string>> TransformationContracts { get; } = new()
    {
        { Scala, [$"{Scala}->Snow"] }
    };

    /// <summary>
    /// Expands a path pattern once per prefix of the current language. For Scala, the single prefix
    /// Scl gives &lt;assembly directory&gt;/AssessmentConfig/SclAssessmentConfig.yml. This method
    /// has no empty-language guard, so CurrentLanguage must already be a key of the tables.
    /// </summary>
    public static List<string> GetLanguageConfigurations()
    {
        var languageConfigs = new List<string>();
        var configPathBase = Path.Combine(
            AssembliesHelper.GetAssemblyLocation(), "AssessmentConfig", "{0}AssessmentConfig.yml");
        foreach (var prefix in LanguagePrefixes[CurrentLanguage])
        {
            languageConfigs.Add(string.Format(configPathBase, prefix));
        }

        return languageConfigs;
    }

    public static List<string> GetCurrentTransformationContracts()
    {
        if (string.IsNullOrEmpty(CurrentLanguage))
        {
            return new List<string>();
        }

        // Returns the stored list itself, so any change a caller makes to it persists for later
        // calls.
        return TransformationContracts[CurrentLanguage];
    }

    public static List<string> GetCurrentAssessmentContracts()
    {
        if (string.IsNullOrEmpty(CurrentLanguage))
        {
            return new List<string>();
        }

        return CollectAssessmentContracts[CurrentLanguage];
    }

    public static HashSet<string> GetCurrentRequiredObjectDetails()
    {
        if (string.IsNullOrEmpty(CurrentLanguage))
        {
            return new HashSet<string>();
        }

        return RequiredObjectDetails[CurrentLanguage];
    }

    public static bool GetCurrentEnableEmbeddedCategory()
    {
        // Short-circuiting skips the dictionary lookup when no language is set and returns false.
        return !string.IsNullOrEmpty(CurrentLanguage) && EnableEmbeddedCategory[CurrentLanguage];
    }
}
