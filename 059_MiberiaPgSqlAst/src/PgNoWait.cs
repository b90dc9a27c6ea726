/*
 * Holds one keyword child as a wait-option node of the Pg syntax tree and connects it to the
 * shared AST machinery. The internal constructors reject a null child before anything is stored,
 * while the protected ones either assign the child directly or build error nodes that keep only a
 * location or raw text. GetSlot and SlotCount expose the child to tree walkers by index. Copy and
 * Replace rebuild the node through PgEmit, and the nested serializer writes the child and reads it
 * back. The builder either copies an origin node or asks PgEmit for a new one carrying its
 * comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgNoWait : PgWaitOption
    {
        #region Fields

        /// <summary>
        /// The only child of the node; error nodes never assign it, so it stays null there.
        /// </summary>
        public readonly PgKeyword Nowait;

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor runs. It either returns true or throws, so the default branch of
        /// the conditional is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNoWait(PgKeyword nowait) : this(MemberValidation(nowait) ? nowait : default(PgKeyword), 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(PgKeyword nowait)
        {
            string message =
                nowait == null ? "Nowait" :
                null;
            if (message != null)
                throw new ArgumentNullException(message, "PgNoWait must not contain null members.");
            return true;
        }

        /// <summary>
        /// The Int32 parameter only makes this signature differ from the internal one-argument
        /// constructor. This constructor stores the child without a null check, and deserialization
        /// calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNoWait(
            PgKeyword nowait,
            Int32 __filler
            ) : base(0)
        {
            this.Nowait = nowait;
        }

        /// <summary>
        /// Applies the same null check, then builds a non-error node (isError false) that also
        /// records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNoWait(
            PgKeyword nowait,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nowait) ? nowait : default(PgKeyword))
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgNoWait(
            ref LocationInfo locationInfo,
            PgKeyword nowait) :
            base(
            ref locationInfo,
            false)
        {
            this.Nowait = nowait;
        }

        [ExcludeFromCodeCoverage]
        protected PgNoWait(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; Nowait is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNoWait(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location: isError true is passed to the base, and no child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNoWait(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgNoWait(PlainAtom node)
            : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.NoWait;

        #endregion

        #region Methods

        /// <summary>
        /// Index 0 is the only valid slot and maps to Nowait. Any other index throws, so callers
        /// must stay below SlotCount, which is 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Nowait);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion

        #region Factory

        /// <summary>
        /// The factory is created on first access and kept in the static field below. It turns a
        /// location or raw text into an error node and wraps existing nodes in builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgNoWait, PgNoWait.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgNoWait, PgNoWait.Builder>
        {
            protected override PgNoWait CreateErrorNode(ref LocationInfo location)
            {
                return new PgNoWait(ref location);
            }

            protected override PgNoWait CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNoWait(text);
            }

            public override Builder CreateBuilder(PgNoWait node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates a new node through PgEmit that holds the same child reference. TrackCopy then
        /// links the result to the source node for the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgNoWait Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateNoWait(this.Nowait);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Sends the child through the replacer context and builds a new node from whatever Apply
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateNoWait(ctx.Apply(this.Nowait));
        }
        #endregion

        #region Export

        public const string NodeName = "NoWait";
        #endregion

        #region Serialization

        /// <summary>
        /// The Export attribute lets MEF discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgNoWait>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes a single child; CreateObject reads exactly one value back in the same
            /// position.
            /// </summary>
            protected override void WriteChildren(PgNoWait node, SerializerContext ctx)
            {
                ctx.Write(node.Nowait);
            }

            protected override PgNoWait CreateObject(SerializerContext ctx)
            {
                return new PgNoWait((PgKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Returned as the serializer Key; each node type in these files uses its own value.
        /// </summary>
        private const long uniqueKey = 639276723732090323L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgNoWait>
        {
            public Builder(PgNoWait origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.NoWait;

            /// <summary>
            /// With an origin, the result is a copy of it that keeps its child. Otherwise PgEmit
            /// builds the node from the collected comments, and a null-argument failure is rethrown
            /// as a missing-member error.
            /// </summary>
            protected override PgNoWait BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return PgEmit.Instance.NoWait(this.Comments);
                }
                catch (ArgumentNullException a)
                {
                    throw this.GetMissingMemberException(a);
                }
            }

        }
        #endregion
    }
}
