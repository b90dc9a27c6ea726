/*
 * Defines the PostgreSQL syntax node for the clause that changes a column's data type. It extends
 * the ANSI clause, which holds the optional SET and DATA keywords, the TYPE keyword and the data
 * type, and adds an optional COLLATE and USING part. The node is immutable: Copy, Replace and the
 * nested Builder all produce new nodes through PgEmit rather than editing fields. The child order
 * Set, Data, Type, DataType, Collate, Using is repeated in GetSlot, Replace and the serializer, so
 * all of them must change together. A nested NodeFactory creates error nodes and builders, and the
 * exported Serializer writes and reads the six children.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterColumnDataTypeClause : SqlAlterColumnDataTypeClause, IPgAst
    {
        #region Static
        /// <summary>
        /// Factory used to make error nodes and builders of this node type; both error paths go to
        /// the error-marking constructors further down.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterColumnDataTypeClause, PgAlterColumnDataTypeClause.Builder>
        {
            protected override PgAlterColumnDataTypeClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterColumnDataTypeClause(ref location);
            }
            protected override PgAlterColumnDataTypeClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterColumnDataTypeClause(text);
            }
            public override PgAlterColumnDataTypeClause.Builder CreateBuilder(PgAlterColumnDataTypeClause node)
            {
                return new PgAlterColumnDataTypeClause.Builder(node);
            }
        }
        /// <summary>
        /// Serializer key that identifies this node type in serialized data; it has to stay
        /// distinct from every other node's key.
        /// </summary>
        private const long uniqueKey = 639276723731432232;

        public const string NodeName = "AlterColumnDataTypeClause";

        private static NodeFactory factory;
        #endregion

        public readonly Option<SqlCollate> Collate;

        public readonly Option<SqlUsing> Using;

        /// <summary>
        /// Checks Type first and then DataType, and throws ArgumentNullException naming the first
        /// one that is null; returns true when both are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @type, SqlDataType @dataType)
        {
            var missingProperty = @type == null ?  "Type" :
                                  @dataType == null ?  "DataType" :
                                  null;
            if (missingProperty != null)
                throw new ArgumentNullException(missingProperty, "PgAlterColumnDataTypeClause must not contain null members.");
            return true;
        }

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes that type initialize no later than this
        /// node type.
        /// </summary>
        static PgAlterColumnDataTypeClause()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Builds a node with no location; the trailing 0 picks the filler overload so that it is
        /// not confused with the located one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterColumnDataTypeClause(Option<SqlKeyword> @set, Option<SqlKeyword> @data, SqlKeyword @type, SqlDataType @dataType, Option<SqlCollate> collate, Option<SqlUsing> @using) : this(@set, @data, @type, @dataType, collate, @using, 0) { }

        /// <summary>
        /// Same as above but with a source location, which the delegated constructor needs as its
        /// first argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterColumnDataTypeClause(Option<SqlKeyword> @set, Option<SqlKeyword> @data, SqlKeyword @type, SqlDataType @dataType, Option<SqlCollate> collate, Option<SqlUsing> @using, ref LocationInfo locationInfo) : this(ref locationInfo, @set, @data, @type, @dataType, collate, @using) { }

        /// <summary>
        /// The unused int parameter only keeps this signature apart from the others; the base also
        /// receives 0 to choose its own location-free overload.
        /// </summary>
        [ExcludeFromCodeCoverage]protected PgAlterColumnDataTypeClause(Option<SqlKeyword> @set, Option<SqlKeyword> @data, SqlKeyword @type, SqlDataType @dataType, Option<SqlCollate> collate, Option<SqlUsing> @using, int __filler) : base(@set, @data, @type, @dataType, 0) { _ = InitToken; Collate = collate; Using = @using;  }
        [ExcludeFromCodeCoverage]protected PgAlterColumnDataTypeClause(ref LocationInfo locationInfo, Option<SqlKeyword> @set, Option<SqlKeyword> @data, SqlKeyword @type, SqlDataType @dataType, Option<SqlCollate> collate, Option<SqlUsing> @using) : base(ref locationInfo, @set, @data, @type, @dataType) { _ = InitToken; Collate = collate; Using = @using;  }
        /// <summary>
        /// These constructors build error or raw-text nodes, so Collate and Using keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]protected PgAlterColumnDataTypeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken;  }
        [ExcludeFromCodeCoverage]protected internal PgAlterColumnDataTypeClause(Sequence<PlainAtom> text) : base(text) { _ = InitToken;  }
        /// <summary>
        /// A location by itself always means an error node, since isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]protected internal PgAlterColumnDataTypeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken;  }
        [ExcludeFromCodeCoverage]protected PgAlterColumnDataTypeClause(PlainAtom node) : base(node) { _ = InitToken;  }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AlterColumnDataTypeClause; }
        }

        /// <summary>
        /// Maps child indexes to members in source order; SlotCount below must stay equal to the
        /// number of cases. Optional members fill the slot through Option.Fill, while required ones
        /// are cast and filled directly. For example, index 4 is Collate and index 6 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Set.Fill(ref slot);
                case 1: return Data.Fill(ref slot);
                case 2: return slot.Fill((Atom)Type);
                case 3: return slot.Fill((ICompound)DataType);
                case 4: return Collate.Fill(ref slot);
                case 5: return Using.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// The factory is made on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterColumnDataTypeClause,PgAlterColumnDataTypeClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgAlterColumnDataTypeClause Copy(Nullable<bool> @set = null, Nullable<bool> @data = null, SqlDataType @dataType = null, Nullable<Option<SqlCollate>> @collate = null, Nullable<Option<SqlUsing>> @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAlterColumnDataTypeClause pgAlterColumnDataTypeClause = PgEmit.Instance.CreateAlterColumnDataTypeClause((@set != null) ? ((@set.Value) ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Set : Option.Empty) : Set, (@data != null) ? ((@data.Value) ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Data : Option.Empty) : Data, Type, @dataType ?? DataType, (@collate != null) ? @collate.Value : Collate, (@using != null) ? @using.Value : Using);
            TrackCopy(pgAlterColumnDataTypeClause, trackerTokenSource);
            return pgAlterColumnDataTypeClause;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, in the same order
        /// as GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterColumnDataTypeClause(ctx.Apply(Set), ctx.Apply(Data), ctx.Apply(Type), ctx.Apply(DataType), ctx.Apply(Collate), ctx.Apply(Using));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterColumnDataTypeClause>
        {
            /// <summary>
            /// Ties this serializer to the node type through the constant key above.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Writes the children in slot order, with options serializing themselves; CreateObject
            /// must read them back in this exact order.
            /// </summary>
            protected override void WriteChildren(PgAlterColumnDataTypeClause @node, SerializerContext ctx)
            {
                node.Set.Serialize(ctx);
                node.Data.Serialize(ctx);
                ctx.Write(node.Type);
                ctx.Write(node.DataType);
                node.Collate.Serialize(ctx);
                node.Using.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node has no location information.
            /// </summary>
            protected override PgAlterColumnDataTypeClause CreateObject(SerializerContext ctx)
            {
                return new PgAlterColumnDataTypeClause(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), Zenletia.Common.AST.Option<SqlCollate>.Read(ctx), Zenletia.Common.AST.Option<SqlUsing>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterColumnDataTypeClause>
        {
            /// <summary>
            /// Copies the origin's members into the builder. Set and Data only become true when the
            /// origin has the keyword and otherwise stay null, which in BuildImpl means keep the
            /// origin's value.
            /// </summary>
            public Builder(PgAlterColumnDataTypeClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Set.HasValue)
                        @set = origin.Set.HasValue;
                    if (origin.Data.HasValue)
                        data = origin.Data.HasValue;
                    dataType.Value = origin.DataType;
                    if (origin.Collate.HasValue)
                        collate.Value = origin.Collate.Value;
                    if (origin.Using.HasValue)
                        @using.Value = origin.Using.Value;
                }
            }
            
            /// <summary>
            /// Gives the same type id as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get { return PgConstants.AlterColumnDataTypeClause; }
            }
            
            private Nullable<bool> @set;
            
            public Nullable<bool> Set
            {
                get { return @set; }
                set { this.@set = value; SetModified(); }
            }
            
            private Nullable<bool> data;
            
            public Nullable<bool> Data
            {
                get { return data; }
                set { this.data = value; SetModified(); }
            }
            
            private Member<SqlDataType> dataType;
            
            public SqlDataType DataType
            {
                get { return dataType.Value; }
                // DataType is required, so a null value is rejected here and not later in
                // BuildImpl.
                set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for DataType made by the given factory and kept in the
            /// dataType member, so its result is used when this builder builds.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                dataType.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy refers to the field through a ref accessor, so changes made through it
            /// land in this builder.
            /// </summary>
            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.dataType);
            }

            
            private Member<SqlCollate> collate;
            
            public SqlCollate Collate
            {
                get
                {
                    return collate.Value;
                }
                set
                {
                    // Unlike DataType, null is accepted here because COLLATE is optional.
                    collate.SetValue(value, this);
                }
            }

            public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCollate where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref collate);
            }

            public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCollate
            {
                collate.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCollate> GetCollateSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.collate);
            }

            
            private Member<SqlUsing> @using;
            
            public SqlUsing Using
            {
                get
                {
                    return @using.Value;
                }
                set
                {
                    // Null is accepted because USING is optional.
                    @using.SetValue(value, this);
                }
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref @using);
            }

            /// <summary>
            /// Shortcut that uses the default SqlUsing factory.
            /// </summary>
            public SqlUsing.Builder GetUsingBuilder()
            {
                return GetUsingBuilder(SqlUsing.Factory);
            }
           
            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                @using.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.@using);
            }
            
            /// <summary>
            /// With an origin, the result is a Copy of it. Set and Data pass through as nullable
            /// bools, and DataType comes from its member. Collate and Using are each wrapped in a
            /// non-null value, so the builder's state (a nested builder's output if one exists,
            /// else the stored value) replaces the origin's rather than falling back to it. With no
            /// origin, a new node is emitted along with the builder's comments.
            /// </summary>
            protected override PgAlterColumnDataTypeClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(@set, data, dataType.GetValue(), (Option<SqlCollate>?)Option.New<SqlCollate>(((IBuilder<SqlCollate>)collate.Builder)?.Build() ?? collate.Value), (Option<SqlUsing>?)Option.New<SqlUsing>(((IBuilder<SqlUsing>)@using.Builder)?.Build() ?? @using.Value), CopyTrackerToken);
                try {
                    return PgEmit.Instance.AlterColumnDataTypeClause(dataType.GetValue(), @set, data, ((IBuilder<SqlCollate>)collate.Builder)?.Build() ?? collate.Value, ((IBuilder<SqlUsing>)@using.Builder)?.Build() ?? @using.Value, Comments);
                } catch (ArgumentNullException ane) {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
