/*
 * Models the body of a CREATE TYPE statement as an immutable syntax-tree node with seven optional
 * children: a FORCE keyword, OID, sharing, default-collation and property clauses, a type
 * definition and an option list. Nodes come from the constructors, the error-node factory, the
 * serializer, or the nested Builder, whose BuildImpl either copies an origin node through Copy or
 * asks OraEmit for a fresh one. GetSlot, Replace, Copy, WriteChildren and CreateObject all walk
 * the members in one fixed order, and deserialization depends on that order matching what was
 * written. The fields are readonly, so Copy and Replace return new nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Every child is an Option, so any of the seven clauses may be absent; slot, serializer and
    /// builder code all treat an empty Option as a legal state.
    /// </summary>
    public class OraCreateTypeBody : SqlCreateTypeBaseBody
    {
        /// <summary>
        /// Carries the FORCE keyword token when present; Copy and the Builder expose it only as a
        /// bool, so its presence is all that matters to them.
        /// </summary>
        public readonly Option<OraKeyword> Force;
        public readonly Option<OraCreateTypeOidClause> OidClause;
        public readonly Option<OraPlSharingClause> SharingClause;
        public readonly Option<OraPlDefaultCollationClause> DefaultCollationClause;
        public readonly Option<OraPlPropertyClause> TypeProperty;
        public readonly Option<SqlCreateTypeDefinition> TypeDefinition;
        public readonly Option<SqlCreateTypeOptionList> OptionList;
        /// <summary>
        /// Declared with new so it hides the base class's NodeName constant for this node kind.
        /// </summary>
        public new const string NodeName = "CreateTypeBody";

        /// <summary>
        /// Returns true or throws, and it is called inside the constructor arguments so that it
        /// runs before the target constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private static bool MemberValidation()
        {
            // Stays null here, so the throw below is reached only if a member check assigns the
            // name of a null member to it.
            string invalidMemberName = null;

            if (invalidMemberName != null)
                throw new ArgumentNullException(invalidMemberName, "OraCreateTypeBody must not contain null members.");

            return true;
        }

        /// <summary>
        /// MemberValidation runs first while the arguments are evaluated; because it returns true
        /// or throws, force passes through unchanged, and the trailing 0 selects the overload that
        /// takes the int filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeBody(Option<OraKeyword> force, Option<OraCreateTypeOidClause> oidClause, Option<OraPlSharingClause> sharingClause, Option<OraPlDefaultCollationClause> defaultCollationClause, Option<OraPlPropertyClause> typeProperty, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList) : this(MemberValidation() ? force : default, oidClause, sharingClause, defaultCollationClause, typeProperty, typeDefinition, optionList, 0) { }

        /// <summary>
        /// Same as the overload above, but forwards the source location so the node records where
        /// it came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeBody(Option<OraKeyword> force, Option<OraCreateTypeOidClause> oidClause, Option<OraPlSharingClause> sharingClause, Option<OraPlDefaultCollationClause> defaultCollationClause, Option<OraPlPropertyClause> typeProperty, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? force : default, oidClause, sharingClause, defaultCollationClause, typeProperty, typeDefinition, optionList) { }

        /// <summary>
        /// The unused __filler parameter only tells this overload apart from the others with the
        /// same member list; it calls base(0), so no location is recorded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeBody(Option<OraKeyword> force, Option<OraCreateTypeOidClause> oidClause, Option<OraPlSharingClause> sharingClause, Option<OraPlDefaultCollationClause> defaultCollationClause, Option<OraPlPropertyClause> typeProperty, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList, Int32 __filler)
            :
            base(0)
        {
            // Reading InitToken makes sure the static constructor has copied
            // OraLanguageServices.InitToken, which initializes that class before any node exists.
            var init = InitToken;
            this.Force = force;
            this.OidClause = oidClause;
            this.SharingClause = sharingClause;
            this.DefaultCollationClause = defaultCollationClause;
            this.TypeProperty = typeProperty;
            this.TypeDefinition = typeDefinition;
            this.OptionList = optionList;
        }

        /// <summary>
        /// Same assignments as the filler overload, but the base receives the location and false,
        /// marking the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeBody(ref LocationInfo locationInfo, Option<OraKeyword> force, Option<OraCreateTypeOidClause> oidClause, Option<OraPlSharingClause> sharingClause, Option<OraPlDefaultCollationClause> defaultCollationClause, Option<OraPlPropertyClause> typeProperty, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList)
            :
            base(ref locationInfo, false)
        {
            var init = InitToken;
            this.Force = force;
            this.OidClause = oidClause;
            this.SharingClause = sharingClause;
            this.DefaultCollationClause = defaultCollationClause;
            this.TypeProperty = typeProperty;
            this.TypeDefinition = typeDefinition;
            this.OptionList = optionList;
        }

        /// <summary>
        /// Builds a node with no children, flagged as an error or not by isError; every member
        /// Option keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeBody(ref LocationInfo locationInfo, Boolean isError)
            :
            base(ref locationInfo, isError)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Error-node form made from raw text; the factory uses it when a body cannot be parsed
        /// into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeBody(Sequence<PlainAtom> text)
            :
            base(text)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Passes true for the error flag, so this overload always produces an error node at the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeBody(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Wraps a single atom as the node's content, handing it straight to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeBody(PlainAtom node)
            :
            base(node)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Gives the numeric node-kind id; Builder.TypeId returns the same constant so a builder
        /// and its node agree on the kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.CreateTypeBody;
            }
        }

        /// <summary>
        /// Gives generic tree walkers indexed access to the children; each Fill writes the child,
        /// or its absence, into slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Indices 0 to 6 follow the field declaration order, so a new member needs a new
                // case here and a larger SlotCount.
                case 0: return Force.Fill(ref slot);
                case 1: return OidClause.Fill(ref slot);
                case 2: return SharingClause.Fill(ref slot);
                case 3: return DefaultCollationClause.Fill(ref slot);
                case 4: return TypeProperty.Fill(ref slot);
                case 5: return TypeDefinition.Fill(ref slot);
                case 6: return OptionList.Fill(ref slot);
                // Any index outside 0 to 6 fails, including negative ones.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot, or walkers will step past the last valid
            // index.
            get { return 7; }
        }

        /// <summary>
        /// Entry point for error nodes and builders of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public static Factory<OraCreateTypeBody, Builder> Factory
        {
            // The factory is created on first access and cached in the static field below.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateTypeBody, Builder>
        {
            /// <summary>
            /// Used when the parser needs a placeholder at a location; it takes the constructor
            /// that forces the error flag to true.
            /// </summary>
            protected override OraCreateTypeBody CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateTypeBody(ref location);
            }

            protected override OraCreateTypeBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateTypeBody(text);
            }

            /// <summary>
            /// Returns a builder seeded from node, so edits start from its current members.
            /// </summary>
            public override Builder CreateBuilder(OraCreateTypeBody node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Each nullable argument means "keep the current member" when null. force is a bool
        /// instead of a keyword: true makes a new FORCE keyword, false empties it. For example,
        /// Copy(force: false) on a node holding FORCE returns a node with Force empty and the other
        /// six members taken over from this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateTypeBody Copy(bool? force = null, Option<OraCreateTypeOidClause>? oidClause = null, Option<OraPlSharingClause>? sharingClause = null, Option<OraPlDefaultCollationClause>? defaultCollationClause = null, Option<OraPlPropertyClause>? typeProperty = null, Option<SqlCreateTypeDefinition>? typeDefinition = null, Option<SqlCreateTypeOptionList>? optionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nested conditionals pick, for each member, either the caller's value or this
            // node's field, then build the node through OraEmit.
            var node = OraEmit.Instance.CreateCreateTypeBody((force.HasValue ? ((bool)force ? ((Option<OraKeyword>)(OraKeyword)(Keyword.Force)) : (Option<OraKeyword>)Option.Empty) : Force), (oidClause.HasValue ? ((Option<OraCreateTypeOidClause>)oidClause) : OidClause), (sharingClause.HasValue ? ((Option<OraPlSharingClause>)sharingClause) : SharingClause), (defaultCollationClause.HasValue ? ((Option<OraPlDefaultCollationClause>)defaultCollationClause) : DefaultCollationClause), (typeProperty.HasValue ? ((Option<OraPlPropertyClause>)typeProperty) : TypeProperty), (typeDefinition.HasValue ? ((Option<SqlCreateTypeDefinition>)typeDefinition) : TypeDefinition), (optionList.HasValue ? ((Option<SqlCreateTypeOptionList>)optionList) : OptionList));
            // Links the new node to this one through the tracker token source, so later code can
            // relate a copy to where it came from.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node after running ctx.Apply over every child in slot order, so a
        /// replacement anywhere below shows up in a new parent instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCreateTypeBody(ctx.Apply(this.Force), ctx.Apply(this.OidClause), ctx.Apply(this.SharingClause), ctx.Apply(this.DefaultCollationClause), ctx.Apply(this.TypeProperty), ctx.Apply(this.TypeDefinition), ctx.Apply(this.OptionList));
        }

        /// <summary>
        /// Binds the node to the language services singleton for its dialect.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }
        /// <summary>
        /// Holds the token read by every constructor; it only serves to force static
        /// initialization.
        /// </summary>
        private static readonly Nil InitToken;
        static OraCreateTypeBody()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Serialization identity of this node type; the Serializer returns it as its Key, and
        /// changing it would stop data written earlier from matching this type.
        /// </summary>
        private const long uniqueKey = 639276723779015649L;
        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate so composition
        /// can find it without an explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeBody>
        {
            public override long Key
            {
                get { return OraCreateTypeBody.uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them in the very same
            /// order, because the stream carries no member names.
            /// </summary>
            protected override void WriteChildren(OraCreateTypeBody node, SerializerContext ctx)
            {
                node.Force.Serialize(ctx);
                node.OidClause.Serialize(ctx);
                node.SharingClause.Serialize(ctx);
                node.DefaultCollationClause.Serialize(ctx);
                node.TypeProperty.Serialize(ctx);
                node.TypeDefinition.Serialize(ctx);
                node.OptionList.Serialize(ctx);
            }

            /// <summary>
            /// Reads the seven Options back in write order and uses the filler constructor, which
            /// skips MemberValidation and records no location.
            /// </summary>
            protected override OraCreateTypeBody CreateObject(SerializerContext ctx)
            {
                return new OraCreateTypeBody(Option<OraKeyword>.Read(ctx), Option<OraCreateTypeOidClause>.Read(ctx), Option<OraPlSharingClause>.Read(ctx), Option<OraPlDefaultCollationClause>.Read(ctx), Option<OraPlPropertyClause>.Read(ctx), Option<SqlCreateTypeDefinition>.Read(ctx), Option<SqlCreateTypeOptionList>.Read(ctx), __filler: 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node: members can be set directly or through nested builders,
        /// and BuildImpl turns the state into a new immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraCreateTypeBody>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's members; without one, all
            /// members start empty and Force starts null.
            /// </summary>
            public Builder(OraCreateTypeBody origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    // force becomes true only when the origin holds the keyword; otherwise it
                    // stays null, which later means "keep the origin's Force" in Copy.
                    if (origin.Force.HasValue)
                        force = origin.Force.HasValue;
                    // Only present members are copied in, so an absent clause leaves its Member
                    // empty rather than holding null.
                    if (origin.OidClause.HasValue)
                        oidClause.Value = origin.OidClause.Value;
                    if (origin.SharingClause.HasValue)
                        sharingClause.Value = origin.SharingClause.Value;
                    if (origin.DefaultCollationClause.HasValue)
                        defaultCollationClause.Value = origin.DefaultCollationClause.Value;
                    if (origin.TypeProperty.HasValue)
                        typeProperty.Value = origin.TypeProperty.Value;
                    if (origin.TypeDefinition.HasValue)
                        typeDefinition.Value = origin.TypeDefinition.Value;
                    if (origin.OptionList.HasValue)
                        optionList.Value = origin.OptionList.Value;
                }
            }

            public override int TypeId { get { return OraConstants.CreateTypeBody; } }

            /// <summary>
            /// Three-state flag: null keeps whatever Force the origin had, true adds the keyword,
            /// false removes it.
            /// </summary>
            private bool? force;
            /// <summary>
            /// Each Member field can hold either a finished child node or a nested builder for one;
            /// BuildImpl prefers the builder.
            /// </summary>
            private Member<OraCreateTypeOidClause> oidClause;
            private Member<OraPlSharingClause> sharingClause;
            private Member<OraPlDefaultCollationClause> defaultCollationClause;
            private Member<OraPlPropertyClause> typeProperty;
            private Member<SqlCreateTypeDefinition> typeDefinition;
            private Member<SqlCreateTypeOptionList> optionList;
            /// <summary>
            /// Unlike the other members, this one is a plain field, so the setter must call
            /// SetModified itself to mark the builder changed.
            /// </summary>
            public bool? Force
            {
                get
                {
                    return force;
                }
                set
                {
                    force = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Reads and writes the stored child node; a nested builder attached for this member is
            /// used instead at build time.
            /// </summary>
            public OraCreateTypeOidClause OidClause
            {
                get
                {
                    return oidClause.Value;
                }
                set
                {
                    oidClause.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the OID clause made by factory, stored in the member by
            /// reference so the same builder comes back on later calls and is built in BuildImpl.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
            [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
            public TBuilder GetOidClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCreateTypeOidClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref oidClause);
            }

            /// <summary>
            /// Attaches an existing builder for the member; its Build result replaces any stored
            /// value when this builder is built.
            /// </summary>
            public void SetOidClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCreateTypeOidClause
            {
                oidClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the private field directly
            /// instead of a copy of it.
            /// </summary>
            public MemberProxy<OraCreateTypeOidClause> GetOidClauseSlot()
            {
                return CreateMemberProxy(this, (OraCreateTypeBody.Builder builder) => ref builder.oidClause);
            }

            public OraPlSharingClause SharingClause
            {
                get
                {
                    return sharingClause.Value;
                }
                set
                {
                    sharingClause.SetValue(value, this);
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
            [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
            public TBuilder GetSharingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlSharingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref sharingClause);
            }

            public void SetSharingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlSharingClause
            {
                sharingClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlSharingClause> GetSharingClauseSlot()
            {
                return CreateMemberProxy(this, (OraCreateTypeBody.Builder builder) => ref builder.sharingClause);
            }

            public OraPlDefaultCollationClause DefaultCollationClause
            {
                get
                {
                    return defaultCollationClause.Value;
                }
                set
                {
                    defaultCollationClause.SetValue(value, this);
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
            [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
            public TBuilder GetDefaultCollationClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlDefaultCollationClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref defaultCollationClause);
            }

            public void SetDefaultCollationClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlDefaultCollationClause
            {
                defaultCollationClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlDefaultCollationClause> GetDefaultCollationClauseSlot()
            {
                return CreateMemberProxy(this, (OraCreateTypeBody.Builder builder) => ref builder.defaultCollationClause);
            }

            public OraPlPropertyClause TypeProperty
            {
                get
                {
                    return typeProperty.Value;
                }
                set
                {
                    typeProperty.SetValue(value, this);
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
            [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
            public TBuilder GetTypePropertyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlPropertyClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref typeProperty);
            }

            public void SetTypePropertyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlPropertyClause
            {
                typeProperty.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlPropertyClause> GetTypePropertySlot()
            {
                return CreateMemberProxy(this, (OraCreateTypeBody.Builder builder) => ref builder.typeProperty);
            }

            public SqlCreateTypeDefinition TypeDefinition
            {
                get
                {
                    return typeDefinition.Value;
                }
                set
                {
                    typeDefinition.SetValue(value, this);
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
            [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
            public TBuilder GetTypeDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref typeDefinition);
            }

            public void SetTypeDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeDefinition
            {
                typeDefinition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCreateTypeDefinition> GetTypeDefinitionSlot()
            {
                return CreateMemberProxy(this, (OraCreateTypeBody.Builder builder) => ref builder.typeDefinition);
            }

            public SqlCreateTypeOptionList OptionList
            {
                get
                {
                    return optionList.Value;
                }
                set
                {
                    optionList.SetValue(value, this);
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
            [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
            public TBuilder GetOptionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeOptionList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref optionList);
            }

            /// <summary>
            /// Convenience overload that uses the option list's own factory; only this member has
            /// such a shortcut.
            /// </summary>
            public SqlCreateTypeOptionList.Builder GetOptionListBuilder()
            {
                return GetOptionListBuilder(SqlCreateTypeOptionList.Factory);
            }

            public void SetOptionListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeOptionList
            {
                optionList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCreateTypeOptionList> GetOptionListSlot()
            {
                return CreateMemberProxy(this, (OraCreateTypeBody.Builder builder) => ref builder.optionList);
            }

            /// <summary>
            /// Resolves each member by building its nested builder if one is set, falling back to
            /// the stored value when there is no builder or Build returns null.
            /// </summary>
            protected override OraCreateTypeBody BuildImpl()
            {
                // With an origin, every member is passed to Copy wrapped in a non-null Option?, so
                // the builder's state overrides each of the origin's members; only force can be
                // null and so keep the origin's Force.
                if ((Object)this.Origin != null)
                {
                    // Passing CopyTrackerToken makes the built node trackable as a copy of the
                    // origin.
                    return this.Origin.Copy(force, new Option<OraCreateTypeOidClause>?(Option.New<OraCreateTypeOidClause>(((IBuilder<OraCreateTypeOidClause>)oidClause.Builder)?.Build() ?? oidClause.Value)), new Option<OraPlSharingClause>?(Option.New<OraPlSharingClause>(((IBuilder<OraPlSharingClause>)sharingClause.Builder)?.Build() ?? sharingClause.Value)), new Option<OraPlDefaultCollationClause>?(Option.New<OraPlDefaultCollationClause>(((IBuilder<OraPlDefaultCollationClause>)defaultCollationClause.Builder)?.Build() ?? defaultCollationClause.Value)), new Option<OraPlPropertyClause>?(Option.New<OraPlPropertyClause>(((IBuilder<OraPlPropertyClause>)typeProperty.Builder)?.Build() ?? typeProperty.Value)), new Option<SqlCreateTypeDefinition>?(Option.New<SqlCreateTypeDefinition>(((IBuilder<SqlCreateTypeDefinition>)typeDefinition.Builder)?.Build() ?? typeDefinition.Value)), new Option<SqlCreateTypeOptionList>?(Option.New<SqlCreateTypeOptionList>(((IBuilder<SqlCreateTypeOptionList>)optionList.Builder)?.Build() ?? optionList.Value)), this.CopyTrackerToken);
                }

                // Without an origin, the node is created from scratch and carries over the
                // comments gathered on the builder.
                try
                {
                    return OraEmit.Instance.CreateTypeBody(force, ((IBuilder<OraCreateTypeOidClause>)oidClause.Builder)?.Build() ?? oidClause.Value, ((IBuilder<OraPlSharingClause>)sharingClause.Builder)?.Build() ?? sharingClause.Value, ((IBuilder<OraPlDefaultCollationClause>)defaultCollationClause.Builder)?.Build() ?? defaultCollationClause.Value, ((IBuilder<OraPlPropertyClause>)typeProperty.Builder)?.Build() ?? typeProperty.Value, ((IBuilder<SqlCreateTypeDefinition>)typeDefinition.Builder)?.Build() ?? typeDefinition.Value, ((IBuilder<SqlCreateTypeOptionList>)optionList.Builder)?.Build() ?? optionList.Value, base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Turns an ArgumentNullException from node creation into the exception that
                    // GetMissingMemberException makes, which reports the missing member.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
