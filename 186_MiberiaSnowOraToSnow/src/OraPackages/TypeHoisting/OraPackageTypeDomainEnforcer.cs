using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    /// <summary>
    /// Closed scope (closed spec §6, precedents 3/5/6/8-14): emits the coercion
    /// run with which a package slot's store coerces every known-typed value into
    /// its declared domain — the <c>PLS_INTEGER</c> boundary check with a
    /// fail-closed diagnostic, the <c>NOT NULL</c> violation diagnostic, empty
    /// strings to <c>NULL</c>, and the mechanical byte-width normalization.
    /// The boundary check raises rather than assuming the assignment fits.
    /// Mechanical: no request key or file name selects the output (precedent 3).
    /// </summary>
    public static class OraPackageTypeDomainEnforcer
    {
        /// <summary>The fail-closed diagnostic of the if-then-raise boundary check
        /// (closed spec §6 precedent 9); the <c>SSC-ORA-*</c> family of
        /// <c>OraPackageTypeHoistDiagnostics</c> extended to values.</summary>
        public const string NotNullViolation = "SSC-ORA-NOT-NULL-VIOLATION";

        /// <inheritdoc cref="NotNullViolation"/>
        public const string PlsIntegerOutOfRange = "SSC-ORA-PLS-INTEGER-OUT-OF-RANGE";

        /// <summary>The inclusive boundaries of a 32-bit signed PLS_INTEGER.</summary>
        private const int PlsIntegerUpperBound = int.MaxValue;

        private const int PlsIntegerLowerBound = int.MinValue;

        private const string Utf8 = "UTF-8";

        private static SqlEmit Sql => SqlEmit.Instance;

        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Whether the slot carries its closed domain string
        /// (<see cref="OraDecorations.PackageTypeStoreDomains"/> present).
        /// </summary>
        public static bool HasStoreDomains(ICompound node, IDecorable instance)
        {
            // Only presence is tested here; the string may still fail to decode in
            // TryGetStoreDomains.
            return !string.IsNullOrEmpty(OraDecorations.GetPackageTypeStoreDomains(node, instance));
        }

        /// <summary>
        /// Decodes the slot's <see cref="OraDecorations.PackageTypeStoreDomains"/>
        /// decoration back into the parallel slot domains; any unrecognized token
        /// yields <c>false</c>.
        /// </summary>
        public static bool TryGetStoreDomains(ICompound node, IDecorable instance, out List<OraPackageTypeDomain> domains)
        {
            // Domains decoded before a bad token remain in the list even though false is returned.
            domains = new List<OraPackageTypeDomain>();
            string encoded = OraDecorations.GetPackageTypeStoreDomains(node, instance);
            if (string.IsNullOrEmpty(encoded))
                return false;
            // Tokens are comma-separated, one per slot, in slot order; a single undecodable token
            // rejects the whole set.
            foreach (var token in encoded.Split(','))
            {
                if (!OraPackageTypeDomain.TryDecode(token, out var domain))
                    return false;
                domains.Add(domain);
            }

            return domains.Count > 0;
        }

        /// <summary>
        /// Read-side typed slot read (closed spec §15 rule (c.3); precedent 23):
        /// a SQL cast from the already-lowered read to the slot domain's
        /// mechanical type, so a value used as an operand of <c>+</c>/<c>||</c>/comparison
        /// arrives typed. Textual and unsupported slots keep the read unchanged.
        /// </summary>
        public static SqlExpr TypedSlotRead(SqlExpr lowered, OraPackageTypeDomain domain)
        {
            // Textual and unsupported reads are returned uncast; only numeric and DATE slots are
            // typed on read.
            if (!domain.IsSupported || domain.IsTextual)
                return lowered;
            return Sql.ExplicitCast(Atomic(lowered), TargetType(domain), default(Comments));
        }

        /// <summary>
        /// Resolves the read-side domain decoration of the original node; a read
        /// without a decodable read-side domain stays untyped.
        /// </summary>
        public static SqlExpr TypedSlotRead(SqlExpr lowered, ICompound original, IDecorable instance)
        {
            string encoded = OraDecorations.GetPackageTypeReadDomain(original, instance);
            if (string.IsNullOrEmpty(encoded) ||
                !OraPackageTypeDomain.TryDecode(encoded, out var domain))
                return lowered;
            return TypedSlotRead(lowered, domain);
        }

        /// <summary>
        /// Coerces a stored value into the slot's domain: pads <c>CHAR</c>, normalizes
        /// the byte width, casts to the target type, maps empty strings to <c>NULL</c>
        /// and installs the raising guard. A literal the domain already contains
        /// installs no guard.
        /// </summary>
        public static SqlExpr Enforce(SqlExpr value, OraPackageTypeDomain domain)
        {
            if (!domain.IsSupported)
                return value;

            // The guard decision uses the original value before padding or casting, so a literal
            // is tested against the declared width, not the padded one.
            bool guarded = domain.NeedsGuard && !IsLiteralInDomain(value, domain);

            var enforced = value;
            // Padding precedes the cast so CHAR(n) values are exactly n blanks-padded characters,
            // e.g. 'ab' in CHAR(4) becomes 'ab  '.
            if (domain.Kind == OraPackageTypeDomainKind.Char)
            {
                // Fixed length: pad to the declared width with blanks.
                // An empty string becomes NULL before padding, since padding would make it blanks.
                if (CanRenderEmptyString(value))
                    enforced = Call("NULLIF", enforced, Sql.LiteralExpr(Sql.Literal(string.Empty)));
                enforced = Call(
                    "RPAD",
                    Atomic(enforced),
                    Sql.SignedNumericLiteral(domain.Width),
                    Sql.LiteralExpr(Sql.Literal(" ")));
            }

            // The byte round trip runs only when guarded, so a literal already within the byte
            // limit skips it.
            if (guarded && domain.Kind == OraPackageTypeDomainKind.Varchar2Byte)
                enforced = ByteWidthRoundTrip(enforced, domain.Width);

            enforced = Sql.ExplicitCast(Atomic(enforced), TargetType(domain));
            // Oracle treats '' as NULL; NULLIF reproduces that after the cast, and is skipped for
            // NULL or provably non-empty literals.
            if (domain.IsTextual && CanRenderEmptyString(value))
            {
                enforced = Call("NULLIF", enforced, Sql.LiteralExpr(Sql.Literal(string.Empty)));
            }

            // The guard repeats the value in both the condition and the result, so a value that is
            // not duplication-safe is returned unguarded.
            if (!guarded || !OraPackageTypeHoistAnalyzer.IsDuplicationSafe(value))
                return enforced;

            // The range check wraps first; the NOT NULL check then wraps that CASE, so a NOT NULL
            // PLS_INTEGER value is tested for range before nullness.
            if (domain.Kind == OraPackageTypeDomainKind.PlsInteger)
            {
                enforced = Raise(
                    Sql.Or(
                        Sql.Gt(enforced, Sql.SignedNumericLiteral(PlsIntegerUpperBound)),
                        Sql.Lt(enforced, Sql.SignedNumericLiteral(PlsIntegerLowerBound))),
                    enforced,
                    PlsIntegerOutOfRange,
                    domain);
            }

            // Example of nesting: CASE WHEN (CASE WHEN v > 2147483647 OR v < -2147483648 THEN
            // raise ELSE v END) IS NULL THEN raise ELSE ... END.
            if (domain.NotNull)
            {
                enforced = Raise(
                    Sql.NullPredicate(
                        enforced,
                        Sql.NullPredicateIsNotNull()),
                    enforced,
                    NotNullViolation,
                    domain);
            }

            return enforced;
        }

        /// <summary>
        /// Whether the value may be an empty string: not for a <c>NULL</c> value and
        /// not for a literal that is provably non-empty.
        /// </summary>
        public static bool CanRenderEmptyString(SqlExpr value)
        {
            if (ExpressionUtils.IsNullExpression(value) || IsNullNameExpression(value))
                return false;

            return !IsProvablyNonEmptyLiteral(value);
        }

        /// <summary>
        /// The validity decision is proved from the final lowered value: a known
        /// literal inside the domain installs no guard. Only genuinely unknown
        /// operands keep the guard.
        /// </summary>
        private static bool IsLiteralInDomain(SqlExpr value, OraPackageTypeDomain domain)
        {
            // A NULL literal skips the guard only for a nullable domain.
            if (ExpressionUtils.IsNullExpression(value) || IsNullNameExpression(value))
                return !domain.NotNull; // NULL stays NULL; a NOT NULL domain still guards it.

            string text = LiteralText(value);
            if (text == null)
                return false;

            if (domain.IsTextual)
            {
                // A textual NOT NULL domain always keeps its guard; otherwise the literal must fit
                // in Width UTF-8 bytes, e.g. 'é' counts 2 bytes.
                return !domain.NotNull && Encoding.UTF8.GetByteCount(text) <= domain.Width;
            }

            // A literal that does not parse as a decimal keeps the guard; any parseable number is
            // in-domain for non-PLS_INTEGER kinds.
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number))
                return false;

            return domain.Kind != OraPackageTypeDomainKind.PlsInteger ||
                   (number <= PlsIntegerUpperBound && number >= PlsIntegerLowerBound);
        }

        private static bool IsNullNameExpression(SqlExpr value)
        {
            return value is SqlSingleNameExpr name &&
                   string.Equals(name.GetName(NameFormat.Simple), "NULL", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsProvablyNonEmptyLiteral(SqlExpr value)
        {
            string text = LiteralText(value);
            if (text == null)
                return false;

            // A quoted literal's text includes its quotes, so '' has length 2 and is empty while
            // 'a' has length 3.
            if (text.Length > 1 && text[0] == '\'' && text[text.Length - 1] == '\'')
                return text.Length > 2;

            return text.Length > 0;
        }

        private static string LiteralText(SqlExpr value)
        {
            // System literals are excluded so they are never treated as constant text or numbers.
            if (!(value is SqlLiteralExpr literal) || literal.Literal is null || literal.Literal.Kind == LiteralKind.Any)
                return null;

            // A leading minus is a separate sign node; it is restored so a negative bound like
            // -2147483648 parses correctly.
            if (value is SqlSignedNumericLiteral signedLiteral &&
                signedLiteral.Sign is { Value: SqlMinusOperator })
            {
                return "-" + literal.Literal.Text;
            }

            return literal.Literal.Text;
        }

        private static SqlExpr Atomic(SqlExpr value)
        {
            // Anything not self-delimiting is parenthesized before being used as a function
            // argument or cast operand, so operator precedence cannot split it.
            return value is SqlLiteralExpr ||
                   value is SqlSingleNameExpr ||
                   value is SqlHostParameterName ||
                   value is SqlFunctionExpr ||
                   value is SqlParenthesizedExpr ||
                   value is SqlExplicitCast ||
                   value is SqlArrayAccess ||
                   value is SfSemiStructuredAccessExpression
                ? value
                : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(value));
        }

        /// <summary>
        /// The store's declared domain as a mechanical SQL type (closed spec §15
        /// rule (c.3)/(d); precedent 23): Char is the bounded character type;
        /// Date is the SQL DATE type; an unconstrained number is decfloat; the other
        /// numeric domains render through <see cref="SfEmit.NumberType"/>;
        /// the textual domains are a bounded VARCHAR.
        /// </summary>
        public static SqlDataType TargetType(OraPackageTypeDomain domain)
        {
            if (domain.Kind == OraPackageTypeDomainKind.Char)
            {
                return Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Char),
                    Sql.DataTypeSize(Sql.LiteralPrecision(domain.Width)));
            }

            if (domain.Kind == OraPackageTypeDomainKind.Date)
            {
                return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Date), null);
            }

            if (domain.Kind == OraPackageTypeDomainKind.UnconstrainedNumber)
                return OraToSnow.DataTypes.OraNumberTypeReplacer.CreateDecfloatDataType();

            if (domain.Kind == OraPackageTypeDomainKind.ScaledNumber)
            {
                return Sf.NumberType(
                    Sql.DataTypeSize(Sql.LiteralPrecision(domain.Width), true, Sql.LiteralPrecision(domain.Scale)));
            }

            var precision = Sql.LiteralPrecision(domain.Width);
            return domain.IsTextual
                ? Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), Sql.DataTypeSize(precision))
                : Sf.NumberType(Sql.DataTypeSize(precision, true, Sql.LiteralPrecision(0)));
        }

        /// <summary>
        /// Renders the byte-width normalization
        /// <c>TO_CHAR(CAST(TO_BINARY(CAST(expr AS VARCHAR), 'UTF-8') AS BINARY(width)), 'UTF-8')</c>
        /// (closed spec §6 precedent 10).
        /// </summary>
        private static SqlExpr ByteWidthRoundTrip(SqlExpr value, int width)
        {
            var encoding = Sql.LiteralExpr(Sql.Literal(Utf8));
            var textType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), null);
            // Casting to BINARY(width) cuts the UTF-8 bytes to width before turning them back into
            // text, enforcing the byte limit rather than a character count.
            var converted = Call(
                "TO_BINARY",
                Sql.ExplicitCast(Atomic(value), textType),
                encoding);
            var byteType = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Binary),
                Sql.DataTypeSize(Sql.LiteralPrecision(width)));
            var truncated = Sql.ExplicitCast(converted, byteType);
            return Call("TO_CHAR", truncated, encoding);
        }

        /// <summary>
        /// <c>CASE WHEN condition THEN CAST(TO_NUMBER('DIAGNOSTIC') AS type) ELSE value END</c> —
        /// the if-then-raise idiom: a false condition evaluates to the value itself,
        /// a true one converts the diagnostic string to a number and raises (closed spec §6
        /// precedent 9).
        /// </summary>
        private static SqlExpr Raise(SqlExpr condition, SqlExpr value, string diagnostic, OraPackageTypeDomain domain)
        {
            // The diagnostic text is not numeric, so TO_NUMBER fails at run time and the
            // diagnostic appears in the error; the cast only makes the branch types match.
            var raised = Sql.ExplicitCast(
                Call("TO_NUMBER", Sql.LiteralExpr(Sql.Literal(diagnostic))),
                TargetType(domain));
            return Sql.CaseExpr(
                null,
                Sequence.Create<SqlCaseOption>(
                    Sql.CaseWhen(condition, raised),
                    Sql.CaseElse(value)));
        }

        private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
        {
            var arguments0 = new List<SqlArgumentBase>();
            foreach (var argument in arguments)
                arguments0.Add(Sql.Argument(argument));
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments0)));
        }
    }
}
