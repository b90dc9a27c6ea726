using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Shared logic for computing the Snowflake cast target used when a
/// defaulted table column is converted to DATE.
/// </summary>
public static class OraColumnDefaultCastType
{
  /// <summary>
  /// Disposition for a DATE-converted default whose column type is numeric.
  /// </summary>
  public enum FractionalDayDefaultKind
  {
    /// <summary>Wrap the DATE-folded literal in a cast of type <see cref="FractionalDayDefaultDecision.CastType"/>.</summary>
    Cast = 0,
    /// <summary>Column type is already a floating-point variant; no cast needed.</summary>
    AlreadyFloat = 1,
    /// <summary>The column type cannot hold the default.</summary>
    Unholdable = 2,
  }

  /// <summary>
  /// The decision for how the cast applies to a column type.
  /// <paramref name="Kind"/> says what to do; <paramref name="CastType"/> is
  /// only set when <c>Kind == Cast</c>.
  /// </summary>
  public readonly record struct FractionalDayDefaultDecision(
    FractionalDayDefaultKind Kind,
    SqlDataType? CastType);

  /// <summary>
  /// Classify how to hold a DATE-folded default against the declared column
  /// type. See <see cref="FractionalDayDefaultDecision"/> and
  /// <see cref="FractionalDayDefaultKind"/> for the meaning of each kind.
  /// </summary>
  public static FractionalDayDefaultDecision ClassifyFractionalDayDefault(SqlDataType? columnType)
  {
    SqlSimpleDataType? simple = OraNumberTypeReplacer.GetSimpleDataType(columnType);
    if (simple == null)
    {
      // A missing column type counts as needing no cast, while a type that is not a simple data
      // type cannot hold the default.
      return columnType == null
        ? new FractionalDayDefaultDecision(FractionalDayDefaultKind.AlreadyFloat, null)
        : new FractionalDayDefaultDecision(FractionalDayDefaultKind.Unholdable, null);
    }

    if (IsAlreadyFloat(simple))
    {
      // Floating-point column types need no cast.
      return new FractionalDayDefaultDecision(FractionalDayDefaultKind.AlreadyFloat, null);
    }

    // DECIMAL and NUMBER forms that the number replacer sends to DECFLOAT are cast to DECFLOAT, so
    // the default matches the converted column.
    if (simple.Value == SqlType.Decimal || OraNumberTypeReplacer.IsDecfloatSourceNumber(simple))
    {
      // Cast to DECFLOAT.
      return new FractionalDayDefaultDecision(
        FractionalDayDefaultKind.Cast,
        OraNumberTypeReplacer.CreateDecfloatDataType());
    }

    if (simple.Value == SqlType.Number)
    {
      // Cast to the column's own declared NUMBER precision and scale.
      return new FractionalDayDefaultDecision(
        FractionalDayDefaultKind.Cast,
        CreateFixedNumberCast(simple));
    }

    // Any other simple type, such as a string or integer alias, is reported as unable to hold the
    // default.
    return new FractionalDayDefaultDecision(FractionalDayDefaultKind.Unholdable, null);
  }

  /// <summary>
  /// Backward-compatible wrapper around <see cref="ClassifyFractionalDayDefault"/>.
  /// Returns the cast type only when the decision is <c>Cast</c>; null for
  /// both holdable-without-cast (<c>AlreadyFloat</c>) and
  /// unholdable-skip (<c>Unholdable</c>) cases.
  /// </summary>
  public static SqlDataType? CreateColumnDefaultCastType(SqlDataType? columnType)
  {
    FractionalDayDefaultDecision decision = ClassifyFractionalDayDefault(columnType);
    // CastType is read only for Cast, so callers cannot tell AlreadyFloat from Unholdable through
    // this wrapper.
    return decision.Kind == FractionalDayDefaultKind.Cast ? decision.CastType : null;
  }

  private static bool IsAlreadyFloat(SqlSimpleDataType simple)
  {
    SqlType type = simple.Value;
    bool isFloatFamily = type == SqlType.Float
      || type == SqlType.Double
      || type == SqlType.DoublePrecision
      || type == ((SqlType)OraTypeAlias.Binary_Float)
      || type == ((SqlType)OraTypeAlias.Binary_Double);
    // Generic and Oracle binary float aliases count as floating point (Snowflake's float types are written with the
    // generic aliases here).
    return isFloatFamily;
  }

  /// <summary>
  /// Builds a NUMBER cast with the declared precision and scale of
  /// <paramref name="simple"/>. Returns null when the precision or scale
  /// is not a plain number.
  /// </summary>
  private static SqlDataType? CreateFixedNumberCast(SqlSimpleDataType simple)
  {
    int precision = OraNumberTypeReplacer.GetPrecisionValue(simple.DataTypeSize, out string? precisionRaw);
    int scale = OraNumberTypeReplacer.GetScaleValue(simple.DataTypeSize, out string? scaleRaw);

    // A raw precision or scale text means the size is not a plain integer, so no cast is built;
    // the Number branch then returns Cast with a null type.
    if (precisionRaw != null || scaleRaw != null)
    {
      return null;
    }

    if (scale < 0)
    {
      // A negative scale is raised to 0. For example, NUMBER(5,-2) is cast as NUMBER(5,0).
      scale = 0;
    }

    if (precision < scale)
    {
      // Precision is raised to at least the scale. For example, NUMBER(2,5) is cast as
      // NUMBER(5,5).
      precision = scale;
    }

    // Parentheses are only forced when a scale argument is emitted; otherwise the size is written
    // from the precision alone.
    SqlDataTypeSizeArgument? scaleArg = OraNumberTypeReplacer.EmitScaleInteger(scale);
    return SqlEmit.Instance.SimpleDataType(
      OraEmit.Instance.TypeAliasKeyword(OraTypeAlias.Number),
      SqlEmit.Instance.DataTypeSize(
        OraNumberTypeReplacer.EmitPrecisionInteger(precision),
        comma: scaleArg != null ? true : null,
        scale: scaleArg));
  }
}
