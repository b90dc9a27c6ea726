namespace Miberia.DB2.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using AnsiSql = Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents the BNF element:
    ///     Expr [IS] [NOT] OF DYNAMIC TYPE TypeList
    ///     .
    /// <see href="Db2OfDynamicType.cs"/>
    /// </summary>
    public class Db2OfDynamicType : AnsiSql.SqlExpr, IDb2Ast
    {
        
        /// <summary>
        /// Slots 0 to 6 follow this field order, and the serializer writes and reads in the same
        /// order, so reordering fields means changing GetSlot, WriteChildren and CreateObject
        /// together.
        /// </summary>
        public readonly AnsiSql.SqlExpr Expr;
        public readonly Option<AnsiSql.SqlKeyword> Is;
        public readonly Option<AnsiSql.SqlKeyword> Not;
        public readonly AnsiSql.SqlKeyword Of;
        public readonly AnsiSql.SqlKeyword Dynamic;
        public readonly AnsiSql.SqlKeyword Type;
        public readonly AnsiSql.SqlTypeList TypeList;
        /// <summary>
        /// This constant contains the string representation of this element.
        /// </summary>
        public const string NodeName = "OfDynamicType";
        /// <summary>
        /// Every constructor reads this token so that building a node always goes through the
        /// static constructor, which copies it from Db2LanguageServices first.
        /// </summary>
        private static readonly Nil InitToken;

        static Db2OfDynamicType()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// This predicate ranks at comparison precedence when it is nested inside other
        /// expressions.
        /// </summary>
        protected override AnsiSql.Precedence Precedence => AnsiSql.Precedence.RelationalAndTypeTesting;

        /// <summary>
        /// Creates a new abstract representation. See the Factory class for high level instance creation.
        /// <see cref="Factory"/>
        /// </summary>
        /// <remarks>
        /// This constructor initializes all node members, recomputing the hash code and sizes.
        /// Use WithError to clone the node with a common error state, or use a specific factory for more power.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        internal Db2OfDynamicType(AnsiSql.SqlExpr expr, Option<AnsiSql.SqlKeyword> @is, Option<AnsiSql.SqlKeyword> @not, AnsiSql.SqlKeyword of, AnsiSql.SqlKeyword @dynamic, AnsiSql.SqlKeyword type, AnsiSql.SqlTypeList typeList)
            : this(MemberValidation(expr, of, @dynamic, type, typeList) ? expr : null, @is, @not, of, @dynamic, type, typeList, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor's argument list, so it throws before the chained constructor
        /// assigns anything. It never returns false, so the ternary that calls it always passes
        /// expr through. The Option members Is and Not are not checked.
        /// </summary>
        private static bool MemberValidation(AnsiSql.SqlExpr expr, AnsiSql.SqlKeyword of, AnsiSql.SqlKeyword @dynamic, AnsiSql.SqlKeyword type, AnsiSql.SqlTypeList typeList)
        {
            string invalidMember = null;
            // The branches are ordered, so only the first null member is named in the exception.
            if (expr == null) invalidMember = "Expr"; // Do not localize
            else if (of == null) invalidMember = "Of"; // Do not localize
            else if (@dynamic == null) invalidMember = "Dynamic"; // Do not localize
            else if (type == null) invalidMember = "Type"; // Do not localize
            else if (typeList == null) invalidMember = "TypeList"; // Do not localize

            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "Db2OfDynamicType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor initializes all node members, recomputing the hash code and sizes.
        /// Use WithError to clone the node with a common error state, or use a specific factory for more power.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        protected Db2OfDynamicType(AnsiSql.SqlExpr expr, Option<AnsiSql.SqlKeyword> @is, Option<AnsiSql.SqlKeyword> @not, AnsiSql.SqlKeyword of, AnsiSql.SqlKeyword @dynamic, AnsiSql.SqlKeyword type, AnsiSql.SqlTypeList typeList, int __filler)
            : base(0)
        {
            // This discard is the read that triggers the static constructor.
            _ = InitToken; // Force language service initialization
            this.Expr = expr;
            this.Is = @is;
            this.Not = @not;
            this.Of = of;
            this.Dynamic = @dynamic;
            this.Type = type;
            this.TypeList = typeList;
        }

        /// <summary>
        /// Creates a new specific abstract representation. See the Factory class for high level instance creation.
        /// <see cref="Factory"/>
        /// </summary>
        /// <remarks>
        /// This constructor initializes all node members, recomputing the hash code and sizes.
        /// Use WithError to clone the node with a common error state, or use a specific factory for more power.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        internal Db2OfDynamicType(AnsiSql.SqlExpr expr, Option<AnsiSql.SqlKeyword> @is, Option<AnsiSql.SqlKeyword> @not, AnsiSql.SqlKeyword of, AnsiSql.SqlKeyword @dynamic, AnsiSql.SqlKeyword type, AnsiSql.SqlTypeList typeList, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(expr, of, @dynamic, type, typeList) ? expr : null, @is, @not, of, @dynamic, type, typeList)
        {
        }

        /// <summary>
        /// Creates a new specific abstract representation. See the Factory class for high level instance creation.
        /// <see cref="Factory"/>.
        /// </summary>
        /// <remarks>
        /// This constructor initializes all node members, recomputing the hash code and sizes.<br/>
        /// Use WithError to clone the node with a common error state,
        /// or use a specific factory for more power.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        protected Db2OfDynamicType(ref LocationInfo locationInfo, AnsiSql.SqlExpr expr, Option<AnsiSql.SqlKeyword> @is, Option<AnsiSql.SqlKeyword> @not, AnsiSql.SqlKeyword of, AnsiSql.SqlKeyword @dynamic, AnsiSql.SqlKeyword type, AnsiSql.SqlTypeList typeList)
            : base(ref locationInfo, false)
        { // IsError is always set to false.
            // Members are assigned without checks here. Callers must have run MemberValidation
            // first.
            _ = InitToken; // Force language service initialization
            this.Expr = expr;
            this.Is = @is;
            this.Not = @not;
            this.Of = of;
            this.Dynamic = @dynamic;
            this.Type = type;
            this.TypeList = typeList;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        protected Db2OfDynamicType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Error and text-based nodes leave every member field null.
            _ = InitToken; // Force language service initialization
        }

        /// <summary>
        /// Creates a new instance of a <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        protected internal Db2OfDynamicType(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken; // Force language service initialization
        }

        /// <summary>
        /// Creates a new instance of a <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        protected internal Db2OfDynamicType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken; // Force language service initialization
        }
        
        /// <summary>
        /// Create a new node out of Comments and an Atom.
        /// </summary>
        protected Db2OfDynamicType(PlainAtom node) : base(node)
        {
            _ = InitToken; // Force language service initialization
        }

        protected override int AstType => Db2Constants.OfDynamicType;

        /// <summary>
        /// Option slots fill through the Option itself, so an absent IS or NOT still takes its
        /// index and later indices never shift.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Expr);
                case 1: return this.Is.Fill(ref slot);
                case 2: return this.Not.Fill(ref slot);
                case 3: return slot.Fill(this.Of);
                case 4: return slot.Fill(this.Dynamic);
                case 5: return slot.Fill(this.Type);
                case 6: return slot.Fill(this.TypeList);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        protected override int SlotCount => 7;


        /// <summary>
        /// Provides a high level instance factory for the <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Provides a high level instance factory for the <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        public static Factory<Db2OfDynamicType, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Copy
        /// <summary>
        /// Returns a copy of this instance, replacing specified members.
        /// </summary>
        /// <remarks>
        /// You cannot replace Option members.
        /// Override this method to provide language based members access,
        /// providing strongly typed parameters.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any specified node is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when any specified node is not allowed by the parent node type.
        /// </exception>
        public Db2OfDynamicType Copy(AnsiSql.SqlExpr expr = null, bool? @is = default, bool? @not = default, AnsiSql.SqlTypeList typeList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Is and Not are tri-state. Null keeps this node's value, true inserts the shared
            // keyword (for example AnsiSql.Db.Is), and false drops it. Of, Dynamic and Type are
            // always carried over unchanged.
            var result = Db2Emit.Instance.CreateOfDynamicType(expr ?? this.Expr, @is.HasValue ? @is.Value ? (Option<AnsiSql.SqlKeyword>)(AnsiSql.SqlKeyword)AnsiSql.Keyword.Is : default : this.Is, @not.HasValue ? @not.Value ? (Option<AnsiSql.SqlKeyword>)(AnsiSql.SqlKeyword)AnsiSql.Keyword.Not : default : this.Not, this.Of, this.Dynamic, this.Type, typeList ?? this.TypeList);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        /// <summary>
        /// Internal replace implementation.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including the Option members and the fixed keywords, is passed through
            // the replacer, unlike Copy, which keeps the keywords as they are.
            var result = Db2Emit.Instance.CreateOfDynamicType(ctx.Apply(this.Expr), ctx.Apply(this.Is), ctx.Apply(this.Not), ctx.Apply(this.Of), ctx.Apply(this.Dynamic), ctx.Apply(this.Type), ctx.Apply(this.TypeList));
            return result;
        }

        public override LanguageServices Services => Db2LanguageServices.Instance;


        /// <summary>
        /// This nested type is the concrete node factory class for the <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        private class NodeFactory : Factory<Db2OfDynamicType, Builder>
        {
            protected override Db2OfDynamicType CreateErrorNode(ref LocationInfo location)
            {
                // Produces an error node with every member null.
                return new Db2OfDynamicType(ref location);
            }

            protected override Db2OfDynamicType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2OfDynamicType(text);
            }

            public override Builder CreateBuilder(Db2OfDynamicType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// This nested type contains the compound node serializer.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2OfDynamicType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2OfDynamicType node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Expr, Is, Not, Of,
                // Dynamic, Type, TypeList.
                ctx.Write(node.Expr);
                node.Is.Serialize(ctx);
                node.Not.Serialize(ctx);
                ctx.Write(node.Of);
                ctx.Write(node.Dynamic);
                ctx.Write(node.Type);
                ctx.Write(node.TypeList);
            }

            protected override Db2OfDynamicType CreateObject(SerializerContext ctx)
            {
                // The constructor with the trailing 0 skips MemberValidation, so null members read
                // from the stream are not rejected here.
                return new Db2OfDynamicType((AnsiSql.SqlExpr)ctx.Read(), Option<AnsiSql.SqlKeyword>.Read(ctx), Option<AnsiSql.SqlKeyword>.Read(ctx), (AnsiSql.SqlKeyword)ctx.Read(), (AnsiSql.SqlKeyword)ctx.Read(), (AnsiSql.SqlKeyword)ctx.Read(), (AnsiSql.SqlTypeList)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The serializer's Key returns this value.
        /// </summary>
        private const long uniqueKey = 639276723740555775L;


        /// <summary>
        /// This nested type is the concrete builder class for the <see cref="Db2OfDynamicType"/> node.
        /// </summary>
        public class Builder : CompoundBuilder<Db2OfDynamicType>
        {
            /// <summary>
            /// The builder records only member values and leaves the keyword nodes alone. Of,
            /// Dynamic and Type come back from Origin through Copy.
            /// </summary>
            public Builder(Db2OfDynamicType origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                    // When Is is absent, the flag stays null. Copy treats null as keeping the
                    // origin's value, which is also absent, so the result is the same.
                    if ((origin.Is).HasValue)
                    {
                        this.@is = (origin.Is).HasValue;
                    }

                    if ((origin.Not).HasValue)
                    {
                        this.@not = (origin.Not).HasValue;
                    }

                    this.typeList.Value = origin.TypeList;
                }
            }

            public override int TypeId => Db2Constants.OfDynamicType;

            private BaseBuilder.Member<AnsiSql.SqlExpr> expr;

            public AnsiSql.SqlExpr Expr
            {
                get => this.expr.Value;
                // Null is rejected when it is assigned, so a missing Expr shows up only at Build
                // time when it was never set.
                set => this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<AnsiSql.SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.expr);
            }

            private bool? @is;

            public bool? Is
            {
                get => this.@is;
                // Null means the same as not set, and Copy then keeps the origin's keyword.
                set { this.@is = value; this.SetModified(); }
            }

            private bool? @not;

            public bool? Not
            {
                get => this.@not;
                set { this.@not = value; this.SetModified(); }
            }

            private BaseBuilder.Member<AnsiSql.SqlTypeList> typeList;

            public AnsiSql.SqlTypeList TypeList
            {
                get => this.typeList.Value;
                set => this.typeList.SetValue(value ?? throw new ArgumentNullException("value", "TypeList value can't be null."), this);
            }

            public TBuilder GetTypeListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.SqlTypeList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.typeList);
            }

            public AnsiSql.SqlTypeList.Builder GetTypeListBuilder()
            {
                return this.GetTypeListBuilder<AnsiSql.SqlTypeList, AnsiSql.SqlTypeList.Builder>(AnsiSql.SqlTypeList.Factory);
            }

            public void SetTypeListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlTypeList
            {
                this.typeList.SetBuilder(builder, this);
            }

            public MemberProxy<AnsiSql.SqlTypeList> GetTypeListSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.typeList);
            }

            /// <summary>
            /// A pending TypeList builder takes precedence over a directly assigned TypeList value.
            /// </summary>
            protected override Db2OfDynamicType BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the build is a copy, so the origin's keywords and unset
                    // members carry over.
                    return Origin.Copy(expr: this.expr.GetValue(), @is: this.@is, @not: this.@not, typeList: this.typeList.Builder?.Build() ?? this.typeList.Value, trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.OfDynamicType(expr: this.expr.GetValue(), @is: this.@is, @not: this.@not, typeList: this.typeList.Builder?.Build() ?? this.typeList.Value, comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure from a missing required member into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
