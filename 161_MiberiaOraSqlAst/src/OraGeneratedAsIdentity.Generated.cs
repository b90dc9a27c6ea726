/*
 * Defines an immutable syntax-tree node that extends SqlGeneratedAsIdentity with one optional
 * member, IdentitySequence. It is laid out as four slots: the two keywords Aas and Identity,
 * followed by the optional CommonSequence and IdentitySequence. A static constructor caches
 * OraLanguageServices.InitToken, and every instance constructor reads that cached value. Copy and
 * Replace rebuild the node through OraEmit.Instance. The nested Serializer writes and reads the
 * four members in slot order. The nested Builder tracks only the two optional members and either
 * copies its Origin or calls the emitter.
 */
namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable CS1591
#pragma warning disable CS1574
#pragma warning disable CS8019
#nullable enable
    using global::System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using global::Miberia.AnsiSql.AST;

    /// <summary>
    /// Aas, Identity and CommonSequence are stored by the base class; this type adds only
    /// IdentitySequence and the Oracle language services.
    /// </summary>
    public class OraGeneratedAsIdentity : SqlGeneratedAsIdentity
    {
        /// <summary>
        /// Option-typed, so this member may be absent; GetSlot, Serializer and Builder all go
        /// through the Option rather than reading a node directly.
        /// </summary>
        public readonly Option<OraIdentitySequenceOptions> IdentitySequence;
        public const string NodeName = "GeneratedAsIdentity";

        /// <summary>
        /// Each instance constructor reads this field into a discard. As a result the static
        /// constructor, which copies OraLanguageServices.InitToken, has run before any node of this
        /// type exists.
        /// </summary>
        private static readonly Nil InitToken;

        static OraGeneratedAsIdentity()
        {
            InitToken = OraLanguageServices.InitToken;
        }



        /// <summary>
        /// Only the two keywords are checked here; the two Option arguments are passed on without
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraGeneratedAsIdentity(SqlKeyword aas, SqlKeyword identity, Option<SqlCommonSequenceGeneratorOptions> commonSequence, Option<OraIdentitySequenceOptions> identitySequence) :
                this(MemberValidation(aas, identity) ? aas : default, identity, commonSequence, identitySequence, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlKeyword identity)
        {
            // The first null keyword wins; if both are null, the reported parameter is "Aas".
            var __paramName = (aas is null ? "Aas" : identity is null ? "Identity" : null);
            if (__paramName != null) 
                throw new ArgumentNullException(__paramName, "OraGeneratedAsIdentity must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter selects the unvalidated overload, also used by
        /// Serializer.CreateObject. The first three members go to the base constructor, and only
        /// IdentitySequence is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGeneratedAsIdentity(SqlKeyword aas, SqlKeyword identity, Option<SqlCommonSequenceGeneratorOptions> commonSequence, Option<OraIdentitySequenceOptions> identitySequence, int __filler) : base(aas, identity, commonSequence, 0)
        {
            _ = InitToken;
            IdentitySequence = identitySequence;
        }


        [ExcludeFromCodeCoverage]
        internal OraGeneratedAsIdentity(SqlKeyword aas, SqlKeyword identity, Option<SqlCommonSequenceGeneratorOptions> commonSequence, Option<OraIdentitySequenceOptions> identitySequence, ref LocationInfo locationInfo) :
                this(ref locationInfo, 
                        MemberValidation(aas, identity) ? aas : default, 
                        identity, commonSequence, identitySequence)
        {
        }

        /// <summary>
        /// Location-carrying counterpart: the base constructor receives the location and the three
        /// shared members, and this class stores IdentitySequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGeneratedAsIdentity(ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword identity, Option<SqlCommonSequenceGeneratorOptions> commonSequence, Option<OraIdentitySequenceOptions> identitySequence) : base(ref locationInfo, aas, identity, commonSequence)
        {
            _ = InitToken;
            IdentitySequence = identitySequence;
        }

        /// <summary>
        /// Error-node path: IdentitySequence is left at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGeneratedAsIdentity(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to create error nodes from raw text atoms; IdentitySequence is not
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraGeneratedAsIdentity(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraGeneratedAsIdentity(ref LocationInfo locationInfo) : this(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// For Monads, use the Option Constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraGeneratedAsIdentity(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.GeneratedAsIdentity;

        /// <summary>
        /// Slots 0 and 1 are the keyword tokens; slots 2 and 3 delegate to each Option's own Fill,
        /// so an absent option is handled by the Option type rather than by slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Aas);
                case 1:
                    return slot.Fill(Identity);
                case 2:
                    {
                        var value = CommonSequence;
                        return value.Fill(ref slot);
                    }
                case 3:
                    return IdentitySequence.Fill(ref slot);
                default:
                    // Any index outside 0..3 throws, matching SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases in GetSlot and the members written by Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// OraGeneratedAsIdentity Type parameterless Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraGeneratedAsIdentity, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Lets callers holding only the shared Factory create error nodes or a Builder seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraGeneratedAsIdentity, Builder>
        {
            /// <summary>
            /// Used to create an error node when parsing
            /// </summary>
            protected override OraGeneratedAsIdentity CreateErrorNode(ref LocationInfo location)
            {
                return new OraGeneratedAsIdentity(ref location);
            }

            /// <summary>
            /// Used to create an error node when parsing
            /// </summary>
            protected override OraGeneratedAsIdentity CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraGeneratedAsIdentity(text);
            }

            /// <summary>
            /// Used to create a builder from a node.
            /// </summary>
            /// <param name="node">Node to add to the builder</param>
            public override Builder CreateBuilder(OraGeneratedAsIdentity node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Creates a new version of this node. Note: Nodes are considered immutable so if the paramaters are not different return the same node
        /// </summary>
        /// <param name="commonSequence">Optional New value for CommonSequence</param>
        /// <param name="identitySequence">Optional New value for IdentitySequence</param>
        [ExcludeFromCodeCoverage]
        public OraGeneratedAsIdentity Copy(
                    Option<SqlCommonSequenceGeneratorOptions>? commonSequence = null,
                    Option<OraIdentitySequenceOptions>? identitySequence = null,
                    ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument keeps the current option, but a non-null Option replaces it even
            // when empty, so passing an absent Option clears the member. Aas and Identity are
            // always carried over.
            var __node = OraEmit.Instance.CreateGeneratedAsIdentity(Aas, Identity, commonSequence ?? CommonSequence, identitySequence ?? IdentitySequence);
            TrackCopy(__node, trackerTokenSource);
            return __node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four members pass through the replacer context, including the keywords that Copy
            // cannot change.
            return OraEmit.Instance.CreateGeneratedAsIdentity(ctx.Apply(Aas), ctx.Apply(Identity), ctx.Apply(CommonSequence), ctx.Apply(IdentitySequence));
        }

        /// <summary>
        /// Overrides the base services so this node reports the Oracle language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Exposed as Serializer.Key to identify this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723778641564;

        /// <summary>
        /// Published as an ISerializerDelegate through the Export attribute so composition can find
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraGeneratedAsIdentity>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Keywords are written as plain values and options through their own Serialize; the
            /// order must equal the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraGeneratedAsIdentity node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.Identity);
                {
                    var value = node.CommonSequence;
                    value.Serialize(ctx);
                }
                node.IdentitySequence.Serialize(ctx);
            }

            protected override OraGeneratedAsIdentity CreateObject(SerializerContext ctx)
            {
                // Arguments evaluate left to right, so the keyword reads and the two Option.Read
                // calls consume the stream in write order; the filler overload skips the null
                // check.
                return new OraGeneratedAsIdentity((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlCommonSequenceGeneratorOptions>.Read(ctx), Option<OraIdentitySequenceOptions>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraGeneratedAsIdentity>
        {
            /// <summary>
            /// Only options that hold a value are copied into the builder; absent ones leave the
            /// member unset, and the keywords are never held here.
            /// </summary>
            public Builder(OraGeneratedAsIdentity? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    {
                        var value = origin.CommonSequence;
                        if (value.HasValue)
                        {
                            commonSequence.Value = value.Value;
                        }
                    }
                    if (origin.IdentitySequence.HasValue)
                    {
                        identitySequence.Value = origin.IdentitySequence.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.GeneratedAsIdentity;

            /// <summary>
            /// The Option{SqlCommonSequenceGeneratorOptions} CommonSequence is an optional member. 
            /// To get this member use CommonSequence.
            /// To obtain the node builder use GetCommonSequenceBuilder
            /// To obtain a node builder proxy that can replace the slot use GetCommonSequenceSlot
            /// </summary>
            public SqlCommonSequenceGeneratorOptions CommonSequence
            {
                get => commonSequence.Value;
                // Unlike a required member, the setter does not reject null, since this member is
                // optional.
                set => commonSequence.SetValue(value, this);
            }
            private BaseBuilder.Member<SqlCommonSequenceGeneratorOptions> commonSequence;

            /// <summary>
            /// Returns the node builder for SqlCommonSequenceGeneratorOptions
            /// </summary>
            public TBuilder GetCommonSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlCommonSequenceGeneratorOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlCommonSequenceGeneratorOptions, TNode, TBuilder>(factory, ref commonSequence);
            }

            /// <summary>
            /// Convenience overload that uses the default SqlCommonSequenceGeneratorOptions factory
            /// and builder types.
            /// </summary>
            public SqlCommonSequenceGeneratorOptions.Builder GetCommonSequenceBuilder()
            {
                return GetCommonSequenceBuilder<SqlCommonSequenceGeneratorOptions, SqlCommonSequenceGeneratorOptions.Builder>(SqlCommonSequenceGeneratorOptions.Factory);
            }

            /// <summary>
            /// Sets the CommonSequence Builder as the value for this builder.
            /// </summary>
            public void SetCommonSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlCommonSequenceGeneratorOptions
            {
                commonSequence.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the MemberProxy yields the SqlCommonSequenceGeneratorOptions of this OraGeneratedAsIdentity.
            /// </summary>
            public MemberProxy<SqlCommonSequenceGeneratorOptions> GetCommonSequenceSlot()
            {
                return CreateMemberProxy<Builder, SqlCommonSequenceGeneratorOptions>(this, static node => ref node.commonSequence);
            }

            /// <summary>
            /// The Option{OraIdentitySequenceOptions} IdentitySequence is an optional member. 
            /// To get this member use IdentitySequence.
            /// </summary>
            public OraIdentitySequenceOptions IdentitySequence
            {
                get => identitySequence.Value;
                set => identitySequence.SetValue(value, this);
            }
            private BaseBuilder.Member<OraIdentitySequenceOptions> identitySequence;

            /// <summary>
            /// Returns the node builder for OraIdentitySequenceOptions
            /// </summary>
            public TBuilder GetIdentitySequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : OraIdentitySequenceOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraIdentitySequenceOptions, TNode, TBuilder>(factory, ref identitySequence);
            }

            /// <summary>
            /// Convenience overload that uses OraIdentitySequenceOptions.Factory and its Builder
            /// type.
            /// </summary>
            public OraIdentitySequenceOptions.Builder GetIdentitySequenceBuilder()
            {
                return GetIdentitySequenceBuilder<OraIdentitySequenceOptions, OraIdentitySequenceOptions.Builder>(OraIdentitySequenceOptions.Factory);
            }

            /// <summary>
            /// Sets the IdentitySequence Builder as the value for this builder.
            /// </summary>
            public void SetIdentitySequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : OraIdentitySequenceOptions
            {
                identitySequence.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the MemberProxy yields the OraIdentitySequenceOptions of this OraGeneratedAsIdentity.
            /// </summary>
            public MemberProxy<OraIdentitySequenceOptions> GetIdentitySequenceSlot()
            {
                // The static lambda returns the field by reference so the proxy can replace the
                // builder's identitySequence member in place.
                return CreateMemberProxy<Builder, OraIdentitySequenceOptions>(this, static node => ref node.identitySequence);
            }

            /// <summary>
            /// For each option, a nested builder, if one was set, takes precedence over a stored
            /// value.
            /// </summary>
            protected override OraGeneratedAsIdentity BuildImpl()
            {
                if (Origin is not null)
                {
                    // Both options are always passed as non-null Options, so Copy never falls back
                    // to the origin's own values. The builder state, seeded from the origin in the
                    // constructor, decides both members.
                    return Origin.Copy(Option.New<SqlCommonSequenceGeneratorOptions>(commonSequence.Builder?.Build() ?? commonSequence.Value), Option.New<OraIdentitySequenceOptions>(identitySequence.Builder?.Build() ?? identitySequence.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an Origin, the emitter receives the two option values and the
                    // collected Comments; the keyword tokens are not supplied by the builder.
                    return OraEmit.Instance.GeneratedAsIdentity(commonSequence.Builder?.Build() ?? commonSequence.Value, identitySequence.Builder?.Build() ?? identitySequence.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building is reported as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
