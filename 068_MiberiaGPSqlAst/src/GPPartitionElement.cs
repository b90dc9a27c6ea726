/*
 * Represents one partition element as a syntax-tree node: a required body node followed by a
 * sequence of after-partition-element nodes. It follows the same pattern as the other compound
 * nodes. The internal constructors null-check both members and then chain to unchecked protected
 * constructors. GetSlot and the Serializer share the order body then sequence. Copy and Replace
 * rebuild through GPEmit, and the Builder can hold the body either as a value or as a nested
 * builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode;

namespace Miberia.GP.Sql.Ast
{
    public class GPPartitionElement : GPCompound
    {
        public readonly GPPartitionElementBody
        PartitionElement;

        public readonly Sequence<GPAfterPartitionElement>
        AfterPartitionElement;

        public new const string NodeName = @"PartitionElement";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723828029994L;

        /// <summary>
        /// The validation call throws before chaining if either member is null. Otherwise it passes
        /// partitionElement through, and the trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPPartitionElement(
      GPPartitionElementBody partitionElement,
      Sequence<GPAfterPartitionElement> afterPartitionElement
      )
      : this(
        MemberValidation(
          partitionElement, afterPartitionElement) ?
            partitionElement : null,
        afterPartitionElement, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
      GPPartitionElementBody partitionElement,
      Sequence<GPAfterPartitionElement> afterPartitionElement
      )
        {
            // A null body is reported under NodeName, which is "PartitionElement". It is checked
            // first, so when both members are null the body is the one named.
            var @null =
                partitionElement == null ? NodeName :
                    afterPartitionElement == null ? @"AfterPartitionElement" :
                        null;
            if (@null != null)
            {
                throw new ArgumentNullException(
            paramName: @null,
            message: "GPPartitionElement must not contain null members."
            );
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload used by the Serializer. Here __filler only tells it apart from the
        /// checked constructor, and 0 is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionElement(
      GPPartitionElementBody partitionElement,
      Sequence<GPAfterPartitionElement> afterPartitionElement,
      int __filler
      )
      : base(0)
        {
            PartitionElement = partitionElement;

            AfterPartitionElement = afterPartitionElement;
        }

        [ExcludeFromCodeCoverage]
        internal GPPartitionElement(
      GPPartitionElementBody partitionElement,
      Sequence<GPAfterPartitionElement> afterPartitionElement,
      ref LocationInfo locationInfo
      )
      : this(ref locationInfo, MemberValidation(
        partitionElement, afterPartitionElement) ?
            partitionElement : null, afterPartitionElement)
        {
        }

        /// <summary>
        /// Records the location in the base as a non-error node, then assigns both members without
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionElement(
      ref LocationInfo locationInfo,
      GPPartitionElementBody partitionElement,
      Sequence<GPAfterPartitionElement> afterPartitionElement
      )
      : base(ref locationInfo, false)
        {
            PartitionElement = partitionElement;

            AfterPartitionElement = afterPartitionElement;
        }

        /// <summary>
        /// Error-node constructors leave both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionElement(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal GPPartitionElement(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal GPPartitionElement(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPPartitionElement(PlainAtom node)
        :
        base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.PartitionElement;

        /// <summary>
        /// Slot 0 is the body and slot 1 is the sequence, which fills the slot itself. Any other
        /// index throws, and SlotCount must match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(PartitionElement);
                case 1: return AfterPartitionElement.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static new Factory<GPPartitionElement, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Arguments left null keep this node's current member, so neither member can be cleared
        /// through Copy. The result is passed to TrackCopy with the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPPartitionElement Copy(
      GPPartitionElementBody partitionElement = null,
      Sequence<GPAfterPartitionElement> afterPartitionElement = null,
      ICopyTrackerTokenSource trackerTokenSource = null
      )
        {
            var result = GPEmit.Instance.CreatePartitionElement(
          partitionElement: partitionElement ?? PartitionElement,
          afterPartitionElement: afterPartitionElement ?? AfterPartitionElement
          );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes both children through the replacer context and rebuilds the node, so nodes with
        /// no changes are still recreated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
        GPEmit.Instance.CreatePartitionElement(
          partitionElement: ctx.Apply(PartitionElement),
          afterPartitionElement: ctx.Apply(AfterPartitionElement)
          );

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPPartitionElement, Builder>
        {

            protected override GPPartitionElement CreateErrorNode(
        ref LocationInfo location)
            =>
                new GPPartitionElement(ref location);


            protected override GPPartitionElement CreateErrorNode(
            Sequence<PlainAtom> text
            )
            =>
          new GPPartitionElement(text);


            public override Builder CreateBuilder(GPPartitionElement node)
        =>
                new Builder(node);
        }

        /// <summary>
        /// WriteChildren and CreateObject must stay in the same order: body first, then the
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPPartitionElement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPPartitionElement node, SerializerContext ctx)
            {
                ctx.Write(node.PartitionElement);

                node.AfterPartitionElement.Serialize(ctx);
            }

            protected override GPPartitionElement CreateObject(SerializerContext ctx)
            =>
        new GPPartitionElement(
          (GPPartitionElementBody)ctx.Read(),
          Sequence<GPAfterPartitionElement>.Read(ctx),
          0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<GPPartitionElement>
        {
            /// <summary>
            /// Holds either a body value or a nested builder for it. BuildImpl reads the result
            /// through GetValue.
            /// </summary>
            private
          BaseBuilder.Member<GPPartitionElementBody> partitionElement;

            private Sequence<GPAfterPartitionElement> afterPartitionElement;

            private
                    SequenceBuilder<GPAfterPartitionElement>
        afterPartitionElementBuilder;

            public Builder(GPPartitionElement origin = null)
        : base(origin)
            {
                if (origin != null)
                {
                    // Only the body goes through the member wrapper. The sequence is copied as a
                    // plain reference.
                    partitionElement.Value = origin.PartitionElement;

                    afterPartitionElement = origin.AfterPartitionElement;
                }
            }

            public override int TypeId => GPConstants.PartitionElement;

            public GPPartitionElementBody PartitionElement
            {
                get
                {
                    return partitionElement.Value;
                }

                set
                {
                    // Null is rejected whether or not there is an origin, unlike GPPartitionBy's
                    // ByOption setter.
                    partitionElement.SetValue(
            value ?? throw new ArgumentNullException(
                "value", "PartitionElement value can't be null."),
            this);
                }
            }

            /// <summary>
            /// Obtains a typed builder for the body through the base builder. The member is passed
            /// by ref so the builder is kept in this builder's field.
            /// </summary>
            public TBuilder GetPartitionElementBuilder<
                    TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : GPPartitionElementBody
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder(
          factory, ref partitionElement);

            public void SetPartitionElementBuilder<TNode>(
            IAstBuilder<TNode> builder
            )
            where TNode : GPPartitionElementBody
            =>
                partitionElement.SetBuilder(
          (IAstBuilder<GPPartitionElementBody>)builder, this);

            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's
            /// partitionElement field.
            /// </summary>
            public MemberProxy<GPPartitionElementBody> GetPartitionElementSlot()
            =>
        CreateMemberProxy<Builder, GPPartitionElementBody>(
          this,
          builder => ref builder.partitionElement
          );

            /// <summary>
            /// Created on first access from the current sequence. While it exists, BuildImpl
            /// prefers its built result over the afterPartitionElement field.
            /// </summary>
            public SequenceBuilder<GPAfterPartitionElement>
            AfterPartitionElementBuilder
            =>
                    afterPartitionElementBuilder ??
                        (afterPartitionElementBuilder =
                            CreateSequenceBuilder(afterPartitionElement));

            public Sequence<GPAfterPartitionElement> AfterPartitionElement
            {
                get
                {
                    return afterPartitionElement;
                }

                set
                {
                    afterPartitionElement = value;

                    SetModified();

                    // Discards the old sequence builder so the value just assigned is the one
                    // BuildImpl uses.
                    afterPartitionElementBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is copied and null parts fall back to the origin's members.
            /// Without one, a new node is emitted, and a null member surfaces through
            /// GetMissingMemberException.
            /// </summary>
            protected override GPPartitionElement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
              partitionElement.GetValue(),
              afterPartitionElementBuilder?.Build() ?? afterPartitionElement,
              CopyTrackerToken
              );
                }

                try
                {
                    return GPEmit.Instance.PartitionElement(
              partitionElement.GetValue(),
              afterPartitionElementBuilder?.Build() ?? afterPartitionElement);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
