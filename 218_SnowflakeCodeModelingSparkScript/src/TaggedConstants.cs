namespace Snowflake.CodeModeling.Spark.Script.AST;

using System;

/// <summary>Values that represent keywords.</summary>
public enum Keyword
{
  /// <summary>An enum constant representing the last option.</summary>
  LAST,
}

/// <summary>Values that represent literal kinds.</summary>
public enum LiteralKind
{
  /// <summary>An enum constant representing the string option.</summary>
  String,

  /// <summary>An enum constant representing the integer option.</summary>
  Integer,

  /// <summary>An enum constant representing the real option.</summary>
  Real,

  /// <summary>An enum constant representing the 'null' option.</summary>
  Null,

}

/// <summary>Values that represent operators.</summary>
public enum Operator
{
  /// <summary>An enum constant representing the last option.</summary>
  LAST,
}

/// <summary>Values that represent punctuators.</summary>
public enum Punctuator
{
  /// <summary>An enum constant representing the dollar option.</summary>
  Dollar,

  /// <summary>An enum constant representing the slash option.</summary>
  Slash,

  /// <summary>An enum constant representing the comma option.</summary>
  Comma,

  /// <summary>An enum constant representing the lpar option.</summary>
  Lpar,

  /// <summary>An enum constant representing the rpar option.</summary>
  Rpar,

  /// <summary>An enum constant representing the lbrack option.</summary>
  Lbrack,

  /// <summary>An enum constant representing the rbrack option.</summary>
  Rbrack,

  /// <summary>An enum constant representing the semicolon option.</summary>
  Semicolon,

  /// <summary>An enum constant representing the apostrophe option.</summary>
  Apostrophe,

  /// <summary>An enum constant representing the last option.</summary>
  LAST,
}
