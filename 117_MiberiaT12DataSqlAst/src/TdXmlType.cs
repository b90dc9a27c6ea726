namespace Miberia.T12Data.Sql.Ast
{
    using System.Linq;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [CategoryAttribute("Data Type", true, false),
    GrammarElementAttribute("XML", true, false)]
    public partial class TdXmlType : SqlDataType
    {
        /// <summary>
        /// Required member; the public constructors reject null here, so GetName can read Xml.Kind
        /// without a null check on a normally built node.
        /// </summary>
        public readonly TdXmlOrXmlTypeKeyword Xml;
        /// <summary>
        /// Optional size; an empty Option means no size was written and is kept distinct from a
        /// present value.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Length;
        public readonly Option<TdInLineLength> InLineLength;
        public override SqlType Value { get { return (SqlType)TdType.Xml; } }
        
        public new const string NodeName = "XmlType";

        /// <summary>
        /// Serialization key returned by the Serializer; it must stay unique across node types and
        /// unchanged, or previously serialized trees can no longer be matched to this type.
        /// </summary>
        private const long uniqueKey = 639276723624394486L;

        public override IEnumerable<String> Names
        {
            get
            {
                yield return GetName(NameFormat.Name);
            }
        }

        /// <summary>
        /// The name is the keyword's own text, so every format yields the same string.
        /// </summary>
        public override String GetName(NameFormat format)
        {
            return Xml.Kind.ToText();
        }
        
        [ExcludeFromCodeCoverage]
        internal TdXmlType(TdXmlOrXmlTypeKeyword xml, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength)
            : this(MemberValidation(xml) ? xml : null, length, inLineLength, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdXmlOrXmlTypeKeyword xml)
        {
            var memberErrorName = xml == null ? "Xml" : null;
            if (memberErrorName != null)
            {
                throw new System.ArgumentNullException(memberErrorName, $"TdXmlType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this unvalidated constructor from the validating
        /// one with the same members; the Serializer calls it directly and skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlType(TdXmlOrXmlTypeKeyword xml, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, int @__filler)
            : base(0)
        {
            // Reading InitToken touches the static field, so its initializer from
            // TdLanguageServices runs before any instance is used.
            _ = InitToken; // make sure no optimizations are made from it being unused.
            Xml = xml;
            Length = length;
            InLineLength = inLineLength;
        }

        [ExcludeFromCodeCoverage]
        internal TdXmlType(TdXmlOrXmlTypeKeyword xml, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xml) ? xml : null, length, inLineLength)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdXmlType(ref LocationInfo locationInfo, TdXmlOrXmlTypeKeyword xml, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength)
            : base(ref locationInfo, false)
        {
            _ = InitToken; // make sure no optimizations are made from it being unused.
            Xml = xml;
            Length = length;
            InLineLength = inLineLength;
        }

        [ExcludeFromCodeCoverage]
        protected TdXmlType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken; // make sure no optimizations are made from it being unused.
        }

        [ExcludeFromCodeCoverage]
        protected internal TdXmlType(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken; // make sure no optimizations are made from it being unused.
        }

        [ExcludeFromCodeCoverage]
        protected internal TdXmlType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken; // make sure no optimizations are made from it being unused.
        }

        [ExcludeFromCodeCoverage]
        protected TdXmlType(PlainAtom node) : base(node)
        {
            _ = InitToken; // make sure no optimizations are made from it being unused.
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.XmlType; } }


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Xml);
                case 1: return Length.Fill(ref slot);
                case 2: return InLineLength.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
            
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        /// <summary>
        /// Gets the associated <see cref="Factory{TdXmlType, Builder}"/> for the 
        /// <see cref="TdXmlType"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdXmlType, Builder> Factory 
        { 
            // Lazy creation without locking; two threads may each build a NodeFactory, and the
            // last one assigned is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }
            
        static NodeFactory factory;
        
        /// <summary>
        ///   Creates a new <see cref="TdXmlType"/> node from the
        ///   provided members and <see cref="TdXmlType"/> node
        ///   as base. If not specified, any member (including
        ///   collection, optional and alternative members), or the
        ///   whole <paramref name="trackerTokenSource"/>, will be
        ///   copied from this instance. When specifying members,
        ///   if just one of a set of inter-dependent members is specified,
        ///   the rest will be considered as if explicitelly set to <c>null</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlType Copy(TdXmlOrXmlTypeKeyword xml = null, Option<SqlDataTypeSize>? length = null, Option<TdInLineLength>? inLineLength = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdXmlType result = TdEmit.Instance.CreateXmlType(xml == null ? Xml : xml, length.HasValue ? length.Value : Length, inLineLength.HasValue ? inLineLength.Value : InLineLength);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the replacer context, so a replacement in any child
            // yields a new node built from the replaced children.
            return TdEmit.Instance.CreateXmlType(ctx.Apply(Xml), ctx.Apply(Length), ctx.Apply(InLineLength));
        }

        /// <summary>
        /// Gets the <see cref="LanguageServices"/> for the
        /// <see cref="TdXmlType"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        
        /// <summary>
        /// A factory that creates and builds <see cref="TdXmlType"/>
        /// node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdXmlType, Builder>
        {
            protected override TdXmlType CreateErrorNode(ref LocationInfo location) 
            { 
                return new TdXmlType(ref location);
            }

            protected override TdXmlType CreateErrorNode(Sequence<PlainAtom> text) 
            { 
                return new TdXmlType(text);
            }

            public override TdXmlType.Builder CreateBuilder(TdXmlType node)
            {
                return new Builder(node);
            }
        }
        
        static readonly Nil InitToken = TdLanguageServices.InitToken;
    }
}
