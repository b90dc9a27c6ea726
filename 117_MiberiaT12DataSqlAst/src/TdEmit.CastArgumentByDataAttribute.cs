/*
 * Builds the node for a comma-separated list of data attributes, an optional comma and an optional
 * cast-by-type node. The public method resolves defaults into a sequence and options. The internal
 * factory chooses a constructor according to whether any part is present.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //CastArgumentByDataAttribute:CastArgumentValue:
    //    DataAttribute^, COMMA?=>comma CastArgumentByType?;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCastArgumentByDataAttribute CastArgumentByDataAttribute(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes = default, bool? comma = default, TdCastArgumentByType castArgumentByType = default, Comments comments = default)
        {
            // A null list becomes Sequence.Empty, and a null comma flag takes the default field,
            // with true emitting a COMMA punctuator. The cast-by-type node is wrapped with
            // Option.New.
            return CreateCastArgumentByDataAttribute(
                 dataAttributes is null ? Sequence<TdDataTypeAttribute, SqlComma>.Empty : dataAttributes,
                (comma == null ? castArgumentByDataAttributeCommaDefaultValue : comma.Value)
                 ? SqlEmit.Instance.Punctuator(Punctuator.Comma,comments)
                 : Option<SqlPunctuator>.Empty,
                 Option.New(castArgumentByType)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCastArgumentByDataAttribute CreateCastArgumentByDataAttribute(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, Option<SqlPunctuator> comma, Option<TdCastArgumentByType> castArgumentByType)
        {
            // When the list is empty and neither the comma nor the cast-by-type option has a
            // value, the constructor overload taking a default LocationInfo by reference is used.
            // Any present part selects the plain constructor instead.
            if(dataAttributes.IsEmpty && dataAttributes.IsEmpty && !comma.HasValue && !castArgumentByType.HasValue)
            {
                LocationInfo locationInfo = default(LocationInfo);
                return new TdCastArgumentByDataAttribute(dataAttributes,comma,castArgumentByType,ref locationInfo);
            }

            return new TdCastArgumentByDataAttribute(dataAttributes,comma,castArgumentByType);
        }
    }
}
