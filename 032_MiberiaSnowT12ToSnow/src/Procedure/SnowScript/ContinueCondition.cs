namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript;

/// <summary>
/// The condition a handler is declared for: a status class, an exact code or a named condition.
/// </summary>
public readonly struct ContinueCondition
{
  /// <summary>
  /// Two-character class prefixes; a code's class is its first two characters.
  /// </summary>
  private const string SuccessClass = "00";
  private const string WarningClass = "01";
  private const string NotFoundClass = "02";

  /// <summary>
  /// CatchAll, Warning and NotFound carry empty text; Exact holds a code and Name holds a condition
  /// name.
  /// </summary>
  private enum Kind { CatchAll, Warning, NotFound, Exact, Name }

  private readonly Kind kind;
  private readonly string text;

  private ContinueCondition(Kind kind, string text)
  {
    this.kind = kind;
    this.text = text;
  }

  /// <summary>SQLEXCEPTION: every exception class.</summary>
  public static ContinueCondition CatchAll() => new ContinueCondition(Kind.CatchAll, string.Empty);

  /// <summary>SQLWARNING: the warning class (01xxx).</summary>
  public static ContinueCondition Warning() => new ContinueCondition(Kind.Warning, string.Empty);

  /// <summary>NOT FOUND: the not-found class (02xxx).</summary>
  public static ContinueCondition NotFound() => new ContinueCondition(Kind.NotFound, string.Empty);

  /// <summary>An exact-value condition.</summary>
  public static ContinueCondition Exact(string code) => new ContinueCondition(Kind.Exact, code);

  /// <summary>A named condition.</summary>
  public static ContinueCondition Name(string name) => new ContinueCondition(Kind.Name, name);

  /// <summary>True if a handler declared for this condition catches <paramref name="other"/>.</summary>
  public bool Covers(ContinueCondition other)
  {
    switch (kind)
    {
      case Kind.CatchAll:
        // SQLEXCEPTION catches exact codes outside classes 00, 01 and 02, e.g. "22012" but not
        // "02000".
        return other.kind == Kind.CatchAll ||
               (other.kind == Kind.Exact && IsExceptionClass(other.text));
      case Kind.Warning:
        // Among exact codes, SQLWARNING covers only the pattern "01%", not a specific code such as
        // "01004".
        return other.kind == Kind.Warning ||
               (other.kind == Kind.Exact && other.text.Equals("01%", System.StringComparison.OrdinalIgnoreCase));
      case Kind.NotFound:
        // Prefix test is ordinal and case-sensitive, so any code starting with "02" is covered.
        return other.kind == Kind.NotFound ||
               (other.kind == Kind.Exact && other.text.StartsWith(NotFoundClass, System.StringComparison.Ordinal));
      case Kind.Exact:
        // Exact codes and names match ignoring case, and never match across kinds.
        return other.kind == Kind.Exact && text.Equals(other.text, System.StringComparison.OrdinalIgnoreCase);
      case Kind.Name:
        return other.kind == Kind.Name && text.Equals(other.text, System.StringComparison.OrdinalIgnoreCase);
      default:
        return false;
    }
  }

  /// <summary>True if this condition covers <paramref name="exit"/>, or is a catch-all and
  /// <paramref name="exit"/> is a named condition.</summary>
  public bool Shadows(ContinueCondition exit)
  {
    if (this.Covers(exit)) return true;
    // A catch-all also hides named-condition exits, though it does not cover them.
    return kind == Kind.CatchAll && exit.kind == Kind.Name;
  }

  /// <summary>True if the code's class is none of the success, warning or not-found classes.</summary>
  public static bool IsExceptionClass(string code)
  {
    // Codes shorter than two characters have no class and never count as exceptions.
    if (code.Length < 2) return false;
    string prefix = code.Substring(0, 2);
    return !(prefix.Equals(SuccessClass) ||
             prefix.Equals(WarningClass) ||
             prefix.Equals(NotFoundClass));
  }
}
