/*
 * Represents a UNIQUE predicate over a table subquery as an immutable expression node with two
 * required children, the keyword and the subquery. Validating internal constructors check both and
 * hand off to unchecked protected ones, and error constructors make placeholder nodes. Slots,
 * Replace and the nested Serializer handle the keyword first and the subquery second. Copy and the
 * Builder let callers change only the subquery: the keyword is carried over from the origin, and a
 * fresh build passes SqlEmit only the subquery and the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Unique Predicate
    /// </summary>
    public class SqlUniquePredicate : 
        SqlExpr
    {
        /// <summary>
        /// Keyword child; Copy reuses it and the Builder has no member for it, so neither can
        /// change it.
        /// </summary>
        public readonly SqlKeyword Unique;
        public readonly SqlExpr TableSubquery;
        
        public const string NodeName = "UniquePredicate";

        /// <summary>
        /// Reported to the shared expression code as unary precedence.
        /// </summary>
        protected internal override Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Constant returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486152898L;
        [ExcludeFromCodeCoverageAttribute()]
        internal SqlUniquePredicate(SqlKeyword unique, SqlExpr tableSubquery) : 
                this(((MemberValidation(unique, tableSubquery) ? unique : null)), tableSubquery, 0)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlKeyword unique, SqlExpr tableSubquery)
        {
            // Checks run in order, so when both children are null the exception names Unique
            // rather than TableSubquery.
            string __missingName = ((object)unique == null ? "Unique" :			((object)tableSubquery == null ? "TableSubquery" : null));
            if ((__missingName != null))
            {
                throw new System.ArgumentNullException(__missingName, "SqlUniquePredicate must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlUniquePredicate(SqlKeyword unique, SqlExpr tableSubquery, int __filler) : 
                base(0)
        {
            this.Unique = unique;
            this.TableSubquery = tableSubquery;
        }

        [ExcludeFromCodeCoverageAttribute()]
        internal SqlUniquePredicate(SqlKeyword unique, SqlExpr tableSubquery, ref LocationInfo locationInfo) : 
                this(ref locationInfo, ((MemberValidation(unique, tableSubquery) ? unique : null)), tableSubquery)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlUniquePredicate(ref LocationInfo locationInfo, SqlKeyword unique, SqlExpr tableSubquery) : 
                base(ref locationInfo, false)
        {
            this.Unique = unique;
            this.TableSubquery = tableSubquery;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlUniquePredicate(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal SqlUniquePredicate(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected internal SqlUniquePredicate(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected SqlUniquePredicate(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.UniquePredicate;
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Unique);
            }
            if ((index == 1))
            {
                return slot.Fill(TableSubquery);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        public static Factory<SqlUniquePredicate, SqlUniquePredicate.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverageAttribute()]
        public SqlUniquePredicate Copy(SqlExpr tableSubquery = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlUniquePredicate newNode = SqlEmit.Instance.CreateUniquePredicate(Unique, (tableSubquery ?? TableSubquery));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUniquePredicate(ctx.Apply(Unique), ctx.Apply(TableSubquery));
        }

        [ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<SqlUniquePredicate, SqlUniquePredicate.Builder>
        {
            protected override SqlUniquePredicate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUniquePredicate(ref location);
            }

            protected override SqlUniquePredicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUniquePredicate(text);
            }

            public override SqlUniquePredicate.Builder CreateBuilder(SqlUniquePredicate node)
            {
                return new SqlUniquePredicate.Builder(node);
            }
        }

        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverageAttribute()]
        internal class Serializer : Compound.CompoundSerializer<SqlUniquePredicate>
        {
            public override long Key
            {
                get
                {
                    return SqlUniquePredicate.uniqueKey;
                }
            }

            /// <summary>
            /// Keyword first, then subquery. CreateObject reads and casts them in the same order,
            /// so both sides must change together.
            /// </summary>
            protected override void WriteChildren(SqlUniquePredicate node, SerializerContext ctx)
            {
                ctx.Write(node.Unique);
                ctx.Write(node.TableSubquery);
            }

            protected override SqlUniquePredicate CreateObject(SerializerContext ctx)
            {
                return new SqlUniquePredicate(((SqlKeyword)(ctx.Read())), ((SqlExpr)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Holds only the subquery, as a member that can carry either a node or a child builder.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<SqlUniquePredicate>
        {
            BaseBuilder.Member<SqlExpr> tableSubquery;

            public Builder(SqlUniquePredicate origin = null) : 
                    base(origin)
            {
                // Starts from the origin's subquery, so an untouched builder rebuilds a node with
                // the same children.
                if ((origin != null))
                {
                    this.tableSubquery.Value = origin.TableSubquery;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.UniquePredicate;
                }
            }

            public SqlExpr TableSubquery
            {
                get
                {
                    return this.tableSubquery.Value;
                }
                set
                {
                    // Null is always rejected, with or without an origin, so the subquery can be
                    // replaced but never cleared.
                    this.tableSubquery.SetValue((value ?? throw new ArgumentNullException("value", "TableSubquery value can't be null.")), this);
                }
            }

            public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so the base GetBuilder works on this builder's
                // member in place.
                return ((this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref this.tableSubquery));
            }

            public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.tableSubquery.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetTableSubquerySlot()
            {
                // The ref-returning lambda gives the proxy the field itself, so writes through the
                // proxy reach this builder.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.tableSubquery);
            }

            /// <summary>
            /// With an origin, Copy applies the new subquery and keeps the origin's keyword,
            /// tracked by the builder's token. Otherwise SqlEmit gets only the subquery and the
            /// comments, and any ArgumentNullException it throws becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlUniquePredicate BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.tableSubquery.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.UniquePredicate(this.tableSubquery.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
