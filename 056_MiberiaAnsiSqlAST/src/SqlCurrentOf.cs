/*
 * Declares the CURRENT OF expression node, which holds the CURRENT and OF keywords followed by one
 * expression.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <AST-NODE>
    /// Node is factory of SqlCurrentOf slot
    /// </AST-NODE>
    public partial class SqlCurrentOf : SqlExpr
    {
        public const string NodeName = "CurrentOf";
        
        #region Children

        /// <summary>
        /// Fixed at primary whatever the child expression is.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Primary;

        #endregion
    }
}
