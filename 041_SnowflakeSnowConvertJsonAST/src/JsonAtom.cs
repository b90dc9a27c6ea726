using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// A JsonAtom represents all the language productions that are not defined as other
    /// element in our language model. They are text values and can be understanded as the
    /// terminals of the grammar of this language.
    /// </summary>

    public abstract class JsonAtom : Atom, IJsonAtom
    {

        #region Virtuals

        protected JsonAtom() : base()
        {
        }

        protected JsonAtom(string text, ref EmitMetadata md) : base(text, ref md) { }

        protected JsonAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }

        protected JsonAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }

        protected JsonAtom(string text, ref AtomMetadata md) : base(text, ref md) { }

        protected override Flag Flags => Flag.SimpleNode;

        #endregion

        #region Implementation of IJsonAtom.GetLine

        /// <summary>
        /// Returns the line number as text, or an empty string when locating the node throws
        /// NullReferenceException, for example when it has no source location.
        /// </summary>
        public string GetLine(AstLocatorToken locator)
        {
            try
            {
                Location location = default;
                GetLocation(locator, ref location);
                return location.Line.ToString();
            }
            catch (NullReferenceException)
            {
                return string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// Defaults to the node text; subclasses override it to expose their own name.
        /// </summary>
        public virtual string GetName()
        {
            return this.Text;
        }
        /// <summary>
        /// Forces JsonLanguageServices to initialize before any atom is used.
        /// </summary>
        private static readonly Nil InitToken = JsonLanguageServices.InitToken;
    }
}
