/*
 * Defines the DB2 ALTER NICKNAME DROP node, which holds three readonly children: the DROP keyword,
 * a unique-key specification and an optional constraint name. It also holds the code that creates,
 * copies, rewrites, serializes and builds the node. The internal constructors run MemberValidation
 * before chaining to protected constructors that only assign fields, so ordinary nodes carry a
 * non-null Drop and KeySpecification. Error-recovery constructors leave the children unset.
 * GetSlot exposes the children by index in the same order the Serializer writes and reads them.
 * Copy and Replace make new nodes through Db2Emit, and the nested Builder either copies its origin
 * or emits a fresh node.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    /// <summary>
    ///  DB2 ALTER_NICKNAME_DROP 
    /// </summary>
    public class Db2AlterNicknameDrop : Db2AlterNicknameRequiredStatements
    {
        /// <summary>
        /// Copy passes this keyword through unchanged and the Builder never holds it, so only
        /// Replace can give a new node a different Drop.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlUniqueSpecification KeySpecification;
        /// <summary>
        /// May be empty; GetSlot and the Serializer hand the Option itself the work of filling a
        /// slot or writing, rather than testing it here.
        /// </summary>
        public readonly Option<SqlName> ConstraintName;
        /// <summary>
        /// Hides the base class constant of the same name, so each level of the hierarchy reports
        /// its own node name.
        /// </summary>
        public new const string NodeName = "AlterNicknameDrop";
        /// <summary>
        /// Post-operative constructor. Must not contain null member attributes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNicknameDrop(SqlKeyword drop, SqlUniqueSpecification keySpecification, Option<SqlName> constraintName) : this(MemberValidation(drop, keySpecification) ? drop : null, keySpecification, constraintName, 0)
        {
        }
        /// <summary>
        /// Returns true or throws, which lets it sit inside a constructor initializer ahead of the
        /// this(...) chain; the ternary there therefore always yields drop, never null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlUniqueSpecification keySpecification)
        {
            // Checks run in order, so when both arguments are null the exception names "Drop", not
            // "KeySpecification".
            string throwSafe =
                drop is null ? "Drop" :
				keySpecification is null ? "KeySpecification" :
                null;
            if (throwSafe is not null)
            {
                throw new System.ArgumentNullException(throwSafe, "Db2AlterNicknameDrop must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Post-Operative constructor. This is the constructor that AST node uses to EmitSet itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameDrop(SqlKeyword drop, SqlUniqueSpecification keySpecification, Option<SqlName> constraintName, int __filler)
			: base(0)
        {
            // Assigns without validation; the Serializer reaches this constructor directly, so
            // deserialized children are stored as read.
            Drop = drop;
            KeySpecification = keySpecification;
            ConstraintName = constraintName;
        }
        /// <summary>
        /// Pre-Operative.  This constructor is used by Node builders. When constructing directly if the <paramref name="locationInfo"/> is a newly created object, then use the other constructor which does not taken in location info. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNicknameDrop(SqlKeyword drop, SqlUniqueSpecification keySpecification, Option<SqlName> constraintName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, keySpecification) ? drop : null, keySpecification, constraintName)
        {
        }
        /// <summary>
        /// Reached only after the locationInfo overload has validated the members; it passes
        /// isError false to mark a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameDrop(ref LocationInfo locationInfo, SqlKeyword drop, SqlUniqueSpecification keySpecification, Option<SqlName> constraintName)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            KeySpecification = keySpecification;
            ConstraintName = constraintName;
        }
        /// <summary>
        /// Sets no members, so all three fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameDrop(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error recovery - do not use directly
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNicknameDrop(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error recovery - do not use directly
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNicknameDrop(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Wraps a single atom and, like the error constructors, leaves the children unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameDrop(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.AlterNicknameDrop; } } 
        /// <summary>
        /// Index 0 is Drop, 1 is KeySpecification and 2 is ConstraintName, matching SlotCount of 3;
        /// any other index, such as 3, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
			    case 0: return slot.Fill(Drop);
			    case 1: return slot.Fill(KeySpecification);
                case 2: return ConstraintName.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// The factory is created on first access and cached in the static field below for later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterNicknameDrop, Db2AlterNicknameDrop.Builder> Factory { get { return factory??(factory = new NodeFactory()); } }
        static NodeFactory factory;
        /// <summary>
        /// A null keySpecification keeps the current one, and a null constraintName keeps the
        /// current Option, so a caller can still pass an explicit empty Option to clear it. Drop is
        /// always reused. TrackCopy then records the new node against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterNicknameDrop Copy(SqlUniqueSpecification keySpecification = null, Option<SqlName>? constraintName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2AlterNicknameDrop copy = Db2Emit.Instance.CreateAlterNicknameDrop(Drop, keySpecification ?? KeySpecification, constraintName.HasValue ? constraintName.Value : ConstraintName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes every child, including the optional name, through the replacer context, then
        /// rebuilds the node through Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAlterNicknameDrop(ctx.Apply<SqlKeyword>(Drop), ctx.Apply<SqlUniqueSpecification>(KeySpecification), ctx.Apply<SqlName>(ConstraintName));
        }
        /// <summary>
        /// Error nodes made here use the recovery constructors, so their children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterNicknameDrop, Db2AlterNicknameDrop.Builder>
        {
            protected override Db2AlterNicknameDrop CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterNicknameDrop(ref location);
            }
            protected override Db2AlterNicknameDrop CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterNicknameDrop(text);
            }
            public override Db2AlterNicknameDrop.Builder CreateBuilder(Db2AlterNicknameDrop node)
            {
                return new Db2AlterNicknameDrop.Builder(node);
            }
        }
        /// <summary>
        /// Export lets a MEF composition discover this serializer as an ISerializerDelegate, and
        /// uniqueKey identifies the node type in the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterNicknameDrop>
        {
			public override long Key { get { return uniqueKey; } }
#pragma warning disable IDE0060
            /// <summary>
            /// Write order must match the read order in CreateObject: Drop, KeySpecification, then
            /// ConstraintName.
            /// </summary>
            protected override void WriteChildren(Db2AlterNicknameDrop node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.KeySpecification);
                node.ConstraintName.Serialize(ctx);
            }
            /// <summary>
            /// Uses the unvalidated filler constructor, so null children read from the stream are
            /// not rejected here.
            /// </summary>
            protected override Db2AlterNicknameDrop CreateObject(SerializerContext ctx)
            {
                return new Db2AlterNicknameDrop((SqlKeyword)ctx.Read(), (SqlUniqueSpecification)ctx.Read(), Option<SqlName>.Read(ctx), 0);
            }
#pragma warning restore IDE0060
        }
		/// <summary>
		/// Unique node identifier
		/// </summary>
		private const long uniqueKey = 639276723740031110;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterNicknameDrop>
        {
            /// <summary>
            /// Copies KeySpecification from the origin, and ConstraintName only when the origin has
            /// one; Drop is not held by the builder and comes from Origin at build time.
            /// </summary>
            public Builder(Db2AlterNicknameDrop origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.keySpecification.Value = origin.KeySpecification;
					if(origin.ConstraintName.HasValue)
                    {
                        this.constraintName.Value = origin.ConstraintName.Value;
                    }
                }
            }
            public override int TypeId { get { return Db2Constants.AlterNicknameDrop; } }
            public SqlUniqueSpecification KeySpecification { get { return this.keySpecification.Value; } 
                set
                {
                    // Null is refused here, whereas the ConstraintName setter accepts any value.
                    this.keySpecification.SetValue(value ?? throw new System.ArgumentNullException("value", "KeySpecification value can't be null."), this);
                }
            }
            public TBuilder GetKeySpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUniqueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.keySpecification);
            }
            public void SetKeySpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUniqueSpecification
            {
                this.keySpecification.SetBuilder(builder, this);
            }
            public MemberProxy<SqlUniqueSpecification> GetKeySpecificationSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.keySpecification);
            }
			/// <summary>
			/// Accepts null, which BuildImpl then passes on as the constraint name.
			/// </summary>
			public SqlName ConstraintName { get { return this.constraintName.Value; }
                set
                {
                    this.constraintName.SetValue(value, this);
                }
            }
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.constraintName);
            }
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetConstraintNameSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.constraintName);
            }
            private Member<SqlUniqueSpecification> keySpecification;
			private Member<SqlName> constraintName;
            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so Drop comes from the origin. A
            /// pending constraint-name builder takes precedence over a stored value. Without an
            /// origin, the node is emitted with the builder's comments.
            /// </summary>
            protected override Db2AlterNicknameDrop BuildImpl()
            {
                if(this.Origin is not null)
                {
                    return this.Origin.Copy(
                       this.keySpecification.GetValue(),
                        Option.New(this.constraintName.Builder?.Build() ?? this.constraintName.Value)
                            , CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.AlterNicknameDrop(keySpecification.GetValue(),this.constraintName.Builder?.Build() ?? this.constraintName.Value, this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // For example, if KeySpecification was never set, the ArgumentNullException is
                    // converted into a missing-member exception for this builder.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }
}
