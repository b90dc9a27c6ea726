/*
 * Connects a tree walker to one abstract provider class. Each private nested class handles a
 * single SQL syntax node type and overrides AstDelegate hooks such as Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each override calls the method on its owning
 * SqlDelegateProvider whose name is the hook name plus the node kind. Control moves from whatever
 * drives AstDelegate into the nested class and straight on into the provider, with the node and
 * the caller's context passed through unchanged. The only state a nested class keeps is a readonly
 * reference to its provider, so anything gathered during a walk lives in the provider or in the
 * TContext value. AstDelegate, not this code, decides when each hook fires and in what order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot()]
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
      /// <summary>
      /// Sends every hook raised for a SqlLiteral node to the provider's Literal-suffixed methods.
      /// It is the pattern repeated by each nested class below: the target is the hook name
      /// followed by the node type name without its Sql prefix, so Visit on a SqlLiteral calls
      /// VisitLiteral and ExitNode calls ExitNodeLiteral.
      /// </summary>
      private class LiteralDelegate : AstDelegate<SqlLiteral, TContext>
      {
         /// <summary>
         /// Set once in the constructor and never reassigned, so this delegate stays tied to the
         /// provider that created it. Every hook dereferences it, and nothing here checks for null,
         /// so a null owner would only show up as a NullReferenceException on the first hook call.
         /// </summary>
         readonly SqlDelegateProvider<TContext> owner;
         /// <summary>
         /// The request is handed unchanged to the AstDelegate base constructor and is not kept
         /// here. The owner is kept because the hooks need it to reach the provider's per-kind
         /// methods.
         /// </summary>
         public LiteralDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Adds no logic of its own. The node and context reach VisitLiteral as received, so what
         /// visiting a literal produces is decided entirely inside the provider.
         /// </summary>
         protected override void Visit(SqlLiteral node, TContext ctx)
         {
            owner.VisitLiteral(node, ctx); 
         }

         /// <summary>
         /// BeforeChildren and AfterChildren go to separate provider methods, so the provider can
         /// act on either side of a literal's children. When each runs is decided by the
         /// AstDelegate base class.
         /// </summary>
         protected override void BeforeChildren(SqlLiteral node, TContext ctx)
         {
            owner.BeforeChildrenLiteral(node, ctx);
         }

         /// <summary>
         /// Needs the same owner reference as the other hooks. Nothing is remembered between
         /// BeforeChildren and AfterChildren here, so anything the provider must carry from one to
         /// the other has to be stored in ctx or in the provider.
         /// </summary>
         protected override void AfterChildren(SqlLiteral node, TContext ctx)
         {
            owner.AfterChildrenLiteral(node, ctx);
         }

         /// <summary>
         /// EnterNode and ExitNode form their own pair, separate from BeforeChildren and
         /// AfterChildren, and reach their own provider methods. This lets the provider tell the
         /// two kinds of event apart for the same literal.
         /// </summary>
         protected override void EnterNode(SqlLiteral node, TContext ctx)
         {
            owner.EnterNodeLiteral(node, ctx);
         }

         protected override void ExitNode(SqlLiteral node, TContext ctx)
         {
            owner.ExitNodeLiteral(node, ctx);
         }
        }
      /// <summary>
      /// Connects the SqlLocatorIndication node type to the provider's LocatorIndication methods.
      /// The compiler binds each call by name and argument types, so renaming a provider method or
      /// changing its parameters means editing the matching call in this class.
      /// </summary>
      private class LocatorIndicationDelegate : AstDelegate<SqlLocatorIndication, TContext>
      {
         /// <summary>
         /// This readonly provider reference is the delegate's only field. No data about one node
         /// survives to the next call, so each hook sees only the node and context it is given.
         /// </summary>
         readonly SqlDelegateProvider<TContext> owner;
         public LocatorIndicationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// ctx is passed by value, as declared. If TContext is a struct, changes the provider
         /// makes to its own copy do not come back to the caller; if it is a class, both sides
         /// share the same object.
         /// </summary>
         protected override void Visit(SqlLocatorIndication node, TContext ctx)
         {
            owner.VisitLocatorIndication(node, ctx); 
         }

         protected override void BeforeChildren(SqlLocatorIndication node, TContext ctx)
         {
            owner.BeforeChildrenLocatorIndication(node, ctx);
         }

         protected override void AfterChildren(SqlLocatorIndication node, TContext ctx)
         {
            owner.AfterChildrenLocatorIndication(node, ctx);
         }

         protected override void EnterNode(SqlLocatorIndication node, TContext ctx)
         {
            owner.EnterNodeLocatorIndication(node, ctx);
         }

         protected override void ExitNode(SqlLocatorIndication node, TContext ctx)
         {
            owner.ExitNodeLocatorIndication(node, ctx);
         }
        }
      /// <summary>
      /// Sends the SqlLockUpdate hooks to the owner. For example, AfterChildren on a SqlLockUpdate
      /// node calls AfterChildrenLockUpdate with that same node and context.
      /// </summary>
      private class LockUpdateDelegate : AstDelegate<SqlLockUpdate, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public LockUpdateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Nothing here catches exceptions, so anything VisitLockUpdate throws passes straight out
         /// to whatever invoked the hook, and later hooks for the node are subject to the caller's
         /// handling.
         /// </summary>
         protected override void Visit(SqlLockUpdate node, TContext ctx)
         {
            owner.VisitLockUpdate(node, ctx); 
         }

         protected override void BeforeChildren(SqlLockUpdate node, TContext ctx)
         {
            owner.BeforeChildrenLockUpdate(node, ctx);
         }

         protected override void AfterChildren(SqlLockUpdate node, TContext ctx)
         {
            owner.AfterChildrenLockUpdate(node, ctx);
         }

         protected override void EnterNode(SqlLockUpdate node, TContext ctx)
         {
            owner.EnterNodeLockUpdate(node, ctx);
         }

         protected override void ExitNode(SqlLockUpdate node, TContext ctx)
         {
            owner.ExitNodeLockUpdate(node, ctx);
         }
        }
      /// <summary>
      /// The target names keep the node type's exact spelling, so SqlModifiesOrReadsSQL maps to
      /// VisitModifiesOrReadsSQL with upper-case SQL at the end. A provider method spelled with Sql
      /// instead would not match these calls.
      /// </summary>
      private class ModifiesOrReadsSQLDelegate : AstDelegate<SqlModifiesOrReadsSQL, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public ModifiesOrReadsSQLDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlModifiesOrReadsSQL node, TContext ctx)
         {
            owner.VisitModifiesOrReadsSQL(node, ctx); 
         }

         protected override void BeforeChildren(SqlModifiesOrReadsSQL node, TContext ctx)
         {
            owner.BeforeChildrenModifiesOrReadsSQL(node, ctx);
         }

         protected override void AfterChildren(SqlModifiesOrReadsSQL node, TContext ctx)
         {
            owner.AfterChildrenModifiesOrReadsSQL(node, ctx);
         }

         protected override void EnterNode(SqlModifiesOrReadsSQL node, TContext ctx)
         {
            owner.EnterNodeModifiesOrReadsSQL(node, ctx);
         }

         protected override void ExitNode(SqlModifiesOrReadsSQL node, TContext ctx)
         {
            owner.ExitNodeModifiesOrReadsSQL(node, ctx);
         }
        }
      /// <summary>
      /// Forwards hooks for SqlNamedArgument. The type argument given to AstDelegate fixes each
      /// override's node parameter as SqlNamedArgument, so the node arrives already typed and is
      /// passed on without a cast.
      /// </summary>
      private class NamedArgumentDelegate : AstDelegate<SqlNamedArgument, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         /// <summary>
         /// Like every constructor here, it takes the provider explicitly instead of reaching it in
         /// some other way. The nested class can use the outer class's members, including
         /// non-public ones, through this reference.
         /// </summary>
         public NamedArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNamedArgument node, TContext ctx)
         {
            owner.VisitNamedArgument(node, ctx); 
         }

         protected override void BeforeChildren(SqlNamedArgument node, TContext ctx)
         {
            owner.BeforeChildrenNamedArgument(node, ctx);
         }

         protected override void AfterChildren(SqlNamedArgument node, TContext ctx)
         {
            owner.AfterChildrenNamedArgument(node, ctx);
         }

         protected override void EnterNode(SqlNamedArgument node, TContext ctx)
         {
            owner.EnterNodeNamedArgument(node, ctx);
         }

         protected override void ExitNode(SqlNamedArgument node, TContext ctx)
         {
            owner.ExitNodeNamedArgument(node, ctx);
         }
        }
      /// <summary>
      /// Sends the hooks of SqlNameExprValue nodes to the provider's NameExprValue methods. The
      /// node reference is passed through unchanged, so the provider sees the same instance the
      /// walker holds.
      /// </summary>
      private class NameExprValueDelegate : AstDelegate<SqlNameExprValue, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NameExprValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNameExprValue node, TContext ctx)
         {
            owner.VisitNameExprValue(node, ctx); 
         }

         protected override void BeforeChildren(SqlNameExprValue node, TContext ctx)
         {
            owner.BeforeChildrenNameExprValue(node, ctx);
         }

         protected override void AfterChildren(SqlNameExprValue node, TContext ctx)
         {
            owner.AfterChildrenNameExprValue(node, ctx);
         }

         protected override void EnterNode(SqlNameExprValue node, TContext ctx)
         {
            owner.EnterNodeNameExprValue(node, ctx);
         }

         protected override void ExitNode(SqlNameExprValue node, TContext ctx)
         {
            owner.ExitNodeNameExprValue(node, ctx);
         }
        }
      /// <summary>
      /// Handles SqlNameList, which is a different type from SqlParenthesizedNameList at the end of
      /// this list. Each has its own delegate and its own set of provider methods, so a handler
      /// written for one type is not called for the other through these classes.
      /// </summary>
      private class NameListDelegate : AstDelegate<SqlNameList, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NameListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// A plain pass-through to VisitNameList. Whatever that method does with the list's
         /// entries is up to the provider, since the delegate neither reads the node nor looks at
         /// its children.
         /// </summary>
         protected override void Visit(SqlNameList node, TContext ctx)
         {
            owner.VisitNameList(node, ctx); 
         }

         protected override void BeforeChildren(SqlNameList node, TContext ctx)
         {
            owner.BeforeChildrenNameList(node, ctx);
         }

         protected override void AfterChildren(SqlNameList node, TContext ctx)
         {
            owner.AfterChildrenNameList(node, ctx);
         }

         protected override void EnterNode(SqlNameList node, TContext ctx)
         {
            owner.EnterNodeNameList(node, ctx);
         }

         protected override void ExitNode(SqlNameList node, TContext ctx)
         {
            owner.ExitNodeNameList(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlNlString hooks to the provider's NlString methods. The name follows the node type
      /// exactly, as NlString, and is not expanded.
      /// </summary>
      private class NlStringDelegate : AstDelegate<SqlNlString, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NlStringDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNlString node, TContext ctx)
         {
            owner.VisitNlString(node, ctx); 
         }

         protected override void BeforeChildren(SqlNlString node, TContext ctx)
         {
            owner.BeforeChildrenNlString(node, ctx);
         }

         protected override void AfterChildren(SqlNlString node, TContext ctx)
         {
            owner.AfterChildrenNlString(node, ctx);
         }

         protected override void EnterNode(SqlNlString node, TContext ctx)
         {
            owner.EnterNodeNlString(node, ctx);
         }

         protected override void ExitNode(SqlNlString node, TContext ctx)
         {
            owner.ExitNodeNlString(node, ctx);
         }
        }
      /// <summary>
      /// Forwards hooks for SqlNotKeyword nodes. This node type has its own delegate, and its calls
      /// go to NotKeyword-suffixed methods rather than to any clause-level method such as those for
      /// SqlNotNullClause below.
      /// </summary>
      private class NotKeywordDelegate : AstDelegate<SqlNotKeyword, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NotKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// VisitNotKeyword receives the node exactly as typed by the generic base; the delegate
         /// adds no filtering, so the provider is called for every SqlNotKeyword the base hands
         /// over.
         /// </summary>
         protected override void Visit(SqlNotKeyword node, TContext ctx)
         {
            owner.VisitNotKeyword(node, ctx); 
         }

         protected override void BeforeChildren(SqlNotKeyword node, TContext ctx)
         {
            owner.BeforeChildrenNotKeyword(node, ctx);
         }

         protected override void AfterChildren(SqlNotKeyword node, TContext ctx)
         {
            owner.AfterChildrenNotKeyword(node, ctx);
         }

         protected override void EnterNode(SqlNotKeyword node, TContext ctx)
         {
            owner.EnterNodeNotKeyword(node, ctx);
         }

         protected override void ExitNode(SqlNotKeyword node, TContext ctx)
         {
            owner.ExitNodeNotKeyword(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlNotNullClause hooks to NotNullClause methods. This type is separate from
      /// SqlNotKeyword, so a clause and a keyword node raise calls on different provider methods.
      /// </summary>
      private class NotNullClauseDelegate : AstDelegate<SqlNotNullClause, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NotNullClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNotNullClause node, TContext ctx)
         {
            owner.VisitNotNullClause(node, ctx); 
         }

         protected override void BeforeChildren(SqlNotNullClause node, TContext ctx)
         {
            owner.BeforeChildrenNotNullClause(node, ctx);
         }

         protected override void AfterChildren(SqlNotNullClause node, TContext ctx)
         {
            owner.AfterChildrenNotNullClause(node, ctx);
         }

         protected override void EnterNode(SqlNotNullClause node, TContext ctx)
         {
            owner.EnterNodeNotNullClause(node, ctx);
         }

         protected override void ExitNode(SqlNotNullClause node, TContext ctx)
         {
            owner.ExitNodeNotNullClause(node, ctx);
         }
        }
      /// <summary>
      /// Forwards the hooks of SqlNullCallClause to the owner's NullCallClause methods, one call
      /// per hook and none added or skipped.
      /// </summary>
      private class NullCallClauseDelegate : AstDelegate<SqlNullCallClause, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NullCallClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNullCallClause node, TContext ctx)
         {
            owner.VisitNullCallClause(node, ctx); 
         }

         protected override void BeforeChildren(SqlNullCallClause node, TContext ctx)
         {
            owner.BeforeChildrenNullCallClause(node, ctx);
         }

         protected override void AfterChildren(SqlNullCallClause node, TContext ctx)
         {
            owner.AfterChildrenNullCallClause(node, ctx);
         }

         protected override void EnterNode(SqlNullCallClause node, TContext ctx)
         {
            owner.EnterNodeNullCallClause(node, ctx);
         }

         protected override void ExitNode(SqlNullCallClause node, TContext ctx)
         {
            owner.ExitNodeNullCallClause(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlNullDirection hooks to NullDirection methods. It is a separate delegate from
      /// SqlNullsFirstLast below, so each of the two node types reaches only its own provider
      /// methods.
      /// </summary>
      private class NullDirectionDelegate : AstDelegate<SqlNullDirection, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NullDirectionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNullDirection node, TContext ctx)
         {
            owner.VisitNullDirection(node, ctx); 
         }

         protected override void BeforeChildren(SqlNullDirection node, TContext ctx)
         {
            owner.BeforeChildrenNullDirection(node, ctx);
         }

         protected override void AfterChildren(SqlNullDirection node, TContext ctx)
         {
            owner.AfterChildrenNullDirection(node, ctx);
         }

         protected override void EnterNode(SqlNullDirection node, TContext ctx)
         {
            owner.EnterNodeNullDirection(node, ctx);
         }

         protected override void ExitNode(SqlNullDirection node, TContext ctx)
         {
            owner.ExitNodeNullDirection(node, ctx);
         }
        }
      /// <summary>
      /// Forwards the SqlNullsFirstLast hooks. Following the naming rule, BeforeChildren here calls
      /// BeforeChildrenNullsFirstLast on the owner.
      /// </summary>
      private class NullsFirstLastDelegate : AstDelegate<SqlNullsFirstLast, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NullsFirstLastDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNullsFirstLast node, TContext ctx)
         {
            owner.VisitNullsFirstLast(node, ctx); 
         }

         protected override void BeforeChildren(SqlNullsFirstLast node, TContext ctx)
         {
            owner.BeforeChildrenNullsFirstLast(node, ctx);
         }

         protected override void AfterChildren(SqlNullsFirstLast node, TContext ctx)
         {
            owner.AfterChildrenNullsFirstLast(node, ctx);
         }

         protected override void EnterNode(SqlNullsFirstLast node, TContext ctx)
         {
            owner.EnterNodeNullsFirstLast(node, ctx);
         }

         protected override void ExitNode(SqlNullsFirstLast node, TContext ctx)
         {
            owner.ExitNodeNullsFirstLast(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlNullStatement hooks to NullStatement methods. As with every delegate here, the
      /// forwarding does not depend on what the node contains.
      /// </summary>
      private class NullStatementDelegate : AstDelegate<SqlNullStatement, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NullStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Works even if a SqlNullStatement node has no children. The delegate never inspects the
         /// node, so any question of empty content is left to VisitNullStatement.
         /// </summary>
         protected override void Visit(SqlNullStatement node, TContext ctx)
         {
            owner.VisitNullStatement(node, ctx); 
         }

         protected override void BeforeChildren(SqlNullStatement node, TContext ctx)
         {
            owner.BeforeChildrenNullStatement(node, ctx);
         }

         protected override void AfterChildren(SqlNullStatement node, TContext ctx)
         {
            owner.AfterChildrenNullStatement(node, ctx);
         }

         protected override void EnterNode(SqlNullStatement node, TContext ctx)
         {
            owner.EnterNodeNullStatement(node, ctx);
         }

         protected override void ExitNode(SqlNullStatement node, TContext ctx)
         {
            owner.ExitNodeNullStatement(node, ctx);
         }
        }
      /// <summary>
      /// Forwards SqlNullStrictClause hooks to the NullStrictClause methods of the owning provider.
      /// </summary>
      private class NullStrictClauseDelegate : AstDelegate<SqlNullStrictClause, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NullStrictClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlNullStrictClause node, TContext ctx)
         {
            owner.VisitNullStrictClause(node, ctx); 
         }

         protected override void BeforeChildren(SqlNullStrictClause node, TContext ctx)
         {
            owner.BeforeChildrenNullStrictClause(node, ctx);
         }

         protected override void AfterChildren(SqlNullStrictClause node, TContext ctx)
         {
            owner.AfterChildrenNullStrictClause(node, ctx);
         }

         protected override void EnterNode(SqlNullStrictClause node, TContext ctx)
         {
            owner.EnterNodeNullStrictClause(node, ctx);
         }

         protected override void ExitNode(SqlNullStrictClause node, TContext ctx)
         {
            owner.ExitNodeNullStrictClause(node, ctx);
         }
        }
      /// <summary>
      /// SqlNullTreatment, SqlRespectNulls and SqlIgnoreNulls each have their own delegate. Hooks
      /// on a SqlRespectNulls or SqlIgnoreNulls node therefore reach VisitRespectNulls or
      /// VisitIgnoreNulls through those delegates, not VisitNullTreatment.
      /// </summary>
      private class NullTreatmentDelegate : AstDelegate<SqlNullTreatment, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public NullTreatmentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Control goes straight to VisitNullTreatment and returns here with nothing further to
         /// do, so the hook finishes as soon as the provider's method does.
         /// </summary>
         protected override void Visit(SqlNullTreatment node, TContext ctx)
         {
            owner.VisitNullTreatment(node, ctx); 
         }

         protected override void BeforeChildren(SqlNullTreatment node, TContext ctx)
         {
            owner.BeforeChildrenNullTreatment(node, ctx);
         }

         protected override void AfterChildren(SqlNullTreatment node, TContext ctx)
         {
            owner.AfterChildrenNullTreatment(node, ctx);
         }

         protected override void EnterNode(SqlNullTreatment node, TContext ctx)
         {
            owner.EnterNodeNullTreatment(node, ctx);
         }

         protected override void ExitNode(SqlNullTreatment node, TContext ctx)
         {
            owner.ExitNodeNullTreatment(node, ctx);
         }
        }

      /// <summary>
      /// Sends SqlRespectNulls hooks to RespectNulls-suffixed methods. Its counterpart for
      /// SqlIgnoreNulls follows immediately and has the same shape.
      /// </summary>
      private class RespectNullsDelegate : AstDelegate<SqlRespectNulls, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public RespectNullsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Forwards to VisitRespectNulls with the same node and context. No result is returned,
         /// because Visit is void, so any outcome must be recorded in ctx or in the provider.
         /// </summary>
         protected override void Visit(SqlRespectNulls node, TContext ctx)
         {
            owner.VisitRespectNulls(node, ctx); 
         }

         protected override void BeforeChildren(SqlRespectNulls node, TContext ctx)
         {
            owner.BeforeChildrenRespectNulls(node, ctx);
         }

         protected override void AfterChildren(SqlRespectNulls node, TContext ctx)
         {
            owner.AfterChildrenRespectNulls(node, ctx);
         }

         protected override void EnterNode(SqlRespectNulls node, TContext ctx)
         {
            owner.EnterNodeRespectNulls(node, ctx);
         }

         protected override void ExitNode(SqlRespectNulls node, TContext ctx)
         {
            owner.ExitNodeRespectNulls(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlIgnoreNulls hooks to the IgnoreNulls methods. The owner reference and request
      /// handling match every other delegate in this class.
      /// </summary>
      private class IgnoreNullsDelegate : AstDelegate<SqlIgnoreNulls, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public IgnoreNullsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlIgnoreNulls node, TContext ctx)
         {
            owner.VisitIgnoreNulls(node, ctx); 
         }

         protected override void BeforeChildren(SqlIgnoreNulls node, TContext ctx)
         {
            owner.BeforeChildrenIgnoreNulls(node, ctx);
         }

         protected override void AfterChildren(SqlIgnoreNulls node, TContext ctx)
         {
            owner.AfterChildrenIgnoreNulls(node, ctx);
         }

         protected override void EnterNode(SqlIgnoreNulls node, TContext ctx)
         {
            owner.EnterNodeIgnoreNulls(node, ctx);
         }

         protected override void ExitNode(SqlIgnoreNulls node, TContext ctx)
         {
            owner.ExitNodeIgnoreNulls(node, ctx);
         }
        }
      /// <summary>
      /// Forwards hooks for SqlOfColumns nodes to the provider's OfColumns methods.
      /// </summary>
      private class OfColumnsDelegate : AstDelegate<SqlOfColumns, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public OfColumnsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// The node is not checked here. A null node would simply be passed through to
         /// VisitOfColumns, and what happens then depends on that method.
         /// </summary>
         protected override void Visit(SqlOfColumns node, TContext ctx)
         {
            owner.VisitOfColumns(node, ctx); 
         }

         protected override void BeforeChildren(SqlOfColumns node, TContext ctx)
         {
            owner.BeforeChildrenOfColumns(node, ctx);
         }

         protected override void AfterChildren(SqlOfColumns node, TContext ctx)
         {
            owner.AfterChildrenOfColumns(node, ctx);
         }

         protected override void EnterNode(SqlOfColumns node, TContext ctx)
         {
            owner.EnterNodeOfColumns(node, ctx);
         }

         protected override void ExitNode(SqlOfColumns node, TContext ctx)
         {
            owner.ExitNodeOfColumns(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlOrReplace hooks to OrReplace methods, one forwarding call for each overridden
      /// hook.
      /// </summary>
      private class OrReplaceDelegate : AstDelegate<SqlOrReplace, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public OrReplaceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlOrReplace node, TContext ctx)
         {
            owner.VisitOrReplace(node, ctx); 
         }

         protected override void BeforeChildren(SqlOrReplace node, TContext ctx)
         {
            owner.BeforeChildrenOrReplace(node, ctx);
         }

         protected override void AfterChildren(SqlOrReplace node, TContext ctx)
         {
            owner.AfterChildrenOrReplace(node, ctx);
         }

         protected override void EnterNode(SqlOrReplace node, TContext ctx)
         {
            owner.EnterNodeOrReplace(node, ctx);
         }

         protected override void ExitNode(SqlOrReplace node, TContext ctx)
         {
            owner.ExitNodeOrReplace(node, ctx);
         }
        }
      /// <summary>
      /// Forwards SqlOverrideClause hooks to the provider's OverrideClause methods. The name is the
      /// node type's own and does not refer to the C# override keyword these methods use.
      /// </summary>
      private class OverrideClauseDelegate : AstDelegate<SqlOverrideClause, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public OverrideClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlOverrideClause node, TContext ctx)
         {
            owner.VisitOverrideClause(node, ctx); 
         }

         protected override void BeforeChildren(SqlOverrideClause node, TContext ctx)
         {
            owner.BeforeChildrenOverrideClause(node, ctx);
         }

         protected override void AfterChildren(SqlOverrideClause node, TContext ctx)
         {
            owner.AfterChildrenOverrideClause(node, ctx);
         }

         protected override void EnterNode(SqlOverrideClause node, TContext ctx)
         {
            owner.EnterNodeOverrideClause(node, ctx);
         }

         protected override void ExitNode(SqlOverrideClause node, TContext ctx)
         {
            owner.ExitNodeOverrideClause(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlParameterDeclarationValue hooks to the provider. The full type name after Sql
      /// becomes the suffix, as in EnterNodeParameterDeclarationValue.
      /// </summary>
      private class ParameterDeclarationValueDelegate : AstDelegate<SqlParameterDeclarationValue, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public ParameterDeclarationValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlParameterDeclarationValue node, TContext ctx)
         {
            owner.VisitParameterDeclarationValue(node, ctx); 
         }

         protected override void BeforeChildren(SqlParameterDeclarationValue node, TContext ctx)
         {
            owner.BeforeChildrenParameterDeclarationValue(node, ctx);
         }

         protected override void AfterChildren(SqlParameterDeclarationValue node, TContext ctx)
         {
            owner.AfterChildrenParameterDeclarationValue(node, ctx);
         }

         protected override void EnterNode(SqlParameterDeclarationValue node, TContext ctx)
         {
            owner.EnterNodeParameterDeclarationValue(node, ctx);
         }

         protected override void ExitNode(SqlParameterDeclarationValue node, TContext ctx)
         {
            owner.ExitNodeParameterDeclarationValue(node, ctx);
         }
        }
      /// <summary>
      /// SqlInParameterMode, SqlOutParameterMode and SqlInOutParameterMode are three separate node
      /// types with three delegates. A provider that treats all parameter modes alike has to handle
      /// each of the three method families.
      /// </summary>
      private class InParameterModeDelegate : AstDelegate<SqlInParameterMode, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public InParameterModeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Goes only to VisitInParameterMode. An in-mode node never reaches the Out or InOut
         /// methods through this delegate.
         /// </summary>
         protected override void Visit(SqlInParameterMode node, TContext ctx)
         {
            owner.VisitInParameterMode(node, ctx); 
         }

         protected override void BeforeChildren(SqlInParameterMode node, TContext ctx)
         {
            owner.BeforeChildrenInParameterMode(node, ctx);
         }

         protected override void AfterChildren(SqlInParameterMode node, TContext ctx)
         {
            owner.AfterChildrenInParameterMode(node, ctx);
         }

         protected override void EnterNode(SqlInParameterMode node, TContext ctx)
         {
            owner.EnterNodeInParameterMode(node, ctx);
         }

         protected override void ExitNode(SqlInParameterMode node, TContext ctx)
         {
            owner.ExitNodeInParameterMode(node, ctx);
         }
        }
      /// <summary>
      /// Forwards SqlOutParameterMode hooks to OutParameterMode methods, in the same shape as the
      /// in-mode delegate above.
      /// </summary>
      private class OutParameterModeDelegate : AstDelegate<SqlOutParameterMode, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public OutParameterModeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlOutParameterMode node, TContext ctx)
         {
            owner.VisitOutParameterMode(node, ctx); 
         }

         protected override void BeforeChildren(SqlOutParameterMode node, TContext ctx)
         {
            owner.BeforeChildrenOutParameterMode(node, ctx);
         }

         protected override void AfterChildren(SqlOutParameterMode node, TContext ctx)
         {
            owner.AfterChildrenOutParameterMode(node, ctx);
         }

         protected override void EnterNode(SqlOutParameterMode node, TContext ctx)
         {
            owner.EnterNodeOutParameterMode(node, ctx);
         }

         protected override void ExitNode(SqlOutParameterMode node, TContext ctx)
         {
            owner.ExitNodeOutParameterMode(node, ctx);
         }
        }
      /// <summary>
      /// Forwards SqlInOutParameterMode hooks. The target suffix is InOutParameterMode, so these
      /// calls do not reach the in-mode or out-mode methods.
      /// </summary>
      private class InOutParameterModeDelegate : AstDelegate<SqlInOutParameterMode, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public InOutParameterModeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlInOutParameterMode node, TContext ctx)
         {
            owner.VisitInOutParameterMode(node, ctx); 
         }

         protected override void BeforeChildren(SqlInOutParameterMode node, TContext ctx)
         {
            owner.BeforeChildrenInOutParameterMode(node, ctx);
         }

         protected override void AfterChildren(SqlInOutParameterMode node, TContext ctx)
         {
            owner.AfterChildrenInOutParameterMode(node, ctx);
         }

         protected override void EnterNode(SqlInOutParameterMode node, TContext ctx)
         {
            owner.EnterNodeInOutParameterMode(node, ctx);
         }

         protected override void ExitNode(SqlInOutParameterMode node, TContext ctx)
         {
            owner.ExitNodeInOutParameterMode(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlParameterStyleClause hooks to ParameterStyleClause methods. The clause and its
      /// keyword have separate delegates, so the provider can handle the whole clause apart from
      /// the keyword node of the next class.
      /// </summary>
      private class ParameterStyleClauseDelegate : AstDelegate<SqlParameterStyleClause, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public ParameterStyleClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlParameterStyleClause node, TContext ctx)
         {
            owner.VisitParameterStyleClause(node, ctx); 
         }

         protected override void BeforeChildren(SqlParameterStyleClause node, TContext ctx)
         {
            owner.BeforeChildrenParameterStyleClause(node, ctx);
         }

         protected override void AfterChildren(SqlParameterStyleClause node, TContext ctx)
         {
            owner.AfterChildrenParameterStyleClause(node, ctx);
         }

         protected override void EnterNode(SqlParameterStyleClause node, TContext ctx)
         {
            owner.EnterNodeParameterStyleClause(node, ctx);
         }

         protected override void ExitNode(SqlParameterStyleClause node, TContext ctx)
         {
            owner.ExitNodeParameterStyleClause(node, ctx);
         }
        }
      /// <summary>
      /// Forwards SqlParameterStyleKeyword hooks to the ParameterStyleKeyword methods of the owner.
      /// </summary>
      private class ParameterStyleKeywordDelegate : AstDelegate<SqlParameterStyleKeyword, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public ParameterStyleKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlParameterStyleKeyword node, TContext ctx)
         {
            owner.VisitParameterStyleKeyword(node, ctx); 
         }

         protected override void BeforeChildren(SqlParameterStyleKeyword node, TContext ctx)
         {
            owner.BeforeChildrenParameterStyleKeyword(node, ctx);
         }

         protected override void AfterChildren(SqlParameterStyleKeyword node, TContext ctx)
         {
            owner.AfterChildrenParameterStyleKeyword(node, ctx);
         }

         protected override void EnterNode(SqlParameterStyleKeyword node, TContext ctx)
         {
            owner.EnterNodeParameterStyleKeyword(node, ctx);
         }

         protected override void ExitNode(SqlParameterStyleKeyword node, TContext ctx)
         {
            owner.ExitNodeParameterStyleKeyword(node, ctx);
         }
        }
      /// <summary>
      /// Sends SqlParenthesizedClauseSequence hooks to ParenthesizedClauseSequence methods, passing
      /// the node and context through unchanged as elsewhere.
      /// </summary>
      private class ParenthesizedClauseSequenceDelegate : AstDelegate<SqlParenthesizedClauseSequence, TContext>
      {
         readonly SqlDelegateProvider<TContext> owner;
         public ParenthesizedClauseSequenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         protected override void Visit(SqlParenthesizedClauseSequence node, TContext ctx)
         {
            owner.VisitParenthesizedClauseSequence(node, ctx); 
         }

         protected override void BeforeChildren(SqlParenthesizedClauseSequence node, TContext ctx)
         {
            owner.BeforeChildrenParenthesizedClauseSequence(node, ctx);
         }

         protected override void AfterChildren(SqlParenthesizedClauseSequence node, TContext ctx)
         {
            owner.AfterChildrenParenthesizedClauseSequence(node, ctx);
         }

         protected override void EnterNode(SqlParenthesizedClauseSequence node, TContext ctx)
         {
            owner.EnterNodeParenthesizedClauseSequence(node, ctx);
         }

         protected override void ExitNode(SqlParenthesizedClauseSequence node, TContext ctx)
         {
            owner.ExitNodeParenthesizedClauseSequence(node, ctx);
         }
        }
      private partial class ParenthesizedNameListDelegate : AstDelegate<SqlParenthesizedNameList, TContext>
      {
         /// <summary>
         /// Holds the owning provider for the hooks of SqlParenthesizedNameList nodes, set once by
         /// the constructor and read by each override that follows.
         /// </summary>
         readonly SqlDelegateProvider<TContext> owner;
         /// <summary>
         /// Passes the request to AstDelegate and keeps the owner, in the same way as every other
         /// delegate's constructor.
         /// </summary>
         public ParenthesizedNameListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
         {
            this.owner = owner;
         }

         /// <summary>
         /// Sends a parenthesized name list to VisitParenthesizedNameList, not VisitNameList, so a
         /// handler for plain name lists does not see these nodes through this call.
         /// </summary>
         protected override void Visit(SqlParenthesizedNameList node, TContext ctx)
         {
            owner.VisitParenthesizedNameList(node, ctx); 
         }

         /// <summary>
         /// Calls BeforeChildrenParenthesizedNameList with the node and context, so the provider
         /// can act before this list's children are handled.
         /// </summary>
         protected override void BeforeChildren(SqlParenthesizedNameList node, TContext ctx)
         {
            owner.BeforeChildrenParenthesizedNameList(node, ctx);
         }

         /// <summary>
         /// Calls AfterChildrenParenthesizedNameList, the counterpart of the call above, once the
         /// base class has finished with the children.
         /// </summary>
         protected override void AfterChildren(SqlParenthesizedNameList node, TContext ctx)
         {
            owner.AfterChildrenParenthesizedNameList(node, ctx);
         }

         /// <summary>
         /// Calls EnterNodeParenthesizedNameList on the owner, following the naming rule used by
         /// every delegate in this class.
         /// </summary>
         protected override void EnterNode(SqlParenthesizedNameList node, TContext ctx)
         {
            owner.EnterNodeParenthesizedNameList(node, ctx);
         }
        }
    }
}
