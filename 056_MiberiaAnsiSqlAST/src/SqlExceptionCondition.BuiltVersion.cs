/*
 * Abstract base for exception-condition nodes that forwards each of its four constructor forms to
 * SqlCompound and adds GetConditionType, which SqlExceptionNotFound and SqlExceptionOrSequence
 * override to report their condition kind.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <group>SPs;Conditions;Declarations</group>
    /// <include file='XMLComments.xml' path='Doc/Members/Member[@name="T:SqlExceptionCondition"]/*' />
	public abstract class SqlExceptionCondition : SqlCompound
	{

        /// <summary>
        /// Subclasses in this document pass 0 here from their member-storing constructors.
        /// </summary>
        protected SqlExceptionCondition(int matchCount) : base(matchCount)
        {
        }

        protected SqlExceptionCondition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected SqlExceptionCondition(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected SqlExceptionCondition(PlainAtom node) : base(node)
        {
        }

       /// <summary>
       /// Returns any of the exception types that can be considered as a condition,
       /// </summary>
		public virtual string GetConditionType()
        {
            // Fallback label for any subclass that does not override this method.
            return "PROBABLY UNSUPPORTED CONDITION TYPE";
        }
	}

}
