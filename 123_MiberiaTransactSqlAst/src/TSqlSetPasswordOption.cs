/*
 * Abstract base type for the optional password option carried by the SET PASSWORD node. It defines
 * no members or slots of its own, only the constructor shapes that derived nodes and error
 * handling chain to, plus its node name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast 
{
    //############################################################################
    // Class: SetPasswordOption
    //############################################################################

    /// <summary>
    /// ast_class SetPasswordOption
    /// ast_class_end
    /// </summary>
    public abstract class TSqlSetPasswordOption : TSqlCompound
    {
    
        #region Non-location Constructors
        /// <summary>
        /// Base constructor for derived nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPasswordOption(int __filler) : base(0)
        {
        }
        #endregion

        #region Location Constructors
    
        /// <summary>
        /// Constructor for error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPasswordOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        #endregion

    
        #region Non-location Constructors
        /// <summary>
        /// Constructor for error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPasswordOption(Sequence<PlainAtom> text) : base(text)
        { 
        }
        #endregion

        #region Node Name

        /// <summary>
        /// The new modifier hides the NodeName constant inherited from the base class, so this type
        /// reports its own name.
        /// </summary>
        public new const string NodeName = "SetPasswordOption";

        #endregion


        /// <summary>
        /// Passes true to the base constructor, so derived nodes built this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPasswordOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
        }

        /// <summary>
        /// Constructor for AST nodes that are atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetPasswordOption(PlainAtom node) : base(node)
        {
        }
    }
}
