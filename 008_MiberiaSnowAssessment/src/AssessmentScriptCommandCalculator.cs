/*
 * Totals the script commands found among a summary's object summaries and reports occurrence and
 * conversion-rate fields per command type. SummarizeInformation walks GetObjectSummaries, which
 * keeps only objects the configured object definition identifies as script commands. As it walks,
 * it records the first summary seen for each command type in objectsFound. EnumerateFields then
 * emits three fields for each recorded type. The counters and objectsFound build up across calls
 * until Clear, so the fields reflect only summaries that have already been walked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IAssessmentCalculator))]
    [Export(typeof(IAssessmentScriptCommandCalculator))]
    public class AssessmentScriptCommandCalculator : AssessmentCalculator, IAssessmentScriptCommandCalculator
    {
        private readonly IAssessmentConfigurationProvider configurationProvider;
        /// <summary>
        /// Keyed by command type and holding only the first ObjectSummary seen for each type. Later
        /// summaries of the same type add to the total count but not to the per-type fields.
        /// </summary>
        private readonly Dictionary<ScriptCommandType, ObjectSummary> objectsFound;
        private readonly IPercentageCalculator conversionRateCalculator;
        /// <summary>
        /// Sum of TotalOccurrences over every script-command summary walked, including repeats of a
        /// type.
        /// </summary>
        private int totalCommandsCount;
        /// <summary>
        /// Count of distinct command types; it grows only when objectsFound gains a new key.
        /// </summary>
        private int totalUniqueCommandsCount;

        [ImportingConstructor]
        public AssessmentScriptCommandCalculator(
            ILocationService locationService,
            IPercentageCalculator conversionRateCalculator,
            IAssessmentConfigurationProvider configurationProvider
        )
        {
            // Throws at construction if the provider or its Configuration is null, because
            // ObjectDefinition is read through it on every lookup.
            ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);
            objectsFound = [];
            this.conversionRateCalculator = conversionRateCalculator;
            this.configurationProvider = configurationProvider;
        }

        [AssessmentField]
        public int SqlPlusTotalCommandsCount => totalCommandsCount;

        /// <summary>
        /// The int counter is widened implicitly to the double this property returns.
        /// </summary>
        [AssessmentField]
        public double SqlPlusTotalUniqueCommandsCount => totalUniqueCommandsCount;

        private IObjectDefinition ObjectDefinition => configurationProvider.Configuration.ObjectDefinition;

        /// <summary>
        /// objectsFound is emptied here together with the counts, so every command type is
        /// counted again after a Clear.
        /// </summary>
        public override void Clear()
        {
            totalCommandsCount = 0;
            totalUniqueCommandsCount = 0;
            objectsFound.Clear();

            base.Clear();
        }

        protected override IEnumerable<IAssessmentField> EnumerateFields(IAssessmentSummary summary)
        {
            foreach (var field in EnumerateScriptCommandSummaries())
            {
                yield return field;
            }
        }

        protected override void SummarizeInformation(IAssessmentSummary summary)
        {
            // GetObjectSummaries is lazy, so objectsFound and the unique count change only as this
            // loop pulls each item.
            foreach (var summaryData in GetObjectSummaries(summary))
            {
                SummarizeOverallScriptCommandInformation(summaryData);
            }
        }

        private void SummarizeOverallScriptCommandInformation(ObjectSummary summary)
        {
            totalCommandsCount += summary.TotalOccurrences;
        }

        private IEnumerable<IAssessmentField> EnumerateScriptCommandSummaries()
        {
            // Order of the emitted fields follows the dictionary's enumeration; it is not sorted.
            foreach (var scriptCommandObject in objectsFound)
            {

                yield return GetTotalOccurrences(scriptCommandObject);
                yield return GetCharacterConversionRate(scriptCommandObject);
                yield return GetLoCConversionRate(scriptCommandObject);
            }
        }

        private AssessmentFieldAttribute GetTotalOccurrences(KeyValuePair<ScriptCommandType, ObjectSummary> scriptCommandObject)
        {
            // The field name joins the scripting language name, the command type and the field
            // kind with no separator. The occurrence count is formatted with the current culture.
            return new(ObjectDefinition.ScriptingLanguageName + scriptCommandObject.Key.ToString() + ScriptCommandField.TotalOccurrences.ToString(), scriptCommandObject.Value.TotalOccurrences.ToString());
        }

        private AssessmentFieldAttribute GetCharacterConversionRate(KeyValuePair<ScriptCommandType, ObjectSummary> scriptCommandObject)
        {
            // The rate is formatted with the invariant culture, so it always shows a decimal point
            // rather than a comma.
            return new(ObjectDefinition.ScriptingLanguageName + scriptCommandObject.Key.ToString() + ScriptCommandField.CharacterConversionRate.ToString(), conversionRateCalculator.GetRate(scriptCommandObject.Value.CharacterConversionRate).ToString(CultureInfo.InvariantCulture));
        }

        private AssessmentFieldAttribute GetLoCConversionRate(KeyValuePair<ScriptCommandType, ObjectSummary> scriptCommandObject)
        {
            return new(ObjectDefinition.ScriptingLanguageName + scriptCommandObject.Key.ToString() + ScriptCommandField.LoCConversionRate.ToString(), conversionRateCalculator.GetRate(scriptCommandObject.Value.LineConversionRate).ToString(CultureInfo.InvariantCulture));
        }

        private IEnumerable<ObjectSummary> GetObjectSummaries(IAssessmentSummary summary)
        {
            foreach (var obj in summary.ObjectSummaries)
            {
                if (ObjectDefinition.IsScriptCommand(obj.GetName(), out var type))
                {
                    // TryAdd keeps the first summary of a type and returns false for repeats,
                    // which stops the unique count from counting a type twice.
                    if (objectsFound.TryAdd(type, obj))
                    {
                        totalUniqueCommandsCount++;
                    }

                    // Yielded whether or not the type was new, so every script-command summary
                    // adds to the total.
                    yield return obj;
                }
            }
        }
    }
}
