/*
 * Abstract base for T-SQL add-index body nodes; it only forwards each construction path to
 * TSqlCompound, leaving children and slots to subtypes such as TSqlAddFileGroupBody.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    public abstract class TSqlAddIndexBody : TSqlCompound
    {
        public const string NodeName = "AddIndexBody";
    
    
        /// <summary>
        /// The int is ignored and 0 is passed on; it only sets this overload apart from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddIndexBody(int __filler)
          : base(0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TSqlAddIndexBody(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
    
    
        [ExcludeFromCodeCoverage]
        protected TSqlAddIndexBody(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        {
        }
    
        /// <summary>
        /// Always forwards isError as true, so nodes built this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddIndexBody(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TSqlAddIndexBody(PlainAtom node)
          : base(node)
        {
        }
    }
}
