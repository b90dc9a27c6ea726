/*
 * Builds the OPTIONS fragment for options the target cannot take and attaches a warning naming
 * them, minus names that the enclosing CREATE FUNCTION makes pointless. GetUnsupportedOptions
 * filters the caller's option names through two sets. One set comes from the function kind: a
 * fixed Python list, or the endpoint option for a remote function. The other holds the names of
 * any container_ options of a Python function. Both sets depend on finding the enclosing CREATE
 * FUNCTION on the ancestor stack, which only works when the context is a ToSnowContext.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Common.Collections;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using SnowFlake = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow
{
    [ExtensibleAstDelegateExport("BQ->Snow")]
    public class BQOptionsReplacer : SqlOptionsReplacer
    {
        /// <summary>
        /// Matched case-insensitively against option names after surrounding double quotes are
        /// trimmed.
        /// </summary>
        private const string ContainerOptionPrefix = "container_";

        /// <summary>
        /// The fragment is returned whether or not a warning is added. Example: in a remote
        /// function with names "endpoint" and "description", only "DESCRIPTION" is listed. A null
        /// name list yields no warning.
        /// </summary>
        protected override BQOptions GetUnsupportedOptions(IssueName issue,
            ArrayList<ISqlDdlOption> options, IEnumerable<string>? optionNames, IReplacerEwiProcessorContext ctx)
        {
            var fragment = BQ.Options(options);

            // Null when there is no enclosing function or it is neither Python nor remote, hence
            // the null test in the filter below.
            var redundantNames = GetRedundantOptionNames(ctx);
            var containerNames = GetPythonContainerOptionNames(options, ctx);

            // Both exclusion sets use OrdinalIgnoreCase, so "Endpoint" and "endpoint" are both
            // dropped.
            var effectiveNames = (optionNames ?? Enumerable.Empty<string>()).Where(name => (redundantNames == null || !redundantNames.Contains(name)) &&
                                                           !containerNames.Contains(name));
            // Names are joined first and then upper-cased, so the warning text shows upper-case
            // names whatever their source casing.
            var joinedNames = string.Join(", ", effectiveNames).ToUpperInvariant();

            // An empty string means every name was filtered out, and then no warning is attached.
            if (joinedNames.Length > 0)
            {
                EwiProcessor.AddEwiDecoration(fragment, ctx, issue, CommentPos.Right, joinedNames);
            }

            return fragment;
        }

        // The enclosing CREATE FUNCTION, read off the ancestor stack.
        private static SqlCreateFunction GetEnclosingCreateFunction(IReplacerEwiProcessorContext ctx) =>
            ctx is ToSnowContext to
                ? to.GetParents().FirstOfType<SqlCreateFunction>(to)
                : null;

        // Options that the target has no use for are left out of the unsupported-option warning.
        private static HashSet<string> GetRedundantOptionNames(IReplacerEwiProcessorContext ctx)
        {
            var createFunction = GetEnclosingCreateFunction(ctx);
            if (createFunction == null)
            {
                return null;
            }

            // The Python test comes first, so a Python function never falls through to the remote
            // check.
            if (createFunction.LanguageClause?.LanguageName is BQPythonLanguage)
            {
                return PythonSuppressedOptions;
            }

            // A function counts as remote if any of its specs is a BQRemoteFunction.
            return createFunction.Specs.OfType<BQRemoteFunction>().Any() ? RemoteSuppressedOptions : null;
        }

        private static readonly BQEmit BQ = BQEmit.Instance;

        // OPTIONS of a REMOTE UDF that are not reported as unsupported.
        // https://cloud.google.com/bigquery/docs/remote-functions
        private static readonly HashSet<string> RemoteSuppressedOptions = new(StringComparer.OrdinalIgnoreCase)
        {
            "endpoint"
        };

        // BQ inline (LANGUAGE python) UDF options that have no Snowflake equivalent.
        // https://cloud.google.com/bigquery/docs/user-defined-functions-python
        private static readonly HashSet<string> PythonSuppressedOptions = new(StringComparer.OrdinalIgnoreCase)
        {
            "runtime_version", "entry_point", "packages", "library", "max_batching_rows"
        };

        /// <summary>
        /// Returns an empty set, never null, so the caller can call Contains without a check.
        /// </summary>
        private static HashSet<string> GetPythonContainerOptionNames(ArrayList<ISqlDdlOption> options, IReplacerEwiProcessorContext ctx)
        {
            HashSet<string> containerNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // The null-conditional chain also covers a missing enclosing function, which gives the
            // empty set.
            if (GetEnclosingCreateFunction(ctx)?.LanguageClause?.LanguageName is not BQPythonLanguage)
            {
                return containerNames;
            }

            foreach (var option in options)
            {
                // Only name-value options are looked at; other option shapes are never treated as
                // container options.
                if (option is SqlNameExprValue nameOption)
                {
                    var name = nameOption.Name.GetName(NameFormat.SimpleQualified);
                    // Quotes are trimmed only for the prefix test, so a name written as
                    // "container_cpu" in quotes still matches. The name is added exactly as
                    // GetName returned it.
                    if (name.Trim('"').StartsWith(ContainerOptionPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        containerNames.Add(name);
                    }
                }
            }

            return containerNames;
        }
    }
}
