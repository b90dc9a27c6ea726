using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Per-procedure index of local variables that are declared exactly once, keyed by their normalised name, so <c>REGEXP_SUBSTR_GPL</c> can resolve a variable pattern or source to its
/// declared default. Built once per procedure and cached.
/// </summary>
public static class TdRegexpPatternVariableIndex
{
    /// <summary>
    /// ConditionalWeakTable keys on the procedure node by reference, so a cached index is dropped
    /// together with its tree and never outlives it; the Lazy ensures the walk runs at most once
    /// per procedure.
    /// </summary>
    private static readonly ConditionalWeakTable<SqlCreateProcedure, Lazy<Dictionary<ISymbolKey, string>>> DefaultsByProcedure = new();

    /// <summary>
    /// Tries to resolve a constant default string for a procedure-local variable reference. Returns the declared default literal text when the procedure declares the variable once
    /// and the variable is not referenced elsewhere outside function or VALUES arguments; otherwise returns false.
    /// </summary>
    public static bool TryGetConstantDefault(SqlCreateProcedure procedure, string name, out string defaultLiteral)
    {
        // The out value is set before any early return, so a false result always leaves it as the
        // empty string rather than unassigned.
        defaultLiteral = string.Empty;

        ISymbolKey key = CreateKey(name);
        if (key == null)
        {
            return false;
        }

        // The lookup is keyed by the normalised symbol key, so differently written spellings of
        // one variable name resolve to the same entry.
        if (!DefaultsByProcedure.GetValue(procedure, owner => new Lazy<Dictionary<ISymbolKey, string>>(() => CollectConstantDefaults(owner))).Value.TryGetValue(key, out string value))
        {
            return false;
        }

        defaultLiteral = value;
        return true;
    }

    private static Dictionary<ISymbolKey, string> CollectConstantDefaults(SqlCreateProcedure procedure)
    {
        var declarationCounts = new Dictionary<ISymbolKey, int>();
        var defaults = new Dictionary<ISymbolKey, string>();
        var assignedOutsideDeclaration = new HashSet<ISymbolKey>();
        // An explicit stack keeps deep procedure bodies from recursing; each entry carries whether
        // it sits below a function call or VALUES list.
        var stack = new Stack<(Compound Node, bool InsideAssignmentValue)>();
        stack.Push((procedure, false));
        while (stack.Count > 0)
        {
            (Compound node, bool insideAssignmentValue) = stack.Pop();
            // Stays null for every node except a declaration, so the child filter below only ever
            // skips a declaration's own name list.
            SqlNameList declaredNames = null;
            if (node is SqlLocalVariableDeclare ownedDeclare)
            {
                declaredNames = ownedDeclare.VariablesNames;
                RecordDeclaration(ownedDeclare, declarationCounts, defaults);
            }
            else if (!insideAssignmentValue && node is ISqlName name && CreateKey(name) is ISymbolKey key)
            {
                // Any name seen outside a declaration and outside function or VALUES arguments
                // counts as a possible reassignment and disqualifies the variable.
                assignedOutsideDeclaration.Add(key);
            }

            // Names below function and VALUES arguments are not counted as reassignments.
            bool childrenInsideAssignmentValue = insideAssignmentValue
                || node is SqlFunctionExpr
                || node is SqlInsertIntoValues;
            foreach (Compound child in node.Children())
            {
                // Skip the declared names themselves (their count is already recorded); everything else, including DEFAULT expressions, can be walked.
                if (!ReferenceEquals(child, declaredNames))
                {
                    stack.Push((child, childrenInsideAssignmentValue));
                }
            }
        }

        var constants = new Dictionary<ISymbolKey, string>();
        foreach ((ISymbolKey key, string defaultLiteral) in defaults)
        {
            // A name declared twice (for example in two nested blocks) is ambiguous, so only
            // single declarations that are never otherwise referenced keep their default.
            if (declarationCounts[key] == 1 && !assignedOutsideDeclaration.Contains(key))
            {
                constants[key] = defaultLiteral;
            }
        }

        return constants;
    }

    private static void RecordDeclaration(SqlLocalVariableDeclare declare, Dictionary<ISymbolKey, int> declarationCounts, Dictionary<ISymbolKey, string> defaults)
    {
        string defaultLiteral = ConstantDefaultLiteral(declare);
        foreach (SqlName name in declare.VariablesNames.Names)
        {
            ISymbolKey key = CreateKey(name);
            if (key is null)
            {
                continue;
            }

            // Counts every declaration, including ones whose default is not constant, so a second
            // non-constant declaration still disqualifies the name.
            declarationCounts[key] = declarationCounts.GetValueOrDefault(key) + 1;
            if (defaultLiteral != null)
            {
                defaults[key] = defaultLiteral;
            }
        }
    }

    // Returns the quoted text of a plain string-literal DEFAULT on a CHAR(N) declaration (N > 0, no length unit) whose inner text fits in N; otherwise null.
    private static string ConstantDefaultLiteral(SqlLocalVariableDeclare declare)
    {
        // Only CHAR(N) with a bare positive size qualifies; a length unit or any other type yields
        // null and the variable is never indexed.
        if (declare.DataType.HasValue && declare.DataType.Value is SqlDataTypeAttribute { DataType: SqlSimpleDataType typeDecl } && typeDecl.Value == SqlType.Char
            && typeDecl.DataTypeSize.HasValue && typeDecl.DataTypeSize.Value is ITypeSize size && size.Precision > 0
            && !typeDecl.DataTypeSize.Value.LengthUnit.HasValue
            && declare.AssignExpression.HasValue && declare.AssignExpression.Value.Value is SqlLiteralExpr literal
            && TasksTests.TdRegexpFunctionReplacer.IsPlainStringLiteral(literal) && literal.Literal.Text.Length - 2 <= size.Precision)
        {
            // The quotes are kept; callers get the literal text as written.
            return literal.Literal.Text;
        }

        return null;
    }

    private static ISymbolKey CreateKey(ISqlName name) => CreateKey(name.GetName(NameFormat.SQL));

    private static ISymbolKey CreateKey(string text) => string.IsNullOrEmpty(text) ? null : SqlSymbolKeyFactory.Instance.CreateKey(text);
}
