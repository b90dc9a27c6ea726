/*
 * Represents a temporal option node with two keyword children, Current (an SqlKeyword) and
 * ValidTime (a TdKeyword), as an immutable compound in the syntax tree. Internal constructors
 * check that neither child is null and then hand off to protected constructors that store the
 * fields. The error-node constructors leave both children unset. Generic tree walks reach the
 * children through GetSlot and SlotCount, Copy and Replace rebuild the node via TdEmit, and the
 * nested Serializer writes and reads the children in the fixed order Current then ValidTime.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// TdCurrentValidTimeOption class.
    /// </summary>
    public class TdCurrentValidTimeOption : TdTemporalOption
    {
        public readonly SqlKeyword Current;
        public readonly TdKeyword ValidTime;

        public const string NodeName = "CurrentValidTimeOption";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624371882L;


        /// <summary>
        /// The ternary always yields current, because MemberValidation either throws or returns
        /// true; it lets the null check run inside the constructor chain, before the storing
        /// constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCurrentValidTimeOption(SqlKeyword current, TdKeyword validTime)
            : this(MemberValidation(current, validTime) ? current : null, validTime, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, TdKeyword validTime)
        {
            // Only the first null child is reported: with both arguments null the exception names
            // "Current", and ValidTime is checked only once Current is non-null.
            var msg = current == null ? "Current" : validTime == null ? "ValidTime" : null;

            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdCurrentValidTimeOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one with the
        /// same children. It stores the arguments without any null check, and the Serializer calls
        /// it when rebuilding a node from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCurrentValidTimeOption(SqlKeyword current, TdKeyword validTime, int __filler) : base(0)
        {
            this.Current = current;
            this.ValidTime = validTime;
        }

        [ExcludeFromCodeCoverage]
        internal TdCurrentValidTimeOption(SqlKeyword current, TdKeyword validTime, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(current, validTime) ? current : null, validTime)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, marking a well-formed node; the ref
        /// LocationInfo constructor below passes true and leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCurrentValidTimeOption(ref LocationInfo locationInfo, SqlKeyword current, TdKeyword validTime)
            : base(ref locationInfo, false)
        {
            this.Current = current;
            this.ValidTime = validTime;
        }

        [ExcludeFromCodeCoverage]
        protected TdCurrentValidTimeOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal TdCurrentValidTimeOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCurrentValidTimeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCurrentValidTimeOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CurrentValidTimeOption; }
        }

        /// <summary>
        /// Slot indexes follow the declaration order, 0 for Current and 1 for ValidTime, matching
        /// SlotCount of 2; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                    case 0: return slot.Fill(this.Current);
                    case 1: return slot.Fill(this.ValidTime);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<TdCurrentValidTimeOption, Builder> Factory
        {
            // Created on first access and kept in the static field, so later calls return the same
            // NodeFactory.
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Emits a new node from the same Current and ValidTime instances through TdEmit, then
        /// TrackCopy records the clone as a copy of this node, using the token source when one is
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCurrentValidTimeOption Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TdEmit.Instance.CreateCurrentValidTimeOption(Current, ValidTime);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a fresh node is emitted from
            // the results, leaving this node itself unchanged.
            return TdEmit.Instance.CreateCurrentValidTimeOption(ctx.Apply<SqlKeyword>(Current), ctx.Apply<TdKeyword>(ValidTime));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCurrentValidTimeOption, Builder>
        {
            protected override TdCurrentValidTimeOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdCurrentValidTimeOption(ref location);
            }

            protected override TdCurrentValidTimeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCurrentValidTimeOption(text);
            }

            public override Builder CreateBuilder(TdCurrentValidTimeOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCurrentValidTimeOption>
        {
            public override long Key
            {
                get
                {
                    return TdCurrentValidTimeOption.uniqueKey;
                }
            }

            protected override void WriteChildren(TdCurrentValidTimeOption node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Current first, ValidTime
                // second.
                ctx.Write<SqlKeyword>(node.Current);
                ctx.Write<TdKeyword>(node.ValidTime);
            }

            protected override TdCurrentValidTimeOption CreateObject(SerializerContext ctx)
            {
                return new TdCurrentValidTimeOption((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }

        }

        /// <summary>
        /// Special builder for the node TdCurrentValidTimeOption
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCurrentValidTimeOption>
        {
            public Builder(TdCurrentValidTimeOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.CurrentValidTimeOption;
                }
            }

            /// <summary>
            /// With an origin node the result is a tracked copy of it. Otherwise TdEmit is asked
            /// for a node from the builder's comments alone, and any ArgumentNullException from it
            /// is turned into a missing-member exception by GetMissingMemberException.
            /// </summary>
            protected override TdCurrentValidTimeOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                        return TdEmit.Instance.CurrentValidTimeOption(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }

    }
}
