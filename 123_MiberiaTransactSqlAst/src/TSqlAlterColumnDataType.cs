/*
 * Represents a T-SQL ALTER COLUMN action that changes a column's data type. It holds a required
 * data type and optional COLLATE, NOT, NULL and SPARSE parts as read-only fields. The internal
 * constructors check that the type is non-null, then chain to protected constructors that only
 * assign fields; other protected constructors build error nodes. Tree walkers read the five
 * members through numbered slots, Copy and Replace rebuild nodes through TSqlEmit, and the nested
 * Serializer writes and reads the members in a fixed order. The mutable Builder collects members
 * or nested builders, then produces either a tracked copy of its origin node or a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
    public class TSqlAlterColumnDataType : SqlAlterColumnAction
    {
        /// <summary>
        /// Type is the only member that construction checks for null; each of the four Option
        /// members may be empty, meaning that part of the clause is absent.
        /// </summary>
        public readonly SqlDataType Type;
        public readonly Option<SqlCollate> Collation;
        public readonly Option<SqlKeyword> Not;
        public readonly Option<SqlKeyword> Null;
        public readonly Option<TSqlKeyword> Sparse;

        public const string NodeName = "AlterColumnDataType";

        /// <summary>
        /// Because InitToken is a static field, every constructor's read of it forces this class's
        /// static initialization, and so the TSqlLanguageServices.InitToken getter, to run before
        /// any node is created.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Cached NodeFactory, filled on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional passes type through
        /// unchanged; the trailing 0 only selects the protected overload that assigns the fields.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The way we deal with memebers makes maintanability index artificially low.")]
        [ExcludeFromCodeCoverage]
        internal TSqlAlterColumnDataType(SqlDataType type, Option<SqlCollate> collation, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<TSqlKeyword> sparse)
            : this(MemberValidation(type) ? type : null, collation, not, @null, sparse, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlDataType type)
        {
            // name records which member is null so the exception can name it; since only Type is
            // checked, a null type throws an ArgumentNullException for "Type" and anything else
            // returns true.
            string name = null;
            if (type == null)
                name = "Type";

            if (name != null)
                throw new ArgumentNullException(name, "TSqlAlterColumnDataType must not contain null members.");

            return true;
        }
        /// <summary>
        /// Assigns the fields without validation; Serializer.CreateObject calls this directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The way we deal with memebers makes maintanability index artificially low.")]
        protected TSqlAlterColumnDataType(SqlDataType type, Option<SqlCollate> collation, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<TSqlKeyword> sparse, int __filler)
            : base(0)
        { 
             var _ = InitToken;

            Type = type;
            Collation = collation;
            Not = not;
            Null = @null;
            Sparse = sparse;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is passed by reference
        /// to the base instead of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The way we deal with memebers makes maintanability index artificially low.")]
        internal TSqlAlterColumnDataType(SqlDataType type, Option<SqlCollate> collation, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<TSqlKeyword> sparse, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(type) ? type : null, collation, not, @null, sparse)
        {
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The way we deal with memebers makes maintanability index artificially low.")]
        protected TSqlAlterColumnDataType(ref LocationInfo locationInfo, SqlDataType type, Option<SqlCollate> collation, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<TSqlKeyword> sparse)
            :base(ref locationInfo, false)
        {
            var _ = InitToken;
            
            Type = type;
            Collation = collation;
            Not = not;
            Null = @null;
            Sparse = sparse;
        }

        /// <summary>
        /// The caller chooses the isError flag passed to the base, unlike the LocationInfo-only
        /// constructor below, which always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Used to create error nodes.
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        protected TSqlAlterColumnDataType(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        // Used to create error nodes.
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        protected internal TSqlAlterColumnDataType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            :base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this overload; it always marks the node as an error and
        /// leaves every member at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        protected internal TSqlAlterColumnDataType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Builds the node from a single PlainAtom through the base, leaving all five members at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Zenletia.Common.LanguageServices.get_InitToken")]
        protected TSqlAlterColumnDataType(PlainAtom node)
            :base(node)
        { 
			var _=InitToken;  }

		/// <summary>
		/// Returns the same constant as Builder.TypeId, so a node and its builder report the same
		/// kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return TSqlConstants.AlterColumnDataType; }
        }

		[ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The way we deal with memebers makes maintanability index artificially low.")]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot indices follow field order, from 0 for Type to 4 for Sparse, and must stay in
            // step with SlotCount. Type fills the slot directly, while each Option fills it
            // through its own Fill. Any index outside 0 to 4 throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Type);
                case 1:
                    return Collation.Fill(ref slot);
                case 2:
                    return Not.Fill(ref slot);
                case 3:
                    return Null.Fill(ref slot);
                case 4:
                    return Sparse.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 5; }
        }

		[ExcludeFromCodeCoverage]
        public new static Factory<TSqlAlterColumnDataType, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

		/// <summary>
		/// A null argument keeps this node's member. For not, null and sparse, true installs the
		/// matching keyword and false clears it: Copy(sparse: false) on a node with SPARSE keeps
		/// type, collation, NOT and NULL but drops SPARSE. Because type falls back with ??, Copy
		/// cannot drop the type. collation is a nullable Option, so passing an empty Option clears
		/// it while passing nothing keeps it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public TSqlAlterColumnDataType Copy(
            SqlDataType type = null, 
            Option<SqlCollate>? collation = null, 
            Boolean? not = null, 
            Boolean? @null = null, 
            Boolean? sparse = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateAlterColumnDataType(type ?? this.Type, collation.HasValue ? collation.Value : this.Collation, not.HasValue ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : Option.Empty : this.Not, @null.HasValue ? @null.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Null : Option.Empty : this.Null, sparse.HasValue ? sparse.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Sparse : Option.Empty : this.Sparse);
            // Links the new node to this one through TrackCopy, using the given tracker token
            // source.
            this.TrackCopy(result, trackerTokenSource);
            
            
            return result;
        }

		[ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each of the five members and emits a new node from
            // the results, in the same member order as the constructor.
            return TSqlEmit.Instance.CreateAlterColumnDataType(
                ctx.Apply(this.Type), 
                ctx.Apply(this.Collation), 
                ctx.Apply(this.Not), 
                ctx.Apply(this.Null), 
                ctx.Apply(this.Sparse));
        }

		[ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }
        /// <summary>
        /// Supplies the generic Factory with this node's error constructors and a Builder seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterColumnDataType, Builder>
        {
            protected override TSqlAlterColumnDataType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlAlterColumnDataType(ref location);
            }

            protected override TSqlAlterColumnDataType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterColumnDataType(text);
            }

            public override Builder CreateBuilder(TSqlAlterColumnDataType node)
            {
                return new Builder(node);
            }
        }

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; Key reports the class constant
		/// uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterColumnDataType>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlAlterColumnDataType node, SerializerContext ctx)
            {
                // Writes Type, then the four Option members; CreateObject reads in this same
                // order, so both lists must change together.
                ctx.Write(node.Type);
                node.Collation.Serialize(ctx);
                node.Not.Serialize(ctx);
                node.Null.Serialize(ctx);
                node.Sparse.Serialize(ctx);
            }

            protected override TSqlAlterColumnDataType CreateObject(SerializerContext ctx)
            {
                // Reads the members back in write order and passes 0 to select the unvalidated
                // protected constructor.
                return new TSqlAlterColumnDataType((SqlDataType) ctx.Read(), Option<SqlCollate>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<TSqlKeyword>.Read(ctx), 0);
            }
        }

		/// <summary>
		/// Type and Collation are held as members that can carry either a value or a nested
		/// builder, while the three keywords are tri-state flags where null means unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlAlterColumnDataType>
        {
            BaseBuilder.Member<SqlDataType> type;
            BaseBuilder.Member<SqlCollate> collation;
            
            Boolean? not;
            Boolean? @null;
            Boolean? sparse;

            public Builder(TSqlAlterColumnDataType origin = null)
                : base(origin)
            {
                // Each keyword flag becomes true when the origin has that keyword and stays null
                // otherwise, so an origin with NOT NULL but no SPARSE starts with not = true, null
                // = true and sparse = null.
                if (origin != null)
                {
                    type.Value = origin.Type;
                    if (origin.Collation.HasValue) { collation.Value = origin.Collation.Value; }
                    if (origin.Not.HasValue) { this.not = new Boolean?(origin.Not.HasValue); }
                    if (origin.Null.HasValue) { @null = new Boolean?(origin.Null.HasValue); }
                    if (origin.Sparse.HasValue) { sparse = new Boolean?(origin.Sparse.HasValue); }
                }
            }

            public override Int32 TypeId
            {
                get { return TSqlConstants.AlterColumnDataType; }
            }

            public SqlDataType Type
            {
                get { return type.Value; }
                // Null is rejected here, so Type is unset only when it was never assigned.
                set { type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this); }
            }

            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the type member created through the given factory, via the
                // base builder's GetBuilder on the type field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                type.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetTypeSlot()
            {
                // The static lambda returns a reference to the field, so the proxy can read and
                // write the member without capturing this builder.
                return CreateMemberProxy(this, static builder => ref builder.type);
            }

            public SqlCollate Collation
            {
                get { return collation.Value; }
                // Unlike Type, Collation accepts null.
                set { collation.SetValue(value, this); }
            }

            public TBuilder GetCollationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCollate
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref collation);
            }

            public void SetCollationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCollate
            {
                collation.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCollate> GetCollationSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.collation);
            }

            public Boolean? Not
            {
                get { return not; }
                set
                {
                    not = value;
                    // SetModified marks the builder as changed after each assignment; Null and
                    // Sparse do the same.
                    SetModified();
                }
            }

            public Boolean? Null
            {
                get { return @null; }
                set
                {
                    @null = value;
                    SetModified();
                }
            }

            public Boolean? Sparse
            {
                get { return sparse; }
                set
                {
                    sparse = value;
                    SetModified();
                }
            }

            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The way we deal with memebers makes maintanability index artificially low.")]
            protected override TSqlAlterColumnDataType BuildImpl()
            {
                // With an origin, flags still null keep the origin's keywords through Copy, and a
                // nested collation builder, when present, takes precedence over a stored collation
                // value. For example, setting Sparse to true on a builder made from a node without
                // SPARSE yields a copy that adds SPARSE.
                if (Origin != null)
                {
                    return Origin.Copy(type.GetValue(), Option.New(collation.Builder?.Build() ?? collation.Value), not, @null, sparse, CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from scratch with the builder's
                    // comments; a required member left unset, such as Type, surfaces as an
                    // ArgumentNullException that is turned into a missing-member error.
                    return TSqlEmit.Instance.AlterColumnDataType(type.GetValue(), collation.Builder?.Build() ?? collation.Value, not, @null, sparse, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        const Int64 uniqueKey = 639276723842047475L;
    }
}
