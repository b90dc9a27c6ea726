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
        protected DtsxCompound(int __filler) : base(__filler)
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

        // Added (DtsxVariableValue registers its reader here, not in the first commit): the XML
        // readers of node kinds, by type id.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, System.Func<object, DtsxCompound>> getters = new();

        protected static void AddGetter(int typeId, System.Func<object, DtsxCompound> getter) => getters[typeId] = getter;

        /// <summary>
        /// Each compound writes its own XML form, which lets the tree be written back out as a
        /// package file.
        /// </summary>
        public abstract void WriteTo(System.Xml.XmlWriter writer);
    }
}
