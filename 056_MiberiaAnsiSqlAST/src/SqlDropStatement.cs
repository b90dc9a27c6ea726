/*
 * Provides the abstract base shared by DROP statement nodes. It fixes the relation kind to Drop,
 * defaults the element kind to Drop and HasIfExists to false, and leaves the dropped object names
 * for each subclass to supply through GetObjectNames.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDropStatement : SqlDataDefinitionLanguage, ISqlReferencingElement, IScriptLineageRelation, IDropStatement
    {
        public const string NodeName = "DropStatement";

        #region Structural members
        public abstract IEnumerable<ISqlName> GetObjectNames();
        
        public RelationKind RelationKind => RelationKind.Drop;

        /// <summary>
        /// Subclasses override this and HasIfExists, as SqlDropSequenceStatement does, to report a
        /// more specific kind.
        /// </summary>
        public virtual ElementKind GetElementKind()
        {
            return ElementKind.Drop;
        }

        public virtual bool HasIfExists
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// The int parameter only selects this overload; the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropStatement(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SqlDropStatement(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        [ExcludeFromCodeCoverage]
        protected SqlDropStatement(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected SqlDropStatement(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage] 
        protected SqlDropStatement(PlainAtom node) : base(node) {}

        #endregion

    }
}
