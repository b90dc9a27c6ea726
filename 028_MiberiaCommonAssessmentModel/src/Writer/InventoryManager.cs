/*
 * Keeps named inventories and writes each one to its own .pam file in an Inventories folder under
 * the base path. It then repeats the write in an Inventories folder under every usable additional
 * path. An inventory must be created with AddInventory before AddData can add counts to it. Each
 * write reads the current in-memory totals, so the copies come from the same data rather than from
 * the first files.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Miberia.Common.AssessmentModel.Writer
{
    internal class InventoryManager : ManagerWithAdditionalPaths
    {
        private readonly ConcurrentDictionary<string, Inventory> inventories;
        private readonly string outputBasePath;
        
        public InventoryManager(string outputBasePath)
        {
            // Files written through the parameterless PersistData land in this Inventories
            // subfolder, not in the given folder itself.
            this.outputBasePath = Path.Combine(outputBasePath, "Inventories");
            inventories = new ConcurrentDictionary<string, Inventory>();
        }
        
        public void AddInventory(string inventoryName, params string[] attributesName)
        {
            // The name becomes a file name, so a name with any character the platform forbids in
            // file names is rejected; a name already in use is rejected too.
            char[] invalidNameChars = Path.GetInvalidFileNameChars();
            
            if(inventoryName.IndexOfAny(invalidNameChars) == -1) { 
                var inventory = new Inventory(attributesName);

                if (!inventories.TryAdd(inventoryName, inventory))
                {
                    throw new ArgumentException($"Inventory {inventoryName} is already created.");
                }
            }
            else
            {
                throw new ArgumentException("The provided inventory name could not be used as a valid file path. Please provide other name.");
            }
        }

        public void AddData(string inventoryName, InventoryKey key, int count = 1)
        {
            // Unknown names throw instead of creating an inventory, since its attribute names
            // would not be known.
            if (inventories.ContainsKey(inventoryName))
            {
                inventories[inventoryName].Add(key, count);
            }
            else
            {
                throw new ArgumentException($"There is no inventory named {inventoryName}. Please use AddInventory method before adding any information.");
            }
        }
        [ExcludeFromCodeCoverage]
        public void PersistData()
        {
            ValidateOutputFolder(outputBasePath);
            SaveData(outputBasePath);
            // Replication runs after the main write and only through this overload; the overload
            // taking a path writes once and does not replicate, so there is no recursion.
            ReplicateData();
        }
        [ExcludeFromCodeCoverage]
        public void PersistData(string path)
        {
            ValidateOutputFolder(path);
            SaveData(path);
        }
        [ExcludeFromCodeCoverage]
        public override void ReplicateData(object? data = null)
        {
            if (HasAdditionalPaths())
            {
                foreach (string path in GetAdditioanlPaths())
                {
                    // Paths that are null or made only of spaces are skipped. The data argument is
                    // not used, because each inventory rewrites its own totals.
                    if (path != null && !string.IsNullOrEmpty(path.Replace(" ", string.Empty)))
                    {
                        var fullPath = Path.Combine(path, "Inventories");
                        PersistData(fullPath);
                    }
                }
            }
        }

        private void ValidateOutputFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        private void SaveData(string path)
        {
            foreach (var inventory in inventories)
            {
                var fileName = $"{inventory.Key}.pam";
                var outputPath = Path.Combine(path, fileName);
                inventory.Value.PersistData(outputPath);
            }
        }
    }
}
