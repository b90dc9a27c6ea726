/*
 * Keeps a concurrent inventory of pre-conversion fields keyed by name. Two Add overloads feed it:
 * one stores integer counters that either accumulate or get overwritten, and the other stores
 * items that gather several string values. GetFields and EnumerateFields return the stored fields,
 * and GetFieldValue reads a field back as an int. Clear empties the inventory before clearing the
 * base state.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IAssessmentCalculator))]
    [Export(typeof(IAssessmentSourceCalculator))]
    public class AssessmentSourceCalculator : AssessmentCalculator, IAssessmentSourceCalculator
    {
        private readonly ConcurrentDictionary<string, IAssessmentField> inventory;

        [ImportingConstructor]
        public AssessmentSourceCalculator()
        {
            inventory = [];
        }

        protected override bool DisableFieldGeneration => true;

        public bool Add(string key, int value = 1, bool overrideValue = false)
        {
            var item = new PreConversionItem(key, value);

            // AddOrUpdate may run the update delegate more than once under contention. The
            // delegate builds a new item each time rather than changing the stored one, so a retry
            // cannot add the value twice.
            var result = inventory.AddOrUpdate(
                key,
                item,
                (k, previousValue) =>
                {
                    // A key that already holds a different field type keeps it unchanged, and the
                    // new count is discarded.
                    if (previousValue is not PreConversionItem previousPreConversionItem)
                    {
                        return previousValue;
                    }

                    if (overrideValue)
                    {
                        return new PreConversionItem(k, value);
                    }

                    // Example: a key at 3 receiving value 2 becomes 5; with overrideValue set it
                    // becomes 2 instead.
                    var newValue = previousPreConversionItem.Count + value;
                    return new PreConversionItem(k, newValue);
                }
            );

            return result != null;
        }

        public bool Add(string key, string value)
        {
            var item = new PreConversionMultipleValueItem(key, value);

            var result = inventory.AddOrUpdate(
                key,
                item,
                (k, previousValue) =>
                {
                    // Appends to the stored item in place and returns that same instance. A key
                    // holding another field type is left as it was.
                    if (previousValue is PreConversionMultipleValueItem previousMultipleValueItem)
                    {
                        previousMultipleValueItem.Add(value);
                    }

                    return previousValue;
                }
            );

            return result != null;
        }

        public override void Clear()
        {
            inventory.Clear();
            base.Clear();
        }

        public int GetFieldValue(string key)
        {
            // Returns 0 when the key is missing or when its Value does not parse as an int.
            if (!inventory.TryGetValue(key, out var field) || !int.TryParse(field.Value, out var result))
            {
                return 0;
            }

            return result;
        }

        public IReadOnlyCollection<IAssessmentField> GetFields()
        {
            // ToArray copies the current set of items, so later Adds do not change the returned
            // collection.
            return inventory.Values.ToArray();
        }

        protected override IEnumerable<IAssessmentField> EnumerateFields(IAssessmentSummary summary)
        {
            // Returns the live Values collection rather than a copy.
            return inventory.Values;
        }
    }
}
