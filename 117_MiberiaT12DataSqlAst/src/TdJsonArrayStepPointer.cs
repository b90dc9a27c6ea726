/*
 * An AST node for a JSON array step whose only child is a punctuator token, plus its factory,
 * serializer and builder. The internal constructors reject a null punctuator, while the error-node
 * constructors leave Pointer unset. Unlike the other step nodes, neither Copy nor the Builder
 * accepts a replacement child. Copy reuses the existing Pointer, and the Builder builds without an
 * origin through a TdEmit call that takes only the builder's Comments.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdJsonArrayStepPointer : TdJsonArrayStepElement
    {
        public readonly SqlPunctuator Pointer;

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws ArgumentNullException or returns true, so the null branch
        /// of the ternary is never reached.
        /// </summary>
        internal TdJsonArrayStepPointer(SqlPunctuator pointer)
            : this(MemberValidation(pointer) ? pointer : null, 0)
        {
        }

        private static bool MemberValidation(SqlPunctuator pointer)
        {
            if (pointer is null)
            {
                throw new System.ArgumentNullException("Pointer", "TdJsonArrayStepPointer must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the checking one. It skips
        /// the null check and calls base(0).
        /// </summary>
        protected TdJsonArrayStepPointer(SqlPunctuator pointer, int __filler) : base(0)
        {
            Pointer = pointer;
        }

        internal TdJsonArrayStepPointer(SqlPunctuator pointer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pointer) ? pointer : null)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a normal located node.
        /// </summary>
        protected TdJsonArrayStepPointer(ref LocationInfo locationInfo, SqlPunctuator pointer) : base(ref locationInfo, false)
        {
            Pointer = pointer;
        }

        protected TdJsonArrayStepPointer(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors pass text or a location to the base and never assign Pointer.
        /// </summary>
        protected internal TdJsonArrayStepPointer(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal TdJsonArrayStepPointer(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TdJsonArrayStepPointer(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => TdConstants.JsonArrayStepPointer;

        /// <summary>
        /// Slot 0 holds the punctuator, cast to Atom so that the atom overload of Fill is chosen.
        /// Any other index throws, consistent with SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Pointer);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;

        public static Factory<TdJsonArrayStepPointer, TdJsonArrayStepPointer.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copy has no child parameter, so a copy always carries the same Pointer as its source. It
        /// is registered through TrackCopy.
        /// </summary>
        public TdJsonArrayStepPointer Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TdJsonArrayStepPointer copy = TdEmit.Instance.CreateJsonArrayStepPointer(Pointer);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the punctuator, and a fresh node is emitted from the
            // result.
            return TdEmit.Instance.CreateJsonArrayStepPointer(ctx.Apply(Pointer));
        }

        private class NodeFactory : Factory<TdJsonArrayStepPointer, TdJsonArrayStepPointer.Builder>
        {
            protected override TdJsonArrayStepPointer CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonArrayStepPointer(ref location);
            }

            protected override TdJsonArrayStepPointer CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonArrayStepPointer(text);
            }

            public override TdJsonArrayStepPointer.Builder CreateBuilder(TdJsonArrayStepPointer node)
            {
                return new TdJsonArrayStepPointer.Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdJsonArrayStepPointer>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdJsonArrayStepPointer node, SerializerContext ctx)
            {
                // Only the punctuator is written, and CreateObject reads it back and casts it to
                // SqlPunctuator.
                ctx.Write(node.Pointer);
            }

            protected override TdJsonArrayStepPointer CreateObject(SerializerContext ctx)
            {
                SqlPunctuator pointer = (SqlPunctuator)ctx.Read();
                // The filler constructor is used, so the deserialized punctuator is not
                // null-checked.
                return new TdJsonArrayStepPointer(pointer, 0);
            }
        }

        /// <summary>
        /// The builder holds no member of its own, so there is no child to set before building.
        /// </summary>
        public class Builder : CompoundBuilder<TdJsonArrayStepPointer>
        {
            public Builder(TdJsonArrayStepPointer origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.JsonArrayStepPointer;

            /// <summary>
            /// With an Origin the result is a tracked copy of it. Otherwise the node comes from
            /// TdEmit given only Comments, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdJsonArrayStepPointer BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.JsonArrayStepPointer(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
