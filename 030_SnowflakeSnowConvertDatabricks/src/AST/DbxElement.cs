/*
 * Serves as the common base for Databricks notebook elements that extend the JSON element tree.
 * Each element carries an opening and a closing punctuator, and language services and copying go
 * through Databricks-specific hooks that subclasses fill in. Every constructor body reads a static
 * field.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static System.Collections.Immutable.ImmutableInterlocked;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// Subclasses implement CopyElement and pick a constructor. The quote constructors set both
    /// punctuators, while the others leave them null.
    /// </summary>
    public abstract class DbxElement : JsonElement
    {
        /// <summary>
        /// Marked as the node's first token. Quote2 is marked as the last, so the two bracket
        /// whatever the subclass holds.
        /// </summary>
        [First]
        public readonly DbxPunctuator Quote1;
        [Last]
        public readonly DbxPunctuator Quote2;
        public const string NodeName = "Element";

        [ExcludeFromCodeCoverage]
        protected abstract DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The unused int parameter only tells this overload apart from the location-taking ones.
        /// It passes 0 to the base and takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxElement(DbxPunctuator quote1, DbxPunctuator quote2, int __filler) : base(0)
        {
            // Reading InitToken forces this class's static initializer, and so
            // DbxLanguageServices.InitToken, to run before any element is built. The discard makes
            // the bare read a valid statement.
            _ = InitToken;
            Quote1 = quote1;
            Quote2 = quote2;
        }
        [ExcludeFromCodeCoverage]
        protected DbxElement(ref LocationInfo locationInfo, DbxPunctuator quote1, DbxPunctuator quote2) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Quote1 = quote1;
            Quote2 = quote2;
        }
        [ExcludeFromCodeCoverage]
        protected DbxElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected DbxElement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Always builds an error node, because it passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected DbxElement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Defers to the subclass's CopyElement, and a null tracker source is handed on as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxElement Copy(ICopyTrackerTokenSource trackerTokenSource = null) => CopyElement(trackerTokenSource);
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => DbxLanguageServices.Instance;
        static readonly Nil InitToken = DbxLanguageServices.InitToken;
    }
}
