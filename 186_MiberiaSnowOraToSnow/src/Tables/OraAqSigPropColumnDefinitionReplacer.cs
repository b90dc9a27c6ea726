/*
 * For a column whose user-defined type is decorated as the AQ signature-property kind, swaps that
 * type for an inline object type with six fixed attributes. IsApplicable reads the custom-type
 * decoration for the current item instance. NewNode then builds one attribute per Attributes row
 * and maps each through OraObjectTypeBuilder.MapAttributeType, using the MEF-imported data type
 * mapper and the EWI processor. It returns a copy of the column carrying the built object type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using static Miberia.Ora.Sql.Ast.OraTypeAlias;
using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.OraToSnow.Tables
{
    /// <summary>
    /// Replaces a column whose type is a user-defined object type with an inline object type
    /// built from the known signature-property attributes.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAqSigPropColumnDefinitionReplacer : OraSingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, OraToSnowContext>
    {
        /// <summary>
        /// Each row gives an attribute name, an Oracle type alias, a size of 2000 and a flag passed
        /// straight to MapAttributeType. The row order becomes the attribute order of the built
        /// type.
        /// </summary>
        private static readonly (string Column, OraTypeAlias Alias, int Size, bool ParenthesizeName)[] Attributes =
        {
            ("SIGNATURE", Raw, 2000, true),
            ("CANALGO", Varchar2, 2000, false),
            ("DIGALGO", Varchar2, 2000, false),
            ("SIGALGO", Varchar2, 2000, false),
            ("CERTIFICATE", Varchar2, 2000, false),
            ("DIGVAL", Raw, 2000, true)
        };

        private readonly ISqlDataTypeMapper dataTypeMapper;

        [ImportingConstructor]
        public OraAqSigPropColumnDefinitionReplacer([Import("Ora->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper)
        {
            this.dataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// Applies to a column whose user-defined type is decorated as the AQ signature-property
        /// type (SYS.AQ$_SIG_PROP), the kind the built-in custom-type column replacer leaves to it.
        /// </summary>
        protected override bool IsApplicable(SqlColumnDefinition node, OraToSnowContext context)
        {
            // An absent column type, or one that is not a SqlUserDefinedType, is never replaced.
            if (node.ColumnType is not { HasValue: true, Value: SqlUserDefinedType udt })
            {
                return false;
            }

            return udt.GetDecorationCustomTypeKind(context.ItemInstance) == (int)Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.AQ_SIG_PROP_TYPE;
        }

        protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, OraToSnowContext ctx)
        {
            var objColAttrs = new List<SqlParameterDeclaration>();
            // For example, the row ("SIGNATURE", Raw, 2000, true) builds RAW(2000), maps it with
            // the flag set to true, and adds it as a parameter named SIGNATURE.
            foreach (var attr in Attributes)
            {
                var attrType = OraObjectTypeBuilder.MapAttributeType(
                    Sql.SimpleDataType(
                        Ora.TypeAliasKeyword(attr.Alias),
                        Sql.DataTypeSize(Sql.LiteralPrecision(attr.Size))),
                    dataTypeMapper,
                    EwiProcessor,
                    ctx,
                    attr.ParenthesizeName);

                objColAttrs.Add(Sql.ParameterDeclarationValue(attrType, name: Sql.SimpleName(attr.Column)));
            }

            // The column is rebuilt with OraObjectTypeBuilder.Build over the six mapped attributes
            // as its type, with ctx passed as the tracker token source.
            return node.Copy(
                null,
                OraObjectTypeBuilder.Build(objColAttrs),
                trackerTokenSource: ctx);
        }
    }
}
