/*
 * Represents a DDL configuration value as an AST node with one keyword child, Downstream. The
 * public constructors check that the child is not null, then chain to protected constructors that
 * store it. Error constructors build placeholder nodes from a location or from raw text for the
 * NodeFactory. The slot members expose the single child to generic traversal, and Copy and Replace
 * rebuild the node through SfEmit. The nested Serializer writes and reads the child, and the
 * Builder produces a node either by copying an origin or through SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.SnowFlake.Sql.Ast
{
    //Auto Generated

    [ExcludeFromCodeCoverage]
    public class SfDownstreamConfigurationValue : SfDdlConfigurationValue
    {
        /// <summary>
        /// The node's only child. It is slot 0 and the single value the serializer writes.
        /// </summary>
        public readonly SfKeyword Downstream;

        public const string NodeName = "DownstreamConfigurationValue";

        #region Constructors
        /// <summary>
        /// MemberValidation runs while the arguments to this(...) are evaluated, so a null keyword
        /// throws ArgumentNullException before any chained constructor runs. A valid keyword passes
        /// through unchanged.
        /// </summary>
        internal SfDownstreamConfigurationValue(SfKeyword downstream)
            : this(
                  MemberValidation(downstream) ? downstream : null
                  , 0)
        { }

        /// <summary>
        /// Either returns true or throws, never returning false, so its result only gates the
        /// ternary in the calling constructor. The exception names the Downstream member.
        /// </summary>
        static bool MemberValidation(SfKeyword downstream)
        {
            string nullName =
                downstream == null ? nameof(Downstream) :

                                   null;

            if (nullName != null)
                throw new ArgumentNullException(nullName, nameof(SfDownstreamConfigurationValue) + " must not contain null members.");

            return true;
        }
        

        /// <summary>
        /// Stores the child without checking it. The int parameter only keeps this signature apart
        /// from the validating internal constructor; the serializer's CreateObject uses this path.
        /// </summary>
        protected SfDownstreamConfigurationValue(
              SfKeyword downstream
            , int __filler) : base(0)
        {
            this.Downstream = downstream;
        }
        /// <summary>
        /// Applies the same null check, then passes the source location on and marks the node as
        /// not an error.
        /// </summary>
        internal SfDownstreamConfigurationValue(
              SfKeyword downstream
            , ref LocationInfo locationInfo)
            : this(
                  ref locationInfo
                  , MemberValidation(downstream) ? downstream : null)
        { }

        protected SfDownstreamConfigurationValue(
              ref LocationInfo locationInfo
            , SfKeyword downstream) : base(ref locationInfo, false)
        {
            this.Downstream = downstream;
        }

        /// <summary>
        /// Lets derived types set the error flag themselves, leaving Downstream null.
        /// </summary>
        protected SfDownstreamConfigurationValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds an error node from raw text, as NodeFactory.CreateErrorNode does. Downstream is
        /// never assigned here, so it stays null.
        /// </summary>
        protected internal SfDownstreamConfigurationValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing true as the error flag. Downstream stays
        /// null.
        /// </summary>
        protected internal SfDownstreamConfigurationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected SfDownstreamConfigurationValue(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Structure Properties

        protected override int AstType
        {
          get
          {
            return SfConstants.DownstreamConfigurationValue;
          }
        }
        /// <summary>
        /// Maps index 0 to Downstream, matching a SlotCount of 1. Any other index, including a
        /// negative one, throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                 case 0: return slot.Fill(Downstream);


                default:
                    throw new ArgumentException("Index out of bounds");
            }

        }
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #endregion

        #region Factory
        class NodeFactory : Factory<SfDownstreamConfigurationValue, Builder>
        {

            protected override SfDownstreamConfigurationValue CreateErrorNode(ref LocationInfo location)
            {
                return new SfDownstreamConfigurationValue(ref location);
            }

            protected override SfDownstreamConfigurationValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDownstreamConfigurationValue(text);
            }

            public override Builder CreateBuilder(SfDownstreamConfigurationValue node)
            {
                return new Builder(node);
            }

        }

        static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and cached in the static field for later calls.
        /// </summary>
        public static Factory<SfDownstreamConfigurationValue, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Rebuilds the node through SfEmit with the same Downstream child, then calls TrackCopy to
        /// record the copy against the optional token source.
        /// </summary>
        public SfDownstreamConfigurationValue Copy(ICopyTrackerTokenSource trackerTokenSource =null)
        {
            var copy = SfEmit.Instance.CreateDownstreamConfigurationValue(
             Downstream
            );

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies the replacer context to the child and wraps the result in a fresh node. The
        /// readonly field of this node is left as it was.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDownstreamConfigurationValue(
            ctx.Apply(Downstream)
            );
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serializer.Key returns this value to tell this node type apart from others.
        /// </summary>
        const long uniqueKey = 639276724022697164;

        /// <summary>
        /// The MEF Export attribute publishes this class under the ISerializerDelegate contract.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfDownstreamConfigurationValue>
        {
            public override long Key
            {
                get
                {
                    return SfDownstreamConfigurationValue.uniqueKey;
                }
            }

            protected override void WriteChildren(SfDownstreamConfigurationValue node, SerializerContext ctx)
            {
                ctx.Write(node.Downstream);

            }

            /// <summary>
            /// Reads the child in the same order WriteChildren wrote it. It uses the unchecked
            /// constructor, so the value read is stored without a null check.
            /// </summary>
            protected override SfDownstreamConfigurationValue CreateObject(SerializerContext ctx)
            {
                return new SfDownstreamConfigurationValue(
                   (SfKeyword)ctx.Read()
                   , 0);
            }

        }

        #endregion

        #region Builder
        public new class Builder : CompoundBuilder<SfDownstreamConfigurationValue>
        {
            public Builder(SfDownstreamConfigurationValue origin = null) : base(origin)
            { }

            public override int TypeId
            {
                get
                {
                    return SfConstants.DownstreamConfigurationValue;
                }
            }


            /// <summary>
            /// With an origin set, the result is a copy of that origin. Otherwise SfEmit builds the
            /// node, and any ArgumentNullException it throws is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override SfDownstreamConfigurationValue BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {

                    return SfEmit.Instance.DownstreamConfigurationValue(

                       Comments
                       );
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion

    }

}
