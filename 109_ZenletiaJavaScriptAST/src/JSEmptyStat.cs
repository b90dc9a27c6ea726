/*
 * A syntax-tree node for the JavaScript empty statement, whose only child is its semicolon
 * punctuator. Regular construction rejects a null semicolon. Error constructors let a parser keep
 * a placeholder node built from a location, raw text or a plain atom. Copy and Replace rebuild the
 * node through JSEmit.Instance, and the nested factory, serializer and builder give the framework
 * the create, round-trip and edit paths for this node type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// EmptyStat
    /// </summary>
    public class JSEmptyStat : JSStat
    {
        /// <summary>
        /// The semicolon portion of this instance.
        /// </summary>
        public readonly JSPunctuator Semicolon;

        /// <summary>
        /// One slot, matching the single child that GetSlot exposes at index 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "EmptyStat";
        private static NodeFactory factory;

        /// <summary>
        /// Key this node's serializer reports; it must stay unchanged for data already written to
        /// keep matching this serializer.
        /// </summary>
        private const long uniqueKey = 635931956084946509L;

        /// <summary>
        /// Public-facing entry point: it validates first, then chains to the protected constructor,
        /// whose dummy int only tells the two overloads apart.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSEmptyStat(JSPunctuator semicolon)
          : this(MemberValidation(semicolon) ? semicolon : null, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator semicolon)
        {
            // Names the null member, so the ArgumentNullException carries "Semicolon" as its
            // parameter name.
            string failed =
              null == semicolon ? "Semicolon" : null;

            if (null != failed)
                throw new System.ArgumentNullException(failed, "JSEmptyStat must not contain null members.");

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSEmptyStat(JSPunctuator semicolon, int __filler)
          : base(0)
        {
            this.Semicolon = semicolon;
        }


        /// <summary>
        /// Same validation, but the location is kept for a node that came from parsed source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSEmptyStat(JSPunctuator semicolon, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(semicolon) ? semicolon : null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSEmptyStat(ref LocationInfo locationInfo, JSPunctuator semicolon)
          : base(ref locationInfo, false)
        {
            this.Semicolon = semicolon;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSEmptyStat(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JSEmptyStat(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Marks the node as an error node at the given location, with no semicolon set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JSEmptyStat(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSEmptyStat(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.EmptyStat;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid; any other index throws, since SlotCount is 1.
            if (0 == index)
                return slot.Fill(Semicolon);
            else
                throw new System.ArgumentException("Index out of bounds");
        }


        /// <summary>
        /// Creates the factory on first access and reuses that instance afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<JSEmptyStat, Builder> Factory =>
          factory ?? (factory = new NodeFactory());

        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JSEmptyStat Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through the emitter, so the copy keeps the same semicolon object, and TrackCopy
            // records the copy against the optional tracker source.
            var copy = JSEmit.Instance.CreateEmptyStat(this.Semicolon);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateEmptyStat(ctx.Apply(this.Semicolon));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSEmptyStat, Builder>
        {
            protected override JSEmptyStat CreateErrorNode(ref LocationInfo location)
            {
                return new JSEmptyStat(ref location);
            }

            protected override JSEmptyStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSEmptyStat(text);
            }

            public override Builder CreateBuilder(JSEmptyStat node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes the serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSEmptyStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSEmptyStat node, SerializerContext ctx)
            {
                ctx.Write(node.Semicolon);
            }

            protected override JSEmptyStat CreateObject(SerializerContext ctx)
            {
                // Reads the single child back in the order WriteChildren wrote it. The filler
                // constructor skips null validation.
                var node = new JSEmptyStat((JSPunctuator)ctx.Read(), 0);
                return node;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSEmptyStat>
        {
            public Builder(JSEmptyStat origin = null)
              : base(origin)
            {
                if (null != origin) { }
            }

            public override int TypeId => JSConstants.EmptyStat;

            protected override JSEmptyStat BuildImpl()
            {
                // A builder made from an existing node yields a tracked copy of it; otherwise it
                // emits a new empty statement with the builder's comments.
                if (null != base.Origin)
                    return base.Origin.Copy(base.CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.EmptyStat(comments: base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null-member failure is converted into the builder's missing-member
                    // exception.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
