/*
 * Represents a for-each enumerator data element as an immutable AST node holding a single EnumURN
 * literal. ReadFrom requires the EnumURN attribute, and WriteTo writes it back on an element named
 * FEESMO with no children. The member is exposed as slot 0, serialized by the nested Serializer,
 * and rebuilt through DtsxEmit by Copy, Replace and the Builder. The constructors that take the
 * member reject null before it is assigned.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxFeeSmo : DtsxBaseForEachEnumeratorObjectDataElement
    {
        public const string NodeName = "FeeSmo";
        public readonly DtsxLiteral EnumURN;

        /// <summary>
        /// Reads a DtsxFeeSmo node from the specified XML element.
        /// </summary>
        /// <param name="element">The XML element.</param>
        /// <returns>The DtsxFeeSmo node.</returns>
        public static DtsxFeeSmo ReadFrom(XElement element)
        {
            // A missing attribute makes the ?. chain yield null, and the ?? throws
            // InvalidOperationException; an empty value still yields a literal.
            var enumURN = element.Attribute("EnumURN")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                         ?? throw new InvalidOperationException("EnumURN attribute is required");
            return DtsxEmit.Instance.FeeSmo(enumURN);
        }

        /// <summary>
        /// Writes the node to XML.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("FEESMO");
            // The literal's value, converted to a string, is the element's only attribute.
            writer.WriteAttributeString("EnumURN", this.EnumURN.Value.AsString());
            writer.WriteEndElement();
        }
        /// <summary>
        /// MemberValidation runs in the initializer, so a null EnumURN throws ArgumentNullException
        /// before the base constructor runs; it either throws or returns true, so the conditional
        /// always passes enumURN through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFeeSmo(DtsxLiteral enumURN) : this((DtsxFeeSmo.MemberValidation(enumURN) ? enumURN : null), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral enumURN)
        {
            string pszParamName;
            if (enumURN == null) pszParamName = "EnumURN";
            else pszParamName = null;
            if (pszParamName != null)
                throw new ArgumentNullException(pszParamName, "DtsxFeeSmo must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the Serializer; the int parameter only separates its
        /// signature from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeSmo(DtsxLiteral enumURN, int __filler) : base(0)
        {
            this.EnumURN = enumURN;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxFeeSmo(DtsxLiteral enumURN, ref LocationInfo locationInfo) : this(ref locationInfo, (DtsxFeeSmo.MemberValidation(enumURN) ? enumURN : null)) { }

        [ExcludeFromCodeCoverage]
        protected DtsxFeeSmo(ref LocationInfo locationInfo, DtsxLiteral enumURN) : base(ref locationInfo, false)
        {
            this.EnumURN = enumURN;
        }

        /// <summary>
        /// These constructors never assign the readonly EnumURN, so it is null on such nodes;
        /// NodeFactory builds error nodes through two of them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeSmo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxFeeSmo(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxFeeSmo(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected DtsxFeeSmo(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.FeeSmo;
            }
        }

        /// <summary>
        /// Only index 0 exists, matching a SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.EnumURN);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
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
        private class NodeFactory : Factory<DtsxFeeSmo, DtsxFeeSmo.Builder>
        {
            protected override DtsxFeeSmo CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxFeeSmo(ref location);
            }

            protected override DtsxFeeSmo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxFeeSmo(text);
            }

            public override DtsxFeeSmo.Builder CreateBuilder(DtsxFeeSmo node)
            {
                return new DtsxFeeSmo.Builder(node);
            }

        }

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxFeeSmo, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Copies through the EnumURN literal's own Copy, passing the optional new value and token
        /// source, then tracks the new node with the same token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeSmo Copy(DtsxLiteralValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DtsxEmit.Instance.CreateFeeSmo(this.EnumURN.Copy(value, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from whatever the context returns for EnumURN.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateFeeSmo(ctx.Apply(this.EnumURN));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxFeeSmo>
        {
            public override long Key
            {
                get
                {
                    return DtsxFeeSmo.uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject reads back the one literal written here, so the two methods must stay
            /// in step.
            /// </summary>
            protected override void WriteChildren(DtsxFeeSmo node, SerializerContext ctx)
            {
                ctx.Write(node.EnumURN);
            }

            /// <summary>
            /// Bypasses MemberValidation, so whatever is read is stored without a null check.
            /// </summary>
            protected override DtsxFeeSmo CreateObject(SerializerContext ctx)
            {
                return new DtsxFeeSmo((DtsxLiteral

                )ctx.Read(), 0);
            }

        }

        /// <summary>
        /// Key that the Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723910206897L;

        /// <summary>
        /// Mutable builder for the single EnumURN member, seeded from an existing node when one is
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxFeeSmo>
        {
            public Builder(DtsxFeeSmo origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.enumURN.Value = origin.EnumURN;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.FeeSmo;
                }
            }

            private Member<DtsxLiteral>

            enumURN;

            public DtsxLiteral EnumURN
            {
                get
                {
                    return this.enumURN.Value;
                }
                set
                {
                    // Null is rejected here; an EnumURN that was never set only shows up when
                    // building.
                    this.enumURN.SetValue(value ?? throw new ArgumentNullException("value", "EnumURN value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder with a reference to the enumURN member, so a nested
            /// builder can stand in for the value.
            /// </summary>
            public TBuilder GetEnumURNBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.enumURN);
            }

            public void SetEnumURNBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.enumURN.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral>

            GetEnumURNSlot()
            {
                // The ref-returning lambda lets the proxy work on this builder's enumURN field in
                // place.
                return CreateMemberProxy(this, member => ref member.enumURN);
            }

            /// <summary>
            /// Always emits a new node through DtsxEmit, whether or not an origin was given, and
            /// rethrows an ArgumentNullException from a missing member as the base's missing-member
            /// exception.
            /// </summary>
            protected override DtsxFeeSmo BuildImpl()
            {
                try
                {
                    var retValue = DtsxEmit.Instance.FeeSmo(this.enumURN.GetValue());
                    return retValue;
                }
                catch (ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }

        }
    }

}
