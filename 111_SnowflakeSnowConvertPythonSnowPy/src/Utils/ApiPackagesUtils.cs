/*
 * Classifies a Python symbol by the API package it comes from and picks the issue to report for
 * it. GetSymbolApi tries each entry of ApisToCheck in turn through IsTargetApi and falls back to
 * "thirdparty". IsTargetApi adds an origin rule, based on the conversion status read from the
 * collector context, to the package-name test. GetIssue uses the replacer context's EWI catalog:
 * an error-package issue for specially marked names, otherwise the symbol's conversion status
 * code.
 */
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils
{
    public static class ApiPackagesUtils
    {
        /// <summary>
        /// Order matters: GetSymbolApi returns the first match, so "pyspark" is tested before
        /// "pandas".
        /// </summary>
        private static readonly string[] ApisToCheck = { "pyspark", "pandas" };

        public static string GetSymbolApi(IPySymbol symbol, IPySclCollectorContext ctx)
        {
            return ApisToCheck.FirstOrDefault(api => IsTargetApi(symbol, api, ctx)) ?? "thirdparty";
        }

        public static bool IsTargetApi(IPySymbol symbol, string targetApi, IPySclCollectorContext ctx)
        {
            var isApiPackage = IsTargetApiPackage(symbol, targetApi);
            var conversionInfo = ctx.GetConversionStatusItem(symbol);
            // Only for the DataFrame __getattr__ conversion does a symbol whose Origin is Ast
            // still count as part of the package; every other Ast-origin symbol is excluded.
            if (!conversionInfo.ConversionNamesData.SourceFullName.Equals("pyspark.sql.dataframe.DataFrame.__getattr__"))
            {
                isApiPackage = isApiPackage && symbol.Origin != Origin.Ast;
            }
            return isApiPackage;
        }

        public static bool IsTargetApiPackage(this IPySymbol symbol, string targetApi)
        {
            var symbolPackageName = symbol?.PackageName;
            if (string.IsNullOrEmpty(symbolPackageName))
            {
                return false;
            }

            // The special error prefix is stripped so such names still match. The dot check
            // accepts "pandas" and "pandas.core" but rejects "pandasx".
            symbolPackageName = NamesHelper.TrimStartSpecialErrorPackage(symbolPackageName);
            return symbolPackageName.StartsWith(targetApi + ".") || symbolPackageName.Equals(targetApi);
        }

        public static IIssue GetIssue(this IPySymbol symbol, IPySclReplacerContext ctx)
        {
            if (NamesHelper.IsSpecialErrorPackage(symbol.FullName))
            {
                var realFullName = NamesHelper.TrimStartSpecialErrorPackage(symbol.FullName);
                // The prefix test on the stripped name sends pandas names to the pandas issue;
                // every other special error package gets the generic Python issue.
                if (realFullName.StartsWith("pandas"))
                {
                    return ctx.EwiCatalog.GetIssue(SmaIssues.Pandas.ErrorPackage);
                }
                return ctx.EwiCatalog.GetIssue(SmaIssues.Python.ErrorPackage);
            }

            var conversionStatusItem = ctx.GetConversionStatusItem(symbol);
            return ctx.EwiCatalog.GetIssue(conversionStatusItem.EWICode);
        }
    }
}
