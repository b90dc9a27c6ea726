/*
 * Decides whether a package type definition is hoisted. It first requires hoist facts on the node,
 * a kind other than None, and migration to SnowScript. A scalar subtype then qualifies at once.
 * Any other kind qualifies only if every function that OraPackageTypeItemIndex finds for the last
 * compound among the context's parents targets a scripting function.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

public static class OraPackageTypeHoistGate
{
    public static bool IsHoisted(OraPlTypeDefinition node, OraToSnowContext ctx)
    {
        OraPackageTypeHoistFacts facts = OraDecorations.GetPackageTypeHoistFacts(node, ctx.ItemInstance);
        if (facts == null || !facts.IsHoistable || !ctx.ShouldMigrateToSnowScript)
        {
            return false;
        }

        if (facts.Kind == OraPackageTypeHoistKind.ScalarSubtype)
        {
            return true;
        }

        // Reached only for ScalarArray, ObjectArray or other hoistable kinds.
        return AllFunctionsTargetScripting(ctx);
    }

    private static bool AllFunctionsTargetScripting(OraToSnowContext ctx)
    {
        // Keeps the last compound that GetParents yields. With no parents the result is false.
        Compound hierarchy = null;
        foreach (Compound ancestor in ctx.GetParents())
        {
            hierarchy = ancestor;
        }

        if (hierarchy == null)
        {
            return false;
        }

        return OraPackageTypeItemIndex.AllFunctionsTargetScripting(
            ctx.ItemInstance,
            hierarchy,
            functions => EveryFunctionTargetsScripting(functions, ctx));
    }

    /// <summary>
    /// Builds a lookup key for each function. A PL/SQL function uses its package name, or the
    /// implicit hierarchy name when that is null. A CREATE FUNCTION uses its server-qualified name.
    /// Other nodes get a null key and are skipped. An empty list returns true.
    /// </summary>
    private static bool EveryFunctionTargetsScripting(IReadOnlyList<OraItemRoutine> functions, OraToSnowContext ctx)
    {
        foreach (OraItemRoutine function in functions)
        {
            string functionKey;
            switch (function.Node)
            {
                case OraPlFunctionDefinition oraFunction:
                    functionKey = OraUdfTransformationService.GetFunctionDefinitionKey(
                        oraFunction,
                        function.PackageName ?? ctx.GetImplicitHierarchyName());
                    break;

                case SqlCreateFunction sqlFunction:
                    functionKey = sqlFunction.SchemaQualifiedRoutineName.GetName(NameFormat.WithServer);
                    break;

                default:
                    functionKey = null;
                    break;
            }

            if (functionKey != null && !TargetsScripting(functionKey, ctx))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True only when a transformation is configured for the key and it is ToSsFunction or
    /// ToSsFunctionWithoutSchema. A key with no entry returns false.
    /// </summary>
    private static bool TargetsScripting(string functionKey, OraToSnowContext ctx)
    {
        return UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                   ctx.UserDefinedFunctionTargetTransformation,
                   functionKey,
                   out FunctionTargetTransformation transformation)
            && transformation is FunctionTargetTransformation.ToSsFunction or FunctionTargetTransformation.ToSsFunctionWithoutSchema;
    }
}
