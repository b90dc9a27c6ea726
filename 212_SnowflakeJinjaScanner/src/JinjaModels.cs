using System.Text.Json.Serialization;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// One scanned token; Position, Line and Column locate the first character of Lexeme in the source
/// template, so Length gives the span it covers.
/// </summary>
public sealed record JinjaToken(
    JinjaTokenKind Kind,
    string Lexeme,
    int Position,
    int Line,
    int Column,
    bool TrimLeft = false,
    bool TrimRight = false)
{
    /// <summary>
    /// Derived from Lexeme, so a token's span always matches its text, e.g. a lexeme "{{" gives
    /// Length 2.
    /// </summary>
    public int Length => Lexeme.Length;
}

/// <summary>
/// Delimiter kinds come in open/close pairs so a matching close can be sought for each open; Eof
/// marks the end of the stream.
/// </summary>
public enum JinjaTokenKind
{
    Text,
    ExprOpen,
    ExprClose,
    StmtOpen,
    StmtClose,
    CommentOpen,
    CommentClose,
    Identifier,
    StringLit,
    Number,
    Dot,
    LParen,
    RParen,
    Comma,
    Operator,
    Whitespace,
    Eof,
}

/// <summary>
/// Classifies every Jinja construct the scanner can process.
/// </summary>
public enum JinjaConstructKind
{
    /// <summary><c>{{ ref('name') }}</c> or <c>{{ ref('pkg', 'name') }}</c>.</summary>
    Ref,
    /// <summary><c>{{ source('name', 'table') }}</c>.</summary>
    Source,
    /// <summary><c>{% if ... %}</c>.</summary>
    If,
    /// <summary><c>{% elif ... %}</c> / <c>{% elseif ... %}</c>.</summary>
    Elif,
    /// <summary><c>{% else %}</c>.</summary>
    Else,
    /// <summary><c>{% endif %}</c>.</summary>
    EndIf,
    /// <summary><c>{% for ... %}</c>.</summary>
    For,
    /// <summary><c>{% endfor %}</c>.</summary>
    EndFor,
    /// <summary><c>{% set ... %}</c>.</summary>
    Set,
    /// <summary><c>{# ... #}</c>.</summary>
    Comment,
    /// <summary>Any <c>{{ expr }}</c> we could not classify to a known source category.</summary>
    UnsupportedExpression,
    /// <summary>Any <c>{% stmt %}</c> we could not classify to a known statement.</summary>
    UnsupportedStatement,
    /// <summary>Opaque-passthrough identifier token.</summary>
    Var,
    /// <summary><c>{{ config(...) }}</c> — also valid inside <c>{% call %}</c> blocks.</summary>
    Config,
    /// <summary><c>{{ this }}</c>.</summary>
    This,
    /// <summary><c>{{ target.* }}</c>.</summary>
    Target,
    /// <summary><c>{{ adapter.* }}</c>.</summary>
    Adapter,
    /// <summary><c>{{ run_query('sql') }}</c>.</summary>
    RunQuery,
    /// <summary><c>{% set name = expr %}</c> or multi-line <c>{% set %}…{% endset %}</c> — opaque passthrough.</summary>
    SetBlock,
    /// <summary>End marker for <c>{% set %}…{% endset %}</c> — opaque passthrough.</summary>
    EndSet,
    /// <summary><c>{% raw %}</c> — opaque passthrough of the body through <c>{% endraw %}</c>.</summary>
    Raw,
    /// <summary>End marker for <c>{% raw %}</c>.</summary>
    EndRaw,
    /// <summary><c>{% macro name(args) %}</c> — opaque-rename macro definition.</summary>
    MacroDef,
    /// <summary>End marker for <c>{% macro %}</c>.</summary>
    EndMacro,
    /// <summary><c>{% block name %}</c> — opaque-rename block-override definition.</summary>
    Block,
    /// <summary>End marker for <c>{% block %}</c>.</summary>
    EndBlock,
    /// <summary><c>{% include 'tpl' %}</c> / <c>{% include var %}</c> — template-mode passthrough.</summary>
    Include,
    /// <summary><c>{% import 'tpl' as x %}</c> / <c>{% from 'tpl' import m as n %}</c> — template-mode passthrough.</summary>
    Import,
}

/// <summary>
/// Well-known placeholder prefixes. Every prefix begins with <see cref="PlaceholderPrefix"/>;
/// the remainder encodes the construct kind.
/// </summary>
public static class JinjaPlaceholders
{
    /// <summary>
    /// Every placeholder name starts with this prefix followed by one of the kind strings below,
    /// e.g. "__DBTJ_" + "ref" gives "__DBTJ_ref".
    /// </summary>
    public const string PlaceholderPrefix = "__DBTJ_";

    public const string RefKind = "ref";
    public const string SourceKind = "source";
    public const string ConfigKind = "config";
    public const string IfKind = "if";
    public const string ElseKind = "else";
    public const string ElifKind = "elif";
    public const string EndIfKind = "endif";
    public const string CommentKind = "comment";
    public const string SetKind = "set";
    public const string ForKind = "for";
    public const string EndForKind = "endfor";
    public const string VarKind = "var";
    /// <summary>
    /// Unlike the construct kinds above, these two name substitution forms rather than template
    /// keywords.
    /// </summary>
    public const string IdentifierSubstitution = "identifier";
    public const string BlockCommentSubstitution = "block_comment";
}
