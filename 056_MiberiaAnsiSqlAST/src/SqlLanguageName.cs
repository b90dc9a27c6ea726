namespace Miberia.AnsiSql.AST
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// <see cref="SqlLanguageName"/> represents sql's language name.
    /// <para>
    /// A slot filler for [LanguageName] in [LanguageClause].
    /// </para>
    /// </summary>
    public abstract partial class SqlLanguageName : SqlCompound
    {
        /// <summary>The node name.</summary>
        public const string NodeName = "LanguageName";

        #region Creators

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageName"/> class.
        /// </summary>
        /// <param name="__filler">Used internally for serialization.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageName(int __filler)
          : base(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageName" /> class for error nodes.
        /// </summary>
        /// <param name="locationInfo">An informational instance of <see cref="LocationInfo"/>.</param>
        /// <param name="isError">Designates an error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageName(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageName" /> class. Intended for error nodes.
        /// </summary>
        /// <param name="text">The text sequence comprising the node.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageName(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageName" /> class.
        /// </summary>
        /// <param name="locationInfo">The location info.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageName(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageName" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageName(PlainAtom node)
          : base(node)
        {
        }

        #endregion Creators
    }
}
