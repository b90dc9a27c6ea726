/*
 * Serves as the abstract base that TdAllOperations and TdGrantOperation derive from. It declares
 * no fields or slots of its own and only forwards each constructor form to TdCompound.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

 namespace Miberia.T12Data.Sql.Ast
{
     
    public abstract class TdOperations : TdCompound
    {
        public const string NodeName = "Operations";

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected TdOperations(int __filler) : base(0)
	    {
        }

        [ExcludeFromCodeCoverage]
        protected TdOperations(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdOperations(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The location-only form always passes true, marking the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOperations(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdOperations(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
}
