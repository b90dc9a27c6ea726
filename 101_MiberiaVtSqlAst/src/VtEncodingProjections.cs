/*
 * Represents an ALTER COLUMN action as an immutable tree node with exactly two children: an
 * encoding clause followed by a projections list. The internal constructors check both children
 * for null, then hand off to protected constructors that store the fields; the remaining protected
 * constructors create error or raw-text nodes that have no children. Tree walkers reach the
 * children through GetSlot by index, Replace rebuilds the node from transformed children, and Copy
 * swaps selected children. The nested Serializer writes and reads the children in one fixed order,
 * and the nested Builder gathers children, optionally seeded from an existing node, before
 * producing a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtEncodingProjections : SqlAlterColumnAction, IVtAst
    {
        public readonly VtEncodingClause EncodingClause;
        public readonly VtProjectionsList ProjectionsList;
        public const string NodeName = "EncodingProjections";
        /// <summary>
        /// Copied from VtLanguageServices in the static constructor; each instance constructor
        /// reads it so that initialization has run before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key; it must stay
        /// distinct from every other serializable type's key.
        /// </summary>
        private const long uniqueKey = 639276723730521455L;

        /// <summary>
        /// MemberValidation runs inside the constructor chain, before the base constructor. It
        /// either throws or returns true, so the conditional always passes encodingClause through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtEncodingProjections(VtEncodingClause encodingClause, VtProjectionsList projectionsList)
            : this(MemberValidation(encodingClause, projectionsList) ? encodingClause : default, projectionsList, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(VtEncodingClause encodingClause, VtProjectionsList projectionsList)
        {
            // Checks run in field order, so only the first null is reported: with both children
            // null, the exception names "EncodingClause".
            var paramName = encodingClause == null ? "EncodingClause" :
                projectionsList == null ? "ProjectionsList" :
                default;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "VtEncodingProjections must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation and stores whatever it is given. The deserializer uses this path, so
        /// children read back as null are accepted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtEncodingProjections(VtEncodingClause encodingClause, VtProjectionsList projectionsList, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.EncodingClause = encodingClause;
            this.ProjectionsList = projectionsList;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the node also records its source
        /// location and is marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtEncodingProjections(VtEncodingClause encodingClause, VtProjectionsList projectionsList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(encodingClause, projectionsList)
                  ? encodingClause : default, projectionsList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtEncodingProjections(ref LocationInfo locationInfo, VtEncodingClause encodingClause, VtProjectionsList projectionsList)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.EncodingClause = encodingClause;
            this.ProjectionsList = projectionsList;
        }

        /// <summary>
        /// These constructors build nodes without children, for parse errors or plain text, so
        /// EncodingClause and ProjectionsList stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtEncodingProjections(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtEncodingProjections(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtEncodingProjections(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtEncodingProjections(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        static VtEncodingProjections()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.EncodingProjections;

        /// <summary>
        /// Slot 0 is the encoding clause and slot 1 the projections list. This order must match
        /// SlotCount and the serializer's write order; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index == 0 ? slot.Fill(EncodingClause) :
            index == 1 ? slot.Fill(ProjectionsList) :
            throw new ArgumentException("Index out of bounds");

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and then reused for every later call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtEncodingProjections, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means "keep the current child". Copy(projectionsList: p) therefore keeps
        /// EncodingClause and replaces only the list, and no child can be cleared to null this way.
        /// The copy is registered with the tracker source through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtEncodingProjections Copy(
            VtEncodingClause encodingClause = default,
            VtProjectionsList projectionsList = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = VtEmit.Instance.CreateEncodingProjections(encodingClause ?? EncodingClause, projectionsList ?? ProjectionsList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is always built
            // from the results.
            return VtEmit.Instance.CreateEncodingProjections(ctx.Apply(EncodingClause), ctx.Apply(ProjectionsList));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtEncodingProjections, Builder>
        {
            /// <summary>
            /// The factory's error-node hooks map onto the childless protected constructors, which
            /// mark the node as an error.
            /// </summary>
            protected override VtEncodingProjections CreateErrorNode(ref LocationInfo location) => new VtEncodingProjections(ref location);
            protected override VtEncodingProjections CreateErrorNode(Sequence<PlainAtom> text) => new VtEncodingProjections(text);
            public override Builder CreateBuilder(VtEncodingProjections node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtEncodingProjections>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtEncodingProjections node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject reads them back in the same
                // order; reordering either side would cast the wrong child.
                ctx.Write(node.EncodingClause);
                ctx.Write(node.ProjectionsList);
            }

            protected override VtEncodingProjections CreateObject(SerializerContext ctx)
            {
                return new VtEncodingProjections(encodingClause: (VtEncodingClause)ctx.Read(), projectionsList: (VtProjectionsList)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtEncodingProjections>
        {
            private BaseBuilder.Member<VtEncodingClause> encodingClause;
            private BaseBuilder.Member<VtProjectionsList> projectionsList;

            /// <summary>
            /// When an origin is given, its children seed the builder so that unchanged members
            /// carry over into the built node.
            /// </summary>
            public Builder(VtEncodingProjections origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    encodingClause.Value = origin.EncodingClause;
                    projectionsList.Value = origin.ProjectionsList;
                }
            }

            public override int TypeId => VtConstants.EncodingProjections;

            public VtEncodingClause EncodingClause
            {
                get => encodingClause.Value;
                // The setter rejects null, so a member is only left empty by never assigning it.
                set => encodingClause.SetValue(value ?? throw new ArgumentNullException(paramName: "value",
                    message: "EncodingClause value can't be null."), this);
            }

            public TBuilder GetEncodingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : VtEncodingClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.encodingClause);

            public void SetEncodingClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : VtEncodingClause
                => this.encodingClause.SetBuilder((IAstBuilder<VtEncodingClause>)builder, this);

            public MemberProxy<VtEncodingClause> GetEncodingClauseSlot()
                => BaseBuilder.CreateMemberProxy(this, (Builder b) => ref b.encodingClause);

            public VtProjectionsList ProjectionsList
            {
                get => projectionsList.Value;
                set => projectionsList.SetValue(value ?? throw new ArgumentNullException(paramName: "value",
                    message: "ProjectionsList value can't be null."), this);
            }

            public TBuilder GetProjectionsListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : VtProjectionsList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.projectionsList);

            /// <summary>
            /// Shortcut that obtains a child builder for the projections list using
            /// VtProjectionsList's own factory.
            /// </summary>
            public VtProjectionsList.Builder GetProjectionsListBuilder() => GetProjectionsListBuilder(VtProjectionsList.Factory);

            public void SetProjectionsListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : VtProjectionsList
                => this.projectionsList.SetBuilder((IAstBuilder<VtProjectionsList>)builder, this);

            public MemberProxy<VtProjectionsList> GetProjectionsListSlot()
                => BaseBuilder.CreateMemberProxy(this, (Builder b) => ref b.projectionsList);

            /// <summary>
            /// The projections list comes from its child builder when one was attached, otherwise
            /// from the stored value.
            /// </summary>
            protected override VtEncodingProjections BuildImpl()
            {
                // With an origin, Copy treats null as "keep", so any member this builder left
                // unset falls back to the origin's child.
                if (Origin != null)
                    return Origin.Copy(encodingClause.GetValue(), ((IBuilder<VtProjectionsList>)projectionsList.Builder)?.Build() ?? projectionsList.Value, CopyTrackerToken);
                try
                {
                    return VtEmit.Instance.EncodingProjections(encodingClause.GetValue(), ((IBuilder<VtProjectionsList>)projectionsList.Builder)?.Build() ?? projectionsList.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Without an origin, a null member makes node creation throw
                    // ArgumentNullException. That exception is converted into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
