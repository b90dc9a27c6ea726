/*
 * Represents a constructor self-invocation in Scala: a `this` keyword followed by a sequence of
 * argument lists. Both children are required, and MemberValidation checks the keyword first, then
 * the arguments. GetSlot, Replace and the serializer visit the keyword and then the arguments, in
 * that order. The nested Builder edits only the argument lists. It builds by copying its origin,
 * which keeps the original keyword, or by calling SclEmit with the arguments and comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    [SuppressMessage("Microsoft.Design", "CA1001: Should not contain disposable members (by proxy)."), SuppressMessage(
         "Microsoft.Naming", "CA1720:Identifiers should not contain type names")]
    public partial class SclSelfInvocation: SclCompound
    {
        public readonly SclKeyword This;
        public readonly Sequence<SclArgumentExprs> ArgumentExprs;
        public const string NodeName = "SelfInvocation";
        private static SelfInvocationFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637662671005549973L;

        /// <summary>
        /// Reports only the first null child, checking This before ArgumentExprs, and otherwise
        /// returns true so it can be used inside a constructor-chaining expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Design", "IDE0060:Remove unused parameter")]
        static bool MemberValidation(SclKeyword @this, Sequence<SclArgumentExprs> argumentExprs)
        {
            string paramName = null;
            if(@this == null)
            paramName = "This";
            else if(argumentExprs == null)
            paramName = "ArgumentExprs";
            if( paramName != null )
                throw new System.ArgumentNullException(paramName, "SclSelfInvocation must not contain null members.");
            return true;
        }

        /// <summary>
        /// The location- and text-based constructors below create nodes without children. The
        /// factory uses them for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSelfInvocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclSelfInvocation(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclSelfInvocation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclSelfInvocation(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SelfInvocation;

        /// <summary>
        /// Index 0 is the keyword and index 1 is the argument sequence. Any other index throws, so
        /// SlotCount must stay at 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(This);
            if (index == 1)
                return ArgumentExprs.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SclSelfInvocation, Builder> Factory => factory ?? (factory = new SelfInvocationFactory());
        
        /// <summary>
        /// A null argumentExprs keeps the current list. The This keyword is always reused from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSelfInvocation Copy(Sequence<SclArgumentExprs> argumentExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateSelfInvocation(This, argumentExprs ?? ArgumentExprs);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Applies the replacer to both children in slot order and builds a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            SclEmit.Instance.CreateSelfInvocation(ctx.Apply(This), ctx.Apply(ArgumentExprs));

        [ExcludeFromCodeCoverage]
        private class SelfInvocationFactory : Factory<SclSelfInvocation, Builder>
        {
            protected override SclSelfInvocation CreateErrorNode(ref LocationInfo location) => new SclSelfInvocation(ref location);

            protected override SclSelfInvocation CreateErrorNode(Sequence<PlainAtom> text) => new SclSelfInvocation(text);

            public override Builder CreateBuilder(SclSelfInvocation node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclSelfInvocation>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the keyword and then the arguments. CreateObject must read them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(SclSelfInvocation node, SerializerContext ctx)
            {
                ctx.Write(node.This);
                node.ArgumentExprs.Serialize(ctx);
            }

            /// <summary>
            /// Passes 0 as the last argument, selecting a constructor that takes the children
            /// directly.
            /// </summary>
            protected override SclSelfInvocation CreateObject(SerializerContext ctx) =>
                new SclSelfInvocation((SclKeyword)ctx.Read(), Sequence<SclArgumentExprs>.Read(ctx), 0);
        }

        /// <summary>
        /// Tracks only the argument lists, either as a finished sequence or as a lazily made
        /// sequence builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSelfInvocation>
        {
            private Sequence<SclArgumentExprs> argumentExprs;
            private SequenceBuilder<SclArgumentExprs> argumentExprsBuilder;

            public Builder(SclSelfInvocation origin = null) : base(origin)
            {
                if (origin != null)
                    argumentExprs = origin.ArgumentExprs;
            }

            public override int TypeId => SclConstants.SelfInvocation;

            /// <summary>
            /// Built from the current argumentExprs on first access. Its output then takes priority
            /// in BuildImpl.
            /// </summary>
            public SequenceBuilder<SclArgumentExprs> ArgumentExprsBuilder =>
                argumentExprsBuilder ?? (argumentExprsBuilder = CreateSequenceBuilder(argumentExprs));

            public Sequence<SclArgumentExprs> ArgumentExprs
            {
                get => argumentExprs;
                set
                {
                    argumentExprs = value;
                    SetModified();
                    // Clearing the sequence builder makes later builder edits start from the newly
                    // assigned sequence.
                    argumentExprsBuilder = null;
                }
            }

            protected override SclSelfInvocation BuildImpl()
            {
                // Copying from the origin keeps its This keyword. The sequence builder's result is
                // used when one exists.
                if (Origin != null)
                    return Origin.Copy(argumentExprsBuilder?.Build() ?? argumentExprs, CopyTrackerToken);
                try
                {
                    // Any ArgumentNullException from SclEmit becomes the builder's missing-member
                    // exception.
                    return SclEmit.Instance.SelfInvocation(argumentExprsBuilder?.Build() ?? argumentExprs, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
