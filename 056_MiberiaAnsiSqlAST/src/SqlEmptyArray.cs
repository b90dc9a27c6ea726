/*
 * Defines the syntax-tree node for an empty array: a keyword followed by a left and a right
 * punctuator, held as three read-only children. The internal constructors call MemberValidation
 * inside their chaining expression to reject any null child before a protected constructor stores
 * the fields. The overloads taking a filler, a text sequence or only a location skip that check,
 * and the serializer and the error-node factory use them. GetSlot, the serializer and Replace all
 * visit the children in the same order: Array, then LeftPunctuator, then RightPunctuator. The
 * nested Builder edits only the two punctuators and produces either a copy of its origin node or a
 * fresh node from SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlEmptyArray : SqlCompound
    {
        /// <summary>
        /// Set once by the constructors; Copy always keeps Array, while the two punctuators can be
        /// swapped.
        /// </summary>
        public readonly SqlKeyword Array;
        public readonly SqlLbOrLbT LeftPunctuator;
        public readonly SqlRbOrRbT RightPunctuator;

        /// <summary>
        /// The conditional lets validation run inside the constructor chain: MemberValidation
        /// either throws or returns true, so array always passes through unchanged to the filler
        /// overload that stores the values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal SqlEmptyArray(
            SqlKeyword array,
            SqlLbOrLbT leftPunctuator,
            SqlRbOrRbT rightPunctuator)
            : this(MemberValidation(array, leftPunctuator, rightPunctuator) ? array : null, leftPunctuator, rightPunctuator, 0)
        {}

        /// <summary>
        /// Checks the children in declaration order and reports only the first null one by its
        /// member name; for example, a null array and a null leftPunctuator together throw with
        /// parameter name "Array".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword array, SqlLbOrLbT leftPunctuator, SqlRbOrRbT rightPunctuator)
        {
            var missingRequired =
                array == null ? nameof(Array) :
                leftPunctuator == null ? nameof(LeftPunctuator) :
                rightPunctuator == null ? nameof(RightPunctuator) :
                null;
            if (missingRequired != null)
            {
              throw new ArgumentNullException(missingRequired, "SqlEmptyArray must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlEmptyArray(
            SqlKeyword array,
            SqlLbOrLbT leftPunctuator,
            SqlRbOrRbT rightPunctuator, int __filler)
            : base(0)
        {
            this.Array = array;
            this.LeftPunctuator = leftPunctuator;
            this.RightPunctuator = rightPunctuator;
        }

        /// <summary>
        /// Runs the same validation as the first internal constructor, but also records the given
        /// location info and marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlEmptyArray(
            SqlKeyword array,
            SqlLbOrLbT leftPunctuator,
            SqlRbOrRbT rightPunctuator,
            ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(array, leftPunctuator, rightPunctuator) ? array : null, leftPunctuator, rightPunctuator)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlEmptyArray(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            SqlKeyword array,
            SqlLbOrLbT leftPunctuator,
            SqlRbOrRbT rightPunctuator)
            : base(ref locationInfo, isError: false)
        {
            this.Array = array;
            this.LeftPunctuator = leftPunctuator;
            this.RightPunctuator = rightPunctuator;
        }

        /// <summary>
        /// Leaves all three children null; the caller decides whether the node is flagged as an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlEmptyArray(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text atoms; the children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlEmptyArray(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only form always flags the node as an error and leaves the children null; the
        /// factory below uses it for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlEmptyArray(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError : true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlEmptyArray(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.EmptyArray;

        /// <summary>
        /// Slot indexes are fixed: 0 is Array, 1 LeftPunctuator and 2 RightPunctuator, matching a
        /// SlotCount of 3. Any other index throws, so adding a child means changing both this
        /// switch and SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Array);
                case 1: return slot.Fill(this.LeftPunctuator);
                case 2: return slot.Fill(this.RightPunctuator);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<SqlEmptyArray, SqlEmptyArray.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<SqlEmptyArray, SqlEmptyArray.Builder>
        {
            protected override SqlEmptyArray CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlEmptyArray(ref location);
            }
            protected override SqlEmptyArray CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlEmptyArray(text);
            }
            public override SqlEmptyArray.Builder CreateBuilder(SqlEmptyArray node) => new SqlEmptyArray.Builder(node);
        }

        public const string NodeName = "EmptyArray";
        private const long uniqueKey = 639276723486267523L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can discover it; Key
        /// returns the constant declared above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlEmptyArray>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in that same order and
            /// casts each to a fixed type, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlEmptyArray node, SerializerContext ctx)
            {
                ctx.Write(node.Array);
                ctx.Write(node.LeftPunctuator);
                ctx.Write(node.RightPunctuator);
            }
            protected override SqlEmptyArray CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check on its
                // children.
                return new SqlEmptyArray((SqlKeyword)ctx.Read(), (SqlLbOrLbT)ctx.Read(), (SqlRbOrRbT)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A null argument keeps the current punctuator, so a punctuator can be replaced but not
        /// cleared. The new node comes from CreateEmptyArray, and TrackCopy receives it along with
        /// the given token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlEmptyArray Copy(
            SqlLbOrLbT leftPunctuator = null,
            SqlRbOrRbT rightPunctuator = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateEmptyArray(this.Array, leftPunctuator ?? this.LeftPunctuator, rightPunctuator ?? this.RightPunctuator);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Rebuilds the node from each child after the replacer context has been applied to it,
            // in slot order.
            return SqlEmit.Instance.CreateEmptyArray(ctx.Apply(this.Array), ctx.Apply(this.LeftPunctuator), ctx.Apply(this.RightPunctuator));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlEmptyArray> {
            private global::Zenletia.Common.AST.BaseBuilder.Member<SqlLbOrLbT> leftPunctuator;
            private global::Zenletia.Common.AST.BaseBuilder.Member<SqlRbOrRbT> rightPunctuator;

            /// <summary>
            /// When starting from an existing node, the punctuators are preloaded so that members
            /// the caller leaves alone carry over into the built copy.
            /// </summary>
            public Builder(SqlEmptyArray origin = null) : base(origin) {
                if (origin is not null) {
                    this.leftPunctuator.Value = origin.LeftPunctuator;
                    this.rightPunctuator.Value = origin.RightPunctuator;
                }
            }

            public override int TypeId => SqlConstants.EmptyArray;

            public SqlLbOrLbT LeftPunctuator
            {
                get => this.leftPunctuator.Value;
                // Null is rejected when assigned, so a member set through this property is never
                // null.
                set => this.leftPunctuator.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(LeftPunctuator)} value can't be null."), this);
            }

            public TBuilder GetLeftPunctuatorBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLbOrLbT where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> =>
                ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.leftPunctuator);

            public void SetLeftPunctuatorBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlLbOrLbT =>
                leftPunctuator.SetBuilder(builder, this);

            public global::Zenletia.Common.AST.MemberProxy<SqlLbOrLbT> GetLeftPunctuatorSlot() =>
                BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.leftPunctuator);
            public SqlRbOrRbT RightPunctuator
            {
                get => this.rightPunctuator.Value;
                set => this.rightPunctuator.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(RightPunctuator)} value can't be null."), this);
            }

            public TBuilder GetRightPunctuatorBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRbOrRbT where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> =>
                ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.rightPunctuator);

            public void SetRightPunctuatorBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlRbOrRbT =>
                rightPunctuator.SetBuilder(builder, this);

            public global::Zenletia.Common.AST.MemberProxy<SqlRbOrRbT> GetRightPunctuatorSlot() =>
                BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.rightPunctuator);
            /// <summary>
            /// With an origin, builds a copy from the current member values and the copy-tracker
            /// token. Without one, it asks SqlEmit.EmptyArray for a new node with the builder's
            /// comments, and any ArgumentNullException thrown there is rethrown as the exception
            /// from GetMissingMemberException.
            /// </summary>
            protected override SqlEmptyArray BuildImpl() {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.leftPunctuator.GetValue(), this.rightPunctuator.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.EmptyArray(this.leftPunctuator.GetValue(), this.rightPunctuator.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
