/*
 * Declares symbols that serialize to NAME and SYMBOLTYPE entries, with INNERSYMBOLS holding nested
 * output. The base interface returns anonymous objects. The typed variant explicitly reimplements
 * both methods to build dictionaries and adds TYPE, PRECISION and SCALE entries only when those
 * values are present.
 */
using Zenletia.Common.Serialization;
using System.Collections.Generic;

namespace Miberia.Common.SymbolTable.Interfaces
{
    public interface ISerializableSymbol : ISymbol
    {
        public string SymbolTypeName { get; }

        /// <summary>
        /// NAME is read through Key, so a null Key yields a null NAME instead of throwing.
        /// </summary>
        public object GetSymbolValue() => new
        {
            NAME = this.Key?.Key,
            SYMBOLTYPE = SymbolTypeName
        };

        public object Serialize(string name, IEnumerable<object> innerSymbols) => new
        {
            NAME = name,
            SYMBOLTYPE = SymbolTypeName,
            INNERSYMBOLS = innerSymbols,
        };
    }

    public interface ISerializableSymbolWithType : ISerializableSymbol
    {
        public const string TypeKey = "TYPE";
        public const string PrecisionKey = "PRECISION";
        public const string ScaleKey = "SCALE";
        public string? SqlTypeName { get; }

        public long? SqlTypePrecision => null;
        public long? SqlTypeScale => null;

        /// <summary>
        /// A dictionary is used so that optional entries can be left out; with a null SqlTypeName
        /// and no precision or scale, only NAME and SYMBOLTYPE remain.
        /// </summary>
        object ISerializableSymbol.GetSymbolValue()
        {
            var result = new Dictionary<string, object?>()
            {
                ["NAME"] = this.Key?.Key,
                ["SYMBOLTYPE"] = SymbolTypeName
            };

            if (SqlTypeName != null)
            {
                result[TypeKey] = SqlTypeName;
            }

            AddDeclaredSize(result);
            return result;
        }

        /// <summary>
        /// INNERSYMBOLS is written last, after the optional type and size entries.
        /// </summary>
        object ISerializableSymbol.Serialize(string name, IEnumerable<object> innerSymbols)
        {
            var result = new Dictionary<string, object?>()
            {
                ["NAME"] = name,
                ["SYMBOLTYPE"] = SymbolTypeName,
            };

            if (SqlTypeName != null)
            {
                result[TypeKey] = SqlTypeName;
            }

            AddDeclaredSize(result);
            result["INNERSYMBOLS"] = innerSymbols;
            return result;
        }

        /// <summary>
        /// Precision and scale default to null, so implementers that keep those defaults add
        /// neither key; a precision of 10 with no scale adds only PRECISION = 10.
        /// </summary>
        private void AddDeclaredSize(Dictionary<string, object?> result)
        {
            if (SqlTypePrecision.HasValue)
            {
                result[PrecisionKey] = SqlTypePrecision.Value;
            }

            if (SqlTypeScale.HasValue)
            {
                result[ScaleKey] = SqlTypeScale.Value;
            }
        }
    }
}
