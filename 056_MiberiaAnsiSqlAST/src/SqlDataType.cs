/*
 * Abstract base for SQL data type nodes. It gives default answers for the type value, the size and
 * the names, and requires each subclass to supply GetName. GetTypeName is built on GetName, so a
 * subclass's GetName also decides its type name. The constructors only pass their arguments to
 * SqlCompound.
 */
namespace Miberia.AnsiSql.AST
{
    /// <summary>Represents a SqlDataType compound</summary>
    public abstract class SqlDataType : SqlCompound, ISqlName, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISqlDataType, ISqlCompound, ISql, IType
    {
        /// <summary>Name of the SqlDataType node</summary>
        public const string NodeName = "DataType";

        /// <summary>
        /// Each subclass supplies the text for a name format; GetTypeName relies on it.
        /// </summary>
        public abstract string GetName(NameFormat format);

        public virtual SqlType Value
        {
            get
            {
                return SqlType.DefaultType;
            }
        }

        /// <summary>
        /// The default is no size; subclasses that carry a size override this.
        /// </summary>
        public virtual ITypeSize GetSize()
        {
            return null;
        }

        public virtual System.Collections.Generic.IEnumerable<string> Names
        {
            get
            {
                yield return  string.Empty;
            }
        }

        /// <summary>
        /// Always asks for the Fullname format, so the result depends entirely on the subclass's
        /// GetName.
        /// </summary>
        public virtual string GetTypeName()
        {
            return this.GetName(NameFormat.Fullname);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDataType(int __filler)
            : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDataType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDataType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDataType(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDataType(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
    }
}
