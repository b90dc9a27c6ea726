using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Finds every null-substituting coalescing call inside one rendered value expression - the
/// site a null stops being unknown and commits to a substitute, so each substituted operand is
/// returned alongside the recognized subject.
/// </summary>
public static class NullSubstitutionDetection
{
    /// <summary>Yields each (subject name, substitute operand) pair - the recognized name being null-substituted and the operand it commits to.</summary>
    public static IEnumerable<(string Subject, SqlExpr Substitute)> Find(SqlExpr? value)
    {
        // A null expression yields nothing rather than throwing.
        if (value == null)
        {
            yield break;
        }

        var pending = new Stack<IPredicateOperand>();
        pending.Push(value);
        while (pending.Count > 0)
        {
            // Entries can be null and wrappers are unwrapped first. Only argument-list operands
            // are descended into, so a coalescing call is reached only through a chain of calls.
            var operand = pending.Pop()?.GetInnerOperand();
            if (operand is not IArgumentListOperand call)
            {
                continue;
            }

            if (call.IsNullCoalescing)
            {
                foreach (var substitution in Substitutions(call))
                {
                    yield return substitution;
                }
            }

            // A coalescing call's own arguments are still pushed, so a coalescing call nested
            // inside another is reported too.
            foreach (var argument in call.GetListArguments())
            {
                pending.Push(argument);
            }
        }
    }

    /// <summary>The (subject, substituted operand) pairs of one recognized coalescing call - the leading operand and every operand after it, none a literal.</summary>
    private static IEnumerable<(string Subject, SqlExpr Substitute)> Substitutions(IArgumentListOperand call)
    {
        string? subject = null;
        var index = 0;
        foreach (var argument in call.GetListArguments())
        {
            if (index == 0)
            {
                subject = SubjectName(argument);
                // If the leading operand is not a recognized name, the whole call yields nothing.
                // A call like coalesce(1, x) produces no pairs.
                if (string.IsNullOrEmpty(subject))
                {
                    yield break;
                }
            }
            else if (!IsLiteral(argument) && argument?.GetInnerOperand() is SqlExpr substitute)
            {
                // This is non-null here, because index 0 either set a non-empty subject or broke
                // out.
                yield return (subject!, substitute);
            }

            index++;
        }
    }

    /// <summary>The name a leading named operand stands for, or null when the operand is a qualified-name operand or not a recognized name.</summary>
    private static string? SubjectName(IPredicateOperand? argument)
    {
        // A qualified-name operand is rejected even when it is also a named operand.
        return argument?.GetInnerOperand() is not IQualifiedNameOperand and INamedOperand named
            ? named.GetQualifiedName()
            : null;
    }

    /// <summary>True when one operand is a constant, signed or not.</summary>
    private static bool IsLiteral(IPredicateOperand? argument)
    {
        // A negated constant such as -1 counts as a literal.
        return argument?.GetInnerOperand() is ILiteralOperand ||
               argument?.GetInnerOperand() is ISignedLiteralOperand signed &&
               signed.GetSignedOperand()?.GetInnerOperand() is ILiteralOperand;
    }
}
