/*
 * Defines an immutable syntax-tree node for an analytic-view window clause, with five children: a
 * hierarchy keyword, a hierarchy name, a between keyword, a boundary that is either preceding or
 * following, and an optional within node. The internal constructors validate the four required
 * children and then chain to protected constructors that only assign fields, while the error
 * constructors leave the children unset. Children are exposed by index through GetSlot and
 * SlotCount, written and read in that same order by the Serializer, and rebuilt through OraEmit in
 * Copy and Replace. The nested Builder collects edits and in BuildImpl either copies its origin
 * node or creates a fresh one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAvWindowClause : OraCompound
    {
        public const string NodeName = "AvWindowClause";
        /// <summary>
        /// Shared by all instances; created on the first read of the Factory property and reused
        /// after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723780041144L;

        public readonly SqlKeyword  Hierarchy;
        public readonly SqlName  HierarchyRef;
        public readonly SqlKeyword  Between;
        /// <summary>
        /// A Choice holds one of the two boundary kinds; validation treats it as missing when its
        /// Value is null.
        /// </summary>
        public readonly Choice<OraPrecedingBoundary, OraFollowingBoundary>  Boundary;
        /// <summary>
        /// May be empty and is never checked by MemberValidation.
        /// </summary>
        public readonly Option<OraWithInLevelParentAncestor>  WithInNode;

        /// <summary>
        /// MemberValidation runs inside the initializer because it must finish before the chained
        /// constructor assigns fields; it either throws or returns true, so the ternary always
        /// passes hierarchy. The trailing 0 selects the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraAvWindowClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword between, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary, Option<OraWithInLevelParentAncestor> withInNode)
            : this(MemberValidation(hierarchy, hierarchyRef, between,boundary) ? hierarchy : null, hierarchyRef, between, boundary, withInNode, 0) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword between, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary)
        {
            // Checks run in member order and only the first null is named: with hierarchy set but
            // hierarchyRef null, the exception names "HierarchyRef" even if between is also null.
            string name = (hierarchy == null) ? "Hierarchy" : ((hierarchyRef == null) ? "HierarchyRef" : ((between == null) ? "Between" : ((boundary.Value == null) ? "Boundary" : null)));
            if (name != null) {
				throw new ArgumentNullException(name, "OraAvWindowClause must not contain null members.");
			}
			return true;
        }

        /// <summary>
        /// The __filler argument only gives this overload a signature distinct from the internal
        /// one; it assigns fields without validation, which is why the Serializer uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraAvWindowClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword between, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary, Option<OraWithInLevelParentAncestor> withInNode, int __filler)
            : base(0) {
            Hierarchy = hierarchy;
            HierarchyRef = hierarchyRef;
            Between = between;
            Boundary = boundary;
            WithInNode = withInNode;
        }

        /// <summary>
        /// Same validation as the plain constructor, but it also records source location; the
        /// target passes false to the base as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OraAvWindowClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword between, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary, Option<OraWithInLevelParentAncestor> withInNode, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(hierarchy, hierarchyRef, between,boundary) ? hierarchy : null, hierarchyRef, between, boundary, withInNode) {
            }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraAvWindowClause(ref LocationInfo locationInfo, SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword between, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary, Option<OraWithInLevelParentAncestor> withInNode)
            : base(ref locationInfo, false) {
            Hierarchy = hierarchy;
            HierarchyRef = hierarchyRef;
            Between = between;
            Boundary = boundary;
            WithInNode = withInNode;
        }

        /// <summary>
        /// Builds a node with location only and leaves every child unset; the caller chooses
        /// whether it is flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraAvWindowClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }


        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it when the clause could not be
        /// parsed into children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraAvWindowClause(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Error node at a location with all children unset, always flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OraAvWindowClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OraAvWindowClause(PlainAtom node)
            : base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType { get { return OraConstants.AvWindowClause; } }

        /// <summary>
        /// Indices 0 to 4 follow declaration order and must stay consistent with SlotCount and with
        /// the Serializer's write order; Choice and Option fill the slot themselves.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Hierarchy);
                case 1: return slot.Fill(HierarchyRef);
                case 2: return slot.Fill(Between);
                case 3: return Boundary.Fill(ref slot);
                case 4: return WithInNode.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get { return 5; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<OraAvWindowClause, Builder> Factory {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Factory<OraAvWindowClause, Builder> {
            protected override OraAvWindowClause CreateErrorNode(ref LocationInfo location) {
                return new OraAvWindowClause(ref location);
            }

            protected override OraAvWindowClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraAvWindowClause(text);
            }

            public override Builder CreateBuilder(OraAvWindowClause node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal class Serializer : Compound.CompoundSerializer<OraAvWindowClause> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraAvWindowClause node, SerializerContext ctx) {
                    ctx.Write(node.Hierarchy);
                    ctx.Write(node.HierarchyRef);
                    ctx.Write(node.Between);
                    node.Boundary.Serialize(ctx);
                    node.WithInNode.Serialize(ctx);
            }

            protected override OraAvWindowClause CreateObject(SerializerContext ctx) {
                // Reads children in the same order WriteChildren writes them and goes through the
                // filler constructor, so deserialized nodes skip MemberValidation.
                return new OraAvWindowClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<OraPrecedingBoundary, OraFollowingBoundary>.Read(ctx), Option<OraWithInLevelParentAncestor>.Read(ctx), 0);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OraAvWindowClause Copy(SqlName hierarchyRef = null, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary = default(Choice<OraPrecedingBoundary, OraFollowingBoundary>), Option<OraWithInLevelParentAncestor>? withInNode = default(Option<OraWithInLevelParentAncestor>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // Hierarchy and Between are always taken from this node. A null hierarchyRef or a
            // boundary whose Kind is None keeps the current value, and a null withInNode keeps
            // WithInNode, while a supplied Option, even an empty one, replaces it.
            OraAvWindowClause node = OraEmit.Instance.CreateAvWindowClause(Hierarchy, hierarchyRef ?? HierarchyRef, Between, boundary.Kind == ChoiceKind.None ? Boundary : boundary, withInNode.HasValue ? withInNode.Value : WithInNode);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to every child in slot order and builds a new node from the
            // results.
            return OraEmit.Instance.CreateAvWindowClause(ctx.Apply(Hierarchy), ctx.Apply(HierarchyRef), ctx.Apply(Between), ctx.Apply(Boundary), ctx.Apply(WithInNode));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<OraAvWindowClause> {
            /// <summary>
            /// Seeds editable state from the origin; WithInNode is copied only when present. The
            /// builder has no members for the two keywords, so with an origin Copy keeps the
            /// origin's keywords.
            /// </summary>
            public Builder(OraAvWindowClause origin = null)
                : base(origin) {
                if (origin != null) {
                    hierarchyRef.Value = origin.HierarchyRef;
                    boundary = origin.Boundary;
                    if(origin.WithInNode.HasValue) {
                        withInNode.Value = origin.WithInNode.Value;
                    }
                }
            }
            public override int TypeId { get { return OraConstants.AvWindowClause; } }

            private Member<SqlName> hierarchyRef;
            public SqlName HierarchyRef {
                get{ return hierarchyRef.Value; }
                // Unlike WithInNode, a null name is rejected here.
                set{ hierarchyRef.SetValue(value ?? throw new ArgumentNullException("value", "HierarchyRef value can't be null."), this); }
            }
            public TBuilder GetHierarchyRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode :SqlName where TBuilder : BaseBuilder,IAstBuilder<TNode> {
                return GetBuilder(factory, ref hierarchyRef);
            }
            public void SetHierarchyRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                hierarchyRef.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetHierarchyRefSlot() {
                return CreateMemberProxy(this, hierarchyRef => ref hierarchyRef.hierarchyRef);
             }

            private ChoiceBuilder<OraPrecedingBoundary, OraFollowingBoundary> boundaryBuilder;
            public ChoiceBuilder<OraPrecedingBoundary, OraFollowingBoundary> BoundaryBuilder {
                get {
                    // Created lazily from the current boundary; once it exists, BuildImpl builds
                    // from it and writes the result back into boundary.
                    return boundaryBuilder ?? (boundaryBuilder = CreateChoiceBuilder(boundary));
                }
            }
            Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary;
            public Choice<OraPrecedingBoundary, OraFollowingBoundary> Boundary {
                get { return boundary; }
                set {
                    // Null is rejected only for a builder without an origin. With an origin, a
                    // choice whose Kind is None makes Copy keep the origin's boundary.
                    if(Origin == null && value.Value == null) {
                        throw new ArgumentNullException("value", "Boundary value can't be null.");
                    }
                    boundary = value;
                    SetModified();
                    // Drops any existing choice builder so BuildImpl does not overwrite the value
                    // just set with a stale built one.
                    boundaryBuilder = null;
                }
            }

            private Member<OraWithInLevelParentAncestor> withInNode;
            public OraWithInLevelParentAncestor WithInNode {
                get{ return withInNode.Value; }
                // Null is accepted here because the within node is optional.
                set{ withInNode.SetValue(value, this); }
            }
            public TBuilder GetWithInNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode :OraWithInLevelParentAncestor where TBuilder : BaseBuilder,IAstBuilder<TNode> {
                return GetBuilder(factory, ref withInNode);
            }
            public OraWithInLevelParentAncestor.Builder GetWithInNodeBuilder() {
                return GetWithInNodeBuilder<OraWithInLevelParentAncestor, OraWithInLevelParentAncestor.Builder>(OraWithInLevelParentAncestor.Factory);
            }
            public void SetWithInNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraWithInLevelParentAncestor {
                withInNode.SetBuilder(builder, this);
            }
            public MemberProxy<OraWithInLevelParentAncestor> GetWithInNodeSlot() {
                return CreateMemberProxy(this, withInNode => ref withInNode.withInNode);
             }

            protected override OraAvWindowClause BuildImpl() {
                // Edits to an existing node go through Copy so the origin's keywords are kept and
                // the copy is tracked with CopyTrackerToken.
                if (Origin != null) {
                    var origin = Origin;
                    var hierarchyRef = this.hierarchyRef.GetValue();
                    // The assignment inside the conditional keeps the boundary field in step with
                    // what the choice builder produced.
                    var boundary = this.boundaryBuilder != null ? this.boundary = this.boundaryBuilder.Build() : this.boundary;
                    // A pending child builder takes priority over the stored value. Wrapping the
                    // result in Option.New means Copy always receives a value for withInNode, so
                    // the builder's state replaces the origin's instead of falling back to it.
                    var withInNode = Option.New(this.withInNode.Builder?.Build() ?? this.withInNode.Value);
                        
                    return  origin.Copy(hierarchyRef, boundary, withInNode, this.CopyTrackerToken);
                }
                // Without an origin, a fresh node is created from the builder state plus its
                // Comments.
                try {
                    var node = (OraEmit.Instance).AvWindowClause(
                        this.hierarchyRef.GetValue(),
                        this.boundaryBuilder != null ? this.boundary = this.boundaryBuilder.Build() : this.boundary,
                        this.withInNode.Builder?.Build() ?? this.withInNode.Value,
                        Comments
                    );
                    return node;
                } catch (ArgumentNullException missingFieldEx) {
                    // An ArgumentNullException from a missing required member is turned into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(missingFieldEx);
                }
            }
        }
    }
}
