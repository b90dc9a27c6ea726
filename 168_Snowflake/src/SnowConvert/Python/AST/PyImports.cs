/*
 * Declares the members of the three import-name node types and reads names from them. One entry
 * reports its own name and alias, the sequence maps these over its entries in order, and the
 * wrapper delegates to the sequence.
 */
using Zenletia.Common.AST;
using System.Linq;
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// PyImportFromAsName
    /// </summary>
    public partial class PyImportFromAsName : PyCompound
    {
        public readonly Option<PyPunctuator> BackSlash;
        public readonly PyName Name;
        public readonly Option<PyAsName> AsName;

        public const string NodeName = "ImportFromAsName";

        public override string GetName() => Name.GetName();

        /// <summary>
        /// The null-conditional on AsName.Value gives null instead of throwing when that value is
        /// null.
        /// </summary>
        public string GetAliasName() => AsName.Value?.GetName();
    }
    /// <summary>
    /// PyImportFromAsNames
    /// </summary>
    public partial class PyImportFromAsNames : PyCompound
    {
        public readonly Sequence<PyImportFromAsName, PyComma> ImportFromAsNames;

        public const string NodeName = "ImportFromAsNames";

        /// <summary>
        /// Returns null for an empty sequence; otherwise, the first entry's name.
        /// </summary>
        public override string GetName() => ImportFromAsNames.FirstOrDefault()?.GetName();
        public override string[] GetNames() => ImportFromAsNames.Select(i => i.GetName()).ToArray();
        /// <summary>
        /// Parallel to GetNames: index i holds the alias of the same entry, so both arrays have
        /// equal length.
        /// </summary>
        public string[] GetAliasNames() => ImportFromAsNames.Select(i => i.GetAliasName()).ToArray();
    }

    public partial class PyImportFromAsNameSeq : PyImportFromTargets
    {
        public readonly PyImportFromAsNames ImportFromAsNames;

        public const string NodeName = "ImportFromAsNameSeq";

        /// <summary>
        /// Each member forwards to the inner sequence node, which must be set.
        /// </summary>
        public override string GetName() => ImportFromAsNames.GetName();
        public override string[] GetNames() => ImportFromAsNames.GetNames();
        public override string[] GetAliasNames() => ImportFromAsNames.GetAliasNames();
    }
}
