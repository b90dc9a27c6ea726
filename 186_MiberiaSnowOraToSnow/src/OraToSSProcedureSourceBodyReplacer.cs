/*
 * Builds the statement block for an Oracle procedure body with a declare section, and tracks
 * FORALL patterns per statement. ReplaceNode runs the declare section processor and drops
 * superseded declarations. A nested procedure then has declarations pulled out to flatten, and the
 * statements they produce go ahead of the body; other bodies declare the flattened items. The body
 * is then extended in order: a return for out parameters in nested procedures, an empty return for
 * top-level DBMS_SQL pipeline bodies, and a null statement when every statement is a no-op
 * built-in package call. OraToSSQueryStatReplacer stores a statement's FORALL pattern on the
 * context and clears it afterwards.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Transforms Oracle's Procedure Source Body [Definition] into SnowSql's Procedure Body.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSProcedureSourceBodyReplacer : OraToSSProcedureBodyReplacer<OraPlProcedureDeclareSectionBody>
    {
        private readonly OraDeclareSectionProcessor DeclareSectionProcessor;
        /// <summary>
        /// Optional; when null, the no-op check is false and no null statement is added.
        /// </summary>
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
        public override Common.PriorityLevel SCPriority =>
            Common.PriorityLevel.High;

        [ImportingConstructor]
        public OraToSSProcedureSourceBodyReplacer(
            [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper,
            [Import(AllowDefault = true)] OraDeclareSectionProcessor declareSectionProcessor,
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        : base(outParameterHelper)
        {
            DeclareSectionProcessor = declareSectionProcessor;
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        protected override SqlCompoundStat ReplaceNode(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx, ref Dictionary<Issues.IssueName, string> ewis)
        {
            SqlExceptionHandlerSection exceptionHandler = null;
            SqlDeclareStatement declares = null;

            var transformedDeclarations = DeclareSectionProcessor.Process(node, ctx);
            // The processor's result Value is cast to a declaration list; a null result leaves
            // declareList null.
            var declareList = (SqlDeclarationItemList)transformedDeclarations?.Value;
            declareList = declareList.WithoutSupersededDeclarations(ctx.ItemInstance);
            List<ISqlStatement> flattenedProcedureStatements = new List<ISqlStatement>();

            if (ctx.IsNestedProcedure)
            {
                // Uses the original node when it is a compound, otherwise this node. The out list
                // receives the statements produced by flattening.
                declareList = declareList.TakeDeclarationsToFlatten(
                    ctx.OriginalNode as ICompound ?? node,
                    ctx,
                    out flattenedProcedureStatements);
            }
            else
            {
                declareList = declareList.DeclareFlattened(ctx);
            }

            if (declareList != null && declareList.List.Count > 0)
            {
                // The flag is false only when every declaration, or its inner item, is commented.
                // For example, two declarations with one commented give true.
                declares = declareList.List.All(declaration => IsDeclarationCommented(declaration, ctx)) ?
                    Sql.DeclareStatement(false, declareList) :
                    Sql.DeclareStatement(true, declareList);
            }

            // The exception handler is reused directly from the Oracle body.
            exceptionHandler = (SqlExceptionHandlerSection)node.Body.ExceptionHandlerClause;
            var procedureStatements = node.Body.Stats;

            if (flattenedProcedureStatements.Count > 0)
            {
                // Flattened statements come first: [f1] plus [s1, s2] gives [f1, s1, s2].
                procedureStatements = Sequence.Create(
                    flattenedProcedureStatements.Concat(procedureStatements).ToList());
            }

            // Only nested procedures with out parameters and no final return get an added return.
            if (ctx.OutParameterInfo.HasOutParameters && !LastProcedureStatementIsReturnStatement(procedureStatements) && ctx.IsNestedProcedure)
            {
                BuildReturnStatForOutParameter(ref procedureStatements, ctx.NestedArgumentsSymbols);
            }

            procedureStatements = AppendEmptyReturnForDbmsSqlPipeline(node, ctx, procedureStatements);

            // Example: two no-op calls give three statements, the last a null statement with a
            // semicolon.
            if (AllStatementsAreNoOpBuiltInPackageCalls(procedureStatements, ctx))
            {
                var commentedStatements = procedureStatements.ToList();
                commentedStatements.Add(Sf.Stat(Sql.NullStatement(), true));
                procedureStatements = Sequence.Create(commentedStatements);
            }

            return Sf.CompoundStat(declares, procedureStatements, exceptionHandler);
        }

        private void BuildReturnStatForOutParameter(ref Sequence<ISqlStatement> procedureStatements, IEnumerable<IParameterSymbol> parameterSymbols)
        {
            // Without the helper the statements stay unchanged.
            if (OutParameterHelper == null)
            {
                return;
            }

            var procedureStatementsAsList = procedureStatements.ToList();
            procedureStatementsAsList.Add(OutParameterHelper.BuildReturnStat(parameterSymbols));
            procedureStatements = Sequence.Create(procedureStatementsAsList);
        }

        private bool IsDeclarationCommented(SqlDeclarationItemWithSemiColon declaration, OraToSnowContext ctx)
        {
            // Counts as commented if either the semicolon wrapper or its inner item is commented.
            return declaration.IsCommented(ctx.ItemInstance) || declaration.Item.IsCommented(ctx.ItemInstance);
        }

        private bool CarriesDbmsSqlPipeline(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx)
        {
            // The pipeline scope may be marked on this node or on the original compound node.
            return node.IsDbmsSqlPipelineScope(ctx.ItemInstance)
                || (ctx.OriginalNode is ICompound originalNode
                    && originalNode.IsDbmsSqlPipelineScope(ctx.ItemInstance));
        }

        private Sequence<ISqlStatement> AppendEmptyReturnForDbmsSqlPipeline(
            OraPlProcedureDeclareSectionBody node,
            OraToSnowContext ctx,
            Sequence<ISqlStatement> procedureStatements)
        {
            // Skips nested procedures, empty bodies and bodies that already end in a return.
            if (!CarriesDbmsSqlPipeline(node, ctx) || ctx.IsNestedProcedure || !procedureStatements.Any() || LastProcedureStatementIsReturnStatement(procedureStatements))
            {
                return procedureStatements;
            }

            var statements = procedureStatements.ToList();
            // Appends a return whose value is a literal built from string.Empty.
            statements.Add(Sf.Stat(
                Sql.ReturnStatement(Sql.LiteralExpr(string.Empty)),
                semicolon: true));
            return Sequence.Create(statements);
        }

        private bool LastProcedureStatementIsReturnStatement(ISequence<ISqlStatement> procedureStatements)
        {
            // The last statement is a wrapper, so the check looks at the last of its children for
            // the return.
            var lastStatement = procedureStatements.Last.Children(false).Last();
            return lastStatement is SqlReturnStatement;
        }

        private bool AllStatementsAreNoOpBuiltInPackageCalls(IEnumerable<ISqlStatement> statements, OraToSnowContext ctx)
        {
            var utils = OraBuiltInPackageUtils;
            // The Any check matters because All is true on an empty sequence, which would
            // otherwise add a null statement to an empty body.
            return utils != null
                && statements.Any()
                && statements.All(statement => IsNoOpBuiltInPackageCall(utils, statement, ctx));
        }

        private static bool IsNoOpBuiltInPackageCall(IOraBuiltInPackageUtils utils, ISqlStatement statement, OraToSnowContext ctx)
        {
            // Accepts a procedure call wrapped in an OraStat or a bare one.
            var procedureCall = (statement as OraStat)?.Stat as OraPlProcedureCall
                ?? statement as OraPlProcedureCall;
            return procedureCall is not null
                && utils.IsNoOpBuiltInPackageProcedureCall(procedureCall, ctx);
        }
    }

    /// <summary>
    /// Matches Oracle statements that carry a FORALL pattern, leaves them unchanged, and keeps the
    /// pattern on the context while their children are processed.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSQueryStatReplacer : OraToSSSingleReplaceAstDelegate<OraStat, OraStat, OraToSnowContext>
    {
        public override Common.PriorityLevel SCPriority 
            => Common.PriorityLevel.Medium;
        /// <summary>
        /// Applicability has a side effect: a found pattern is stored on the context before
        /// returning true.
        /// </summary>
        protected override bool CustomIsApplicable(OraStat node, OraToSnowContext ctx)
        {
            var forAllPattern = node.GetForAllPattern(ctx.ItemInstance);
            if (forAllPattern != null)
            {
                ctx.ForAllPattern = forAllPattern;
                return true;
            }
            return false;
        }

        protected override OraStat NewNode(OraStat node, OraToSnowContext ctx)
        {
            return node;
        }

        protected override void AfterChildren(OraStat node, OraToSnowContext ctx)
        {
            // Cleared after the children, so the pattern covers only this statement's subtree.
            ctx.ForAllPattern = null;
            base.AfterChildren(node, ctx);
        }
    }
}
