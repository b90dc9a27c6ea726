/*
 * Set of Ansi node class names that the Ansi assessment configuration treats as supported.
 */
namespace Miberia.Snow.Assessment;

public class AnsisFunctionalEquivalentNodes
{
    public static ISet<String> AnsisToSql = new HashSet<String>
    (new string[]
    {
        "AnsisEmptyStat",
        "AnsisStatWithTermination",
        "AnsisUnit"
    });
}
