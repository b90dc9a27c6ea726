using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
	/// Todo lo que no sea un solo átomo se debe modelar como un nodo compuesto.
    /// </summary>
    public abstract class DtsxCompound : Compound, IDtsxCompound
	{
        public const string NodeName = "Compound";

        /// <summary>
        /// Each constructor reads this field so DtsxLanguageServices is initialized before any
        /// compound exists.
        /// </summary>
        private static readonly Nil InitToken = DtsxLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected DtsxCompound() : base()
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected DtsxCompound(Sequence<PlainAtom> text) : base(text)
		{
            _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected DtsxCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxCompound(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
		{
			get { return DtsxLanguageServices.Instance; }
		}

        /// <summary>
        /// Each compound writes its own XML form, which lets the tree be written back out as a
        /// package file.
        /// </summary>
        public abstract void WriteTo(System.Xml.XmlWriter writer);
    }
}
