/*
 * Maps a language key ("Python" or "Py") to its assessment settings, keyed by the static
 * CurrentLanguage that callers set before reading. Each getter returns an empty result when
 * CurrentLanguage is null or empty and otherwise indexes a dictionary. GetLanguageConfigurations
 * has no such guard.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.AssessmentMode;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Snowflake.SnowConvert.PythonSnow.Common.AssessmentMode
{
    public static class AssessmentModeLanguageData
    {
        /// <summary>
        /// Set by AssessmentSetupBuilder and SmaAssessmentSetup before they call the getters below;
        /// the value must match a key exactly, since the default string comparer is case-sensitive,
        /// so "python" throws KeyNotFoundException.
        /// </summary>
        public static string CurrentLanguage { get; set; }

        private const string Python = "Python";
        private const string Py = "Py";

        /// <summary>
        /// Each table holds exactly these two keys, so any other non-empty language makes the
        /// indexers below throw.
        /// </summary>
        private static Dictionary<string, List<string>> CollectAssessmentContracts { get; } = new()
        {
            { Python, PythonConstants.CollectAssessmentContracts },
            { Py, PyConstants.CollectAssessmentContracts },
        };

        private static Dictionary<string, bool> EnableEmbeddedCategory { get; } = new()
        {
            { Python, PythonConstants.EnableEmbeddedCategory },
            { Py, PyConstants.EnableEmbeddedCategory },
        };

        private static Dictionary<string, List<string>> LanguagePrefixes { get; } = new()
        {
            { Python, PythonConstants.Prefixes },
            { Py, PyConstants.Prefixes },
        };

        private static Dictionary<string, HashSet<string>> RequiredObjectDetails { get; } = new()
        {
            { Python, PythonConstants.RequiredObjectDetails },
            { Py, PyConstants.RequiredObjectDetails },
        };

        private static Dictionary<string, List<string>> TransformationContracts { get; } = new()
        {
            { Python, PythonConstants.TransformationContracts },
            { Py, PyConstants.TransformationContracts },
        };

        /// <summary>
        /// Builds one YAML path per prefix of the current language, under an AssessmentConfig
        /// folder beside the executing assembly.
        /// </summary>
        public static List<string> GetLanguageConfigurations()
        {
            var configs = new List<string>();
            var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The {0} placeholder takes the prefix, so prefix "P" gives "<assembly
            // dir>/AssessmentConfig/PAssessmentConfig.yml".
            var fileFormat = Path.Combine(assemblyLocation, "AssessmentConfig", "{0}AssessmentConfig.yml");
            // There is no empty-language guard here: a null CurrentLanguage throws
            // ArgumentNullException and an unknown one throws KeyNotFoundException.
            foreach (var prefix in LanguagePrefixes[CurrentLanguage])
            {
                configs.Add(string.Format(fileFormat, prefix));
            }

            return configs;
        }

        public static List<string> GetCurrentTransformationContracts()
        {
            if (string.IsNullOrEmpty(CurrentLanguage))
            {
                return new List<string>();
            }

            // Returns the stored list instance itself, so a caller that mutates it changes what
            // later calls return.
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
            // Short-circuits to false for a null or empty language before the dictionary is
            // touched.
            return !string.IsNullOrEmpty(CurrentLanguage) && EnableEmbeddedCategory[CurrentLanguage];
        }
    }
}
