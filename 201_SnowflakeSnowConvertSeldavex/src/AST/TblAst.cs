/*
 * Defines the abstract bases for Tbl AST nodes: TblAtom for leaf nodes that carry text or a kind,
 * and TblCompound for nodes with children. Both hold a static field copied from
 * TblLanguageServices.InitToken, so that class's static state is set up before the first Tbl node
 * exists. TblAtom forwards text, kind and metadata to the Atom constructors and adds line and name
 * helpers. TblCompound forwards location, error and text information to Compound, reports
 * TblLanguageServices.Instance as its services, and makes every subclass write itself to an
 * XmlWriter.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Xml.AST;

namespace Snowflake.SnowConvert.Seldavex.AST
{
    public abstract class TblAtom : Atom, ITblAtom
    {
        static readonly Nil InitToken = TblLanguageServices.InitToken;

        protected TblAtom()
        {
        }

        protected TblAtom(string text, ref EmitMetadata md)
            : base(text, ref md)
        {
        }
        protected TblAtom(string text, ref AtomMetadata md)
            : base(text, ref md)
        {
        }
        protected TblAtom(int kind, ref EmitMetadata md)
            : base(kind, ref md)
        {
        }
        protected TblAtom(int kind, ref AtomMetadata md)
            : base(kind, ref md)
        {
        }
        protected TblAtom(string text, int kind, ref EmitMetadata md)
            : base(text, kind, ref md)
        {
        }
        protected TblAtom(string text, int kind, ref AtomMetadata md)
            : base(text, kind, ref md)
        {
        }
        
        public string GetLine(AstLocatorToken locator)
        {
            var location = new Location();
            this.GetLocation(locator, ref location);
            return location.Line.ToString();
        }

        /// <summary>
        /// Returns the atom's Text as is, so the name is exactly the source text of the leaf.
        /// </summary>
        public string GetName() => Text;
    }

    public abstract class TblCompound : Compound, ITblCompound
    {
        public const string NodeName = "Compound";
        static readonly Nil InitToken = TblLanguageServices.InitToken;
        
        
        /// <summary>
        /// Every constructor reads InitToken into a discard. The read forces this type's static
        /// initializer, and so the read of TblLanguageServices.InitToken, to run before any
        /// compound instance is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TblCompound(int __filler)
            : base(/* patron10 magic argument*/ 0)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TblCompound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TblCompound(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Unlike the (ref LocationInfo, bool) overload, this one always marks the node as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TblCompound(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TblCompound(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TblLanguageServices.Instance;

        /// <summary>Write the XML tree to a XmlWriter</summary>
        public abstract void WriteTo(XmlWriter writer);
    }
}
