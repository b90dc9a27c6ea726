/*
 * Serves as the abstract base that Python syntax-tree atoms share, adding Python helpers on top of
 * Atom. Its constructors forward text, an optional kind and emit or atom metadata by reference to
 * Atom without change. GetLine resolves the atom's location through the given locator and returns
 * the line number as a string. GetName defaults to the atom's own text. The static constructor
 * reads PyLanguageServices.InitToken before any PyAtom member is first used.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyAtom : Atom, IPyAtom
    {
        [ExcludeFromCodeCoverage]
        protected PyAtom()
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtom(string text, ref EmitMetadata md)
            : base(text, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtom(string text, int kind, ref EmitMetadata md)
            : base(text, kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtom(string text, ref AtomMetadata md) : base(text, ref md)
        {
        }

        public string GetLine(AstLocatorToken locator)
        {
            try
            {
                Location location = null;
                // Any null reference while resolving, including a location left null here, makes
                // the method return an empty string instead of a line number.
                GetLocation(locator, ref location);
                return location.Line.ToString();
            }
            catch (System.NullReferenceException)
            {
                return string.Empty;
            }
        }

        public virtual string GetName()
        {
            return Text;
        }

        static readonly Nil InitToken;

        static PyAtom()
        {
            InitToken = PyLanguageServices.InitToken;
        }
    }
}
