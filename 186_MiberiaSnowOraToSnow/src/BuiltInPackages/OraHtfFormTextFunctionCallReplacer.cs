using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// <c>HTF.FORMTEXT</c> — an <c>&lt;INPUT type="text" name=...&gt;</c> HTML tag with optional size,
/// maxlength, value and attributes.
/// </summary>
/// <remarks>
/// <para>
/// Formal-name matching is <b>case-insensitive</b> and argument access is <b>position-insensitive</b>:
/// a named argument resolves by name and wins over a positional one at the same index.
/// </para>
/// <para>
/// An optional argument that is omitted or a NULL literal leaves its attribute fragment out —
/// <c>SIZE=""</c> would itself be an invalid HTML number attribute. The name is always rendered.
/// </para>
/// <para>
/// The attributes argument is appended as a bare fragment after a space, before the closing <c>&gt;</c>.
/// </para>
/// </remarks>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraHtfFormTextFunctionCallReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    private const string Package = "HTF";
    private const string Member = "FORMTEXT";

    /// <summary>Formal parameter names in their fixed positional order.</summary>
    private static readonly string[] FormalParameters =
        { "cname", "csize", "cmaxlength", "cvalue", "cattributes" };

    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override object SelectionKey => Member;

    [ImportingConstructor]
    public OraHtfFormTextFunctionCallReplacer(
        [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
    {
        OraBuiltInPackageUtils = oraBuiltInPackageUtils;
    }

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        // Only calls written as an owner-qualified FORMTEXT member are candidates; a bare FORMTEXT
        // call is left alone.
        if (node.Name is not SqlMemberAccessExpr memberAccess ||
            !memberAccess.Member.GetName().Equals(Member, StringComparison.OrdinalIgnoreCase))
            return false;

        var owner = memberAccess.GetOwnerName(NameFormat.Default);
        var builtInPackageName = OraBuiltInPackageUtils.GetBuiltInPackageName(owner);
        // The name argument is required: a call without it is not claimed, so NewNode never sees a
        // missing name in practice.
        return builtInPackageName.Equals(Package, StringComparison.OrdinalIgnoreCase)
               && OraBuiltInPackageUtils.IsBuiltInPkg(builtInPackageName, ctx)
               && ResolveArgument(node, 0) is not null;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var cname = ResolveArgument(node, 0);
        // Defensive repeat of the applicability check; returning the node unchanged leaves the
        // call untranslated.
        if (cname is null) return node;

        var csize = ResolveArgument(node, 1);
        var cmaxlength = ResolveArgument(node, 2);
        var cvalue = ResolveArgument(node, 3);
        var cattributes = ResolveArgument(node, 4);

        // Parts are concatenated left to right, so their order is exactly the order of the
        // rendered tag text.
        var parts = new List<SqlExpr>();
        var literal = new StringBuilder();

        // Consecutive literal text is accumulated into one literal part; each argument
        // closes the run and contributes a wrapped expression part.
        void FlushLiteral()
        {
            // Skipping an empty run keeps two arguments in a row from producing an empty literal
            // between them.
            if (literal.Length > 0)
            {
                parts.Add(Sql.LiteralExpr(literal.ToString()));
                literal.Clear();
            }
        }
        void AppendExpr(SqlExpr expr)
        {
            FlushLiteral();
            parts.Add(WrapForConcatenation(expr));
        }

        // The name is rendered even when it is a NULL literal; WrapForConcatenation turns that
        // into an empty string, giving name="".
        literal.Append("<input type=\"text\" name=\"");
        AppendExpr(cname);
        literal.Append('"');
        // Attributes follow the fixed HTML order size, maxlength, value, attributes, whatever
        // order the caller passed them in.
        if (IsSuppliedNonNull(csize))
        {
            literal.Append(" size=\"");
            AppendExpr(csize);
            literal.Append('"');
        }
        if (IsSuppliedNonNull(cmaxlength))
        {
            literal.Append(" maxlength=\"");
            AppendExpr(cmaxlength);
            literal.Append('"');
        }
        if (IsSuppliedNonNull(cvalue))
        {
            literal.Append(" value=\"");
            AppendExpr(cvalue);
            literal.Append('"');
        }
        if (IsSuppliedNonNull(cattributes))
        {
            // Attributes get no quotes of their own, so the argument must already hold complete
            // attribute text such as a class and id pair.
            literal.Append(' ');
            AppendExpr(cattributes);
        }
        literal.Append('>');
        // The closing '>' always ends a literal run, so this final flush always adds a part and
        // the list is never empty for Aggregate.
        FlushLiteral();

        // Example: FORMTEXT('n', 10) folds to '<input type="text" name="' || 'n' || '" size="' ||
        // 10 || '">'.
        return parts.Aggregate((left, right) => Sql.Concatenation(left, right));
    }

    /// <summary>
    /// Resolves the argument bound to the formal at <paramref name="index"/>: a named argument
    /// matching the formal name (case-insensitively) takes precedence; otherwise the positional
    /// argument at that index is used; otherwise (omitted) <c>null</c>.
    /// </summary>
    private static SqlExpr? ResolveArgument(SqlFunctionExpr node, int index)
    {
        var arguments = node.ArgumentList.Arguments;
        // Index must be 0 to 4; any other value throws from the array access.
        var formal = FormalParameters[index];

        // A named argument binds by name, wherever it appears in the list (position-insensitive).
        foreach (var argument in arguments)
            if (argument is SqlNamedArgument named &&
                named.ParameterName.GetName().Equals(formal, StringComparison.OrdinalIgnoreCase))
                return named.Expr;

        // Otherwise fall back to positional access; a named argument sitting at this index is not
        // used positionally.
        var positional = FunctionArgumentUtils.GetArgumentAt(arguments, index);
        // This rule covers a named argument at this position whose name did not match this formal;
        // it already failed the name loop above.
        return positional is SqlNamedArgument ? null : positional?.GetExpr();
    }

    /// <summary>True when the argument was supplied and is not a NULL literal.</summary>
    private static bool IsSuppliedNonNull(SqlExpr? expr) =>
        expr is not null && (expr as SqlLiteralExpr)?.Literal.Kind != LiteralKind.NULL;

    /// <summary>
    /// Prepares an argument for the concatenation: a NULL literal becomes an empty literal, other
    /// literals and concatenations are returned as is; every other operand is cast to a string and
    /// wrapped in <c>NVL</c> with an empty literal.
    /// </summary>
    private static SqlExpr WrapForConcatenation(SqlExpr expr) => expr switch
    {
        SqlLiteralExpr literal => literal.Literal.Kind == LiteralKind.NULL
            ? Sql.LiteralExpr(string.Empty)
            : expr,
        SqlConcatenation => expr,
        _ => Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("NVL")), Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.ExplicitCast(expr, Sf.StringType())),
            Sql.Argument(Sql.LiteralExpr(string.Empty)),
        })),
    };
}
