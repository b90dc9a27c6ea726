namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    [SuppressMessage("Microsoft.Style", "IDE0079", Justification = "CodeAnalysis do not like ordering directives.")]
    [SuppressMessage("Microsoft.Performance", "CA1822", Justification = "CodeAnalysis do not like AstType and SlotCount.")]
    public partial class OraAlterTypeExceptionsClause : SqlCompound
    {
        /// <summary>
        /// Name used to identify this node kind; kept alongside the numeric AstType from
        /// OraConstants.
        /// </summary>
        public const string NodeName = "AlterTypeExceptionsClause";

        /// <summary>
        /// Serializer key for this node type; it must stay unique among all exported serializers
        /// and must not change, or stored trees can no longer be read back.
        /// </summary>
        private const long uniqueKey = 639276723778317071L;

        /// <summary>
        /// Touched in every constructor only to force the static constructor, which initializes
        /// OraLanguageServices first.
        /// </summary>
        private static readonly Nil InitToken;

        // Member variable Force of type Option of SqlKeyword
        public readonly Option<SqlKeyword> Force;

        // Member variable Exceptions of type OraKeyword
        public readonly OraKeyword Exceptions;

        // Member variable Into of type SqlKeyword
        public readonly SqlKeyword Into;

        // Member variable TableName of type SqlName
        public readonly SqlName TableName;
    }
}
