/*
 * Defines two Snowflake SQL syntax-tree node types: a set of optional view-constraint keywords,
 * and a view specification that wraps a single copy-grants child. Each node is immutable, exposes
 * its children through numbered slots, rebuilds itself through SfEmit.Instance in Copy and
 * Replace, and round-trips through a serializer that writes and reads children in slot order. Each
 * node also has a mutable Builder, obtained through the lazily created static Factory, which
 * gathers member values and then emits a fresh node from BuildImpl. The factories also supply
 * error nodes built from a location or raw text, which carry no members.
 */
using System;
#nullable enable
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
    #region Begin SfViewConstraintProperties Extension
    /// <summary>
    /// Immutable node holding five independent optional keywords; any combination, including none,
    /// can be present, and each is stored as the keyword itself or Option.Empty.
    /// </summary>
    public class SfViewConstraintProperties :
        SfCompound
    {
        /// <summary>
        /// The five keyword fields are read by GetSlot as slots 0 to 4 in declaration order, and
        /// the serializer writes them in that same order, so moving or adding a field means
        /// updating GetSlot, SlotCount, WriteChildren and CreateObject together.
        /// </summary>
        public readonly Option<SqlKeyword> Rely;
        public readonly Option<SqlKeyword> Norely;
        public readonly Option<SqlKeyword> Disable;
        public readonly Option<SqlKeyword> Not;
        public readonly Option<SqlKeyword> Enforced;
        public const String NodeName = "ViewConstraintProperties";

        #region Factory
        /// <summary>
        /// Created on first read of Factory through the null-coalescing assignment and reused after
        /// that.
        /// </summary>
        private static NodeFactory? factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<SfViewConstraintProperties, Builder>
        {
            protected override SfViewConstraintProperties CreateErrorNode(ref LocationInfo location)
            {
                return new SfViewConstraintProperties(ref location);
            }
            protected override SfViewConstraintProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfViewConstraintProperties(text);
            }
            public override Builder CreateBuilder(SfViewConstraintProperties node)
            {
                return new SfViewConstraintProperties.Builder(node);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfViewConstraintProperties, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Forwards to the filler overload with 0, so the node is built through base(0) and carries
        /// no source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfViewConstraintProperties(Option<SqlKeyword> rely, Option<SqlKeyword> norely, Option<SqlKeyword> disable, Option<SqlKeyword> not, Option<SqlKeyword> enforced) : this(rely, norely, disable, not, enforced, 0) { }

        /// <summary>
        /// Reorders the arguments so the location-first overload is chosen, which passes isError
        /// false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfViewConstraintProperties(Option<SqlKeyword> rely, Option<SqlKeyword> norely, Option<SqlKeyword> disable, Option<SqlKeyword> not, Option<SqlKeyword> enforced, ref LocationInfo locationInfo) : this(ref locationInfo, rely, norely, disable, not, enforced) { }

        /// <summary>
        /// The trailing int only tells this overload apart from the public-facing five-option one;
        /// its value is ignored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewConstraintProperties(Option<SqlKeyword> rely
                                 , Option<SqlKeyword> norely
                                 , Option<SqlKeyword> disable
                                 , Option<SqlKeyword> not
                                 , Option<SqlKeyword> enforced
                                 , int __filler)
            : base(0)
        {
            this.Rely = rely;
            this.Norely = norely;
            this.Disable = disable;
            this.Not = not;
            this.Enforced = enforced;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewConstraintProperties(ref LocationInfo locationInfo
                                 , Option<SqlKeyword> rely
                                 , Option<SqlKeyword> norely
                                 , Option<SqlKeyword> disable
                                 , Option<SqlKeyword> not
                                 , Option<SqlKeyword> enforced)
            : base(ref locationInfo, false)
        {
            this.Rely = rely;
            this.Norely = norely;
            this.Disable = disable;
            this.Not = not;
            this.Enforced = enforced;
        }

        /// <summary>
        /// Error-aware constructor; the keyword fields stay at their default value because nothing
        /// assigns them here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewConstraintProperties(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfViewConstraintProperties(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(ref location): it always marks the node as an error
        /// and leaves every keyword unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfViewConstraintProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewConstraintProperties(PlainAtom node)
            : base(node)
        {

        }
        #endregion

        #region AstType
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The type id must match Builder.TypeId, since both report
            // SfConstants.ViewConstraintProperties.
            get { return SfConstants.ViewConstraintProperties; }
        }
        #endregion

        #region GetSlot
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Each slot delegates to Option.Fill, which decides how an absent keyword is written
            // into the slot.
            switch (index)
            {
                case 0:
                    return this.Rely.Fill(ref slot);

                case 1:
                    return this.Norely.Fill(ref slot);

                case 2:
                    return this.Disable.Fill(ref slot);

                case 3:
                    return this.Not.Fill(ref slot);

                case 4:
                    return this.Enforced.Fill(ref slot);

                default:
                    // Any index outside 0 to 4 throws, matching SlotCount of 5.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region SlotCount
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Each argument has three states: null keeps this node's keyword, true puts in the
        /// matching Keyword constant, and false clears it to Option.Empty. For example,
        /// Copy(disable: false, enforced: true) on a node holding only DISABLE gives a node with
        /// only ENFORCED.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfViewConstraintProperties Copy
        (
            Nullable<Boolean> rely = null
          , Nullable<Boolean> norely = null
          , Nullable<Boolean> disable = null
          , Nullable<Boolean> not = null
          , Nullable<Boolean> enforced = null
          , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The cast chain Keyword to SqlKeyword to Option<SqlKeyword> is needed so both
            // branches of the conditional share the type Option<SqlKeyword>.
            var result = SfEmit.Instance.CreateViewConstraintProperties(
                                                                        rely != null ? (rely.Value ? (Option<SqlKeyword>)(SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword.Rely) : Option.Empty) : this.Rely
                                                                      , norely != null ? (norely.Value ? (Option<SqlKeyword>)(SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword.Norely) : Option.Empty) : this.Norely
                                                                      , disable != null ? (disable.Value ? (Option<SqlKeyword>)(SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword.Disable) : Option.Empty) : this.Disable
                                                                      , not != null ? (not.Value ? (Option<SqlKeyword>)(SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword.Not) : Option.Empty) : this.Not
                                                                      , enforced != null ? (enforced.Value ? (Option<SqlKeyword>)(SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword.Enforced) : Option.Empty) : this.Enforced
                                                                    );

            // Registers the new node with the tracker so callers can map the copy back to this
            // node; a null tracker source is passed straight through.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each keyword goes through the replacer context in slot order, and a new node is
            // always emitted instead of this one being changed.
            return SfEmit.Instance.CreateViewConstraintProperties(
                                                                ctx.Apply(this.Rely)
                                                              , ctx.Apply(this.Norely)
                                                              , ctx.Apply(this.Disable)
                                                              , ctx.Apply(this.Not)
                                                              , ctx.Apply(this.Enforced)
                                                            );
        }
        #endregion

        #region Missing Member Validation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static Boolean MemberValidation()
        {
            String? name = null;
            if (name != null) throw new ArgumentNullException(name, "SfViewConstraintProperties must not contain null members.");

            return true;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serializer.Key returns this constant, which ties the stored form to this node type;
        /// changing it stops previously written data from being matched to this serializer.
        /// </summary>
        private const Int64 uniqueKey = 639276724022855941L;
    #pragma warning restore CS0169
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfViewConstraintProperties>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfViewConstraintProperties node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order here must match the five Read calls in CreateObject, because the
                // reader has no field names to go by.
                node.Rely.Serialize(ctx);
                node.Norely.Serialize(ctx);
                node.Disable.Serialize(ctx);
                node.Not.Serialize(ctx);
                node.Enforced.Serialize(ctx);
            }

            protected override SfViewConstraintProperties CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads five options in slot order and uses the filler constructor, so the rebuilt
                // node has no location information.
                return new SfViewConstraintProperties
                (
                    Option<SqlKeyword>.Read(ctx)
                  , Option<SqlKeyword>.Read(ctx)
                  , Option<SqlKeyword>.Read(ctx)
                  , Option<SqlKeyword>.Read(ctx)
                  , Option<SqlKeyword>.Read(ctx)
                  , (default(int))
                );
            }
        }
    #pragma warning disable CS0169
        #endregion

    #region Begin Builder Class

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : 
            CompoundBuilder<SfViewConstraintProperties>
        {
            /// <summary>
            /// Null means the keyword is not specified, and this only differs from false when an
            /// Origin exists, because BuildImpl then hands null to Copy, which keeps the origin's
            /// keyword.
            /// </summary>
            private Nullable<Boolean> rely;
            private Nullable<Boolean> norely;
            private Nullable<Boolean> disable;
            private Nullable<Boolean> not;
            private Nullable<Boolean> enforced;

            /// <summary>
            /// When copying from an origin, only keywords that are present are recorded, as true;
            /// absent ones stay null rather than false, which still gives an absent keyword when
            /// rebuilt through Copy.
            /// </summary>
            public Builder(SfViewConstraintProperties? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Rely.HasValue) this.rely = origin.Rely.HasValue;
                    if (origin.Norely.HasValue) this.norely = origin.Norely.HasValue;
                    if (origin.Disable.HasValue) this.disable = origin.Disable.HasValue;
                    if (origin.Not.HasValue) this.not = origin.Not.HasValue;
                    if (origin.Enforced.HasValue) this.enforced = origin.Enforced.HasValue;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.ViewConstraintProperties; }
            }

            /// <summary>
            /// Every setter calls SetModified after storing the value, so the base builder sees the
            /// change.
            /// </summary>
            public Nullable<Boolean> Rely
            {
                get { return rely; }
                set
                {
                    this.rely = value;
                    SetModified();
                }
            }
            public Nullable<Boolean> Norely
            {
                get { return norely; }
                set
                {
                    this.norely = value;
                    SetModified();
                }
            }
            public Nullable<Boolean> Disable
            {
                get { return disable; }
                set
                {
                    this.disable = value;
                    SetModified();
                }
            }
            public Nullable<Boolean> Not
            {
                get { return not; }
                set
                {
                    this.not = value;
                    SetModified();
                }
            }
            public Nullable<Boolean> Enforced
            {
                get { return enforced; }
                set
                {
                    this.enforced = value;
                    SetModified();
                }
            }

            protected override SfViewConstraintProperties BuildImpl()
            {
                // With an origin, building is a Copy of that node: a null field keeps the origin's
                // keyword and false clears it, so setting a property back to null does not remove
                // a keyword the origin already had.
                if (this.Origin != null)
                    return this.Origin.Copy(rely, norely, disable, not, enforced, this.CopyTrackerToken);

                // Without an origin, the node is emitted from the five nullable flags and the
                // builder's Comments.
                try
                {
                    return SfEmit.Instance.ViewConstraintProperties
                    (
                        this.rely
                      , this.norely
                      , this.disable
                      , this.not
                      , this.enforced
                      , this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is rethrown in the form built by
                    // GetMissingMemberException.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion // Builder Class
    }

    #endregion // End SfViewConstraintProperties Extension
}

namespace Miberia.SnowFlake.Sql.Ast
{
    #region Begin SfViewCopyGrants Extension
    /// <summary>
    /// View specification node whose single required child is a copy-grants node.
    /// </summary>
    public class SfViewCopyGrants :
        SqlViewSpecification
    {public readonly SfCopyGrants CopyGrants;
        public const String NodeName = "ViewCopyGrants";
        /// <summary>
        /// Holds the value read from SfLanguageServices.InitToken; every instance constructor reads
        /// it so that this class's static constructor has run before any node exists.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Reading SfLanguageServices.InitToken here runs that type's static initialization no
        /// later than the first use of this class.
        /// </summary>
        static SfViewCopyGrants()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #region Factory
        private static NodeFactory? factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<SfViewCopyGrants, Builder>
        {
            protected override SfViewCopyGrants CreateErrorNode(ref LocationInfo location)
            {
                return new SfViewCopyGrants(ref location);
            }
            protected override SfViewCopyGrants CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfViewCopyGrants(text);
            }
            public override Builder CreateBuilder(SfViewCopyGrants node)
            {
                return new SfViewCopyGrants.Builder(node);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfViewCopyGrants, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }
        #endregion
        /// <summary>
        /// MemberValidation throws ArgumentNullException naming CopyGrants when the argument is
        /// null, and otherwise returns true, so only a non-null child reaches the filler
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfViewCopyGrants(SfCopyGrants copyGrants)
            : this(MemberValidation(copyGrants) ? copyGrants : null, default)
        {
        }

        #region Constructors
        /// <summary>
        /// Unlike the internal constructors, this path does no null check; the serializer builds
        /// nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewCopyGrants(SfCopyGrants copyGrants
                                 , int __filler)
            : base(0)
        {
            // A discard read of InitToken, repeated in every constructor, which ties construction
            // to the static initialization described above.
            _ = InitToken;
            this.CopyGrants = copyGrants;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then forwards to the location-first
        /// overload with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfViewCopyGrants(SfCopyGrants copyGrants, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(copyGrants) ? copyGrants : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewCopyGrants(ref LocationInfo locationInfo
                                 , SfCopyGrants copyGrants)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.CopyGrants = copyGrants;
        }

        /// <summary>
        /// Error-aware constructor; CopyGrants stays null because nothing assigns it here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewCopyGrants(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfViewCopyGrants(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(ref location): it builds an error node that has no
        /// CopyGrants child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfViewCopyGrants(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewCopyGrants(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region AstType
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.ViewCopyGrants; }
        }
        #endregion

        #region GetSlot
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The only slot; any other index throws, matching SlotCount of 1.
                    return slot.Fill(this.CopyGrants);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region SlotCount
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Makes a deep copy: the child is copied with the same tracker source before the new node
        /// is emitted, and then the new node itself is registered with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfViewCopyGrants Copy
        (
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SfEmit.Instance.CreateViewCopyGrants(
                                                                this.CopyGrants.Copy(trackerTokenSource)
                                                            );

            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to the single child and always emits a new node.
            return SfEmit.Instance.CreateViewCopyGrants(
                                                        ctx.Apply(this.CopyGrants)
                                                    );
        }
        #endregion

        #region Language Services
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Returns the shared Snowflake language services instance rather than the one from the
            // base view-specification type.
            get { return SfLanguageServices.Instance; }
        }
        #endregion

        #region Missing Member Validation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static Boolean MemberValidation(SfCopyGrants copyGrants)
        {
            // Yields the member name only when the child is null, so the exception identifies
            // which member was missing.
            var name = copyGrants is null ? "CopyGrants" : null;
            if (name != null) throw new ArgumentNullException(name, "SfViewCopyGrants must not contain null members.");
            return true;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serializer key for this node type; it differs from the one used by
        /// SfViewConstraintProperties.
        /// </summary>
        private const Int64 uniqueKey = 639276724022857377L;
    #pragma warning restore CS0169
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfViewCopyGrants>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfViewCopyGrants node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // One child is written, and CreateObject reads one back in the same position.
                ctx.Write(node.CopyGrants);
            }

            protected override SfViewCopyGrants CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the next read object to SfCopyGrants, so a stored object of another type
                // makes the cast throw InvalidCastException.
                return new SfViewCopyGrants
                (
                    (SfCopyGrants)ctx.Read()
                  , (default(int))
                );
            }
        }
    #pragma warning disable CS0169
        #endregion

    #region Begin Builder Class

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : 
            CompoundBuilder<SfViewCopyGrants>
        {
            /// <summary>
            /// The member slot can hold either a finished child or a nested builder for it;
            /// BuildImpl gives the nested builder priority.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SfCopyGrants> copyGrants;

            /// <summary>
            /// Seeds the member from the origin's child; unlike the constraint-properties builder,
            /// the origin is used only here and not again in BuildImpl.
            /// </summary>
            public Builder(SfViewCopyGrants? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.copyGrants.Value = origin.CopyGrants;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.ViewCopyGrants; }
            }

            public SfCopyGrants CopyGrants
            {
                get { return this.copyGrants.Value; }
                set
                {
                    // Null is rejected at once with ArgumentNullException instead of waiting for
                    // build time; SetValue also receives this builder as its owner.
                    this.copyGrants.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CopyGrants value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a builder of the given node type for the child, going through the shared
            /// GetBuilder helper, which works on the member field by reference.
            /// </summary>
            public TBuilder GetCopyGrantsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfCopyGrants
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SfCopyGrants, TNode, TBuilder>(factory, ref this.copyGrants);

            }

            /// <summary>
            /// Attaches an external builder as the child's source; when BuildImpl runs, its Build
            /// result overrides any stored value.
            /// </summary>
            public void SetCopyGrantsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SfCopyGrants
            {
                this.copyGrants.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own member rather than a copy, and it captures no state.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SfCopyGrants> GetCopyGrantsSlot()
            {
                return CreateMemberProxy<Builder, SfCopyGrants>(this, static (builder) => ref builder.copyGrants);
            }


            /// <summary>
            /// Always emits a new node, even when the builder started from an origin.
            /// </summary>
            protected override SfViewCopyGrants BuildImpl()
            {
                try
                {
                    // Builds the nested builder if there is one, otherwise uses the stored value;
                    // an ArgumentNullException from the emit call is rethrown through
                    // GetMissingMemberException.
                    return SfEmit.Instance.ViewCopyGrants
                    (
                        this.copyGrants.Builder?.Build() ?? this.copyGrants.Value
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion // Builder Class
    }

    #endregion // End SfViewCopyGrants Extension
}
