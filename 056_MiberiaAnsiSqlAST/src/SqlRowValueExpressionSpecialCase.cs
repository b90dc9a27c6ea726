/*
 * An AST node that wraps exactly one SqlRowValueSpecialCase child, with constructors for checked,
 * located, error and raw-text forms, a lazily created factory, copy and replace support,
 * serialization and a mutable Builder. The internal constructors check the child with
 * MemberValidation and then chain to protected constructors that store it without a check. The
 * serializer calls one of those unchecked constructors directly. Generic traversal sees the child
 * as slot 0. Builder keeps the child as a member and turns a missing child into the base class's
 * missing-member exception when it builds.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a row value expression special case.
    /// </summary>
    public class SqlRowValueExpressionSpecialCase : SqlRowValueExpression
    {
        /// <summary>
        /// The only child, assigned once in a constructor; the error-node and raw-text constructors
        /// never assign it, so it stays null there.
        /// </summary>
        public readonly SqlRowValueSpecialCase RowValueSpecialCase;

        /// <summary>
        /// Node kind constant for this expression.
        /// </summary>
        public const string NodeName = "RowValueExpressionSpecialCase";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723486174649L;

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null child throws before any base
        /// constructor runs. The ternary always yields the argument, because validation either
        /// returns true or throws. The 0 selects the unchecked overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRowValueExpressionSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase)
            : this(MemberValidation(rowValueSpecialCase) ? rowValueSpecialCase : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlRowValueSpecialCase rowValueSpecialCase)
        {
            // ex holds the parameter name to report, or null when the child is present.
            var ex = rowValueSpecialCase is null ? "RowValueSpecialCase" : null;

            if (ex != null)
            {
                throw new System.ArgumentNullException(ex, "SqlRowValueExpressionSpecialCase must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the child without a null check; the int parameter only gives this overload a
        /// different signature from the checked one, and CreateObject uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRowValueExpressionSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase, int __filler)
            : base(0)
        {
            RowValueSpecialCase = rowValueSpecialCase;
        }

        /// <summary>
        /// Located counterpart of the checked constructor; validation again runs before chaining.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRowValueExpressionSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rowValueSpecialCase) ? rowValueSpecialCase : null)
        {
        }

        /// <summary>
        /// Passes false as the base isError flag, marking a regular node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRowValueExpressionSpecialCase(ref LocationInfo locationInfo, SqlRowValueSpecialCase rowValueSpecialCase) : base(ref locationInfo, false)
        {
            RowValueSpecialCase = rowValueSpecialCase;
        }

        /// <summary>
        /// Leaves RowValueSpecialCase null and lets the caller choose the isError flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRowValueExpressionSpecialCase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error node built by NodeFactory.CreateErrorNode(text); the child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRowValueExpressionSpecialCase(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as isError; NodeFactory.CreateErrorNode(ref location) builds error nodes
        /// this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRowValueExpressionSpecialCase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRowValueExpressionSpecialCase(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.RowValueExpressionSpecialCase;

        /// <summary>
        /// Index 0 fills the slot with the child cast to ICompound; any other index throws, which
        /// matches SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill((ICompound)RowValueSpecialCase);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRowValueExpressionSpecialCase, Builder>
        {
            protected override SqlRowValueExpressionSpecialCase CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRowValueExpressionSpecialCase(ref location);
            }

            protected override SqlRowValueExpressionSpecialCase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRowValueExpressionSpecialCase(text);
            }

            public override Builder CreateBuilder(SqlRowValueExpressionSpecialCase node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returns the cached factory, creating it when it is still null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlRowValueExpressionSpecialCase, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The child is copied first, with both optional arguments passed through, and then wrapped
        /// in a new node. TrackCopy then receives the new node together with the tracker source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlRowValueExpressionSpecialCase Copy(SqlExpr nonParenthesizedValueExpressionPrimary = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateRowValueExpressionSpecialCase(
                RowValueSpecialCase.Copy(nonParenthesizedValueExpressionPrimary, trackerTokenSource));

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to the child and builds a new node around the result.
            return SqlEmit.Instance.CreateRowValueExpressionSpecialCase(ctx.Apply<SqlRowValueSpecialCase>(RowValueSpecialCase));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlRowValueExpressionSpecialCase>
        {
            /// <summary>
            /// Serialization key, taken from the node's private key constant.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlRowValueExpressionSpecialCase node, SerializerContext ctx)
            {
                // Writes only the child; location and error state are not written here.
                ctx.Write<SqlRowValueSpecialCase>(node.RowValueSpecialCase);
            }

            protected override SqlRowValueExpressionSpecialCase CreateObject(SerializerContext ctx)
            {
                // Reads the child back and uses the unchecked constructor, so a null read is
                // stored as is.
                return new SqlRowValueExpressionSpecialCase((SqlRowValueSpecialCase)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRowValueExpressionSpecialCase>
        {
            private Member<SqlRowValueSpecialCase> rowValueSpecialCase;

            public Builder(SqlRowValueExpressionSpecialCase origin = null)
                : base(origin)
            {
                // A builder with an origin starts from that node's child; without an origin the
                // member stays unset.
                if (origin != null)
                {
                    rowValueSpecialCase.Value = origin.RowValueSpecialCase;
                }
            }

            public override int TypeId => SqlConstants.RowValueExpressionSpecialCase;

            public SqlRowValueSpecialCase RowValueSpecialCase
            {
                get { return rowValueSpecialCase.Value; }
                // Null is rejected at assignment, before the member is changed.
                set { rowValueSpecialCase.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(RowValueSpecialCase)} value can't be null."), this); }
            }

            /// <summary>
            /// Gets or creates a builder for the SqlRowValueExpressionSpecialCase.RowValueSpecialCase field through a builder factory
            /// </summary>
            public TBuilder GetRowValueSpecialCaseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRowValueSpecialCase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so that GetBuilder works on the builder's own member.
                return GetBuilder(factory, ref rowValueSpecialCase);
            }

            /// <summary>
            /// Assigns a builder for the SqlRowValueExpressionSpecialCase.RowValueSpecialCase field
            /// </summary>
            public void SetRowValueSpecialCaseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRowValueSpecialCase
            {
                rowValueSpecialCase.SetBuilder(builder, this);
            }

            public MemberProxy<SqlRowValueSpecialCase> GetRowValueSpecialCaseSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.rowValueSpecialCase);
            }

            protected override SqlRowValueExpressionSpecialCase BuildImpl()
            {
                try
                {
                    // GetValue is called on the child member; an ArgumentNullException raised
                    // during the build is caught below.
                    return SqlEmit.Instance.RowValueExpressionSpecialCase(rowValueSpecialCase.GetValue());
                }
                catch (System.ArgumentNullException ane)
                {
                    // Replaces the ArgumentNullException with the exception built by
                    // GetMissingMemberException from it.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
