/*
 * Routes syntax-tree traversal hooks for a run of node types back to the enclosing provider, with
 * one small delegate class per node type. Each delegate binds AstDelegate<TNode, TContext> to its
 * node type. Most of them store the provider passed to their constructor and override Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode, so that each hook becomes a call to a
 * provider method named after the hook and the node type. The node and the context pass through
 * untouched, so the context and the provider's own fields are the only state that can carry from
 * one hook to the next. The TdTrimOperands and TdWindowSpecification delegates first cast their
 * node to a type from Miberia.AnsiSql.AST, which sends those nodes to handlers declared for the
 * ANSI types.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        partial class TimeOptionValidTimeDelegate : AstDelegate<TdTimeOptionValidTime, TContext>
        {
            /// <summary>
            /// Forwards the exit of a TdTimeOptionValidTime node to the provider's
            /// ExitNodeTimeOptionValidTime, passing the node and the context exactly as the
            /// traversal supplied them.
            /// </summary>
            protected override void ExitNode(TdTimeOptionValidTime node, TContext ctx)
            {
                // The call goes through the owner field, so it throws NullReferenceException if
                // owner holds null when the traversal reaches this hook.
                this.owner.ExitNodeTimeOptionValidTime(node, ctx);
            }
         }

        /// <summary>
        /// Binding AstDelegate to TdTimestampExpression means each override below receives the node
        /// already typed, with no cast or type test in this class. Each override forwards to the
        /// provider method whose name joins the hook name with TimestampExpression.
        /// </summary>
        class TimestampExpressionDelegate : AstDelegate<TdTimestampExpression, TContext>
        {
            /// <summary>
            /// The provider that receives every forwarded call. It is set once in the constructor
            /// and never checked for null, so a null value shows up as a NullReferenceException on
            /// the first hook the traversal fires.
            /// </summary>
            TdDelegateProvider<TContext> owner;
      
            
            /// <summary>
            /// The request is handed unchanged to the AstDelegate base constructor, and this class
            /// keeps no copy of it. The base constructor runs before this body, so owner is still
            /// unset while the base initialises.
            /// </summary>
            public TimestampExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            /// <summary>
            /// Nothing here goes beyond the forward, so changing how these nodes are handled means
            /// editing the provider's VisitTimestampExpression, not this override.
            /// </summary>
            protected override void Visit(TdTimestampExpression node, TContext ctx)
            {
                this.owner.VisitTimestampExpression(node, ctx);
            }
      
            /// <summary>
            /// BeforeChildren and AfterChildren go to two separate provider methods, and this
            /// delegate keeps nothing between them. Anything BeforeChildrenTimestampExpression sets
            /// up must be found again by AfterChildrenTimestampExpression through the context or
            /// the provider's own fields.
            /// </summary>
            protected override void BeforeChildren(TdTimestampExpression node, TContext ctx)
            {
                this.owner.BeforeChildrenTimestampExpression(node, ctx);
            }
      
            protected override void AfterChildren(TdTimestampExpression node, TContext ctx)
            {
                this.owner.AfterChildrenTimestampExpression(node, ctx);
            }
      
            protected override void EnterNode(TdTimestampExpression node, TContext ctx)
            {
                this.owner.EnterNodeTimestampExpression(node, ctx);
            }
      
            /// <summary>
            /// Every hook returns void, so a provider method cannot hand a result back through this
            /// delegate. Its results have to be written into the context or into the provider.
            /// </summary>
            protected override void ExitNode(TdTimestampExpression node, TContext ctx)
            {
                this.owner.ExitNodeTimestampExpression(node, ctx);
            }
         }

        /// <summary>
        /// Same forwarding shape for TdTimeZoneExpression. It is a separate class so that its hooks
        /// reach their own five provider methods rather than the timestamp ones above.
        /// </summary>
        class TimeZoneExpressionDelegate : AstDelegate<TdTimeZoneExpression, TContext>
        {
            /// <summary>
            /// Typed as the concrete TdDelegateProvider&lt;TContext&gt; so the calls below can
            /// reach the per-node methods declared on the provider.
            /// </summary>
            TdDelegateProvider<TContext> owner;
      
            
            public TimeZoneExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            /// <summary>
            /// An exception thrown by VisitTimeZoneExpression passes straight out to the traversal,
            /// since nothing in this delegate catches it.
            /// </summary>
            protected override void Visit(TdTimeZoneExpression node, TContext ctx)
            {
                this.owner.VisitTimeZoneExpression(node, ctx);
            }
      
            protected override void BeforeChildren(TdTimeZoneExpression node, TContext ctx)
            {
                this.owner.BeforeChildrenTimeZoneExpression(node, ctx);
            }
      
            protected override void AfterChildren(TdTimeZoneExpression node, TContext ctx)
            {
                this.owner.AfterChildrenTimeZoneExpression(node, ctx);
            }
      
            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from Visit and the child hooks. When
            /// each one fires relative to the others is decided by the AstDelegate base and the
            /// traversal, not by this class.
            /// </summary>
            protected override void EnterNode(TdTimeZoneExpression node, TContext ctx)
            {
                this.owner.EnterNodeTimeZoneExpression(node, ctx);
            }
      
            protected override void ExitNode(TdTimeZoneExpression node, TContext ctx)
            {
                this.owner.ExitNodeTimeZoneExpression(node, ctx);
            }
         }

        /// <summary>
        /// Wraps TdTopSetQuantifier nodes. Because the class is nested in the generic provider, it
        /// reuses the provider's TContext, so the context type this delegate receives is the same
        /// type the provider methods accept.
        /// </summary>
        class TopSetQuantifierDelegate : AstDelegate<TdTopSetQuantifier, TContext>
        {
            /// <summary>
            /// This is the delegate's only field. It holds no per-node data, so when one
            /// TdTopSetQuantifier is visited inside another, neither visit can overwrite anything
            /// stored here.
            /// </summary>
            TdDelegateProvider<TContext> owner;
      
            
            public TopSetQuantifierDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdTopSetQuantifier node, TContext ctx)
            {
                this.owner.VisitTopSetQuantifier(node, ctx);
            }
      
            /// <summary>
            /// If BeforeChildrenTopSetQuantifier pushes something onto the context,
            /// AfterChildrenTopSetQuantifier must pop it itself; this delegate does no pairing or
            /// cleanup between the two calls.
            /// </summary>
            protected override void BeforeChildren(TdTopSetQuantifier node, TContext ctx)
            {
                this.owner.BeforeChildrenTopSetQuantifier(node, ctx);
            }
      
            protected override void AfterChildren(TdTopSetQuantifier node, TContext ctx)
            {
                this.owner.AfterChildrenTopSetQuantifier(node, ctx);
            }
      
            protected override void EnterNode(TdTopSetQuantifier node, TContext ctx)
            {
                this.owner.EnterNodeTopSetQuantifier(node, ctx);
            }
      
            protected override void ExitNode(TdTopSetQuantifier node, TContext ctx)
            {
                this.owner.ExitNodeTopSetQuantifier(node, ctx);
            }
         }

        /// <summary>
        /// Handles TdTopSetValueHostParameter apart from the literal-expression delegate that
        /// follows. Each of the two node types reaches its own set of provider methods.
        /// </summary>
        class TopSetValueHostParameterDelegate : AstDelegate<TdTopSetValueHostParameter, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public TopSetValueHostParameterDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdTopSetValueHostParameter node, TContext ctx)
            {
                // ctx is passed by value. If TContext is a value type,
                // VisitTopSetValueHostParameter gets a copy, and changes it makes are lost to
                // later hooks; state carries over only through a reference-type context.
                this.owner.VisitTopSetValueHostParameter(node, ctx);
            }
      
            protected override void BeforeChildren(TdTopSetValueHostParameter node, TContext ctx)
            {
                this.owner.BeforeChildrenTopSetValueHostParameter(node, ctx);
            }
      
            protected override void AfterChildren(TdTopSetValueHostParameter node, TContext ctx)
            {
                this.owner.AfterChildrenTopSetValueHostParameter(node, ctx);
            }
      
            protected override void EnterNode(TdTopSetValueHostParameter node, TContext ctx)
            {
                this.owner.EnterNodeTopSetValueHostParameter(node, ctx);
            }
      
            protected override void ExitNode(TdTopSetValueHostParameter node, TContext ctx)
            {
                this.owner.ExitNodeTopSetValueHostParameter(node, ctx);
            }
         }

        /// <summary>
        /// Routes hooks for TdTopSetValueLiteralExpr nodes. Its five overrides differ from those of
        /// the host-parameter delegate only in the node type and the provider methods they call.
        /// </summary>
        class TopSetValueLiteralExprDelegate : AstDelegate<TdTopSetValueLiteralExpr, TContext>
        {
            /// <summary>
            /// Assigned in the constructor and not marked readonly, but nothing in this class
            /// writes it after construction.
            /// </summary>
            TdDelegateProvider<TContext> owner;
      
            
            public TopSetValueLiteralExprDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdTopSetValueLiteralExpr node, TContext ctx)
            {
                this.owner.VisitTopSetValueLiteralExpr(node, ctx);
            }
      
            protected override void BeforeChildren(TdTopSetValueLiteralExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenTopSetValueLiteralExpr(node, ctx);
            }
      
            protected override void AfterChildren(TdTopSetValueLiteralExpr node, TContext ctx)
            {
                this.owner.AfterChildrenTopSetValueLiteralExpr(node, ctx);
            }
      
            protected override void EnterNode(TdTopSetValueLiteralExpr node, TContext ctx)
            {
                this.owner.EnterNodeTopSetValueLiteralExpr(node, ctx);
            }
      
            protected override void ExitNode(TdTopSetValueLiteralExpr node, TContext ctx)
            {
                this.owner.ExitNodeTopSetValueLiteralExpr(node, ctx);
            }
         }

        /// <summary>
        /// Unlike most delegates here, this one passes its node to the provider typed as
        /// Miberia.AnsiSql.AST.SqlTrimOperands. The provider handlers it reaches are therefore the
        /// ones declared for that ANSI type.
        /// </summary>
        class TrimOperandsDelegate : AstDelegate<TdTrimOperands, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public TrimOperandsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdTrimOperands node, TContext ctx)
            {
                // The explicit cast decides which provider method the call binds to.
                // VisitTrimOperands is chosen for a SqlTrimOperands argument, so a handler written
                // against that type serves this node too, and it sees only members SqlTrimOperands
                // declares unless it casts back.
                this.owner.VisitTrimOperands(((global::Miberia.AnsiSql.AST.SqlTrimOperands)node), ctx);
            }
      
            protected override void BeforeChildren(TdTrimOperands node, TContext ctx)
            {
                // The same cast comes before the call in each hook of this class. Removing it from
                // one hook would make that call bind against TdTrimOperands, which compiles only
                // if the provider declares a matching method.
                this.owner.BeforeChildrenTrimOperands(((global::Miberia.AnsiSql.AST.SqlTrimOperands)node), ctx);
            }
      
            protected override void AfterChildren(TdTrimOperands node, TContext ctx)
            {
                this.owner.AfterChildrenTrimOperands(((global::Miberia.AnsiSql.AST.SqlTrimOperands)node), ctx);
            }
      
            protected override void EnterNode(TdTrimOperands node, TContext ctx)
            {
                // EnterNode keeps the cast as well, so entry and exit of a TdTrimOperands node
                // both reach handlers typed for SqlTrimOperands, with no mix of the two node types
                // between the paired hooks.
                this.owner.EnterNodeTrimOperands(((global::Miberia.AnsiSql.AST.SqlTrimOperands)node), ctx);
            }
      
            protected override void ExitNode(TdTrimOperands node, TContext ctx)
            {
                this.owner.ExitNodeTrimOperands(((global::Miberia.AnsiSql.AST.SqlTrimOperands)node), ctx);
            }
         }

        /// <summary>
        /// Forwards TdUnicodeCharacterName hooks with no cast, so the provider methods called here
        /// take the node under its own Td type.
        /// </summary>
        class UnicodeCharacterNameDelegate : AstDelegate<TdUnicodeCharacterName, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            /// <summary>
            /// As in the other delegates, the constructor stores owner and nothing else; any
            /// instance-specific setup belongs to the AstDelegate base through the request.
            /// </summary>
            public UnicodeCharacterNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUnicodeCharacterName node, TContext ctx)
            {
                this.owner.VisitUnicodeCharacterName(node, ctx);
            }
      
            protected override void BeforeChildren(TdUnicodeCharacterName node, TContext ctx)
            {
                this.owner.BeforeChildrenUnicodeCharacterName(node, ctx);
            }
      
            protected override void AfterChildren(TdUnicodeCharacterName node, TContext ctx)
            {
                this.owner.AfterChildrenUnicodeCharacterName(node, ctx);
            }
      
            protected override void EnterNode(TdUnicodeCharacterName node, TContext ctx)
            {
                this.owner.EnterNodeUnicodeCharacterName(node, ctx);
            }
      
            protected override void ExitNode(TdUnicodeCharacterName node, TContext ctx)
            {
                this.owner.ExitNodeUnicodeCharacterName(node, ctx);
            }
         }

        /// <summary>
        /// Every provider method called here ends in UnicodeConcatenation. Renaming the node type's
        /// handlers means renaming all five calls in this class, or it stops compiling.
        /// </summary>
        class UnicodeConcatenationDelegate : AstDelegate<TdUnicodeConcatenation, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public UnicodeConcatenationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUnicodeConcatenation node, TContext ctx)
            {
                // The node is passed by reference identity, not rebuilt, so if
                // VisitUnicodeConcatenation mutates it, the traversal sees that mutation on the
                // same object.
                this.owner.VisitUnicodeConcatenation(node, ctx);
            }
      
            protected override void BeforeChildren(TdUnicodeConcatenation node, TContext ctx)
            {
                this.owner.BeforeChildrenUnicodeConcatenation(node, ctx);
            }
      
            protected override void AfterChildren(TdUnicodeConcatenation node, TContext ctx)
            {
                this.owner.AfterChildrenUnicodeConcatenation(node, ctx);
            }
      
            protected override void EnterNode(TdUnicodeConcatenation node, TContext ctx)
            {
                this.owner.EnterNodeUnicodeConcatenation(node, ctx);
            }
      
            protected override void ExitNode(TdUnicodeConcatenation node, TContext ctx)
            {
                this.owner.ExitNodeUnicodeConcatenation(node, ctx);
            }
         }

        /// <summary>
        /// The casing is exact: this delegate and its provider methods use UnPivotInAsLiteral with
        /// a capital P, while the next delegate uses UnpivotInItem. Each call must match the
        /// provider's method name letter for letter.
        /// </summary>
        class UnPivotInAsLiteralDelegate : AstDelegate<TdUnPivotInAsLiteral, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public UnPivotInAsLiteralDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUnPivotInAsLiteral node, TContext ctx)
            {
                this.owner.VisitUnPivotInAsLiteral(node, ctx);
            }
      
            protected override void BeforeChildren(TdUnPivotInAsLiteral node, TContext ctx)
            {
                this.owner.BeforeChildrenUnPivotInAsLiteral(node, ctx);
            }
      
            protected override void AfterChildren(TdUnPivotInAsLiteral node, TContext ctx)
            {
                this.owner.AfterChildrenUnPivotInAsLiteral(node, ctx);
            }
      
            protected override void EnterNode(TdUnPivotInAsLiteral node, TContext ctx)
            {
                this.owner.EnterNodeUnPivotInAsLiteral(node, ctx);
            }
      
            protected override void ExitNode(TdUnPivotInAsLiteral node, TContext ctx)
            {
                this.owner.ExitNodeUnPivotInAsLiteral(node, ctx);
            }
         }

        /// <summary>
        /// Handles TdUnpivotInItem. The node is handed on without a null check, so a provider
        /// method that reads it relies on the traversal never passing null.
        /// </summary>
        class UnpivotInItemDelegate : AstDelegate<TdUnpivotInItem, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public UnpivotInItemDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUnpivotInItem node, TContext ctx)
            {
                // VisitUnpivotInItem receives the same ctx instance as the other UnpivotInItem
                // hooks during a traversal, assuming a reference-type context, which lets it leave
                // data for BeforeChildren or ExitNode to pick up.
                this.owner.VisitUnpivotInItem(node, ctx);
            }
      
            protected override void BeforeChildren(TdUnpivotInItem node, TContext ctx)
            {
                this.owner.BeforeChildrenUnpivotInItem(node, ctx);
            }
      
            protected override void AfterChildren(TdUnpivotInItem node, TContext ctx)
            {
                this.owner.AfterChildrenUnpivotInItem(node, ctx);
            }
      
            protected override void EnterNode(TdUnpivotInItem node, TContext ctx)
            {
                this.owner.EnterNodeUnpivotInItem(node, ctx);
            }
      
            protected override void ExitNode(TdUnpivotInItem node, TContext ctx)
            {
                this.owner.ExitNodeUnpivotInItem(node, ctx);
            }
         }

        /// <summary>
        /// Routes TdUsingNameValues hooks. It is the first of four consecutive delegates whose node
        /// types begin with Using, each forwarding to its own provider methods.
        /// </summary>
        class UsingNameValuesDelegate : AstDelegate<TdUsingNameValues, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public UsingNameValuesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUsingNameValues node, TContext ctx)
            {
                this.owner.VisitUsingNameValues(node, ctx);
            }
      
            protected override void BeforeChildren(TdUsingNameValues node, TContext ctx)
            {
                this.owner.BeforeChildrenUsingNameValues(node, ctx);
            }
      
            protected override void AfterChildren(TdUsingNameValues node, TContext ctx)
            {
                this.owner.AfterChildrenUsingNameValues(node, ctx);
            }
      
            protected override void EnterNode(TdUsingNameValues node, TContext ctx)
            {
                this.owner.EnterNodeUsingNameValues(node, ctx);
            }
      
            protected override void ExitNode(TdUsingNameValues node, TContext ctx)
            {
                this.owner.ExitNodeUsingNameValues(node, ctx);
            }
         }

        /// <summary>
        /// Forwards TdUsingRequestModifier hooks. It is kept apart from the column delegate that
        /// follows, and each has its own five provider methods.
        /// </summary>
        class UsingRequestModifierDelegate : AstDelegate<TdUsingRequestModifier, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            /// <summary>
            /// The owner passed here is the provider whose RequestModifier handlers run. Passing a
            /// different provider instance would send this delegate's calls to that instance's
            /// methods and fields instead.
            /// </summary>
            public UsingRequestModifierDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUsingRequestModifier node, TContext ctx)
            {
                this.owner.VisitUsingRequestModifier(node, ctx);
            }
      
            protected override void BeforeChildren(TdUsingRequestModifier node, TContext ctx)
            {
                this.owner.BeforeChildrenUsingRequestModifier(node, ctx);
            }
      
            protected override void AfterChildren(TdUsingRequestModifier node, TContext ctx)
            {
                this.owner.AfterChildrenUsingRequestModifier(node, ctx);
            }
      
            protected override void EnterNode(TdUsingRequestModifier node, TContext ctx)
            {
                this.owner.EnterNodeUsingRequestModifier(node, ctx);
            }
      
            protected override void ExitNode(TdUsingRequestModifier node, TContext ctx)
            {
                this.owner.ExitNodeUsingRequestModifier(node, ctx);
            }
         }

        /// <summary>
        /// Delegate for TdUsingRequestModifierColumn. All five hooks use the
        /// UsingRequestModifierColumn suffix, so the column nodes and their parent modifier nodes
        /// can be told apart in the provider by which method is called.
        /// </summary>
        class UsingRequestModifierColumnDelegate : AstDelegate<TdUsingRequestModifierColumn, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public UsingRequestModifierColumnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUsingRequestModifierColumn node, TContext ctx)
            {
                this.owner.VisitUsingRequestModifierColumn(node, ctx);
            }
      
            protected override void BeforeChildren(TdUsingRequestModifierColumn node, TContext ctx)
            {
                this.owner.BeforeChildrenUsingRequestModifierColumn(node, ctx);
            }
      
            protected override void AfterChildren(TdUsingRequestModifierColumn node, TContext ctx)
            {
                this.owner.AfterChildrenUsingRequestModifierColumn(node, ctx);
            }
      
            protected override void EnterNode(TdUsingRequestModifierColumn node, TContext ctx)
            {
                this.owner.EnterNodeUsingRequestModifierColumn(node, ctx);
            }
      
            protected override void ExitNode(TdUsingRequestModifierColumn node, TContext ctx)
            {
                this.owner.ExitNodeUsingRequestModifierColumn(node, ctx);
            }
         }

        /// <summary>
        /// Last of the Using delegates, for TdUsingSpec. Like the others, it adds no ordering of
        /// its own between the forwarded hooks.
        /// </summary>
        class UsingSpecDelegate : AstDelegate<TdUsingSpec, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public UsingSpecDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdUsingSpec node, TContext ctx)
            {
                this.owner.VisitUsingSpec(node, ctx);
            }
      
            protected override void BeforeChildren(TdUsingSpec node, TContext ctx)
            {
                this.owner.BeforeChildrenUsingSpec(node, ctx);
            }
      
            protected override void AfterChildren(TdUsingSpec node, TContext ctx)
            {
                this.owner.AfterChildrenUsingSpec(node, ctx);
            }
      
            protected override void EnterNode(TdUsingSpec node, TContext ctx)
            {
                this.owner.EnterNodeUsingSpec(node, ctx);
            }
      
            protected override void ExitNode(TdUsingSpec node, TContext ctx)
            {
                this.owner.ExitNodeUsingSpec(node, ctx);
            }
         }

        /// <summary>
        /// TdValidTime, TdTransactionTime and TdSystemTime each get their own delegate and their
        /// own provider methods. A provider that treats the three alike must repeat or share that
        /// logic across all three sets of handlers.
        /// </summary>
        class ValidTimeDelegate : AstDelegate<TdValidTime, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public ValidTimeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdValidTime node, TContext ctx)
            {
                this.owner.VisitValidTime(node, ctx);
            }
      
            protected override void BeforeChildren(TdValidTime node, TContext ctx)
            {
                this.owner.BeforeChildrenValidTime(node, ctx);
            }
      
            protected override void AfterChildren(TdValidTime node, TContext ctx)
            {
                // AfterChildrenValidTime is called once per forwarded AfterChildren hook. How many
                // times that happens per node is up to the traversal.
                this.owner.AfterChildrenValidTime(node, ctx);
            }
      
            protected override void EnterNode(TdValidTime node, TContext ctx)
            {
                this.owner.EnterNodeValidTime(node, ctx);
            }
      
            protected override void ExitNode(TdValidTime node, TContext ctx)
            {
                this.owner.ExitNodeValidTime(node, ctx);
            }
         }

        /// <summary>
        /// Same pattern for TdTransactionTime, with calls suffixed TransactionTime. No method here
        /// reads or changes the node, so the transaction-time handling lives entirely in the
        /// provider.
        /// </summary>
        class TransactionTimeDelegate : AstDelegate<TdTransactionTime, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public TransactionTimeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdTransactionTime node, TContext ctx)
            {
                this.owner.VisitTransactionTime(node, ctx);
            }
      
            protected override void BeforeChildren(TdTransactionTime node, TContext ctx)
            {
                this.owner.BeforeChildrenTransactionTime(node, ctx);
            }
      
            protected override void AfterChildren(TdTransactionTime node, TContext ctx)
            {
                this.owner.AfterChildrenTransactionTime(node, ctx);
            }
      
            protected override void EnterNode(TdTransactionTime node, TContext ctx)
            {
                this.owner.EnterNodeTransactionTime(node, ctx);
            }
      
            protected override void ExitNode(TdTransactionTime node, TContext ctx)
            {
                this.owner.ExitNodeTransactionTime(node, ctx);
            }
         }

        /// <summary>
        /// Delegate for TdSystemTime. It forwards to the provider methods suffixed SystemTime and
        /// shares no code path with the valid-time and transaction-time delegates above.
        /// </summary>
        class SystemTimeDelegate : AstDelegate<TdSystemTime, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public SystemTimeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdSystemTime node, TContext ctx)
            {
                this.owner.VisitSystemTime(node, ctx);
            }
      
            protected override void BeforeChildren(TdSystemTime node, TContext ctx)
            {
                this.owner.BeforeChildrenSystemTime(node, ctx);
            }
      
            protected override void AfterChildren(TdSystemTime node, TContext ctx)
            {
                this.owner.AfterChildrenSystemTime(node, ctx);
            }
      
            protected override void EnterNode(TdSystemTime node, TContext ctx)
            {
                this.owner.EnterNodeSystemTime(node, ctx);
            }
      
            protected override void ExitNode(TdSystemTime node, TContext ctx)
            {
                this.owner.ExitNodeSystemTime(node, ctx);
            }
         }

        /// <summary>
        /// Routes TdValues nodes to the provider methods suffixed Values. It is separate from the
        /// TdValuesSequence delegate further down, so the two node types are handled by different
        /// handler sets.
        /// </summary>
        class ValuesDelegate : AstDelegate<TdValues, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public ValuesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdValues node, TContext ctx)
            {
                this.owner.VisitValues(node, ctx);
            }
      
            protected override void BeforeChildren(TdValues node, TContext ctx)
            {
                this.owner.BeforeChildrenValues(node, ctx);
            }
      
            protected override void AfterChildren(TdValues node, TContext ctx)
            {
                this.owner.AfterChildrenValues(node, ctx);
            }
      
            protected override void EnterNode(TdValues node, TContext ctx)
            {
                this.owner.EnterNodeValues(node, ctx);
            }
      
            protected override void ExitNode(TdValues node, TContext ctx)
            {
                this.owner.ExitNodeValues(node, ctx);
            }
         }

        /// <summary>
        /// Forwards TdHash hooks to the provider methods suffixed Hash. Beyond routing, this class
        /// does nothing with the node.
        /// </summary>
        class HashDelegate : AstDelegate<TdHash, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public HashDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdHash node, TContext ctx)
            {
                this.owner.VisitHash(node, ctx);
            }
      
            protected override void BeforeChildren(TdHash node, TContext ctx)
            {
                this.owner.BeforeChildrenHash(node, ctx);
            }
      
            protected override void AfterChildren(TdHash node, TContext ctx)
            {
                this.owner.AfterChildrenHash(node, ctx);
            }
      
            protected override void EnterNode(TdHash node, TContext ctx)
            {
                this.owner.EnterNodeHash(node, ctx);
            }
      
            protected override void ExitNode(TdHash node, TContext ctx)
            {
                this.owner.ExitNodeHash(node, ctx);
            }
         }

        /// <summary>
        /// Delegate for TdValuesSequence. Its calls end in ValuesSequence, which is distinct from
        /// the Values methods used by the delegate above.
        /// </summary>
        class ValuesSequenceDelegate : AstDelegate<TdValuesSequence, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public ValuesSequenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdValuesSequence node, TContext ctx)
            {
                this.owner.VisitValuesSequence(node, ctx);
            }
      
            protected override void BeforeChildren(TdValuesSequence node, TContext ctx)
            {
                this.owner.BeforeChildrenValuesSequence(node, ctx);
            }
      
            protected override void AfterChildren(TdValuesSequence node, TContext ctx)
            {
                this.owner.AfterChildrenValuesSequence(node, ctx);
            }
      
            protected override void EnterNode(TdValuesSequence node, TContext ctx)
            {
                this.owner.EnterNodeValuesSequence(node, ctx);
            }
      
            protected override void ExitNode(TdValuesSequence node, TContext ctx)
            {
                this.owner.ExitNodeValuesSequence(node, ctx);
            }
         }

        /// <summary>
        /// Forwards TdVersionChar hooks unchanged; both the node type and the provider methods keep
        /// the VersionChar name as written.
        /// </summary>
        class VersionCharDelegate : AstDelegate<TdVersionChar, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public VersionCharDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdVersionChar node, TContext ctx)
            {
                this.owner.VisitVersionChar(node, ctx);
            }
      
            protected override void BeforeChildren(TdVersionChar node, TContext ctx)
            {
                this.owner.BeforeChildrenVersionChar(node, ctx);
            }
      
            protected override void AfterChildren(TdVersionChar node, TContext ctx)
            {
                this.owner.AfterChildrenVersionChar(node, ctx);
            }
      
            protected override void EnterNode(TdVersionChar node, TContext ctx)
            {
                this.owner.EnterNodeVersionChar(node, ctx);
            }
      
            protected override void ExitNode(TdVersionChar node, TContext ctx)
            {
                this.owner.ExitNodeVersionChar(node, ctx);
            }
         }

        /// <summary>
        /// Delegate for TdVolatileTableScope. As with the others, a provider that ignores this node
        /// type can leave its five methods empty without affecting how the traversal reaches other
        /// node types through their own delegates.
        /// </summary>
        class VolatileTableScopeDelegate : AstDelegate<TdVolatileTableScope, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public VolatileTableScopeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdVolatileTableScope node, TContext ctx)
            {
                this.owner.VisitVolatileTableScope(node, ctx);
            }
      
            protected override void BeforeChildren(TdVolatileTableScope node, TContext ctx)
            {
                this.owner.BeforeChildrenVolatileTableScope(node, ctx);
            }
      
            protected override void AfterChildren(TdVolatileTableScope node, TContext ctx)
            {
                this.owner.AfterChildrenVolatileTableScope(node, ctx);
            }
      
            protected override void EnterNode(TdVolatileTableScope node, TContext ctx)
            {
                this.owner.EnterNodeVolatileTableScope(node, ctx);
            }
      
            protected override void ExitNode(TdVolatileTableScope node, TContext ctx)
            {
                this.owner.ExitNodeVolatileTableScope(node, ctx);
            }
         }

        /// <summary>
        /// Routes TdWhenElse hooks. Because the delegate keeps only the owner, a TdWhenElse nested
        /// inside another is handled by the same calls without interference from this class.
        /// </summary>
        class WhenElseDelegate : AstDelegate<TdWhenElse, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public WhenElseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdWhenElse node, TContext ctx)
            {
                this.owner.VisitWhenElse(node, ctx);
            }
      
            protected override void BeforeChildren(TdWhenElse node, TContext ctx)
            {
                this.owner.BeforeChildrenWhenElse(node, ctx);
            }
      
            protected override void AfterChildren(TdWhenElse node, TContext ctx)
            {
                this.owner.AfterChildrenWhenElse(node, ctx);
            }
      
            protected override void EnterNode(TdWhenElse node, TContext ctx)
            {
                this.owner.EnterNodeWhenElse(node, ctx);
            }
      
            protected override void ExitNode(TdWhenElse node, TContext ctx)
            {
                this.owner.ExitNodeWhenElse(node, ctx);
            }
         }

        /// <summary>
        /// Forwards TdWindowOrderBy hooks with no cast. This contrasts with the
        /// window-specification delegate below, whose node is recast before each call.
        /// </summary>
        class WindowOrderByDelegate : AstDelegate<TdWindowOrderBy, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public WindowOrderByDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdWindowOrderBy node, TContext ctx)
            {
                this.owner.VisitWindowOrderBy(node, ctx);
            }
      
            protected override void BeforeChildren(TdWindowOrderBy node, TContext ctx)
            {
                this.owner.BeforeChildrenWindowOrderBy(node, ctx);
            }
      
            protected override void AfterChildren(TdWindowOrderBy node, TContext ctx)
            {
                this.owner.AfterChildrenWindowOrderBy(node, ctx);
            }
      
            protected override void EnterNode(TdWindowOrderBy node, TContext ctx)
            {
                this.owner.EnterNodeWindowOrderBy(node, ctx);
            }
      
            protected override void ExitNode(TdWindowOrderBy node, TContext ctx)
            {
                this.owner.ExitNodeWindowOrderBy(node, ctx);
            }
         }

        /// <summary>
        /// Like the TdTrimOperands delegate, this one casts its node to
        /// Miberia.AnsiSql.AST.SqlWindowSpecification before each call, so window specifications
        /// reach the provider handlers declared for that ANSI type.
        /// </summary>
        class WindowSpecificationDelegate : AstDelegate<TdWindowSpecification, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public WindowSpecificationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdWindowSpecification node, TContext ctx)
            {
                // The cast selects the VisitWindowSpecification that takes SqlWindowSpecification.
                // Inside that handler, members declared only on TdWindowSpecification are
                // reachable only by casting the argument back.
                this.owner.VisitWindowSpecification(((global::Miberia.AnsiSql.AST.SqlWindowSpecification)node), ctx);
            }
      
            protected override void BeforeChildren(TdWindowSpecification node, TContext ctx)
            {
                this.owner.BeforeChildrenWindowSpecification(((global::Miberia.AnsiSql.AST.SqlWindowSpecification)node), ctx);
            }
      
            protected override void AfterChildren(TdWindowSpecification node, TContext ctx)
            {
                this.owner.AfterChildrenWindowSpecification(((global::Miberia.AnsiSql.AST.SqlWindowSpecification)node), ctx);
            }
      
            protected override void EnterNode(TdWindowSpecification node, TContext ctx)
            {
                // EnterNode uses the same cast, so entry and exit of a window specification go to
                // handlers with a matching parameter type.
                this.owner.EnterNodeWindowSpecification(((global::Miberia.AnsiSql.AST.SqlWindowSpecification)node), ctx);
            }
      
            protected override void ExitNode(TdWindowSpecification node, TContext ctx)
            {
                this.owner.ExitNodeWindowSpecification(((global::Miberia.AnsiSql.AST.SqlWindowSpecification)node), ctx);
            }
         }

        /// <summary>
        /// Delegate for TdWithClause. A WITH clause inside another WITH clause gets its own
        /// sequence of forwarded calls, and any nesting depth has to be tracked by the provider,
        /// because nothing here counts it.
        /// </summary>
        class WithClauseDelegate : AstDelegate<TdWithClause, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public WithClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdWithClause node, TContext ctx)
            {
                this.owner.VisitWithClause(node, ctx);
            }
      
            protected override void BeforeChildren(TdWithClause node, TContext ctx)
            {
                this.owner.BeforeChildrenWithClause(node, ctx);
            }
      
            protected override void AfterChildren(TdWithClause node, TContext ctx)
            {
                this.owner.AfterChildrenWithClause(node, ctx);
            }
      
            protected override void EnterNode(TdWithClause node, TContext ctx)
            {
                this.owner.EnterNodeWithClause(node, ctx);
            }
      
            protected override void ExitNode(TdWithClause node, TContext ctx)
            {
                this.owner.ExitNodeWithClause(node, ctx);
            }
         }

        /// <summary>
        /// Forwards TdWithDeletedRows hooks to the provider methods suffixed WithDeletedRows,
        /// adding no logic between the traversal and the provider.
        /// </summary>
        class WithDeletedRowsDelegate : AstDelegate<TdWithDeletedRows, TContext>
        {
            TdDelegateProvider<TContext> owner;
      
            
            public WithDeletedRowsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request): base(request) 
            {
                this.owner = owner;
            }
      
            protected override void Visit(TdWithDeletedRows node, TContext ctx)
            {
                this.owner.VisitWithDeletedRows(node, ctx);
            }
      
            protected override void BeforeChildren(TdWithDeletedRows node, TContext ctx)
            {
                this.owner.BeforeChildrenWithDeletedRows(node, ctx);
            }
      
            protected override void AfterChildren(TdWithDeletedRows node, TContext ctx)
            {
                this.owner.AfterChildrenWithDeletedRows(node, ctx);
            }
      
            protected override void EnterNode(TdWithDeletedRows node, TContext ctx)
            {
                this.owner.EnterNodeWithDeletedRows(node, ctx);
            }
      
            protected override void ExitNode(TdWithDeletedRows node, TContext ctx)
            {
                this.owner.ExitNodeWithDeletedRows(node, ctx);
            }
         }

        partial class WithErrorDelegate : AstDelegate<TdWithError, TContext>
        {
            /// <summary>
            /// Owner reference for the TdWithError delegate. It is typed as the concrete provider,
            /// like the other delegates' owner fields, so forwarded calls can reach the provider's
            /// per-node methods.
            /// </summary>
            TdDelegateProvider<TContext> owner;
         }
    }
}
