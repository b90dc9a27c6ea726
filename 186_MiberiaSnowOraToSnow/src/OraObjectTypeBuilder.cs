using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using MiberiaCommon = Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Shared helpers that turn resolved Oracle object/collection attributes
    /// into Snowflake types: an OBJECT built from parameter declarations, and
    /// a mapped attribute type with an EWI for NUMBER attributes.
    /// </summary>
    internal static class OraObjectTypeBuilder
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Builds an OUTPUT <c>OBJECT</c> from resolved parameter declarations.
        /// The caller owns the cycle-detection set
        /// (see <see cref="OraNestedAttributeResolver.NewVisitedSet"/>).
        /// </summary>
        public static SfObjectType Build(List<SqlParameterDeclaration> parameters)
        {
            // The parameter declarations become the OBJECT's field list in their given order.
            var parameterList = Sql.ParameterList(true, parameters, true);
            return Sf.ObjectType(parameterList);
        }

        /// <summary>
        /// Maps one attribute type through the data type mapper. Types the
        /// mapper does not transform are returned unchanged.
        /// </summary>
        public static SqlDataType MapAttributeType(
            SqlDataType dataType,
            ISqlDataTypeMapper dataTypeMapper,
            IEwiProcessor ewiProcessor,
            OraToSnowContext ctx,
            bool removeSize = false)
        {
            // This check is repeated here so callers can pass any type; unmapped types pass
            // through without an EWI.
            if (!dataTypeMapper.ShouldBeTransformed(dataType))
            {
                return dataType;
            }

            var mapped = dataTypeMapper.Transform(dataType, ctx, removeSize);

            // NUMBER attributes get a precision/scale EWI.
            if (dataType.Value == SqlType.Number)
            {
                ewiProcessor.AddEwiDecoration(
                    mapped,
                    ctx,
                    IssueName.NumericPrecisionScaleOutOfRange,
                    CommentPos.Above);
            }

            return mapped;
        }
    }
}
