/*
 * Represents a pivot column given as a single SqlName, as a tree node with one child slot. The
 * internal constructors null-check that child before storing it. Copy, Replace and the Builder
 * each produce a new instance rather than changing this one, since Column is readonly. The
 * Serializer writes the child and reads it back in the same order. The NodeFactory supplies error
 * nodes built from a location or from raw text, and builders started from an existing node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    public class SqlPivotSingleColumn :
        SqlCompound,
        ISqlPivotColumn
    {
        /// <summary>
        /// The only child slot. The validating constructors guarantee it is non-null. The
        /// error-node constructors never assign it, so it stays null there.
        /// </summary>
        public readonly SqlName Column;
        
        public const string NodeName = "PivotSingleColumn";

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, before any field is set.
        /// Because validation either returns true or throws, the null branch of the conditional is
        /// never taken.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotSingleColumn(SqlName column)
            : this(MemberValidation(column) ? column : null, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName column)
        {
            string memberName = column is null ? "Column" :
                                null;
            if (memberName is not null)
            {
                throw new System.ArgumentNullException(memberName, "SqlPivotSingleColumn must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// The unused int only gives this unvalidated constructor a signature distinct from the
        /// internal one taking a single SqlName. Serializer.CreateObject calls it, so a
        /// deserialized node does not pass through MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotSingleColumn(
            SqlName column,
            int __filler)
            : base(0)
        {
            Column = column;
        }

        /// <summary>
        /// The same validation as the location-free overload, but it also records the source
        /// location and passes false as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotSingleColumn(SqlName column, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(column) ? column : null)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotSingleColumn(
            ref LocationInfo locationInfo, 
            SqlName column)
            : base(ref locationInfo, false)
        {
            Column = column;
        }


        /// <summary>
        /// Passes the caller's error flag through and leaves Column unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotSingleColumn(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {}

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; Column stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotSingleColumn(Sequence<PlainAtom> text) :
            base(text)
        {}

        /// <summary>
        /// Passes true as the error flag and leaves Column null. NodeFactory.CreateErrorNode(ref
        /// LocationInfo) builds its nodes through this constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotSingleColumn(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotSingleColumn(PlainAtom node) : 
            base(node)
        {}


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.PivotSingleColumn; }
        }

        /// <summary>
        /// Slot 0 is Column, matching a SlotCount of 1. Any other index, for example 1, throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Column);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory<SqlPivotSingleColumn,SqlPivotSingleColumn.Builder> factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlPivotSingleColumn,SqlPivotSingleColumn.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument means "keep the current value": Copy() duplicates the node, and Copy(x)
        /// swaps only Column, so Column cannot be cleared this way. TrackCopy then receives the new
        /// node together with the token source, which may be null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPivotSingleColumn Copy(
            SqlName column = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreatePivotSingleColumn(
                column ?? Column);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with Column passed through the replacer context; this instance is left
        /// as it is.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePivotSingleColumn(ctx.Apply(Column));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<SqlPivotSingleColumn,SqlPivotSingleColumn.Builder>
        {
            protected override SqlPivotSingleColumn CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotSingleColumn(ref location);
            }

            protected override SqlPivotSingleColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPivotSingleColumn(text);
            }

            public override Builder CreateBuilder(SqlPivotSingleColumn node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<SqlPivotSingleColumn>
        {
            /// <summary>
            /// Returns uniqueKey, the per-class constant declared at the end of the class.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes exactly one child. CreateObject must read exactly one back, in step with
            /// this.
            /// </summary>
            protected override void WriteChildren(
                SqlPivotSingleColumn node, 
                SerializerContext ctx)
            {
                ctx.Write(node.Column);
            }

            /// <summary>
            /// Casts the single value read back to SqlName before handing it to the filler
            /// constructor.
            /// </summary>
            protected override SqlPivotSingleColumn CreateObject(SerializerContext ctx)
            {
                return new SqlPivotSingleColumn(
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<SqlPivotSingleColumn>
        {
            /// <summary>
            /// Started from an existing node, the builder seeds its member with that node's Column,
            /// and BuildImpl then copies the origin instead of creating a node from scratch.
            /// </summary>
            public Builder(SqlPivotSingleColumn origin = null) :
                base(origin)
            {
                if (origin is not null)
                {
                    column.Value = origin.Column;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotSingleColumn;
                }
            }

            private BaseBuilder.Member<SqlName> column;

            public SqlName Column
            {
                get
                {
                    return column.Value;
                }
                set
                {
                    // Null is rejected here, so the only way the member can lack a value is never
                    // to set it.
                    column.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "Column value can't be null."),
                        this);
                }
            }

            /// <summary>
            /// Returns a nested builder for Column. The member is passed by ref so the base builder
            /// can update it in place; TNode narrows which SqlName subtype is built.
            /// </summary>
            public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :
                    SqlName
                where TBuilder :
                    Zenletia.Common.AST.BaseBuilder,
                    IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref column);
            }

            public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode :
                    SqlName
            {
                column.SetBuilder(builder, this);
            }

            /// <summary>
            /// Wraps the member in a proxy through a ref-returning accessor, so the proxy works on
            /// this builder's own field rather than on a copy.
            /// </summary>
            public MemberProxy<SqlName> GetColumnSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.column));
            }

            /// <summary>
            /// With an origin, Copy is used, so if column.GetValue() yields null, Copy's null
            /// fallback keeps the origin's Column. Without an origin, the node comes from SqlEmit,
            /// and any ArgumentNullException it throws is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPivotSingleColumn BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(column.GetValue(), CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.PivotSingleColumn(column.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Returned by Serializer.Key as this type's serializer key. It differs from the key
        /// declared in SqlPivotUnpivotTableReference.
        /// </summary>
        private const long uniqueKey = 639276723486351251L;
    }
}
