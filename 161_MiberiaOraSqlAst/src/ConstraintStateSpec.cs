/*
 * Defines two immutable Oracle SQL syntax-tree nodes, an initialization spec and an LLS clause.
 * Each node class pairs validating constructors with a node factory, a serializer and a mutable
 * builder. A builder gathers member values and BuildImpl then either copies its Origin node or
 * asks OraEmit for a fresh one. The serializer writes children in slot order and reads them back
 * in that same order through the non-validating constructor. Error nodes come from the factory's
 * CreateErrorNode overloads and leave every member unset.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node holding a keyword and a condition expression, both required whenever a node is built
    /// through the validating constructors.
    /// </summary>
    public class OraInitSpec
    : OraCompound
    {
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null member throws before
        /// any base constructor executes. The ternary always yields keyword, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInitSpec(OraNullifNoNullifDefaultifKeyword keyword, SqlExpr condition)
        : this(MemberValidation(keyword, condition) ? keyword : null, condition, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraNullifNoNullifDefaultifKeyword keyword, SqlExpr condition)
        {
            // Members are checked in declaration order, so when both are null the exception names
            // "Keyword", not "Condition".
            string parameterName =
                keyword == null ? "Keyword" :
                condition == null ? "Condition" :
                null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName,
                    "OraInitSpec must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one with the
        /// same two node arguments. It assigns members without any null check and is what the
        /// serializer and the validating constructor call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInitSpec(OraNullifNoNullifDefaultifKeyword keyword, SqlExpr condition, int __filler)
        : base(0)
        {
            this.Keyword = keyword;
            Condition = condition;
        }
        
        /// <summary>
        /// Validating variant that also records source location. It hands isError false to the
        /// base, marking the node as a normal parse result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInitSpec(OraNullifNoNullifDefaultifKeyword keyword, SqlExpr condition, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(keyword, condition) ? keyword : null, condition) {}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInitSpec(ref LocationInfo locationInfo, OraNullifNoNullifDefaultifKeyword keyword, SqlExpr condition)
        : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            Condition = condition;
        }
        
        /// <summary>
        /// Lets derived types choose the error flag themselves; members stay null here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInitSpec(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error-node constructor from raw text, used by NodeFactory.CreateErrorNode. Keyword and
        /// Condition remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInitSpec(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location: isError is fixed to true and no members are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInitSpec(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInitSpec(PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Type id for the tree; Builder.TypeId returns the same constant so built and original
        /// nodes agree.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.InitSpec;
            }
        }
        
        /// <summary>
        /// Generic traversal reads children by index: 0 is Keyword, 1 is Condition. This matches
        /// SlotCount and the serializer's write order, and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Keyword);
            if (index == 1)
                return slot.Fill(Condition);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Set once in a constructor; null only on error nodes.
        /// </summary>
        public readonly OraNullifNoNullifDefaultifKeyword Keyword;

        public readonly SqlExpr Condition;

        public const string NodeName = "InitSpec";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key so a serialized stream can tell which node type to rebuild.
        /// </summary>
        const long uniqueKey = 639276723778544699L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraInitSpec, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps this node's current member, so Copy can replace members but never
        /// clear them. Example: Copy(condition: c) yields a node with this.Keyword and c. TrackCopy
        /// then links the new node to the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInitSpec Copy(OraNullifNoNullifDefaultifKeyword keyword = null, SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateInitSpec(
                keyword == null ? this.Keyword : keyword,
                condition ?? Condition);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Rebuilds the node with each child passed through the replacer, so an untouched child
        /// comes back as whatever ctx.Apply returns for it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateInitSpec(
                ctx.Apply(this.Keyword),
                ctx.Apply(Condition));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory
        : Factory<OraInitSpec, Builder>
        {
            protected override OraInitSpec CreateErrorNode(ref LocationInfo location)
            {
                return new OraInitSpec(ref location);
            }
            
            protected override OraInitSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInitSpec(text);
            }
            
            public override Builder CreateBuilder(OraInitSpec node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer
        : CompoundSerializer<OraInitSpec>
        {
            public override long Key
            {
                get
                {
                    return OraInitSpec.uniqueKey;
                }
            }
            
            protected override void WriteChildren(OraInitSpec node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Condition);
            }
            
            /// <summary>
            /// Reads must follow the exact order WriteChildren used, Keyword then Condition. The
            /// filler constructor skips validation here.
            /// </summary>
            protected override OraInitSpec CreateObject(SerializerContext ctx)
            {
                return new OraInitSpec(
                    (OraNullifNoNullifDefaultifKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<OraInitSpec>
        {
            /// <summary>
            /// Starts from an existing node when given one. Keyword lives in a plain field, while
            /// Condition uses a Member wrapper that can hold either a value or a child builder.
            /// </summary>
            public Builder(OraInitSpec origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    condition.Value = origin.Condition;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.InitSpec;
                }
            }
            
            private OraNullifNoNullifDefaultifKeyword keyword;
            
            public OraNullifNoNullifDefaultifKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // A null keyword is refused only when there is no Origin. With an Origin, null
                    // passes through to Copy, which then keeps the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value",
                            "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }
            
            private BaseBuilder.Member<SqlExpr> condition;
            
            public SqlExpr Condition
            {
                get
                {
                    return condition.Value;
                }
                set
                {
                    // Unlike Keyword, Condition rejects null even when an Origin exists.
                    condition.SetValue(value
                    ??
                    throw new System.ArgumentNullException("value",
                        "Condition value can't be null."),
                        this);
                }
            }
            
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the condition member by reference, so the base builder works on this
                // builder's own slot rather than a copy of it.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.condition);
            }
            
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.condition.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns a ref to the condition field, so the proxy reads and writes the
            /// live member.
            /// </summary>
            public MemberProxy<SqlExpr> GetConditionSlot()
            {
                return CreateMemberProxy(
                    this,
                    item => ref item.condition);
            }

            /// <summary>
            /// With an Origin, building goes through Copy, so unset members fall back to the
            /// origin's values. Without one, OraEmit builds a new node, and an
            /// ArgumentNullException there is rewrapped by GetMissingMemberException as a
            /// missing-member error.
            /// </summary>
            protected override OraInitSpec BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.keyword,
                        this.condition.GetValue(),
                        this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.InitSpec(
                        this.keyword,
                        this.condition.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
    
    /// <summary>
    /// Node holding a required LLS keyword and an optional name wrapped in Option, so an absent
    /// name is a valid state.
    /// </summary>
    public class OraLLSClause
    : OraCompound
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLLSClause(OraKeyword lLS, Option<SqlName> name)
        : this(MemberValidation(lLS) ? lLS : null, name, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword lLS)
        {
            // Only the keyword is checked; Name is an Option and may hold no value.
            string parameterName =
                lLS == null ? "LLS" :
                null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName,
                    "OraLLSClause must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Assigns members without validation; used by the validating constructor and the
        /// serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLLSClause(OraKeyword lLS, Option<SqlName> name, int __filler)
        : base(0)
        {
            LLS = lLS;
            Name = name;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLLSClause(OraKeyword lLS, Option<SqlName> name, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lLS) ? lLS : null, name) {}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLLSClause(ref LocationInfo locationInfo, OraKeyword lLS, Option<SqlName> name)
        : base(ref locationInfo, false)
        {
            LLS = lLS;
            Name = name;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLLSClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLLSClause(Sequence<PlainAtom> text)
        : base(text)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLLSClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLLSClause(PlainAtom node)
        : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.LLSClause;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(LLS);
            // The Option fills the slot itself, whether or not it holds a name.
            if (index == 1)
                return Name.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        public readonly OraKeyword LLS;

        public readonly Option<SqlName> Name;

        public const string NodeName = "LLSClause";

        private static NodeFactory factory;

        const long uniqueKey = 639276723778545863L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraLLSClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Only Name can be changed; LLS is always carried over from this node. A null argument
        /// keeps the current Name, while any supplied Option replaces it, with or without a value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraLLSClause Copy(Option<SqlName>? name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateLLSClause(
                LLS,
                name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Both children go through the replacer, unlike Copy, so the keyword can change here too.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLLSClause(
                ctx.Apply(LLS),
                ctx.Apply(Name));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory
        : Factory<OraLLSClause, Builder>
        {
            protected override OraLLSClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraLLSClause(ref location);
            }
            
            protected override OraLLSClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLLSClause(text);
            }
            
            public override Builder CreateBuilder(OraLLSClause node)
            {
                return new Builder(node);
            }
        }
        
        [Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer
        : CompoundSerializer<OraLLSClause>
        {
            public override long Key
            {
                get
                {
                    return OraLLSClause.uniqueKey;
                }
            }
            
            /// <summary>
            /// Name is written by the Option itself, so presence or absence is part of the stream.
            /// Option&lt;SqlName&gt;.Read below must stay second to match.
            /// </summary>
            protected override void WriteChildren(OraLLSClause node, SerializerContext ctx)
            {
                ctx.Write(node.LLS);
                node.Name.Serialize(ctx);
            }
            
            protected override OraLLSClause CreateObject(SerializerContext ctx)
            {
                return new OraLLSClause(
                    (OraKeyword)ctx.Read(),
                    Option<SqlName>.Read(ctx),
                    0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<OraLLSClause>
        {
            /// <summary>
            /// The builder holds no LLS member; the keyword only reaches a built node through
            /// Origin.Copy. Name is seeded only when the origin has one.
            /// </summary>
            public Builder(OraLLSClause origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Name.HasValue)
                    {
                        name.Value = origin.Name.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.LLSClause;
                }
            }
            
            private BaseBuilder.Member<SqlName> name;
            
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // No null check here, since Name is optional.
                    name.SetValue(value,
                        this);
                }
            }
            
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(
                    this,
                    item => ref item.name);
            }

            /// <summary>
            /// With an Origin, a child builder, when set, is built first; otherwise the stored
            /// value is used. The result is always wrapped in a non-null Option, so Copy always
            /// replaces Name. Example: a builder made from a node with a name, then given Name =
            /// null with no child builder, yields Option.New(null). Without an Origin, only the
            /// name and the builder's Comments go to OraEmit.LLSClause.
            /// </summary>
            protected override OraLLSClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        new Option<SqlName>?(Option.New(((IBuilder<SqlName>)this.name.Builder)?.Build() ?? this.name.Value)),
                        this.CopyTrackerToken);
                }
                try
                {
                    // ?. yields null when no child builder was set, and ?? then falls back to the
                    // stored name value.
                    return OraEmit.Instance.LLSClause(
                        ((IBuilder<SqlName>)this.name.Builder)?.Build() ?? this.name.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
