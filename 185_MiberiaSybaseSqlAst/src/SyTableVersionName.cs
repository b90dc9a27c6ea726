/*
 * Serves as the abstract base for Sybase table-version-name nodes and provides the shared
 * constructor set that subclasses chain to: a normal one, error ones built from a location, token
 * text or a single atom. Every constructor reads InitToken, forcing this class's static
 * initializer, and with it SyLanguageServices.InitToken, to run before a node is built. All nodes
 * report SyLanguageServices as their language services.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
    public abstract class SyTableVersionName : SqlCompound
    {
        /// <summary>
        /// The int parameter only distinguishes the normal-node constructor and is not used.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyTableVersionName(int __filler) : base(0)              { _ = InitToken; }
        [ExcludeFromCodeCoverage] protected SyTableVersionName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage] protected SyTableVersionName(Sequence<PlainAtom> text)                                   : base(text)         { _ = InitToken; }
        /// <summary>
        /// Unlike the two-argument location constructor, this one always marks the node as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyTableVersionName(ref LocationInfo locationInfo)                               : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage] protected SyTableVersionName(PlainAtom node)                                              : base(node)         { _ = InitToken; }
        [ExcludeFromCodeCoverage] public override LanguageServices Services                                               => SyLanguageServices.Instance;
        public const string NodeName = "TableVersionName";

        static readonly Nil InitToken = SyLanguageServices.InitToken;
    }
}
