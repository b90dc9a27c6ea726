/*
 * Defines the syntax-tree node for an ERPSRCINFO element, which holds at most one optional
 * InfPcSeblSrcInfo child. ReadFrom parses the element from XML and WriteTo writes it back, while
 * the nested Serializer stores the same single child in binary form. New instances come from
 * InfPcEmit, from Copy and Replace, or from the Builder, whose BuildImpl copies its origin when it
 * has one. Slot access exposes the child as slot 0, and the lazily made factory produces error
 * nodes and builders.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcErpSrcInfo : InfPcCompound
    {
        public readonly Zenletia.Common.AST.Option<InfPcSeblSrcInfo> SeblSrcInfo;
        /// <summary>
        /// This is a different string from the upper-case ERPSRCINFO tag that WriteTo emits and
        /// that ReadFrom expects around SRCINFO.
        /// </summary>
        public const string NodeName = "ErpSrcInfo";
        private static InfPcErpSrcInfo.NodeFactory factory; 
        /// <summary>
        /// The serializer returns this as its Key, so it must stay unique among the serializer
        /// delegates and must not change once data has been written with it.
        /// </summary>
        private const long uniqueKey = 639276723730746788L;
        /// <summary>
        /// Expects the reader to be on or inside the ERPSRCINFO start tag. The tag's own name is
        /// not checked, and the reader is left just past the matching end tag.
        /// </summary>
        public static InfPcErpSrcInfo ReadFrom(System.Xml.XmlReader reader)
        {
            {
                // The empty check has to run before Read, because Read moves past the start tag
                // and IsEmptyElement would then describe a different node.
                reader.MoveToElement();
                bool isEmpty = reader.IsEmptyElement;
                reader.Read();
                if (isEmpty)
                {
                    // A self-closing tag has no end tag to consume, so the method returns early
                    // with an empty child.
                    return InfPcEmit.Instance.ErpSrcInfo((InfPcSeblSrcInfo)Zenletia.Common.AST.Option<InfPcSeblSrcInfo>.Empty);
                }
            }
            Snowflake.SnowConvert.InfPc.AST.InfPcSeblSrcInfo srcInfo = default;
            // Text, whitespace and comment nodes are skipped one at a time, and any element other
            // than SRCINFO stops the parse with an exception.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.Name == "SRCINFO")
                    {
                        // If SRCINFO appears more than once, each read overwrites the last, so
                        // only the final one is kept.
                        srcInfo = InfPcSeblSrcInfo.ReadFrom(reader);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("Unexpected element " + reader.Name);
                    }
                    // Nothing in this method advances the reader here, so the loop makes progress
                    // only because InfPcSeblSrcInfo.ReadFrom moves past the element it parsed.
                    continue;
                }
                else
                {
                    reader.Read();
                }
            }
            reader.ReadEndElement();
            // A null srcInfo (no SRCINFO child was seen) becomes an empty Option.
            return InfPcEmit.Instance.ErpSrcInfo((InfPcSeblSrcInfo)(srcInfo != null ? (Zenletia.Common.AST.Option<InfPcSeblSrcInfo>)srcInfo : Zenletia.Common.AST.Option<InfPcSeblSrcInfo>.Empty));
        }

        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("ERPSRCINFO");
            // The child is written only when the option holds a value, so an empty node
            // round-trips as an element with no content.
            Snowflake.SnowConvert.InfPc.Tools.Extensions.IfSome<InfPcSeblSrcInfo>(this.SeblSrcInfo, srcInfo =>
            {
                srcInfo.WriteTo(writer);
            });
            writer.WriteEndElement();
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string member = null;
            if (member != null)
            {
                throw new System.ArgumentNullException(member, "InfPcErpSrcInfo must not contain null members.");
            }
            return true;
        }
            // Added: the forms InfPcEmit creates this node with (not in the first commit).
            internal InfPcErpSrcInfo(Zenletia.Common.AST.Option<InfPcSeblSrcInfo> seblSrcInfo) : this(seblSrcInfo, 0) { }
            /// <summary>
            /// Takes the location by value and forwards it by ref to the protected constructor,
            /// which sets isError to false.
            /// </summary>
            internal InfPcErpSrcInfo(Zenletia.Common.AST.Option<InfPcSeblSrcInfo> seblSrcInfo, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, seblSrcInfo) { }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpSrcInfo(Zenletia.Common.AST.Option<InfPcSeblSrcInfo> seblSrcInfo, int __filler)
            : base(0)
        {
            this.SeblSrcInfo = seblSrcInfo;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpSrcInfo(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<InfPcSeblSrcInfo> seblSrcInfo)
            : base(ref locationInfo, false)
        {
            this.SeblSrcInfo = seblSrcInfo;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpSrcInfo(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcErpSrcInfo(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true for isError; with the text-based constructor above, it is one of the two
        /// forms NodeFactory uses to make error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcErpSrcInfo(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcErpSrcInfo(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return InfPcConstants.ErpSrcInfo;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The node exposes exactly one slot, matching SlotCount, and any index other than 0
            // throws.
            if (index == 0)
            {
                return this.SeblSrcInfo.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<InfPcErpSrcInfo, InfPcErpSrcInfo.Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused for every later call.
                if (factory == null)
                {
                    factory = new InfPcErpSrcInfo.NodeFactory();
                }
                return factory;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcErpSrcInfo Copy(
            System.Nullable<Zenletia.Common.AST.Option<InfPcSeblSrcInfo>> seblSrcInfo = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child. For example, Copy() reuses
            // this.SeblSrcInfo, while Copy(seblSrcInfo: Option<InfPcSeblSrcInfo>.Empty) produces a
            // node with no child.
            var copy = InfPcEmit.Instance.CreateErpSrcInfo(
                seblSrcInfo: seblSrcInfo != null ? seblSrcInfo.Value : this.SeblSrcInfo);
            // Records the link between the original and the copy through the optional token
            // source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacer context decides what the child becomes, and a fresh node is always
            // emitted around the result.
            return InfPcEmit.Instance.CreateErpSrcInfo(seblSrcInfo: ctx.Apply(this.SeblSrcInfo));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<InfPcErpSrcInfo, InfPcErpSrcInfo.Builder>
        {
            protected override InfPcErpSrcInfo CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new InfPcErpSrcInfo(ref location);
            }

            protected override InfPcErpSrcInfo CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new InfPcErpSrcInfo(text);
            }

            public override InfPcErpSrcInfo.Builder CreateBuilder(InfPcErpSrcInfo node)
            {
                return new InfPcErpSrcInfo.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcErpSrcInfo>
        {
            public override long Key
            {
                get
                {
                    return InfPcErpSrcInfo.uniqueKey;
                }
            }
            protected override void WriteChildren(InfPcErpSrcInfo node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the option, present or empty, as the only child. CreateObject reads it
                // back in the same order.
                node.SeblSrcInfo.Serialize(ctx);
            }

            protected override InfPcErpSrcInfo CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new InfPcErpSrcInfo(
                    seblSrcInfo: Zenletia.Common.AST.Option<InfPcSeblSrcInfo>.Read(ctx),
                    __filler: 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcErpSrcInfo>
        {
            Zenletia.Common.AST.BaseBuilder.Member<InfPcSeblSrcInfo> seblSrcInfo;

            public Builder(InfPcErpSrcInfo origin = null)
                : base(origin)
            {
                // Only a present child is copied in, so a builder from an empty origin starts with
                // nothing set, just like one made with no origin.
                if (origin != null)
                {
                    if (origin.SeblSrcInfo.HasValue)
                    {
                        this.seblSrcInfo.Value = origin.SeblSrcInfo.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return InfPcConstants.ErpSrcInfo;
                }
            }

            public InfPcSeblSrcInfo SeblSrcInfo
            {
                get
                {
                    return this.seblSrcInfo.Value;
                }
                set
                {
                    this.seblSrcInfo.SetValue(value, this);
                }
            }

            public TBuilder GetSeblSrcInfoBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcSeblSrcInfo
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder for the child slot, made through the given factory.
                // BuildImpl then prefers that builder's output over a stored value.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcSeblSrcInfo, TNode, TBuilder>(factory, ref this.seblSrcInfo);
            }

            public InfPcSeblSrcInfo.Builder GetSeblSrcInfoBuilder()
            {
                return this.GetSeblSrcInfoBuilder<InfPcSeblSrcInfo, InfPcSeblSrcInfo.Builder>(InfPcSeblSrcInfo.Factory);
            } 

            public void SetSeblSrcInfoBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcSeblSrcInfo
            {
                this.seblSrcInfo.SetBuilder((Zenletia.Common.AST.IAstBuilder<InfPcSeblSrcInfo>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcSeblSrcInfo> GetSeblSrcInfoSlot()
            {
                // The proxy gets at the seblSrcInfo member by reference, so changes go to this
                // builder's field and not to a copy.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.seblSrcInfo);
            }

            protected override InfPcErpSrcInfo BuildImpl()
            {
                // With an origin, the build goes through Copy, so copy tracking applies and the
                // CopyTrackerToken is passed along.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        seblSrcInfo: Zenletia.Common.AST.Option.New<InfPcSeblSrcInfo>(this.seblSrcInfo.Builder?.Build() ?? this.seblSrcInfo.Value),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node comes straight from the emitter.
                    return InfPcEmit.Instance.ErpSrcInfo(
                        seblSrcInfo: this.seblSrcInfo.Builder?.Build() ?? this.seblSrcInfo.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is turned into the builder's
                    // missing-member exception, so callers see which member was not set.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
