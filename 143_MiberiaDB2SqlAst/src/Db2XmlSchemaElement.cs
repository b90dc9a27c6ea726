/*
 * Abstract base for DB2 XML schema element nodes such as Db2XmlSchemaIdName. It holds no members
 * of its own and only forwards each kind of construction (storing, location, bucket text, error
 * and plain atom) to Db2Compound.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public abstract class Db2XmlSchemaElement
        : Db2Compound
    {
        public const string NodeName = "XmlSchemaElement";

        /// <summary>
        /// The __filler argument is ignored. It only gives subclasses' storing constructors a
        /// matching base constructor to chain to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaElement(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaElement(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #region Bucket Constructor

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaElement(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        #endregion


        #region Error Constructor

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaElement(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaElement(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
    }
}
