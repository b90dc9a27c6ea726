/*
 * Builds a FORALL context from the enclosing Oracle-to-Snowflake context and the given FORALL
 * pattern, then runs the pre-order "Ora->Snow" replacer over the node with it. If that run throws,
 * the exception is swallowed and the caller's node reference is put back to what it was before the
 * run.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Snow.Assessment;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    public static partial class OraToSnowTransformationUtils
    {
        /// <summary>
        /// Runs the Oracle-to-Snowflake replacers over a FORALL's DML in a FORALL context that carries
        /// <paramref name="pattern"/> and the names, schemas and symbols of <paramref name="ctx"/>; the FORALL
        /// replacers apply only there. When the transform fails the node is left as it was.
        /// </summary>
        internal static void TransformForAll(this TransformationVisitors visitors, ref IAst ast, OraToSnowContext ctx, IEwiProcessor ewiProcessor, ILocationService locationService, ForAllPattern pattern)
        {
            // The replacer receives ast by ref and may reassign it before throwing, so the
            // incoming reference is saved here for the catch block.
            var original = ast;
            try
            {
                // CurrentSelect and ShouldNlssortBeConverted are fresh objects rather than the
                // ones on ctx. Every other setting is copied from ctx, except the visitors and
                // pattern given to this method.
                var forAllContext = new OraForAllToSnowContext(ewiProcessor, locationService, ctx.ExceptionHandler)
                {
                    AssessmentState = ctx.AssessmentState,
                    CustomSchemaName = ctx.CustomSchemaName,
                    CustomDatabaseName = ctx.CustomDatabaseName,
                    TransformationVisitors = visitors,
                    ItemInstance = ctx.ItemInstance,
                    SymbolResolver = ctx.SymbolResolver,
                    CurrentFileLocator = ctx.CurrentFileLocator,
                    ContextSource = ctx.ContextSource,
                    CurrentSelect = new(),
                    ShouldNlssortBeConverted = new(),
                    ShouldTransformSynonyms = ctx.ShouldTransformSynonyms,
                    PackagesAsSchemas = ctx.PackagesAsSchemas,
                    CurrentPackageName = ctx.CurrentPackageName,
                    ProcedureOrFunctionName = ctx.ProcedureOrFunctionName,
                    ProceduralContext = ctx.ProceduralContext,
                    CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
                    UserDefinedFunctionTargetTransformation = ctx.UserDefinedFunctionTargetTransformation,
                    ShouldMigrateToSnowScript = ctx.ShouldMigrateToSnowScript,
                    ForAllPattern = pattern,
                    InForAllErrorLoggingHandler = ctx.InForAllErrorLoggingHandler,
                    ForAllErrorLoggingCollectionName = ctx.ForAllErrorLoggingCollectionName,
                };
                // The outer ctx is passed as well as the FORALL context. Pre-order means each node
                // is offered to the replacers before its children.
                visitors.GetReplacer<OraForAllToSnowContext>("Ora->Snow", Traversal.PreOrder).Execute(ref ast, forAllContext, ctx);
            }
            catch (Exception)
            {
                // Only the reference is restored, so any in-place changes the replacer made to
                // existing nodes remain.
                ast = original;
            }
        }
    }
}
