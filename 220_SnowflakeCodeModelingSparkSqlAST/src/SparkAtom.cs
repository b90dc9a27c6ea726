/*
 * Abstract base for reserved Spark atoms that adds ISparkAtom to SqlAtom and forwards each
 * constructor overload unchanged to the matching SqlAtom constructor. A private static field reads
 * SparkLanguageServices.InitToken when the type's static fields are initialized.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Represents a reserved atom in spark code
    /// </summary>
    public abstract class SparkAtom
        : SqlAtom, ISparkAtom
    {
        #region IAstUnit
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
        #endregion IAstUnit

        #region Constructors
        protected SparkAtom ()
        {
        }

        /// <summary>
        /// Overloads differ only in whether text is given and whether EmitMetadata or AtomMetadata
        /// is passed by reference.
        /// </summary>
        protected SparkAtom (int kind, ref EmitMetadata md)
            : base (kind, ref md)
        {
        }

        protected SparkAtom(string text, int kind, ref EmitMetadata md)
            : base (text, kind, ref md)
        {
        }

        protected SparkAtom(string text, int kind, ref AtomMetadata md)
            : base(text, kind, ref md)
        {
        }
        #endregion Constructors
    } // SparkAtom
} // Snowflake.CodeModeling.Spark.Sql.AST
