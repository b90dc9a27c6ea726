/*
 * Defines the immutable node for an XML schema reference, made of an XMLSchema keyword and a URL
 * expression, both required. Internal constructors run MemberValidation before chaining to
 * protected constructors that only assign fields. The remaining constructors build error or
 * text-backed nodes without members. GetSlot exposes the two members in the order used by Copy,
 * Replace and serialization, and Factory lazily provides the shared NodeFactory.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public partial class OraXmlSchema : OraCompound
    {
        public readonly OraKeyword XMLSchema;
        public readonly SqlExpr XmlSchemaURL;
        public const string NodeName = "XmlSchema";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723779112025L;
        [ExcludeFromCodeCoverage]
        internal OraXmlSchema(OraKeyword xMLSchema, SqlExpr xmlSchemaURL) : this(MemberValidation(xMLSchema, xmlSchemaURL) ? xMLSchema : null, xmlSchemaURL, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( OraKeyword xMLSchema,  SqlExpr xmlSchemaURL)
        {
            // Checks the members in declaration order and reports only the first null, so when
            // both are null the exception names XMLSchema.
            var paramName = 
                xMLSchema == null ? nameof(XMLSchema) :
                xmlSchemaURL == null ? nameof(XmlSchemaURL) :
                null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraXmlSchema must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraXmlSchema(OraKeyword xMLSchema, SqlExpr xmlSchemaURL, int __filler) : base(0)
        {
            this.XMLSchema = xMLSchema;
            this.XmlSchemaURL = xmlSchemaURL;
        }
        [ExcludeFromCodeCoverage]
        internal OraXmlSchema(OraKeyword xMLSchema, SqlExpr xmlSchemaURL, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(xMLSchema, xmlSchemaURL) ? xMLSchema : null, xmlSchemaURL)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraXmlSchema(ref LocationInfo locationInfo, OraKeyword xMLSchema, SqlExpr xmlSchemaURL) : base(ref locationInfo, false)
        {
            this.XMLSchema = xMLSchema;
            this.XmlSchemaURL = xmlSchemaURL;
        }
        [ExcludeFromCodeCoverage]
        protected OraXmlSchema(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraXmlSchema(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraXmlSchema(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraXmlSchema(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.XmlSchema; } }
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                // The keyword goes in as an Atom and the URL expression as a node. Any other index
                // throws, which matches the SlotCount of 2.
                case 0: return slot.Fill((Atom)this.XMLSchema);
                case 1: return slot.Fill(this.XmlSchemaURL);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraXmlSchema, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    }
}
