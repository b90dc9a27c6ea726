using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Fixes the value contract of every store into and every read of a package-owned
/// variable or record member, and proves the storage-width obligations across the
/// whole package. It reads the final selected AST through the declaration analyzer's
/// table and the hoisting facts; nothing in the AST is annotated.
/// </summary>
public sealed class OraPackageTypeUseGrammar
{
    private const string ToChar = "TO_CHAR";
    private const string Nvl = "NVL";
    private const string Length = "LENGTH";
    private const string Chr = "CHR";
    private const string Count = "COUNT";
    private const int MaxLiteralDivisor = 1000;
    private const int MinChrCodePoint = 1;
    private const int MaxChrCodePoint = 127;

    private static readonly HashSet<string> AdmittedFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        ToChar, Nvl, Length, Chr,
    };

    private static readonly HashSet<string> NumericTypeNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "NUMBER", "NUMERIC", "DEC", "DECIMAL", "INTEGER", "INT", "SMALLINT",
        "PLS_INTEGER", "BINARY_INTEGER",
    };

    private static readonly HashSet<string> TextTypeNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "VARCHAR2", "VARCHAR",
    };

    /// <summary>
    /// The structural parent of every node of the selected AST, present only when the
    /// package has a duplicated node.
    /// </summary>
    private readonly Dictionary<Compound, Compound>? parents;

    /// <summary>
    /// The scoped variable table of the package text type under analysis.
    /// </summary>
    private readonly OraPackageTypeVariableTable variables;

    /// <summary>
    /// The exact storage domain of the variable and of every record member.
    /// </summary>
    private readonly OraPackageTypeHoistFacts facts;

    /// <summary>
    /// The last segment of the package type.
    /// </summary>
    private readonly string? typeName;

    /// <summary>
    /// The value kind of every parameter of a unit returning the type.
    /// </summary>
    private readonly Dictionary<string, OraPackageTypeValueKind> parameterKinds;

    /// <summary>
    /// Initializes an instance of the <see cref="OraPackageTypeUseGrammar"/> for the
    /// package type after its declaration analysis has run.
    /// </summary>
    /// <param name="parents">The structural parents of the selected AST.</param>
    /// <param name="variables">The scoped variable table.</param>
    /// <param name="facts">The exact storage domains.</param>
    /// <param name="typeName">The last segment of the package type.</param>
    /// <param name="parameterKinds">The value kind of each function parameter.</param>
    public OraPackageTypeUseGrammar(
        Dictionary<Compound, Compound>? parents,
        OraPackageTypeVariableTable variables,
        OraPackageTypeHoistFacts facts,
        string? typeName,
        Dictionary<string, OraPackageTypeValueKind> parameterKinds)
    {
        this.parents = parents;
        this.variables = variables;
        this.facts = facts;
        this.typeName = typeName;
        this.parameterKinds = parameterKinds;
    }

    /// <summary>
    /// Classifies a declared type name.
    /// </summary>
    /// <param name="declaredTypeName">The syntactic type name.</param>
    /// <returns>The value kind it names, or <c>Unestablished</c>.</returns>
    public static OraPackageTypeValueKind ClassifyDeclaredTypeKind(string? declaredTypeName)
    {
        if (string.IsNullOrEmpty(declaredTypeName))
        {
            return OraPackageTypeValueKind.Unestablished;
        }

        if (NumericTypeNames.Contains(declaredTypeName))
        {
            return OraPackageTypeValueKind.Numeric;
        }

        if (!TextTypeNames.Contains(declaredTypeName))
        {
            return OraPackageTypeValueKind.Unestablished;
        }

        return OraPackageTypeValueKind.Text;
    }

    /// <summary>
    /// Determines whether a returned expression is a text value that is not provably
    /// non-empty, so the empty-string mapping must guard it.
    /// </summary>
    /// <param name="returned">The returned expression.</param>
    /// <returns>True when the empty-string mapping owns it.</returns>
    public bool NeedsEmptyStringMapping(SqlExpr returned)
    {
        // Only a text value whose emptiness cannot be ruled out needs the mapping; a non-text or
        // unclassifiable value never does.
        return TryGetValueKind(returned, isRead: true, out OraPackageTypeValueKind kind)
               && kind == OraPackageTypeValueKind.Text
               && !IsProvablyNonEmpty(returned);
    }

    /// <summary>
    /// Reads the storage domain a variable read owns, if it is one.
    /// </summary>
    /// <param name="value">The read expression.</param>
    /// <param name="domain">The domain on success.</param>
    /// <returns>True when the read owns a domain.</returns>
    public bool TryGetMemberSlotReadDomain(SqlExpr value, out OraPackageTypeDomain domain)
    {
        return IsMemberSlotRead(value, out domain);
    }

    /// <summary>
    /// Determines whether a node is strictly inside an assignment target.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <returns>True when it is an assignment target or beneath one.</returns>
    public bool IsUnderAssignmentTarget(Compound node)
    {
        Compound current = node;
        // Parents are assumed present here; walking stops at the root, where no parent entry
        // exists.
        while (this.parents!.TryGetValue(current, out Compound? parent))
        {
            if (parent is OraPlExpressionTarget)
            {
                return true;
            }

            current = parent;
        }

        return false;
    }

    /// <summary>
    /// Tests whether a use of the package text type is one whose value meaning the
    /// analysis fixes. A use whose meaning it cannot fix returns false.
    /// </summary>
    /// <param name="use">The expression naming the type.</param>
    /// <returns>True when the use is admitted.</returns>
    public bool IsAdmittedUse(Compound use)
    {
        Compound? statement = this.EnclosingStatement(use);
        bool admitted = statement switch
        {
            OraPlAssignmentStatement assignment => this.IsAdmittedAssignment(assignment),
            SqlReturnStatement returnStatement => this.IsAdmittedReturn(returnStatement),
            SqlLocalVariableDeclare declaration => this.IsAdmittedDeclaration(declaration),
            OraPlCollectionMethodOptionalParam collectionParam =>
                !OraPackageTypeHoistAnalyzer.IsUnsupportedCollectionMethod(collectionParam),
            OraPlCollectionMethodCall collectionCall =>
                !OraPackageTypeHoistAnalyzer.IsUnsupportedCollectionMethod(collectionCall),
            _ => false,
        };

        return admitted;
    }

    /// <summary>
    /// Climbs to the statement whose value contract a use participates in, across any
    /// expression structure, or null when none encloses it.
    /// </summary>
    /// <param name="use">The classified node.</param>
    /// <returns>The enclosing statement, or null.</returns>
    private Compound? EnclosingStatement(Compound use)
    {
        Compound current = use;
        while (true)
        {
            // The checked kinds must match the cases in IsAdmittedUse, since a statement returned
            // here but not matched there is treated as unadmitted.
            bool isStatement = current is OraPlAssignmentStatement
                               or SqlReturnStatement
                               or SqlLocalVariableDeclare
                               or OraPlCollectionMethodOptionalParam
                               or OraPlCollectionMethodCall;
            if (isStatement)
            {
                return current;
            }

            // A non-PL statement: the cursor FETCH INTO list and other containers,
            // whose construction by the generic recursion stores no value into the var.
            if (current is SqlStat || current is ISqlDml)
            {
                return current;
            }

            // A node with no recorded parent ends the climb with null, which IsAdmittedUse treats
            // as unadmitted.
            if (!this.parents!.TryGetValue(current, out Compound? parent))
            {
                return null;
            }

            current = parent;
        }
    }

    private bool IsAdmittedAssignment(OraPlAssignmentStatement assignment)
    {
        if (assignment.AssigmentTarget is not OraPlExpressionTarget { Expr: { } targetValue })
        {
            return false;
        }

        // The storing side of a record member is the element read on its left spine.
        if (IsMemberSlotRead(targetValue, out OraPackageTypeDomain slot))
        {
            return IsAdmittedStoreValue(assignment.Expression, slot);
        }

        // A whole-value rebind of the variable or member is whole only when it
        // constructs the declared collection type.
        if (targetValue is SqlSingleNameExpr or SqlHostParameterName
            && this.NamesMemberVariable(targetValue))
        {
            return this.IsAdmittedWholeValue(assignment.Expression);
        }

        // A store through a local of a function returning the text type keeps its
        // meaning only into a slot that holds at least as much: Oracle converts on
        // assignment, so an unfenced wider store is proven lossy, a narrower one fits.
        return this.IsWideEnoughLocalStore(targetValue, assignment.Expression);
    }

    private bool IsAdmittedReturn(SqlReturnStatement returnStatement)
    {
        if (returnStatement.ReturnValue.HasValue && returnStatement.ReturnValue.Value is SqlExpr returned)
        {
            // A return that reads a member slot directly is refused, since the returned value
            // keeps the member's declared type without conversion.
            if (IsMemberSlotRead(returned, out _))
            {
                // Oracle returns the declared member type: no conversion.
                return false;
            }

            return TryGetValueKind(returned, isRead: true, out _);
        }

        return false;
    }

    private bool IsAdmittedDeclaration(SqlLocalVariableDeclare declaration)
    {
        // The declaration is only admitted when it declares the member variable; an absent
        // initializer leaves an empty value and is admitted.
        if (!declaration.VariablesNames.Names.Any(name => this.variables.NamesMemberVariable(name.GetName())))
        {
            return false;
        }

        SqlExpr? initial = InitialValue(declaration);
        return initial is null || this.IsAdmittedWholeValue(initial);
    }

    /// <summary>
    /// Tests a whole-collection value: a constructor of the declared collection type
    /// binding its scalar element rows.
    /// </summary>
    private bool IsAdmittedWholeValue(SqlExpr value)
    {
        if (value is not SqlFunctionExpr call || !this.NamesConstructor(call))
        {
            return false;
        }

        List<SqlExpr> arguments = call.ArgumentList.Arguments.Select(ArgumentValue).ToList();
        // A constructor with no arguments builds an empty collection and so stores no element
        // value to check.
        if (arguments.Count == 0)
        {
            return true;
        }

        // Every argument must fit the element domain; if the facts hold no element domain the
        // constructor is refused even with arguments.
        return this.facts.TryGetElementDomain(out OraPackageTypeDomain element)
               && arguments.All(argument => this.IsAdmittedStoreValue(argument, element));
    }

    /// <summary>
    /// Tests an expression stored into a member slot: its kind must fit the slot, so
    /// Oracle's assignment conversion is provably lossless and width-safe.
    /// </summary>
    /// <param name="value">The stored expression.</param>
    /// <param name="slot">The target slot.</param>
    /// <returns>True when the store is admitted.</returns>
    private bool IsAdmittedStoreValue(SqlExpr value, OraPackageTypeDomain slot)
    {
        return this.TryGetValueKind(value, isRead: false, out OraPackageTypeValueKind kind)
               && FitsSlot(kind, slot);
    }

    /// <summary>
    /// Tests whether a value kind is admissible for a storage domain.
    /// </summary>
    /// <param name="kind">The provable kind.</param>
    /// <param name="slot">The storage domain.</param>
    /// <returns>True when the store is proven lossless and width-safe.</returns>
    public static bool FitsSlot(OraPackageTypeValueKind kind, OraPackageTypeDomain slot)
    {
        return kind switch
        {
            OraPackageTypeValueKind.Null => true,
            OraPackageTypeValueKind.Text => slot.IsTextual,
            OraPackageTypeValueKind.Numeric => !slot.IsTextual,
            _ => false,
        };
    }

    private bool TryGetValueKind(SqlExpr value, bool isRead, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        switch (value)
        {
            case SqlLiteralExpr:
                kind = ClassifyLiteralKind(value);
                return kind != OraPackageTypeValueKind.Unestablished;

            case SqlParenthesizedExpr parenthesized:
                return this.TryGetParenthesizedKind(parenthesized, isRead, out kind);

            case SqlConcatenation concatenation:
                return this.TryGetConcatenationKind(concatenation, isRead, out kind);

            // Sign and arithmetic are classified only for stores; on a read they fall through to
            // the default and the expression is unadmitted.
            case SqlNegate negate when !isRead && IsNumericOperand(negate.Expr):
                kind = OraPackageTypeValueKind.Numeric;
                return true;

            case SqlPositive positive when !isRead && IsNumericOperand(positive.Expr):
                kind = OraPackageTypeValueKind.Numeric;
                return true;

            case SqlCalculationOperation arithmetic when !isRead && IsAdmittedArithmetic(arithmetic):
                kind = OraPackageTypeValueKind.Numeric;
                return true;

            case SqlFunctionExpr call:
                return this.TryGetCallKind(call, isRead, out kind);

            case SqlSingleNameExpr or SqlHostParameterName:
                return this.TryGetParameterKind(value, out kind);

            case SqlMemberAccessExpr:
                return this.TryGetSlotReadKind(value, out kind);

            default:
                return false;
        }
    }

    private bool TryGetParenthesizedKind(SqlParenthesizedExpr parenthesized, bool isRead, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        foreach (SqlExpr argument in parenthesized.GetArguments())
        {
            if (!this.TryGetValueKind(argument, isRead, out OraPackageTypeValueKind argumentKind)
                || !TryWiden(kind, argumentKind, out kind))
            {
                return false;
            }
        }

        // An empty parenthesized list leaves the kind Unestablished, which counts as failure.
        return kind != OraPackageTypeValueKind.Unestablished;
    }

    private bool TryGetConcatenationKind(SqlConcatenation concatenation, bool isRead, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        foreach (SqlExpr operand in Operands(concatenation))
        {
            if (!this.TryGetValueKind(operand, isRead, out OraPackageTypeValueKind operandKind))
            {
                return false;
            }

            // Only a member slot read may contribute a numeric operand to the
            // concatenation; any other numeric operand is not admitted.
            if (operandKind == OraPackageTypeValueKind.Numeric
                && !IsMemberSlotRead(operand, out _))
            {
                return false;
            }
        }

        kind = OraPackageTypeValueKind.Text;
        return true;
    }

    private bool TryGetCallKind(SqlFunctionExpr call, bool isRead, out OraPackageTypeValueKind kind)
    {
        // A slot read through a call form is tried first so an element read is not mistaken for a
        // scalar function of the same name.
        if (TryGetSlotReadKind(call, out kind))
        {
            return true;
        }

        return this.TryGetScalarCallKind(call, isRead, out kind);
    }

    private bool TryGetScalarCallKind(SqlFunctionExpr call, bool isRead, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        if (call.Name is not ISqlName name)
        {
            return false;
        }

        string functionName = name.GetName();
        if (!AdmittedFunctions.Contains(functionName))
        {
            return false;
        }

        List<SqlExpr> arguments = call.ArgumentList.Arguments.Select(ArgumentValue).ToList();
        // The name was matched case-insensitively, so it is upper-cased to compare against the
        // upper-case constants in the switch.
        switch (functionName.ToUpperInvariant())
        {
            case ToChar:
                if (arguments.Count != 1 || !IsIntegralOrTextualValue(arguments[0]))
                {
                    return false;
                }

                kind = OraPackageTypeValueKind.Text;
                return true;

            case Length:
                if (arguments.Count != 1 || !this.IsMemberSlotRead(arguments[0], out _))
                {
                    return false;
                }

                kind = OraPackageTypeValueKind.Numeric;
                return true;

            case Nvl:
                return this.TryGetNvlKind(arguments, isRead, out kind);

            case Chr:
                if (arguments.Count != 1 || !IsCodePointLiteralInAsciiRange(arguments[0]))
                {
                    return false;
                }

                kind = OraPackageTypeValueKind.Text;
                return true;

            default:
                return false;
        }
    }

    private bool TryGetNvlKind(List<SqlExpr> arguments, bool isRead, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        // The default must be a literal so its kind is fixed by syntax alone; any other expression
        // makes the NVL unadmitted.
        if (arguments.Count != 2 || arguments[1] is not SqlLiteralExpr)
        {
            return false;
        }

        bool establishes = this.TryGetSlotReadKind(arguments[0], out OraPackageTypeValueKind first)
                           || this.IsAdmittedToCharOfSlot(arguments[0]);
        if (!establishes)
        {
            return false;
        }

        // A first argument admitted only as TO_CHAR of a slot has no slot kind, and TO_CHAR yields
        // text, so Text stands in for it before widening with the default.
        if (first == OraPackageTypeValueKind.Unestablished)
        {
            first = OraPackageTypeValueKind.Text;
        }

        return this.TryGetValueKind(arguments[1], isRead, out OraPackageTypeValueKind second)
               && TryWiden(first, second, out kind);
    }

    /// <summary>
    /// Tests TO_CHAR of a member variable as NVL's admitted first argument: a use of
    /// the type, its own item of the closed catalog.
    /// </summary>
    private bool IsAdmittedToCharOfSlot(SqlExpr value)
    {
        if (value is SqlFunctionExpr call
            && call.Name is ISqlName name
            && string.Equals(name.GetName(), ToChar, StringComparison.OrdinalIgnoreCase)
            && call.ArgumentList.Arguments.Count == 1)
        {
            return IsIntegralOrTextualValue(ArgumentValue(call.ArgumentList.Arguments[0]));
        }

        return false;
    }

    /// <summary>
    /// Tests the arguments the generated TO_VARCHAR carries across unchanged: a member
    /// slot read, the LENGTH of one, or the COUNT of the member collection.
    /// </summary>
    private bool IsIntegralOrTextualValue(SqlExpr value)
    {
        if (this.IsMemberSlotRead(value, out _))
        {
            // Any member slot read: textual slots convert to VARCHAR2 losslessly and
            // numeric slots widen to NUMBER.
            return true;
        }

        // COLL.COUNT reads as its count; the generated TO_VARCHAR of it is also valid.
        if (value is not SqlFunctionExpr { Name: ISqlName countName } textCall)
        {
            return this.IsCollectionCount(value);
        }

        return string.Equals(countName.GetName(), Length, StringComparison.OrdinalIgnoreCase)
               && textCall.ArgumentList.Arguments.Count == 1
               && this.IsMemberSlotRead(ArgumentValue(textCall.ArgumentList.Arguments[0]), out _);
    }

    private bool IsCollectionCount(SqlExpr value)
    {
        // The member name is cast to SqlName directly, so the member of any access reaching here
        // is expected to be a simple name.
        return value is SqlMemberAccessExpr access
               && this.NamesMemberVariable(access.Owner)
               && string.Equals(((SqlName)access.Member).GetName(), Count, StringComparison.OrdinalIgnoreCase);
    }

    private bool IsAdmittedArithmetic(SqlCalculationOperation arithmetic)
    {
        if (!IsNumericOperand(arithmetic.Left) || !IsNumericOperand(arithmetic.Right))
        {
            return false;
        }

        if (arithmetic.Operator.Kind == Miberia.AnsiSql.AST.Operator.Divide)
        {
            // Both operands are certainly NUMBER. NUMBER division carries its
            // remainder; a dividend that is not certainly integral assigns it, and
            // that result is not admitted.
            return IsIntegralArithmetic(arithmetic.Left) && IsSmallIntegerLiteral(arithmetic.Right);
        }

        return arithmetic.Operator.Kind is Miberia.AnsiSql.AST.Operator.Plus or Miberia.AnsiSql.AST.Operator.Minus or Miberia.AnsiSql.AST.Operator.Multiply;
    }

    /// <summary>
    /// Determines whether an operand is provably a NUMBER value and not NULLIF's
    /// VARCHAR rendering of undeclared NUMBER arithmetic.
    /// </summary>
    /// <param name="operand">The operand.</param>
    /// <returns>True when it is certainly NUMBER.</returns>
    private bool IsNumericOperand(SqlExpr operand)
    {
        // NULL counts as numeric here since it can take part in NUMBER arithmetic without changing
        // its kind.
        return this.TryGetValueKind(operand, isRead: false, out OraPackageTypeValueKind kind)
               && (kind == OraPackageTypeValueKind.Null || kind == OraPackageTypeValueKind.Numeric);
    }

    /// <summary>
    /// Determines whether an arithmetic operand denotes an integral value, so the
    /// quotient the target rounds away is zero.
    /// </summary>
    /// <param name="value">The operand.</param>
    /// <returns>True when the operand is an integral number.</returns>
    private bool IsIntegralArithmetic(SqlExpr value)
    {
        switch (value)
        {
            case SqlParenthesizedExpr parenthesized:
                return parenthesized.GetArguments().All(IsIntegralArithmetic);

            case SqlNegate negate:
                return IsIntegralArithmetic(negate.Expr);

            case SqlPositive positive:
                return IsIntegralArithmetic(positive.Expr);

            case SqlCalculationOperation inner:
                // Division is left out here so a nested quotient is never treated as integral.
                return inner.Operator.Kind is Miberia.AnsiSql.AST.Operator.Plus or Miberia.AnsiSql.AST.Operator.Minus or Miberia.AnsiSql.AST.Operator.Multiply
                       && IsIntegralArithmetic(inner.Left) && IsIntegralArithmetic(inner.Right);

            case SqlLiteralExpr:
                return IsIntegerLiteral(value);

            default:
                // An integral NUMBER slot; a text slot holds no integral NUMBER value.
                return this.IsMemberSlotRead(value, out OraPackageTypeDomain domain) && !domain.IsTextual;
        }
    }

    private bool IsWideEnoughLocalStore(SqlExpr target, SqlExpr value)
    {
        // Member variables are handled as whole-value rebinds and never reach here; only plain
        // local names qualify.
        if (target is not (SqlSingleNameExpr or SqlHostParameterName)
            || this.NamesMemberVariable(target))
        {
            return false;
        }

        if (!IsMemberSlotRead(value, out OraPackageTypeDomain source))
        {
            return false;
        }

        string? targetVariableName = VariableName(target);
        // A NOT NULL local is refused since a null slot value stored into it would fail; the kinds
        // must match and the local must be at least as wide as the slot, so a VARCHAR2(20) slot
        // into a VARCHAR2(30) local passes and into a VARCHAR2(10) local does not.
        if (targetVariableName is null
            || !this.variables.TryGetVisibleDeclaredDomain(target, targetVariableName, out OraPackageTypeDomain targetDomain)
            || targetDomain.NotNull
            || targetDomain.Kind != source.Kind
            || targetDomain.Width < source.Width)
        {
            return false;
        }

        return true;
    }

    private bool TryGetSlotReadKind(SqlExpr value, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        if (!this.IsMemberSlotRead(value, out OraPackageTypeDomain domain))
        {
            return false;
        }

        kind = domain.IsTextual
            ? OraPackageTypeValueKind.Text
            : OraPackageTypeValueKind.Numeric;
        return true;
    }

    /// <summary>
    /// Decides whether an expression is used as the value a record member holds. On
    /// true the domain is the storage domain the value is converted to.
    /// </summary>
    /// <param name="value">The read expression.</param>
    /// <param name="domain">The storage domain on success.</param>
    /// <returns>True when the expression is a member slot read.</returns>
    private bool IsMemberSlotRead(SqlExpr value, out OraPackageTypeDomain domain)
    {
        // The placeholder domain is Unsupported with zero widths, so a caller that ignores a false
        // result never sees a real storage domain.
        domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);
        if (value is null)
        {
            return false;
        }

        // The element-field form is tested before the plain member access so a field read through
        // an element call resolves to its field's domain rather than falling to the other
        // branches.
        if (OraCollectionHelper.TryGetElementRecordFieldOwner(value, out SqlFunctionExpr? element, out string? field)
            && element is not null
            && this.OwnsMemberSlot(value, element.Name))
        {
            return this.facts.TryGetAttributeDomain(field!, out domain);
        }

        if (value is SqlMemberAccessExpr access && this.OwnsMemberSlot(value, access.Owner))
        {
            return this.facts.TryGetAttributeDomain(access.Member.GetName(), out domain);
        }

        // A single-argument call on the member variable reads one element and takes the element
        // domain.
        return value is SqlFunctionExpr call
               && this.OwnsMemberSlot(value, call.Name)
               && call.ArgumentList.Arguments.Count == 1
               && this.facts.TryGetElementDomain(out domain);
    }

    private bool TryGetParameterKind(SqlExpr value, out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        // A name declared in the variable table shadows a parameter of the same name, so it is
        // never read as a parameter.
        if (VariableName(value) is not { } name || this.variables.IsDeclaredName(name))
        {
            return false;
        }

        return this.parameterKinds.TryGetValue(name, out kind)
               && kind != OraPackageTypeValueKind.Unestablished;
    }

    /// <summary>
    /// Tests that a function call names the package text type constructor rather than
    /// a shadowing item of the name space.
    /// </summary>
    private bool NamesConstructor(SqlFunctionExpr call)
    {
        return call.Name is ISqlName name
               && OraPackageTypeIdentifier.SameLastSegment(name.GetName(), this.typeName!);
    }

    /// <summary>
    /// Tests that a use site names the member variable of the collection type.
    /// </summary>
    private bool NamesMemberVariable(SqlExpr? owner)
    {
        return this.variables.NamesMemberVariable(VariableName(owner));
    }

    /// <summary>
    /// Determines whether a use site's name resolves to the package member variable.
    /// </summary>
    /// <param name="use">The use site.</param>
    /// <param name="owner">The naming expression.</param>
    /// <returns>True when the member variable owns the slot.</returns>
    private bool OwnsMemberSlot(Compound use, SqlExpr owner)
    {
        return this.variables.ResolveOwner(use, VariableName(owner)) == OraPackageTypeStoreOwner.Member;
    }

    /// <summary>
    /// Widens two value kinds to their common kind, or fails.
    /// </summary>
    private static bool TryWiden(OraPackageTypeValueKind left, OraPackageTypeValueKind right, out OraPackageTypeValueKind widened)
    {
        widened = OraPackageTypeValueKind.Unestablished;
        // Unestablished on the left is the fold's starting state, so the first operand's kind is
        // taken as is; equal kinds widen to themselves.
        if (left == OraPackageTypeValueKind.Unestablished || left == right)
        {
            widened = right;
            return right != OraPackageTypeValueKind.Unestablished;
        }

        if (right == OraPackageTypeValueKind.Unestablished)
        {
            return false;
        }

        // Null absorbs into the other kind, so NULL with Text widens to Text; Text with Numeric
        // has no common kind and fails.
        if (right == OraPackageTypeValueKind.Null)
        {
            widened = left;
            return true;
        }

        if (left == OraPackageTypeValueKind.Null)
        {
            widened = right;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether a text value is syntactically non-empty, so the
    /// empty-to-single-space fence is provably inert.
    /// </summary>
    /// <param name="value">The text expression.</param>
    /// <returns>True when it is provably non-empty.</returns>
    private static bool IsProvablyNonEmpty(SqlExpr value)
    {
        switch (value)
        {
            case SqlParenthesizedExpr parenthesized:
                // Any provably non-empty piece suffices, since concatenating it with anything,
                // even empty or NULL, still yields a non-empty text.
                return parenthesized.GetArguments().Any(IsProvablyNonEmpty);

            case SqlConcatenation concatenation:
                return Operands(concatenation).Any(IsProvablyNonEmpty);

            // NVL is non-empty when its default is, as only the default can appear when the first
            // argument is NULL, while a non-null first argument is taken as is.
            case SqlFunctionExpr { Name: ISqlName name } call
                when string.Equals(name.GetName(), Nvl, StringComparison.OrdinalIgnoreCase)
                     && call.ArgumentList.Arguments.Count == 2:
                return IsProvablyNonEmpty(ArgumentValue(call.ArgumentList.Arguments[1]));

            default:
                return IsNonEmptyStringLiteral(value);
        }
    }

    /// <summary>
    /// Classifies a literal expression.
    /// </summary>
    /// <param name="value">The expression.</param>
    /// <returns>Its value kind, or <c>Unestablished</c>.</returns>
    public static OraPackageTypeValueKind ClassifyLiteralKind(SqlExpr value)
    {
        if (value is not SqlLiteralExpr literal)
        {
            return OraPackageTypeValueKind.Unestablished;
        }

        return literal.Literal.Kind switch
        {
            LiteralKind.NULL => OraPackageTypeValueKind.Null,
            LiteralKind.STRING or LiteralKind.NATIONAL_STRING or LiteralKind.NlString => OraPackageTypeValueKind.Text,
            LiteralKind.INTEGER or LiteralKind.DECIMAL or LiteralKind.FLOAT => OraPackageTypeValueKind.Numeric,
            _ => OraPackageTypeValueKind.Unestablished,
        };
    }

    private static string? VariableName(SqlExpr? expr)
    {
        // A host parameter is unwrapped to its identifier, so :X and X yield the same name; any
        // other shape yields null.
        SqlExpr current = expr!;
        if (current is SqlHostParameterName hostParameter)
        {
            current = hostParameter.Identifier;
        }

        return current is SqlSingleNameExpr name ? name.GetName() : null;
    }

    private static SqlExpr? ArgumentValue(SqlArgumentBase argument)
    {
        return argument.ToRegularArgument()?.Expr;
    }

    private static IEnumerable<SqlExpr> Operands(SqlConcatenation concatenation)
    {
        SqlExpr[] operands = [concatenation.Left, concatenation.Right];
        foreach (SqlExpr operand in operands)
        {
            if (operand is SqlConcatenation nested)
            {
                foreach (SqlExpr nestedOperand in Operands(nested))
                {
                    yield return nestedOperand;
                }
            }
            else
            {
                yield return operand;
            }
        }
    }

    private static bool IsNonEmptyStringLiteral(SqlExpr value)
    {
        if (value is not SqlLiteralExpr { Literal.Kind: LiteralKind.STRING or LiteralKind.NATIONAL_STRING or LiteralKind.NlString } literal)
        {
            return false;
        }

        string? text = literal.Literal.Text;
        // A literal's text includes its quotes, so a length above 2 with quotes at both ends means
        // at least one character between them; the text '' has length 2 and is rejected.
        return text is { Length: > 2 } && text[0] == '\'' && text[^1] == '\'';
    }

    private static bool IsIntegerLiteral(SqlExpr value)
    {
        // A value equal to its own truncation is integral, so 7 and 7.0 qualify while 7.5 does
        // not.
        return TryReadNumericLiteral(value, out decimal number)
               && number == decimal.Truncate(number);
    }

    private static bool IsSmallIntegerLiteral(SqlExpr value)
    {
        // Zero is excluded so the admitted division never divides by zero; the bound keeps the
        // divisor within MaxLiteralDivisor either side of zero.
        return IsIntegerLiteral(value)
               && TryReadNumericLiteral(value, out decimal number)
               && number != decimal.Zero
               && Math.Abs(number) <= MaxLiteralDivisor;
    }

    private static bool IsCodePointLiteralInAsciiRange(SqlExpr value)
    {
        // CHR is admitted only for integer literals from 1 to 127, so 65 passes while 0, 128 or
        // 65.0 as a non-integral value do not.
        return IsIntegerLiteral(value)
               && TryReadNumericLiteral(value, out decimal number)
               && number >= MinChrCodePoint
               && number <= MaxChrCodePoint;
    }

    private static bool TryReadNumericLiteral(SqlExpr value, out decimal number)
    {
        number = default;
        if (value is not SqlLiteralExpr literal
            || literal.Literal.Kind is not LiteralKind.INTEGER and not LiteralKind.DECIMAL and not LiteralKind.FLOAT)
        {
            return false;
        }

        // The sign of a signed literal sits outside its text, so it is prefixed here; without it
        // -5 would read as 5 and pass range checks meant for positive values.
        bool negative = value is SqlSignedNumericLiteral { Sign: { Value: SqlMinusOperator } };
        string text = literal.Literal.Text ?? string.Empty;
        if (negative)
        {
            text = "-" + text;
        }

        // Invariant culture keeps the decimal separator a period whatever the host locale, so 2.5
        // never parses as 25 or fails.
        return decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number);
    }

    private static SqlExpr? InitialValue(SqlLocalVariableDeclare declaration)
    {
        return declaration.AssignExpression.HasValue
               && declaration.AssignExpression.Value.Value is SqlExpr value
            ? value
            : null;
    }
}
