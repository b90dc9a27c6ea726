/*
 * Tracks, for each function full name, every distinct list of argument types it was called with.
 * Each list is keyed by its types joined with commas and stored with the iteration that first
 * recorded it and a count. AddUsage inserts new combinations and increases counts for repeats seen
 * in that same iteration. GetInferredParameterTypes merges all recorded combinations position by
 * position into one type per parameter, joining several candidates into a typing.Union string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    public class PyUsagesInventory
    {
        public PyUsagesInventory()
        {
            Inventory = new Dictionary<string, Dictionary<string, PyFunctionUsages>>();
        }
        /// <summary>
        /// The outer key is the function full name and the inner key is the comma-joined type list
        /// from GetKeyFromTypes.
        /// </summary>
        Dictionary<string,Dictionary<string, PyFunctionUsages>> Inventory { get; set; }

        public bool HasUsage(string funcFullName, string[] typeFullNames)
        {
            var key = this.GetKeyFromTypes(typeFullNames); 
            return Inventory.ContainsKey(funcFullName) && Inventory[funcFullName].ContainsKey(key);
        }

        /// <summary>
        /// Returns true only when a new combination is stored; a null or empty name, null or empty
        /// types, and repeats all return false. For example, AddUsage("f", ["int"], 1) called twice
        /// returns true, then false, leaving Count at 2.
        /// </summary>
        public bool AddUsage(string functionFullName, string[] types, int iteration)
        {
            if (string.IsNullOrEmpty(functionFullName))
            {
                return false;
            }
            if  (types != null && types.Any())
            {
                if (HasUsage(functionFullName, types) == false)
                {
                    this.AddUsageInternal(functionFullName,types, iteration);
                    return true;
                }
                else
                {
                    // Repeats are passed on to IncUsage, which counts them only when they come
                    // from the iteration that first recorded the combination.
                    this.IncUsage(functionFullName,types,iteration);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        private void AddUsageInternal(string funcFullName, string[] typeFullNames, int iteration)
        {
            if (Inventory.ContainsKey(funcFullName) == false)
            {
                Inventory.Add(funcFullName,new Dictionary<string, PyFunctionUsages>());
            }

            var typeDict = Inventory[funcFullName];

            var key = this.GetKeyFromTypes(typeFullNames);
            if (typeDict.ContainsKey(key) == false)
            {
                var info = new PyFunctionUsages() { ParameterTypeFullNames = typeFullNames, Iteration = iteration, Count = 1 };
                typeDict.Add(key, info);
            }
            else
            {
                typeDict[key].Count++;
            }
        }

        private void IncUsage(string funcFullName, string[] typeFullNames, int currentIteration)
        {
            var key = this.GetKeyFromTypes(typeFullNames); 

            // A combination first stored in iteration 1 and seen again in iteration 2 keeps its
            // count unchanged.
            if (Inventory[funcFullName][key].Iteration == currentIteration)
            {
                Inventory[funcFullName][key].Count ++;
            }
        }

        /// <summary>
        /// Returns an empty array, not null, for a function with no recorded usages.
        /// </summary>
        public PyFunctionUsages[] GetUsages(string funcFullName)
        {
            var result = new PyFunctionUsages[0];
            if (Inventory.ContainsKey(funcFullName))
            {
                result = Inventory[funcFullName].Values.Select(x => x).ToArray();
            }
            return result;
        }

        public string[] GetInferredParameterTypes(string funcFullName, IPyLoaderContext ctx)
        {
            // Holds one list of candidate types per parameter position; a null entry marks an
            // earlier usage that had no argument at that position.
            var inferredTypes = new List<List<string>>();
            var numFunctionUsages = 0;

            foreach (var functionUsage in this.GetUsages(funcFullName))
            {
                for (var i = 0; i < functionUsage.ParameterTypeFullNames.Length; i++)
                {
                    var currentParamType = functionUsage.ParameterTypeFullNames[i];
                    
                    // The first usage seeds each position with a single-element list holding its
                    // type.
                    if (numFunctionUsages == 0)
                    {
                        inferredTypes.Add(new List<string>(){currentParamType});
                        continue;
                    }

                    // A usage with more arguments than any before it opens a new position padded
                    // with one null per earlier usage. Example: usages (int) then (str, float)
                    // give position 0 [int, str] and position 1 [null, float].
                    if (inferredTypes.Count <= i)
                    {
                        var paramTypesForPosition = new List<string>();
                        for (var x = 0; x < numFunctionUsages;x++)
                        {
                            paramTypesForPosition.Add(null);
                        }
                        paramTypesForPosition.Add(currentParamType);
                        inferredTypes.Add(paramTypesForPosition);
                    }
                    else if (inferredTypes[i].Contains(currentParamType) == false)
                    {
                        inferredTypes[i].Add(currentParamType);
                    }
                }
                numFunctionUsages++;
            }

            var result = new List<string>();
            
            foreach (var paramPositionTypes in inferredTypes)
            {
                // The resolver's FlatUnion merges each position's candidates, including any null
                // padding; a single result becomes the type, and if it returns int and str the
                // type is "typing.Union[int,str]".
                var types = ctx.SymbolResolver.FlatUnion(paramPositionTypes, true);
                var inferredType = types.Count() == 1 ? types.First() : "typing.Union[" + string.Join(",", types) + "]";
                result.Add(inferredType);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Joins with commas and no spaces, so ["int","str"] gives the key "int,str".
        /// </summary>
        private string GetKeyFromTypes(string[] typeFullNames)
        {
            return string.Join(",",typeFullNames);
        }
    }
}
