/*
 * Builder for WITHIN GROUP (ORDER BY ...) nodes. It keeps nullable flags for the optional WITHIN
 * and GROUP keywords, plus a Member slot for the ORDER BY child that can hold either a finished
 * node or a nested builder. When an origin is given, the constructor seeds the flags and the ORDER
 * BY value from it. BuildImpl then either copies the origin with those choices or emits a new node
 * through SqlEmit, preferring the result of a nested ORDER BY builder over a stored value.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithinGroup
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithinGroup>
        {
            /// <summary>
            /// Null keeps the origin's keyword in Copy; true requests the keyword and false removes
            /// it. The group flag follows the same rule.
            /// </summary>
            private bool? within;
            private bool? group;
            /// <summary>
            /// Holds either a node value or a builder; when a builder is present, BuildImpl uses
            /// its built result.
            /// </summary>
            private Member<SqlOrderBy> orderBy;
            
            [ExcludeFromCodeCoverage]
            public Builder(SqlWithinGroup origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // A present keyword sets its flag to true; an absent one leaves the flag null,
                    // which Copy reads as keep.
                    if (origin.Within.HasValue)
                    {
                        within = origin.Within.HasValue;
                    }
                    if (origin.Group.HasValue)
                    {
                        group = origin.Group.HasValue;
                    }
                    // Seeds the slot directly through Value, without the null check that the
                    // OrderBy setter applies.
                    orderBy.Value = origin.OrderBy;
                }
            }
            
            public override int TypeId
            {
                get { return SqlConstants.WithinGroup; }
            }
            
            public bool? Within
            {
                [ExcludeFromCodeCoverage]
                get { return within; }
                [ExcludeFromCodeCoverage]
                set
                {
                    within = value;
                    SetModified();
                }
            }
            
            public bool? Group
            {
                [ExcludeFromCodeCoverage]
                get { return group; }
                [ExcludeFromCodeCoverage]
                set
                {
                    group = value;
                    SetModified();
                }
            }
            
            public SqlOrderBy OrderBy
            {
                get { return orderBy.Value; }
                // Null is refused because the node requires an ORDER BY; the builder itself is
                // passed along with the value.
                set { orderBy.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OrderBy value can't be null."), this); }
            }
            
            [ExcludeFromCodeCoverage]
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlOrderBy where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // The slot is passed by reference, so the shared GetBuilder helper can read and
                // update orderBy in place.
                return ((IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy);
            }
            
            [ExcludeFromCodeCoverage]
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                // Overload that uses SqlOrderBy's own factory, returning its Builder type.
                return GetOrderByBuilder(SqlOrderBy.Factory);
            }
            
            [ExcludeFromCodeCoverage]
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlOrderBy
            {
                orderBy.SetBuilder(builder, this);
            }
            
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                // The static lambda returns the field by reference. This lets the proxy reach
                // orderBy on whichever builder it is handed without capturing this instance.
                return CreateMemberProxy(this, static builder => ref builder.orderBy);
            }
            
            protected override SqlWithinGroup BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested builder wins when one is set; otherwise the stored value is used.
                    // If both are null on this path, Copy falls back to the origin's OrderBy.
                    return Origin.Copy(within, group, (this.orderBy.Builder?.Build()) ?? (orderBy.Value), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WithinGroup(within, group, (this.orderBy.Builder?.Build()) ?? (orderBy.Value), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building or emitting is rethrown as
                    // the base builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
