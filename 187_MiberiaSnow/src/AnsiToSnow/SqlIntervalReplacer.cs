// ReSharper disable CheckNamespace
namespace Miberia.Snow.AnsiToSnow
{
    using System.ComponentModel.Composition;
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using AnsiSql.AST;
    using Common;
    using Issues;
    using Miberia.Snow.Assessment;

    /// <summary>
    /// Represents the replacement delegate for an interval expression
    /// </summary>
    /// <seealso cref="Miberia.Snow.AnsiToSnow.TypeReplaceDelegate" />
    [Export(typeof(ITypeReplaceDelegate))]
    public class SqlIntervalReplacer : TypeReplaceDelegate
    {
        /// <summary>
        /// Match source data types for proper stylesheet behavior
        /// </summary>
        private const int IntervalVarcharPrecision = 30;

        /// <summary>
        /// Represents the migration data service.
        /// </summary>
        private readonly IMigrationDataService MigrationDataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlIntervalReplacer" /> class.
        /// </summary>
        /// <param name="migrationDataService">The migration data service.</param>
        [ImportingConstructor]
        public SqlIntervalReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            // The import allows a default, so this can be null and reading UseIntervalDatatype
            // would then throw.
            this.MigrationDataService = migrationDataService;
        }

        /// <summary>
        /// Gets the types of to replace.
        /// </summary>
        /// <value>
        /// The types of to replace.
        /// </value>
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Interval;
            }
        }

        /// <summary>
        /// Returns the type depending on if the use interval data type setting is true or false
        /// </summary>
        protected bool UseIntervalDatatype
        {
            get
            {
                return this.MigrationDataService.UseIntervalDatatype;
            }
        }

        /// <inheritdoc/>
        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            // A fixed length of 30 is always used, whatever the source interval qualifier is; for
            // example, a day-to-second interval still becomes VARCHAR(30).
            return Sql.DataTypeSize(Sql.LiteralPrecision(IntervalVarcharPrecision));
        }

        /// <inheritdoc/>
        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // With the setting off, every interval becomes VARCHAR together with a compatibility
            // warning.
            if (!this.UseIntervalDatatype)
            {
                return this.EmitIntervalAsVarchar(type, size, ctx);
            }
            else
            {
                // With the setting on, the source interval node is returned unchanged, apart from
                // a possible warning.
                var sqlDataType = (SqlDataType)type;
                if (IsInUnsupportedScriptingContext(ctx))
                {
                    AddEwi(sqlDataType, ctx, IssueName.UserDefinedInstructionNotSupported);
                }

                return sqlDataType;
            }
        }

        /// <summary>
        /// Checks if the parent node is a parameter declaration, since it's not 
        /// supported by Snowflake when it is.
        /// </summary>
        protected static bool IsInUnsupportedScriptingContext(ToSnowContext ctx)
        {
            // Only the immediate parent is checked, so an interval nested more deeply inside a
            // parameter or return type is not caught.
            Compound typeNodeParent = ctx.Parent;
            
            return typeNodeParent is SqlParameterDeclaration
                   || typeNodeParent is SqlReturnsDataType
                   || typeNodeParent is SqlDataTypeAttribute;
        }

        /// <inheritdoc/>
        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            // The reported return type has to follow the same setting as CreateType, or later type
            // inference will disagree with the emitted type.
            if (!this.UseIntervalDatatype)
            {
                return SqlType.Varchar;
            }
            else
            {
                return SqlType.Interval;
            }
        }

        /// <summary>
        /// Emit these data types as VARCHAR and generate warning EWI.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="size">The size.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns>SqlDataType</returns>
        protected SqlDataType EmitIntervalAsVarchar(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            var varchar = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), size);
            // Compound types are pretty-printed so the warning shows the source text, for example
            // its qualifier, and not just the type name.
            var actualType = type is Zenletia.Common.AST.ICompound compound
                ? CommonUtils.PrettyPrint(compound, ctx.CurrentFileLocator).ToUpperInvariant()
                : type.ToString().ToUpperInvariant();
            // The trailing empty string fills the last warning argument.
            AddEwi(varchar, ctx, IssueName.VarcharAndPotentiallyIncompatible, CommentPos.Right, actualType, "VARCHAR", string.Empty);
            return varchar;
        }
    }
}
