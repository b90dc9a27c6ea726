/*
 * Immutable syntax-tree node with a required TdsKeyword and an optional TdsUpdateDeleteKeyword
 * held in an Option, exposed in that order through GetSlot, serialization and Replace. The
 * internal constructors reject a null keyword before chaining to protected constructors that only
 * assign fields; the serializer and the error-node factory paths skip that check. Copy, Replace
 * and the Builder create new nodes through TdsEmit.Instance. The Builder edits only the optional
 * keyword and rebuilds through Copy when it starts from an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTPumpDmlLabelMissing
        : TdsStat, ITPump, IAst, IVisitable<IAst>, ILocatable
    {
        public readonly TdsKeyword Missing;
        /// <summary>
        /// May be empty. No constructor checks it, and GetSlot and the serializer pass it through
        /// the Option's own Fill and Serialize.
        /// </summary>
        public readonly Option<TdsUpdateDeleteKeyword> UpdateDelete;
        public const string NodeName = "TPumpDmlLabelMissing";
        static NodeFactory factory;
        private const long uniqueKey = 639276723739451034L;

        /// <summary>
        /// Validation runs inside the this(...) arguments because no statements may come before the
        /// chained call. Only Missing is checked, since UpdateDelete is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelMissing(TdsKeyword missing, Option<TdsUpdateDeleteKeyword> updateDelete)
            : this(MemberValidation(missing) ? missing : null, updateDelete, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword missing)
        {
            var paramName =
                missing == null
                    ? "Missing"
                    : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdsTPumpDmlLabelMissing must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without checks; used after validation and by Serializer.CreateObject.
        /// The int parameter only tells this overload apart from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMissing(TdsKeyword missing, Option<TdsUpdateDeleteKeyword> updateDelete,
            int __filler) : base(0)
        {
            this.Missing = missing;
            this.UpdateDelete = updateDelete;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelMissing(TdsKeyword missing, Option<TdsUpdateDeleteKeyword> updateDelete,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(missing) ? missing : null, updateDelete)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMissing(ref LocationInfo locationInfo, TdsKeyword missing,
            Option<TdsUpdateDeleteKeyword> updateDelete) : base(ref locationInfo, false)
        {
            this.Missing = missing;
            this.UpdateDelete = updateDelete;
        }

        /// <summary>
        /// Leaves both fields at their defaults. The overloads below are what NodeFactory uses for
        /// error nodes, built from raw text or from a location with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMissing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelMissing(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelMissing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMissing(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TPumpDmlLabelMissing; }
        }

        /// <summary>
        /// Index 0 is the keyword and index 1 delegates to the Option, which fills the slot
        /// according to whether it holds a value. Any other index throws, which matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Missing);
                case 1: return this.UpdateDelete.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelMissing.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The parameter is a nullable Option: leaving it null keeps the current UpdateDelete,
        /// while passing any Option, even an empty one, replaces it. Missing is always reused from
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpDmlLabelMissing Copy(Option<TdsUpdateDeleteKeyword>? updateDelete = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsTPumpDmlLabelMissing result =
                TdsEmit.Instance.CreateTPumpDmlLabelMissing(this.Missing,
                    updateDelete.HasValue ? updateDelete.Value : this.UpdateDelete);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply over both children, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTPumpDmlLabelMissing(
                ctx.Apply(this.Missing),
                ctx.Apply(this.UpdateDelete));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelMissing.Builder>
        {
            protected override TdsTPumpDmlLabelMissing CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpDmlLabelMissing(ref location);
            }

            protected override TdsTPumpDmlLabelMissing CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpDmlLabelMissing(text);
            }

            public override TdsTPumpDmlLabelMissing.Builder CreateBuilder(TdsTPumpDmlLabelMissing node)
            {
                return new TdsTPumpDmlLabelMissing.Builder(node);
            }
        }

        /// <summary>
        /// Writes the keyword and then the Option; CreateObject reads them back in that order and
        /// passes them to the unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpDmlLabelMissing>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsTPumpDmlLabelMissing node, SerializerContext ctx)
            {
                ctx.Write<TdsKeyword>(node.Missing);
                node.UpdateDelete.Serialize(ctx);
            }

            protected override TdsTPumpDmlLabelMissing CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpDmlLabelMissing((TdsKeyword) ctx.Read(),
                    Option<TdsUpdateDeleteKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Edits only the optional keyword; when the builder starts from a node, Missing comes from
        /// that origin through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpDmlLabelMissing>
        {
            TdsUpdateDeleteKeyword updateDelete;

            /// <summary>
            /// Copies the origin's keyword only when its Option holds one; otherwise the field
            /// stays null.
            /// </summary>
            public Builder(TdsTPumpDmlLabelMissing origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.UpdateDelete.HasValue)
                    {
                        this.updateDelete = origin.UpdateDelete.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TPumpDmlLabelMissing; }
            }

            public TdsUpdateDeleteKeyword UpdateDelete
            {
                get { return this.updateDelete; }
                // No null check here, unlike required members, because the keyword is optional.
                set
                {
                    this.updateDelete = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, passes the stored keyword to Copy as the replacement UpdateDelete
            /// and tracks the copy with CopyTrackerToken. Without one, emits a new node that
            /// carries the builder's comments, and GetMissingMemberException converts any
            /// ArgumentNullException.
            /// </summary>
            protected override TdsTPumpDmlLabelMissing BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.updateDelete, this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.TPumpDmlLabelMissing(
                        this.updateDelete,
                        this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
