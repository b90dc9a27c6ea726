using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replace specific Td SingleAccessFunctions that has no direct equivalent in Snowflake.
    /// </summary>
    /// <remarks>Replacer works for nodes of the type <see cref="Miberia.AnsiSql.AST.SqlSingleAccess"/>, <br/>
    /// which is used inside Snowflake scripts and procedures due to the fact that they are parsed under a Script environment.
    /// </remarks>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdSingleAccessFunctionReplacer : SqlSingleAccessFunctionReplacer
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public TdSingleAccessFunctionReplacer()
        {
            // Only the mapper differs from the base class, which performs the matching and
            // rewriting with it.
            SingleAccessFunctionMapper = new TdSingleAccessFunctionMapper();
        }
    }
}
