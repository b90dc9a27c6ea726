namespace Miberia.SnowFlake.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.JavaScript.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using global::SnowFlake.Common.Script.Ast;

    /// <!-- Template=MetaModel.Compound -->
    /// <summary>
    /// Represents the SfDdlConfigurationValue compound AST node.
    /// </summary>
    /// <!-- Template=MetaModel.NodeMetaData -->
    /// <!--
    /// <MetaData type="StaticFields">
    ///    <Tags ref="SfDdlConfigurationValue"/>
    ///    <Tags ref="SfCompound"/>
    ///    <Tags ref="SfEmitImpl"/>
    ///    <Tags ref="SfEmit"/>
    ///    <Tags ref="SfEmitExt"/>
    ///    <Tags ref="AstNode"/>
    /// </MetaData>
    /// -->
    public abstract class SfDdlConfigurationValue : SfCompound
    {
        /// <!-- Template=MetaModel.NodeMetaData -->
        /// <summary>
        /// NodeName property.
        /// </summary>
        /// <value>
        /// The NodeName value is: &quot;DdlConfigurationValue&quot;.
        /// </value>
        public const string NodeName = "DdlConfigurationValue";

        /// <summary>
        /// Base for configuration values; it has no members of its own, and subclasses add them and
        /// the slot layout.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDdlConfigurationValue(int __filler) : base(0)
        {
        }

        /// <summary>
        /// Passes the error flag on, so subclasses can build either valid or error nodes through
        /// one path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDdlConfigurationValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>Creates an error node with an AST text representation.</summary>
        /// <param name="text">The AST text representation for the node.</param>
        protected SfDdlConfigurationValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node, marked with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDdlConfigurationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDdlConfigurationValue (PlainAtom node) : base(node) {}
    }
}
