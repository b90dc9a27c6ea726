/*
 * Abstract base for Databricks SQL composite nodes. Each constructor forwards to the matching
 * SparkCompound constructor and then reads InitToken, so DbxLanguageServices is initialized before
 * any node of this kind exists. Services then reports DbxLanguageServices.Instance as the language
 * services for every node built on this class.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Auto-generated")]
    [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Auto-generated")]
    [SuppressMessage("Design", "CA1032:Implement standard exception constructors", Justification = "Auto-generated")]
    public abstract class DbxCompound : SparkCompound, IDbxCompound
    {
        public const string NodeName = "Compound";
        private static readonly Nil InitToken = DbxLanguageServices.InitToken;
        /// <summary>
        /// The argument is ignored; the base constructor always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxCompound(int __filler)
            : base(0)
        {
            // Discarding the value still forces this type's static fields, and so
            // DbxLanguageServices.InitToken, to be initialized first.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxCompound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxCompound(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxCompound(ref LocationInfo locationInfo)
            : base(ref locationInfo)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxCompound(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices? Services => DbxLanguageServices.Instance;
    }
}
