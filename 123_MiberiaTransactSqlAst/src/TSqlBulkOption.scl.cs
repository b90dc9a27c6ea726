/*
 * Declares the abstract base for BULK option nodes on top of TSqlCompound. Its constructors only
 * forward to the base: a normal one passing 0, error ones built from a location or from source
 * text, and one built from a PlainAtom.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlBulkOption : 
        TSqlCompound
    {
        public const string NodeName = "BulkOption";

        [ExcludeFromCodeCoverage]
        protected TSqlBulkOption(int __filler) : base(0)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TSqlBulkOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlBulkOption( Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Always passes true, so nodes made this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBulkOption( ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlBulkOption(PlainAtom node) : base( node)
        {
        }

    }
}
