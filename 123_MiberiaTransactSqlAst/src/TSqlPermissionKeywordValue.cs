/*
 * Abstract base for the keyword nodes held by TSqlPermissionValue.Keyword. It adds no members,
 * slots, factory or serializer and only passes its constructor forms to TSqlCompound: plain,
 * located, error at a location, raw text, and atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public abstract class TSqlPermissionKeywordValue : TSqlCompound
    {

        public const string NodeName = "PermissionKeywordValue";

        #region Constructor/Matching/Properties/Indexers/Methods

        /// <summary>
        /// The int only distinguishes this signature; 0 is always passed to the base.
        /// </summary>
        protected TSqlPermissionKeywordValue(int __filler) : base(0)
        {

        }

        protected TSqlPermissionKeywordValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected TSqlPermissionKeywordValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected TSqlPermissionKeywordValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TSqlPermissionKeywordValue(PlainAtom node) 
            : base(node)
        {

        }

        #endregion

        #region Factory

        #endregion
        #region Clone

        #endregion
        #region Serialization

        #endregion
    }
}
