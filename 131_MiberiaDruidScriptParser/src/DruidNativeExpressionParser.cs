/*
 * Converts a Druid native expression string into SqlExpr syntax nodes with a recursive-descent
 * parser that reads tokens on demand from the raw text. Each static entry point builds a fresh
 * instance; the constructor reads the first token, so currentToken always holds one lookahead
 * token, and every consumption goes through Advance and ReadToken, which move position forward.
 * Parse descends through comparison, additive, multiplicative, unary and primary levels,
 * re-entering the comparison level for parentheses and call arguments. The other two entry points
 * only scan the token stream, to collect column names or to find the first arithmetic operator.
 * Failures surface as DruidConversionException carrying a position and the full expression text.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Script.Parser;

/// <summary>
/// Parses Druid's native expression subset directly from the raw expression text.
/// </summary>
internal sealed class DruidNativeExpressionParser
{
  /// <summary>
  /// Bounds ParseComparison recursion. The top-level call moves the depth from 0 to 1 and each
  /// nested '(' or call adds one, so 49 nested parentheses parse and the 50th throws a conversion
  /// error.
  /// </summary>
  private const int MaxNestingDepth = 50;

  private static readonly SqlEmit Sql = SqlEmit.Instance;

  private readonly string expression;

  /// <summary>
  /// Index of the next unread character; only ReadToken and Match move it forward.
  /// </summary>
  private int position;
  /// <summary>
  /// One-token lookahead; parse methods inspect it and call Advance to consume it.
  /// </summary>
  private Token currentToken;
  private int nestingDepth;

  private DruidNativeExpressionParser(string expression)
  {
    this.expression = expression;
    currentToken = ReadToken();
  }

  /// <summary>
  /// Expecting End after the single comparison rejects trailing input, e.g. "a b" parses a and then
  /// fails at b.
  /// </summary>
  internal static SqlExpr Parse(string expression)
  {
    ArgumentNullException.ThrowIfNull(expression);

    var parser = new DruidNativeExpressionParser(expression);
    SqlExpr result = parser.ParseComparison();
    parser.Expect(TokenKind.End);
    return result;
  }

  /// <summary>
  /// Works on tokens only, without the grammar: a double-quoted name always counts as a column,
  /// while a bare identifier counts only when the next token is not '(', so "lower(x)" yields {x}.
  /// Any tokenizer error yields null instead of a set, and names are compared ordinally, so "A" and
  /// "a" are both kept.
  /// </summary>
  internal static System.Collections.Generic.IReadOnlySet<string> ReferencedColumnsOrNull(string expression)
  {
    ArgumentNullException.ThrowIfNull(expression);

    var columns = new System.Collections.Generic.HashSet<string>(System.StringComparer.Ordinal);
    try
    {
      // The constructor sits inside the try because reading the first token can already throw.
      var parser = new DruidNativeExpressionParser(expression);
      while (parser.currentToken.Kind != TokenKind.End)
      {
        Token token = parser.currentToken;
        // Advancing first makes currentToken the following token, which tells a function name from
        // a column name.
        parser.Advance();
        if (token.Kind == TokenKind.QuotedIdentifier ||
            (token.Kind == TokenKind.Identifier && parser.currentToken.Kind != TokenKind.LeftParenthesis))
          columns.Add(token.Value);
      }
    }
    catch (DruidConversionException)
    {
      return null;
    }

    return columns;
  }

  /// <summary>
  /// Returns the first type-dependent operator in this expression ("+", "-", "*", or "/"),
  /// or null when there is none. Division is always reported; the other operators are
  /// ignored when they are unary signs or when the expression holds only numeric literals.
  /// </summary>
  internal static string TypeDependentOperatorOrNull(string expression)
  {
    // Tokenizer errors are not caught here and propagate as DruidConversionException.
    ArgumentNullException.ThrowIfNull(expression);

    var parser = new DruidNativeExpressionParser(expression);
    var kinds = new System.Collections.Generic.List<TokenKind>();
    while (parser.currentToken.Kind != TokenKind.End)
    {
      kinds.Add(parser.currentToken.Kind);
      parser.Advance();
    }

    // No identifiers, quoted names or strings, e.g. "2*3", which then yields null, while "6/3"
    // still yields "/".
    bool hasLiteralOnly = !kinds.Contains(TokenKind.Identifier) &&
                          !kinds.Contains(TokenKind.QuotedIdentifier) &&
                          !kinds.Contains(TokenKind.String);
    // Starting from End makes a leading sign unary: for "-1 + a" the '-' is skipped and the '+'
    // after the Number is returned.
    var previous = TokenKind.End;
    foreach (TokenKind kind in kinds)
    {
      if (kind == TokenKind.Slash)
        return OperatorText(kind);
      if ((kind == TokenKind.Plus || kind == TokenKind.Minus || kind == TokenKind.Star) &&
          !hasLiteralOnly && !IsUnarySign(kind, previous))
        return OperatorText(kind);
      previous = kind;
    }

    return null;
  }

  /// <summary>
  /// A plus or minus is unary when the previous token cannot end an operand, e.g. the '-' in "a*-2"
  /// follows Star; '*' is never treated as a sign.
  /// </summary>
  private static bool IsUnarySign(TokenKind token, TokenKind previous)
  {
    if (token != TokenKind.Plus && token != TokenKind.Minus)
      return false;
    return previous != TokenKind.Number &&
           previous != TokenKind.Identifier &&
           previous != TokenKind.QuotedIdentifier &&
           previous != TokenKind.String &&
           previous != TokenKind.RightParenthesis;
  }

  private static string OperatorText(TokenKind token) => token switch
  {
    TokenKind.Plus => "+",
    TokenKind.Minus => "-",
    TokenKind.Star => "*",
    TokenKind.Slash => "/",
    _ => token.ToString()
  };

  /// <summary>
  /// The finally block restores the depth even when parsing throws.
  /// </summary>
  private SqlExpr ParseComparison()
  {
    if (nestingDepth >= MaxNestingDepth)
      throw Error($"Maximum expression nesting depth of {MaxNestingDepth} exceeded");
    nestingDepth++;
    try
    {
      return ParseComparisonCore();
    }
    finally
    {
      nestingDepth--;
    }
  }

  /// <summary>
  /// Allows at most one comparison between two additive operands, so "a &lt; b &lt; c" is rejected
  /// once the second operator is seen.
  /// </summary>
  private SqlExpr ParseComparisonCore()
  {
    SqlExpr left = ParseAdditive();
    if (!IsComparisonOperator(currentToken.Kind))
      return left;

    TokenKind operatorKind = currentToken.Kind;
    Advance();
    SqlExpr right = ParseAdditive();
    left = operatorKind switch
    {
      TokenKind.Equal => Sql.Eql(left, right, default, default),
      TokenKind.NotEqual => Sql.Different(left, right, default, default),
      TokenKind.LessThan => Sql.Lt(left, right, default, default),
      TokenKind.LessThanOrEqual => Sql.LtEq(left, right, default, default),
      TokenKind.GreaterThan => Sql.Gt(left, right, default, default),
      TokenKind.GreaterThanOrEqual => Sql.GtEq(left, right, default, default),
      _ => throw Error("Unsupported comparison operator")
    };

    if (IsComparisonOperator(currentToken.Kind))
      throw Error("Chained comparison operators are not supported");
    return left;
  }

  /// <summary>
  /// Left-associative loop: "a - b - c" builds Minus(Minus(a, b), c).
  /// </summary>
  private SqlExpr ParseAdditive()
  {
    SqlExpr expr = ParseMultiplicative();
    while (currentToken.Kind == TokenKind.Plus || currentToken.Kind == TokenKind.Minus)
    {
      TokenKind operatorKind = currentToken.Kind;
      Advance();
      SqlExpr right = ParseMultiplicative();
      expr = operatorKind switch
      {
        TokenKind.Plus => Sql.Plus(expr, right, default),
        TokenKind.Minus => Sql.Minus(expr, right, default),
        _ => throw Error("Unsupported additive operator")
      };
    }
    return expr;
  }

  /// <summary>
  /// Binds tighter than '+' and '-' because ParseAdditive gets its operands from here; "a + b * c"
  /// becomes Plus(a, Mult(b, c)).
  /// </summary>
  private SqlExpr ParseMultiplicative()
  {
    SqlExpr expr = ParseUnaryNumeric();
    while (currentToken.Kind == TokenKind.Star || currentToken.Kind == TokenKind.Slash)
    {
      TokenKind operatorKind = currentToken.Kind;
      Advance();
      SqlExpr right = ParseUnaryNumeric();
      expr = operatorKind switch
      {
        TokenKind.Star => Sql.Mult(expr, right, default),
        TokenKind.Slash => Sql.Div(expr, right, default),
        _ => throw Error("Unsupported multiplicative operator")
      };
    }
    return expr;
  }

  /// <summary>
  /// A sign is accepted only directly before a numeric literal and is folded into its text, so
  /// "-x", "-(1)" and "--1" all throw.
  /// </summary>
  private SqlExpr ParseUnaryNumeric()
  {
    if (currentToken.Kind != TokenKind.Plus && currentToken.Kind != TokenKind.Minus)
      return ParsePrimary();

    int sign = currentToken.Kind == TokenKind.Minus ? -1 : 1;
    Advance();
    if (currentToken.Kind != TokenKind.Number)
      throw Error("A unary sign must be followed by a numeric literal");

    return ParseNumber(sign);
  }

  /// <summary>
  /// An identifier followed by '(' is a function call; otherwise it is a column name.
  /// </summary>
  private SqlExpr ParsePrimary()
  {
    if (currentToken.Kind == TokenKind.String)
    {
      string value = currentToken.Value;
      Advance();
      return Sql.LiteralExpr(value);
    }

    if (currentToken.Kind == TokenKind.Number)
      return ParseNumber();

    if (currentToken.Kind == TokenKind.Identifier)
    {
      string name = currentToken.Value;
      Advance();
      if (currentToken.Kind == TokenKind.LeftParenthesis)
        return ParseCall(name);
      return Sql.SingleNameExpr(name);
    }

    if (currentToken.Kind == TokenKind.QuotedIdentifier)
      return ParseQuotedIdentifier();

    if (currentToken.Kind == TokenKind.LeftParenthesis)
    {
      Advance();
      SqlExpr expr = ParseComparison();
      Expect(TokenKind.RightParenthesis);
      // The parentheses are kept as an explicit node that wraps a one-element sequence.
      return Sql.ParenthesizedExpr(
        new Sequence<SqlExpr, SqlComma>(new System.Collections.Generic.List<SqlExpr> { expr }),
        default);
    }

    throw Error($"Expected an expression but found '{currentToken.Value}'");
  }

  /// <summary>
  /// Accepts a double-quoted name only when it would also be a plain identifier; "my col" fails,
  /// reported at the quoted token's position because nothing has been consumed yet.
  /// </summary>
  private SqlExpr ParseQuotedIdentifier()
  {
    string name = currentToken.Value;
    if (!IsPlainIdentifier(name))
      throw Error($"Unsupported quoted column name \"{name}\"");

    Advance();
    return Sql.SingleNameExpr(name);
  }

  private static bool IsPlainIdentifier(string name)
  {
    if (name.Length == 0 || !IsIdentifierStart(name[0]))
      return false;
    foreach (char character in name)
      if (!IsIdentifierPart(character))
        return false;
    return true;
  }

  private static bool IsIdentifierStart(char character) =>
    char.IsAsciiLetter(character) || character == '_';

  private static bool IsIdentifierPart(char character) =>
    char.IsAsciiLetterOrDigit(character) || character == '_';

  /// <summary>
  /// For sign -1 and text "3.5" the result is the Decimal literal "-3.5"; "12." is also Decimal,
  /// because the tokenizer accepts a trailing dot.
  /// </summary>
  private SqlExpr ParseNumber(int sign = 1)
  {
    string value = currentToken.Value;
    Advance();
    string signedValue = sign < 0 ? "-" + value : value;
    LiteralKind kind = value.Contains('.') ?
      LiteralKind.Decimal :
      LiteralKind.Integer;
    return Sql.SignedNumericLiteral(Sql.Literal(signedValue, kind));
  }

  private SqlExpr ParseCall(string name)
  {
    // Consumes the '(' that ParsePrimary left as the current token.
    Expect(TokenKind.LeftParenthesis);
    // format is accepted only with exactly one string argument and becomes that string literal, so
    // "format('x', y)" is rejected.
    if (name.Equals("format", StringComparison.OrdinalIgnoreCase))
    {
      if (currentToken.Kind == TokenKind.String)
      {
        string pattern = currentToken.Value;
        Advance();
        if (currentToken.Kind == TokenKind.RightParenthesis)
        {
          Advance();
          return Sql.LiteralExpr(pattern);
        }
      }
      throw Error($"Unsupported native expression function '{name}'");
    }

    // All arguments are parsed before the name is checked, so an unknown function with a malformed
    // argument reports the argument error first.
    var arguments = new System.Collections.Generic.List<SqlExpr>();
    if (currentToken.Kind != TokenKind.RightParenthesis)
    {
      while (true)
      {
        arguments.Add(ParseComparison());
        if (currentToken.Kind != TokenKind.Comma)
          break;
        Advance();
      }
    }
    Expect(TokenKind.RightParenthesis);

    // Maps if(c, a, b) to CASE WHEN c THEN a ELSE b with no case operand.
    if (name.Equals("if", StringComparison.OrdinalIgnoreCase))
    {
      if (arguments.Count != 3)
        throw Error("The if expression requires three arguments");
      var options = new Sequence<SqlCaseOption>(new System.Collections.Generic.List<SqlCaseOption>
      {
        Sql.CaseWhen(arguments[0], arguments[1], default),
        Sql.CaseElse(arguments[2], default)
      });
      return Sql.CaseExpr(null, options, default);
    }

    if (name.Equals("lower", StringComparison.OrdinalIgnoreCase))
    {
      if (arguments.Count != 1)
        throw Error("The lower function requires one argument");
      return Call("LOWER", arguments);
    }

    // concat accepts any argument count, including zero.
    if (name.Equals("concat", StringComparison.OrdinalIgnoreCase))
      return Call("CONCAT", arguments);

    throw Error($"Unsupported native expression function '{name}'");
  }

  /// <summary>
  /// Wraps each expression as a call argument and uses the function name as a plain name
  /// expression.
  /// </summary>
  private static SqlExpr Call(string function, System.Collections.Generic.List<SqlExpr> arguments)
  {
    var sqlArguments = new System.Collections.Generic.List<SqlArgumentBase>();
    foreach (SqlExpr argument in arguments)
      sqlArguments.Add(Sql.Argument(argument));
    return Sql.FunctionExpr(
      Sql.SingleNameExpr(function),
      Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>(sqlArguments), default));
  }

  private bool IsComparisonOperator(TokenKind kind) => kind switch
  {
    TokenKind.Equal or TokenKind.NotEqual or TokenKind.LessThan or
    TokenKind.LessThanOrEqual or TokenKind.GreaterThan or TokenKind.GreaterThanOrEqual => true,
    _ => false
  };

  private void Expect(TokenKind kind)
  {
    if (currentToken.Kind != kind)
      throw Error($"Expected {kind} but found '{currentToken.Value}'");
    Advance();
  }

  private void Advance()
  {
    currentToken = ReadToken();
  }

  private Token ReadToken()
  {
    // Skips whitespace; once the text is exhausted every call returns an End token with an empty
    // value.
    while (position < expression.Length && char.IsWhiteSpace(expression[position]))
      position++;

    if (position >= expression.Length)
      return new Token(TokenKind.End, string.Empty, position);

    int start = position;
    char character = expression[position++];
    if (IsIdentifierStart(character))
    {
      while (position < expression.Length && IsIdentifierPart(expression[position]))
        position++;
      return new Token(TokenKind.Identifier, expression[start..position], start);
    }

    // char.IsDigit accepts any Unicode decimal digit. At most one fractional part is read, so
    // "1.2.3" yields Number "1.2" and then fails on the '.'.
    if (char.IsDigit(character))
    {
      while (position < expression.Length && char.IsDigit(expression[position]))
        position++;
      if (position < expression.Length && expression[position] == '.')
      {
        position++;
        while (position < expression.Length && char.IsDigit(expression[position]))
          position++;
      }
      return new Token(TokenKind.Number, expression[start..position], start);
    }

    // Double quotes produce a QuotedIdentifier and single quotes a String; the value excludes the
    // quotes, e.g. 'it''s' becomes it's.
    if (character == '"' || character == '\'')
    {
      char quote = character;
      var string_value = new System.Text.StringBuilder();
      while (position < expression.Length)
      {
        char current = expression[position++];
        if (current != quote)
        {
          string_value.Append(current);
          continue;
        }

        // A doubled quote character is the native escape for a literal quote.
        if (position < expression.Length && expression[position] == quote)
        {
          string_value.Append(quote);
          position++;
          continue;
        }

        return new Token(quote == '"' ? TokenKind.QuotedIdentifier : TokenKind.String,
          string_value.ToString(), start);
      }
      throw ErrorAt("Unterminated string literal", start);
    }

    // Match consumes the second character of a two-character operator. '=' and '==' both give
    // Equal, '!=' and '<>' both give NotEqual, and '<=' is tried before '<>' and '<'. A lone '!'
    // reaches the error arm.
    return character switch
    {
      '+' => new Token(TokenKind.Plus, "+", start),
      '-' => new Token(TokenKind.Minus, "-", start),
      '*' => new Token(TokenKind.Star, "*", start),
      '/' => new Token(TokenKind.Slash, "/", start),
      '(' => new Token(TokenKind.LeftParenthesis, "(", start),
      ')' => new Token(TokenKind.RightParenthesis, ")", start),
      ',' => new Token(TokenKind.Comma, ",", start),
      '=' when Match('=') => new Token(TokenKind.Equal, "==", start),
      '=' => new Token(TokenKind.Equal, "=", start),
      '!' when Match('=') => new Token(TokenKind.NotEqual, "!=", start),
      '<' when Match('=') => new Token(TokenKind.LessThanOrEqual, "<=", start),
      '<' when Match('>') => new Token(TokenKind.NotEqual, "<>", start),
      '<' => new Token(TokenKind.LessThan, "<", start),
      '>' when Match('=') => new Token(TokenKind.GreaterThanOrEqual, ">=", start),
      '>' => new Token(TokenKind.GreaterThan, ">", start),
      _ => throw ErrorAt($"Unexpected character '{character}'", start)
    };
  }

  private bool Match(char expected)
  {
    if (position >= expression.Length || expression[position] != expected)
      return false;
    position++;
    return true;
  }

  /// <summary>
  /// Reports the current token's position; ErrorAt is used inside the tokenizer, where currentToken
  /// is not yet the offending token.
  /// </summary>
  private DruidConversionException Error(string message) =>
    new DruidConversionException($"{message} at position {currentToken.Position} in virtual-column expression '{expression}'.");

  private DruidConversionException ErrorAt(string message, int errorPosition) =>
    new DruidConversionException($"{message} at position {errorPosition} in virtual-column expression '{expression}'.");

  private enum TokenKind
  {
    End,
    Identifier,
    QuotedIdentifier,
    Number,
    String,
    Plus,
    Minus,
    Star,
    Slash,
    Equal,
    NotEqual,
    LessThan,
    LessThanOrEqual,
    GreaterThan,
    GreaterThanOrEqual,
    LeftParenthesis,
    RightParenthesis,
    Comma
  }

  /// <summary>
  /// Position is the index where the token starts in the expression text.
  /// </summary>
  private readonly record struct Token(TokenKind Kind, string Value, int Position);
}
