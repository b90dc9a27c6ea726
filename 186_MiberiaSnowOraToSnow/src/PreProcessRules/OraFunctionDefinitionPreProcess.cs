/*
 * Tracks context state across an Oracle function definition and decides, for functions inside an
 * implicit hierarchy name, which target form each takes, recording it under the normalized
 * function key in ctx.UserDefinedFunctionTargetTransformation. Entering a function raises
 * FunctionEmbedmentLevel, sets CanBeTransformedToJsFunction and ToSnowScriptUdf to true and clears
 * the unsupported-element list; leaving lowers the level and resets those values. VisitRoutineNode
 * tries the categories in a fixed order and stops at the first that applies: a lifted nested
 * function, a body that only returns a call to an already procedural function, a hoisted scalar
 * subtype, a table function, SnowScript, and finally general categorization plus ref cursor
 * planning.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraFunctionDefinitionPreProcess : OraRoutinePreProcessDelegate<OraPlFunctionDefinition>
    {
        protected override string RoutineType => "Function";

        protected override void ExtendedBeforeChildren(OraPlFunctionDefinition node, OraPreprocessContext ctx)
        {
            ctx.FunctionEmbedmentLevel++;
            ctx.CanBeTransformedToJsFunction = true;

            // Kept when already set, so inside nested functions the name of the outermost function
            // stays in the context.
            ctx.OriginalProcedureOrFunctionName = 
                string.IsNullOrEmpty(ctx.OriginalProcedureOrFunctionName) ? 
                    node.Heading.Name.GetName(NameFormat.CaseSensitive | NameFormat.External) :
                    ctx.OriginalProcedureOrFunctionName;
            ctx.IsInsideFunction = true;
            ctx.ToSnowScriptUdf = true;
            // Emptied here so the list starts empty for each function definition.
            ctx.UnsupportedSsUdfElements = [];
        }

        protected override void VisitRoutineNode(OraPlFunctionDefinition node, OraPreprocessContext ctx)
        {
            if (node.IsError)
            {
                return;
            }

            // Functions without an implicit hierarchy name get no decoration or categorization
            // here.
            var parentPackageName = ctx.GetImplicitHierarchyName();
            if (string.IsNullOrEmpty(parentPackageName))
            {
                return;
            }

            // ToList stores a copy, so replacing the context list on exit leaves the decoration
            // unchanged.
            node.SetSsUdfUnsupportedElementsList(
                ctx.UnsupportedSsUdfElements.ToList(),
                ctx.ItemInstance);
            OraDecorations.SetParentPackageName(node, ctx.ItemInstance, parentPackageName);

            var functionKey = OraUdfTransformationService.GetFunctionDefinitionKey(node, ctx.GetImplicitHierarchyName());

            if (OraDecorations.IsLiftedNestedFunction(node, ctx.ItemInstance))
            {
                // Keys are normalized before indexing, so any lookup into this map must also pass
                // its key through NormalizeFunctionKey.
                ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionKey)] =
                    FunctionTargetTransformation.ToSsProcedure;
                return;
            }

            Compound directParent = null;
            // Keeps the last parent that GetParents yields; it stays null when there are none,
            // which skips the hoisted subtype check.
            foreach (var parent in ctx.GetParents())
            {
                directParent = parent;
            }

            // Checked before the remaining categories, so a function whose body only returns a
            // call to a procedure-bound function becomes a procedure itself.
            if (TryCategorizeDelegateReturnAsSqlFunction(node, functionKey, ctx))
            {
                return;
            }

            if (directParent is not null &&
                OraPackageScalarSubtypeAnalyzer.RoutineReferencesHoistedScalarSubtype(
                    node, directParent, ctx.ItemInstance, parentPackageName, ctx.SymbolResolver))
            {
                // A liftable return makes the function a procedure; otherwise it must stay
                // SnowScript.
                if (OraUdfTransformationService.CanLiftHoistedScalarSubtypeReturnAsSqlFunction(node))
                {
                    ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionKey)] =
                        FunctionTargetTransformation.ToSsProcedure;
                    return;
                }

                ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionKey)] =
                    FunctionTargetTransformation.SnowScript;
                return;
            }

            if (OraUdfTransformationService.TryCategorizeAsTableFunction(node, functionKey, ctx))
            {
                return;
            }

            // Only functions with SnowScript enabled and a body that needs no SQL-function lift
            // take this path; the rest fall through to the general categorization.
            if (ctx?.ToSnowScriptUdf == true &&
                ctx.ShouldMigrateToSnowScript &&
                !OraUdfTransformationService.BodyRequiresSqlFunctionLift(node, ctx))
            {
                ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionKey)] =
                    FunctionTargetTransformation.SnowScript;
                return;
            }

            OraUdfTransformationService.CategorizeUserDefinedFunction(node, functionKey, ctx);
            OraRefCursorTableReturnPlanner.TryPlan(node, functionKey, ctx);
        }
        
        private static bool TryCategorizeDelegateReturnAsSqlFunction(
            OraPlFunctionDefinition node,
            string functionKey,
            OraPreprocessContext ctx)
        {
            var body = OraUdfTransformationService.GetFunctionBody(node);
            // Only bodies with exactly two statements qualify, and the first must be a RETURN
            // whose value is a function call.
            if (body is not { Stats.Count: 2 })
            {
                return false;
            }

            if (body.Stats.First is not OraStat { Stat: SqlReturnStatement { ReturnValue: { HasValue: true } returnValue } } ||
                returnValue.Value is not SqlFunctionExpr call)
            {
                return false;
            }

            var calleeKey = ResolveUdfCallKey(call, ctx);
            if (string.IsNullOrEmpty(calleeKey))
            {
                return false;
            }

            // Only callees categorized earlier in the pass are found here; a callee not yet in the
            // map makes this function fall through to the later checks.
            if (UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                    ctx.UserDefinedFunctionTargetTransformation,
                    UdfToProcedureHelper.NormalizeFunctionKey(calleeKey),
                    out var calleeTarget) &&
                (calleeTarget is FunctionTargetTransformation.ToSsProcedure or FunctionTargetTransformation.SnowScript))
            {
                ctx.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionKey)] =
                    FunctionTargetTransformation.ToSsProcedure;
                return true;
            }

            return false;
        }

        private static string ResolveUdfCallKey(SqlFunctionExpr call, OraPreprocessContext ctx)
        {
            if (call.Name is SqlMemberAccessExpr memberAccess)
            {
                var localSource = memberAccess.Member.GetName(NameFormat.CaseSensitive);
                var sourceSchemaText = memberAccess.Owner is ISqlName owner
                    ? owner.GetName(NameFormat.CaseSensitive | NameFormat.External)
                    : string.Empty;
                if (string.IsNullOrEmpty(sourceSchemaText) || string.IsNullOrEmpty(localSource))
                {
                    return string.Empty;
                }

                // The owner is looked up first as a direct symbol and then as a unique
                // cross-schema target; only a synonym result is used.
                var synonym = ctx.SymbolResolver
                                    .GetSymbol(
                                        SqlSymbolKeyFactory.Instance.CreateKey(sourceSchemaText),
                                        null, CancellationToken.None) as SqlSynonymSymbol
                                ?? ctx.SymbolResolver.ResolveUniqueCrossSchemaTarget(sourceSchemaText) as SqlSynonymSymbol;
                if (synonym is not null)
                {
                    // Example: for S.F where S is a synonym whose real object name is P, the key
                    // is P.F.
                    return $"{synonym.GetRealObjectName()}.{localSource}";
                }
                
                // Without a synonym, the full qualified call name is used as it stands.
                return memberAccess.GetName(NameFormat.CaseSensitive | NameFormat.External);
            }
            
            // Unqualified calls use their own name; any other kind of name gives an empty key,
            // which the caller treats as no match.
            return call.Name is ISqlName name
                ? name.GetName(NameFormat.CaseSensitive | NameFormat.External)
                : string.Empty;
        }

        /// <summary>
        /// Restores the context. Clearing the name compares it to the case-sensitive name with
        /// the External format used when it was set.
        /// </summary>
        protected override void ExtendedExitNode(OraPlFunctionDefinition node, OraPreprocessContext ctx)
        {
            ctx.FunctionEmbedmentLevel--;
            // Cleared only when it holds this function's name, so leaving a nested function keeps
            // the outer function's name.
            ctx.OriginalProcedureOrFunctionName = 
                string.Equals(ctx.OriginalProcedureOrFunctionName,
                    node.Heading.Name.GetName(NameFormat.CaseSensitive | NameFormat.External)) ?
                    string.Empty : ctx.OriginalProcedureOrFunctionName;
            ctx.IsInsideFunction = false;
            ctx.ToSnowScriptUdf = true;
            ctx.UnsupportedSsUdfElements = [];
        }
    }
}
