/*
 * Models the CURRENT ROW window frame start as an AST node with two keyword children, Current and
 * Row. The internal constructors check for nulls through MemberValidation before chaining to
 * protected constructors that assign the fields, while the error constructors leave the fields
 * unset. GetSlot, SlotCount and the Serializer share the order Current, then Row. The Builder has
 * no editable members, so it either copies its origin node or asks SqlEmit for a new node, passing
 * only the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The SQL CURRENT ROW clause.
    /// </summary>
    public class SqlWindowCurrentRow : SqlWindowFrameStart
    {
        /// <summary>
        /// The <see cref="SqlWindowCurrentRow" /> fixed string.
        /// </summary>
        public const string NodeName = "WindowCurrentRow";

        /// <summary>
        /// The CURRENT keyword.
        /// </summary>
        public readonly SqlKeyword Current;

        /// <summary>
        /// The ROW keyword.
        /// </summary>
        public readonly SqlKeyword Row;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which tags serialized data for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486583766L;

        /// <summary>
        /// MemberValidation throws on a null keyword and otherwise returns true. Because it runs in
        /// the this(...) arguments, the check happens before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowCurrentRow(SqlKeyword current, SqlKeyword row)
            : this(MemberValidation(current, row) ? current : null, row, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, SqlKeyword row)
        {
            // Current is checked first. If both keywords are null, the exception names "Current".
            string missingMember = current is null ? "Current"
                : row is null ? "Row"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlWindowCurrentRow must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only separates this overload from the validating constructor. It assigns the
        /// fields unchecked and is used by the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowCurrentRow(SqlKeyword current, SqlKeyword row, int __filler)
            : base(0)
        {
            Current = current;
            Row = row;
        }

        /// <summary>
        /// Same validation, but it also carries source location and chains with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowCurrentRow(SqlKeyword current, SqlKeyword row, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(current, row) ? current : null, row)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowCurrentRow(ref LocationInfo locationInfo, SqlKeyword current, SqlKeyword row)
            : base(ref locationInfo, false)
        {
            Current = current;
            Row = row;
        }

        /// <summary>
        /// This overload and the ones below create nodes whose keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowCurrentRow(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWindowCurrentRow(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode, with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowCurrentRow(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowCurrentRow(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.WindowCurrentRow;

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Current and index 1 is Row, matching SlotCount (2) and the Serializer's
            // order.
            if (index == 0)
            {
                return slot.Fill(Current);
            }
            if (index == 1)
            {
                return slot.Fill(Row);
            }
            // Any index other than 0 or 1 is rejected.
            throw new ArgumentException("Index out of bounds");
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory for <see cref="SqlWindowCurrentRow" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowCurrentRow, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWindowCurrentRow Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords are reused from this node, since Copy offers no replacements.
            SqlWindowCurrentRow copy = SqlEmit.Instance.CreateWindowCurrentRow(Current, Row);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateWindowCurrentRow(ctx.Apply<SqlKeyword>(Current), ctx.Apply<SqlKeyword>(Row));

        /// <summary>
        /// Gives the generic factory its error-node and builder constructors for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowCurrentRow, Builder>
        {
            protected override SqlWindowCurrentRow CreateErrorNode(ref LocationInfo location) =>
                new SqlWindowCurrentRow(ref location);

            protected override SqlWindowCurrentRow CreateErrorNode(Sequence<PlainAtom> text) =>
                new SqlWindowCurrentRow(text);

            public override Builder CreateBuilder(SqlWindowCurrentRow node) =>
                new Builder(node);
        }

        /// <summary>
        /// The Export attribute makes this class available to System.ComponentModel.Composition as
        /// an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowCurrentRow>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlWindowCurrentRow node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Current);
                ctx.Write<SqlKeyword>(node.Row);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so Current is read before Row. The filler
            /// constructor skips the null check.
            /// </summary>
            protected override SqlWindowCurrentRow CreateObject(SerializerContext ctx) =>
                new SqlWindowCurrentRow((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }

        /// <summary>
        /// Builder for <see cref="SqlWindowCurrentRow" /> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowCurrentRow>
        {
            /// <summary>
            /// There are no member fields to seed from the origin; it is only kept for BuildImpl.
            /// </summary>
            public Builder(SqlWindowCurrentRow origin = null)
                : base(origin)
            {
            }

            public override int TypeId => SqlConstants.WindowCurrentRow;

            protected override SqlWindowCurrentRow BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keywords.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Only the comments are passed on.
                    return SqlEmit.Instance.WindowCurrentRow(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null-argument failure is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
