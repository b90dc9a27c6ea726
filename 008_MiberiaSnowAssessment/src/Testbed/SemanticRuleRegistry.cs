using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Builds and exports the <see cref="ISemanticRule"/> catalogue as MEF parts.
/// New semantic vocabularies are added by adding a part, not by editing a
/// producer.
/// </summary>
public sealed class SemanticRuleRegistry
{
    /// <summary>
    /// Case-insensitive matching lets the upper-case patterns below match lower-case and mixed-case
    /// names alike.
    /// </summary>
    private const RegexOptions Options =
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;

    // ── Vocabulary modifiers — the ROLE a column plays inside a row ───────────
    //
    // Real schemas reliably DECORATE a concept with a modifier that names whose
    // or what it is: `alt_email_address`, `home_phone`, `primary_contact_name`,
    // `billing_zip`, `ship_to_state_cd`. Without the modifier, those decorated
    // forms would fall through to the generic business-object rule and lose
    // their concept.
    //
    // The modifier is a bounded, enumerable vocabulary. The whole clause is
    // OPTIONAL and may be followed by `_`, so a decorated column matches as well
    // as the bare conceptual head; both ends are anchored (`^` and `$`).
    private const string Qualifier =
        "work|home|personal|business|contact|primary|secondary|alternate|alt|other|mobile|cell"
        + "|office|billing|bill_?to|shipping|ship_?to|mailing|residence|residential|current"
        + "|permanent|employee|customer|client|manager|emergency|company|corporate|preferred|main|day|evening";

    /// <summary>
    /// For example, Name("city(?:_?name)?") matches "city", "billing_city" and "home_city_name",
    /// but not "game_city".
    /// </summary>
    private static Regex Name(string head)
        => new($"^(?:(?:{Qualifier})_?)?(?:{head})$", Options);

    /// <summary>
    /// Type lookups ignore case, so "CHAR(1)" and "char(1)" count as the same entry.
    /// </summary>
    private static System.Collections.Generic.IReadOnlySet<string> Set(params string[] types)
        => new System.Collections.Generic.HashSet<string>(types, System.StringComparer.OrdinalIgnoreCase);

    [Export(typeof(ISemanticRule))]
    public ISemanticRule BooleanFlag { get; } = new SemanticRule(
        0,
        new Regex(@"^(TOP_|FLG_|.*_FLG$|.*_VALID$|.*_ANNUL$|.*_ACTIF$|IS_.*|HAS_.*|.*_TOP$|TOP$|.*VALID$)", Options),
        Set("char(1)", "byteint", "smallint", "integer"),
        "boolean_flag");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule TopIndicator { get; } = new SemanticRule(
        1,
        new Regex(@"^(CD_TOP_|.*_CD_TOP_)", Options),
        Set("char(3)", "varchar(3)"),
        "top_indicator");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule PeriodYyyymm { get; } = new SemanticRule(
        2,
        new Regex(@"^(.*_PERIOD$|.*_PERIODE$|.*CD_PERIOD.*|PERIODE$|CIR_CD_PERIOD|.*_PERIOD_.*)", Options),
        Set("varchar(6)", "char(6)"),
        "period_yyyymm");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule FirstOfMonthDate { get; } = new SemanticRule(
        3,
        new Regex(@"^(MOIS$|DT_MOIS$|.*_MOIS$)", Options),
        Set("date"),
        "first_of_month_date");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule CurrencyCode { get; } = new SemanticRule(
        4,
        new Regex(@"^(CD_DEV.*|.*_DEVISE$|.*_CURRENCY$|.*_DEV_.*)", Options),
        Set("char(3)", "varchar(3)"),
        "currency_code");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule CountryCode { get; } = new SemanticRule(
        5,
        new Regex(@"^(CD_PAYS|.*_PAYS$)", Options),
        Set("char(2)", "char(3)", "varchar(2)", "varchar(3)"),
        "country_code");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule TypePersonne { get; } = new SemanticRule(
        6,
        new Regex(@"^(CD_TYP_PERS.*|.*_TYP_PERS$)", Options),
        Set("char(3)", "varchar(3)"),
        "type_personne");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule SqlServerBooleanFlag { get; } = new SemanticRule(
        7,
        new Regex(@"^(IsActive|IsEnabled|IsDeleted|Is(?-i:[A-Z])[A-Za-z]*)$", Options),
        Set("bit", "tinyint", "smallint"),
        "boolean_flag");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule StatusIdDeferral { get; } = new SemanticRule(
        8,
        new Regex(@"^.*StatusId$", Options),
        Set("int", "integer", "smallint", "tinyint"),
        "flag_for_llm");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule TypeIdDeferral { get; } = new SemanticRule(
        9,
        new Regex(@"^.*(TypeId|CategoryId)$", Options),
        Set("int", "integer", "smallint", "tinyint"),
        "flag_for_llm");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule UuidType { get; } = new SemanticRule(
        10,
        new Regex(@".*", Options),
        Set("uniqueidentifier"),
        "uuid");

    // ── String concept families ───────────────────────────────────────────────
    //
    // Each family is ONE ordered rule — the bare canonical head PLUS every
    // decorated form — instead of one rule per decoration, so a wording rename
    // lands once for all of them. Each sits AHEAD of the business-object
    // fallback (order 22): a decorated concept column (`primary_contact_name`)
    // matches its concept, while a catalog name (`game_name`) still falls
    // through to the fallback, because the modifier vocabulary is closed and
    // `game` is not in it.

    [Export(typeof(ISemanticRule))]
    public ISemanticRule PersonGivenName { get; } = new StringSemanticRule(
        11, Name(@"(?:first|given|middle)_?name"), "first_name");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule PersonFamilyName { get; } = new StringSemanticRule(
        12, Name(@"(?:last|sur|family)_?name"), "last_name");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule PersonFullName { get; } = new StringSemanticRule(
        13, Name(@"(?:full|contact|person|employee|customer|client|patient|student|applicant|candidate|manager|supervisor)_?name"), "full_name");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule EmailAddress { get; } = new StringSemanticRule(
        14, Name(@"e_?mail(?:_?address)?"), "email");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule PhoneNumber { get; } = new StringSemanticRule(
        15, Name(@"(?:tele)?phone(?:_?(?:number|no))?|(?:mobile|cell|fax)(?:_?(?:number|no))?"), "phone");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule CityName { get; } = new StringSemanticRule(
        16, Name(@"city(?:_?name)?"), "city");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule CountryName { get; } = new StringSemanticRule(
        17, Name(@"country(?:_?name)?"), "country");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule StreetAddress { get; } = new StringSemanticRule(
        18, Name(@"(?:street_?|postal_?|mailing_?)?address"), "address");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule CompanyName { get; } = new StringSemanticRule(
        19, Name(@"(?:company|employer|organization)(?:_?name)?"), "company");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule WebUrl { get; } = new StringSemanticRule(
        20, Name(@"url|uri|web_?site|home_?page"), "url");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule OrganizationalUnit { get; } = new StringSemanticRule(
        21, Name(@"(?:department|division|business_?unit)(?:_?name)?"), "department");

    [Export(typeof(ISemanticRule))]
    public ISemanticRule BusinessObjectName { get; } = new StringSemanticRule(
        22,
        new Regex(@"^\w*(?:name|title|category|classification|role|group)$", Options),
        "flag_for_llm");

    // ── A year number is a year, not a date ───────────────────────────────────
    //
    // Matches integer columns whose name ends in `YEAR` / `_YR` (or is `YR`),
    // optionally followed by a number suffix (`_NBR`, `_NUM`, `_NUMBER`, `_NO`),
    // e.g. `date_year_nbr`. Day/week/month-of-year and in-year forms and
    // leap-year columns are rejected by the look-behinds.
    [Export(typeof(ISemanticRule))]
    public ISemanticRule YearNumber { get; } = new SemanticRule(
        23,
        new Regex(@"^(?:.*(?<!(?:^|_|DAYS?|WEEKS?|MONTHS?)(?:OF|IN)_?)(?<!LEAP_?)(?:YEAR|_YR)|YR)(?:_?(?:NBR|NUM|NUMBER|NO))?$", Options),
        Set("int", "integer", "smallint", "bigint"),
        "year");

    /// <summary>
    /// Rules are read only through their exports, so no construction logic belongs here.
    /// </summary>
    public SemanticRuleRegistry()
    {
        // Deliberately empty: the rules are EXPORTED (see above) and enter the
        // catalogue through the composition container.
    }
}
