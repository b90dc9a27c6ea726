/*
 * Represents a parsed PostgreSQL PARTITION OF clause as an immutable syntax node, and supports
 * rebuilding, copying and serializing it. Internal constructors null-check the required children,
 * then pass them to protected constructors that store them. GetSlot and SlotCount expose the five
 * children in grammar order. Copy, Replace and the Builder all create new nodes through PgEmit.
 * The Serializer writes the children in slot order and reads them back through the unchecked
 * constructor.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    /// <summary>
    ///<para>Grammar rule:
    ///<code><![CDATA[ PartitionOf:  PARTITION OF NAME (table ELEMENTS)? FOR VALUES from TO NUMBER]]></code>
    ///</para>
    /// </summary>
    public class PgPartitionOf : SqlTableContentsSource, IPgAst
    
    {
        /// <summary>
        /// Grammar rule name of the node, matching the rule named in the summary above.
        /// </summary>
        public const string NodeName = "PartitionOf";
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword Of;
        public readonly SqlName TableName;
        /// <summary>
        /// Optional table element list. It is an Option rather than a nullable reference, so its
        /// absence is expressed by the Option itself and it is left out of the null checks.
        /// </summary>
        public readonly Option<SqlTableElementList> Elemets;
        public readonly PgForValuesOrDefault ForValuesOrDefault;
        
        /// <summary>
        /// Shared static token. Reading it in each constructor makes sure this class's static
        /// initializer, which reads PgLanguageServices.InitToken, has run before any instance
        /// exists.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        [ExcludeFromCodeCoverage]
        internal PgPartitionOf(
            SqlKeyword partition, SqlKeyword of, SqlName tableName, Option<SqlTableElementList> elemets, PgForValuesOrDefault forValuesOrDefault)
            : this(MemberValidation(partition, of, tableName, forValuesOrDefault) ? partition : null, of, tableName, elemets, forValuesOrDefault, 0)
        { }

        /// <summary>
        /// Runs inside the constructor-chaining expression so the checks happen before the base
        /// constructor. It throws on the first null member, checked in the order Partition, Of,
        /// TableName, ForValuesOrDefault; otherwise it returns true and partition is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword partition, SqlKeyword of, SqlName tableName, PgForValuesOrDefault forValuesOrDefault)
        {
            var name = partition == null ? "Partition" : 
                       of == null ? "Of" : 
                       tableName == null ? "TableName" : 
                       forValuesOrDefault == null ? "ForValuesOrDefault" : null;
            if(name != null)
            {
                throw new ArgumentNullException(name, $"PgPartitionOf must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The extra int only separates this unchecked overload from the validating internal one
        /// with the same members. The Serializer calls it directly, so deserialized nodes skip the
        /// null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPartitionOf(
            SqlKeyword partition, SqlKeyword of, SqlName tableName, Option<SqlTableElementList> elemets, PgForValuesOrDefault forValuesOrDefault, int __filler) 
            : base(0)
        {
            _ = InitToken;
            this.Partition = partition;
            this.Of = of;
            this.TableName = tableName;
            this.Elemets = elemets;
            this.ForValuesOrDefault = forValuesOrDefault;
        }

        /// <summary>
        /// Same checks as the first internal constructor, but keeps the source location of the
        /// parsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgPartitionOf(
            SqlKeyword partition, SqlKeyword of, SqlName tableName, Option<SqlTableElementList> elemets, PgForValuesOrDefault forValuesOrDefault, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, of, tableName, forValuesOrDefault) ? partition : null, of, tableName, elemets, forValuesOrDefault)
        { }

        [ExcludeFromCodeCoverage]
        protected PgPartitionOf(
            ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword of, SqlName tableName, Option<SqlTableElementList> elemets, PgForValuesOrDefault forValuesOrDefault)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Partition = partition;
            this.Of = of;
            this.TableName = tableName;
            this.Elemets = elemets;
            this.ForValuesOrDefault = forValuesOrDefault;
        }
        /// <summary>
        /// Error-node constructors. These leave every child member null, so code reading children
        /// must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPartitionOf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal PgPartitionOf(Sequence<PlainAtom> text) : base(text) 
        { 
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal PgPartitionOf(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgPartitionOf(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.PartitionOf;

        /// <summary>
        /// Maps slot index to child in grammar order: 0 Partition, 1 Of, 2 TableName, 3 Elemets, 4
        /// ForValuesOrDefault. A child added or reordered must change this switch, SlotCount and
        /// the Serializer together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Partition);
                case 1:
                    return slot.Fill(this.Of);
                case 2:
                    return slot.Fill(this.TableName);
                case 3:
                    // The Option fills the slot itself, so an absent element list is handled by
                    // Option rather than passed to slot.Fill as null.
                    return this.Elemets.Fill(ref slot);
                case 4:
                    return slot.Fill(this.ForValuesOrDefault);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts; index 5 or higher throws there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Supplies error nodes for broken input and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgPartitionOf, Builder>
        {
            protected override PgPartitionOf CreateErrorNode(ref LocationInfo location) 
                => new (ref location);
            protected override PgPartitionOf CreateErrorNode(Sequence<PlainAtom> text) 
                => new (text);
            public override Builder CreateBuilder(PgPartitionOf node) => new (node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgPartitionOf, Builder> Factory
        {
            // Created on first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// A null argument keeps this node's value. elemets is a nullable Option so that a caller
        /// can tell "keep" (null) apart from an explicit Option with no value, which removes the
        /// element list. Partition and Of are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPartitionOf Copy(
            SqlName tableName = null, 
            Option<SqlTableElementList>? elemets = null, 
            PgForValuesOrDefault forValuesOrDefault = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgPartitionOf copy = PgEmit.Instance.CreatePartitionOf(Partition, this.Of, tableName ?? this.TableName, elemets.HasValue ? elemets.Value : this.Elemets, forValuesOrDefault ?? this.ForValuesOrDefault);
            // Records the copy against the tracker token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every child, keywords included, through the replacer and builds a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PgEmit.Instance.CreatePartitionOf(ctx.Apply(this.Partition), ctx.Apply(this.Of), ctx.Apply(this.TableName), ctx.Apply(this.Elemets), ctx.Apply(this.ForValuesOrDefault));
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Exported as ISerializerDelegate so it can be found through composition; Key identifies
        /// this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgPartitionOf>
        {
            public override long Key => uniqueKey;
            private const long uniqueKey = 639276723731784028;
            /// <summary>
            /// Write order must match the read order in CreateObject. C# evaluates arguments left
            /// to right, so the casts there read Partition, Of, TableName, Elemets,
            /// ForValuesOrDefault in this same order.
            /// </summary>
            protected override void WriteChildren(PgPartitionOf node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.Of);
                ctx.Write(node.TableName);
                node.Elemets.Serialize(ctx);
                ctx.Write(node.ForValuesOrDefault);
            }

            protected override PgPartitionOf CreateObject(SerializerContext ctx) => new PgPartitionOf((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlTableElementList>.Read(ctx), (PgForValuesOrDefault)ctx.Read(), 0);
        }

        /// <summary>
        /// Only the three non-keyword children can be set. With an origin, the keywords come from
        /// that node; without one, PgEmit.PartitionOf produces them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPartitionOf>
        {
            private Member<SqlName> tableName;
            private Member<SqlTableElementList> elemets;
            private Member<PgForValuesOrDefault> forValuesOrDefault;

            public Builder(PgPartitionOf origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tableName.Value = origin.TableName;
                    // An absent origin element list leaves the member unset instead of storing
                    // null.
                    if (origin.Elemets.HasValue) this.elemets.Value = origin.Elemets.Value;
                    this.forValuesOrDefault.Value = origin.ForValuesOrDefault;
                }
            }

            public override int TypeId => PgConstants.PartitionOf;

            public SqlName TableName
            {
                get { return this.tableName.Value; }
                // Null is rejected at once, because TableName is required.
                set { this.tableName.SetValue((value ?? throw new ArgumentNullException("value", "TableName value can't be null.")), this); }
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.tableName);
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.tableName.SetBuilder(builder, this);
            /// <summary>
            /// Returns a proxy bound to the tableName member by reference, so writes go to this
            /// builder.
            /// </summary>
            public MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy(this, (builder) => ref builder.tableName);

            public SqlTableElementList Elemets
            {
                get { return this.elemets.Value; }
                // Unlike the other setters this accepts null, since the element list is optional.
                set { this.elemets.SetValue(value, this); }
            }

            public TBuilder GetElemetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTableElementList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.elemets);
            public SqlTableElementList.Builder GetElemetsBuilder()
                => GetElemetsBuilder<SqlTableElementList, SqlTableElementList.Builder>(SqlTableElementList.Factory);
            public void SetElemetsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlTableElementList
                => this.elemets.SetBuilder(builder, this);
            public MemberProxy<SqlTableElementList> GetElemetsSlot() => CreateMemberProxy(this, (builder) => ref builder.elemets);

            public PgForValuesOrDefault ForValuesOrDefault
            {
                get { return this.forValuesOrDefault.Value; }
                set { this.forValuesOrDefault.SetValue((value ?? throw new ArgumentNullException("value", "ForValuesOrDefault value can't be null.")), this); }
            }

            public TBuilder GetForValuesOrDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgForValuesOrDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.forValuesOrDefault);
            public void SetForValuesOrDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgForValuesOrDefault
                => this.forValuesOrDefault.SetBuilder(builder, this);
            public MemberProxy<PgForValuesOrDefault> GetForValuesOrDefaultSlot() => CreateMemberProxy(this, (builder) => ref builder.forValuesOrDefault);

            /// <summary>
            /// A nested element builder, if one was set, takes priority over a stored Elemets
            /// value.
            /// </summary>
            protected override PgPartitionOf BuildImpl()
            {
                if(this.Origin != null)
                {
                    // With an origin, builds through Copy so that unchanged members and copy
                    // tracking carry over.
                    return this.Origin.Copy(this.tableName.GetValue(), Option.New(this.elemets.Builder?.Build() ?? this.elemets.Value), this.forValuesOrDefault.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Argument order here differs from the fields: table name, for-values,
                        // elements, then comments.
                        return PgEmit.Instance.PartitionOf(this.tableName.GetValue(), this.forValuesOrDefault.GetValue(), this.elemets.Builder?.Build() ?? this.elemets.Value, this.Comments);
                    }
                    catch(ArgumentNullException ane)
                    {
                        // A null required member from PgEmit is turned into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(ane);
                    }
                }
            }
        }
    }
}
