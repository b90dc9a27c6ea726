/*
 * Builds the visitor delegates for the GP SQL syntax tree and sends each traversal hook back into
 * the provider that built them. CreateDelegate turns a language extent and an AST type code into a
 * new nested delegate. Codes it does not handle under extent 2, and every other extent, go to the
 * inherited PgDelegateProvider factory. Each nested delegate is bound to one node class through
 * AstDelegate<TNode, TContext> and keeps only the provider that created it. All except
 * CascadedLocalKeywordDelegate pass Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode
 * to provider methods named after the hook and the node; that one passes only Visit and
 * BeforeChildren.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast;

/// <summary>
/// Delegate provider for GP Sql.
/// </summary>
public abstract partial class GPDelegateProvider<TContext>
    : PgDelegateProvider<TContext>
{

    /// <summary>
    /// Factory the visitor calls to get a delegate for one node type. Each matching call allocates
    /// a new delegate that holds this provider and the given request, so no delegate instance is
    /// shared between two calls. The integer pair is the whole lookup key: the node object itself
    /// is never inspected here.
    /// </summary>
    protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
    {
        // Only extent 2 is mapped in this class. Testing it first means the switch is never
        // consulted for other extents, so the same astType number under a different extent always
        // reaches the base factory.
        if (languageExtent == 2)
        {
            // The case labels are not in numeric order, but a C# switch matches by value, so their
            // order has no effect on which delegate is returned. Together the labels cover every
            // code from 0 to 105 exactly once.
            switch (astType)
            {
                // Worked case: languageExtent 2 with astType 0 returns a fresh
                // AlterExternalTableDelegate bound to this provider. The same pair always yields
                // the same delegate class.
                case 0: return new AlterExternalTableDelegate(this, request);
                case 1: return new AlterPartitionDelegate(this, request);
                case 2: return new AlterPartitionChoiceValueDelegate(this, request);
                case 3: return new AlterProtocolDelegate(this, request);
                case 4: return new AlterTableAlterPartitionDelegate(this, request);
                case 5: return new AlterTableSetEncodingDelegate(this, request);
                case 6: return new AlterTableSetWithDelegate(this, request);
                case 7: return new AddPartitionDelegate(this, request);
                case 8: return new AlterDefaultPartitionDelegate(this, request);
                case 9: return new DropPartitionDelegate(this, request);
                case 10: return new ExchangePartitionDelegate(this, request);
                case 11: return new RenamePartitionDelegate(this, request);
                case 12: return new SetSubpartitionDelegate(this, request);
                case 13: return new SplitDefaultPartitionDelegate(this, request);
                case 14: return new SplitPartitionDelegate(this, request);
                case 15: return new TruncatePartitionDelegate(this, request);
                case 16: return new AnalyzeRootPartitionOptionDelegate(this, request);
                // Codes 91 to 105 produce the keyword, operator and punctuator delegates, and they
                // are listed between 16 and 17. For example, astType 96 returns the plain
                // KeywordDelegate, and astType 101 returns PunctuatorDelegate.
                case 91: return new CascadedLocalKeywordDelegate(this, request);
                case 92: return new ExclusiveOrInclusiveKeywordDelegate(this, request);
                case 93: return new ExecuteOptionKeywordDelegate(this, request);
                case 94: return new FormatOptionsKeywordDelegate(this, request);
                case 95: return new GroupQueueKeywordDelegate(this, request);
                case 96: return new KeywordDelegate(this, request);
                case 97: return new ListOrRangeKeywordDelegate(this, request);
                case 98: return new LogOptionsKeywordDelegate(this, request);
                case 99: return new OperatorDelegate(this, request);
                case 100: return new PartitionOrSubpartitionKeywordDelegate(this, request);
                case 101: return new PunctuatorDelegate(this, request);
                case 102: return new RandomlyOrReplicatedKeywordDelegate(this, request);
                case 103: return new ReadableWritableKeywordDelegate(this, request);
                case 104: return new StartOrEndKeywordDelegate(this, request);
                case 105: return new WithWithoutKeywordDelegate(this, request);
                // Numbering resumes at 17 here and runs without gaps to 90. So astType 17 returns
                // CommentOnResourceDelegate even though its label follows case 105.
                case 17: return new CommentOnResourceDelegate(this, request);
                case 18: return new CopyWithIgnoreExternalDelegate(this, request);
                case 19: return new CopyWithOidsDelegate(this, request);
                case 20: return new CopyNewLineOptionDelegate(this, request);
                case 21: return new CopyOnSegmentOptionDelegate(this, request);
                case 22: return new DescribeFunctionDelegate(this, request);
                case 23: return new ExecuteOnAllSegmentsDelegate(this, request);
                case 24: return new ExecuteOnOptionsDelegate(this, request);
                case 25: return new WithDescribeFunctionClauseDelegate(this, request);
                case 26: return new ExecuteLocationAllDelegate(this, request);
                case 27: return new ExecuteLocationHostDelegate(this, request);
                case 28: return new ExecuteLocationMasterDelegate(this, request);
                case 29: return new ExecuteLocationNumberSegmentsDelegate(this, request);
                case 30: return new ExecuteLocationSegmentDelegate(this, request);
                case 31: return new ExternalTableOnOptionDelegate(this, request);
                case 32: return new FormatAsteriskDelegate(this, request);
                case 33: return new FormatFillDelegate(this, request);
                case 34: return new FormatForceNotNullDelegate(this, request);
                case 35: return new FormatForceQuoteDelegate(this, request);
                case 36: return new FormatFormatterDelegate(this, request);
                case 37: return new FormatHeaderDelegate(this, request);
                case 38: return new FormatNamesDelegate(this, request);
                case 39: return new FormatOptionsListDelegate(this, request);
                case 40: return new FormatOptionsWithLiteralDelegate(this, request);
                case 41: return new CreateExternalTableStartDelegate(this, request);
                case 42: return new ExternalTableEncodingDelegate(this, request);
                case 43: return new ExternalTableExecuteDelegate(this, request);
                case 44: return new ExternalTableFormatDelegate(this, request);
                case 45: return new ExternalTableFormatOptionListDelegate(this, request);
                case 46: return new ExternalTableKeyValueOptionDelegate(this, request);
                case 47: return new ExternalTableLocationDelegate(this, request);
                case 48: return new ExternalTableSegmentRejectDelegate(this, request);
                case 49: return new LiteralExprListDelegate(this, request);
                case 50: return new LogErrorsClauseDelegate(this, request);
                case 51: return new AtValueDelegate(this, request);
                case 52: return new ColumnReferenceColumnNameDelegate(this, request);
                case 53: return new ColumnReferenceDefaultDelegate(this, request);
                case 54: return new EncodingDelegate(this, request);
                case 55: return new IntoPartitionDelegate(this, request);
                case 56: return new AfterPartitionColumnBodyDelegate(this, request);
                case 57: return new AfterPartitionElementColumnDelegate(this, request);
                case 58: return new AfterPartitionElementTableSpaceDelegate(this, request);
                case 59: return new AfterPartitionElementWithDelegate(this, request);
                case 60: return new ChainedPartitionSpecDelegate(this, request);
                case 61: return new DefaultPartitionElementDelegate(this, request);
                case 62: return new EndPartitionElementDelegate(this, request);
                case 63: return new EveryPartitionElementDelegate(this, request);
                case 64: return new ParenthesizedPartitionSpecDelegate(this, request);
                case 65: return new PartitionByDelegate(this, request);
                case 66: return new PartitionElementDelegate(this, request);
                case 67: return new PartitionElementWithSubpartitionSpecDelegate(this, request);
                case 68: return new PartitionNameDelegate(this, request);
                case 69: return new PartitionOrSubpartitionSpecDelegate(this, request);
                case 70: return new StartOrEndPartitionElementDelegate(this, request);
                case 71: return new StartPartitionElementDelegate(this, request);
                case 72: return new SubpartitionByDelegate(this, request);
                case 73: return new SubpartitionElementDelegate(this, request);
                case 74: return new SubpartitionElementBodyDelegate(this, request);
                case 75: return new SubpartitionElementsDelegate(this, request);
                case 76: return new SubpartitionTemplateDelegate(this, request);
                case 77: return new ValuesPartitionElementDelegate(this, request);
                case 78: return new CursorPropertiesDelegate(this, request);
                case 79: return new ParallelRetrieveDelegate(this, request);
                case 80: return new DistributedDelegate(this, request);
                case 81: return new DistributedByDelegate(this, request);
                case 82: return new DistributedByBodyDelegate(this, request);
                case 83: return new DistributedRandomlyOrReplicatedDelegate(this, request);
                case 84: return new DropExternalTableStatementDelegate(this, request);
                case 85: return new ForExprDelegate(this, request);
                case 86: return new StatDelegate(this, request);
                case 87: return new WithWithoutValidationDelegate(this, request);
                case 88: return new ProtocolPrivilegeDelegate(this, request);
                case 89: return new CoordinatorOptionDelegate(this, request);
                // Code 90 is the highest value in this run. Code 105 is the highest mapped
                // overall, so any code above 105 drops out of the switch.
                case 90: return new LockTableDelegate(this, request);
            }
        }
        // Reached when languageExtent is not 2, or when astType has no label above. For example,
        // extent 2 with astType 106, or extent 1 with astType 0, both end up here. Under extent 2,
        // the codes mapped above take precedence over whatever the base factory would return for
        // them.
        return base.CreateDelegate(languageExtent, astType, request);
    }  

    /// <summary>
    /// Delegate returned for astType 0. Because it derives from
    /// AstDelegate&lt;GPAlterExternalTable, TContext&gt;, every hook override receives the node
    /// already typed as GPAlterExternalTable. Each hook is passed to the provider method with the
    /// same hook name and the AlterExternalTable suffix.
    /// </summary>
    private sealed class AlterExternalTableDelegate : AstDelegate<GPAlterExternalTable, TContext>
    {
        /// <summary>
        /// Provider that created this delegate, assigned once in the constructor. Every hook calls
        /// through it, so the delegate holds no state of its own besides this reference.
        /// </summary>
        private readonly GPDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes unchanged to the AstDelegate base constructor. The owner is stored
        /// without a null check, so a null owner would only fail, with a NullReferenceException,
        /// when the first hook runs.
        /// </summary>
        public AlterExternalTableDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Node and ctx pass straight through unchanged. This class does not decide when Visit runs
        /// relative to the other four hooks; AstDelegate decides that.
        /// </summary>
        protected override void Visit(GPAlterExternalTable node, TContext ctx)
        {
            this.owner.VisitAlterExternalTable(node, ctx);
        }

        /// <summary>
        /// Runs the provider's BeforeChildrenAlterExternalTable. AfterChildren below does the same
        /// with the AfterChildren method, so the two mirror each other around the node's children.
        /// </summary>
        protected override void BeforeChildren(GPAlterExternalTable node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterExternalTable(node, ctx);
        }

        protected override void AfterChildren(GPAlterExternalTable node, TContext ctx)
        {
            this.owner.AfterChildrenAlterExternalTable(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are passed on in the same way as the other hooks. This delegate
        /// adds no logic of its own between the calls.
        /// </summary>
        protected override void EnterNode(GPAlterExternalTable node, TContext ctx)
        {
            this.owner.EnterNodeAlterExternalTable(node, ctx);
        }

        protected override void ExitNode(GPAlterExternalTable node, TContext ctx)
        {
            this.owner.ExitNodeAlterExternalTable(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 1 and bound to GPAlterPartition. It passes each of the five hooks to
    /// the provider's AlterPartition-suffixed methods with the node and context untouched.
    /// </summary>
    private sealed class AlterPartitionDelegate : AstDelegate<GPAlterPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AlterPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterPartition node, TContext ctx)
        {
            this.owner.VisitAlterPartition(node, ctx);
        }

        protected override void BeforeChildren(GPAlterPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterPartition(node, ctx);
        }

        protected override void AfterChildren(GPAlterPartition node, TContext ctx)
        {
            this.owner.AfterChildrenAlterPartition(node, ctx);
        }

        protected override void EnterNode(GPAlterPartition node, TContext ctx)
        {
            this.owner.EnterNodeAlterPartition(node, ctx);
        }

        protected override void ExitNode(GPAlterPartition node, TContext ctx)
        {
            this.owner.ExitNodeAlterPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 2. Its five overrides call the provider's AlterPartitionChoiceValue
    /// methods, so anything done for GPAlterPartitionChoiceValue nodes lives in those provider
    /// methods, not here.
    /// </summary>
    private sealed class AlterPartitionChoiceValueDelegate : AstDelegate<GPAlterPartitionChoiceValue, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AlterPartitionChoiceValueDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterPartitionChoiceValue node, TContext ctx)
        {
            this.owner.VisitAlterPartitionChoiceValue(node, ctx);
        }

        protected override void BeforeChildren(GPAlterPartitionChoiceValue node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterPartitionChoiceValue(node, ctx);
        }

        protected override void AfterChildren(GPAlterPartitionChoiceValue node, TContext ctx)
        {
            this.owner.AfterChildrenAlterPartitionChoiceValue(node, ctx);
        }

        protected override void EnterNode(GPAlterPartitionChoiceValue node, TContext ctx)
        {
            this.owner.EnterNodeAlterPartitionChoiceValue(node, ctx);
        }

        protected override void ExitNode(GPAlterPartitionChoiceValue node, TContext ctx)
        {
            this.owner.ExitNodeAlterPartitionChoiceValue(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 3 and handles GPAlterProtocol nodes. Like its siblings, it stores only
    /// the owning provider and the base receives the request.
    /// </summary>
    private sealed class AlterProtocolDelegate : AstDelegate<GPAlterProtocol, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        /// <summary>
        /// Same construction rule as every delegate here: the request goes to the base, and the
        /// owner is kept for later hook calls.
        /// </summary>
        public AlterProtocolDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterProtocol node, TContext ctx)
        {
            this.owner.VisitAlterProtocol(node, ctx);
        }

        protected override void BeforeChildren(GPAlterProtocol node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterProtocol(node, ctx);
        }

        protected override void AfterChildren(GPAlterProtocol node, TContext ctx)
        {
            this.owner.AfterChildrenAlterProtocol(node, ctx);
        }

        protected override void EnterNode(GPAlterProtocol node, TContext ctx)
        {
            this.owner.EnterNodeAlterProtocol(node, ctx);
        }

        protected override void ExitNode(GPAlterProtocol node, TContext ctx)
        {
            this.owner.ExitNodeAlterProtocol(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 4. It passes GPAlterTableAlterPartition nodes to the provider's
    /// AlterTableAlterPartition hook methods one for one, with no filtering or reordering.
    /// </summary>
    private sealed class AlterTableAlterPartitionDelegate : AstDelegate<GPAlterTableAlterPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AlterTableAlterPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterTableAlterPartition node, TContext ctx)
        {
            this.owner.VisitAlterTableAlterPartition(node, ctx);
        }

        protected override void BeforeChildren(GPAlterTableAlterPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterTableAlterPartition(node, ctx);
        }

        protected override void AfterChildren(GPAlterTableAlterPartition node, TContext ctx)
        {
            this.owner.AfterChildrenAlterTableAlterPartition(node, ctx);
        }

        protected override void EnterNode(GPAlterTableAlterPartition node, TContext ctx)
        {
            this.owner.EnterNodeAlterTableAlterPartition(node, ctx);
        }

        protected override void ExitNode(GPAlterTableAlterPartition node, TContext ctx)
        {
            this.owner.ExitNodeAlterTableAlterPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 5 and bound to GPAlterTableSetEncoding. Each override makes exactly one
    /// provider call.
    /// </summary>
    private sealed class AlterTableSetEncodingDelegate : AstDelegate<GPAlterTableSetEncoding, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AlterTableSetEncodingDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterTableSetEncoding node, TContext ctx)
        {
            this.owner.VisitAlterTableSetEncoding(node, ctx);
        }

        protected override void BeforeChildren(GPAlterTableSetEncoding node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterTableSetEncoding(node, ctx);
        }

        protected override void AfterChildren(GPAlterTableSetEncoding node, TContext ctx)
        {
            this.owner.AfterChildrenAlterTableSetEncoding(node, ctx);
        }

        protected override void EnterNode(GPAlterTableSetEncoding node, TContext ctx)
        {
            this.owner.EnterNodeAlterTableSetEncoding(node, ctx);
        }

        protected override void ExitNode(GPAlterTableSetEncoding node, TContext ctx)
        {
            this.owner.ExitNodeAlterTableSetEncoding(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 6. Its hooks go to the provider's AlterTableSetWith methods; the
    /// context object is passed through unchanged on each call.
    /// </summary>
    private sealed class AlterTableSetWithDelegate : AstDelegate<GPAlterTableSetWith, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AlterTableSetWithDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterTableSetWith node, TContext ctx)
        {
            this.owner.VisitAlterTableSetWith(node, ctx);
        }

        protected override void BeforeChildren(GPAlterTableSetWith node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterTableSetWith(node, ctx);
        }

        protected override void AfterChildren(GPAlterTableSetWith node, TContext ctx)
        {
            this.owner.AfterChildrenAlterTableSetWith(node, ctx);
        }

        protected override void EnterNode(GPAlterTableSetWith node, TContext ctx)
        {
            this.owner.EnterNodeAlterTableSetWith(node, ctx);
        }

        protected override void ExitNode(GPAlterTableSetWith node, TContext ctx)
        {
            this.owner.ExitNodeAlterTableSetWith(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 7 and handles GPAddPartition nodes. It follows the five-hook forwarding
    /// pattern, so any logic for these nodes belongs in the provider's AddPartition methods.
    /// </summary>
    private sealed class AddPartitionDelegate : AstDelegate<GPAddPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AddPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAddPartition node, TContext ctx)
        {
            this.owner.VisitAddPartition(node, ctx);
        }

        protected override void BeforeChildren(GPAddPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenAddPartition(node, ctx);
        }

        protected override void AfterChildren(GPAddPartition node, TContext ctx)
        {
            this.owner.AfterChildrenAddPartition(node, ctx);
        }

        protected override void EnterNode(GPAddPartition node, TContext ctx)
        {
            this.owner.EnterNodeAddPartition(node, ctx);
        }

        protected override void ExitNode(GPAddPartition node, TContext ctx)
        {
            this.owner.ExitNodeAddPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 8. It passes GPAlterDefaultPartition nodes to the provider's
    /// AlterDefaultPartition methods.
    /// </summary>
    private sealed class AlterDefaultPartitionDelegate : AstDelegate<GPAlterDefaultPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AlterDefaultPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAlterDefaultPartition node, TContext ctx)
        {
            this.owner.VisitAlterDefaultPartition(node, ctx);
        }

        protected override void BeforeChildren(GPAlterDefaultPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenAlterDefaultPartition(node, ctx);
        }

        protected override void AfterChildren(GPAlterDefaultPartition node, TContext ctx)
        {
            this.owner.AfterChildrenAlterDefaultPartition(node, ctx);
        }

        protected override void EnterNode(GPAlterDefaultPartition node, TContext ctx)
        {
            this.owner.EnterNodeAlterDefaultPartition(node, ctx);
        }

        protected override void ExitNode(GPAlterDefaultPartition node, TContext ctx)
        {
            this.owner.ExitNodeAlterDefaultPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 9. Worked case: CreateDelegate with extent 2 and code 9 yields this
    /// class, and visiting a GPDropPartition through it calls VisitDropPartition on the same
    /// provider.
    /// </summary>
    private sealed class DropPartitionDelegate : AstDelegate<GPDropPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public DropPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPDropPartition node, TContext ctx)
        {
            this.owner.VisitDropPartition(node, ctx);
        }

        protected override void BeforeChildren(GPDropPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenDropPartition(node, ctx);
        }

        protected override void AfterChildren(GPDropPartition node, TContext ctx)
        {
            this.owner.AfterChildrenDropPartition(node, ctx);
        }

        protected override void EnterNode(GPDropPartition node, TContext ctx)
        {
            this.owner.EnterNodeDropPartition(node, ctx);
        }

        protected override void ExitNode(GPDropPartition node, TContext ctx)
        {
            this.owner.ExitNodeDropPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 10 and bound to GPExchangePartition. Each hook reaches the provider's
    /// ExchangePartition method of the same name.
    /// </summary>
    private sealed class ExchangePartitionDelegate : AstDelegate<GPExchangePartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public ExchangePartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPExchangePartition node, TContext ctx)
        {
            this.owner.VisitExchangePartition(node, ctx);
        }

        protected override void BeforeChildren(GPExchangePartition node, TContext ctx)
        {
            this.owner.BeforeChildrenExchangePartition(node, ctx);
        }

        protected override void AfterChildren(GPExchangePartition node, TContext ctx)
        {
            this.owner.AfterChildrenExchangePartition(node, ctx);
        }

        protected override void EnterNode(GPExchangePartition node, TContext ctx)
        {
            this.owner.EnterNodeExchangePartition(node, ctx);
        }

        protected override void ExitNode(GPExchangePartition node, TContext ctx)
        {
            this.owner.ExitNodeExchangePartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 11. It passes GPRenamePartition nodes to the provider's RenamePartition
    /// methods and keeps no state between calls.
    /// </summary>
    private sealed class RenamePartitionDelegate : AstDelegate<GPRenamePartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public RenamePartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPRenamePartition node, TContext ctx)
        {
            this.owner.VisitRenamePartition(node, ctx);
        }

        protected override void BeforeChildren(GPRenamePartition node, TContext ctx)
        {
            this.owner.BeforeChildrenRenamePartition(node, ctx);
        }

        protected override void AfterChildren(GPRenamePartition node, TContext ctx)
        {
            this.owner.AfterChildrenRenamePartition(node, ctx);
        }

        protected override void EnterNode(GPRenamePartition node, TContext ctx)
        {
            this.owner.EnterNodeRenamePartition(node, ctx);
        }

        protected override void ExitNode(GPRenamePartition node, TContext ctx)
        {
            this.owner.ExitNodeRenamePartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 12. Hooks on GPSetSubpartition nodes go to the provider's
    /// SetSubpartition methods.
    /// </summary>
    private sealed class SetSubpartitionDelegate : AstDelegate<GPSetSubpartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public SetSubpartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPSetSubpartition node, TContext ctx)
        {
            this.owner.VisitSetSubpartition(node, ctx);
        }

        protected override void BeforeChildren(GPSetSubpartition node, TContext ctx)
        {
            this.owner.BeforeChildrenSetSubpartition(node, ctx);
        }

        protected override void AfterChildren(GPSetSubpartition node, TContext ctx)
        {
            this.owner.AfterChildrenSetSubpartition(node, ctx);
        }

        protected override void EnterNode(GPSetSubpartition node, TContext ctx)
        {
            this.owner.EnterNodeSetSubpartition(node, ctx);
        }

        protected override void ExitNode(GPSetSubpartition node, TContext ctx)
        {
            this.owner.ExitNodeSetSubpartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 13 and bound to GPSplitDefaultPartition. It is a separate class from
    /// SplitPartitionDelegate at code 14, so the two node kinds reach separate provider methods.
    /// </summary>
    private sealed class SplitDefaultPartitionDelegate : AstDelegate<GPSplitDefaultPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public SplitDefaultPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPSplitDefaultPartition node, TContext ctx)
        {
            this.owner.VisitSplitDefaultPartition(node, ctx);
        }

        protected override void BeforeChildren(GPSplitDefaultPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenSplitDefaultPartition(node, ctx);
        }

        protected override void AfterChildren(GPSplitDefaultPartition node, TContext ctx)
        {
            this.owner.AfterChildrenSplitDefaultPartition(node, ctx);
        }

        protected override void EnterNode(GPSplitDefaultPartition node, TContext ctx)
        {
            this.owner.EnterNodeSplitDefaultPartition(node, ctx);
        }

        protected override void ExitNode(GPSplitDefaultPartition node, TContext ctx)
        {
            this.owner.ExitNodeSplitDefaultPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 14. It passes GPSplitPartition nodes to the provider's SplitPartition
    /// hook methods.
    /// </summary>
    private sealed class SplitPartitionDelegate : AstDelegate<GPSplitPartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public SplitPartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPSplitPartition node, TContext ctx)
        {
            this.owner.VisitSplitPartition(node, ctx);
        }

        protected override void BeforeChildren(GPSplitPartition node, TContext ctx)
        {
            this.owner.BeforeChildrenSplitPartition(node, ctx);
        }

        protected override void AfterChildren(GPSplitPartition node, TContext ctx)
        {
            this.owner.AfterChildrenSplitPartition(node, ctx);
        }

        protected override void EnterNode(GPSplitPartition node, TContext ctx)
        {
            this.owner.EnterNodeSplitPartition(node, ctx);
        }

        protected override void ExitNode(GPSplitPartition node, TContext ctx)
        {
            this.owner.ExitNodeSplitPartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 15. Hooks on GPTruncatePartition nodes reach the provider's
    /// TruncatePartition methods with the same node and context.
    /// </summary>
    private sealed class TruncatePartitionDelegate : AstDelegate<GPTruncatePartition, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public TruncatePartitionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPTruncatePartition node, TContext ctx)
        {
            this.owner.VisitTruncatePartition(node, ctx);
        }

        protected override void BeforeChildren(GPTruncatePartition node, TContext ctx)
        {
            this.owner.BeforeChildrenTruncatePartition(node, ctx);
        }

        protected override void AfterChildren(GPTruncatePartition node, TContext ctx)
        {
            this.owner.AfterChildrenTruncatePartition(node, ctx);
        }

        protected override void EnterNode(GPTruncatePartition node, TContext ctx)
        {
            this.owner.EnterNodeTruncatePartition(node, ctx);
        }

        protected override void ExitNode(GPTruncatePartition node, TContext ctx)
        {
            this.owner.ExitNodeTruncatePartition(node, ctx);
        }
    }

    /// <summary>
    /// Returned for astType 16, the last code before the keyword group at 91. It passes
    /// GPAnalyzeRootPartitionOption nodes to the provider's AnalyzeRootPartitionOption methods.
    /// </summary>
    private sealed class AnalyzeRootPartitionOptionDelegate : AstDelegate<GPAnalyzeRootPartitionOption, TContext>
    {
        private readonly GPDelegateProvider<TContext> owner;

        public AnalyzeRootPartitionOptionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(GPAnalyzeRootPartitionOption node, TContext ctx)
        {
            this.owner.VisitAnalyzeRootPartitionOption(node, ctx);
        }

        protected override void BeforeChildren(GPAnalyzeRootPartitionOption node, TContext ctx)
        {
            this.owner.BeforeChildrenAnalyzeRootPartitionOption(node, ctx);
        }

        protected override void AfterChildren(GPAnalyzeRootPartitionOption node, TContext ctx)
        {
            this.owner.AfterChildrenAnalyzeRootPartitionOption(node, ctx);
        }

        protected override void EnterNode(GPAnalyzeRootPartitionOption node, TContext ctx)
        {
            this.owner.EnterNodeAnalyzeRootPartitionOption(node, ctx);
        }

        protected override void ExitNode(GPAnalyzeRootPartitionOption node, TContext ctx)
        {
            this.owner.ExitNodeAnalyzeRootPartitionOption(node, ctx);
        }
    }

    private sealed partial class CascadedLocalKeywordDelegate : AstDelegate<GPCascadedLocalKeyword, TContext>
    {
        /// <summary>
        /// This field belongs to the delegate returned for astType 91, which is bound to
        /// GPCascadedLocalKeyword. The class is declared partial, so its members may be spread
        /// across more than one declaration. The declaration below overrides only Visit and
        /// BeforeChildren.
        /// </summary>
        private readonly GPDelegateProvider<TContext> owner;

        /// <summary>
        /// Builds the delegate the same way as the other classes. The request goes to the
        /// AstDelegate base, and the provider is kept in owner.
        /// </summary>
        public CascadedLocalKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Passes the node to the provider's VisitCascadedLocalKeyword with the context unchanged.
        /// </summary>
        protected override void Visit(GPCascadedLocalKeyword node, TContext ctx)
        {
            this.owner.VisitCascadedLocalKeyword(node, ctx);
        }

        /// <summary>
        /// Passes the node to BeforeChildrenCascadedLocalKeyword on the provider. AfterChildren,
        /// EnterNode and ExitNode are not overridden in this declaration, so for those hooks
        /// AstDelegate's own behavior applies unless another part of the class overrides them.
        /// </summary>
        protected override void BeforeChildren(GPCascadedLocalKeyword node, TContext ctx)
        {
            this.owner.BeforeChildrenCascadedLocalKeyword(node, ctx);
        }
    }
}
