/*
 * Represents the DELETE event of a trigger as a syntax tree node with one keyword child, Delete.
 * Internal constructors run MemberValidation and then delegate to protected constructors that
 * store the field. The other constructors build error or text-only nodes for the nested
 * NodeFactory. GetSlot exposes the keyword as the only child, Copy and Replace rebuild the node
 * through SqlEmit.Instance, and the nested Serializer writes and reads that single child.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.AnsiSql.AST
{
    public class SqlDeleteTriggerEvent : SqlTriggerEvent
    {
        /// <summary>
        /// Keyword child; the validated constructors reject null here, but the serializer path
        /// stores whatever it reads.
        /// </summary>
        public readonly SqlKeyword Delete;

        /// <summary> Name of this node type as defined in the language specification. </summary>public const string NodeName = "DeleteTriggerEvent";

#pragma warning disable SA1202 // Elements must be ordered by access
        /// <summary> Unique key of this node type. </summary>
        private const long uniqueKey = 639276723486523431L;

#pragma warning restore SA1202
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes delete
        /// on; calling it inside the initializer makes the check run before the chained constructor
        /// stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDeleteTriggerEvent(SqlKeyword delete)
            : this(MemberValidation(delete) ? delete : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword delete)
        {
            // The reported name is the public field's name, Delete, not the parameter's, so the
            // exception shows which member was missing.
            string name = delete == null ? nameof(Delete) : (string)null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlDeleteTriggerEvent must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int argument only separates this storing constructor from the internal validated one
        /// with the same keyword parameter; no check runs here, so the serializer can build nodes
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeleteTriggerEvent(
            SqlKeyword delete,
            int __filler)
            : base(0)
        {
            this.Delete = delete;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDeleteTriggerEvent(SqlKeyword delete, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(delete) ? delete : null)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, so this is a regular node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeleteTriggerEvent(ref LocationInfo locationInfo, SqlKeyword delete)
            : base(ref locationInfo, false)
        {
            this.Delete = delete;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeleteTriggerEvent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDeleteTriggerEvent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and sets no keyword; NodeFactory.CreateErrorNode returns
        /// this form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDeleteTriggerEvent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeleteTriggerEvent(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DeleteTriggerEvent;

        /// <summary>
        /// Slot 0 is the keyword; any other index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Delete);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDeleteTriggerEvent, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SqlDeleteTriggerEvent CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDeleteTriggerEvent(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SqlDeleteTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDeleteTriggerEvent(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlDeleteTriggerEvent node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read of this property and kept in the static field
        /// for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDeleteTriggerEvent, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds a new node from the same Delete child via SqlEmit, then links it to this node
        /// through TrackCopy; the token source defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDeleteTriggerEvent Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDeleteTriggerEvent copy = SqlEmit.Instance.CreateDeleteTriggerEvent(this.Delete);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacer context maps the keyword child first, and the node is rebuilt around the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDeleteTriggerEvent(
                ctx.Apply(this.Delete));
        }

        /// <summary> Builder class to generate <see cref="SqlDeleteTriggerEvent"/> nodes to be used specifically for replacements</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDeleteTriggerEvent>
        {
            public Builder(SqlDeleteTriggerEvent origin = null)
                : base(origin)
            {
            }

             public override int TypeId => SqlConstants.DeleteTriggerEvent;

            /// <summary>
            /// An origin node takes priority, and the result is its copy tagged with the builder's
            /// tracker token. Otherwise SqlEmit builds the node from the builder's comments, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlDeleteTriggerEvent BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.DeleteTriggerEvent(
                        this.Comments);
                }
                catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
        }

        /// <summary> Serializer class to support the serialization of <see cref="SqlDeleteTriggerEvent"/> nodes.</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDeleteTriggerEvent>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlDeleteTriggerEvent node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Delete);
            }

            /// <summary>
            /// Reads back the one child that WriteChildren wrote and uses the unchecked storing
            /// constructor, so no null check runs on the value read.
            /// </summary>
            protected override SqlDeleteTriggerEvent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlDeleteTriggerEvent(
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }
    }
}
