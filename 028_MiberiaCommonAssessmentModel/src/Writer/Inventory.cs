/*
 * Counts occurrences per key for one table whose keys all carry as many attributes as the names
 * given at construction. It then writes every key with its total as CSV rows.
 */
using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Miberia.Common.AssessmentModel.Writer
{
    internal class Inventory
    {
        private readonly ConcurrentDictionary<InventoryKey, int> data;

        public Inventory(params string[] attributesName)
        {
            data = new ConcurrentDictionary<InventoryKey, int>();
            AttributesName = attributesName;
        }

        private string[] AttributesName { get; }

        /// <summary>
        /// Keys equal under InventoryKey's own equality share one total: Add(k), Add(k) and Add(k,
        /// 3) leave 5. A key with a different attribute count throws before anything is stored.
        /// </summary>
        public void Add(InventoryKey key, int count = 1)
        {
            if(key.Attributes.Count() != AttributesName.Count())
            {
                throw new ArgumentException("The number of attributes in the given key does not match the number of attributes in this inventory");
            }
            data.AddOrUpdate(key, count, (InventoryKey k, int currentValue) =>
            {
                return currentValue + count;
            });
        }

        public void PersistData(string outputPath)
        {
            var entries = data.Select(x => new InventoryEntry(x.Key, x.Value)).ToList();
            // The converter receives the attribute names given at construction.
            CsvObjectWriter<InventoryEntry>.WriteAll(outputPath, new InventoryConverter(AttributesName), entries);
        }
    }
}
