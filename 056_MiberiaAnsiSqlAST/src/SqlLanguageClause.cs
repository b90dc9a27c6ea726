namespace Miberia.AnsiSql.AST
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST.Interfaces;

    public partial class SqlLanguageClause
    {
        /// <summary>Gets the node reference.</summary>
        /// <value>The reference.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLanguageClause, SqlLanguageClause.Builder> Factory
        {
            // Built lazily without locking; racing first reads may each create a factory, and the
            // last write wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        /// <summary>The node name.</summary>
        public const string NodeName = "LanguageClause";

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<SqlLanguageClause, SqlLanguageClause.Builder>
        {
            /// <summary>
            /// Error nodes bypass member validation, so Language and LanguageName are null on them;
            /// IsOutOfScope then yields false.
            /// </summary>
            protected override SqlLanguageClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLanguageClause(ref location);
            }

            protected override SqlLanguageClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLanguageClause(text);
            }

            /// <summary>
            /// The builder is seeded with the node's LanguageName, so building without changes
            /// yields a copy.
            /// </summary>
            public override SqlLanguageClause.Builder CreateBuilder(SqlLanguageClause node)
            {
                return new Builder(node);
            }
        }

        #region ISqlOutOfScopeFlagger implementation
        /// <summary>
        /// Gets a value indicating whether this instance represents an element that is out of scope.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is out of scope; otherwise, <c>false</c>.
        /// </value>
        public bool IsOutOfScope
        {
            get
            {
                // An out-of-scope language name marks the whole clause out of scope; a name type
                // that does not implement the flagger counts as in scope.
                return LanguageName is ISqlOutOfScopeFlagger flagger && flagger.IsOutOfScope;
            }
        }
        #endregion
    }
}
