namespace Miberia.Pg.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Extends Emit functionality for PostgreSQL AST nodes.
    /// </summary>
    public partial class PgEmit : Emit
    {
        /// <summary>
        /// Instance of the PgEmit class.
        /// </summary>
        public static readonly PgEmit Instance = new PgEmit();

        /// <summary>
        /// Initializes a new instance of the <see cref="PgEmit"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private PgEmit()
        {
            // Setting the static factory here ties it to the first use of Instance: separators
            // made before PgEmit is touched use whatever factory was set earlier. Every later
            // comma separator is built through SqlEmit.Instance.Comma(), so it carries the ANSI
            // SQL emitter's metadata rather than PostgreSQL metadata. Because the setter is
            // process-wide, it also replaces any factory another emitter installed.
            SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
        }

        /// <summary>
        /// Creates a new bit string literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBitStringLiteral BitStringLiteral(LiteralValue value, Comments comments = default) 
        {
            EmitMetadata emitMetadata = default;
            return new(value, ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata));
        }

        /// <summary>
        /// Creates a new dollar-quoted string literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDollarStringLiteral DollarStringLiteral(LiteralValue value, Comments comments = default) 
        {
            EmitMetadata emitMetadata = default;
            return new(value, ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata));
        }

        /// <summary>
        /// Creates a new E-string (escape string) literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgEStringLiteral EStringLiteral(LiteralValue value, Comments comments = default) 
        {
            EmitMetadata emitMetadata = default;
            return new(value, ref CreateEmitMetadata(PgLanguageServices.Instance, comments, ref emitMetadata));
        }
    }
}
