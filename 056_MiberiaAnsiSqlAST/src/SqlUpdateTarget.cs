/*
 * Represents the target of an UPDATE as an AST node whose only child is an optional correlation
 * name. It also gives the AST library what it needs to handle the node: slot access, a cached
 * factory for error nodes and builders, a keyed serializer, copying, replacement and a mutable
 * builder. Copy and Replace create new nodes through SqlEmit, while the serializer uses the filler
 * constructor, which skips MemberValidation. The public Copy delegates to the virtual
 * CopyUpdateTarget, so a subclass can return its own type from the same call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// Sql specific node.
    /// </summary>
    public class SqlUpdateTarget : SqlCompound, ISqlUpdateTarget
    {
        /// <summary>
        /// The node's single child; GetSlot exposes it at index 0, and the serializer writes it as
        /// the only child.
        /// </summary>
        [Compound.Last]
        public readonly Option<SqlAsCorrelationName> AsCorrelationName;
        public const string NodeName = "UpdateTarget";

        #region Getters
        public Option<SqlAsCorrelationName> GetCorrelationName()
        {
            return AsCorrelationName;
        }
        #endregion

        #region constant
        /// <summary>
        /// Key that identifies this type's serializer; SqlUpdateTargetName declares a separate
        /// value for its own serializer.
        /// </summary>
        private const long uniqueKey = 639276723486577597L;
        #endregion

        #region Validation
        /// <summary>
        /// This node has no required members, so nothing sets errors and the method always returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string errors = null;
            if (errors != null)
            {
                throw new ArgumentNullException(errors, "SqlUpdateTarget must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the initializer expression so that any check happens before
        /// chaining; the call then forwards to the filler constructor with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateTarget(Option<SqlAsCorrelationName> asCorrelationName) : this(MemberValidation() ? asCorrelationName : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlUpdateTarget(Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? asCorrelationName : default) { }

        /// <summary>
        /// The unused int only separates this signature from the one-argument internal constructor.
        /// It assigns the child without validation and is used by the serializer and by the
        /// subclass's filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTarget(Option<SqlAsCorrelationName> asCorrelationName, int __filler)
            : base(0)
        {
            AsCorrelationName = asCorrelationName;
        }

        /// <summary>
        /// Location-carrying variant for a normal node: the error flag passed to the base is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTarget(
            ref LocationInfo locationInfo,
            Option<SqlAsCorrelationName> asCorrelationName)
            : base(ref locationInfo, false)
        {
            AsCorrelationName = asCorrelationName;
        }

        /// <summary>
        /// Leaves AsCorrelationName unset and passes the caller's error flag through;
        /// SqlUpdateTargetName chains to it from its own matching constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateTarget(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateTarget(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and no child is assigned. NodeFactory uses it
        /// for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateTarget(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateTarget(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Metadata
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.UpdateTarget; } }
        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; Option.Fill writes into the
        /// slot and its result is returned unchanged, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return AsCorrelationName.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// Set on the first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlUpdateTarget, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdateTarget, Builder>
        {
            protected override SqlUpdateTarget CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdateTarget(ref location);
            }
            protected override SqlUpdateTarget CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdateTarget(text);
            }
            public override Builder CreateBuilder(SqlUpdateTarget node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlUpdateTarget>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes only the option; CreateObject must read the children back in this same order.
            /// </summary>
            protected override void WriteChildren(SqlUpdateTarget node, SerializerContext ctx)
            {
                node.AsCorrelationName.Serialize(ctx);
            }

            /// <summary>
            /// Reads the option back and uses the filler constructor, so MemberValidation does not
            /// run during deserialization.
            /// </summary>
            protected override SqlUpdateTarget CreateObject(SerializerContext ctx)
            {
                return new SqlUpdateTarget(Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null argument keeps this node's correlation name, while any supplied Option, with or
        /// without a value, replaces it. For example, Copy() yields a node with the same child and
        /// records it with a null token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdateTarget Copy(Option<SqlAsCorrelationName>? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyUpdateTarget(asCorrelationName, trackerTokenSource);
        }
        /// <summary>
        /// Virtual so that SqlUpdateTargetName can make Copy return its own type; the new node
        /// comes from SqlEmit, and TrackCopy records it against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource)
        {
            var newNode = SqlEmit.Instance.CreateUpdateTarget(asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        /// <summary>
        /// Rebuilds the node with the replacer context applied to its only child; unlike Copy, this
        /// does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUpdateTarget(ctx.Apply(AsCorrelationName));
        }
        #endregion
        #region Builder
        /// <summary>
        /// Mutable counterpart of the node, holding for each member either a finished child or a
        /// nested builder until BuildImpl produces a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUpdateTarget>
        {
            /// <summary>
            /// Seeds the member only when the origin carries a correlation name, otherwise leaving
            /// it unset.
            /// </summary>
            public Builder(SqlUpdateTarget origin = (SqlUpdateTarget)null)
                : base(origin)
            {
                if ((object)origin != null)
                {
                    if (origin.AsCorrelationName.HasValue)
                        asCorrelationName.Value = (SqlAsCorrelationName)origin.AsCorrelationName.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.UpdateTarget; } }

            /// <summary>
            /// Holds either a finished child or a nested builder set through
            /// SetAsCorrelationNameBuilder.
            /// </summary>
            Member<SqlAsCorrelationName> asCorrelationName;
            public SqlAsCorrelationName AsCorrelationName
            {
                get { return asCorrelationName.Value; }
                set { asCorrelationName.SetValue(value, this); }
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref asCorrelationName);
            }

            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                // The proxy is bound by reference to the member field, so writes through it change
                // this builder's member.
                return CreateMemberProxy(this, f => ref f.asCorrelationName);
            }

            /// <summary>
            /// A nested builder wins over a stored value. With an origin, the result is the
            /// origin's Copy with the child always wrapped by Option.New, so the origin's
            /// correlation name is replaced rather than kept. Without an origin, SqlEmit creates a
            /// fresh node, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlUpdateTarget BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Option.New<SqlAsCorrelationName>(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.UpdateTarget(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
