/*
 * Abstract base for Python compound nodes. It supplies name helpers built on the abstract GetName,
 * finds a node's line through its first atom, and provides constructors that mirror the base
 * Compound's. Each constructor reads the static InitToken, tying node creation to the
 * initialization of PyLanguageServices. Services makes every compound report the single Python
 * language services instance.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyCompound: Zenletia.Common.AST.Compound, IPyCompound, IPy
    {
        new public const string NodeName = "Compound";
        static readonly Zenletia.Common.Nil InitToken = PyLanguageServices.InitToken;
        /// <summary>
        /// Subclasses return null when the node has no name, and GetNames depends on that.
        /// </summary>
        public abstract string GetName();
        public virtual string GetLine(Zenletia.Common.AST.AstLocatorToken locator)
        {
            // Takes the line from the node's starting atom when that atom is an IPyAtom, and
            // otherwise returns null.
            return (this.GetStart() as IPyAtom)?.GetLine(locator);
        }
        public virtual string[] GetNames()
        {
            // GetName is called twice. A name "f" gives ["f"], and a null name gives an empty
            // array, never an array holding null.
            if(GetName() is not null)
            {
                return new string[]
                {
                    GetName()
                };
            }
            else
            {
                return new string[]{};
            }
        }
        protected string[] JoinNameAndNames(string name, IEnumerable<string> names)
        {
            // Puts name in front of the others. For example, "a" with ["b","c"] gives
            // ["a","b","c"].
            return new string[]{name}.Concat(names).ToArray();
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCompound(int __filler) : 
                base(0)
        {
            // The discarded read touches the static InitToken, so PyLanguageServices is
            // initialized by the time any compound node is built. The other constructors repeat
            // this read.
            var _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCompound(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCompound(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            var _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCompound(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            var _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCompound(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            var _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            { 
                // Every Python compound returns the same PyLanguageServices instance.
                return PyLanguageServices.Instance;
            }
        }
    }
}
