/*
 * Represents a Druid SQL top-level statement whose only child is an optional query-type
 * expression. It reports the DQL category and an unknown element kind. New nodes come from DrEmit,
 * which the Builder, Copy and Replace call. Error nodes come from the NodeFactory, which is
 * created on first use. The exported Serializer writes the Option child and rebuilds the node
 * through the filler constructor, which does not run MemberValidation.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using CT = Zenletia.Common.Tools;

namespace Miberia.Druid.Sql.Ast
{
    public class DrNativeUnsupportedQuery : DrStat, ISqlTopLevelStatement
    {
        /// <summary>
        /// This comment is never visualized. We are using never ever ever never a marker to detect that this query is a rejected native query.
        ///  Why? Because we want to include this query in the output assessment tool to be written on a file (not opaque).
        ///  But once we have included it, we maintan this node in the query, because it will break invocations (method call statement with invocator = node)
        ///  for the replacement of the sentence with "null" Expression. So we need to left it there.
        /// </summary>
        public const string RejectedQueryAssessmentMarker = "__rejected_native_query__";

        #region Childs

        /// <summary>
        /// Optional child and the node's only slot; an empty Option is a valid state, so no
        /// constructor rejects it.
        /// </summary>
        public readonly Option<SqlExpr> QueryType;

        #endregion

        /// <summary>
        /// Fixed category for this statement type; it does not depend on QueryType.
        /// </summary>
        public string CodeUnitCategory { get { return "DQL"; } }
        public ElementKind GetElementKind() { return ElementKind.UnknownObject; }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string _missingMember = null;
            if (_missingMember != null)
            {
                throw new ArgumentNullException(_missingMember, "DrNativeUnsupportedQuery must not contain null members.");
            }
            return true;
        }

        #region Constructors

        /// <summary>
        /// Runs MemberValidation before chaining to the filler overload; the int argument only
        /// selects that overload, which calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNativeUnsupportedQuery(Option<SqlExpr> queryType) : this(MemberValidation() ? queryType : default, 0) { }

        /// <summary>
        /// Location-aware counterpart: validates, then chains to the protected overload that passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNativeUnsupportedQuery(Option<SqlExpr> queryType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? queryType : default) { }

        /// <summary>
        /// Stores the child as given, with no validation; the Serializer's CreateObject uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeUnsupportedQuery(Option<SqlExpr> queryType, int __filler)
            : base(0)
        {
            this.QueryType = queryType;
        }

        [ExcludeFromCodeCoverage]
        protected DrNativeUnsupportedQuery(ref LocationInfo locationInfo, Option<SqlExpr> queryType)
            : base(ref locationInfo, false)
        {
            this.QueryType = queryType;
        }

        /// <summary>
        /// Error-state node at a location; QueryType is left at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNativeUnsupportedQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from a sequence of plain atoms; NodeFactory uses it for its text-based
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected DrNativeUnsupportedQuery(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Shortcut for an error node at a location: passes isError true and sets no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected DrNativeUnsupportedQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        #endregion Constructors

        #region Node implementation

        [ExcludeFromCodeCoverage]
        protected DrNativeUnsupportedQuery(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DrConstants.NativeUnsupportedQuery; } }


        /// <summary>
        /// Maps slot indexes to children for generic traversal; only index 0 is valid, matching
        /// SlotCount of 1, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Delegates to the Option's own Fill rather than casting to ICompound, as the
                    // required-child nodes do.
                    return QueryType.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #region Visitor methods
        
        #endregion Visitor methods

        #endregion Node implementation

        #region Factory

        /// <summary>
        /// Created by the Factory property on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DrNativeUnsupportedQuery, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrNativeUnsupportedQuery, Builder>
        {

            protected override DrNativeUnsupportedQuery CreateErrorNode(ref LocationInfo location)
            {
                return new DrNativeUnsupportedQuery(ref location);
            }

            protected override DrNativeUnsupportedQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrNativeUnsupportedQuery(text);
            }

            public override Builder CreateBuilder(DrNativeUnsupportedQuery node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region Serialization

        #endregion Serialization

        #region Mutation

        /// <summary>
        /// Returns a new node from DrEmit and records it with TrackCopy. The nullable wrapper
        /// separates "not passed" from an explicit empty Option: Copy() reuses QueryType,
        /// Copy(queryType: Option.New(x)) swaps in x, and passing an empty Option clears the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DrNativeUnsupportedQuery Copy
        (
            Option<SqlExpr>? queryType = null,
            CT.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DrEmit.Instance.CreateNativeUnsupportedQuery
            (
                queryType.HasValue ? queryType.Value : QueryType
            );
                TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Rebuilds the node with the replacer context applied to QueryType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(CT.ReplacerContext ctx)
        {
            return DrEmit.Instance.CreateNativeUnsupportedQuery
            (
                ctx.Apply<SqlExpr>(this.QueryType)
            );
        }
        #endregion

        #region Serialization handler

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it by export; Key ties it to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<DrNativeUnsupportedQuery>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(DrNativeUnsupportedQuery node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The Option serializes itself; CreateObject must read it back with
                // Option<SqlExpr>.Read so that writing and reading stay symmetric.
                node.QueryType.Serialize(ctx);
            }

            protected override DrNativeUnsupportedQuery CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DrNativeUnsupportedQuery
                (
                    Option<SqlExpr>.Read(ctx), 0
                );
            }
        }
        #endregion //Serialization

        #region Builder

        public const string NodeName = "NativeUnsupportedQuery";
        #region Unique key
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723716782134L;

        #endregion Unique key


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrNativeUnsupportedQuery>
        {

            /// <summary>
            /// Holds either a plain value or a nested builder for the child; BuildImpl prefers the
            /// nested builder's result when one is set.
            /// </summary>
            BaseBuilder.Member<SqlExpr> queryType;


            public Builder(DrNativeUnsupportedQuery origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copied only when present, since an empty Option has no Value to read.
                    if (origin.QueryType.HasValue) { this.queryType.Value = origin.QueryType.Value; }
                }
            }

            public override int TypeId { get { return DrConstants.NativeUnsupportedQuery; } }


            public SqlExpr QueryType
            {
                get
                {
                    return queryType.Value;
                }
                set
                {
                    // No null check here, unlike the required members of other builders, because
                    // the child is optional.
                    queryType.SetValue(value, this);
                }
            }

            public TBuilder GetQueryTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref queryType);
            }
            public void SetQueryTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                queryType.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetQueryTypeSlot()
            {
                // Exposes the member by reference so a proxy can read or replace it in place.
                return CreateMemberProxy(this, m => ref m.queryType);
            }

            /// <summary>
            /// With an Origin, Copy always receives a wrapped value, so the copy takes the
            /// builder's state (seeded from the origin in the constructor) instead of falling back
            /// to Origin.QueryType. Without an Origin, DrEmit builds a fresh node.
            /// </summary>
            protected override DrNativeUnsupportedQuery BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                         queryType: Option.New(queryType.Builder?.Build() ?? queryType.Value), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return DrEmit.Instance.NativeUnsupportedQuery
                    (
                        queryType.Builder?.Build() ?? queryType.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-argument failure from DrEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
