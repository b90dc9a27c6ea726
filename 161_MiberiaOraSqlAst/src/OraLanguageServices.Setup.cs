// Written for the build: the first commit holds no CreateLanguageSetup for the Oracle SQL language, which
// the framework's LanguageServices runs to learn the language's extent, prefix and node-kind table (the
// other languages carry theirs as generated tables: SqlLanguageServices.LanguageSetup.cs, TSqlLanguageServices.OtherVersion.cs,
// OrasLanguageServices.cs). Without it the Oracle nodes have no extent, so the delegate providers skip
// them, and their prefix and kind names (125 FriendlyNameManager, 186 OraAssessmentSetup) are empty.
// The table is read from what the tree holds: OraConstants names every kind by its code, and a category
// (a code after _LastLeafValue) holds the kinds whose node class Ora<Kind> derives from or implements the
// category's class Ora<Category>.
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraLanguageServices
    {
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            var compoundNames = new string[OraConstants._LastValue + 1];
            var compoundMap = new Dictionary<string, int>();
            foreach (var field in typeof(OraConstants).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.FieldType != typeof(int) || field.GetValue(null) is not int code
                    || code < 0 || code >= compoundNames.Length || compoundNames[code] != null)
                {
                    continue;
                }

                compoundNames[code] = field.Name;
                compoundMap[field.Name] = code;
            }

            var assembly = typeof(OraLanguageServices).Assembly;
            var nodeClasses = compoundNames
                .Select(name => name == null ? null : assembly.GetType(typeof(OraLanguageServices).Namespace + ".Ora" + name))
                .ToArray();

            // One single-kind set per node kind first, then the categories.
            var compoundSets = new int[compoundNames.Length][];
            for (int code = 0; code <= OraConstants._LastLeafValue; code++)
            {
                compoundSets[code] = [code];
            }

            for (int category = OraConstants._LastLeafValue + 1; category < compoundSets.Length; category++)
            {
                var categoryClass = nodeClasses[category];
                compoundSets[category] = categoryClass == null
                    ? []
                    : Enumerable.Range(0, OraConstants._LastLeafValue + 1)
                        .Where(code => nodeClasses[code] is { } nodeClass && categoryClass.IsAssignableFrom(nodeClass))
                        .ToArray();
            }

            setup = new()
            {
                Parent = SqlLanguageServices.Instance,
                Extent = 1,
                LastNodeType = OraConstants._LastLeafValue,
                CompoundSets = compoundSets,
                CompoundNames = compoundNames,
                CompoundMap = compoundMap,
                Prefix = "Ora",
            };
            return ref setup;
        }
    }
}
