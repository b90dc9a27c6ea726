/*
 * Holds a syntax-tree node made of two SQL keywords, In and Xml, and supplies what the tree
 * framework expects from such a node. The internal constructors null-check both keywords and then
 * chain to protected constructors that only store them. The error-node constructors keep a
 * location or raw text instead of keywords. GetSlot and SlotCount expose the two keywords as
 * ordered child slots, the Serializer writes and reads them in that same order, and NodeFactory
 * and Builder create error nodes and rebuild or copy nodes through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdInXmlOption : TdCompound
    {
        public const string NodeName = "InXmlOption";
        public readonly SqlKeyword In;
        public readonly SqlKeyword Xml;

        /// <summary>
        /// Validates both keywords before delegating. MemberValidation either returns true or
        /// throws, so the null! branch is never taken, and the trailing 0 only selects the storing
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInXmlOption(
            SqlKeyword @in,
            SqlKeyword xml
        ) : this(
            MemberValidation(@in, xml) ? @in : null!
,
            xml
        , 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword @in,
            SqlKeyword xml)
        {
            // Names the first null member, checking In before Xml, so when both are null the
            // exception reports In.
            var failingArg =
                (@in == null) ? nameof(In) : (xml == null) ? nameof(Xml) : null;
            if (failingArg != null)
            {
                throw new ArgumentNullException(failingArg, $"{nameof(TdInXmlOption)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the keywords with no null check, which is how CreateObject reaches it. The int
        /// parameter only gives this constructor a signature distinct from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInXmlOption(
            SqlKeyword @in,
            SqlKeyword xml,
            int __filler
        )
        : base(0)
        {
            this.In = @in;
            this.Xml = xml;
        }
        /// <summary>
        /// Runs the same validation as the two-keyword constructor, but keeps the given source
        /// location and builds a node that is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInXmlOption(
            SqlKeyword @in,
            SqlKeyword xml,
            ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(@in, xml) ? @in : null!
,
            xml
        )
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdInXmlOption(
            ref LocationInfo locationInfo,
            SqlKeyword @in,
            SqlKeyword xml
        ): base(ref locationInfo, false)
        {
            this.In = @in;
            this.Xml = xml;
        }
        /// <summary>
        /// Builds a location-only node whose error flag is chosen by the caller rather than forced
        /// to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInXmlOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdInXmlOption(
            Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node holding only a location; NodeFactory uses it for its location-based
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdInXmlOption(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdInXmlOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.InXmlOption;
            }
        }

        /// <summary>
        /// Slot order is fixed: index 0 is In and index 1 is Xml, matching SlotCount of 2; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(In);
                case 1:
                    return slot.Fill(Xml);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdInXmlOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory =  new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<TdInXmlOption, Builder>
        {
            protected override TdInXmlOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdInXmlOption(ref location);
            }
            protected override TdInXmlOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdInXmlOption(text);
            }
            public override Builder CreateBuilder(
                TdInXmlOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723624094012;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdInXmlOption>
        {
            public override long Key
            {
                get
                {
                    return TdInXmlOption.uniqueKey;
                }
            }

            /// <summary>
            /// Writes In first and then Xml; CreateObject relies on this order when it reads the
            /// two values back.
            /// </summary>
            protected override void WriteChildren(
                TdInXmlOption node,
                SerializerContext ctx)
            {
                    ctx.Write(node.In);
                    ctx.Write(node.Xml);
            }

            /// <summary>
            /// Goes through the filler constructor, so no null check runs on the values read.
            /// </summary>
            protected override TdInXmlOption CreateObject(
                SerializerContext ctx)
            {
                return new TdInXmlOption(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Builds the new node through TdEmit from this node's current keywords and records the
        /// link from this node to the copy with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInXmlOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateInXmlOption(
                this.In,
                this.Xml);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node whose keywords are the replacer context applied to each current
        /// keyword, In before Xml.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateInXmlOption(
                ctx.Apply(this.In), 
                ctx.Apply(this.Xml));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdInXmlOption>
        {
            public Builder(TdInXmlOption origin = null) : base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return TdConstants.InXmlOption;
                }
            }
            /// <summary>
            /// With an origin, building returns a copy of it. Without one, TdEmit is given only the
            /// builder's comments, and any ArgumentNullException it raises is turned into a
            /// missing-member exception.
            /// </summary>
            protected override TdInXmlOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.InXmlOption(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
