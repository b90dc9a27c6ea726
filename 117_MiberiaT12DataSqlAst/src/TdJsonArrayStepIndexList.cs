/*
 * An AST node for a JSON array step that holds a comma-separated sequence of SQL expressions, plus
 * its factory, serializer and builder. The internal constructors check that the list is non-null
 * and then chain to protected constructors that assign it. The error-node constructors leave
 * IndexList unset. Copy, Replace and the Builder all create new nodes through TdEmit.Instance. The
 * Serializer writes the list and reads it back through the unchecked constructor.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdJsonArrayStepIndexList : TdJsonArrayStepElement
    {
        public readonly Sequence<SqlExpr, SqlComma> IndexList;

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so a null list throws before any
        /// base constructor runs. It either throws or returns true, so the ternary's null branch is
        /// never taken.
        /// </summary>
        internal TdJsonArrayStepIndexList(Sequence<SqlExpr, SqlComma> indexList)
            : this(MemberValidation(indexList) ? indexList : null, 0)
        {
        }

        private static bool MemberValidation(Sequence<SqlExpr, SqlComma> indexList)
        {
            if (indexList is null)
            {
                throw new System.ArgumentNullException("IndexList", "TdJsonArrayStepIndexList must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the checking one. It skips
        /// the null check and calls base(0) instead of passing a location.
        /// </summary>
        protected TdJsonArrayStepIndexList(Sequence<SqlExpr, SqlComma> indexList, int __filler) : base(0)
        {
            IndexList = indexList;
        }

        internal TdJsonArrayStepIndexList(Sequence<SqlExpr, SqlComma> indexList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indexList) ? indexList : null)
        {
        }

        /// <summary>
        /// The location-carrying path marks the node as not an error by passing isError false,
        /// unlike the constructor below that takes only a location.
        /// </summary>
        protected TdJsonArrayStepIndexList(ref LocationInfo locationInfo, Sequence<SqlExpr, SqlComma> indexList) : base(ref locationInfo, false)
        {
            IndexList = indexList;
        }

        protected TdJsonArrayStepIndexList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors pass text or a location to the base and never assign IndexList.
        /// </summary>
        protected internal TdJsonArrayStepIndexList(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal TdJsonArrayStepIndexList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TdJsonArrayStepIndexList(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => TdConstants.JsonArrayStepIndexList;

        /// <summary>
        /// Index 0 is the only child. The sequence fills the slot itself, and any other index
        /// throws, consistent with SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return IndexList.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Factory<TdJsonArrayStepIndexList, TdJsonArrayStepIndexList.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument, which is the default, keeps the current list, so Copy cannot clear
        /// IndexList. The new node is registered through TrackCopy with the given token source.
        /// </summary>
        public TdJsonArrayStepIndexList Copy(Sequence<SqlExpr, SqlComma> indexList = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TdJsonArrayStepIndexList copy = TdEmit.Instance.CreateJsonArrayStepIndexList(indexList ?? this.IndexList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the list, and a fresh node is emitted from the result.
            return TdEmit.Instance.CreateJsonArrayStepIndexList(ctx.Apply(IndexList));
        }

        private class NodeFactory : Factory<TdJsonArrayStepIndexList, TdJsonArrayStepIndexList.Builder>
        {
            protected override TdJsonArrayStepIndexList CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonArrayStepIndexList(ref location);
            }

            protected override TdJsonArrayStepIndexList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayStepIndexList(text);
            }

            public override TdJsonArrayStepIndexList.Builder CreateBuilder(TdJsonArrayStepIndexList node)
            {
                return new TdJsonArrayStepIndexList.Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdJsonArrayStepIndexList>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Only IndexList is written here, and CreateObject must read it back in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdJsonArrayStepIndexList node, SerializerContext ctx)
            {
                node.IndexList.Serialize(ctx);
            }

            protected override TdJsonArrayStepIndexList CreateObject(SerializerContext ctx)
            {
                Sequence<SqlExpr, SqlComma> indexList = Sequence<SqlExpr, SqlComma>.Read(ctx);
                // The filler constructor is used, so the deserialized list is not null-checked.
                return new TdJsonArrayStepIndexList(indexList, 0);
            }
        }

        public class Builder : CompoundBuilder<TdJsonArrayStepIndexList>
        {
            /// <summary>
            /// The builder keeps a plain list and, once requested, a sequence builder seeded from
            /// it. The builder's output wins in BuildImpl.
            /// </summary>
            private Sequence<SqlExpr, SqlComma> indexList;
            private SequenceBuilder<SqlExpr, SqlComma> indexListBuilder;

            public Builder(TdJsonArrayStepIndexList origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    indexList = origin.IndexList;
                }
            }

            public override int TypeId => TdConstants.JsonArrayStepIndexList;

            /// <summary>
            /// The sequence builder is created on first access from whatever indexList holds at
            /// that moment.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> IndexListBuilder => indexListBuilder ?? (indexListBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(indexList));

            public Sequence<SqlExpr, SqlComma> IndexList
            {
                get
                {
                    return indexList;
                }
                // Dropping the sequence builder makes a directly assigned list take effect.
                // Otherwise BuildImpl would still prefer the stale builder's Build() result.
                set
                {
                    indexList = value;
                    SetModified();
                    indexListBuilder = null;
                }
            }

            /// <summary>
            /// With an Origin the result is a tracked Copy of it. Otherwise TdEmit builds a new
            /// node, and any ArgumentNullException it raises is rethrown as the missing-member
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override TdJsonArrayStepIndexList BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(indexListBuilder?.Build() ?? indexList, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.JsonArrayStepIndexList(indexListBuilder?.Build() ?? indexList);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
