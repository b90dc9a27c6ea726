/*
 * Connects the visitor's five callbacks (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode) for Sy node types to overridable handler methods on a provider built on the
 * Transact-SQL delegate provider. Each node kind shown has five virtual handlers, each tagged with
 * a DelegateRequest holding language extent 2, a numeric node type and the callback kind. By
 * default a handler passes the node to an inherited handler: the one for the matching Transact-SQL
 * construct, the compound-node handler or the set-statement handler. CreateDelegate turns an
 * (extent, node type, request) triple into a small delegate object that keeps the provider and
 * calls back into the matching handler, and passes any triple it does not match to the base
 * provider.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast;

public abstract partial class SyDelegateProvider<TContext> : TSqlDelegateProvider<TContext>
{
    /// <summary>
    /// The attribute pairs language extent 2 and node type 49 with the EnterNode callback.
    /// CreateDelegate maps the same pair to DeleteDelegate, so the numbers here and in the switch
    /// have to change together.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeDelete(SyDelete node, TContext ctx)
    {
        // Adds no work of its own and hands the SyDelete node straight to the inherited Delete
        // handler. A derived provider that overrides this method can put Sy-specific steps before
        // or after the base call, or replace the call entirely.
        base.EnterNodeDelete(node, ctx);
    }

    [DelegateRequest(2, 49, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeDelete(SyDelete node, TContext ctx)
    {
        base.ExitNodeDelete(node, ctx);
    }
    /// <summary>
    /// Node type 50 has no handler of its own in the inherited chain. All five of its handlers
    /// reuse the compound-node handlers, so a first clause is walked like any other compound node.
    /// </summary>
    [DelegateRequest(2, 50, VisitorRequest.Visit)]

    protected virtual void VisitFirstClause(SyFirstClause node, TContext ctx)
    {
        // The call is not base-qualified. When the node converts to SyCompound, overload
        // resolution picks this class's VisitCompound(SyCompound), so an override of that method
        // in a derived provider also changes how first clauses are visited. StartAt and
        // TableVersionName call base.VisitCompound instead and skip any such override.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 50, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenFirstClause(SyFirstClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 50, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenFirstClause(SyFirstClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 50, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeFirstClause(SyFirstClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 50, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeFirstClause(SyFirstClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Type 51 handlers forward to the inherited Into handlers under the same names. Only the
    /// declared node type differs, so an Sy-specific override takes effect only when the node
    /// arrives as SyInto.
    /// </summary>
    [DelegateRequest(2, 51, VisitorRequest.Visit)]

    protected virtual void VisitInto(SyInto node, TContext ctx)
    {
        base.VisitInto(node, ctx);
    }

    [DelegateRequest(2, 51, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenInto(SyInto node, TContext ctx)
    {
        base.BeforeChildrenInto(node, ctx);
    }

    [DelegateRequest(2, 51, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenInto(SyInto node, TContext ctx)
    {
        base.AfterChildrenInto(node, ctx);
    }

    [DelegateRequest(2, 51, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeInto(SyInto node, TContext ctx)
    {
        base.EnterNodeInto(node, ctx);
    }

    [DelegateRequest(2, 51, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeInto(SyInto node, TContext ctx)
    {
        base.ExitNodeInto(node, ctx);
    }
    /// <summary>
    /// Type 52 treats a temporary-option statement as an ordinary set statement. Every callback is
    /// routed to the SetStatement handler family.
    /// </summary>
    [DelegateRequest(2, 52, VisitorRequest.Visit)]

    protected virtual void VisitSetTemporaryOptionStatement(SySetTemporaryOptionStatement node, TContext ctx)
    {
        // The explicit cast to TSqlSetStatement makes overload resolution choose the handler that
        // takes TSqlSetStatement, rather than one with a more specific parameter type. The four
        // sibling handlers below use the same cast so all five callbacks stay consistent.
        VisitSetStatement((TSqlSetStatement)node, ctx);
    }

    [DelegateRequest(2, 52, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenSetTemporaryOptionStatement(SySetTemporaryOptionStatement node, TContext ctx)
    {
        BeforeChildrenSetStatement((TSqlSetStatement)node, ctx);
    }

    [DelegateRequest(2, 52, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenSetTemporaryOptionStatement(SySetTemporaryOptionStatement node, TContext ctx)
    {
        AfterChildrenSetStatement((TSqlSetStatement)node, ctx);
    }

    [DelegateRequest(2, 52, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeSetTemporaryOptionStatement(SySetTemporaryOptionStatement node, TContext ctx)
    {
        EnterNodeSetStatement((TSqlSetStatement)node, ctx);
    }

    [DelegateRequest(2, 52, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeSetTemporaryOptionStatement(SySetTemporaryOptionStatement node, TContext ctx)
    {
        ExitNodeSetStatement((TSqlSetStatement)node, ctx);
    }
    [DelegateRequest(2, 53, VisitorRequest.Visit)]

    protected virtual void VisitStartAt(SyStartAt node, TContext ctx)
    {
        // Being base-qualified, this call goes directly to the inherited compound handler.
        // Overriding VisitCompound in this class or a subclass does not change how a StartAt node
        // is visited; a derived provider must override VisitStartAt itself.
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 53, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenStartAt(SyStartAt node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 53, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenStartAt(SyStartAt node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 53, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeStartAt(SyStartAt node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 53, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeStartAt(SyStartAt node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Type 54 handlers only forward to the inherited Stat handlers. The overridable entry points
    /// exist so Sy-specific behaviour can be attached to SyStat alone.
    /// </summary>
    [DelegateRequest(2, 54, VisitorRequest.Visit)]

    protected virtual void VisitStat(SyStat node, TContext ctx)
    {
        base.VisitStat(node, ctx);
    }

    [DelegateRequest(2, 54, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenStat(SyStat node, TContext ctx)
    {
        base.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 54, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenStat(SyStat node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 54, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeStat(SyStat node, TContext ctx)
    {
        base.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(2, 54, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeStat(SyStat node, TContext ctx)
    {
        base.ExitNodeStat(node, ctx);
    }
    /// <summary>
    /// Type 55 follows the same pattern as Stat. Each top-clause callback reaches the inherited
    /// TopClause handler unchanged.
    /// </summary>
    [DelegateRequest(2, 55, VisitorRequest.Visit)]

    protected virtual void VisitTopClause(SyTopClause node, TContext ctx)
    {
        base.VisitTopClause(node, ctx);
    }

    [DelegateRequest(2, 55, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenTopClause(SyTopClause node, TContext ctx)
    {
        base.BeforeChildrenTopClause(node, ctx);
    }

    [DelegateRequest(2, 55, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenTopClause(SyTopClause node, TContext ctx)
    {
        base.AfterChildrenTopClause(node, ctx);
    }

    [DelegateRequest(2, 55, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeTopClause(SyTopClause node, TContext ctx)
    {
        base.EnterNodeTopClause(node, ctx);
    }

    [DelegateRequest(2, 55, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeTopClause(SyTopClause node, TContext ctx)
    {
        base.ExitNodeTopClause(node, ctx);
    }
    /// <summary>
    /// The attribute names node type 70, but the CreateDelegate switch below has no case 70. A
    /// request for (2, 70) therefore goes to base.CreateDelegate rather than to a delegate declared
    /// in this class.
    /// </summary>
    [DelegateRequest(2, 70, VisitorRequest.Visit)]

    protected virtual void VisitAtom(SyAtom node, TContext ctx)
    {
        base.VisitAtom(node, ctx);
    }

    [DelegateRequest(2, 70, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenAtom(SyAtom node, TContext ctx)
    {
        base.BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 70, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenAtom(SyAtom node, TContext ctx)
    {
        base.AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(2, 70, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeAtom(SyAtom node, TContext ctx)
    {
        base.EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(2, 70, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeAtom(SyAtom node, TContext ctx)
    {
        base.ExitNodeAtom(node, ctx);
    }
    /// <summary>
    /// Type 71 handlers, like those for StartAt, call the base compound handlers directly.
    /// Overriding the SyCompound handlers in this class therefore leaves table version names
    /// unaffected.
    /// </summary>
    [DelegateRequest(2, 71, VisitorRequest.Visit)]

    protected virtual void VisitTableVersionName(SyTableVersionName node, TContext ctx)
    {
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 71, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenTableVersionName(SyTableVersionName node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 71, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenTableVersionName(SyTableVersionName node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 71, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeTableVersionName(SyTableVersionName node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 71, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeTableVersionName(SyTableVersionName node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// This overload takes SyCompound and is declared virtual here, not as an override. It adds a
    /// Sy-specific entry point beside the inherited VisitCompound, which it calls through base, so
    /// the two never call each other in a loop.
    /// </summary>
    [DelegateRequest(2, 72, VisitorRequest.Visit)]

    protected virtual void VisitCompound(SyCompound node, TContext ctx)
    {
        base.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Like VisitCompound, this and the three handlers after it wrap the base compound handlers one
    /// to one, so the five compound callbacks stay paired.
    /// </summary>
    [DelegateRequest(2, 72, VisitorRequest.BeforeChildren)]

    protected virtual void BeforeChildrenCompound(SyCompound node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 72, VisitorRequest.AfterChildren)]

    protected virtual void AfterChildrenCompound(SyCompound node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 72, VisitorRequest.EnterNode)]

    protected virtual void EnterNodeCompound(SyCompound node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 72, VisitorRequest.ExitNode)]

    protected virtual void ExitNodeCompound(SyCompound node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Builds the object the visitor calls for one callback kind of one node type. A new delegate
    /// is created on every call, and request is passed through unchanged, so the same provider can
    /// serve all five kinds.
    /// </summary>
    protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
    {
        // Only extent 2 is handled here; any other extent skips the switch and reaches the base
        // provider.
        if (languageExtent == 2)
        {
            // Example: CreateDelegate(2, 53, VisitorRequest.Visit) returns a StartAtDelegate. Its
            // Visit then calls VisitStartAt on this provider, which calls base.VisitCompound.
            switch (astType)
            {
                // Case order is irrelevant because every label is distinct; types 56 to 68 are
                // listed first and 0 to 55 after them, with 69 placed among the later group.
                case 56:
                    return new BinaryOperatorDelegate(this, request);
                case 57:
                    return new CurrentValueKeywordDelegate(this, request);
                case 58:
                    return new FileValueKeywordDelegate(this, request);
                case 59:
                    return new LockTypeKeywordDelegate(this, request);
                case 60:
                    return new MessageLogTypeKeywordDelegate(this, request);
                case 61:
                    return new MessageTypeKeywordDelegate(this, request);
                case 62:
                    return new ObjectNameKeywordDelegate(this, request);
                case 63:
                    return new OperatorDelegate(this, request);
                case 64:
                    return new PartitionSubpartitionKeywordDelegate(this, request);
                case 65:
                    return new PunctuatorDelegate(this, request);
                case 66:
                    return new StripModeKeywordDelegate(this, request);
                case 67:
                    return new TextBcpKeywordDelegate(this, request);
                case 68:
                    return new TypeAliasKeywordDelegate(this, request);
                // Each case creates a delegate with this provider as owner. The provider's handler
                // for that node type, whether defined here or overridden in a subclass, is what
                // finally runs.
                case 0:
                    return new ObjectNameDelegate(this, request);
                case 1:
                    return new AtLocationDelegate(this, request);
                case 2:
                    return new CompositePartitioningSchemeDelegate(this, request);
                case 3:
                    return new CurrentDelegate(this, request);
                case 4:
                    return new CurrentRemoteUserDelegate(this, request);
                case 5:
                    return new CurrentTimestampDelegate(this, request);
                case 6:
                    return new HashPartitioningSchemeDelegate(this, request);
                case 7:
                    return new InDbSpaceDelegate(this, request);
                case 8:
                    return new IqUniqueConstraintDelegate(this, request);
                case 9:
                    return new LastUserDelegate(this, request);
                case 10:
                    return new LockDelegate(this, request);
                case 11:
                    return new PartitionByDelegate(this, request);
                case 12:
                    return new PartitionSubpartitionOptionDelegate(this, request);
                case 13:
                    return new PartitionElementDelegate(this, request);
                case 14:
                    return new RangePartitionDeclarationDelegate(this, request);
                case 15:
                    return new RangePartitioningSchemeDelegate(this, request);
                case 16:
                    return new RLVDelegate(this, request);
                case 17:
                    return new WithTableOptionDelegate(this, request);
                case 18:
                    return new CreateVariableDelegate(this, request);
                case 19:
                    return new DropVariableDelegate(this, request);
                case 20:
                    return new ByteOrderMarkDelegate(this, request);
                case 21:
                    return new CommentsIntroducedByDelegate(this, request);
                case 22:
                    return new DelimitedByDelegate(this, request);
                case 23:
                    return new EncodingDelegate(this, request);
                case 24:
                    return new EscapeCharacterDelegate(this, request);
                case 25:
                    return new EscapesDelegate(this, request);
                case 26:
                    return new FormatDelegate(this, request);
                case 27:
                    return new HexadecimalOnOffDelegate(this, request);
                case 28:
                    return new QuoteDelegate(this, request);
                case 29:
                    return new QuotesDelegate(this, request);
                case 30:
                    return new RowDelimitedByDelegate(this, request);
                case 31:
                    return new SkipDelegate(this, request);
                case 32:
                    return new StripDelegate(this, request);
                case 33:
                    return new ContainsExpressionDelegate(this, request);
                case 34:
                    return new DmlTableFactorDelegate(this, request);
                case 35:
                    return new ForceIndexDelegate(this, request);
                case 36:
                    return new KeyJoinDelegate(this, request);
                case 37:
                    return new NoneTableVersionNameDelegate(this, request);
                case 38:
                    return new OldFinalTableVersionNameDelegate(this, request);
                case 39:
                    return new OpenStringTableFactorDelegate(this, request);
                case 40:
                    return new ScanningOptionDelegate(this, request);
                // Node type 69 sits out of numeric order between 40 and 41; moving it would not
                // change which delegate is returned.
                case 69:
                    return new KeywordDelegate(this, request);
                case 41:
                    return new MessageClientDestinationDelegate(this, request);
                case 42:
                    return new MessageClientTypeDelegate(this, request);
                case 43:
                    return new MessageConsoleDestinationDelegate(this, request);
                case 44:
                    return new MessageDebugOnlyDelegate(this, request);
                case 45:
                    return new MessageDestinationDelegate(this, request);
                case 46:
                    return new MessageLogDestinationDelegate(this, request);
                case 47:
                    return new MessageStatementDelegate(this, request);
                case 48:
                    return new CommentOnForeignKeyDelegate(this, request);
                // Cases 49 to 55 correspond to the DelegateRequest attributes declared above,
                // linking Delete, FirstClause, Into, SetTemporaryOptionStatement, StartAt, Stat
                // and TopClause to their handler groups.
                case 49:
                    return new DeleteDelegate(this, request);
                case 50:
                    return new FirstClauseDelegate(this, request);
                case 51:
                    return new IntoDelegate(this, request);
                case 52:
                    return new SetTemporaryOptionStatementDelegate(this, request);
                case 53:
                    return new StartAtDelegate(this, request);
                case 54:
                    return new StatDelegate(this, request);
                case 55:
                    return new TopClauseDelegate(this, request);
            }

        }

        // Reached both for extents other than 2 and for extent 2 types outside the switch, such as
        // 70, 71 and 72. The base provider then decides which delegate, if any, to create.
        return base.CreateDelegate(
        languageExtent: languageExtent,
        astType: astType,
        request: request);
    }

    /// <summary>
    /// Adapts the AstDelegate callbacks for SyBinaryOperator to method calls on the provider. As a
    /// nested class it can call the provider's protected handlers through the owner reference.
    /// </summary>
    private class BinaryOperatorDelegate : AstDelegate<SyBinaryOperator, TContext>
    {
        /// <summary>
        /// Every callback is sent to this provider, so one delegate instance always reports to the
        /// provider that created it in CreateDelegate.
        /// </summary>
        private readonly SyDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes only to the AstDelegate base. This class defines all five callback
        /// methods whatever the request value is.
        /// </summary>
        public BinaryOperatorDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) { this.owner = owner; }


        /// <summary>
        /// Named arguments make clear which parameter each value fills; each callback maps to the
        /// owner handler with the same prefix.
        /// </summary>
        protected override void Visit(SyBinaryOperator node, TContext ctx)
        {
            owner.VisitBinaryOperator(
                node: node,
                ctx: ctx);
        }
        protected override void BeforeChildren(SyBinaryOperator node, TContext ctx)
        {
            owner.BeforeChildrenBinaryOperator(
                node: node,
                ctx: ctx);
        }
        protected override void AfterChildren(SyBinaryOperator node, TContext ctx)
        {
            owner.AfterChildrenBinaryOperator(
                node: node,
                ctx: ctx);
        }
        protected override void EnterNode(SyBinaryOperator node, TContext ctx)
        {
            owner.EnterNodeBinaryOperator(
                node: node,
                ctx: ctx);
        }
        protected override void ExitNode(SyBinaryOperator node, TContext ctx)
        {
            owner.ExitNodeBinaryOperator(
                node: node,
                ctx: ctx);
        }
    }
    /// <summary>
    /// Same adapter shape as BinaryOperatorDelegate, for SyCurrentValueKeyword nodes (type 57).
    /// </summary>
    private class CurrentValueKeywordDelegate : AstDelegate<SyCurrentValueKeyword, TContext>
    {
        private readonly SyDelegateProvider<TContext> owner;

        public CurrentValueKeywordDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) { this.owner = owner; }


        /// <summary>
        /// Forwards Visit to the owner. The other four overrides pair BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode with the owner handlers of the same names.
        /// </summary>
        protected override void Visit(SyCurrentValueKeyword node, TContext ctx)
        {
            owner.VisitCurrentValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void BeforeChildren(SyCurrentValueKeyword node, TContext ctx)
        {
            owner.BeforeChildrenCurrentValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void AfterChildren(SyCurrentValueKeyword node, TContext ctx)
        {
            owner.AfterChildrenCurrentValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void EnterNode(SyCurrentValueKeyword node, TContext ctx)
        {
            owner.EnterNodeCurrentValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void ExitNode(SyCurrentValueKeyword node, TContext ctx)
        {
            owner.ExitNodeCurrentValueKeyword(
                node: node,
                ctx: ctx);
        }
    }
    /// <summary>
    /// Adapter for SyFileValueKeyword nodes (type 58), with the same owner field and the same
    /// one-to-one forwarding of all five callbacks.
    /// </summary>
    private class FileValueKeywordDelegate : AstDelegate<SyFileValueKeyword, TContext>
    {
        private readonly SyDelegateProvider<TContext> owner;

        public FileValueKeywordDelegate(SyDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request) { this.owner = owner; }


        /// <summary>
        /// A derived provider changes the handling of file value keywords by overriding the owner's
        /// VisitFileValueKeyword, not this delegate, because the delegate class is private.
        /// </summary>
        protected override void Visit(SyFileValueKeyword node, TContext ctx)
        {
            owner.VisitFileValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void BeforeChildren(SyFileValueKeyword node, TContext ctx)
        {
            owner.BeforeChildrenFileValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void AfterChildren(SyFileValueKeyword node, TContext ctx)
        {
            owner.AfterChildrenFileValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void EnterNode(SyFileValueKeyword node, TContext ctx)
        {
            owner.EnterNodeFileValueKeyword(
                node: node,
                ctx: ctx);
        }
        protected override void ExitNode(SyFileValueKeyword node, TContext ctx)
        {
            owner.ExitNodeFileValueKeyword(
                node: node,
                ctx: ctx);
        }
    }

}
