/*
 * Abstract base for RS compound nodes. Each constructor forwards its arguments to SqlCompound and
 * reads a token that the static constructor copies from RSLanguageServices. Services reports
 * RSLanguageServices.Instance for any subclass that does not override it. The constructor taking
 * only a location always passes isError true, so it is the one that creates error nodes.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;

#pragma warning disable
namespace Miberia.RS.Sql.Ast
{
    public abstract class RSCompound : SqlCompound, IRSCompound
    {
        private static readonly Nil InitToken;

        static RSCompound()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// The int only marks the signature: base(0) is called whatever value is passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCompound(int __filler)
            : base(0)
        {
            _ = InitToken;
        }
        
        
        [ExcludeFromCodeCoverage]
        protected RSCompound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSCompound(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSCompound(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSCompound(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The name of the node type.
        /// </summary>
        public const string NodeName = "Compound";

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
    }
}
