/*
 * Models the column-definition form of a table type's options: a node wrapping one required
 * SqlTableElementList. The internal constructors reject a null list; the protected filler and
 * located constructors only assign it. GetSlot exposes the list as the only slot, and the
 * Serializer writes and reads that single child. Copy also copies the inner list, passing along
 * the new elements and the tracker source, so both levels are tracked. The nested Builder always
 * emits a new node and has no separate path for an origin.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlTableTypeColumnDefinition : SqlTableTypeOptions
    {
        /// <summary>
        /// The only child, holding the table element list that this node wraps.
        /// </summary>
        public readonly SqlTableElementList ColumnDefintionList;

        public const string NodeName = "TableTypeColumnDefinition";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486556913L;

        [ExcludeFromCodeCoverage]
        internal SqlTableTypeColumnDefinition(SqlTableElementList columnDefintionList)
            : this(MemberValidation(columnDefintionList) ? columnDefintionList : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTableElementList columnDefintionList)
        {
            // With a single required member, null can only be reported under
            // "ColumnDefintionList".
            string missing = columnDefintionList is null ? "ColumnDefintionList" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlTableTypeColumnDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter separates this non-validating overload from the validating internal
        /// constructor; deserialization uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableTypeColumnDefinition(SqlTableElementList columnDefintionList, int __filler) : base(0)
        {
            ColumnDefintionList = columnDefintionList;
        }

        /// <summary>
        /// Validates the list, then records location information through the base constructor with
        /// the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableTypeColumnDefinition(SqlTableElementList columnDefintionList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnDefintionList) ? columnDefintionList : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableTypeColumnDefinition(ref LocationInfo locationInfo, SqlTableElementList columnDefintionList)
            : base(ref locationInfo, false)
        {
            ColumnDefintionList = columnDefintionList;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableTypeColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableTypeColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node marked as such by the base; the list stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTableTypeColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableTypeColumnDefinition(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TableTypeColumnDefinition;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
            if (index == 0)
            {
                return slot.Fill((ICompound)ColumnDefintionList);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableTypeColumnDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Delegates to ColumnDefintionList.Copy with the given elements and tracker source, so the
        /// inner list is copied and tracked as well. The new list is wrapped in a new node, and
        /// that node is tracked too. How a null tableElements is handled is decided by the inner
        /// Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTableTypeColumnDefinition Copy(Sequence<ISqlTableElement, SqlComma> tableElements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlTableTypeColumnDefinition copy = SqlEmit.Instance.CreateTableTypeColumnDefinition(ColumnDefintionList.Copy(tableElements, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the list through the replacer context and emits a new node around the result.
            return SqlEmit.Instance.CreateTableTypeColumnDefinition(ctx.Apply<SqlTableElementList>(ColumnDefintionList));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableTypeColumnDefinition, Builder>
        {
            protected override SqlTableTypeColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableTypeColumnDefinition(ref location);
            }

            protected override SqlTableTypeColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableTypeColumnDefinition(text);
            }

            public override Builder CreateBuilder(SqlTableTypeColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTableTypeColumnDefinition>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlTableTypeColumnDefinition node, SerializerContext ctx)
            {
                // One child is written, and CreateObject reads exactly one back.
                ctx.Write(node.ColumnDefintionList);
            }

            protected override SqlTableTypeColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Skips null validation by calling the filler constructor with the deserialized
                // list.
                return new SqlTableTypeColumnDefinition((SqlTableElementList)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableTypeColumnDefinition>
        {
            private BaseBuilder.Member<SqlTableElementList> columnDefintionList;

            public Builder(SqlTableTypeColumnDefinition origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Seeds the builder with the origin's list so that an unchanged builder
                    // reproduces it.
                    columnDefintionList.Value = origin.ColumnDefintionList;
                }
            }

            public override int TypeId => SqlConstants.TableTypeColumnDefinition;

            public SqlTableElementList ColumnDefintionList
            {
                get => columnDefintionList.Value;
                // Rejects null immediately because the list is required.
                set => columnDefintionList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnDefintionList value can't be null."), this);
            }

            public TBuilder GetColumnDefintionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTableElementList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableElementList, TNode, TBuilder>(factory, ref columnDefintionList);
            }

            /// <summary>
            /// Convenience overload that uses SqlTableElementList's own factory and builder type.
            /// </summary>
            public SqlTableElementList.Builder GetColumnDefintionListBuilder()
            {
                return GetColumnDefintionListBuilder<SqlTableElementList, SqlTableElementList.Builder>(SqlTableElementList.Factory);
            }

            public void SetColumnDefintionListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableElementList
            {
                columnDefintionList.SetBuilder((IAstBuilder<SqlTableElementList>)builder, this);
            }

            public MemberProxy<SqlTableElementList> GetColumnDefintionListSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's member
                // field.
                return BaseBuilder.CreateMemberProxy<Builder, SqlTableElementList>(this, builder => ref builder.columnDefintionList);
            }

            protected override SqlTableTypeColumnDefinition BuildImpl()
            {
                try
                {
                    // A child builder, when set, takes precedence over the stored list. There is
                    // no Origin branch, so even a builder seeded from a node emits a fresh node
                    // without TrackCopy. A missing list surfaces as ArgumentNullException and is
                    // turned into a missing-member exception.
                    return SqlEmit.Instance.TableTypeColumnDefinition(((IBuilder<SqlTableElementList>)columnDefintionList.Builder)?.Build() ?? columnDefintionList.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
