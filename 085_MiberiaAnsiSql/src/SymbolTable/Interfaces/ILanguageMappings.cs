using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Describes the built-in functions, types and conventions of a source language.
/// </summary>
public interface ILanguageMappings
{
  /// <summary>
  /// Built-in return types for functions, keyed by function name.
  /// </summary>
  Dictionary<string, SqlSymbolType> FunctionTypes { get; }
  /// <summary>
  /// Predefined types of single-access members, keyed by member name.
  /// </summary>
  Dictionary<string, SqlSymbolType> PredefinedSingleAccess { get; }
  /// <summary>
  /// Built-in result code variables and their types, keyed by variable name.
  /// </summary>
  Dictionary<string, SqlSymbolType> ResultCodeVariables { get; }
  /// <summary>
  /// Reserved words of the source language.
  /// </summary>
  HashSet<string> ReservedWords { get; }
  /// <summary>
  /// Source functions whose return type is resolved from their argument.
  /// </summary>
  HashSet<string> FunctionsDependingOperand { get; }

  /// <summary>
  /// Type families used to classify declared types; a type may belong to more than one set, for
  /// example an integer type that is also numeric and exact.
  /// </summary>
  HashSet<SqlType> ExactNumericTypes { get; }
  /// <summary>
  /// Approximate numeric types.
  /// </summary>
  HashSet<SqlType> AproxNumericTypes { get; }
  /// <summary>
  /// Rational number types.
  /// </summary>
  HashSet<SqlType> RationalNumbers { get; }
  /// <summary>
  /// Date types.
  /// </summary>
  HashSet<SqlType> DateTypes { get; }
  /// <summary>
  /// String types.
  /// </summary>
  HashSet<SqlType> StringTypes { get; }
  /// <summary>
  /// All numeric types.
  /// </summary>
  HashSet<SqlType> NumericTypes { get; }
  /// <summary>
  /// Integer types.
  /// </summary>
  HashSet<SqlType> IntegerTypes { get; }
  /// <summary>
  /// Binary types.
  /// </summary>
  HashSet<SqlType> BinaryTypes { get; }
  /// <summary>
  /// Boolean types.
  /// </summary>
  HashSet<SqlType> BooleanTypes { get; }
  /// <summary>
  /// Date and time types.
  /// </summary>
  HashSet<SqlType> DatetimeTypes { get; }
  /// <summary>
  /// Types of the timestamp family.
  /// </summary>
  HashSet<SqlType> TimestampFamilyTypes { get; }
  /// <summary>
  /// Time of day types.
  /// </summary>
  HashSet<SqlType> TimeOfDayTypes { get; }
  /// <summary>
  /// XML types.
  /// </summary>
  HashSet<SqlType> XmlTypes { get; }
  /// <summary>
  /// Types with no specific family.
  /// </summary>
  HashSet<SqlType> GenericTypes { get; }

  /// <summary>
  /// Pattern syntax of LIKE expressions in the source language.
  /// </summary>
  Snowflake.SnowConvert.Testbed.Contracts.LikePatternSyntax LikePatternSyntax { get; }

  /// <summary>
  /// Identifies the index key byte budget simulating source system
  /// </summary>
  IndexKeyByteBudget IndexKeyByteBudget { get; }

  /// <summary>
  /// The byte width one index key column contributes, or 0 when the type has none.
  /// </summary>
  /// <param name="type">Declared column/parameter type, or null when undeclared.</param>
  /// <param name="precision">Declared length, precision or TIME fraction precision, when given.</param>
  int IndexKeyByteWidth(SqlType? type, int? precision);

  /// <summary>
  /// Implementation-values for accepting an implicit scale and precision of the value 
  /// </summary>
  /// <param name="type">Type of the value</param>
  /// <returns>
  /// An null reference if the type does not support the implementation</returns>
  (int, int)? ImplicitNumericFacets(SqlType? type);

  /// <summary>
  /// Maximum value for bytes a binary type can accept
  /// </summary>
  /// <param name="type">Type of the value</param>
  /// <returns>The max value or null if the type does not support the implementation</returns>
  int? ImplicitBinaryLength(SqlType? type);

  /// <summary>
  /// Returns the inclusive domain of a source type, if that domain
  /// is representable as decimal text.
  /// </summary>
  (string Minimum, string Maximum)? RepresentableDomain(SqlType? type, int? precision, int? scale);

  /// <summary>
  /// Resolves a type name to its SqlType.
  /// Returns null when the name has no matching type.
  /// </summary>
  SqlType? ResolveTypeName(string name);

  /// <summary>
  /// Is said that a type is implicitly added to another
  /// <example>Example:
  /// <code> INSERT INTO table VALUES(large_number)</code>
  /// </example>
  /// </summary>
  /// <remarks>
  /// <para>
  /// At the moment, this method is ment to be used with exact numeric types
  /// </para>
  /// </remarks>
  /// <returns>If the type can be implicity added to the other or not</returns>
  bool CanBeImplicitlyCast(SqlType definition, SqlType sender);

  /// <summary>
  /// Built-in table-valued functions, keyed by function name.
  /// </summary>
  IReadOnlyDictionary<string, SliceFunction> SliceFunctions { get; }

  /// <summary>
  /// Built-in value functions, keyed by function name.
  /// </summary>
  IReadOnlyDictionary<string, ValueFunction> ValueFunctions { get; }

  /// <summary>
  /// Built-in functions that yield a column default, keyed by function name.
  /// </summary>
  IReadOnlyDictionary<string, VolatileDefaultKind> VolatileDefaultKinds { get; }

  /// <summary>
  /// Value operators, keyed by operator token.
  /// </summary>
  IReadOnlyDictionary<string, IReadOnlyList<ValueOperator>> ValueOperators { get; }

  /// <summary>
  /// Source date-part spellings mapped to their canonical keyword.
  /// </summary>
  IReadOnlyDictionary<string, string> DateParts { get; }

  /// <summary>
  /// Convert style codes mapped to a format and culture.
  /// </summary>
  IReadOnlyDictionary<int, (string Format, string Culture)> ConvertStyles { get; }

  /// <summary>
  /// Text types whose conversion is not affected by the style.
  /// </summary>
  IReadOnlySet<string> UnstyledTextTypes { get; }

  /// <summary>
  /// The implicit date used for integer date arithmetic and the type it applies to.
  /// </summary>
  (DateOnly Date, SqlType Type)? ImplicitIntegerDate { get; }

  /// <summary>
  /// Source types mapped to neutral types.
  /// </summary>
  IReadOnlyDictionary<SqlType, NeutralType> NeutralTypes { get; }

  /// <summary>
  /// Renders a source format pattern for the given culture.
  /// Returns null when the pattern is not representable.
  /// </summary>
  string? FormatPattern(string pattern, string culture);
}
