/*
 * Loads each target of a starred assignment through the base loader's hooks and overrides only how
 * names are collected. Collection filters the targets, strips a leading star, and records each
 * target's position, the target count and a shared FromStart flag.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyAssignStarLoader : PyVariableLoader<PyAssignStar>
    {
        protected override PyVariableInfo[] GetVariableNames(PyAssignStar node)
        {
            // Positions are taken before names are filtered, so Index and Length count every
            // target in the pattern.
            var names = node.GetNames().ToArray();
            // For "a, x[0], c", kept is [0, 2], so the entry for c gets Index 2 and Length 3.
            var kept = Enumerable.Range(0, names.Length).Where(i => IsValidVariableName(names[i])).ToArray();
            var parts = kept.Select(i => BuildVariableInfo(names[i])).ToArray();
            if (parts.Length > 0)
            {
                // FromStart is true unless the first kept target is starred, and every entry gets
                // the same value.
                var reverse = !parts[0].IsStar;
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i].FromStart = reverse;
                    parts[i].Index = kept[i];
                    parts[i].Length = names.Length;
                }
            }
            return parts;
        }

        protected override string
        GetTypeHintName(PyAssignStar node, IPyLoaderContext ctx)
        {
            if (ctx.Phase == PyLoaderPhase.Visit_1)
            {
                return null;
            }
            throw new InvalidOperationException("This method should be used just at Visit1");
        }

        private bool IsValidVariableName(string name)
        {
            // Rejects empty names and names holding both brackets unless they begin with "[". So
            // "x[0]" is dropped, while "x" or "[a]" is kept.
            return
                !string.IsNullOrEmpty(name) &&
                (name.StartsWith("[") || !name.Contains("[") || !name.Contains("]"));
        }
    }
}
