/*
 * Replaces a procedure definition with one whose body comes from GetJsBodyForProcedure, but only
 * when Snow script migration is off. BeforeChildren stores the routine name in the shared context
 * for the failure path. ReplaceTopLevel builds the body and falls back to an empty body carrying
 * an error-in-input issue if anything throws. It then adds the query-level collation warning to
 * whichever result it produced.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCreateProcedureReplacer : TdBaseProcedureReplaceAstDelegate<SqlCreateProcedure, SfCreateProcedure>
    {
        [ImportingConstructor]
        public TdCreateProcedureReplacer([Import(AllowDefault = true)] IOutParameterHelper outParameterHelper, TdOutParameterTransformer outParameterTransformer)
            : base(outParameterHelper, outParameterTransformer)
        { }
      
        /// <summary>
        /// Returns false whenever ctx.ShouldMigrateToSnowScript is set, so this replacer leaves the
        /// node alone in that mode.
        /// </summary>
        protected override bool IsApplicable(SqlCreateProcedure node, T12ToSnowReplacerContext context)
        {
            return !context.ShouldMigrateToSnowScript;
        }

        protected override void BeforeChildren(SqlCreateProcedure node, T12ToSnowReplacerContext ctx)
        {
            ctx.ProcedureOrFunctionName = node.SchemaQualifiedRoutineName.GetName();
        }

        /// <summary>
        /// Any exception from building the body or from the first EmitProcedure call lands in the
        /// catch, so the method returns true once either branch completes.
        /// </summary>
        protected override bool ReplaceTopLevel(SqlCreateProcedure node, T12ToSnowReplacerContext ctx, out SfCreateProcedure result)
        {
            var procedureName = node.SchemaQualifiedRoutineName.GetName();
            SfProcedureJsBody jsBodyForProcedure;

            try
            {
                jsBodyForProcedure = Sf.ProcedureJsBody(GetJsBodyForProcedure(node, ctx, procedureName));
                result = EmitProcedure(node.SchemaQualifiedRoutineName, jsBodyForProcedure, node.ParameterList.Value, ctx);
            }
            catch (Exception)
            {
                // The issue cites ctx.ProcedureOrFunctionName as recorded in BeforeChildren, and
                // the line of ctx.OriginalNode rather than of node.
                var location = LocationService.GetLocation(ctx.OriginalNode, ctx);
                var emptyBodyFunction = Sf.AsStringBody(Sf.ProcedureBodyString(EmptyBodyExceptionString));
                EwiProcessor.AddEwiDecoration(emptyBodyFunction, ctx,
                    IssueName.ErrorInInput, CommentPos.Left, ctx.ProcedureOrFunctionName, location.Line.ToString());
                result = EmitProcedure(node.SchemaQualifiedRoutineName, emptyBodyFunction, node.ParameterList.Value, ctx);
            }

            AddQueryLevelCollationWarning(result, ctx);

            return true;
        }
    }
}
