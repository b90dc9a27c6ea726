// Added: the PowerCenter AST's compound base class (InfPcCompound) that its node classes, InfPcEmit and the delegate provider use but the
// first commit does not hold; written from those callers after the DTSX AST's DtsxCompound (037).
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>A node of a PowerCenter export made of child members.</summary>
    public abstract class InfPcCompound : Compound, IInfPcNode, Snowflake.Etl.AST.IEtlXmlSerializableCompound
	{
        public const string NodeName = "Compound";

        /// <summary>
        /// Each constructor reads this field so InfPcLanguageServices is initialized before any
        /// compound exists.
        /// </summary>
        private static readonly Nil InitToken = InfPcLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected InfPcCompound() : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected InfPcCompound(int __filler) : base(__filler)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected InfPcCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected InfPcCompound(Sequence<PlainAtom> text) : base(text)
		{
            _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected InfPcCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected InfPcCompound(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
		{
			get { return InfPcLanguageServices.Instance; }
		}

        // Added (InfPcVariableValue registers its reader here, not in the first commit): the XML
        // readers of node kinds, by type id.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, System.Func<object, InfPcCompound>> getters = new();

        protected static void AddGetter(int typeId, System.Func<object, InfPcCompound> getter) => getters[typeId] = getter;

        /// <summary>
        /// Each compound writes its own XML form, which lets the tree be written back out as a
        /// package file.
        /// </summary>
        public abstract void WriteTo(System.Xml.XmlWriter writer);
    }
}
