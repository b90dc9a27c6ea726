/*
 * Represents a cursor declaration extended with an optional parameter list, Arguments, as an
 * immutable syntax tree node built on SqlCursorDeclare. Nodes come from the constructors, from the
 * Serializer reading children back, from Copy and Replace through VtEmit, or from Builder, which
 * holds mutable copies of each child and turns them back into a node in BuildImpl. The seven
 * children share one fixed order: Declare, CursorName, CursorProperties, Arguments, For,
 * SetQueryOrName, UpdatabilityClause. GetSlot, WriteChildren, CreateObject and Replace all use
 * that order, so they must change together. Declare and For are keyword-or-nothing members that
 * Builder and Copy expose as nullable flags.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Adds a single member, Arguments, to the inherited cursor declaration; the other six children
    /// are read through the base class properties.
    /// </summary>
    public class VtCursorBoundDeclare : SqlCursorDeclare
    {
        /// <summary>
        /// Matching this attribute, Arguments sits at slot 3 and is serialized fourth, between
        /// CursorProperties and For.
        /// </summary>
        [Compound.After("CursorProperties")]
        public readonly Option<SqlParameterList> Arguments;

        public const string NodeName = "CursorBoundDeclare";

        /// <summary>
        /// Only read by the constructors; the static constructor fills it from
        /// VtLanguageServices.InitToken.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// Cached by the Factory getter on first access.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723730626960L;

        /// <summary>
        /// Delegates to the overload with the extra int, passing 0; the int only gives that
        /// overload a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtCursorBoundDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause) : this(declare, cursorName, cursorProperties, arguments, @for, setQueryOrName, updatabilityClause, 0) { }

        /// <summary>
        /// Reorders the arguments so locationInfo comes first and forwards it by reference to the
        /// location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtCursorBoundDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, ref LocationInfo locationInfo) : this(ref locationInfo, declare, cursorName, cursorProperties, arguments, @for, setQueryOrName, updatabilityClause) { }

        /// <summary>
        /// Passes every inherited child to the base constructor and keeps only Arguments here; the
        /// Serializer's CreateObject also comes through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtCursorBoundDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, int __filler) : base(declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause, 0)
        {
            // The local is never used; the read only touches the static InitToken, which the
            // static constructor has set from VtLanguageServices.InitToken before any instance is
            // made.
            var __dummy = InitToken;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Same as the filler overload, except that the base also receives the source location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtCursorBoundDeclare(ref LocationInfo locationInfo, Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause) : base(ref locationInfo, declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause)
        {
            var __dummy = InitToken;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Error-node overload: no children are passed, so Arguments stays at
        /// default(Option&lt;SqlParameterList&gt;).
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtCursorBoundDeclare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var __dummy = InitToken;
        }

        /// <summary>
        /// Builds a node from a raw token sequence; NodeFactory uses it for error nodes made from
        /// text, and Arguments is left at its default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal VtCursorBoundDeclare(Sequence<PlainAtom> text) : base(text)
        {
            var __dummy = InitToken;
        }

        /// <summary>
        /// Always forwards isError true to the base, so this overload only produces error nodes;
        /// NodeFactory calls it with a location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal VtCursorBoundDeclare(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var __dummy = InitToken;
        }

        /// <summary>
        /// Wraps a single atom; as with the other child-less overloads, Arguments is left at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtCursorBoundDeclare(PlainAtom node) : base(node)
        {
            var __dummy = InitToken;
        }

        /// <summary>
        /// Uses the same VtConstants.CursorBoundDeclare id that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return VtConstants.CursorBoundDeclare;
            }
        }
        /// <summary>
        /// Maps child indexes 0 to 6 onto the children in source order and throws for anything
        /// else; for example, index 3 fills the slot from Arguments and index 4 from For.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Declare.Fill(ref slot);
                case 1:
                    // CursorName is a required node rather than an Option, so the slot is filled
                    // with it directly instead of through Option.Fill.
                    return slot.Fill(this.CursorName);
                case 2:
                    return this.CursorProperties.Fill(ref slot);
                case 3:
                    return this.Arguments.Fill(ref slot);
                case 4:
                    return this.For.Fill(ref slot);
                case 5:
                    return this.SetQueryOrName.Fill(ref slot);
                case 6:
                    return this.UpdatabilityClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; the valid indexes are 0 through 6.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<VtCursorBoundDeclare, Builder> Factory
        {
            get
            {
                return factory == null ? factory = new NodeFactory() : factory;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<VtCursorBoundDeclare, Builder>
        {
            protected override VtCursorBoundDeclare CreateErrorNode(ref LocationInfo location)
            {
                return new VtCursorBoundDeclare(ref location);
            }
            protected override VtCursorBoundDeclare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtCursorBoundDeclare(text);
            }
            public override Builder CreateBuilder(VtCursorBoundDeclare node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtCursorBoundDeclare>
        {
            public override long Key
            {
                get
                {
                    return VtCursorBoundDeclare.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the seven children in slot order; CreateObject reads them back in the same
            /// order, so the two lists must stay aligned.
            /// </summary>
            protected override void WriteChildren(VtCursorBoundDeclare node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Declare.Serialize(ctx);
                // The required CursorName is written as a plain node, not as an Option.
                ctx.Write(node.CursorName);
                node.CursorProperties.Serialize(ctx);
                node.Arguments.Serialize(ctx);
                node.For.Serialize(ctx);
                node.SetQueryOrName.Serialize(ctx);
                node.UpdatabilityClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, casts the second item to
            /// SqlName, and builds the node through the filler constructor with 0.
            /// </summary>
            protected override VtCursorBoundDeclare CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new VtCursorBoundDeclare(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Option<SqlCursorProperties>.Read(ctx),
                    Option<SqlParameterList>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlCursorSetQueryOrName>.Read(ctx),
                    Option<SqlUpdatabilityClause>.Read(ctx),
                    0);
            }
        }
        /// <summary>
        /// Mutable counterpart of the node: each child is held either as a value or as a nested
        /// builder, and BuildImpl turns them back into a node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtCursorBoundDeclare>
        {

            /// <summary>
            /// When started from an existing node, copies each present child; an absent Option
            /// child leaves the matching member unset.
            /// </summary>
            public Builder(VtCursorBoundDeclare origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Declare.HasValue)
                    {
                        // Declare is stored as a flag, so the value assigned here is true; when
                        // the origin has no Declare keyword the flag stays null.
                        this.declare = origin.Declare.HasValue;
                    }
                    this.cursorName.Value = origin.CursorName;
                    if (origin.CursorProperties.HasValue)
                    {
                        this.cursorProperties.Value = origin.CursorProperties.Value;
                    }
                    if (origin.Arguments.HasValue)
                    {
                        this.arguments.Value = origin.Arguments.Value;
                    }
                    if (origin.For.HasValue)
                    {
                        // Same flag scheme as Declare: true only when the origin has a For
                        // keyword, otherwise null.
                        this.@for = origin.For.HasValue;
                    }
                    if (origin.SetQueryOrName.HasValue)
                    {
                        this.setQueryOrName.Value = origin.SetQueryOrName.Value;
                    }
                    if (origin.UpdatabilityClause.HasValue)
                    {
                        this.updatabilityClause.Value = origin.UpdatabilityClause.Value;
                    }
                }
            }



            /// <summary>
            /// When building from an origin, Copy reads this flag: null keeps the origin's Declare,
            /// true asks for the Declare keyword and false drops it.
            /// </summary>
            private bool? declare;
            /// <summary>
            /// Each Member holds either a value or a child builder; for the Option children,
            /// BuildImpl prefers the builder's output when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlName> cursorName;
            private BaseBuilder.Member<SqlCursorProperties> cursorProperties;
            private BaseBuilder.Member<SqlParameterList> arguments;
            private bool? @for;
            private BaseBuilder.Member<SqlCursorSetQueryOrName> setQueryOrName;
            private BaseBuilder.Member<SqlUpdatabilityClause> updatabilityClause;
            public override int TypeId
            {
                get
                {
                    return VtConstants.CursorBoundDeclare;
                }
            }

            public bool? Declare
            {
                get
                {
                    return this.declare;
                }
                set
                {
                    this.declare = value;
                    
                    // The flag is a plain field rather than a Member, so the change is marked here
                    // with SetModified.
                    this.SetModified();
                }
            }

            public SqlName CursorName
            {
                get
                {
                    return this.cursorName.Value;
                }
                set
                {
                    // CursorName is the only property whose setter rejects null; the other
                    // Member-backed setters pass null through to SetValue.
                    this.cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
                }
            }
            /// <summary>
            /// Passes the cursorName member by reference, so the returned child builder is tied to
            /// that member. Unlike the other members, there is no overload that picks a default
            /// factory.
            /// </summary>
            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.cursorName);
            }
            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.cursorName.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the field through a static lambda that returns it by reference, so
            /// reads and writes go to this builder's own cursorName member.
            /// </summary>
            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.cursorName);
            }

            public SqlCursorProperties CursorProperties
            {
                get
                {
                    return this.cursorProperties.Value;
                }
                set
                {
                    this.cursorProperties.SetValue(value, this);
                }
            }
            public TBuilder GetCursorPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.cursorProperties);
            }
            /// <summary>
            /// Convenience overload that uses the default SqlCursorProperties.Factory; the
            /// Arguments, SetQueryOrName and UpdatabilityClause members have the same kind of
            /// overload.
            /// </summary>
            public SqlCursorProperties.Builder GetCursorPropertiesBuilder()
            {
                return this.GetCursorPropertiesBuilder(SqlCursorProperties.Factory);
            }
            public void SetCursorPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorProperties
            {
                this.cursorProperties.SetBuilder(builder, this);
            }
            public MemberProxy<SqlCursorProperties> GetCursorPropertiesSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.cursorProperties);
            }

            public SqlParameterList Arguments
            {
                get
                {
                    return this.arguments.Value;
                }
                set
                {
                    this.arguments.SetValue(value, this);
                }
            }
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.arguments);
            }
            public SqlParameterList.Builder GetArgumentsBuilder()
            {
                return this.GetArgumentsBuilder(SqlParameterList.Factory);
            }
            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
            {
                this.arguments.SetBuilder(builder, this);
            }
            public MemberProxy<SqlParameterList> GetArgumentsSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.arguments);
            }

            public bool? For
            {
                get
                {
                    return this.@for;
                }
                set
                {
                    this.@for = value;
                    
                    // Like Declare, For is a plain flag, so the change is marked here with
                    // SetModified.
                    this.SetModified();
                }
            }

            public SqlCursorSetQueryOrName SetQueryOrName
            {
                get
                {
                    return this.setQueryOrName.Value;
                }
                set
                {
                    this.setQueryOrName.SetValue(value, this);
                }
            }
            public TBuilder GetSetQueryOrNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorSetQueryOrName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.setQueryOrName);
            }
            public SqlCursorSetQueryOrName.Builder GetSetQueryOrNameBuilder()
            {
                return this.GetSetQueryOrNameBuilder(SqlCursorSetQueryOrName.Factory);
            }
            public void SetSetQueryOrNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorSetQueryOrName
            {
                this.setQueryOrName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlCursorSetQueryOrName> GetSetQueryOrNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.setQueryOrName);
            }

            public SqlUpdatabilityClause UpdatabilityClause
            {
                get
                {
                    return this.updatabilityClause.Value;
                }
                set
                {
                    this.updatabilityClause.SetValue(value, this);
                }
            }
            public TBuilder GetUpdatabilityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUpdatabilityClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.updatabilityClause);
            }
            public SqlUpdatabilityClause.Builder GetUpdatabilityClauseBuilder()
            {
                return this.GetUpdatabilityClauseBuilder(SqlUpdatabilityClause.Factory);
            }
            public void SetUpdatabilityClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdatabilityClause
            {
                this.updatabilityClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlUpdatabilityClause> GetUpdatabilityClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.updatabilityClause);
            }
            

            /// <summary>
            /// With an origin, the node is made through Origin.Copy, passing the builder's
            /// CopyTrackerToken. Each Option child is taken from its nested builder when one
            /// exists, otherwise from its stored value.
            /// </summary>
            protected override VtCursorBoundDeclare BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Each Option child is passed as a non-null Option, so Copy replaces all four
                    // of them, while null Declare or For flags keep the origin's keywords.
                    return this.Origin.Copy(
                        this.declare,
                        this.cursorName.GetValue(),
                        Option.New(this.cursorProperties.Builder?.Build() ?? this.cursorProperties.Value),
                        Option.New(this.arguments.Builder?.Build() ?? this.arguments.Value),
                        this.@for,
                        Option.New(this.setQueryOrName.Builder?.Build() ?? this.setQueryOrName.Value),
                        Option.New(this.updatabilityClause.Builder?.Build() ?? this.updatabilityClause.Value), this.CopyTrackerToken);
                }
                // Without an origin the node is made from scratch by VtEmit, with the builder's
                // Comments attached. Any ArgumentNullException from that call is rethrown as the
                // exception GetMissingMemberException builds from it.
                try
                {
                    return VtEmit.Instance.CursorBoundDeclare(this.cursorName.GetValue(),
                        this.declare,
                        this.cursorProperties.Builder?.Build() ?? this.cursorProperties.Value,
                        this.arguments.Builder?.Build() ?? this.arguments.Value,
                        this.@for,
                        this.setQueryOrName.Builder?.Build() ?? this.setQueryOrName.Value,
                        this.updatabilityClause.Builder?.Build() ?? this.updatabilityClause.Value,
                        this.Comments);
                }
                catch (System.ArgumentNullException nullException)
                {
                    throw GetMissingMemberException(nullException);
                }
            }
        }
        /// <summary>
        /// Returns a new node in which only the given children are replaced; each argument left at
        /// its default keeps the current child. For Declare, null keeps this.Declare, true gives
        /// Keyword.Declare and false gives Option.Empty; For works the same way with Keyword.For.
        /// For example, Copy(declare: false) yields the same cursor without its Declare keyword.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public VtCursorBoundDeclare Copy(bool? declare = default, SqlName cursorName = default, Option<SqlCursorProperties>? cursorProperties = default, Option<SqlParameterList>? arguments = default, bool? @for = default, Option<SqlCursorSetQueryOrName>? setQueryOrName = default, Option<SqlUpdatabilityClause>? updatabilityClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = VtEmit.Instance.CreateCursorBoundDeclare(declare != null ? declare == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Declare : Option.Empty : this.Declare, cursorName ?? this.CursorName, cursorProperties ?? this.CursorProperties, arguments ?? this.Arguments, @for != null ? @for == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.For : Option.Empty : this.For, setQueryOrName ?? this.SetQueryOrName, updatabilityClause ?? this.UpdatabilityClause);
            // Registers the new node through TrackCopy, passing the optional token source, which
            // is null by default.
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Builds the replacement node by applying the context to each of the seven children in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateCursorBoundDeclare(ctx.Apply(this.Declare), ctx.Apply(this.CursorName), ctx.Apply(this.CursorProperties), ctx.Apply(this.Arguments), ctx.Apply(this.For), ctx.Apply(this.SetQueryOrName), ctx.Apply(this.UpdatabilityClause));
        }
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return VtLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Explicit static constructor: it runs before the first instance is created or a static
        /// member is used, and copies the shared language-services token.
        /// </summary>
        static VtCursorBoundDeclare()
        {
            InitToken = VtLanguageServices.InitToken;
        }
        /// <summary>
        /// Throws ArgumentNullException naming CursorName when it is null, otherwise returns true;
        /// CursorName is checked because it is the only child that is not an Option.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(SqlName cursorName)
        {
            if (cursorName == null)
            {
                throw new ArgumentNullException("CursorName", "VtCursorBoundDeclare must not contain null members.");
            }
            return true;
        }
    }
}
