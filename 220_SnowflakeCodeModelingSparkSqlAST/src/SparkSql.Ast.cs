/*
 * Defines syntax-tree nodes for three column-alteration actions in Spark SQL: SET followed by a
 * mask clause, a set/drop keyword followed by a NOT NULL clause, and a pair of keywords for SYNC
 * IDENTITY. Each node stores its children in readonly slot fields and exposes them by index
 * through GetSlot and SlotCount, in the same order the serializer writes and reads them. Nodes are
 * made in four ways: validating constructors, error-node constructors reached through a cached
 * factory, a MEF-exported serializer, and a nested builder. Copy, Replace and the builders do not
 * call constructors directly; they go through SparkEmit.Instance to create the result.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
#pragma warning disable CS0660, CS0661, CS0108, CS0114, CS1591, CS1573

    /// <summary>
    /// Node for SET plus a mask clause. Set is slot 0 and Mask is slot 1, and GetSlot, the
    /// serializer and Replace all keep this order. The builder edits only Mask; Set is always
    /// carried over from an existing node.
    /// </summary>
    [CategoryAttribute("DDL Content")]
    [GrammarElementAttribute("SET MASK")]
    public class SparkMaskSet
        : SqlAlterColumnAction
    {
        //Slots
        public readonly SqlKeyword Set;

        public readonly SparkMaskClause Mask;


        #region Standard

        //Node standard members
        public const String NodeName = "MaskSet";
        /// <summary>
        /// Every constructor reads this field and discards the value. That read forces the static
        /// initializer, and with it SparkLanguageServices.InitToken, to run before any node of this
        /// type exists.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        //Constructors
        [ExcludeFromCodeCoverage]
        internal SparkMaskSet(
            SqlKeyword set,
            SparkMaskClause mask
        )
        : this(MemberValidation(set, mask) ? set : default, mask, 0) { }

        /// <summary>
        /// Returns true or throws, so it can sit inside the ternary of a constructor-chaining call,
        /// which is the only place code can run before this(...). The default branch of that
        /// ternary is therefore never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword set, SparkMaskClause mask)
        {
            // Set is checked before Mask, so only the first null member is named. For example, a
            // non-null set with a null mask throws with parameter name "Mask".
            var message = set == null ? nameof(Set) : mask == null ? nameof(Mask) : null;
            if (message != null) throw new ArgumentNullException(message, "SparkMaskSet must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the slots without null checks. The int parameter exists only to tell this
        /// overload apart from the validating one. Both the validating constructor and the
        /// serializer's CreateObject end up here, so deserialized nodes are never null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMaskSet(
            SqlKeyword set,
            SparkMaskClause mask, int __filler)
            : base(0)
        {
            _ = InitToken;
            //Slots
            this.Set = set;
            this.Mask = mask;
        }

        /// <summary>
        /// Validating variant that also records source location; it passes the validated members on
        /// to the location constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMaskSet(
            SqlKeyword set,
            SparkMaskClause mask,
            ref LocationInfo locationInfo
        )
        : this(ref locationInfo, MemberValidation(set, mask) ? set : default, mask) { }

        /// <summary>
        /// Passes false as the error flag to the base, marking this as a well-formed node at the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMaskSet(
            ref LocationInfo locationInfo,
            SqlKeyword set,
            SparkMaskClause mask)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            //Slots
            this.Set = set;
            this.Mask = mask;
        }

        /// <summary>
        /// Lets the caller choose the error flag. No slots are assigned, so Set and Mask stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMaskSet(
           ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
            _ = InitToken;
            //No slots
        }

        /// <summary>
        /// Builds a node from raw text without children. The factory uses this overload for
        /// text-based error nodes, whose slots are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkMaskSet(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
            //No slots
        }


        /// <summary>
        /// Error node at a location: the base receives true as the error flag, and both slots stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkMaskSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
            //No slots
        }

        /// <summary>
        /// Wraps a single atom; no slots are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMaskSet(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            //No slots
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.MaskSet;

        /// <summary>
        /// Index 0 yields Set and index 1 yields Mask; any other index throws. On error nodes the
        /// filled values are null because those constructors assign no slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Mask);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Supplies error nodes for both location-based and text-based failures, and builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1093 : Factory<SparkMaskSet, Builder>
        {
            protected override SparkMaskSet CreateErrorNode(ref LocationInfo location)
            {
                return new SparkMaskSet(ref location);
            }

            protected override SparkMaskSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkMaskSet(text);
            }


            public override Builder CreateBuilder(SparkMaskSet node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on the first read and cached in the field below; later reads
        /// return the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkMaskSet, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1093());
            }
        }

        private static Factory1093 factory;

        /// <summary>
        /// Identifies this node type to the serialization layer through the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 638400516593402240L;
        /// <summary>
        /// Exported to MEF as an ISerializerDelegate so the serialization layer can find it.
        /// WriteChildren and CreateObject must handle the children in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SparkMaskSet>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SparkMaskSet node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Mask);
            }

            /// <summary>
            /// Reads the children back in the order they were written and uses the unvalidated
            /// constructor, passing 0 as the filler.
            /// </summary>
            protected override SparkMaskSet CreateObject(SerializerContext ctx)
            {
                return new SparkMaskSet(
                                        (SqlKeyword)ctx.Read(),
                                        (SparkMaskClause)ctx.Read(),
                                        0);
            }
        }

        #endregion

        /// <summary>
        /// Set cannot be swapped in a copy. A null or omitted mask keeps the current Mask, so
        /// Copy() with no arguments recreates an equal node. TrackCopy then links the result to the
        /// given tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkMaskSet Copy(
            SparkMaskClause mask = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        ){
            var result = SparkEmit.Instance.CreateMaskSet(Set, mask ?? Mask);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and rebuilds the node through
        /// SparkEmit, instead of mutating this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateMaskSet(
                ctx.Apply(Set),
                ctx.Apply(Mask)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// Holds only the Mask member. A node built without an origin gets its Set keyword from
        /// SparkEmit.MaskSet, which receives only the mask and the builder's Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkMaskSet>
        {
            public Builder(SparkMaskSet origin = default)
                : base(origin)
            {
                // Seeding from an origin copies only Mask; BuildImpl takes Set from the origin
                // when it calls Copy.
                if (origin != null)
                {
                    //Slots
                    mask.Value = origin.Mask;
                }
            }

            public override int TypeId { get { return SparkConstants.MaskSet; } }


            public SparkMaskClause Mask
            {
                get { return mask.Value; }
                // Null is rejected here, so a mask can only be left unset, never explicitly
                // cleared.
                set { mask.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Mask value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder for Mask created by the given factory and kept in the mask
            /// member; the builder's output is used when this builder builds.
            /// </summary>
            public TBuilder GetMaskBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkMaskClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SparkMaskClause, TNode, TBuilder>(factory, ref mask);
            }

            public void SetMaskBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkMaskClause
            {
                mask.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the mask field by reference, so changes made through it go into
            /// this builder's own member.
            /// </summary>
            public MemberProxy<SparkMaskClause> GetMaskSlot() => CreateMemberProxy(this, b => ref b.mask);

            /// <summary>
            /// With an origin, the result is a copy of the origin that carries the current mask
            /// value and the copy tracker token. Without one, SparkEmit creates a new node. An
            /// ArgumentNullException from that path is turned into a missing-member exception for
            /// the caller.
            /// </summary>
            protected override SparkMaskSet BuildImpl()
            {
                if (Origin != null)
                {
                    //Exists a origin
                    return Origin.Copy(
                        mask.GetValue(),
                        CopyTrackerToken
                    );
                }
                try
                {
                    return SparkEmit.Instance.MaskSet(
                        mask.GetValue(),
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            Member<SparkMaskClause> mask;

        }

    }

    /// <summary>
    /// Node for a set/drop keyword followed by a NOT NULL clause. SetDrop is slot 0 and
    /// NotNullClause is slot 1. Unlike SparkMaskSet, both members can be replaced in Copy and set
    /// on the builder.
    /// </summary>
    [CategoryAttribute("DDL Content")]
    [GrammarElementAttribute("SET NOT NULL")]
    public class SparkSetDropNotNull
        : SqlAlterColumnAction
    {
        //Slots
        public readonly SparkSetDropKeyword SetDrop;

        public readonly SqlNotNullClause NotNullClause;


        #region Standard

        //Node standard members
        public const String NodeName = "SetDropNotNull";
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        //Constructors
        [ExcludeFromCodeCoverage]
        internal SparkSetDropNotNull(
            SparkSetDropKeyword setDrop,
            SqlNotNullClause notNullClause
        )
        : this(MemberValidation(setDrop, notNullClause) ? setDrop : default, notNullClause, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause)
        {
            // SetDrop is checked first. For example, with both members null, the exception names
            // "SetDrop".
            var message = setDrop == null ? nameof(SetDrop) : notNullClause == null ? nameof(NotNullClause) : null;
            if (message != null) throw new ArgumentNullException(message, "SparkSetDropNotNull must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor shared by the validating overload and deserialization; the int
        /// filler only separates the signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetDropNotNull(
            SparkSetDropKeyword setDrop,
            SqlNotNullClause notNullClause, int __filler)
            : base(0)
        {
            _ = InitToken;
            //Slots
            this.SetDrop = setDrop;
            this.NotNullClause = notNullClause;
        }

        [ExcludeFromCodeCoverage]
        internal SparkSetDropNotNull(
            SparkSetDropKeyword setDrop,
            SqlNotNullClause notNullClause,
            ref LocationInfo locationInfo
        )
        : this(ref locationInfo, MemberValidation(setDrop, notNullClause) ? setDrop : default, notNullClause) { }

        /// <summary>
        /// Well-formed node at a location: the base receives false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetDropNotNull(
            ref LocationInfo locationInfo,
            SparkSetDropKeyword setDrop,
            SqlNotNullClause notNullClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            //Slots
            this.SetDrop = setDrop;
            this.NotNullClause = notNullClause;
        }

        /// <summary>
        /// The error flag comes from the caller; no slots are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetDropNotNull(
           ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
            _ = InitToken;
            //No slots
        }

        /// <summary>
        /// Text-based error node used by the factory; both slots stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetDropNotNull(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
            //No slots
        }


        /// <summary>
        /// Location-based error node: the base receives true, and the slots stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetDropNotNull(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
            //No slots
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetDropNotNull(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            //No slots
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.SetDropNotNull;

        /// <summary>
        /// Index 0 is SetDrop and index 1 is NotNullClause; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SetDrop);
                case 1: return slot.Fill(NotNullClause);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Creates error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1094 : Factory<SparkSetDropNotNull, Builder>
        {
            protected override SparkSetDropNotNull CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSetDropNotNull(ref location);
            }

            protected override SparkSetDropNotNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSetDropNotNull(text);
            }


            public override Builder CreateBuilder(SparkSetDropNotNull node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read and then reused from the cached field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkSetDropNotNull, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1094());
            }
        }

        private static Factory1094 factory;

        /// <summary>
        /// Key used by the Serializer below to identify this node type.
        /// </summary>
        private const long uniqueKey = 638404072961764710L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SparkSetDropNotNull>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the cast order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SparkSetDropNotNull node, SerializerContext ctx)
            {
                ctx.Write(node.SetDrop);
                ctx.Write(node.NotNullClause);
            }

            protected override SparkSetDropNotNull CreateObject(SerializerContext ctx)
            {
                return new SparkSetDropNotNull(
                                        (SparkSetDropKeyword)ctx.Read(),
                                        (SqlNotNullClause)ctx.Read(),
                                        0);
            }
        }

        #endregion

        /// <summary>
        /// Each null argument keeps the current child. For example, Copy(notNullClause: c) keeps
        /// SetDrop and replaces only the clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSetDropNotNull Copy(
            SparkSetDropKeyword setDrop = default,
            SqlNotNullClause notNullClause = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        ){
            var result = SparkEmit.Instance.CreateSetDropNotNull(setDrop == null ? SetDrop : setDrop, notNullClause ?? NotNullClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child passes through the replacer in slot order before the node is rebuilt by
        /// SparkEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSetDropNotNull(
                ctx.Apply(SetDrop),
                ctx.Apply(NotNullClause)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// SetDrop is a plain field, while NotNullClause is a Member that can also hold a child
        /// builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSetDropNotNull>
        {
            public Builder(SparkSetDropNotNull origin = default)
                : base(origin)
            {
                // Both members are seeded from the origin, so an unchanged builder rebuilds the
                // same children.
                if (origin != null)
                {
                    //Slots
                    setDrop = origin.SetDrop;
                    notNullClause.Value = origin.NotNullClause;
                }
            }

            public override int TypeId { get { return SparkConstants.SetDropNotNull; } }

            public SparkSetDropKeyword SetDrop
            {
                get { return setDrop; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, null makes
                    // Copy fall back to the origin's SetDrop.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "SetDrop value can't be null.");
                    setDrop = value;
                    // Because this field bypasses Member.SetValue, the builder is marked as
                    // modified by hand.
                    SetModified();
                }
            }
            public SqlNotNullClause NotNullClause
            {
                get { return notNullClause.Value; }
                // Null is always rejected, with or without an origin.
                set { notNullClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NotNullClause value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder for NotNullClause kept in the member; BuildImpl builds it
            /// ahead of the stored value.
            /// </summary>
            public TBuilder GetNotNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNotNullClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlNotNullClause, TNode, TBuilder>(factory, ref notNullClause);
            }

            public void SetNotNullClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotNullClause
            {
                notNullClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the notNullClause field by reference, so edits made through it reach this
            /// builder.
            /// </summary>
            public MemberProxy<SqlNotNullClause> GetNotNullClauseSlot() => CreateMemberProxy(this, b => ref b.notNullClause);

            /// <summary>
            /// A pending child builder for NotNullClause wins over the stored value. With an
            /// origin, the result is a copy. Without one, SparkEmit creates the node, and an
            /// ArgumentNullException, such as one caused by an unset member, becomes a
            /// missing-member exception.
            /// </summary>
            protected override SparkSetDropNotNull BuildImpl()
            {
                if (Origin != null)
                {
                    //Exists a origin
                    return Origin.Copy(
                        setDrop,
                        notNullClause.Builder?.Build() ?? notNullClause.Value,
                        CopyTrackerToken
                    );
                }
                try
                {
                    return SparkEmit.Instance.SetDropNotNull(
                        setDrop,
                        notNullClause.Builder?.Build() ?? notNullClause.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            /// <summary>
            /// Plain field with no child-builder support, unlike notNullClause below.
            /// </summary>
            SparkSetDropKeyword setDrop;

            Member<SqlNotNullClause> notNullClause;

        }

    }

    /// <summary>
    /// Node made of two keywords: Sync is slot 0 and Identity is slot 1. Neither can be replaced
    /// through Copy or the builder.
    /// </summary>
    [CategoryAttribute("DDL Content")]
    [GrammarElementAttribute("SYNC IDENTITY")]
    public class SparkSyncIdentity
        : SqlAlterColumnAction
    {
        //Slots
        public readonly SparkKeyword Sync;

        public readonly SparkKeyword Identity;


        #region Standard

        //Node standard members
        public const String NodeName = "SyncIdentity";
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        //Constructors
        [ExcludeFromCodeCoverage]
        internal SparkSyncIdentity(
            SparkKeyword sync,
            SparkKeyword identity
        )
        : this(MemberValidation(sync, identity) ? sync : default, identity, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SparkKeyword sync, SparkKeyword identity)
        {
            // Sync is checked before Identity, so only the first null keyword is named.
            var message = sync == null ? nameof(Sync) : identity == null ? nameof(Identity) : null;
            if (message != null) throw new ArgumentNullException(message, "SparkSyncIdentity must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the validating overload and by deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSyncIdentity(
            SparkKeyword sync,
            SparkKeyword identity, int __filler)
            : base(0)
        {
            _ = InitToken;
            //Slots
            this.Sync = sync;
            this.Identity = identity;
        }

        [ExcludeFromCodeCoverage]
        internal SparkSyncIdentity(
            SparkKeyword sync,
            SparkKeyword identity,
            ref LocationInfo locationInfo
        )
        : this(ref locationInfo, MemberValidation(sync, identity) ? sync : default, identity) { }

        /// <summary>
        /// Well-formed node at a location: the error flag passed to the base is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSyncIdentity(
            ref LocationInfo locationInfo,
            SparkKeyword sync,
            SparkKeyword identity)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            //Slots
            this.Sync = sync;
            this.Identity = identity;
        }

        /// <summary>
        /// The caller chooses the error flag; both keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSyncIdentity(
           ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
            _ = InitToken;
            //No slots
        }

        /// <summary>
        /// Text-based error node used by the factory, with no keywords assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSyncIdentity(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
            //No slots
        }


        /// <summary>
        /// Location-based error node marked as an error; both slots stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSyncIdentity(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
            //No slots
        }

        [ExcludeFromCodeCoverage]
        protected SparkSyncIdentity(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            //No slots
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.SyncIdentity;

        /// <summary>
        /// Index 0 is Sync and index 1 is Identity; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Sync);
                case 1: return slot.Fill(Identity);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Creates error nodes and builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1095 : Factory<SparkSyncIdentity, Builder>
        {
            protected override SparkSyncIdentity CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSyncIdentity(ref location);
            }

            protected override SparkSyncIdentity CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSyncIdentity(text);
            }


            public override Builder CreateBuilder(SparkSyncIdentity node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkSyncIdentity, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory1095());
            }
        }

        private static Factory1095 factory;

        /// <summary>
        /// Key by which the Serializer below identifies this node type.
        /// </summary>
        private const long uniqueKey = 638399771781377320L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<SparkSyncIdentity>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SparkSyncIdentity node, SerializerContext ctx)
            {
                ctx.Write(node.Sync);
                ctx.Write(node.Identity);
            }

            /// <summary>
            /// Reads both keywords in the order WriteChildren wrote them and skips validation by
            /// passing the filler.
            /// </summary>
            protected override SparkSyncIdentity CreateObject(SerializerContext ctx)
            {
                return new SparkSyncIdentity(
                                        (SparkKeyword)ctx.Read(),
                                        (SparkKeyword)ctx.Read(),
                                        0);
            }
        }

        #endregion

        /// <summary>
        /// Takes no child arguments, so the copy always reuses the same Sync and Identity; only the
        /// copy tracking differs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkSyncIdentity Copy(
            ICopyTrackerTokenSource trackerTokenSource = default
        ){
            var result = SparkEmit.Instance.CreateSyncIdentity(Sync, Identity);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both keywords pass through the replacer before SparkEmit rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSyncIdentity(
                ctx.Apply(Sync),
                ctx.Apply(Identity)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// Has no members to set. With an origin it returns a tracked copy; otherwise
        /// SparkEmit.SyncIdentity supplies both keywords and receives only the builder's Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSyncIdentity>
        {
            public Builder(SparkSyncIdentity origin = default)
                : base(origin) { }

            public override int TypeId { get { return SparkConstants.SyncIdentity; } }


            protected override SparkSyncIdentity BuildImpl()
            {
                if (Origin != null)
                {
                    //Exists a origin
                    return Origin.Copy(
                        CopyTrackerToken
                    );
                }
                try
                {
                    return SparkEmit.Instance.SyncIdentity(
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }

    }
#pragma warning restore CS0660, CS0661, CS0108, CS0114, CS1591, CS1573
}
