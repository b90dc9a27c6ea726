/*
 * Routes visitor callbacks for Sybase-specific syntax tree nodes to the handlers of the broader
 * node kinds they belong to, so a subclass can override one general handler to affect many nodes
 * at once. Each node kind has handlers for up to five visitor requests: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each handler carries a DelegateRequest attribute that
 * pairs the node's SyConstants key with the request it answers. Keyword nodes forward to the
 * keyword handlers, operators and punctuators to the atom handlers, name, location and
 * partitioning nodes to the compound handlers, and the Current nodes to the expression handlers.
 * Binary operators go through the operator handlers first. The TContext value is passed along
 * untouched, so any state a visit builds up lives in the caller's context object, not in this
 * provider.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.AST;

using Zenletia.Common.Visitor;
using Miberia.Transact.Sql.Ast;



namespace Miberia.Sybase.Sql.Ast
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public abstract partial class SyDelegateProvider<TContext> : TSqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Binds the provider to the shared SyLanguageServices instance, so a subclass built with
        /// this constructor needs to supply no language services of its own.
        /// </summary>
        protected SyDelegateProvider()
            : base(SyLanguageServices.Instance)
        {
        }


        /// <summary>
        /// Lets a subclass choose the LanguageServices object itself; the value goes straight to
        /// the base constructor with no check, so any null handling is left to the base.
        /// </summary>
        protected SyDelegateProvider(LanguageServices language)
            : base(language)
        {
        }


        /// <summary>
        /// Every handler in this class uses 2 as the attribute's first argument; the second
        /// argument selects the node kind and the third selects the request. A binary operator's
        /// Visit call runs VisitBinaryOperator, then VisitOperator, then VisitAtom, and each step
        /// receives the same node and ctx.
        /// </summary>
        [DelegateRequest(2, SyConstants._BinaryOperator, VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // Calling the operator handler rather than the atom handler keeps any override of
            // VisitOperator in force for binary operators as well.
            VisitOperator(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren and AfterChildren handlers follow the same two-step route, so code
        /// that wraps the children of every operator also wraps those of binary operators.
        /// </summary>
        [DelegateRequest(2, SyConstants._BinaryOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // The node is passed where an SyOperator is expected, which compiles only because
            // SyBinaryOperator converts to SyOperator.
            BeforeChildrenOperator(node, ctx);
        }

        [DelegateRequest(2, SyConstants._BinaryOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are forwarded in the same way as the other three requests; no
        /// request is handled here without passing it on.
        /// </summary>
        [DelegateRequest(2, SyConstants._BinaryOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }

        [DelegateRequest(2, SyConstants._BinaryOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperator(SyBinaryOperator node, TContext ctx)
        {
            // To treat binary operators differently from other operators, override these five
            // methods; overriding only the SyOperator ones changes both kinds together.
            ExitNodeOperator(node, ctx);
        }


        /// <summary>
        /// Dialect keyword nodes add no behaviour of their own here. Each request goes to the
        /// matching general keyword handler, so, for example, EnterNode on a current value keyword
        /// ends in EnterNodeKeyword with the same node and context.
        /// </summary>
        [DelegateRequest(2, SyConstants._CurrentValueKeyword, VisitorRequest.Visit)]
        protected virtual void VisitCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            // Overriding this method alone changes how current value keywords are visited while
            // every other keyword kind keeps the general handling.
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// The node is forwarded unchanged, so a keyword handler that inspects the node's runtime
        /// type still sees SyCurrentValueKeyword.
        /// </summary>
        [DelegateRequest(2, SyConstants._CurrentValueKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CurrentValueKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CurrentValueKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CurrentValueKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentValueKeyword(SyCurrentValueKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// File value keywords are forwarded to the same keyword handlers as the other keyword
        /// kinds, one handler per request.
        /// </summary>
        [DelegateRequest(2, SyConstants._FileValueKeyword, VisitorRequest.Visit)]
        protected virtual void VisitFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// The before and after child handlers are kept separate so an override can act on just one
        /// side of a keyword's children.
        /// </summary>
        [DelegateRequest(2, SyConstants._FileValueKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._FileValueKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._FileValueKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._FileValueKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileValueKeyword(SyFileValueKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Lock type keywords are forwarded to the keyword handlers with no change in node or
        /// context.
        /// </summary>
        [DelegateRequest(2, SyConstants._LockTypeKeyword, VisitorRequest.Visit)]
        protected virtual void VisitLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._LockTypeKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._LockTypeKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._LockTypeKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._LockTypeKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockTypeKeyword(SyLockTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Message log type keywords follow the same pattern; override a single method here to
        /// single out one request for this node kind.
        /// </summary>
        [DelegateRequest(2, SyConstants._MessageLogTypeKeyword, VisitorRequest.Visit)]
        protected virtual void VisitMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageLogTypeKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageLogTypeKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageLogTypeKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageLogTypeKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMessageLogTypeKeyword(SyMessageLogTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Message type keywords get their own attribute key, so they can be given their own
        /// handling without affecting message log type keywords.
        /// </summary>
        [DelegateRequest(2, SyConstants._MessageTypeKeyword, VisitorRequest.Visit)]
        protected virtual void VisitMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageTypeKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageTypeKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageTypeKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._MessageTypeKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMessageTypeKeyword(SyMessageTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// The object name keyword is a keyword node and goes to the keyword handlers, while the
        /// SyObjectName node further down goes to the compound handlers; overriding one leaves the
        /// other untouched.
        /// </summary>
        [DelegateRequest(2, SyConstants._ObjectNameKeyword, VisitorRequest.Visit)]
        protected virtual void VisitObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectNameKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectNameKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectNameKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectNameKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectNameKeyword(SyObjectNameKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Operators are handed to the atom handlers for every request. Because the binary operator
        /// handlers above call these methods, anything done here also reaches binary operators
        /// unless those are overridden.
        /// </summary>
        [DelegateRequest(2, SyConstants._Operator, VisitorRequest.Visit)]
        protected virtual void VisitOperator(SyOperator node, TContext ctx)
        {
            // Together with VisitBinaryOperator, this forms the only two-level forwarding chain in
            // the class; every other node kind here goes straight to a general handler.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Operator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(SyOperator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Operator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(SyOperator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode for operators also end at the atom handlers, so operators and
        /// punctuators share that handling unless one side is overridden.
        /// </summary>
        [DelegateRequest(2, SyConstants._Operator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(SyOperator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Operator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(SyOperator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }


        /// <summary>
        /// Partition and subpartition keywords go to the keyword handlers like the other keyword
        /// kinds.
        /// </summary>
        [DelegateRequest(2, SyConstants._PartitionSubpartitionKeyword, VisitorRequest.Visit)]
        protected virtual void VisitPartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._PartitionSubpartitionKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._PartitionSubpartitionKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._PartitionSubpartitionKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._PartitionSubpartitionKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionSubpartitionKeyword(SyPartitionSubpartitionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Punctuators go to the atom handlers, the same target the operator handlers use, so by
        /// default the two kinds are treated alike.
        /// </summary>
        [DelegateRequest(2, SyConstants._Punctuator, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(SyPunctuator node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        /// <summary>
        /// Override these handlers instead of the atom ones when only punctuators, and not
        /// operators, should change.
        /// </summary>
        [DelegateRequest(2, SyConstants._Punctuator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(SyPunctuator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Punctuator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(SyPunctuator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Punctuator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(SyPunctuator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Punctuator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(SyPunctuator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }


        /// <summary>
        /// Strip mode keywords are forwarded to the keyword handlers with each request kept apart.
        /// </summary>
        [DelegateRequest(2, SyConstants._StripModeKeyword, VisitorRequest.Visit)]
        protected virtual void VisitStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._StripModeKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._StripModeKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._StripModeKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._StripModeKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStripModeKeyword(SyStripModeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Text bcp keywords are forwarded to the keyword handlers in the same way.
        /// </summary>
        [DelegateRequest(2, SyConstants._TextBcpKeyword, VisitorRequest.Visit)]
        protected virtual void VisitTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TextBcpKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TextBcpKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TextBcpKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TextBcpKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextBcpKeyword(SyTextBcpKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Unlike the other keyword kinds in this class, type alias keywords do not call the
        /// keyword handlers directly. Each request instead calls the matching method with the Base
        /// suffix, so their handling follows those methods.
        /// </summary>
        [DelegateRequest(2, SyConstants._TypeAliasKeyword, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            // The call is made through this, so it binds to whatever VisitTypeAliasKeywordBase
            // member the class can reach for SyTypeAliasKeyword and TContext.
            this.VisitTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TypeAliasKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            this.BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TypeAliasKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            this.AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

        [DelegateRequest(2, SyConstants._TypeAliasKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            this.EnterNodeTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>
        /// ExitNode follows the same route through its Base method, so all five requests for type
        /// alias keywords stay consistent with one another.
        /// </summary>
        [DelegateRequest(2, SyConstants._TypeAliasKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(SyTypeAliasKeyword node, TContext ctx)
        {
            this.ExitNodeTypeAliasKeywordBase(node, ctx);
        }


        /// <summary>
        /// Object names are forwarded to the compound handlers, so by default they are visited like
        /// any other compound node.
        /// </summary>
        [DelegateRequest(2, SyConstants._ObjectName, VisitorRequest.Visit)]
        protected virtual void VisitObjectName(SyObjectName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The compound BeforeChildren and AfterChildren handlers run around the object name's
        /// child nodes, which is where an override can work on the separate name parts.
        /// </summary>
        [DelegateRequest(2, SyConstants._ObjectName, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectName(SyObjectName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectName, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectName(SyObjectName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectName, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectName(SyObjectName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._ObjectName, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectName(SyObjectName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// At-location nodes are also routed to the compound handlers, which gives them the same
        /// default treatment as object names.
        /// </summary>
        [DelegateRequest(2, SyConstants._AtLocation, VisitorRequest.Visit)]
        protected virtual void VisitAtLocation(SyAtLocation node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._AtLocation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtLocation(SyAtLocation node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._AtLocation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtLocation(SyAtLocation node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._AtLocation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtLocation(SyAtLocation node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._AtLocation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtLocation(SyAtLocation node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Composite partitioning schemes take the compound route too; override these five methods
        /// to handle them apart from other compound nodes.
        /// </summary>
        [DelegateRequest(2, SyConstants._CompositePartitioningScheme, VisitorRequest.Visit)]
        protected virtual void VisitCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CompositePartitioningScheme, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CompositePartitioningScheme, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CompositePartitioningScheme, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, SyConstants._CompositePartitioningScheme, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompositePartitioningScheme(SyCompositePartitioningScheme node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Current nodes are treated as expressions, so each request here ends in the matching
        /// general expression handler.
        /// </summary>
        [DelegateRequest(2, SyConstants._Current, VisitorRequest.Visit)]
        protected virtual void VisitCurrent(SyCurrent node, TContext ctx)
        {
            // For example, a Visit on an SyCurrent node runs VisitCurrent and then VisitExpr with
            // the same node and ctx.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Current, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrent(SyCurrent node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Current, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrent(SyCurrent node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Current, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrent(SyCurrent node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(2, SyConstants._Current, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrent(SyCurrent node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }


        /// <summary>
        /// Current remote user nodes go to the expression handlers as well, which gives them the
        /// same default handling as SyCurrent.
        /// </summary>
        [DelegateRequest(2, SyConstants._CurrentRemoteUser, VisitorRequest.Visit)]
        protected virtual void VisitCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// The node and context are forwarded unchanged, so an expression handler that checks the
        /// node type still receives an SyCurrentRemoteUser.
        /// </summary>
        [DelegateRequest(2, SyConstants._CurrentRemoteUser, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentRemoteUser(SyCurrentRemoteUser node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
    }
}
