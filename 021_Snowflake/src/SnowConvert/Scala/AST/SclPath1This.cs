/*
 * Represents the this keyword as a path element: an immutable syntax-tree node with one keyword
 * part, whose GetName returns this. Tree walkers see the keyword as its only slot, and Copy and
 * Replace rebuild the node through SclEmit.Instance. The nested Serializer writes and reads that
 * one keyword. The nested Builder has no editable members, so a build either copies the node it
 * started from or emits a new one that carries the collected comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Snowflake.SnowConvert.Scala.AST.SclConstants;

namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclPath1This : SclPath1
    {
        public readonly SclKeyword This;

        public const string NodeName = "Path1This";

        public override string GetName() => "this";

        /// <summary>
        /// Throws ArgumentNullException naming This when the keyword is null and otherwise returns
        /// true, which lets it sit inside a constructor-chain argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword @this)
        {
            var message =
            ReferenceEquals(@this, null) ? "This" :
            null;
            if (message != null)
                throw new ArgumentNullException(message, "SclPath1This must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclPath1This(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPath1This(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Called by the factory's CreateErrorNode; passing isError true marks the node as an error
        /// node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPath1This(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPath1This(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Path1This;

        /// <summary>
        /// Only index 0, the keyword, is valid, which matches a SlotCount of 1; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(This);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }

        private static Factory189 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPath1This, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get => factory ?? (factory = new Factory189());
        }

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 637655696278481383L;

        /// <summary>
        /// There is no part to override, so the copy reuses This, and TrackCopy links it to the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPath1This Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var _result = SclEmit.Instance.CreatePath1This(This);
            TrackCopy(_result, trackerTokenSource);
            return _result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreatePath1This(ctx.Apply(This));

        [ExcludeFromCodeCoverage]
        class Factory189 : Factory<SclPath1This, Builder>
        {
            protected override SclPath1This CreateErrorNode(ref LocationInfo location) => new SclPath1This(ref location);

            protected override SclPath1This CreateErrorNode(Sequence<PlainAtom> text) => new SclPath1This(text);

            public override Builder CreateBuilder(SclPath1This node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPath1This>
        {
            override public long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads back the one keyword written here and passes default as the
            /// second constructor argument, so the two methods must stay in step.
            /// </summary>
            override protected void WriteChildren(SclPath1This node, SerializerContext ctx)
            {
                ctx.Write<SclKeyword>(node.This);
            }

            override protected SclPath1This CreateObject(SerializerContext ctx) =>
                new SclPath1This(
                    (SclKeyword)ctx.Read(),
                    default);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPath1This>
        {
            [ExcludeFromCodeCoverage]
            public Builder(SclPath1This origin = default) : base(origin)
            {
            }

            override public int TypeId => SclConstants.Path1This;

            /// <summary>
            /// With an origin, the node is copied so that copy tracking is kept; otherwise
            /// SclEmit.Instance.Path1This gets only Comments, and an ArgumentNullException from it
            /// is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SclPath1This BuildImpl()
            {
                if (!ReferenceEquals(Origin, null))
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.Path1This(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
