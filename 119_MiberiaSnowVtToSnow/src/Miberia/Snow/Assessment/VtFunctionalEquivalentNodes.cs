/*
 * Vertica node type names that VtAssessmentConfig.IsNodeSupported treats as supported, matched by
 * simple class name.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public class VtFunctionalEquivalentNodes
    {
        public static ISet<string> VtToSql = new HashSet<string>(){
             "VtLikeTableSource",
             "VtViewInheritedPrivileges",
             "VtInheritedPrivilegesOption"
        };
    }
}
