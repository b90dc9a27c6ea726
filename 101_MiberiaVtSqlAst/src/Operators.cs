
/*
 * Declares the operator tokens and a RegexOperator subset whose members carry the same numbers as
 * the Operator members of the same names, so a RegexOperator casts through int to the matching
 * Operator.
 */
namespace Miberia.Vt.Sql.Ast
{
public enum RegexOperator // VT-CS
    {
        TIMES = 8,
        PLUS = 6,
        PIPE = 23,
        QUESTION = 24,
        TIMESQUESTION = 28,
        PLUSQUESTION = 21,
        DOUBLEQUESTION = 4,
        TIMESPLUS = 29,
        DOUBLEPLUS = 3,
        QUESTIONPLUS = 25,
    }

public enum Operator // VT-CS
    {
        ARROBA = 0,
        CUBEROOT = 1,
        CIRCUMFLEX = 2,
        DOUBLEPLUS = 3,
        DOUBLEQUESTION = 4,
        DOUBLEEXCLAMATION = 5,
        DOUBLESLASH = 6,
        EQUALVARIANT = 7,
        EXCLAMATIONMARK= 8,
        EXCLUSIVEOR = 9,
        ILIKE = 10,
        LIKEB = 11,
        ILIKEB = 12,
        LIKEOP = 13,
        LIKEBOP = 14,
        ILIKEOP = 15,
        ILIKEBOP = 16,
        NOTLIKEOP= 17,
        NOTLIKEBOP = 18,
        NOTILIKEOP = 19,
        NOTILIKEBOP = 20,
        PLUSQUESTION = 21,
        PERC = 22,
        PIPE = 23,
        QUESTION = 24,
        QUESTIONPLUS = 25,
        SAFECAST = 26,
        SQUAREROOT = 27,
        TIMESQUESTION = 28,
        TIMESPLUS = 29,
        /// <summary>
        /// LAST is 30, one past the highest distinct value.
        /// </summary>
        LAST = 30,
        /// <summary>
        /// PLUS and TIMES reuse 6 and 8, the values of DOUBLESLASH and EXCLAMATIONMARK, so each
        /// pair compares equal and turning the number back into a name may give either member.
        /// </summary>
        PLUS = 6,
        TIMES = 8,
    }
}
