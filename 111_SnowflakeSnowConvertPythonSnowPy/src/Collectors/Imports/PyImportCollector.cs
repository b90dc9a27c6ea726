/*
 * Records one Python import statement in the usages inventory. When the first imported name ends
 * in ".*", the suffix is stripped, a single symbol is resolved for what remains and the alias
 * becomes "*". Otherwise the resolver returns the symbols for the whole node. The first loop
 * registers each resolved symbol under its alias. The second loop adds one import item per
 * imported name, taking origin and support from the conversion-status library data or from the
 * symbol. The symbols array must be built before both loops, because in the star case the second
 * loop reuses its first entry.
 */
using Snowflake.SnowConvert.Python.AST;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.SymbolTable;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Imports
{
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyImportCollector : PyCollectorBase<PyImport>
    {
        /// <summary>
        /// Suffix of a wildcard import such as "pyspark.sql.*"; GetNormalizedElementName strips it
        /// and Collect uses it to spot star imports.
        /// </summary>
        private const string ImportStarSuffix = ".*";

        public override void Collect(PyImport node, IPySclCollectorContext ctx)
        {
            var elementNames = node.GetNames();
            var aliasNames = node.GetAliasNames();

            var firstElementName = elementNames.First();
            // Only the first name is checked, so the star path is taken when that name alone ends
            // in ".*".
            var isImportStarElement = firstElementName.EndsWith(ImportStarSuffix);
            IPySymbol[] symbols;

            if (isImportStarElement)
            {
                var star = GetNormalizedElementName(firstElementName);
                var symbol = ctx.PySymbolResolver.GetSymbol(star);
                symbols = [symbol];
                // Replaces every alias with a single "*", which pairs with the one star symbol at
                // index 0.
                aliasNames = ["*"];
            }
            else
            {
                symbols = ctx.PySymbolResolver.GetSymbols(node);
            }

            // Register the symbol (Adding the alias if it has one)
            for (var i = 0; i < symbols.Length; i++)
            {
                var symbol = symbols.ElementAtOrDefault(i);
                // With no alias, the last dotted segment of the symbol's full name is used, e.g.
                // "pyspark.sql.functions" gives "functions"; a null symbol with no alias leaves
                // the alias as given.
                var aliasName = GetAliasName(aliasNames.ElementAtOrDefault(i), symbol?.FullName);
                AddUsagesInventoryItem(ctx, symbol, node, aliasName);
            }

            // Add one item to the UsageInventory for each element in the import
            for (var i = 0; i < elementNames.Length; i++)
            {
                var rawElementName = elementNames.ElementAtOrDefault(i);
                var aliasName = GetAliasName(aliasNames.ElementAtOrDefault(i), rawElementName);
                var elementName = GetNormalizedElementName(rawElementName);

                var isSupported = false;
                Origin libraryOrigin = Origin.None;

                // A star import reuses its one resolved symbol, while each other name is resolved
                // again through ResolveNotStarImportSymbols.
                var symbol = isImportStarElement
                    ? symbols.FirstOrDefault()
                    : ResolveNotStarImportSymbols(ctx, rawElementName);

                // A symbol whose origin is RepositoryFile takes precedence over the
                // conversion-status library entry in the branch below.
                var isSymbolFromKnownLibrary = symbol is not null && symbol.Origin == Origin.RepositoryFile;

                var conversionStatusLibraryItem = ctx.ConversionStatusLibraryData.GetConversionStatusLibraryItemForPackageName(rawElementName);
                var libraryStatus = conversionStatusLibraryItem?.Status;
                var libraryFullName = symbol != null ? symbol.FullName : string.Empty;

                // The library entry decides origin and support unless the symbol came from a
                // repository file; otherwise the symbol's own origin is used, and it counts as
                // supported only when that origin is Spark.
                if (!isSymbolFromKnownLibrary && conversionStatusLibraryItem != null)
                {
                    libraryOrigin = conversionStatusLibraryItem.Origin;
                    isSupported = conversionStatusLibraryItem.Supported;
                }
                else if (symbol != null)
                {
                    libraryOrigin = symbol.Origin;
                    isSupported = libraryOrigin == Origin.Spark;
                }

                AddImportUsagesInventoryItem(ctx, elementName, node, libraryStatus, libraryOrigin, isSupported, aliasName, libraryFullName);
            }
        }

        /// <summary>
        /// Looks up the last dotted segment first ("a.b.c" gives "c") and falls back to resolving
        /// the full name from the root when that finds nothing.
        /// </summary>
        private IPySymbol ResolveNotStarImportSymbols(IPySclCollectorContext ctx, string importName)
        {
            var simpleImportName = importName.Split(".").LastOrDefault();
            var symbol = ctx.PySymbolResolver.GetSymbol(simpleImportName);
            return symbol ?? ctx.PySymbolResolver.GetSymbolFromRoot(importName);
        }

        private string GetAliasName(string alias, string fullName)
        {
            if (string.IsNullOrEmpty(alias) && fullName != null)
            {
                 alias = fullName.Split('.').Last();
            }
            return alias;
        }

        /// <summary>
        /// Drops a trailing ".*", so "pyspark.sql.*" becomes "pyspark.sql"; any other name comes
        /// back unchanged.
        /// </summary>
        private string GetNormalizedElementName(string fullName)
        {
            var normalizedFullName = fullName;
            if (fullName.EndsWith(ImportStarSuffix))
            {
                normalizedFullName = fullName[..^ImportStarSuffix.Length];
            }

            return normalizedFullName;
        }
    }
}
