/*
 * Defines the value clause that may follow WITH in ALTER TABLE ... TO CURRENT: an abstract base
 * type with no children, and TdAlterTableWithDelete, a concrete clause holding only a DELETE
 * keyword. The concrete node follows the same pattern as the statement node. Validating internal
 * constructors forward to unchecked protected ones, GetSlot exposes the single child at ordinal 0,
 * the Serializer writes and reads that child, and the Builder rebuilds the node through TdEmit.
 * The Builder has no editable members, so building either copies the origin or emits a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Every constructor only forwards to TdCompound, so subclasses decide which children exist;
    /// the statement node's WithValue is typed against this base, so any subclass can fill it.
    /// </summary>
    public abstract class TdAlterTableToCurrentWithValue : TdCompound, IT12DataAst
    {
        public const string NodeName = "AlterTableToCurrentWithValue";

        [ExcludeFromCodeCoverage]
        protected TdAlterTableToCurrentWithValue(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableToCurrentWithValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableToCurrentWithValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableToCurrentWithValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableToCurrentWithValue(PlainAtom node)
            : base(node)
        {
        }
    }

    /// <summary>
    /// Single-child clause whose only content is the DELETE keyword.
    /// </summary>
    public class TdAlterTableWithDelete : TdAlterTableToCurrentWithValue
    {
        public readonly SqlKeyword Delete;

        public const string NodeName = "AlterTableWithDelete";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623927524L;

        /// <summary>
        /// Validation runs inside the constructor chain, so a null delete throws
        /// ArgumentNullException naming "Delete" before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterTableWithDelete(SqlKeyword delete)
            : this(MemberValidation(delete) ? delete : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword delete)
        {
            string missing = delete == null ? "Delete" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdAlterTableWithDelete must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload; __filler only gives it a separate signature, and the Serializer
        /// calls it with 0, so a deserialized keyword is not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterTableWithDelete(SqlKeyword delete, int __filler)
            : base(0)
        {
            Delete = delete;
        }

        [ExcludeFromCodeCoverage]
        internal TdAlterTableWithDelete(SqlKeyword delete, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(delete) ? delete : null)
        {
        }

        /// <summary>
        /// Unchecked location-carrying overload; it passes false as the error flag because the
        /// keyword is supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterTableWithDelete(ref LocationInfo locationInfo, SqlKeyword delete)
            : base(ref locationInfo, false)
        {
            Delete = delete;
        }

        /// <summary>
        /// Error-node constructors such as this one leave Delete unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterTableWithDelete(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAlterTableWithDelete(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAlterTableWithDelete(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableWithDelete(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.AlterTableWithDelete;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only ordinal 0 exists, matching a SlotCount of 1; any other index throws.
            if (index == 0)
            {
                return slot.Fill(Delete);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterTableWithDelete, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// There is nothing to change, so the copy is a new node emitted from the same Delete
        /// keyword and registered with the tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAlterTableWithDelete Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdAlterTableWithDelete copy = TdEmit.Instance.CreateAlterTableWithDelete(Delete);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The single keyword goes through the replacer context before a new clause is emitted.
            return TdEmit.Instance.CreateAlterTableWithDelete(ctx.Apply<SqlKeyword>(Delete));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAlterTableWithDelete, Builder>
        {
            protected override TdAlterTableWithDelete CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterTableWithDelete(ref location);
            }

            protected override TdAlterTableWithDelete CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterTableWithDelete(text);
            }

            public override Builder CreateBuilder(TdAlterTableWithDelete node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdAlterTableWithDelete>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdAlterTableWithDelete node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Delete);
            }

            protected override TdAlterTableWithDelete CreateObject(SerializerContext ctx)
            {
                // Reads back the one child that WriteChildren wrote, through the unchecked
                // constructor.
                return new TdAlterTableWithDelete((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAlterTableWithDelete>
        {
            public Builder(TdAlterTableWithDelete origin = null)
                : base(origin)
            {
            }

            public override int TypeId => TdConstants.AlterTableWithDelete;

            /// <summary>
            /// With an origin, the result is a tracked copy of it; otherwise TdEmit builds the
            /// clause from Comments alone, and any ArgumentNullException becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdAlterTableWithDelete BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.AlterTableWithDelete(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
