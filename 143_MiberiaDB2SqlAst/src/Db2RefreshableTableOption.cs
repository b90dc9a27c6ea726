/*
 * Abstract base of the DB2 refreshable-table option nodes. It has no members of its own and only
 * forwards each constructor form to Db2Compound. The filler overload builds a plain node, the
 * location overloads carry or set the error flag, and the text and atom overloads wrap parsed
 * input.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public abstract class Db2RefreshableTableOption : Db2Compound
    {
        #region NAME CONSTANT
        public new const string NodeName = "RefreshableTableOption";
        #endregion // NAME CONSTANT
        #region CONSTRUCTORS
        /// <summary>
        /// __filler only sets this overload apart from the other constructors; the base receives 0
        /// either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOption(int __filler):base(0)
        {}


        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }



        #region TEXT CONSTRUCTOR
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        #endregion // TEXT CONSTRUCTOR
        #region MISSING CONSTRUCTOR
        /// <summary>
        /// A location alone always produces an error node, because it passes true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        #endregion // MISSING CONSTRUCTOR
        #region ATOM CONSTRUCTOR
        [ExcludeFromCodeCoverage]
        protected Db2RefreshableTableOption(PlainAtom node) : base(node) { }

		#endregion // ATOM CONSTRUCTOR
        #endregion CONSTRUCTORS
    }
    

}
