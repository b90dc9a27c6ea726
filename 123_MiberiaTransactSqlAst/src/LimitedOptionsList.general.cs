namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    /// <summary>
    ///   <h1> LimitedOptionsList </h1>
    ///   <h2> Definition </h2>
    ///   <para> LimitedOptionsList element </para>
    /// </summary>
    public abstract class TSqlLimitedOptionsList : TSqlCompound
    {
        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "LimitedOptionsList";

        /// <summary>
        ///   Default constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLimitedOptionsList(int __filler)
        : base(0)
        {
        }

        #region Preservation members
        /// <summary>
        ///   Error Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLimitedOptionsList(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        ///   Invalid Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLimitedOptionsList(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        ///   Empty Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLimitedOptionsList(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        ///   Created from a token (unknown node) constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLimitedOptionsList(PlainAtom node)
        : base(node)
        {
        }

        #endregion
        
    }
}
