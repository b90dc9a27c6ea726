/*
 * Decides, for each top-level T-SQL statement, whether to keep it in place with an "unsupported
 * statement" EWI. IsApplicable first defers to the DBCC CHECKIDENT reseed replacer. It then rules
 * out ETL fragments, statements valid in the enclosing scripting block, IF wrappers that other
 * replacers unwrap, lowerable XML modify() calls, a fixed set of statement kinds, no-op DROP INDEX
 * and batch-exit GOTOs. Whatever is left goes to the unsupported-transformation handler for the
 * final verdict. ReplaceNode repeats the reseed attempt; otherwise it keeps the node, attaches the
 * EWI, checks missing dependencies and refreshes code-unit flags.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Last-resort catch-all for top-level T-SQL statements. It comments out, with an EWI,
/// the statements that the unsupported-transformation handler decides can't be transformed,
/// unless another replacer handles them, they belong to an ETL SQL fragment, or they are
/// valid inside the scripting block that contains them.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlNotSupportedStatementReplacer : TSqlsStatHandler
{
    private readonly IAssessmentConfigurationProvider configurationProvider;
    /// <summary>
    /// Registers code units in EnterNode and updates their context flags in ReplaceNode after the
    /// EWI is attached.
    /// </summary>
    private readonly ISqlCodeUnitStateHandler CodeUnitStateHandler;
    private readonly IUnsupportedTransformationHandler UnsupportedTransformationHandler;
    /// <summary>
    /// Imported with AllowDefault, so it can be null; ReplaceNode calls it through the
    /// null-conditional operator.
    /// </summary>
    private readonly MissingDependenciesHelper MissingDependenciesHelper;
    /// <summary>
    /// Both IsApplicable and ReplaceNode consult this first, so a reseed replacement takes
    /// precedence over the EWI path.
    /// </summary>
    private readonly ITSqlDbccCheckIdentReseedReplacer CheckIdentReseedReplacer;
    private readonly ISystemCatalogMapper systemCatalogMapper;

    // Statement types that may stay in place inside an anonymous block.
    private static readonly ImmutableHashSet<string> SupportedTypesForAnonymousBlock =
        ImmutableHashSet.Create<string>()
            .Add(nameof(TSqlSetLocalVariableStatement))
            .Add(nameof(SqlBaseIf))
            .Add(nameof(TSqlTryCatchStatement))
            .Add(nameof(TSqlLabeledMultiStat))
            .Add(nameof(SqlGoto))
            .Add(nameof(SqlDeclareStatement))
            .Add(nameof(SqlWhile))
            .Add(nameof(TSqlBeginTransaction))
            .Add(nameof(TSqlCommitTransaction))
            .Add(nameof(SqlRollback))
            .Add(nameof(SqlCursorDeclare))
            .Add(nameof(TSqlOpen))
            .Add(nameof(TSqlFetchStatement))
            .Add(nameof(TSqlClose))
            .Add(nameof(TSqlDeallocate));

    /// <summary>
    /// The first four imports allow a default, so composition succeeds without them and they arrive
    /// as null; the last two parameters have no Import attribute and must be resolvable.
    /// </summary>
    [ImportingConstructor]
    public TSqlNotSupportedStatementReplacer(
        [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
        [Import("TSql->Snow", typeof(IUnsupportedTransformationHandler), AllowDefault = true)]
        IUnsupportedTransformationHandler unsupportedTransformationHandler,
        [Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper,
        ITSqlDbccCheckIdentReseedReplacer checkIdentReseedReplacer,
        ISystemCatalogMapper systemCatalogMapper)
    {
        this.configurationProvider = configurationProvider;
        this.CodeUnitStateHandler = codeUnitStateHandler;
        this.UnsupportedTransformationHandler = unsupportedTransformationHandler;
        this.MissingDependenciesHelper = missingDependenciesHelper;
        this.CheckIdentReseedReplacer = checkIdentReseedReplacer;
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // Stops the visitor from descending into the statement's children, so nested statements
        // are not visited under this node.
        ctx.Visitor.SkipChildren();
    }

    public override void EnterNode(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // Registration happens on entry, before and regardless of the IsApplicable outcome, so
        // every code-unit statement reaching this handler is known to the state handler.
        if (node.Statement is ISqlCodeUnit codeUnit)
        {
            CodeUnitStateHandler.AddCodeUnit(codeUnit, ctx);
        }
    }

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        // The built replacement is discarded here; ReplaceNode builds it again and returns it.
        if (CheckIdentReseedReplacer.TryBuildReplacement(node, context, out _))
        {
            return true;
        }
        // Statements coming from an ETL SQL fragment are never flagged here; see IsEtlSqlFragment.
        var isEtl = IsEtlSqlFragment(context);

        // Statements valid inside a scripting block are kept in place instead of being
        // commented out.
        var isInScriptingBlock = IsBlockValidStatementInsideScriptingBlock(node, context);

        // A previous rewrite may have replaced the outer IF with another statement. Keep the
        // original SqlBaseIf available so the recovery status unwrap check still detects it.
        var originalIfStmt = (context.OriginalNode as TSqlsStat)?.Statement as SqlBaseIf
                             ?? node.Statement as SqlBaseIf;

        // An IF wrapper that a specialized replacer unwraps is left to that replacer.
        var childIsObjectIdStatement = node.Statement is SqlBaseIf ifStmt
                                       && (TSqlObjectIdStatementHelper.WillUnwrapToCreateTable(ifStmt, context.SymbolResolver, context.CurrentUseDatabaseName, false)
                                           || TSqlObjectIdStatementHelper.WillUnwrapToDropTable(ifStmt, context.SymbolResolver, context.CurrentUseDatabaseName, false)
                                           || TSqlAvailabilityReplicaStatesCatalog.ThenBodyIsOnlyAvailabilityReplicaStates(
                                               ifStmt,
                                               context.SymbolResolver,
                                               systemCatalogMapper)
                                           || TSqlDatabaseMirroringIfExistsReplacer.IsUnwrappable(
                                               ifStmt,
                                               context.SymbolResolver,
                                               systemCatalogMapper)
                                           || (originalIfStmt != null
                                               && TSqlDatabaseRecoveryStatusIfExistsReplacer.IsUnwrappable(
                                                   originalIfStmt,
                                                   context.SymbolResolver,
                                                   systemCatalogMapper)));

        // A bare TSqlSetVariableMethod carrying an XML modify() call is lowered elsewhere
        // when migrating to Snowflake Scripting.
        var isXmlModifyLowerable = context.ShouldMigrateToSnowScript
                                   && node.Statement is TSqlSetVariableMethod xmlModifyCall
                                   && TSqlDecorations.IsXmlModifyLowerable(xmlModifyCall, context.ItemInstance);

        // A GOTO whose label is claimed as a batch exit is left for the code that handles that
        // claim.
        var isBatchExitJump = IsBatchExitJump(node, context);

        // Any one of these conditions returns false, so the node is left untouched by this
        // handler. The listed statement kinds are excluded even when the
        // unsupported-transformation handler would comment them out.
        if (childIsObjectIdStatement || isEtl || isInScriptingBlock || isXmlModifyLowerable
            || node.Statement is TSqlAlterAssembly
            || node.Statement is TSqlAlterPartitionFunction
            || node.Statement is TSqlAlterPartitionScheme
            || node.Statement is TSqlAlterSchemaTransfer
            || node.Statement is TSqlCreateAssembly
            || node.Statement is TSqlCreateFulltextCatalog
            || node.Statement is TSqlCreatePartitionFunction
            || node.Statement is TSqlCreatePartitionScheme
            || node.Statement is TSqlCreateXmlSchemaCollection
            || node.Statement is TSqlDropDatabase
            || node.Statement is TSqlDropRoute
            || TSqlDynamicSqlDropIndexRecognizer.IsNoOpDropIndex(node, context)
            || isBatchExitJump)
        {
            return false;
        }

        // Both conditions must hold: the handler must want the statement commented out, and the
        // statement must not be an out-of-scope top-level code unit. For example, a statement the
        // handler flags that implements ISqlOutOfScopeTopLevelCodeUnit still yields false.
        return UnsupportedTransformationHandler.ShouldBeCommentedOut(node.Statement)
               && node.Statement is not ISqlOutOfScopeTopLevelCodeUnit;
    }

    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        // This is the same check as in IsApplicable; on success, result carries the reseed
        // replacement and no EWI is added.
        if (CheckIdentReseedReplacer.TryBuildReplacement(node, ctx, out result))
        {
            return true;
        }
        // The cast assumes the original node is a TSqlsStat. The EWI argument is the compound name
        // of the original statement's type, so the message names the T-SQL statement even if
        // earlier rewrites changed node.Statement.
        var originalNode = (TSqlsStat)ctx.OriginalNode;
        var issueParam = originalNode.Statement.Services.GetCompoundName(originalNode.Statement.TypeId);
        ewiProcessor.AddEwiDecoration(
            node,
            originalNode.Statement,
            ctx,
            IssueName.UnsupportedStatementByTSql,
            args: issueParam);
        // Missing dependencies are checked only for referencing elements, against the original
        // statement. Nothing happens when the helper was not composed.
        if (node.Statement is ISqlReferencingElement)
        {
            MissingDependenciesHelper?.CheckForMissingDependencies(node.Statement, ctx, originalNode.Statement);
        }

        if (node.Statement is ISqlCodeUnit codeUnit)
        {
            // The same code unit is passed as both arguments, so its flags are updated against
            // itself.
            CodeUnitStateHandler.UpdateCodeUnitContextFlags(codeUnit, codeUnit, ctx);
        }

        // The node itself is the single result and now carries the EWI decoration.
        result = [node];
        return true;
    }

    /// <summary>
    /// All three must hold: the statement type is on the anonymous-block allow-list and is not an
    /// error node, the dynamic SQL block result set was not refused, and the statement sits inside
    /// a scripting block.
    /// </summary>
    private bool IsBlockValidStatementInsideScriptingBlock(TSqlsStat node, TSqlToSnowContext context)
    {
        return IsValidForAnonymousBlock(node.Statement) &&
               !context.DynamicSqlBlockResultSetRefused &&
               context.IsScriptStatementInsideScriptingBlock;
    }

    private static bool IsBatchExitJump(TSqlsStat node, TSqlToSnowContext context)
    {
        // The label is compared by its source-format name. A missing claim or label makes the
        // comparison null, which "== true" turns into false.
        return node.Statement is SqlGoto gotoStatement &&
               context.GotoExitLabelClaim?.ContainsLabel(gotoStatement.Label?.GetName(NameFormat.Source)) == true;
    }

    private bool IsValidForAnonymousBlock(ICompound node)
    {
        // Matching uses the runtime type's simple name, so only those exact classes qualify, not
        // subclasses with other names. Null and error nodes are rejected.
        return node != null && !node.IsError && SupportedTypesForAnonymousBlock.Contains(node.GetType().Name);
    }

    private static bool IsEtlSqlFragment(TSqlToSnowContext context)
    {
        // Only items built by an AstSourceBuilder with a non-null Origin can be ETL fragments; any
        // other item returns false.
        if (context.ItemInstance is AstSourceBuilder builder)
        {
            return builder.Origin != null && AssessmentDecorations.IsEtlSqlFragmentSource(builder.Origin);
        }

        return false;
    }

}
