/*
 * Converts NUMBER types to either DECFLOAT or NUMBER. GetReturnType and CreateType both decide
 * through MapsToDecfloat, so the reported type and the emitted node agree. CreateType first offers
 * the node to DataTypeCustomizationReplacer, whose result wins when it applies. Otherwise it emits
 * DECFLOAT, or NUMBER with the given size or a default of precision 38 and scale 18.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    /// <summary>
    /// Replaces Oracle Number data types to Snowflake data types.
    /// </summary>
    [Export("Ora->Snow", typeof(ITypeReplaceDelegate))]
    public class OraToNumberTypeReplacer : AnsiToSnow.TypeReplaceDelegate
    {
        private readonly DataTypeCustomizationReplacer TypeCustomizationReplacer;

        [ImportingConstructor]
        public OraToNumberTypeReplacer(
                [Import(AllowDefault = true)] DataTypeCustomizationReplacer typeCustomizationReplacer)
        {
            this.TypeCustomizationReplacer = typeCustomizationReplacer;
        }

        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Number;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            if (MapsToDecfloat(type, context))
            {
                return SqlType.DecFloat;
            }

            return SqlType.Number;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            var emit = Ora.Sql.Ast.OraEmit.Instance;
            var context = (OraToSnowContext)ctx;
            // Built before the checks because it is the candidate the customization replacer
            // inspects, and it is also the node returned at the end.
            var simpleDataType = Sql.SimpleDataType(emit.TypeAliasKeyword(OraTypeAlias.Number), size);
            if (TypeCustomizationReplacer.IsApplicable(simpleDataType, context))
            {
                return TypeCustomizationReplacer.NewNode(simpleDataType, context);
            }

            if (MapsToDecfloat(type, ctx))
            {
                return OraNumberTypeReplacer.CreateDecfloatDataType();
            }

            // A missing size becomes (38,18), so NUMBER under a column type converter comes out as
            // NUMBER(38,18).
            size ??= Sql.DataTypeSize(Sql.LiteralPrecision(38), true, Sql.LiteralPrecision(18));
            return simpleDataType
                .Copy(typeAlias: null, dataTypeSize: size);
        }

        /// <summary>
        /// Rules in order. The result is false whenever the current table has a column type
        /// converter. It is true for NUMBER with no size, or with neither precision nor scale. It
        /// is true for a scale-only size whose scale IsDecfloatScale accepts. Anything with a
        /// precision, such as NUMBER(10,2), stays NUMBER.
        /// </summary>
        private bool MapsToDecfloat(IType type, ToSnowContext context)
        {
            if (context.CurrentTableConversionResources?.ColumnTypeConverter != null)
            {
                return false;
            }

            var typeSize = type.GetSize();
            if (typeSize == null || (!typeSize.HasPrecision && !typeSize.HasScale))
            {
                return true;
            }

            return !typeSize.HasPrecision
                && typeSize.HasScale
                && OraNumberTypeReplacer.IsDecfloatScale(typeSize.Scale);
        }
    }
}
