/*
 * Holds two keywords and a where clause as an immutable OraClause syntax-tree node, along with the
 * tree framework's support types for it. The internal constructors reject null members and then
 * chain to protected constructors that store Including, Rows and Where; GetSlot exposes these as
 * slots 0 to 2 in source order. Copy and Replace build new nodes through OraEmit, and the nested
 * Serializer writes and reads the members in one fixed order. The nested Builder lets callers set
 * Where directly or through a child builder before building.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class OraPartitionFilterCondition : OraClause
    {
        public readonly SqlKeyword Including;
        public readonly SqlKeyword Rows;
        /// <summary>
        /// The where clause, which is the only member that Copy and the Builder let callers
        /// replace.
        /// </summary>
        public readonly SqlWhereClause Where;
        public const string NodeName = "PartitionFilterCondition";
        /// <summary>
        /// Key returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723778283878L;
        /// <summary>
        /// MemberValidation either throws or returns true, so including is always forwarded
        /// unchanged; the call sits in the initializer so that it runs before the storing
        /// constructor.
        /// </summary>
        internal OraPartitionFilterCondition(
            SqlKeyword including,
            SqlKeyword rows,
            SqlWhereClause where
        ) : this(
            MemberValidation(including, rows, where) ? including : null,
            rows, where,
            0
        )
        {
        }
        /// <summary>
        /// Reports the first null member in the order Including, Rows, Where; for example, with
        /// rows and where both null the parameter name is "Rows".
        /// </summary>
        private static bool MemberValidation(
            SqlKeyword including,
            SqlKeyword rows,
            SqlWhereClause where
        )
        {
            var member = 
                including == null ? "Including" :
                rows == null ? "Rows" :
                where == null ? "Where" :
                 null;
            if (member != null)
            {
                throw new ArgumentNullException(
                    member,
                    "OraPartitionFilterCondition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Storing constructor without checks; __filler separates its signature from the validating
        /// three-argument one, and the Serializer calls it directly.
        /// </summary>
        protected OraPartitionFilterCondition(
            SqlKeyword including,
            SqlKeyword rows,
            SqlWhereClause where,
            int __filler
        ) : base(
            0
        )
        {
            this.Including = including;
            this.Rows = rows;
            this.Where = where;
        }
        /// <summary>
        /// Validating form that keeps location; it chains to the constructor below, which passes
        /// isError false to the base.
        /// </summary>
        internal OraPartitionFilterCondition(
            SqlKeyword including,
            SqlKeyword rows,
            SqlWhereClause where,
            ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(including, rows, where) ? including : null,
            rows, where)
        {
        }
        protected OraPartitionFilterCondition(
            ref LocationInfo locationInfo,
            SqlKeyword including,
            SqlKeyword rows,
            SqlWhereClause where
        ) : base(
            ref locationInfo,
            false
        )
        {
            this.Including = including;
            this.Rows = rows;
            this.Where = where;
        }
        /// <summary>
        /// Error-node constructors start here, and they leave Including, Rows and Where at null.
        /// </summary>
        protected OraPartitionFilterCondition(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }
        protected internal OraPartitionFilterCondition(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Always passes isError true; NodeFactory uses it for location-only error nodes.
        /// </summary>
        protected internal OraPartitionFilterCondition(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true)
        {
        }
        protected OraPartitionFilterCondition(PlainAtom node) : base(node) { }

        protected override int AstType => OraConstants.PartitionFilterCondition;

        /// <summary>
        /// Slot order 0 Including, 1 Rows, 2 Where matches SlotCount 3; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Including);
                case 1:
                    return slot.Fill(Rows);
                case 2:
                    return slot.Fill(Where);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;

        /// <summary>
        /// Built on the first access of Factory and reused afterwards.
        /// </summary>
        private static Factory<OraPartitionFilterCondition, Builder> factory;
        public static Factory<OraPartitionFilterCondition, Builder> Factory => 
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null where keeps the current clause, while Including and Rows are always reused.
        /// TrackCopy links the copy to this node through the optional token source.
        /// </summary>
        public OraPartitionFilterCondition Copy(
            SqlWhereClause where = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreatePartitionFilterCondition(
                this.Including,
                this.Rows,
                (where ?? this.Where)
            );
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Runs every member through ctx.Apply and emits a new node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {

            return OraEmit.Instance.CreatePartitionFilterCondition(
                ctx.Apply(this.Including),
                ctx.Apply(this.Rows),
                ctx.Apply(this.Where)
            );
        }
        private class NodeFactory : Factory<OraPartitionFilterCondition, Builder>
        {
            protected override OraPartitionFilterCondition CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraPartitionFilterCondition(ref location);
            }

            protected override OraPartitionFilterCondition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPartitionFilterCondition(text);
            }

            public override Builder CreateBuilder(OraPartitionFilterCondition node) =>
                new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPartitionFilterCondition>
        {
            public override long Key => OraPartitionFilterCondition.uniqueKey;

            /// <summary>
            /// The order here must match CreateObject: Including, Rows, Where. Both keywords are
            /// read back as SqlKeyword.
            /// </summary>
            protected override void WriteChildren(OraPartitionFilterCondition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Including);
                ctx.Write(node.Rows);
                ctx.Write(node.Where);
            }
            /// <summary>
            /// Goes through the __filler constructor, so it skips the null checks of the validating
            /// constructors.
            /// </summary>
            protected override OraPartitionFilterCondition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPartitionFilterCondition(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlWhereClause)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// OraPartitionFilterCondition node's builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPartitionFilterCondition>
        {
            /// <summary>
            /// Member slot that is set either through the Where setter's SetValue or through
            /// SetWhereBuilder, and is read back when building.
            /// </summary>
            private BaseBuilder.Member<SqlWhereClause> where;

            public Builder(OraPartitionFilterCondition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.where.Value = origin.Where;
                }
            }

            public override int TypeId => OraConstants.PartitionFilterCondition;

            public SqlWhereClause Where
            {
                get
                {
                    return this.where.Value;
                }
                // Rejects null with an ArgumentNullException before anything is stored in the
                // member.
                set
                {
                    this.where.SetValue(
                        value ?? throw new System.ArgumentNullException(nameof(value), "Where value can't be null."),
                        this);
                }
            }
            /// <summary>
            /// Returns a builder for the where member obtained from the given factory; the member
            /// is passed by ref so that GetBuilder can update the field in place.
            /// </summary>
            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWhereClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.where);
            }
            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWhereClause
            {
                this.where.SetBuilder(builder, this);
            }
            /// <summary>
            /// Wraps the where member in a MemberProxy; the accessor returns the field by ref, so
            /// the proxy works on this builder's own field.
            /// </summary>
            public MemberProxy<SqlWhereClause> GetWhereSlot() =>
                CreateMemberProxy<Builder, SqlWhereClause>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlWhereClause, Builder>(builder => ref builder.where));

            /// <summary>
            /// With an origin, Copy keeps the origin's Including and Rows and takes the builder's
            /// where. Without one, OraEmit receives only the where clause and Comments, and an
            /// ArgumentNullException from that call becomes the builder's missing-member exception.
            /// </summary>
            protected override OraPartitionFilterCondition BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.where.GetValue(),
                        this.CopyTrackerToken
                    );
                }
                try
                {
                    return OraEmit.Instance.PartitionFilterCondition(
                        this.where.GetValue(),
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
