/*
 * Base for the JSON compound AST nodes, tying each node to JsonLanguageServices through Services.
 * The static constructor copies JsonLanguageServices.InitToken into InitToken, and every
 * constructor reads that field, so the shared language token is fetched before any node is built.
 * GetLine and GetNames give derived nodes defaults that they can override.
 */
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// Abstract base class for all JSON compound AST nodes.
    /// </summary>
    public abstract class JsonCompound : Compound, IJsonCompound
    {
        public const string NodeName = "Compound";

        private static readonly Nil InitToken;

        static JsonCompound()
        {
            InitToken = JsonLanguageServices.InitToken;
        }

        /// <summary>
        /// Asks the node's first atom for its line. Returns null when GetStart does not yield an
        /// IJsonAtom.
        /// </summary>
        public virtual string GetLine(AstLocatorToken locator) 
        {
            return (GetStart() as IJsonAtom)?.GetLine(locator);
        }

        public virtual string GetName()
        {
            return null;
        }

        /// <summary>
        /// Wraps GetName in an array with at most one entry. With the default GetName of null, the
        /// result is an empty array; a name of "a" gives ["a"].
        /// </summary>
        public virtual string[] GetNames()
        {
            return (GetName() != null) ? new [] { GetName() } : new string[0];
        }

        /// <summary>
        /// The int argument is never read. It only gives this overload a signature of its own,
        /// which derived nodes use for their plain, unvalidated construction.
        /// </summary>
        protected JsonCompound(int __filler) : base(0)
        {
            _ = InitToken;
        }

        protected JsonCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected JsonCompound(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        protected JsonCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected JsonCompound(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        public override LanguageServices Services => JsonLanguageServices.Instance;
    }
}
