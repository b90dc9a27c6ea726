/*
 * Abstract base for DSX atom nodes: its constructors pass text, kind and metadata unchanged to
 * Atom, and it adds GetLine, which asks the base for the node's location through a locator and
 * returns the line as a string, and GetName, which returns Text.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// DSX AST Atom.
    /// </summary>
    /// <category>Dsx AST.Atoms</category>
    public abstract class DsxAtom : Atom, IDsxAtom {
        /// <summary>
        /// Reading DsxLanguageServices.InitToken here makes that class run its static
        /// initialization before the value is stored.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = DsxLanguageServices.InitToken;
        
        protected DsxAtom() { }
        protected DsxAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
        protected DsxAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
        protected DsxAtom(int kind, ref EmitMetadata md) : base(kind, ref md) { }
        protected DsxAtom(int kind, ref AtomMetadata md) : base(kind, ref md) { }
        protected DsxAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
        protected DsxAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }

        /// <inheritdoc/>
        public string GetLine(AstLocatorToken locator) {
            Location loc = new Location();
            // GetLocation fills loc through the ref argument; only its Line is used, converted
            // with ToString.
            base.GetLocation(locator, ref loc);
            return loc.Line.ToString();
        }
        /// <inheritdoc/>
        public string GetName() => Text;
    }
}
