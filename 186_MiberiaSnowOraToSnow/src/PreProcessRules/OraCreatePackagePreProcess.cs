/*
 * Collects package information for the Oracle symbol resolver and the preprocess context while the
 * tree walk is inside a CREATE PACKAGE spec or body. BeforeChildren stores the package name and
 * implicit schema on the context, then branches on the node kind. A body has its procedures
 * scanned for owner-lookup in/out parameter candidates. A spec has its execution rights and its
 * string-typed variables recorded. ExitNode clears the name and schema again, so these context
 * values are meaningful only between the two calls for the same package.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.PreProcessRules;
using System;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCreatePackagePreProcess : BaseSearchAstDelegate<OraCreatePackage, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraCreatePackage node, OraPreprocessContext ctx)
        {
            // This uses the default name format, while the context name below ignores quotes;
            // RecordStringSpecVariables registers variables under both forms.
            string packageName = node.PackageStart.GetPackageName().GetName();

            ctx.CurrentPackageName = node.PackageStart.GetPackageName().GetName(NameFormat.IgnoreQuotes);
            ctx.SetCurrentImplicitSchemaName(node.PackageStart.GetPackageName());

            // When the context resolver is not Oracle-specific, oraResolver stays null and every
            // resolver-side recording is skipped.
            IOraSymbolResolver oraResolver = null;
            if (ctx.SymbolResolver is IOraSymbolResolver resolverForPackage)
            {
                oraResolver = resolverForPackage;
            }

            // A body whose resolver is not Oracle-specific matches neither branch, so only the
            // base call runs.
            if (node is OraCreatePackageBody packageBody
                && oraResolver != null)
            {
                CollectOwnerLookupInOutParameters(packageBody, ctx, oraResolver, packageName);
            }
            else if (node is not OraCreatePackageBody)
            {
                if (oraResolver != null)
                {
                    // The flag passed is true unless the package characteristics declare invoker
                    // rights.
                    oraResolver.RecordPackageExecutionRights(
                        packageName,
                        !OraToSnowTransformationUtils.UsesInvokerRights(node.PackageProperties.OfType<ISqlRoutineCharacteristic>()));
                }

                // This call runs even with a null resolver, in which case only the context set is
                // filled.
                RecordStringSpecVariables(node, ctx, oraResolver, packageName);
            }

            // The base call comes after the context is set, so child delegates see the current
            // package name and schema.
            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Records package-level string variable declarations on the resolver and as dot-qualified
        /// "Package.Var" names in the context.
        /// </summary>
        private static void RecordStringSpecVariables(
            OraCreatePackage node,
            OraPreprocessContext ctx,
            IOraSymbolResolver resolver,
            string packageName)
        {
            // This is the same quote-ignoring form stored in ctx.CurrentPackageName.
            string canonicalPackageName = node.PackageStart.GetPackageName().GetName(NameFormat.IgnoreQuotes);

            var declarations = node.PackageContent
                .OfType<SqlDeclarationItemWithSemiColon>()
                .Select(item => item.Item)
                .OfType<OraPlVariableDeclaration>();

            foreach (OraPlVariableDeclaration declaration in declarations)
            {
                // Declarations whose type cannot be built or is not string-like are skipped.
                if (!IsStringPackageVariable(declaration))
                {
                    continue;
                }

                var localDecl = (SqlLocalVariableDeclare)declaration;
                // One declaration can name several variables, and each one is recorded separately.
                foreach (SqlName varName in localDecl.VariablesNames.Names)
                {
                    string name = varName.GetName();

                    if (resolver != null)
                    {
                        resolver.RecordPackageTextVariable(packageName, name);
                    }
                    // When the two name forms differ, for instance by quoting, lookups by either
                    // "Package.Var" spelling find the variable.
                    ctx.StringPackageVariables.Add($"{packageName}.{name}");

                    // Also register under the canonical package name.
                    ctx.StringPackageVariables.Add($"{canonicalPackageName}.{name}");
                    // The resolver receives a second record only when the names differ after a
                    // case-insensitive comparison.
                    if (resolver != null
                        && !canonicalPackageName.Equals(packageName, StringComparison.OrdinalIgnoreCase))
                    {
                        resolver.RecordPackageTextVariable(canonicalPackageName, name);
                    }
                }
            }
        }

        private static bool IsStringPackageVariable(OraPlVariableDeclaration declaration)
        {
            var localDecl = (SqlLocalVariableDeclare)declaration;
            // CreateType can yield null, and then the declaration counts as not string-typed.
            SqlType? sqlType = OraTypeAnalyzer.Instance.CreateType(localDecl.DataType.Value)?.Value;
            return sqlType != null && OraTypeSolver.Instance.IsStringAlikeType(sqlType.Value);
        }

        private static void CollectOwnerLookupInOutParameters(
            OraCreatePackageBody node,
            OraPreprocessContext ctx,
            IOraSymbolResolver resolver,
            string packageName)
        {
            // The list is materialized because it is enumerated twice, once for counting and once
            // for the scan.
            var procedures = node.PackageContent
                .OfType<SqlDeclarationItemWithSemiColon>()
                .Select(item => item.Item)
                .OfType<OraPlProcedureDefinition>()
                .ToList();

            // Procedures are counted per normalized dictionary name; overloads, such as two
            // procedures named P, give a count of 2.
            var candidateCounts = procedures
                .GroupBy(procedure => OraToSSPackageOwnerLookupReplacer.DictionaryName(procedure.Heading.Name.GetName(NameFormat.IgnoreQuotes)))
                .ToDictionary(group => group.Key, group => group.Count());

            foreach (OraPlProcedureDefinition procedure in procedures)
            {
                string dictionaryName = OraToSSPackageOwnerLookupReplacer.DictionaryName(procedure.Heading.Name.GetName(NameFormat.IgnoreQuotes));
                var symbolWithSignature = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(procedure);
                // Only procedures with a resolved symbol and a name that appears exactly once are
                // checked.
                if (symbolWithSignature == null || candidateCounts[dictionaryName] != 1)
                {
                    continue;
                }

                // When the scope cannot be opened, the procedure is skipped.
                if (ctx.SymbolResolver.OpenScope(symbolWithSignature.Key))
                {
                    bool canReplace = false;
                    string outputParameterName = string.Empty;

                    // The finally block closes the scope even if the candidate check throws, which
                    // keeps opens and closes paired.
                    try
                    {
                        canReplace = OraToSSPackageOwnerLookupReplacer.TryGetOwnerLookupInOutParameterCandidate(
                            procedure,
                            ctx,
                            out outputParameterName);
                    }
                    finally
                    {
                        ctx.SymbolResolver.CloseScope();
                    }

                    // outputParameterName is used only when the check succeeded.
                    if (canReplace)
                    {
                        resolver.RecordPackageOwnerLookupInOutParameter(symbolWithSignature, packageName, outputParameterName);
                    }
                }
            }
        }

        protected override void ExitNode(OraCreatePackage node, OraPreprocessContext ctx)
        {
            // The values are reset so that nodes walked after this package do not inherit its name
            // or schema.
            ctx.CurrentPackageName = string.Empty;
            ctx.CurrentImplicitSchema = string.Empty;
            base.ExitNode(node, ctx);
        }
    }
}
