namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    [SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
    [SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
    public partial class OraAlterTypeDropMethod : SqlCompound, ISqlAlterStatementAction
    {
        /// <summary>
        /// Name used to identify this node kind; kept alongside the numeric AstType from
        /// OraConstants.
        /// </summary>
        public const string NodeName = "AlterTypeDropMethod";

        /// <summary>
        /// Serializer key for this node type; it must stay unique among all exported serializers
        /// and must not change, or stored trees can no longer be read back.
        /// </summary>
        private const long uniqueKey = 639276723778315639L;

        /// <summary>
        /// Never read for its value; touching it in every constructor forces the static
        /// constructor, which in turn initializes OraLanguageServices first.
        /// </summary>
        private static readonly Nil InitToken;

        // Member variable Drop of type SqlKeyword
        public readonly SqlKeyword Drop;

        // Member variable MethodSpec of type OraCreateTypeElementSpecItem
        public readonly OraCreateTypeElementSpecItem MethodSpec;

        // Member variable DependentHandling of type Option of OraAlterTypeDependentHandling
        public readonly Option<OraAlterTypeDependentHandling> DependentHandling;
    }
}
