using System;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    /// <summary>
    /// The Oracle value domain of a package-declared scalar subtype (closed spec §2,
    /// Definition 1). Ora owns its own domain type, separate from the SQL model's
    /// <c>SqlScalarRange</c>: <c>VARCHAR2</c> width is a BYTE count under a server
    /// character set while a range is a character count, and a validity predicate is
    /// inseparable from statement execution semantics.
    /// </summary>
    public sealed class OraPackageTypeDomain
    {
        /// <summary><c>PLS_INTEGER</c>/<c>BINARY_INTEGER</c> is a 32-bit signed
        /// integer; 10 digits hold the 32-bit range.</summary>
        public const int PlsIntegerPrecision = 10;

        /// <summary><c>INTEGER</c> is the <c>NUMBER(38)</c> subtype (Oracle PL/SQL
        /// Language Reference, SQL Data Types, Predefined Numeric Subtypes).</summary>
        public const int IntegerPrecision = 38;

        /// <summary>
        /// Type names are compared after upper-casing with the invariant culture, so these
        /// constants must stay upper case to match.
        /// </summary>
        private const string Number = "NUMBER";
        private const string Integer = "INTEGER";
        private const string PlsInteger = "PLS_INTEGER";
        private const string BinaryInteger = "BINARY_INTEGER";
        private const string Varchar2 = "VARCHAR2";
        private const string Char = "CHAR";
        private const string Byte = "BYTE";
        private const string Date = "DATE";
        /// <summary>
        /// Unconstrained NUMBER in a subtype declaration carries precision 38 and scale 18; the
        /// scale is nonzero, so Encode writes it as a fourth field.
        /// </summary>
        private const int DefaultNumberPrecision = 38;
        private const int DefaultNumberScale = 18;

        /// <summary>
        /// Scale defaults to 0, and Encode treats a zero scale as "no scale", so NUMBER(p,0) and
        /// NUMBER(p) encode identically.
        /// </summary>
        public OraPackageTypeDomain(OraPackageTypeDomainKind kind, int width, bool notNull, int scale = 0)
        {
            Kind = kind;
            Width = width;
            NotNull = notNull;
            Scale = scale;
        }

        /// <summary>The domain's shape.</summary>
        public OraPackageTypeDomainKind Kind { get; }

        /// <summary>The value width: integer digits for the numeric kinds, the BYTE
        /// limit for <see cref="OraPackageTypeDomainKind.Varchar2Byte"/>, the
        /// character count for <see cref="OraPackageTypeDomainKind.Varchar2Char"/>,
        /// the fixed character length for <see cref="OraPackageTypeDomainKind.Char"/>.</summary>
        public int Width { get; }

        /// <summary>Whether the subtype is NOT NULL; NULL is then excluded.</summary>
        public bool NotNull { get; }

        /// <summary>The <c>NUMBER(p,s)</c> scale; 0 for every other kind.</summary>
        public int Scale { get; }

        /// <summary>Whether the domain is one of the closed shapes: anything else
        /// falls back inline.</summary>
        public bool IsSupported => Kind != OraPackageTypeDomainKind.Unsupported;

        /// <summary>Whether a value reaching the slot can violate the domain, so the
        /// guard must still be installed: a NOT NULL domain, the <c>PLS_INTEGER</c>
        /// boundary, or the BYTE-width <c>VARCHAR2</c> limit.</summary>
        public bool NeedsGuard =>
            NotNull ||
            Kind == OraPackageTypeDomainKind.PlsInteger ||
            Kind == OraPackageTypeDomainKind.Varchar2Byte;

        /// <summary>Whether the domain enforcement is a textual normalization (fixed
        /// length padding, bounded width, empty-to-null) rather than the numeric
        /// boundary check <c>PLS_INTEGER</c> needs ( §2 precedents 3/10).</summary>
        public bool IsTextual =>
            Kind == OraPackageTypeDomainKind.Varchar2Byte ||
            Kind == OraPackageTypeDomainKind.Varchar2Char ||
            Kind == OraPackageTypeDomainKind.Char;

        /// <summary>
        /// Classifies the declared type of a package variable:
        /// <c>NUMBER(p,0)</c>, <c>INTEGER</c>, <c>PLS_INTEGER</c>,
        /// <c>BINARY_INTEGER</c> and <c>VARCHAR2</c> are lowered; everything else is
        /// <see cref="OraPackageTypeDomainKind.Unsupported"/>.
        /// A variable anchored with a <c>%TYPE</c> attribute is classified through the
        /// shared <see cref="IOraPackageTypeAnchorResolver"/> when one is given.
        /// </summary>
        public static OraPackageTypeDomain Classify(SqlTypeAttribute typeAttribute, bool notNull, IOraPackageTypeAnchorResolver anchors = null)
        {
            // A directly declared scalar type is classified from its own name and size; the anchor
            // resolver is consulted only when this does not apply.
            if (typeAttribute is SqlDataTypeAttribute dataTypeAttribute &&
                dataTypeAttribute.DataType is SqlDataType dataType)
            {
                return Classify(dataType.GetTypeName(), dataType.GetSize(), HasCharLengthSemantics(dataType), notNull);
            }

            // Only a %TYPE anchor is resolved; other attribute accesses and a missing resolver
            // fall through to Unsupported.
            if (anchors != null &&
                typeAttribute is OraPlTypeAttributeAccess access &&
                access.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Type)
            {
                // A null result means the anchor could not be resolved, which also yields
                // Unsupported rather than an error.
                var resolved = anchors.ResolveEstablishedDeclaredType(access.Name);
                if (resolved != null)
                    return Classify(resolved.GetTypeName(), resolved.GetSize(), HasCharLengthSemantics(resolved), notNull);
            }

            return Unsupported(notNull);
        }

        /// <summary>
        /// Classifies a call parameter's declared type the same way as a package
        /// variable's; an unknown formal type falls back inline.
        /// </summary>
        public static OraPackageTypeDomain ClassifyDataType(SqlDataType dataType, bool notNull)
        {
            // A null formal type still keeps the NOT NULL flag so the caller can see it on the
            // Unsupported domain.
            if (dataType == null)
                return Unsupported(notNull);
            return Classify(dataType.GetTypeName(), dataType.GetSize(), HasCharLengthSemantics(dataType), notNull);
        }

        private static OraPackageTypeDomain Classify(string declaredTypeName, ITypeSize size, bool charLengthSemantics, bool notNull)
        {
            // A null type name becomes empty and so matches no branch, ending as Unsupported.
            string name = declaredTypeName?.ToUpperInvariant() ?? string.Empty;
            if (string.Equals(name, PlsInteger, StringComparison.Ordinal) ||
                string.Equals(name, BinaryInteger, StringComparison.Ordinal))
            {
                // The variable path gives PLS_INTEGER width 10, while ClassifyScalarSubtype gives
                // it width 38; both carry the 32-bit boundary guard through the kind.
                return new OraPackageTypeDomain(OraPackageTypeDomainKind.PlsInteger, PlsIntegerPrecision, notNull);
            }

            if (string.Equals(name, Integer, StringComparison.Ordinal))
            {
                return new OraPackageTypeDomain(OraPackageTypeDomainKind.Integer, IntegerPrecision, notNull);
            }

            // Only NUMBER(p,0) with 1 <= p <= 38 is accepted here; NUMBER without scale or with a
            // positive scale is Unsupported on this path.
            if (string.Equals(name, Number, StringComparison.Ordinal))
            {
                // The production scale is only 0: NUMBER(p,s) with s > 0 is a
                // DECIMAL the closed type map already renders without an enforcement slot.
                if (size == null || !size.HasPrecision || !size.HasScale || size.Scale != 0 ||
                    size.Precision <= 0 || size.Precision > 38)
                {
                    return Unsupported(notNull);
                }

                // checked guards the narrowing, though p is already limited to 1..38 so it cannot
                // overflow.
                return new OraPackageTypeDomain(
                    OraPackageTypeDomainKind.IntegralNumber,
                    checked((int)size.Precision),
                    notNull);
            }

            if (string.Equals(name, Varchar2, StringComparison.Ordinal))
            {
                if (size == null || !size.HasPrecision || size.Precision <= 0)
                    return Unsupported(notNull);

                // Without an explicit CHAR qualifier the width is treated as a byte count, e.g.
                // VARCHAR2(10) or VARCHAR2(10 BYTE) both become Varchar2Byte with width 10.
                var kind = charLengthSemantics
                    ? OraPackageTypeDomainKind.Varchar2Char
                    : OraPackageTypeDomainKind.Varchar2Byte;
                return new OraPackageTypeDomain(kind, (int)size.Precision, notNull);
            }

            return Unsupported(notNull);
        }

        /// <summary>
        /// Classifies a scalar-subtype DECLARATION (closed spec §15 rule (b); precedent
        /// 15) — the full closed set, NOT the variable anchor set of
        /// <see cref="Classify(SqlTypeAttribute, bool, IOraPackageTypeAnchorResolver)"/>.
        /// Declaration-side shapes:
        /// <list type="bullet">
        /// <item><c>NUMBER(p,0)</c> and <c>NUMBER(p)</c>:
        /// <see cref="OraPackageTypeDomainKind.IntegralNumber"/>.</item>
        /// <item><c>NUMBER(p,s)</c>, s &gt; 0:
        /// <see cref="OraPackageTypeDomainKind.ScaledNumber"/>.</item>
        /// <item><c>NUMBER</c>: decfloat, no rounding
        /// (<see cref="OraPackageTypeDomainKind.UnconstrainedNumber"/>).</item>
        /// <item><c>INTEGER</c>: <see cref="OraPackageTypeDomainKind.Integer"/>;
        /// <c>PLS_INTEGER</c>, <c>BINARY_INTEGER</c>:
        /// <see cref="OraPackageTypeDomainKind.PlsInteger"/>; both with width 38.</item>
        /// <item><c>VARCHAR2</c>, <c>CHAR</c> and <c>DATE</c>.</item>
        /// </list>
        /// </summary>
        public static OraPackageTypeDomain ClassifyScalarSubtype(SqlTypeAttribute typeAttribute, bool notNull)
        {
            // Anchored declarations are not resolved on this path; only a concrete data type is
            // classified.
            if (!(typeAttribute is SqlDataTypeAttribute dataTypeAttribute) || !(dataTypeAttribute.DataType is SqlDataType dataType))
                return Unsupported(notNull);

            string name = dataType.GetTypeName()?.ToUpperInvariant() ?? string.Empty;
            var size = dataType.GetSize();

            if (string.Equals(name, PlsInteger, StringComparison.Ordinal) ||
                string.Equals(name, BinaryInteger, StringComparison.Ordinal))
            {
                return new OraPackageTypeDomain(OraPackageTypeDomainKind.PlsInteger, IntegerPrecision, notNull);
            }

            if (string.Equals(name, Integer, StringComparison.Ordinal))
            {
                return new OraPackageTypeDomain(OraPackageTypeDomainKind.Integer, IntegerPrecision, notNull);
            }

            if (string.Equals(name, Number, StringComparison.Ordinal))
            {
                // Bare NUMBER maps to UnconstrainedNumber (rendered as decfloat) instead of being
                // rejected as on the variable path.
                if (size == null || !size.HasPrecision)
                {
                    return new OraPackageTypeDomain(
                        OraPackageTypeDomainKind.UnconstrainedNumber, DefaultNumberPrecision, notNull,
                        DefaultNumberScale);
                }

                // NUMBER(p) with no scale is integral; unlike the scale-0 branch, its precision is
                // not range-checked here.
                if (!size.HasScale)
                {
                    return new OraPackageTypeDomain(
                        OraPackageTypeDomainKind.IntegralNumber, (int)size.Precision, notNull);
                }

                if (size.Scale == 0)
                {
                    if (size.Precision <= 0 || size.Precision > 38)
                        return Unsupported(notNull);
                    return new OraPackageTypeDomain(
                        OraPackageTypeDomainKind.IntegralNumber, checked((int)size.Precision), notNull);
                }

                // Example: NUMBER(10,2) gives ScaledNumber width 10, scale 2, encoded as four
                // fields.
                if (size.Precision <= 0 || size.Precision > 38 || size.Scale > 38)
                    return Unsupported(notNull);
                return new OraPackageTypeDomain(
                    OraPackageTypeDomainKind.ScaledNumber, checked((int)size.Precision), notNull,
                    (int)size.Scale);
            }

            if (string.Equals(name, Varchar2, StringComparison.Ordinal))
            {
                if (size == null || !size.HasPrecision || size.Precision <= 0)
                    return Unsupported(notNull);
                var kind = HasCharLengthSemantics(dataType)
                    ? OraPackageTypeDomainKind.Varchar2Char
                    : OraPackageTypeDomainKind.Varchar2Byte;
                return new OraPackageTypeDomain(kind, (int)size.Precision, notNull);
            }

            if (string.Equals(name, Char, StringComparison.Ordinal))
            {
                if (size == null || !size.HasPrecision || size.Precision <= 0)
                    return Unsupported(notNull);
                return new OraPackageTypeDomain(OraPackageTypeDomainKind.Char, (int)size.Precision, notNull);
            }

            if (string.Equals(name, Date, StringComparison.Ordinal))
            {
                // DATE has no width; 0 is stored and TargetType renders a plain DATE.
                return new OraPackageTypeDomain(OraPackageTypeDomainKind.Date, 0, notNull);
            }

            return Unsupported(notNull);
        }

        /// <summary>
        /// Decodes a closed domain string read from a binding-slot descriptor
        /// ( §15 rule (d); precedent 23): three fields <c>kind:width:flag</c>, or four
        /// fields <c>kind:width:scale:flag</c> when the domain has a scale.
        /// An unrecognized token yields <c>false</c>.
        /// </summary>
        public static bool TryDecode(string encoded, out OraPackageTypeDomain domain)
        {
            // domain is always assigned, so a failed decode still hands back an Unsupported,
            // nullable domain.
            domain = Unsupported(false);
            if (string.IsNullOrEmpty(encoded))
                return false;
            // The field count selects the layout: 3 means kind:width:flag, 4 means
            // kind:width:scale:flag; any other count fails.
            string[] fields = encoded.Split(':');
            if (fields.Length == 3 &&
                int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int kindValue) &&
                int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int width) &&
                TryReadKind(kindValue, out var decodedKind))
            {
                // Any flag text other than "1" reads as nullable, e.g. "3:10:0" and "3:10:x" both
                // decode as NOT NULL false.
                domain = new OraPackageTypeDomain(decodedKind, width, fields[2] == "1");
                return true;
            }

            if (fields.Length != 4 ||
                !int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out kindValue) ||
                !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out width) ||
                !int.TryParse(fields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int scale) ||
                !TryReadKind(kindValue, out decodedKind))
                return false;
            domain = new OraPackageTypeDomain(decodedKind, width, fields[3] == "1", scale);
            return true;
        }

        private static bool TryReadKind(int encodedKind, out OraPackageTypeDomainKind kind)
        {
            // The cast accepts any int, so Enum.IsDefined is what rejects kind numbers outside the
            // enumeration.
            kind = (OraPackageTypeDomainKind)encodedKind;
            return Enum.IsDefined(typeof(OraPackageTypeDomainKind), kind);
        }

        /// <summary>
        /// The closed mechanical descriptor encoding (closed spec §15 rule (d),
        /// precedent 23): digits, colons, and a flag only, no user bytes; a domain
        /// without scale has three fields, a scaled one adds the scale as a fourth.
        /// </summary>
        public string Encode()
        {
            // Encode and TryDecode must stay symmetric: a domain with scale 0 is written as three
            // fields and decoded back with scale 0.
            var flag = NotNull ? "1" : "0";
            return Scale == 0
                ? ((int)Kind).ToString(CultureInfo.InvariantCulture) + ":"
                    + Width.ToString(CultureInfo.InvariantCulture) + ":" + flag
                : ((int)Kind).ToString(CultureInfo.InvariantCulture) + ":"
                    + Width.ToString(CultureInfo.InvariantCulture) + ":"
                    + Scale.ToString(CultureInfo.InvariantCulture) + ":" + flag;
        }

        private static OraPackageTypeDomain Unsupported(bool notNull)
            => new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, notNull);

        private static bool HasCharLengthSemantics(SqlDataType dataType)
        {
            // The first CHAR or BYTE atom decides the semantics; scanning stops there, and with
            // neither present the length is bytes.
            foreach (var atom in dataType.DescendentAtoms())
            {
                string text = atom.Text?.ToUpperInvariant();
                if (string.Equals(text, Char, StringComparison.Ordinal))
                    return true;
                if (string.Equals(text, Byte, StringComparison.Ordinal))
                    return false;
            }

            return false;
        }
    }
}
