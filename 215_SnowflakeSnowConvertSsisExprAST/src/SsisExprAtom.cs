/*
 * Base type for the atom nodes of the SSIS expression tree. Every constructor passes its text,
 * kind and metadata unchanged to Atom, and two helpers report the node's source line and its text.
 */
#region

using Zenletia.Common;
using Zenletia.Common.AST;

#endregion

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    public abstract class SsisExprAtom : Atom, ISsisExprAtom
    {
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading SsisExprLanguageServices.InitToken here makes that class initialize before any
        /// node deriving from this type is first used.
        /// </summary>
        static SsisExprAtom()
        {
            InitToken = SsisExprLanguageServices.InitToken;
        }

        #region Constructors

        protected SsisExprAtom()
            : base()
        {
        }

        protected SsisExprAtom(string text, ref EmitMetadata md)
            : base(text, ref md)
        {
        }

        protected SsisExprAtom(string text, ref AtomMetadata md)
            : base(text, ref md)
        {
        }

        protected SsisExprAtom(int kind, ref EmitMetadata md)
            : base(kind, ref md)
        {
        }

        protected SsisExprAtom(int kind, ref AtomMetadata md)
            : base(kind, ref md)
        {
        }

        protected SsisExprAtom(string text, int kind, ref EmitMetadata md)
            : base(text, kind, ref md)
        {
        }

        protected SsisExprAtom(string text, int kind, ref AtomMetadata md)
            : base(text, kind, ref md)
        {
        }

        #endregion

        /// <summary>
        /// Fills a default Location through the given locator and returns only its line number,
        /// formatted as a string.
        /// </summary>
        public string GetLine(AstLocatorToken locator)
        {
            Location locationInfo = default(Location);
            this.GetLocation(locator, ref locationInfo);
            return locationInfo.Line.ToString();
        }

        /// <summary>
        /// Returns the atom's Text unchanged, with no trimming or lookup.
        /// </summary>
        public string GetName()
        {
            return this.Text;
        }
    }
}
