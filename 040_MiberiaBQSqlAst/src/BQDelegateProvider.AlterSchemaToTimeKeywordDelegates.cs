/*
 * Routes AST traversal hooks for a set of node types to BQDelegateProvider. Each nested class
 * subclasses AstDelegate for one node type, and every override shown passes node and ctx unchanged
 * to the provider method named by hook plus node type, so ExitNode on a BQAlterRename reaches
 * owner.ExitNodeAlterRename. The delegates keep no state but their owner, so ctx is the only data
 * carried between hooks, and results must be built there or in the provider. Each delegate is
 * constructed with its provider and a VisitorRequest that goes straight to the AstDelegate base.
 * Nullable warnings CS8604 and CS8600 are suppressed throughout.
 */
#pragma warning disable CS8604
#pragma warning disable CS8600
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using Miberia.BQ.Sql.Ast;


namespace Miberia.BQ.Sql.Ast{
    public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
    #region ReSharper Inspections

    // ReSharper disable RedundantNameQualifier
    // ReSharper disable ConvertBitwiseAndOperatorToLogicalAnd
    // ReSharper disable InconsistentNaming
    // Supressing warnings because generation templates lack this elements.
    // ReSharper disable UnusedVariable
    // ReSharper disable UnusedMember.Local
    // Supressing warnings because generation templates have unused methods

    #endregion
   	
    partial class AlterSchemaDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterSchema, TContext>
    {
			/// <summary>
			/// The AlterSchema hooks check neither owner, node nor ctx for null. A null node or ctx
			/// is handed to the provider as it is, and any rejection of it has to happen there.
			/// </summary>
			protected override void AfterChildren(BQAlterSchema node, TContext ctx)
			{
			    owner.AfterChildrenAlterSchema(node, ctx);
			}
        
			/// <summary>
			/// EnterNode and ExitNode map to two distinct provider methods. The provider can
			/// therefore handle entering and leaving a BQAlterSchema separately, with ctx as the
			/// only thing passed between them.
			/// </summary>
			protected override void EnterNode(BQAlterSchema node, TContext ctx)
			{
			    owner.EnterNodeAlterSchema(node, ctx);
			}
        
			/// <summary>
			/// Every hook returns void, so nothing comes back through this call. Whatever
			/// ExitNodeAlterSchema computes must be stored in ctx or in the provider to be seen by
			/// later hooks.
			/// </summary>
			protected override void ExitNode(BQAlterSchema node, TContext ctx)
			{
			    owner.ExitNodeAlterSchema(node, ctx);
			}
    }
   	
    /// <summary>
    /// This class is nested without an access modifier, so it is private to
    /// BQDelegateProvider&lt;TContext&gt;: only provider code can create it, and its TContext is
    /// the provider's own type argument. It shows the full five-hook form that most delegates in
    /// this file repeat.
    /// </summary>
    class SetAlterSchemaDelegate: Zenletia.Common.Tools.AstDelegate<BQSetAlterSchema, TContext>
    {
          /// <summary>
          /// The field is readonly and assigned once in the constructor, so a delegate stays bound
          /// to the provider that built it. If null is passed in, construction still succeeds, and
          /// each hook then throws NullReferenceException when first called.
          /// </summary>
          private readonly BQDelegateProvider<TContext> owner;
          
          
          /// <summary>
          /// request is not stored in this class; it is only passed to the AstDelegate base
          /// constructor. That base constructor runs before the body below, so owner is still
          /// unassigned while it executes.
          /// </summary>
          public SetAlterSchemaDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// Because the delegate is a nested type, it can call the provider's members whatever their
		/// accessibility, so VisitSetAlterSchema need not be public.
		/// </summary>
		protected override void Visit(BQSetAlterSchema node, TContext ctx)
		{
		    owner.VisitSetAlterSchema(node, ctx);
		}

        
			/// <summary>
			/// This call targets BeforeChildrenSetAlterSchema, which is distinct from
			/// AfterChildrenSetAlterSchema below. Renaming or re-signing either provider method
			/// breaks only its matching forward, and the build fails at that call.
			/// </summary>
			protected override void BeforeChildren(BQSetAlterSchema node, TContext ctx)
			{
			    owner.BeforeChildrenSetAlterSchema(node, ctx);
			}
        
			/// <summary>
			/// No code in this class runs between BeforeChildren and AfterChildren. Any work tied
			/// to the node's children is done by the base class or by the provider's two methods,
			/// not here.
			/// </summary>
			protected override void AfterChildren(BQSetAlterSchema node, TContext ctx)
			{
			    owner.AfterChildrenSetAlterSchema(node, ctx);
			}
        
			/// <summary>
			/// EnterNodeSetAlterSchema receives exactly the node and ctx this override was given.
			/// Nothing is wrapped, copied or replaced on the way.
			/// </summary>
			protected override void EnterNode(BQSetAlterSchema node, TContext ctx)
			{
			    owner.EnterNodeSetAlterSchema(node, ctx);
			}
        
			/// <summary>
			/// The call is the override's only statement, so an exception from
			/// ExitNodeSetAlterSchema propagates to whoever invoked the hook.
			/// </summary>
			protected override void ExitNode(BQSetAlterSchema node, TContext ctx)
			{
			    owner.ExitNodeSetAlterSchema(node, ctx);
			}
    }
   	
    /// <summary>
    /// Worked example: BeforeChildren on a BQAddTableElement reaches
    /// owner.BeforeChildrenAddTableElement. In every forward shown, the target is the hook name
    /// followed by the node type name without its BQ prefix.
    /// </summary>
    class AddTableElementDelegate: Zenletia.Common.Tools.AstDelegate<BQAddTableElement, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          /// <summary>
          /// Like every full delegate here, the constructor takes the provider first and the
          /// request second. Swapping them at a call site would not compile, since the two
          /// parameter types differ.
          /// </summary>
          public AddTableElementDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// The node arrives already typed as BQAddTableElement through the AstDelegate type
		/// argument, so it is forwarded without a cast or type test.
		/// </summary>
		protected override void Visit(BQAddTableElement node, TContext ctx)
		{
		    owner.VisitAddTableElement(node, ctx);
		}

        
			/// <summary>
			/// To add a new node delegate, copy this shape: a readonly owner, a constructor passing
			/// request to base, and one override per hook, each calling the provider method named
			/// hook plus node type.
			/// </summary>
			protected override void BeforeChildren(BQAddTableElement node, TContext ctx)
			{
			    owner.BeforeChildrenAddTableElement(node, ctx);
			}
        
			protected override void AfterChildren(BQAddTableElement node, TContext ctx)
			{
			    owner.AfterChildrenAddTableElement(node, ctx);
			}
        
			protected override void EnterNode(BQAddTableElement node, TContext ctx)
			{
			    owner.EnterNodeAddTableElement(node, ctx);
			}
        
			protected override void ExitNode(BQAddTableElement node, TContext ctx)
			{
			    owner.ExitNodeAddTableElement(node, ctx);
			}
    }
   	
    /// <summary>
    /// AlterTableDropColumnDelegate adds no logic of its own. Changes to how a
    /// BQAlterTableDropColumn is handled belong in the provider's AlterTableDropColumn methods, not
    /// in this class.
    /// </summary>
    class AlterTableDropColumnDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterTableDropColumn, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterTableDropColumnDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// VisitAlterTableDropColumn is called directly, with no try block. Any exception it throws
		/// is not caught here and leaves this hook unchanged.
		/// </summary>
		protected override void Visit(BQAlterTableDropColumn node, TContext ctx)
		{
		    owner.VisitAlterTableDropColumn(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterTableDropColumn node, TContext ctx)
			{
			    owner.BeforeChildrenAlterTableDropColumn(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterTableDropColumn node, TContext ctx)
			{
			    // The override has no return value and reads no state of its own, so calling it
			    // twice simply makes two AfterChildrenAlterTableDropColumn calls.
			    owner.AfterChildrenAlterTableDropColumn(node, ctx);
			}
        
			protected override void EnterNode(BQAlterTableDropColumn node, TContext ctx)
			{
			    owner.EnterNodeAlterTableDropColumn(node, ctx);
			}
        
			protected override void ExitNode(BQAlterTableDropColumn node, TContext ctx)
			{
			    owner.ExitNodeAlterTableDropColumn(node, ctx);
			}
    }
   	
    /// <summary>
    /// BQAlterTableDropConstraint has its own class even though its body matches the DropColumn
    /// one, because AstDelegate is parameterised by the exact node type.
    /// </summary>
    class AlterTableDropConstraintDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterTableDropConstraint, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterTableDropConstraintDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// VisitAlterTableDropConstraint is the only place where a dropped-constraint node meets
		/// the provider through Visit. This override performs no filtering, so every call reaches
		/// it.
		/// </summary>
		protected override void Visit(BQAlterTableDropConstraint node, TContext ctx)
		{
		    owner.VisitAlterTableDropConstraint(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterTableDropConstraint node, TContext ctx)
			{
			    owner.BeforeChildrenAlterTableDropConstraint(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterTableDropConstraint node, TContext ctx)
			{
			    owner.AfterChildrenAlterTableDropConstraint(node, ctx);
			}
        
			protected override void EnterNode(BQAlterTableDropConstraint node, TContext ctx)
			{
			    owner.EnterNodeAlterTableDropConstraint(node, ctx);
			}
        
			protected override void ExitNode(BQAlterTableDropConstraint node, TContext ctx)
			{
			    owner.ExitNodeAlterTableDropConstraint(node, ctx);
			}
    }
   	
    /// <summary>
    /// For a BQAlterTableDropPrimaryKey, EnterNode calls owner.EnterNodeAlterTableDropPrimaryKey
    /// and ExitNode calls owner.ExitNodeAlterTableDropPrimaryKey, both with the arguments exactly
    /// as received.
    /// </summary>
    class AlterTableDropPrimaryKeyDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterTableDropPrimaryKey, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterTableDropPrimaryKeyDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// The delegate decides nothing about whether or when Visit runs relative to the other four
		/// hooks. It only maps the call to VisitAlterTableDropPrimaryKey.
		/// </summary>
		protected override void Visit(BQAlterTableDropPrimaryKey node, TContext ctx)
		{
		    owner.VisitAlterTableDropPrimaryKey(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterTableDropPrimaryKey node, TContext ctx)
			{
			    owner.BeforeChildrenAlterTableDropPrimaryKey(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterTableDropPrimaryKey node, TContext ctx)
			{
			    owner.AfterChildrenAlterTableDropPrimaryKey(node, ctx);
			}
        
			protected override void EnterNode(BQAlterTableDropPrimaryKey node, TContext ctx)
			{
			    owner.EnterNodeAlterTableDropPrimaryKey(node, ctx);
			}
        
			protected override void ExitNode(BQAlterTableDropPrimaryKey node, TContext ctx)
			{
			    owner.ExitNodeAlterTableDropPrimaryKey(node, ctx);
			}
    }
   	
    /// <summary>
    /// The delegate never reads the BQAlterTableSetDefaultCollate node, so whatever the node holds
    /// is examined only by the provider.
    /// </summary>
    class AlterTableSetDefaultCollateDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterTableSetDefaultCollate, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterTableSetDefaultCollateDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// ctx is passed as its declared type. If TContext is a value type, changes made by
		/// VisitAlterTableSetDefaultCollate to its copy are not seen by the caller of this hook.
		/// </summary>
		protected override void Visit(BQAlterTableSetDefaultCollate node, TContext ctx)
		{
		    owner.VisitAlterTableSetDefaultCollate(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterTableSetDefaultCollate node, TContext ctx)
			{
			    owner.BeforeChildrenAlterTableSetDefaultCollate(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterTableSetDefaultCollate node, TContext ctx)
			{
			    owner.AfterChildrenAlterTableSetDefaultCollate(node, ctx);
			}
        
			protected override void EnterNode(BQAlterTableSetDefaultCollate node, TContext ctx)
			{
			    owner.EnterNodeAlterTableSetDefaultCollate(node, ctx);
			}
        
			protected override void ExitNode(BQAlterTableSetDefaultCollate node, TContext ctx)
			{
			    owner.ExitNodeAlterTableSetDefaultCollate(node, ctx);
			}
    }
   	
    /// <summary>
    /// AlterTableSetOptionsDelegate, AlterColumnSetOptionsDelegate and SetOptionsDelegate forward
    /// to three separate sets of provider methods. BQAlterTableSetOptions, BQAlterColumnSetOptions
    /// and BQSetOptions nodes can therefore be handled differently, even though the delegates look
    /// alike.
    /// </summary>
    class AlterTableSetOptionsDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterTableSetOptions, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterTableSetOptionsDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQAlterTableSetOptions node, TContext ctx)
		{
		    owner.VisitAlterTableSetOptions(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterTableSetOptions node, TContext ctx)
			{
			    owner.BeforeChildrenAlterTableSetOptions(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterTableSetOptions node, TContext ctx)
			{
			    owner.AfterChildrenAlterTableSetOptions(node, ctx);
			}
        
			protected override void EnterNode(BQAlterTableSetOptions node, TContext ctx)
			{
			    owner.EnterNodeAlterTableSetOptions(node, ctx);
			}
        
			protected override void ExitNode(BQAlterTableSetOptions node, TContext ctx)
			{
			    owner.ExitNodeAlterTableSetOptions(node, ctx);
			}
    }
   	
    /// <summary>
    /// No delegate here refers to another. Handling of a BQAlterTableStatement and of an action
    /// node such as BQAlterTableDropColumn is tied together only inside the provider or through
    /// ctx.
    /// </summary>
    class AlterTableStatementDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterTableStatement, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterTableStatementDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// Visit goes to VisitAlterTableStatement separately from the EnterNode and ExitNode
		/// forwards below. This class does not choose which of them runs.
		/// </summary>
		protected override void Visit(BQAlterTableStatement node, TContext ctx)
		{
		    owner.VisitAlterTableStatement(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterTableStatement node, TContext ctx)
			{
			    owner.BeforeChildrenAlterTableStatement(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterTableStatement node, TContext ctx)
			{
			    owner.AfterChildrenAlterTableStatement(node, ctx);
			}
        
			protected override void EnterNode(BQAlterTableStatement node, TContext ctx)
			{
			    owner.EnterNodeAlterTableStatement(node, ctx);
			}
        
			protected override void ExitNode(BQAlterTableStatement node, TContext ctx)
			{
			    owner.ExitNodeAlterTableStatement(node, ctx);
			}
    }
   	
    /// <summary>
    /// This column-level delegate sends all five of its hooks to the provider methods ending in
    /// AlterColumnDefinition.
    /// </summary>
    class AlterColumnDefinitionDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterColumnDefinition, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterColumnDefinitionDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQAlterColumnDefinition node, TContext ctx)
		{
		    owner.VisitAlterColumnDefinition(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterColumnDefinition node, TContext ctx)
			{
			    owner.BeforeChildrenAlterColumnDefinition(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterColumnDefinition node, TContext ctx)
			{
			    owner.AfterChildrenAlterColumnDefinition(node, ctx);
			}
        
			protected override void EnterNode(BQAlterColumnDefinition node, TContext ctx)
			{
			    owner.EnterNodeAlterColumnDefinition(node, ctx);
			}
        
			protected override void ExitNode(BQAlterColumnDefinition node, TContext ctx)
			{
			    owner.ExitNodeAlterColumnDefinition(node, ctx);
			}
    }
   	
    /// <summary>
    /// Each call passes exactly (node, ctx). Changing the parameter list of a provider method such
    /// as VisitAlterColumnSetOptions requires updating the matching call in this class.
    /// </summary>
    class AlterColumnSetOptionsDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterColumnSetOptions, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterColumnSetOptionsDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQAlterColumnSetOptions node, TContext ctx)
		{
		    owner.VisitAlterColumnSetOptions(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterColumnSetOptions node, TContext ctx)
			{
			    owner.BeforeChildrenAlterColumnSetOptions(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterColumnSetOptions node, TContext ctx)
			{
			    owner.AfterChildrenAlterColumnSetOptions(node, ctx);
			}
        
			protected override void EnterNode(BQAlterColumnSetOptions node, TContext ctx)
			{
			    owner.EnterNodeAlterColumnSetOptions(node, ctx);
			}
        
			protected override void ExitNode(BQAlterColumnSetOptions node, TContext ctx)
			{
			    owner.ExitNodeAlterColumnSetOptions(node, ctx);
			}
    }
   	
    /// <summary>
    /// For a BQAlterRename, AfterChildren(node, ctx) becomes owner.AfterChildrenAlterRename(node,
    /// ctx), with no extra arguments and nothing done before or after.
    /// </summary>
    class AlterRenameDelegate: Zenletia.Common.Tools.AstDelegate<BQAlterRename, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AlterRenameDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQAlterRename node, TContext ctx)
		{
		    owner.VisitAlterRename(node, ctx);
		}

        
			protected override void BeforeChildren(BQAlterRename node, TContext ctx)
			{
			    owner.BeforeChildrenAlterRename(node, ctx);
			}
        
			protected override void AfterChildren(BQAlterRename node, TContext ctx)
			{
			    owner.AfterChildrenAlterRename(node, ctx);
			}
        
			protected override void EnterNode(BQAlterRename node, TContext ctx)
			{
			    owner.EnterNodeAlterRename(node, ctx);
			}
        
			protected override void ExitNode(BQAlterRename node, TContext ctx)
			{
			    owner.ExitNodeAlterRename(node, ctx);
			}
    }
   	
    /// <summary>
    /// SetOptionsDelegate keeps no per-node data, so one instance can serve any number of
    /// BQSetOptions nodes. Everything specific to a node travels in the node argument.
    /// </summary>
    class SetOptionsDelegate: Zenletia.Common.Tools.AstDelegate<BQSetOptions, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public SetOptionsDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQSetOptions node, TContext ctx)
		{
		    owner.VisitSetOptions(node, ctx);
		}

        
			protected override void BeforeChildren(BQSetOptions node, TContext ctx)
			{
			    owner.BeforeChildrenSetOptions(node, ctx);
			}
        
			protected override void AfterChildren(BQSetOptions node, TContext ctx)
			{
			    owner.AfterChildrenSetOptions(node, ctx);
			}
        
			protected override void EnterNode(BQSetOptions node, TContext ctx)
			{
			    owner.EnterNodeSetOptions(node, ctx);
			}
        
			protected override void ExitNode(BQSetOptions node, TContext ctx)
			{
			    owner.ExitNodeSetOptions(node, ctx);
			}
    }
   	
    /// <summary>
    /// From here on, the delegates cover keyword, literal, operator and punctuator node types
    /// rather than ALTER statements, but the forwarding is identical.
    /// </summary>
    class AddOrDropKeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQAddOrDropKeyword, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public AddOrDropKeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQAddOrDropKeyword node, TContext ctx)
		{
		    owner.VisitAddOrDropKeyword(node, ctx);
		}

        
			protected override void BeforeChildren(BQAddOrDropKeyword node, TContext ctx)
			{
			    owner.BeforeChildrenAddOrDropKeyword(node, ctx);
			}
        
			protected override void AfterChildren(BQAddOrDropKeyword node, TContext ctx)
			{
			    owner.AfterChildrenAddOrDropKeyword(node, ctx);
			}
        
			protected override void EnterNode(BQAddOrDropKeyword node, TContext ctx)
			{
			    owner.EnterNodeAddOrDropKeyword(node, ctx);
			}
        
			protected override void ExitNode(BQAddOrDropKeyword node, TContext ctx)
			{
			    owner.ExitNodeAddOrDropKeyword(node, ctx);
			}
    }
   	
    /// <summary>
    /// BitStringLiteralDelegate passes the literal node on untouched. Any reading of its content is
    /// done, if at all, by the provider's BitStringLiteral methods.
    /// </summary>
    class BitStringLiteralDelegate: Zenletia.Common.Tools.AstDelegate<BQBitStringLiteral, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public BitStringLiteralDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQBitStringLiteral node, TContext ctx)
		{
		    owner.VisitBitStringLiteral(node, ctx);
		}

        
			protected override void BeforeChildren(BQBitStringLiteral node, TContext ctx)
			{
			    owner.BeforeChildrenBitStringLiteral(node, ctx);
			}
        
			protected override void AfterChildren(BQBitStringLiteral node, TContext ctx)
			{
			    owner.AfterChildrenBitStringLiteral(node, ctx);
			}
        
			protected override void EnterNode(BQBitStringLiteral node, TContext ctx)
			{
			    owner.EnterNodeBitStringLiteral(node, ctx);
			}
        
			protected override void ExitNode(BQBitStringLiteral node, TContext ctx)
			{
			    owner.ExitNodeBitStringLiteral(node, ctx);
			}
    }
   	
    /// <summary>
    /// BytesLiteralDelegate and RawBytesLiteralDelegate are separate types, so BQBytesLiteral and
    /// BQRawBytesLiteral nodes reach different provider methods.
    /// </summary>
    class BytesLiteralDelegate: Zenletia.Common.Tools.AstDelegate<BQBytesLiteral, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public BytesLiteralDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQBytesLiteral node, TContext ctx)
		{
		    owner.VisitBytesLiteral(node, ctx);
		}

        
			protected override void BeforeChildren(BQBytesLiteral node, TContext ctx)
			{
			    owner.BeforeChildrenBytesLiteral(node, ctx);
			}
        
			protected override void AfterChildren(BQBytesLiteral node, TContext ctx)
			{
			    owner.AfterChildrenBytesLiteral(node, ctx);
			}
        
			protected override void EnterNode(BQBytesLiteral node, TContext ctx)
			{
			    owner.EnterNodeBytesLiteral(node, ctx);
			}
        
			protected override void ExitNode(BQBytesLiteral node, TContext ctx)
			{
			    owner.ExitNodeBytesLiteral(node, ctx);
			}
    }
   	
    /// <summary>
    /// Hooks for BQExceptReplaceKeyword reach the ExceptReplaceKeyword provider methods, not the
    /// Keyword methods that KeywordDelegate uses.
    /// </summary>
    class ExceptReplaceKeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQExceptReplaceKeyword, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public ExceptReplaceKeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQExceptReplaceKeyword node, TContext ctx)
		{
		    owner.VisitExceptReplaceKeyword(node, ctx);
		}

        
			protected override void BeforeChildren(BQExceptReplaceKeyword node, TContext ctx)
			{
			    owner.BeforeChildrenExceptReplaceKeyword(node, ctx);
			}
        
			protected override void AfterChildren(BQExceptReplaceKeyword node, TContext ctx)
			{
			    owner.AfterChildrenExceptReplaceKeyword(node, ctx);
			}
        
			protected override void EnterNode(BQExceptReplaceKeyword node, TContext ctx)
			{
			    owner.EnterNodeExceptReplaceKeyword(node, ctx);
			}
        
			protected override void ExitNode(BQExceptReplaceKeyword node, TContext ctx)
			{
			    owner.ExitNodeExceptReplaceKeyword(node, ctx);
			}
    }
   	
    /// <summary>
    /// KeywordDelegate is typed to BQKeyword. The other keyword delegates in this file forward only
    /// to their own provider methods and never to the Keyword ones.
    /// </summary>
    class KeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQKeyword, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public KeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQKeyword node, TContext ctx)
		{
		    owner.VisitKeyword(node, ctx);
		}

        
			protected override void BeforeChildren(BQKeyword node, TContext ctx)
			{
			    owner.BeforeChildrenKeyword(node, ctx);
			}
        
			protected override void AfterChildren(BQKeyword node, TContext ctx)
			{
			    owner.AfterChildrenKeyword(node, ctx);
			}
        
			protected override void EnterNode(BQKeyword node, TContext ctx)
			{
			    owner.EnterNodeKeyword(node, ctx);
			}
        
			protected override void ExitNode(BQKeyword node, TContext ctx)
			{
			    owner.ExitNodeKeyword(node, ctx);
			}
    }
   	
    /// <summary>
    /// A hook such as ExitNode on a BQMaxMinKeyword results in exactly one provider call,
    /// ExitNodeMaxMinKeyword, and nothing else.
    /// </summary>
    class MaxMinKeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQMaxMinKeyword, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public MaxMinKeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQMaxMinKeyword node, TContext ctx)
		{
		    owner.VisitMaxMinKeyword(node, ctx);
		}

        
			protected override void BeforeChildren(BQMaxMinKeyword node, TContext ctx)
			{
			    owner.BeforeChildrenMaxMinKeyword(node, ctx);
			}
        
			protected override void AfterChildren(BQMaxMinKeyword node, TContext ctx)
			{
			    owner.AfterChildrenMaxMinKeyword(node, ctx);
			}
        
			protected override void EnterNode(BQMaxMinKeyword node, TContext ctx)
			{
			    owner.EnterNodeMaxMinKeyword(node, ctx);
			}
        
			protected override void ExitNode(BQMaxMinKeyword node, TContext ctx)
			{
			    owner.ExitNodeMaxMinKeyword(node, ctx);
			}
    }
   	
    /// <summary>
    /// MultipleQuotesLiteralDelegate does not read the literal. The node goes unchanged to the
    /// MultipleQuotesLiteral methods.
    /// </summary>
    class MultipleQuotesLiteralDelegate: Zenletia.Common.Tools.AstDelegate<BQMultipleQuotesLiteral, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public MultipleQuotesLiteralDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQMultipleQuotesLiteral node, TContext ctx)
		{
		    owner.VisitMultipleQuotesLiteral(node, ctx);
		}

        
			protected override void BeforeChildren(BQMultipleQuotesLiteral node, TContext ctx)
			{
			    owner.BeforeChildrenMultipleQuotesLiteral(node, ctx);
			}
        
			protected override void AfterChildren(BQMultipleQuotesLiteral node, TContext ctx)
			{
			    owner.AfterChildrenMultipleQuotesLiteral(node, ctx);
			}
        
			protected override void EnterNode(BQMultipleQuotesLiteral node, TContext ctx)
			{
			    owner.EnterNodeMultipleQuotesLiteral(node, ctx);
			}
        
			protected override void ExitNode(BQMultipleQuotesLiteral node, TContext ctx)
			{
			    owner.ExitNodeMultipleQuotesLiteral(node, ctx);
			}
    }
   	
    /// <summary>
    /// BQOperator nodes reach the Operator provider methods. As everywhere in this file, each
    /// forward is a single void call whose effects show only in ctx or the provider.
    /// </summary>
    class OperatorDelegate: Zenletia.Common.Tools.AstDelegate<BQOperator, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public OperatorDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQOperator node, TContext ctx)
		{
		    owner.VisitOperator(node, ctx);
		}

        
			protected override void BeforeChildren(BQOperator node, TContext ctx)
			{
			    owner.BeforeChildrenOperator(node, ctx);
			}
        
			protected override void AfterChildren(BQOperator node, TContext ctx)
			{
			    owner.AfterChildrenOperator(node, ctx);
			}
        
			protected override void EnterNode(BQOperator node, TContext ctx)
			{
			    owner.EnterNodeOperator(node, ctx);
			}
        
			protected override void ExitNode(BQOperator node, TContext ctx)
			{
			    owner.ExitNodeOperator(node, ctx);
			}
    }
   	
    /// <summary>
    /// PredicateKeywordDelegate follows the five-hook form. Its targets all end in
    /// PredicateKeyword.
    /// </summary>
    class PredicateKeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQPredicateKeyword, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public PredicateKeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQPredicateKeyword node, TContext ctx)
		{
		    owner.VisitPredicateKeyword(node, ctx);
		}

        
			protected override void BeforeChildren(BQPredicateKeyword node, TContext ctx)
			{
			    owner.BeforeChildrenPredicateKeyword(node, ctx);
			}
        
			protected override void AfterChildren(BQPredicateKeyword node, TContext ctx)
			{
			    owner.AfterChildrenPredicateKeyword(node, ctx);
			}
        
			protected override void EnterNode(BQPredicateKeyword node, TContext ctx)
			{
			    owner.EnterNodePredicateKeyword(node, ctx);
			}
        
			protected override void ExitNode(BQPredicateKeyword node, TContext ctx)
			{
			    owner.ExitNodePredicateKeyword(node, ctx);
			}
    }
   	
    /// <summary>
    /// Each call here needs a matching provider method to compile. A provider with nothing to do
    /// for BQPunctuator nodes still has to supply the five Punctuator methods.
    /// </summary>
    class PunctuatorDelegate: Zenletia.Common.Tools.AstDelegate<BQPunctuator, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public PunctuatorDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQPunctuator node, TContext ctx)
		{
		    owner.VisitPunctuator(node, ctx);
		}

        
			protected override void BeforeChildren(BQPunctuator node, TContext ctx)
			{
			    owner.BeforeChildrenPunctuator(node, ctx);
			}
        
			protected override void AfterChildren(BQPunctuator node, TContext ctx)
			{
			    owner.AfterChildrenPunctuator(node, ctx);
			}
        
			protected override void EnterNode(BQPunctuator node, TContext ctx)
			{
			    owner.EnterNodePunctuator(node, ctx);
			}
        
			protected override void ExitNode(BQPunctuator node, TContext ctx)
			{
			    owner.ExitNodePunctuator(node, ctx);
			}
    }
   	
    /// <summary>
    /// RawBytesLiteralDelegate targets the RawBytesLiteral methods, kept apart from the
    /// BytesLiteral ones above.
    /// </summary>
    class RawBytesLiteralDelegate: Zenletia.Common.Tools.AstDelegate<BQRawBytesLiteral, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public RawBytesLiteralDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQRawBytesLiteral node, TContext ctx)
		{
		    owner.VisitRawBytesLiteral(node, ctx);
		}

        
			protected override void BeforeChildren(BQRawBytesLiteral node, TContext ctx)
			{
			    owner.BeforeChildrenRawBytesLiteral(node, ctx);
			}
        
			protected override void AfterChildren(BQRawBytesLiteral node, TContext ctx)
			{
			    owner.AfterChildrenRawBytesLiteral(node, ctx);
			}
        
			protected override void EnterNode(BQRawBytesLiteral node, TContext ctx)
			{
			    owner.EnterNodeRawBytesLiteral(node, ctx);
			}
        
			protected override void ExitNode(BQRawBytesLiteral node, TContext ctx)
			{
			    owner.ExitNodeRawBytesLiteral(node, ctx);
			}
    }
   	
    /// <summary>
    /// RawStringLiteralDelegate differs from MultipleQuotesLiteralDelegate only in node type and in
    /// the names of the provider methods it calls.
    /// </summary>
    class RawStringLiteralDelegate: Zenletia.Common.Tools.AstDelegate<BQRawStringLiteral, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public RawStringLiteralDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQRawStringLiteral node, TContext ctx)
		{
		    owner.VisitRawStringLiteral(node, ctx);
		}

        
			protected override void BeforeChildren(BQRawStringLiteral node, TContext ctx)
			{
			    owner.BeforeChildrenRawStringLiteral(node, ctx);
			}
        
			protected override void AfterChildren(BQRawStringLiteral node, TContext ctx)
			{
			    owner.AfterChildrenRawStringLiteral(node, ctx);
			}
        
			protected override void EnterNode(BQRawStringLiteral node, TContext ctx)
			{
			    owner.EnterNodeRawStringLiteral(node, ctx);
			}
        
			protected override void ExitNode(BQRawStringLiteral node, TContext ctx)
			{
			    owner.ExitNodeRawStringLiteral(node, ctx);
			}
    }
   	
    /// <summary>
    /// BQStructValueKeyword hooks reach the StructValueKeyword methods. The delegate holds nothing
    /// besides owner.
    /// </summary>
    class StructValueKeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQStructValueKeyword, TContext>
    {
          private readonly BQDelegateProvider<TContext> owner;
          
          
          public StructValueKeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		protected override void Visit(BQStructValueKeyword node, TContext ctx)
		{
		    owner.VisitStructValueKeyword(node, ctx);
		}

        
			protected override void BeforeChildren(BQStructValueKeyword node, TContext ctx)
			{
			    owner.BeforeChildrenStructValueKeyword(node, ctx);
			}
        
			protected override void AfterChildren(BQStructValueKeyword node, TContext ctx)
			{
			    owner.AfterChildrenStructValueKeyword(node, ctx);
			}
        
			protected override void EnterNode(BQStructValueKeyword node, TContext ctx)
			{
			    owner.EnterNodeStructValueKeyword(node, ctx);
			}
        
			protected override void ExitNode(BQStructValueKeyword node, TContext ctx)
			{
			    owner.ExitNodeStructValueKeyword(node, ctx);
			}
    }
   	
    partial class TimeKeywordDelegate: Zenletia.Common.Tools.AstDelegate<BQTimeKeyword, TContext>
    {
          /// <summary>
          /// As in the other delegates, owner is set once by the constructor below and never
          /// reassigned.
          /// </summary>
          private readonly BQDelegateProvider<TContext> owner;
          
          
          /// <summary>
          /// The constructor stores the provider and hands request to the AstDelegate base. It does
          /// no validation of either argument.
          /// </summary>
          public TimeKeywordDelegate(BQDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base (request)
          {
		    this.owner = owner;
          }
		/// <summary>
		/// This declaration overrides only Visit, forwarding it to owner.VisitTimeKeyword with the
		/// node and ctx unchanged.
		/// </summary>
		protected override void Visit(BQTimeKeyword node, TContext ctx)
		{
		    owner.VisitTimeKeyword(node, ctx);
		}
    }
    }
    #pragma warning restore CS8604
}
    #pragma warning restore CS8600
