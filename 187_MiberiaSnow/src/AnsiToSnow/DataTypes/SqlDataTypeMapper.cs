/*
 * Maps source data types to target types by looking up each type's kind in a dictionary from
 * SqlType to replace delegate. The matching delegate then produces the result. The dictionary is
 * built on first use from the injected delegates. Types that are null or have no delegate become
 * the default VARIANT type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

[Export(typeof(ISqlDataTypeMapper))]
public class SqlDataTypeMapper : ISqlDataTypeMapper
{
    private readonly IEnumerable<ITypeReplaceDelegate> delegates;
    private IDictionary<SqlType, ITypeReplaceDelegate> replaceMappings;

    [ImportingConstructor]
    public SqlDataTypeMapper([ImportMany] IEnumerable<ITypeReplaceDelegate> delegates)
    {
        this.delegates = delegates;
    }

    protected SqlDataTypeMapper(
        IEnumerable<ITypeReplaceDelegate> commonDelegates,
        IEnumerable<ITypeReplaceDelegate> delegates)
    {
        // Dialect delegates come before common ones, so when both claim a type, TryAdd in
        // CreateReplaceMappings keeps the dialect delegate.
        this.delegates = delegates.Concat(commonDelegates);
    }

    /// <summary>
    /// The dictionary is built only once per instance, on first access, and reused afterwards.
    /// </summary>
    protected IDictionary<SqlType, ITypeReplaceDelegate> ReplaceMappings =>
        replaceMappings ?? (replaceMappings = CreateReplaceMappings());

    public virtual SqlDataType Transform(IType type, ToSnowContext ctx, bool removeSize = false)
    {
        if (type != null && ReplaceMappings.TryGetValue(type.Value, out var replaceDelegate))
            return replaceDelegate.Transform(type, ctx, removeSize);

        return CreateDefaultType();
    }

    /// <summary>The mapper takes an AST type: a symbol type as the simple data type of its kind and size (the alias
    /// and the type enums share the keyword ordinals).</summary>
    public static IType AstType(SqlSymbolType type) => type == null ? null : SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword((SqlTypeAlias)type.Value),
        type.Size is { HasPrecision: true } s ? SqlEmit.Instance.DataTypeSize(SqlEmit.Instance.LiteralPrecision(s.Precision), s.HasScale, s.HasScale ? SqlEmit.Instance.LiteralPrecision(s.Scale) : null) : null);

    public bool ShouldBeTransformed(IType type)
    {
        // This uses the same lookup as Transform, so for a non-null type it is true exactly when
        // Transform would not fall back to the default.
        return type != null && ReplaceMappings.ContainsKey(type.Value);
    }

    protected virtual SqlDataType CreateDefaultType()
    {
        return SqlEmit.Instance.VariantType();
    }

    private IDictionary<SqlType, ITypeReplaceDelegate> CreateReplaceMappings()
    {
        var dictionary = new Dictionary<SqlType, ITypeReplaceDelegate>();
        foreach (var typeReplaceDelegate in delegates)
        foreach (var sqlType in typeReplaceDelegate.TypesToReplace)
            dictionary.TryAdd(sqlType, typeReplaceDelegate);

        return dictionary;
    }
}
