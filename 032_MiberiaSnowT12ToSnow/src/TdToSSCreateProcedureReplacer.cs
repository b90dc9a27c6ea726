/*
 * Converts a T12 CREATE PROCEDURE node into a Snow Scripting procedure, but only when the context
 * targets Snow Scripting. Before the children are visited, it resets the per-procedure dynamic SQL
 * tracking and records the inbound and all named parameters. It also raises the embedded level,
 * sets the procedure name and procedural scope, and records the label of a labeled compound body.
 * ReplaceTopLevel builds the result through EmitProcedure, resets the scope, carries over original
 * comments except markers and adds the collation warning. AfterChildren undoes the per-procedure
 * state set before the children, so the two hooks work as a pair around each procedure.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSCreateProcedureReplacer : TdBaseProcedureReplaceAstDelegate<SqlCreateProcedure, SfCreateProcedure>
    {
        [ImportingConstructor]
        public TdToSSCreateProcedureReplacer([Import(AllowDefault = true)] IOutParameterHelper outParameterHelper, TdOutParameterTransformer outParameterTransformer) : base(outParameterHelper, outParameterTransformer)
        {
        }

        public override PriorityLevel SCPriority => (PriorityLevel)10;
        /// <summary>
        /// Comments are copied explicitly in ReplaceTopLevel through MarkerCommentFilter, so
        /// automatic preservation is turned off.
        /// </summary>
        public override bool AutoPreserveComments => false;

        protected override void BeforeChildren(SqlCreateProcedure node, T12ToSnowReplacerContext ctx)
        {
            var name = node.SchemaQualifiedRoutineName.GetName();
            // Dynamic SQL targets are cleared on entry as well as in AfterChildren, so nothing
            // recorded for an earlier procedure is seen by this one's children.
            ctx.RewrittenDynamicSqlTargets.Clear();
            ctx.ClearRemovedPrimaryIndexDynamicSqlTargets();
            NoteInboundParameters(node, ctx);
            NoteParameterNames(node, ctx);

            // Raised here and lowered in AfterChildren; the two calls must stay balanced or the
            // nesting level stays wrong for every later node.
            ctx.IncreaseEmbeddedLevel();
            ctx.ProcedureOrFunctionName = name;
            ctx.ProceduralContext.Update(Common.ProceduralScope.ProceduralObjectKind.Procedure, Common.ProceduralScope.ProceduralObjectKind.Procedure, TargetLanguages.SnowScript);
            DetectProcedureBodyCompoundLabel(node, ctx);

            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(SqlCreateProcedure node, T12ToSnowReplacerContext context)
        {
            // When the context does not target Snow Scripting, the node is left as it is.
            var applicable = context.ShouldMigrateToSnowScript;
            return applicable;
        }

        protected override bool ReplaceTopLevel(SqlCreateProcedure node, T12ToSnowReplacerContext ctx, out SfCreateProcedure result)
        {
            result = EmitProcedure(
                node.SchemaQualifiedRoutineName,
                node.RoutineBody,
                node.ParameterList.Value,
                ctx);

            // The procedural scope set in BeforeChildren is reset once the procedure has been
            // emitted.
            ctx.ProceduralContext.Clean();
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(
                node,
                ref result,
                ctx,
                PreserveInnerComments
            );
            AddQueryLevelCollationWarning(result, ctx);

            return true;
        }

        protected override void AfterChildren(SqlCreateProcedure node, T12ToSnowReplacerContext ctx)
        {
            ctx.RewrittenDynamicSqlTargets.Clear();
            ctx.ClearRemovedPrimaryIndexDynamicSqlTargets();
            // Parameter names are also cleared at the start of NoteParameterNames, so each
            // procedure starts from an empty collection.
            ctx.ProcedureParameterNames.Clear();
            ctx.DecreaseEmbeddedLevel();
            ctx.ProcedureOrFunctionName = string.Empty;
            ctx.CompoundStatLabels.Clear();
            ctx.ProcedureBodyCompoundLabel = null;

            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Notes the node name as a global ctx participant if it's a procedure parameter that is not Out.
        /// </summary>
        private static void NoteInboundParameters(SqlCreateProcedure node, T12ToSnowReplacerContext ctx)
        {
            // A procedure without a parameter list notes nothing.
            if (!node.ParameterList.HasValue)
            {
                return;
            }
            foreach (var parameter in node.ParameterList.Value.ParametersDeclarionList)
            {
                if (parameter is SqlParameterDeclaration parameterDeclaration)
                {
                    if (parameterDeclaration.Name.HasValue)
                    {
                        var mode = parameterDeclaration.GetParameterMode();
                        // Only Out is non-inbound: a parameter written without a mode is IN, so
                        // None, In and InOut are noted.
                        var isInParameter = mode != ParameterModeKind.Out;
                        if (isInParameter)
                        {
                            ctx.NoteLiveDynamicSqlWriter(parameterDeclaration.Name.Value.GetName(NameFormat.NameOnly));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the parameter name collection from scratch, storing each name unquoted; entries
        /// that are not SqlParameterDeclaration or have no name are skipped.
        /// </summary>
        private static void NoteParameterNames(SqlCreateProcedure node, T12ToSnowReplacerContext ctx)
        {
            ctx.ProcedureParameterNames.Clear();
            if (!node.ParameterList.HasValue)
            {
                return;
            }

            foreach (var parameter in node.ParameterList.Value.ParametersDeclarionList)
            {
                if (parameter is SqlParameterDeclaration parameterDeclaration && parameterDeclaration.Name.HasValue)
                {
                    ctx.ProcedureParameterNames.Add(TdPivotUnpivotHelper.UnquotedNameText(parameterDeclaration.Name.Value));
                }
            }
        }

        /// <summary>
        /// Accepts a label whether the body statement is a SqlLabeledStat itself or one wrapped in
        /// a TdStat, and records it only when the labeled statement, unwrapped from TdStat if
        /// needed, is a compound statement; a labeled loop or any unlabeled body leaves the value
        /// untouched.
        /// </summary>
        private void DetectProcedureBodyCompoundLabel(SqlCreateProcedure node, T12ToSnowReplacerContext ctx)
        {
            if (node.RoutineBody is not TdProcedureBody tdProc) return;
            var labeled = tdProc.Statement switch
            {
                SqlLabeledStat directLabeled => directLabeled,
                TdStat { Stat: SqlLabeledStat wrappedLabeled } => wrappedLabeled,
                _ => null
            };
            if (labeled == null) return;
            var labeledInner = labeled.Statement is TdStat tdInner ? tdInner.Stat : labeled.Statement;
            if (labeledInner is SqlCompoundStat)
            {
                // Stored upper-cased and trimmed, so a label written as Blk1 is kept as BLK1.
                ctx.ProcedureBodyCompoundLabel = labeled.Label.LabelName.GetName(NameFormat.Simple).ToUpper().Trim();
            }
        }
    }
}
