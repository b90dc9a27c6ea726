/*
 * Connects the syntax tree's node types to per-type callbacks on the owning TdDelegateProvider.
 * Each nested class derives from AstDelegate for one node type, and most override all five hooks
 * (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode), each of which hands the node and
 * the caller's context straight to a provider method of matching name. Control goes from whatever
 * calls an AstDelegate hook, through the nested delegate, and back out to the provider, where the
 * per-node behaviour lives. A delegate keeps only a readonly owner reference and the
 * VisitorRequest given to the base constructor; ctx is passed along and never stored. No hook adds
 * logic, reorders calls or filters nodes, and ColumnDefinitionDelegate is the only one that
 * changes its argument, converting the node to SqlColumnDefinition; nullable annotations are on,
 * so passing a possibly null owner draws a compiler warning but no run-time check.
 */
#nullable enable
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
  [DelegateProviderBase.DelegateProviderRootAttribute(1, 871)]
  public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
  {
    private partial class DataAttributeCastTargetDelegate:AstDelegate<TdDataAttributeCastTarget, TContext>
      {
        /// <summary>
        /// Passes the node and context to the provider's EnterNodeDataAttributeCastTarget without
        /// inspecting either, so any null or state checks for this node type belong in that
        /// provider method.
        /// </summary>
        protected override void EnterNode(TdDataAttributeCastTarget node, TContext ctx) => owner.EnterNodeDataAttributeCastTarget(node, ctx);
        /// <summary>
        /// This is the exit counterpart of the hook above; like every hook in this file it returns
        /// void, so any result of handling a TdDataAttributeCastTarget has to be recorded in ctx or
        /// in the provider itself.
        /// </summary>
        protected override void ExitNode(TdDataAttributeCastTarget node, TContext ctx) => owner.ExitNodeDataAttributeCastTarget(node, ctx);
      }
      /// <summary>
      /// Routes the Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode hooks for
      /// TdDataAttributeFormatTarget nodes to the provider; being private and nested, it can only
      /// be built by TdDelegateProvider code, which supplies the owner.
      /// </summary>
      private class DataAttributeFormatTargetDelegate:AstDelegate<TdDataAttributeFormatTarget, TContext>
      {
        /// <summary>
        /// Assigned once in the constructor and never changed afterwards; each of the five hooks
        /// dereferences it, so the delegate cannot do anything useful without a provider.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        /// <summary>
        /// The VisitorRequest is handed only to the AstDelegate base constructor and is not kept
        /// here; owner is stored without a run-time null check, so a null owner shows up as a
        /// NullReferenceException on the first hook call, not at construction.
        /// </summary>
        public DataAttributeFormatTargetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        /// <summary>
        /// Because TContext is unconstrained, a struct context is copied into each forwarded call
        /// and the provider's changes to it do not reach the caller, while a class context is
        /// shared by reference across all hooks.
        /// </summary>
        protected override void Visit(TdDataAttributeFormatTarget node, TContext ctx) =>owner.VisitDataAttributeFormatTarget(node, ctx);
        /// <summary>
        /// Each hook maps to the provider method named by the hook plus the node type without its
        /// Td prefix; for example, BeforeChildren on a TdDataAttributeFormatTarget becomes
        /// BeforeChildrenDataAttributeFormatTarget.
        /// </summary>
        protected override void BeforeChildren(TdDataAttributeFormatTarget node, TContext ctx)=>owner.BeforeChildrenDataAttributeFormatTarget(node, ctx);
        /// <summary>
        /// The order in which this and the other hooks fire is decided by AstDelegate; nothing here
        /// reorders, skips or repeats a call.
        /// </summary>
        protected override void AfterChildren(TdDataAttributeFormatTarget node, TContext ctx) => owner.AfterChildrenDataAttributeFormatTarget(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode are forwarded separately from BeforeChildren and AfterChildren,
        /// so each of these hook calls becomes its own provider call, alongside Visit.
        /// </summary>
        protected override void EnterNode(TdDataAttributeFormatTarget node, TContext ctx) => owner.EnterNodeDataAttributeFormatTarget(node, ctx);
        protected override void ExitNode(TdDataAttributeFormatTarget node, TContext ctx) => owner.ExitNodeDataAttributeFormatTarget(node, ctx);
      }
      /// <summary>
      /// This class does the same five-hook forwarding for TdDateCastTarget; every call is bound at
      /// compile time, so renaming or changing the signature of a provider method such as
      /// VisitDateCastTarget breaks this class at build time rather than at run time.
      /// </summary>
      private class DateCastTargetDelegate:AstDelegate<TdDateCastTarget, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        /// <summary>
        /// In this expression-bodied constructor, base(request) runs before owner is assigned, so
        /// any code in the AstDelegate constructor runs while owner is still null.
        /// </summary>
        public DateCastTargetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdDateCastTarget node, TContext ctx) =>owner.VisitDateCastTarget(node, ctx);
        protected override void BeforeChildren(TdDateCastTarget node, TContext ctx)=>owner.BeforeChildrenDateCastTarget(node, ctx);
        protected override void AfterChildren(TdDateCastTarget node, TContext ctx) => owner.AfterChildrenDateCastTarget(node, ctx);
        protected override void EnterNode(TdDateCastTarget node, TContext ctx) => owner.EnterNodeDateCastTarget(node, ctx);
        protected override void ExitNode(TdDateCastTarget node, TContext ctx) => owner.ExitNodeDateCastTarget(node, ctx);
      }
      /// <summary>
      /// Forwards TdExpressionCastTarget hooks; the delegate keeps no per-node state, so whether
      /// one instance can serve many nodes or traversals depends only on what the provider methods
      /// and ctx keep between calls.
      /// </summary>
      private class ExpressionCastTargetDelegate:AstDelegate<TdExpressionCastTarget, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public ExpressionCastTargetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        /// <summary>
        /// Visit hands over the node exactly as received; a null node, if the base passes one,
        /// reaches VisitExpressionCastTarget as null.
        /// </summary>
        protected override void Visit(TdExpressionCastTarget node, TContext ctx) =>owner.VisitExpressionCastTarget(node, ctx);
        protected override void BeforeChildren(TdExpressionCastTarget node, TContext ctx)=>owner.BeforeChildrenExpressionCastTarget(node, ctx);
        protected override void AfterChildren(TdExpressionCastTarget node, TContext ctx) => owner.AfterChildrenExpressionCastTarget(node, ctx);
        protected override void EnterNode(TdExpressionCastTarget node, TContext ctx) => owner.EnterNodeExpressionCastTarget(node, ctx);
        protected override void ExitNode(TdExpressionCastTarget node, TContext ctx) => owner.ExitNodeExpressionCastTarget(node, ctx);
      }
      /// <summary>
      /// Forwards TdFormatArgument hooks; exceptions thrown by the provider methods are not caught
      /// here, so a throw in VisitFormatArgument, for instance, propagates straight to whatever
      /// invoked the hook.
      /// </summary>
      private class FormatArgumentDelegate:AstDelegate<TdFormatArgument, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public FormatArgumentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdFormatArgument node, TContext ctx) =>owner.VisitFormatArgument(node, ctx);
        protected override void BeforeChildren(TdFormatArgument node, TContext ctx)=>owner.BeforeChildrenFormatArgument(node, ctx);
        protected override void AfterChildren(TdFormatArgument node, TContext ctx) => owner.AfterChildrenFormatArgument(node, ctx);
        protected override void EnterNode(TdFormatArgument node, TContext ctx) => owner.EnterNodeFormatArgument(node, ctx);
        protected override void ExitNode(TdFormatArgument node, TContext ctx) => owner.ExitNodeFormatArgument(node, ctx);
      }
      /// <summary>
      /// Adapter for TdLocalValue; the base type AstDelegate&lt;TdLocalValue, TContext&gt; fixes
      /// the node parameter of each override, so the node reaches VisitLocalValue and its siblings
      /// already typed as TdLocalValue without a cast.
      /// </summary>
      private class LocalValueDelegate:AstDelegate<TdLocalValue, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public LocalValueDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdLocalValue node, TContext ctx) =>owner.VisitLocalValue(node, ctx);
        protected override void BeforeChildren(TdLocalValue node, TContext ctx)=>owner.BeforeChildrenLocalValue(node, ctx);
        protected override void AfterChildren(TdLocalValue node, TContext ctx) => owner.AfterChildrenLocalValue(node, ctx);
        protected override void EnterNode(TdLocalValue node, TContext ctx) => owner.EnterNodeLocalValue(node, ctx);
        protected override void ExitNode(TdLocalValue node, TContext ctx) => owner.ExitNodeLocalValue(node, ctx);
      }
      /// <summary>
      /// Adapter for TdSourceValue with the same one-to-one mapping, so ExitNode on a TdSourceValue
      /// ends in ExitNodeSourceValue and nowhere else.
      /// </summary>
      private class SourceValueDelegate:AstDelegate<TdSourceValue, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public SourceValueDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdSourceValue node, TContext ctx) =>owner.VisitSourceValue(node, ctx);
        protected override void BeforeChildren(TdSourceValue node, TContext ctx)=>owner.BeforeChildrenSourceValue(node, ctx);
        protected override void AfterChildren(TdSourceValue node, TContext ctx) => owner.AfterChildrenSourceValue(node, ctx);
        protected override void EnterNode(TdSourceValue node, TContext ctx) => owner.EnterNodeSourceValue(node, ctx);
        protected override void ExitNode(TdSourceValue node, TContext ctx) => owner.ExitNodeSourceValue(node, ctx);
      }
      /// <summary>
      /// Adapter for TdTimeZoneValue; a change to how these nodes are handled belongs in the
      /// provider's TimeZoneValue methods, since this class only relays.
      /// </summary>
      private class TimeZoneValueDelegate:AstDelegate<TdTimeZoneValue, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public TimeZoneValueDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdTimeZoneValue node, TContext ctx) =>owner.VisitTimeZoneValue(node, ctx);
        protected override void BeforeChildren(TdTimeZoneValue node, TContext ctx)=>owner.BeforeChildrenTimeZoneValue(node, ctx);
        protected override void AfterChildren(TdTimeZoneValue node, TContext ctx) => owner.AfterChildrenTimeZoneValue(node, ctx);
        protected override void EnterNode(TdTimeZoneValue node, TContext ctx) => owner.EnterNodeTimeZoneValue(node, ctx);
        protected override void ExitNode(TdTimeZoneValue node, TContext ctx) => owner.ExitNodeTimeZoneValue(node, ctx);
      }
      /// <summary>
      /// Adapter for TdWithTimeZoneAttribute, relaying all five hooks with node and ctx untouched.
      /// </summary>
      private class WithTimeZoneAttributeDelegate:AstDelegate<TdWithTimeZoneAttribute, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public WithTimeZoneAttributeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdWithTimeZoneAttribute node, TContext ctx) =>owner.VisitWithTimeZoneAttribute(node, ctx);
        protected override void BeforeChildren(TdWithTimeZoneAttribute node, TContext ctx)=>owner.BeforeChildrenWithTimeZoneAttribute(node, ctx);
        protected override void AfterChildren(TdWithTimeZoneAttribute node, TContext ctx) => owner.AfterChildrenWithTimeZoneAttribute(node, ctx);
        protected override void EnterNode(TdWithTimeZoneAttribute node, TContext ctx) => owner.EnterNodeWithTimeZoneAttribute(node, ctx);
        protected override void ExitNode(TdWithTimeZoneAttribute node, TContext ctx) => owner.ExitNodeWithTimeZoneAttribute(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdBetweenColumnConstraint, the first of a run of column-constraint node
      /// types that each get their own delegate, so each constraint kind reaches its own provider
      /// methods rather than a shared one.
      /// </summary>
      private class BetweenColumnConstraintDelegate:AstDelegate<TdBetweenColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public BetweenColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        /// <summary>
        /// The hook-to-method mapping here is Visit to VisitBetweenColumnConstraint and
        /// BeforeChildren to BeforeChildrenBetweenColumnConstraint, and likewise for the remaining
        /// three.
        /// </summary>
        protected override void Visit(TdBetweenColumnConstraint node, TContext ctx) =>owner.VisitBetweenColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdBetweenColumnConstraint node, TContext ctx)=>owner.BeforeChildrenBetweenColumnConstraint(node, ctx);
        protected override void AfterChildren(TdBetweenColumnConstraint node, TContext ctx) => owner.AfterChildrenBetweenColumnConstraint(node, ctx);
        protected override void EnterNode(TdBetweenColumnConstraint node, TContext ctx) => owner.EnterNodeBetweenColumnConstraint(node, ctx);
        protected override void ExitNode(TdBetweenColumnConstraint node, TContext ctx) => owner.ExitNodeBetweenColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCaseSpecificColumnConstraint; it and
      /// NotCaseSpecificColumnConstraintDelegate below are separate classes mapping to separate
      /// provider methods, so handling one does not cover the other.
      /// </summary>
      private class CaseSpecificColumnConstraintDelegate:AstDelegate<TdCaseSpecificColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public CaseSpecificColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdCaseSpecificColumnConstraint node, TContext ctx) =>owner.VisitCaseSpecificColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdCaseSpecificColumnConstraint node, TContext ctx)=>owner.BeforeChildrenCaseSpecificColumnConstraint(node, ctx);
        protected override void AfterChildren(TdCaseSpecificColumnConstraint node, TContext ctx) => owner.AfterChildrenCaseSpecificColumnConstraint(node, ctx);
        protected override void EnterNode(TdCaseSpecificColumnConstraint node, TContext ctx) => owner.EnterNodeCaseSpecificColumnConstraint(node, ctx);
        protected override void ExitNode(TdCaseSpecificColumnConstraint node, TContext ctx) => owner.ExitNodeCaseSpecificColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCompressColumnConstraint to the CompressColumnConstraint methods; the
      /// node types TdCompressUsingColumnConstraint and TdCompressUsing further down have delegates
      /// of their own.
      /// </summary>
      private class CompressColumnConstraintDelegate:AstDelegate<TdCompressColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public CompressColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdCompressColumnConstraint node, TContext ctx) =>owner.VisitCompressColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdCompressColumnConstraint node, TContext ctx)=>owner.BeforeChildrenCompressColumnConstraint(node, ctx);
        protected override void AfterChildren(TdCompressColumnConstraint node, TContext ctx) => owner.AfterChildrenCompressColumnConstraint(node, ctx);
        protected override void EnterNode(TdCompressColumnConstraint node, TContext ctx) => owner.EnterNodeCompressColumnConstraint(node, ctx);
        protected override void ExitNode(TdCompressColumnConstraint node, TContext ctx) => owner.ExitNodeCompressColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCompressUsingColumnConstraint; each provider call receives exactly the
      /// node this delegate was invoked with.
      /// </summary>
      private class CompressUsingColumnConstraintDelegate:AstDelegate<TdCompressUsingColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public CompressUsingColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdCompressUsingColumnConstraint node, TContext ctx) =>owner.VisitCompressUsingColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdCompressUsingColumnConstraint node, TContext ctx)=>owner.BeforeChildrenCompressUsingColumnConstraint(node, ctx);
        protected override void AfterChildren(TdCompressUsingColumnConstraint node, TContext ctx) => owner.AfterChildrenCompressUsingColumnConstraint(node, ctx);
        protected override void EnterNode(TdCompressUsingColumnConstraint node, TContext ctx) => owner.EnterNodeCompressUsingColumnConstraint(node, ctx);
        protected override void ExitNode(TdCompressUsingColumnConstraint node, TContext ctx) => owner.ExitNodeCompressUsingColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdDecompressUsingColumnConstraint, the decompress counterpart of the
      /// class above, with a parallel set of five provider methods.
      /// </summary>
      private class DecompressUsingColumnConstraintDelegate:AstDelegate<TdDecompressUsingColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public DecompressUsingColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdDecompressUsingColumnConstraint node, TContext ctx) =>owner.VisitDecompressUsingColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdDecompressUsingColumnConstraint node, TContext ctx)=>owner.BeforeChildrenDecompressUsingColumnConstraint(node, ctx);
        protected override void AfterChildren(TdDecompressUsingColumnConstraint node, TContext ctx) => owner.AfterChildrenDecompressUsingColumnConstraint(node, ctx);
        protected override void EnterNode(TdDecompressUsingColumnConstraint node, TContext ctx) => owner.EnterNodeDecompressUsingColumnConstraint(node, ctx);
        protected override void ExitNode(TdDecompressUsingColumnConstraint node, TContext ctx) => owner.ExitNodeDecompressUsingColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdNotCaseSpecificColumnConstraint to the NotCaseSpecificColumnConstraint
      /// methods.
      /// </summary>
      private class NotCaseSpecificColumnConstraintDelegate:AstDelegate<TdNotCaseSpecificColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public NotCaseSpecificColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdNotCaseSpecificColumnConstraint node, TContext ctx) =>owner.VisitNotCaseSpecificColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdNotCaseSpecificColumnConstraint node, TContext ctx)=>owner.BeforeChildrenNotCaseSpecificColumnConstraint(node, ctx);
        protected override void AfterChildren(TdNotCaseSpecificColumnConstraint node, TContext ctx) => owner.AfterChildrenNotCaseSpecificColumnConstraint(node, ctx);
        protected override void EnterNode(TdNotCaseSpecificColumnConstraint node, TContext ctx) => owner.EnterNodeNotCaseSpecificColumnConstraint(node, ctx);
        protected override void ExitNode(TdNotCaseSpecificColumnConstraint node, TContext ctx) => owner.ExitNodeNotCaseSpecificColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdTemporalColumnConstraint; as with the other constraint delegates, the
      /// context passes through unchanged so the provider can read and update it at each hook.
      /// </summary>
      private class TemporalColumnConstraintDelegate:AstDelegate<TdTemporalColumnConstraint, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public TemporalColumnConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdTemporalColumnConstraint node, TContext ctx) =>owner.VisitTemporalColumnConstraint(node, ctx);
        protected override void BeforeChildren(TdTemporalColumnConstraint node, TContext ctx)=>owner.BeforeChildrenTemporalColumnConstraint(node, ctx);
        protected override void AfterChildren(TdTemporalColumnConstraint node, TContext ctx) => owner.AfterChildrenTemporalColumnConstraint(node, ctx);
        protected override void EnterNode(TdTemporalColumnConstraint node, TContext ctx) => owner.EnterNodeTemporalColumnConstraint(node, ctx);
        protected override void ExitNode(TdTemporalColumnConstraint node, TContext ctx) => owner.ExitNodeTemporalColumnConstraint(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdColumnDefinition but, unlike every other delegate in this file,
      /// converts the node to the SqlColumnDefinition type before each forwarded call.
      /// </summary>
      private class ColumnDefinitionDelegate:AstDelegate<TdColumnDefinition, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public ColumnDefinitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        /// <summary>
        /// The explicit conversion makes overload resolution pick the provider's ColumnDefinition
        /// methods that accept SqlColumnDefinition, so the provider receives the node typed as
        /// SqlColumnDefinition; dropping the cast could bind these calls to a different overload if
        /// one taking TdColumnDefinition exists.
        /// </summary>
        protected override void Visit(TdColumnDefinition node, TContext ctx) =>owner.VisitColumnDefinition(((global::Miberia.AnsiSql.AST.SqlColumnDefinition)node), ctx);
        /// <summary>
        /// The global:: prefix resolves Miberia.AnsiSql.AST from the root namespace, so a nested
        /// namespace or type with a clashing name cannot capture the reference.
        /// </summary>
        protected override void BeforeChildren(TdColumnDefinition node, TContext ctx)=>owner.BeforeChildrenColumnDefinition(((global::Miberia.AnsiSql.AST.SqlColumnDefinition)node), ctx);
        protected override void AfterChildren(TdColumnDefinition node, TContext ctx) => owner.AfterChildrenColumnDefinition(((global::Miberia.AnsiSql.AST.SqlColumnDefinition)node), ctx);
        protected override void EnterNode(TdColumnDefinition node, TContext ctx) => owner.EnterNodeColumnDefinition(((global::Miberia.AnsiSql.AST.SqlColumnDefinition)node), ctx);
        /// <summary>
        /// The same conversion is applied in all five hooks, keeping the enter and exit calls
        /// consistent with Visit and the child hooks.
        /// </summary>
        protected override void ExitNode(TdColumnDefinition node, TContext ctx) => owner.ExitNodeColumnDefinition(((global::Miberia.AnsiSql.AST.SqlColumnDefinition)node), ctx);
      }
      /// <summary>
      /// Relays hooks for TdCommentOnObjectNameOnly with node and ctx passed as received.
      /// </summary>
      private class CommentOnObjectNameOnlyDelegate:AstDelegate<TdCommentOnObjectNameOnly, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public CommentOnObjectNameOnlyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdCommentOnObjectNameOnly node, TContext ctx) =>owner.VisitCommentOnObjectNameOnly(node, ctx);
        protected override void BeforeChildren(TdCommentOnObjectNameOnly node, TContext ctx)=>owner.BeforeChildrenCommentOnObjectNameOnly(node, ctx);
        protected override void AfterChildren(TdCommentOnObjectNameOnly node, TContext ctx) => owner.AfterChildrenCommentOnObjectNameOnly(node, ctx);
        protected override void EnterNode(TdCommentOnObjectNameOnly node, TContext ctx) => owner.EnterNodeCommentOnObjectNameOnly(node, ctx);
        protected override void ExitNode(TdCommentOnObjectNameOnly node, TContext ctx) => owner.ExitNodeCommentOnObjectNameOnly(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdObjectName; the provider methods it calls, such as VisitObjectName,
      /// take the Td node type directly, with no conversion like the one the column-definition
      /// delegate applies.
      /// </summary>
      private class ObjectNameDelegate:AstDelegate<TdObjectName, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner; // Owning (parent) class
        public ObjectNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request):base(request) => this.owner = owner;
        protected override void Visit(TdObjectName node, TContext ctx) =>owner.VisitObjectName(node, ctx);
        protected override void BeforeChildren(TdObjectName node, TContext ctx)=>owner.BeforeChildrenObjectName(node, ctx);
        protected override void AfterChildren(TdObjectName node, TContext ctx) => owner.AfterChildrenObjectName(node, ctx);
        protected override void EnterNode(TdObjectName node, TContext ctx) => owner.EnterNodeObjectName(node, ctx);
        protected override void ExitNode(TdObjectName node, TContext ctx) => owner.ExitNodeObjectName(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCompressConstant; this delegate and the ones after it follow the same
      /// pattern, with owner stored the same way.
      /// </summary>
      private class CompressConstantDelegate : AstDelegate<TdCompressConstant, TContext>
      {
        /// <summary>
        /// Fixed at construction and read by every hook below, like the owner fields of the
        /// delegates above.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// The base(request) form matches the other constructors, so the base class receives the
        /// VisitorRequest before owner is set here.
        /// </summary>
        public CompressConstantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(TdCompressConstant node, TContext ctx) => owner.VisitCompressConstant(node, ctx);
        protected override void BeforeChildren(TdCompressConstant node, TContext ctx) => owner.BeforeChildrenCompressConstant(node, ctx);
        protected override void AfterChildren(TdCompressConstant node, TContext ctx) => owner.AfterChildrenCompressConstant(node, ctx);
        protected override void EnterNode(TdCompressConstant node, TContext ctx) => owner.EnterNodeCompressConstant(node, ctx);
        protected override void ExitNode(TdCompressConstant node, TContext ctx) => owner.ExitNodeCompressConstant(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCompressConstantSequence, a separate node type from TdCompressConstant
      /// with its own provider methods, so handling a sequence does not route through the
      /// single-constant methods.
      /// </summary>
      private class CompressConstantSequenceDelegate : AstDelegate<TdCompressConstantSequence, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public CompressConstantSequenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// Forwarded as is: node keeps its TdCompressConstantSequence type, and ctx is passed
        /// through rather than stored in a field.
        /// </summary>
        protected override void Visit(TdCompressConstantSequence node, TContext ctx) => owner.VisitCompressConstantSequence(node, ctx);
        protected override void BeforeChildren(TdCompressConstantSequence node, TContext ctx) => owner.BeforeChildrenCompressConstantSequence(node, ctx);
        protected override void AfterChildren(TdCompressConstantSequence node, TContext ctx) => owner.AfterChildrenCompressConstantSequence(node, ctx);
        protected override void EnterNode(TdCompressConstantSequence node, TContext ctx) => owner.EnterNodeCompressConstantSequence(node, ctx);
        protected override void ExitNode(TdCompressConstantSequence node, TContext ctx) => owner.ExitNodeCompressConstantSequence(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCompressPhrase to the CompressPhrase provider methods.
      /// </summary>
      private class CompressPhraseDelegate : AstDelegate<TdCompressPhrase, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public CompressPhraseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(TdCompressPhrase node, TContext ctx) => owner.VisitCompressPhrase(node, ctx);
        protected override void BeforeChildren(TdCompressPhrase node, TContext ctx) => owner.BeforeChildrenCompressPhrase(node, ctx);
        protected override void AfterChildren(TdCompressPhrase node, TContext ctx) => owner.AfterChildrenCompressPhrase(node, ctx);
        protected override void EnterNode(TdCompressPhrase node, TContext ctx) => owner.EnterNodeCompressPhrase(node, ctx);
        protected override void ExitNode(TdCompressPhrase node, TContext ctx) => owner.ExitNodeCompressPhrase(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdCompressUsing; it is distinct from
      /// CompressUsingColumnConstraintDelegate above, which handles a different node type and calls
      /// different provider methods.
      /// </summary>
      private class CompressUsingDelegate : AstDelegate<TdCompressUsing, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public CompressUsingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(TdCompressUsing node, TContext ctx) => owner.VisitCompressUsing(node, ctx);
        protected override void BeforeChildren(TdCompressUsing node, TContext ctx) => owner.BeforeChildrenCompressUsing(node, ctx);
        protected override void AfterChildren(TdCompressUsing node, TContext ctx) => owner.AfterChildrenCompressUsing(node, ctx);
        protected override void EnterNode(TdCompressUsing node, TContext ctx) => owner.EnterNodeCompressUsing(node, ctx);
        protected override void ExitNode(TdCompressUsing node, TContext ctx) => owner.ExitNodeCompressUsing(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdDecompressUsing; it is paired with the compress delegate above by name
      /// only, and the two share no state.
      /// </summary>
      private class DecompressUsingDelegate : AstDelegate<TdDecompressUsing, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public DecompressUsingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(TdDecompressUsing node, TContext ctx) => owner.VisitDecompressUsing(node, ctx);
        protected override void BeforeChildren(TdDecompressUsing node, TContext ctx) => owner.BeforeChildrenDecompressUsing(node, ctx);
        protected override void AfterChildren(TdDecompressUsing node, TContext ctx) => owner.AfterChildrenDecompressUsing(node, ctx);
        protected override void EnterNode(TdDecompressUsing node, TContext ctx) => owner.EnterNodeDecompressUsing(node, ctx);
        protected override void ExitNode(TdDecompressUsing node, TContext ctx) => owner.ExitNodeDecompressUsing(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdConditionHandler; it is followed by separate delegates for
      /// TdHandlerMultipleStatements and TdHandlerSingleStatement, each calling its own provider
      /// methods.
      /// </summary>
      private class ConditionHandlerDelegate : AstDelegate<TdConditionHandler, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public ConditionHandlerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// Visit on a TdConditionHandler goes to VisitConditionHandler; none of these hooks look at
        /// the handler's contents.
        /// </summary>
        protected override void Visit(TdConditionHandler node, TContext ctx) => owner.VisitConditionHandler(node, ctx);
        protected override void BeforeChildren(TdConditionHandler node, TContext ctx) => owner.BeforeChildrenConditionHandler(node, ctx);
        protected override void AfterChildren(TdConditionHandler node, TContext ctx) => owner.AfterChildrenConditionHandler(node, ctx);
        protected override void EnterNode(TdConditionHandler node, TContext ctx) => owner.EnterNodeConditionHandler(node, ctx);
        protected override void ExitNode(TdConditionHandler node, TContext ctx) => owner.ExitNodeConditionHandler(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdHandlerMultipleStatements; the delegate never looks inside the node, so
      /// anything about its statements is handled by the provider methods.
      /// </summary>
      private class HandlerMultipleStatementsDelegate : AstDelegate<TdHandlerMultipleStatements, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public HandlerMultipleStatementsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(TdHandlerMultipleStatements node, TContext ctx) => owner.VisitHandlerMultipleStatements(node, ctx);
        protected override void BeforeChildren(TdHandlerMultipleStatements node, TContext ctx) => owner.BeforeChildrenHandlerMultipleStatements(node, ctx);
        protected override void AfterChildren(TdHandlerMultipleStatements node, TContext ctx) => owner.AfterChildrenHandlerMultipleStatements(node, ctx);
        protected override void EnterNode(TdHandlerMultipleStatements node, TContext ctx) => owner.EnterNodeHandlerMultipleStatements(node, ctx);
        protected override void ExitNode(TdHandlerMultipleStatements node, TContext ctx) => owner.ExitNodeHandlerMultipleStatements(node, ctx);
      }
      /// <summary>
      /// Relays hooks for TdHandlerSingleStatement in the same way, so the single- and
      /// multiple-statement forms reach different provider methods.
      /// </summary>
      private class HandlerSingleStatementDelegate : AstDelegate<TdHandlerSingleStatement, TContext>
      {
        private readonly TdDelegateProvider<TContext> owner;
        public HandlerSingleStatementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(TdHandlerSingleStatement node, TContext ctx) => owner.VisitHandlerSingleStatement(node, ctx);
        protected override void BeforeChildren(TdHandlerSingleStatement node, TContext ctx) => owner.BeforeChildrenHandlerSingleStatement(node, ctx);
        protected override void AfterChildren(TdHandlerSingleStatement node, TContext ctx) => owner.AfterChildrenHandlerSingleStatement(node, ctx);
        protected override void EnterNode(TdHandlerSingleStatement node, TContext ctx) => owner.EnterNodeHandlerSingleStatement(node, ctx);
        protected override void ExitNode(TdHandlerSingleStatement node, TContext ctx) => owner.ExitNodeHandlerSingleStatement(node, ctx);
      }
      private partial class CollationInvokerDelegate : AstDelegate<TdCollationInvoker, TContext>
      {
        /// <summary>
        /// Readonly owner reference for CollationInvokerDelegate, assigned by the constructor below
        /// just as in the other delegates.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Takes the same owner and VisitorRequest pair as the other delegate constructors shown
        /// here, passing the request to the AstDelegate base and keeping only the owner.
        /// </summary>
        public CollationInvokerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
      }
  }
}
