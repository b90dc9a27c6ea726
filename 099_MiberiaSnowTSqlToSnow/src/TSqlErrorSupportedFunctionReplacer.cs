using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replace supported error functions that can be replaced with a binding. Not supported is ERROR_STATE
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlErrorSupportedFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Keys match names case-insensitively. ERROR_STATE stays listed so
        /// IsSupportedErrorFunction still reports it, but it gets no selection key here.
        /// </summary>
        static readonly IReadOnlyDictionary<string, string> ErrorFunctionsMappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { TSqlFunctionNames.ErrorNumber, "SQLCODE" },
            { TSqlFunctionNames.ErrorMessage, "SQLERRM" },
            { TSqlFunctionNames.ErrorState, "SQLSTATE" },
        };

        /// <summary>
        /// Throws if the function name is null, because Dictionary.ContainsKey rejects null keys.
        /// </summary>
        public static bool IsSupportedErrorFunction(SqlFunctionExpr node)
        {
            var errorFunctionName = node.GetFunctionName();

            return ErrorFunctionsMappings.ContainsKey(errorFunctionName);
        }

        protected override object[] GetSelectionKeys()
        {
            // ERROR_STATE is skipped because it needs a numeric conversion, which its own replacer
            // adds.
            var selectionKeys = ErrorFunctionsMappings.Keys.Where(name => !name.Equals(TSqlFunctionNames.ErrorState, StringComparison.OrdinalIgnoreCase)).ToArray();
            return selectionKeys;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var errorFunctionName = node.GetFunctionName();

            // The lookup uses the dictionary's case-insensitive comparer, so error_number and
            // ERROR_NUMBER map alike. TSqlErrorFunctionNorvevexText must hold an entry for every
            // selected name, or the indexer throws.
            var errorHandlerBindingName = TSqlErrorHandlerBinding.Name(ErrorFunctionsMappings[errorFunctionName], ctx);
            // The decoration goes on the binding itself, because the binding is what replaces the
            // call.
            EwiProcessor.AddEwiDecoration(errorHandlerBindingName, ctx, IssueName.PartiallyUnsupportedFunction, default, TSqlErrorFunctionNorvevexText.ByFunctionName[errorFunctionName]);
            return errorHandlerBindingName;
        }
    }
}
