/*
 * Maps source SQL types to Snowflake data types through a composed set of replace delegates, with
 * some cases settled before the delegate lookup. Transform checks, in order, whether a
 * user-defined type resolves to an embedded custom type symbol, whether the type is DECFLOAT, and
 * whether a delegate is registered for the type's SqlType. Anything left over gets the default
 * type, which may carry an unsupported-attribute note.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    /// <summary>
    /// Exported under the "Ora-&gt;Snow" contract. The constructor receives every
    /// ITypeReplaceDelegate exported without a contract name plus those exported under the same
    /// contract. AllowDefault lets composition succeed when there is no IEwiProcessor export.
    /// </summary>
    [Export("Ora->Snow", typeof(ISqlDataTypeMapper))]
    public class OraDataTypeMapper : SqlDataTypeMapper
    {
        protected readonly IEwiProcessor EwiProcessor;

        [ImportingConstructor]
        public OraDataTypeMapper(
            [ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
            [ImportMany("Ora->Snow")] IEnumerable<ITypeReplaceDelegate> delegates,
            [Import(AllowDefault = true)] IEwiProcessor ewiProcessor)
            : base(commonDelegates, delegates)
        {
            this.EwiProcessor = ewiProcessor;
        }

        public override SqlDataType Transform(IType type, ToSnowContext ctx, bool removeSize = false)
        {
            // Checked before the mapping lookup, so an embedded custom type maps to the default
            // type even when a delegate exists for its SqlType.
            if (IsEmbeddedCustomTypeSymbol(type, ctx, out var embeddedCustomType))
            {
                return embeddedCustomType;
            }

            if (type != null && type.Value == SqlType.DecFloat)
            {
                return OraNumberTypeReplacer.CreateDecfloatDataType();
            }

            if (type != null && this.ReplaceMappings.TryGetValue(type.Value, out var delegateAux))
            {
                return delegateAux.Transform(type, ctx, removeSize);
            }
            else
            {
                // Reached for a null type as well as for a type with no registered delegate.
                var result = CreateDefaultType();

                // When the type came from an OraPlTypeAttributeAccess node, the fallback carries a
                // right-side PlTypeAttributeUnsupported note that quotes the attribute access in
                // human-readable form.
                if (ctx.OriginalNode is OraPlTypeAttributeAccess plTypeAttributeAccess)
                {
                    this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PlTypeAttributeUnsupported, CommentPos.Right, plTypeAttributeAccess.Name.GetName(NameFormat.DefaultHumanReadable));
                }

                return result;
            }
        }

        private bool IsEmbeddedCustomTypeSymbol(IType type, ToSnowContext ctx, out SqlDataType dataType)
        {
            dataType = null;
            // A null type or a type that is not user-defined fails this pattern, so the method
            // returns false and leaves dataType null.
            if (!(type is SqlUserDefinedSymbolType userDefinedType))
            {
                return false;
            }

            var key = SqlSymbolKeyFactory.Instance.CreateKey(userDefinedType.CustomType);
            if (!(ctx.SymbolResolver.GetSymbol(key) is SqlEmbeddedCustomTypeSymbol))
            {
                return false;
            }

            dataType = CreateDefaultType();
            return true;
        }
    }
}
