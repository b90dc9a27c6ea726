/*
 * Base for all DsBasicExpr leaf nodes. Each constructor passes its text, kind or both, with emit
 * or atom metadata, unchanged to Atom. On top of that it adds two lookups: the node's source line
 * and its text as a name.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public abstract class DsBasicExprAtom : Atom, IDsBasicExprAtom
    {
        /// <summary>
        /// Holding the shared token ties this class's static setup to DsBasicExprLanguageServices,
        /// whose type initializer runs when the token is read.
        /// </summary>
        static readonly Nil InitToken = DsBasicExprLanguageServices.InitToken;
        
        protected DsBasicExprAtom()
        {
        }

        protected DsBasicExprAtom(string text, ref EmitMetadata md) : base(text, ref md)
        {
        }

        protected DsBasicExprAtom(string text, ref AtomMetadata md) : base(text, ref md)
        {
        }

        protected DsBasicExprAtom(int kind, ref EmitMetadata md) : base(kind, ref md)
        {
        }

        protected DsBasicExprAtom(int kind, ref AtomMetadata md) : base(kind, ref md)
        {
        }

        protected DsBasicExprAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
        {
        }

        protected DsBasicExprAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
        {
        }
        
        /// <summary>
        /// Fills a fresh Location through GetLocation with the given locator and returns only its
        /// line number as text; every other field of the Location is dropped.
        /// </summary>
        public string GetLine(AstLocatorToken locator)
        {
            Location info = new();
            GetLocation(locator, ref info);
            return info.Line.ToString();
        }

        public string GetName() => Text;
    }
}
