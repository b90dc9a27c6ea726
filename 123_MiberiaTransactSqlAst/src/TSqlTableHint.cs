/*
 * Declares the abstract base that the table hint node classes derive from; the grammar notes below
 * list its alternatives. It has no children of its own. Each constructor only forwards to
 * TSqlCompound, so derived nodes can choose between the child-storing, location, text and atom
 * forms.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <LibraryNotes>
    /// <node name="TSqlTableHint">
    /// <MCKeyAndName>
    /// <GrammarDefinition>
    /// <![CDATA[
    /// TableHint :
    /// StandaloneHintKeyword (ʺLITERALʺ e.g. HOLDLOCK)
    /// / 'FORCESEEK' ('(' Value? ')')?
    /// / 'NOEXPAND'
    /// ;
    /// ]]>
    /// </GrammarDefinition>
    /// </MCKeyAndName>
    /// </node>
    /// </LibraryNotes>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "This class is necessary for Miberia product architecture"),
    SuppressMessage(
        "Microsoft.Maintainability",
        "CA1501:AvoidExcessiveInheritance",
        Justification = "This class is necessary for Miberia product architecture")]
    public abstract class TSqlTableHint : TSqlCompound
    {
        #region Constants
        /// <summary>
        /// Derived classes declare their own NodeName, which hides this one.
        /// </summary>
        public const string NodeName = "TableHint";
        #endregion

        #region Constructors

        /// <summary>
        /// The int carries no data; this is the form derived storing constructors call, and it
        /// passes 0 on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableHint(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableHint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableHint(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Always passes isError as true, so nodes built through it are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableHint(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableHint(PlainAtom node)
                : base(node)
        {
        }
        #endregion
    }
}
