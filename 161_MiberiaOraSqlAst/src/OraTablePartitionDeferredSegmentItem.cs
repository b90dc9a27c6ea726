/*
 * Builds and reshapes a syntax-tree node that holds one OraDeferredSegmentCreation child as a kind
 * of OraTablePartitionDescriptionItem. The internal constructors reject a null child. The
 * error-node constructors, reached through NodeFactory from a location or from raw text, leave
 * that child null. Tree walkers read the child through GetSlot at index 0. Copy and Replace each
 * produce a new node through OraEmit rather than changing this one. The nested Builder gathers
 * either a finished child or a child builder, and BuildImpl assembles the node from it. The
 * exported Serializer writes and reads that single child in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTablePartitionDeferredSegmentItem :
        OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// The only child of this node; it is set once in a constructor and is null only on nodes
        /// made by the error-node constructors.
        /// </summary>
        public readonly OraDeferredSegmentCreation DeferredSegmentCreation;

        public const string NodeName = "TablePartitionDeferredSegmentItem";

        /// <summary>
        /// Cached NodeFactory behind the static Factory property; it is created on first access and
        /// then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child throws before
        /// the chained constructor sets any field. Because MemberValidation either returns true or
        /// throws, the null branch of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDeferredSegmentItem(OraDeferredSegmentCreation deferredSegmentCreation)
            : this(
                  MemberValidation(deferredSegmentCreation) ? deferredSegmentCreation : null,
                  0)
        {

        }
        /// <summary>
        /// Throws ArgumentNullException whose parameter name is "DeferredSegmentCreation" when the
        /// child is null; otherwise returns true so it can sit inside a constructor argument
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraDeferredSegmentCreation deferredSegmentCreation)
        {
            string missingMemberName =
                deferredSegmentCreation == null ? "DeferredSegmentCreation" :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "OraTablePartitionDeferredSegmentItem must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the internal one-argument
        /// constructor. This constructor stores the child without validation and is the one
        /// Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDeferredSegmentItem(OraDeferredSegmentCreation deferredSegmentCreation, int __filler)
            : base(0)
        {
            this.DeferredSegmentCreation = deferredSegmentCreation;
        }
        /// <summary>
        /// Same null check as the one-argument internal constructor, but it keeps the caller's
        /// source location by chaining to the location-based constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDeferredSegmentItem(OraDeferredSegmentCreation deferredSegmentCreation, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(deferredSegmentCreation) ? deferredSegmentCreation : null)
        {

        }
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDeferredSegmentItem(
            ref LocationInfo locationInfo,
            OraDeferredSegmentCreation deferredSegmentCreation) : base(ref locationInfo, false)
        {
            this.DeferredSegmentCreation = deferredSegmentCreation;
        }
        /// <summary>
        /// Lets derived types choose the error flag themselves and leaves the child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDeferredSegmentItem(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDeferredSegmentItem(Sequence<PlainAtom> text) : base(text)
        {

        }
        /// <summary>
        /// Error-node constructor used by NodeFactory: the base constructor receives isError true,
        /// and DeferredSegmentCreation stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDeferredSegmentItem(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDeferredSegmentItem(PlainAtom node) :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TablePartitionDeferredSegmentItem;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot and matches SlotCount of 1. For example, GetSlot(0, ref
        /// s) fills s with the child, while GetSlot(1, ref s) throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index ==0)
                return slot.Fill(this.DeferredSegmentCreation);
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTablePartitionDeferredSegmentItem, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Copies the child by passing both arguments to DeferredSegmentCreation.Copy. It wraps
        /// that copy in a new node through OraEmit, then records the new node against this one with
        /// TrackCopy, using the same tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDeferredSegmentItem Copy(
            OraImmediateOrDeferredKeyword immediateOrDeffered = null, ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = OraEmit.Instance.CreateTablePartitionDeferredSegmentItem(
                DeferredSegmentCreation.Copy(immediateOrDeffered, trackerTokenSource)
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a replacement node whose child is the result of applying the replacer context to
        /// the current child; this node itself is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateTablePartitionDeferredSegmentItem(
                ctx.Apply(this.DeferredSegmentCreation));
        }


        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<OraTablePartitionDeferredSegmentItem>
        {
            /// <summary>
            /// Holds either a finished child or a child builder. Starting from an origin node
            /// copies that node's child into it.
            /// </summary>
            Member<OraDeferredSegmentCreation> deferredSegmentCreation;

            public Builder(OraTablePartitionDeferredSegmentItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.deferredSegmentCreation.Value = origin.DeferredSegmentCreation;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TablePartitionDeferredSegmentItem;
                }
            }

            public OraDeferredSegmentCreation DeferredSegmentCreation
            {
                get
                {
                    return this.deferredSegmentCreation.Value;
                }
                set
                {
                    // A null assignment throws here, so the builder can never hold an explicit
                    // null child; an unset child is only found when BuildImpl runs.
                    this.deferredSegmentCreation.SetValue(value ?? throw new System.ArgumentNullException("value", "DeferredSegmentCreation value can't be null."),this);
                }
            }

            /// <summary>
            /// Returns the child builder from the base GetBuilder, which receives the factory and a
            /// reference to the member field so the result is tied to this slot.
            /// </summary>
            public TBuilder GetDeferredSegmentCreationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraDeferredSegmentCreation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<OraDeferredSegmentCreation, TNode, TBuilder>
                (factory,ref this.deferredSegmentCreation);
            }

            public void SetDeferredSegmentCreationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDeferredSegmentCreation
            {
                this.deferredSegmentCreation.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the member field by reference, so the proxy reads and writes this
            /// builder's own slot rather than a copy.
            /// </summary>
            public MemberProxy<OraDeferredSegmentCreation> GetDeferredSegmentCreationSlot()
            {
                return CreateMemberProxy<Builder, OraDeferredSegmentCreation>(this,
                    _=>ref _.deferredSegmentCreation);
            }

            /// <summary>
            /// Any ArgumentNullException from the OraEmit creation call is rethrown as the
            /// exception from GetMissingMemberException, so the caller gets this builder's
            /// missing-member error.
            /// </summary>
            protected override OraTablePartitionDeferredSegmentItem BuildImpl()
            {
                try
                {
                    return OraEmit.Instance.TablePartitionDeferredSegmentItem(
                        this.deferredSegmentCreation.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        
        /// <summary>
        /// Supplies the static Factory with error nodes, built from a location or from raw text,
        /// and with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionDeferredSegmentItem, Builder>
        {
            protected override OraTablePartitionDeferredSegmentItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraTablePartitionDeferredSegmentItem(ref location);
            }

            protected override OraTablePartitionDeferredSegmentItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTablePartitionDeferredSegmentItem(text);
            }

            public override Builder CreateBuilder(OraTablePartitionDeferredSegmentItem node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Fixed key returned by Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723778919821L;
        
        /// <summary>
        /// The Export attribute publishes this serializer as an ISerializerDelegate for
        /// composition. WriteChildren and CreateObject must handle the same single child in the
        /// same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            Compound.CompoundSerializer<OraTablePartitionDeferredSegmentItem>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraTablePartitionDeferredSegmentItem node, SerializerContext ctx)
            {
                ctx.Write (node.DeferredSegmentCreation);
            }
            /// <summary>
            /// Reads back the one child written by WriteChildren and casts it. It uses the
            /// unvalidated constructor, so no null check runs on this path.
            /// </summary>
            protected override OraTablePartitionDeferredSegmentItem CreateObject(SerializerContext ctx)
            {
                return new OraTablePartitionDeferredSegmentItem(
                            (OraDeferredSegmentCreation)ctx.Read()
                         , 0);
            }
        }
    }
}
