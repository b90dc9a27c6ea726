/*
 * Base for converting source data types into Snow type aliases. Subclasses supply Mappings, and
 * TypesToReplace is taken from its keys. Transform builds a size from the source type's precision
 * and scale. When a column type converter is active, the converter registers the type and may
 * adjust that size. CreateType then emits the mapped alias, or the converter's cached substitute
 * for it. AddEwi attaches issue decorations through an optional processor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow
{
    public abstract class TypeReplaceDelegate : ITypeReplaceDelegate
    {
        protected static readonly SqlEmit Sql = SqlEmit.Instance;
        protected static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// AllowDefault leaves this null when no processor is exported, and AddEwi then does
        /// nothing.
        /// </summary>
        [Import(AllowDefault = true)]
        IEwiProcessor ewiProcessor = null;

        public virtual IEnumerable<SqlType> TypesToReplace => Mappings.Keys;
        /// <summary>
        /// Empty by default. CreateType indexes this dictionary directly, so type.Value must be a
        /// key.
        /// </summary>
        protected virtual IDictionary<SqlType, SqlTypeAlias> Mappings
            => ImmutableDictionary<SqlType, SqlTypeAlias>.Empty;

        public SqlDataType Transform(IType type, ToSnowContext ctx, bool removeSize = false)
        {
            // Skips size building and the column converter entirely, giving a type with no size.
            if (removeSize)
                return CreateType(type, null, ctx);

            var convertedTypeSize = CreateTypeSize(type, ctx);

            // Without a current table converter, the size built from the source type is used
            // unchanged.
            if (ctx.CurrentTableConversionResources?.ColumnTypeConverter != null)
            {
                var returnType = GetReturnType(type, ctx);
                ctx.CurrentTableConversionResources.RegisterInvalidDataType(type, returnType);
                // The source type is registered against its mapped return type first, and then the
                // converter may replace the size.
                convertedTypeSize = ctx.CurrentTableConversionResources?.ColumnTypeConverter.ConvertTypeSize(returnType, convertedTypeSize);
            }

            return CreateType(type, convertedTypeSize, ctx);
        }

        protected virtual SqlType GetReturnType(IType type, ToSnowContext context)
        {
            // Unmapped types report SqlType.String.
            if (!Mappings.TryGetValue(type.Value, out var converted)) return SqlType.String;
            return (SqlType)converted;
        }

        protected virtual SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context)
        {
            var size = type.GetSize();
            SqlDataTypeSizeArgument precision = null;
            SqlDataTypeSizeArgument scale = null;

            if (size != null && size.HasPrecision)
            {
                precision = Sql.LiteralPrecision((int) size.Precision);
            }

            if (size != null && size.HasScale)
            {
                scale = Sql.LiteralPrecision((int) size.Scale);
            }

            // For example, precision 10 with scale 2 gives the size (10, scale 2), and precision
            // 10 alone gives a size with no scale. No size is returned when neither value is
            // present.
            if (size == null || (!size.HasScale && !size.HasPrecision)) return null;

            return Sql.DataTypeSize(precision, size.HasScale, scale);
        }

        protected virtual SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // If the converter's cache maps the alias to another alias, that cached alias is
            // emitted instead.
            var cachedTypes = ctx.CurrentTableConversionResources?.ColumnTypeConverter?.TypeAliasMappings;
            var returnedType = Mappings[type.Value];
            var convertedType = cachedTypes != null && cachedTypes.TryGetValue(returnedType, out var cachedType)
                ? cachedType
                : returnedType;

            return Sql.SimpleDataType(Sql.TypeAliasKeyword(convertedType), size);
        }

        protected void AddEwi(
            ICompound convertedType,
            ToSnowContext context,
            IssueName issue,
            CommentPos pos = default,
            params string[] args)
            => this.ewiProcessor?.AddEwiDecoration(convertedType, context, issue, pos, args);
    }
}
