/*
 * Attaches per-node values to an IDecorable instance and reads them back, with each value kind
 * identified by a long key. The Mark and Store methods save a value for a node under their key.
 * The matching readers call the private GetDecoration helper with the same key, which returns the
 * saved value, or false or null when the node has none or the instance is null. The WITH REPLACE
 * pre-process writes the OR REPLACE flag here.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Db2ToSnow.Decorations
{

#nullable enable
    public static class Db2Decorations
    {
        /// <summary>
        /// Each key pairs one writer with its reader. Both must use the same constant, or the
        /// reader never sees what the writer saved.
        /// </summary>
        private const long ShouldContainOrReplace = 638938140937721590l;
        private const long ShouldChangeVariableName = 638961542025910830l;
        private const long ShouldStoreReferencedVariables = 638961598495908410l;

        public static bool ShouldBeOrReplaceTable(this ISqlCreateTableStart node, IDecorable instance)
            => GetDecoration<bool>(node, instance, ShouldContainOrReplace, false);

        public static void MarkAsOrReplaceTable(this ISqlCreateTableStart node, IDecorable instance)
            => instance.GetDecoration<bool>(ShouldContainOrReplace).Save(node, true);

        public static bool IsReferencedOutsideBlock(this ISqlName node, IDecorable instance)
            => GetDecoration<bool>(node, instance, ShouldChangeVariableName, false);

        public static void MarkAsReferencedOutsideBlock(this ISqlName node, IDecorable instance)
            => instance.GetDecoration<bool>(ShouldChangeVariableName).Save(node, true);

        public static List<string>? GetReferencedVariables(this SqlLabeledStat node, IDecorable instance)
            => GetDecoration<List<string>?>(node, instance, ShouldStoreReferencedVariables, null);

        public static void StoreReferencedVariables(this SqlLabeledStat node, IDecorable instance, List<string> variables)
            => instance.GetDecoration<List<string>?>(ShouldStoreReferencedVariables).Save(node, variables);

        private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
        {
            // With a null instance, the null-conditional call yields null; the null-forgiving
            // operator only silences the compiler, and the check below still handles that case.
            Decoration<T> decoration = instance?.GetDecoration<T>(decorationKey)!;

            // A node that was never decorated falls back to defaultValue, so unmarked nodes read
            // as false or null.
            return decoration is not null && decoration.TryGetValue(node, out T value)
                ? value
                : defaultValue;
        }
    }
#nullable disable
}
