/*
 * Holds an immutable tree node of three members: an expression (XMLSchema_URL), a keyword
 * (Numeral) and a name (Element). The internal constructors reject a null member before storing
 * any, while the protected overloads either store members unchecked or build member-less error
 * nodes. GetSlot, the serializer and Replace walk the members in the same order, index 0 to 2. The
 * Builder can set only XMLSchema_URL and Element, so Numeral carries over only when the builder
 * starts from an existing node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#pragma warning disable 1591
namespace Miberia.Ora.Sql.Ast
{
    public class OraXmlSchemaURLNumeralElement : OraCompound
    {
        public readonly SqlExpr XMLSchema_URL;
        public readonly OraKeyword Numeral;
        public readonly SqlName Element;
		public const string NodeName = "XmlSchemaURLNumeralElement";

        /// <summary>
        /// Validation runs inside the constructor-chaining expression, so a null member throws
        /// before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlSchemaURLNumeralElement(SqlExpr xMLSchema_URL, OraKeyword numeral, SqlName element)
            : this(MemberValidation(xMLSchema_URL, numeral, element) ? xMLSchema_URL : null, numeral, element, 0) { }

        /// <summary>
        /// Reports only the first null in order, e.g. a non-null URL with a null numeral throws
        /// with parameter name "Numeral" and never checks Element. Returning true lets it sit in
        /// the ternary, whose null branch is never reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr xMLSchema_URL, OraKeyword numeral, SqlName element)
        {
            string name = null;
            if (xMLSchema_URL == null) name = "XMLSchema_URL"; else if (numeral == null) name = "Numeral"; else if (element == null) name = "Element";
            if (null != name) throw new ArgumentNullException(name, "OraXmlSchemaURLNumeralElement must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating internal
        /// one; the serializer uses it, so deserialized members are not null-checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSchemaURLNumeralElement(SqlExpr xMLSchema_URL, OraKeyword numeral, SqlName element, int __filler)
            : base(0)
        {
            this.XMLSchema_URL = xMLSchema_URL;
            this.Numeral = numeral;
            this.Element = element;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlSchemaURLNumeralElement(SqlExpr xMLSchema_URL, OraKeyword numeral, SqlName element, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xMLSchema_URL, numeral, element) ? xMLSchema_URL : null, numeral, element) { }
        /// <summary>
        /// Stores the members with isError false; the location-only overload below passes true and
        /// leaves every member null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSchemaURLNumeralElement(ref LocationInfo locationInfo, SqlExpr xMLSchema_URL, OraKeyword numeral, SqlName element)
            : base(ref locationInfo, false)
        {
            this.XMLSchema_URL = xMLSchema_URL;
            this.Numeral = numeral;
            this.Element = element;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSchemaURLNumeralElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraXmlSchemaURLNumeralElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// NodeFactory's error nodes come from here and from the text overload, with all three
        /// members left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraXmlSchemaURLNumeralElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlSchemaURLNumeralElement(PlainAtom node)
            : base(node)
        {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.XmlSchemaURLNumeralElement; } }

        /// <summary>
        /// Index 0 to 2 maps to the members in declaration order, matching SlotCount; other indexes
        /// throw ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(XMLSchema_URL);
                case 1: return slot.Fill(Numeral);
                case 2: return slot.Fill(Element);
            
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and cached in this static field.
        /// </summary>
        private static Factory<OraXmlSchemaURLNumeralElement, Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraXmlSchemaURLNumeralElement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument keeps the current member, so Copy cannot clear a member; e.g.
		/// Copy(element: e) keeps XMLSchema_URL and Numeral and swaps in e. Numeral is always taken
		/// from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraXmlSchemaURLNumeralElement Copy(SqlExpr xMLSchema_URL = null, SqlName element = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraXmlSchemaURLNumeralElement copy = OraEmit.Instance.CreateXmlSchemaURLNumeralElement(xMLSchema_URL ?? XMLSchema_URL, Numeral, element ?? Element);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		
		/// <summary>
		/// Every member, Numeral included, goes through ctx.Apply before a new node is created from
		/// the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var xMLSchema_URL = ctx.Apply<SqlExpr>(this.XMLSchema_URL);
			var numeral = ctx.Apply<OraKeyword>(this.Numeral);
			var element = ctx.Apply<SqlName>(this.Element);
			return OraEmit.Instance.CreateXmlSchemaURLNumeralElement(xMLSchema_URL, numeral, element);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraXmlSchemaURLNumeralElement, Builder>
		{
			protected override OraXmlSchemaURLNumeralElement CreateErrorNode(ref LocationInfo location) { return new OraXmlSchemaURLNumeralElement(ref location); }
			protected override OraXmlSchemaURLNumeralElement CreateErrorNode(Sequence<PlainAtom> text) { return new OraXmlSchemaURLNumeralElement(text); }
			public override Builder CreateBuilder(OraXmlSchemaURLNumeralElement node) { return new Builder(node); }
		}


		/// <summary>
		/// Exported through MEF as an ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraXmlSchemaURLNumeralElement>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OraXmlSchemaURLNumeralElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    ctx.Write(node.XMLSchema_URL);
			    ctx.Write(node.Numeral);
			    ctx.Write(node.Element);
			}
			
			protected override OraXmlSchemaURLNumeralElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
			    // Reads must come in WriteChildren's order; a read of the wrong type throws
			    // InvalidCastException.
			    return new OraXmlSchemaURLNumeralElement ((SqlExpr)ctx.Read(), (OraKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779118306L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraXmlSchemaURLNumeralElement>
		{
			/// <summary>
			/// Only the URL and Element are tracked; the builder has no Numeral member.
			/// </summary>
			private Member<SqlExpr> xMLSchema_URL;
			private Member<SqlName> element;

			public Builder(OraXmlSchemaURLNumeralElement origin = null)
				: base(origin)
			{
				// Seeding from the origin means BuildImpl's copy keeps these values unless a
				// setter replaces them.
				if (origin != null)
				{
				    this.xMLSchema_URL.Value = origin.XMLSchema_URL;
				    this.element.Value = origin.Element;
				}
			}
			public override int TypeId { get { return OraConstants.XmlSchemaURLNumeralElement; } }
			
			public SqlExpr XMLSchema_URL
			{
				get { return this.xMLSchema_URL.Value; }
				// A null value throws at once, so a member can't be cleared through this setter.
				set { this.xMLSchema_URL.SetValue(value ?? throw new System.ArgumentNullException("value", "XMLSchema_URL value can't be null."), this); }
			}

			/// <summary>
			/// These three members give access to the URL slot as a nested builder, an assigned
			/// builder or a proxy to the underlying Member field.
			/// </summary>
			public TBuilder GetXMLSchema_URLBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref xMLSchema_URL); }
			public void SetXMLSchema_URLBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.xMLSchema_URL.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetXMLSchema_URLSlot() { return CreateMemberProxy(this, m => ref m.xMLSchema_URL); }
			
			
			public SqlName Element
			{
				get { return this.element.Value; }
				// Null is rejected here just as in the XMLSchema_URL setter.
				set { this.element.SetValue(value ?? throw new System.ArgumentNullException("value", "Element value can't be null."), this); }
			}

			public TBuilder GetElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref element); }
			public void SetElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.element.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetElementSlot() { return CreateMemberProxy(this, m => ref m.element); }
			
			/// <summary>
			/// With an origin, any null from GetValue makes Copy keep the origin's member, and
			/// Numeral comes from the origin.
			/// </summary>
			protected override OraXmlSchemaURLNumeralElement BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(this.xMLSchema_URL.GetValue(), this.element.GetValue(), CopyTrackerToken);

				// Without an origin, only the URL, Element and comments are passed, and a null
				// member reported by OraEmit is rethrown as the builder's missing-member
				// exception.
				try { return OraEmit.Instance.XmlSchemaURLNumeralElement(this.xMLSchema_URL.GetValue(), this.element.GetValue(), Comments); }
				catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
    }
}
#pragma warning restore 1591
