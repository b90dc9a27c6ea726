/*
 * Rewrites script names that contain shell-style environment references into Python os.getenv
 * calls. IsApplicable and Transform test the same pattern: the first decides whether the delegate
 * runs, and the second reads the variable name and the optional default from the match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// MEF exports this class under the "Script-&gt;Python" contract as an IExtensibleAstDelegate.
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsEnvironmentVariableTransformer :
        TdBaseTransformAstDelegate<TdsSingleAccess, T12ToPythonContext>
    {
        /// <summary>
        /// Group 1 is the name, up to a colon or a closing brace. An optional ":-" or ":="
        /// introduces the default in group 3. The braces are optional, so "$HOME" matches too, and
        /// because the operator group is never read, both forms behave alike.
        /// </summary>
        private const string EnvVarPattern = @"\$\{?([^:}]+)(?::(-|=)([^}]*))?\}?";
        private const string None = "None";
        protected override bool IsApplicable(TdsSingleAccess delegator, T12ToPythonContext context)
        {
            // IsMatch searches anywhere in the name, so any "$" followed by a character other than
            // ':' or '}' qualifies.
            return Regex.IsMatch(delegator.Name.Text, EnvVarPattern);
        }

        protected override void Transform(TdsSingleAccess node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            var match = Regex.Match(node.Name.Text, EnvVarPattern);

            var varName = match.Groups[1].Value;
            // Without a default the lookup falls back to Python None. A given default is emitted
            // as a quoted string.
            var defValue = match.Groups[3].Success ? "'" + match.Groups[3].Value + "'" : None;

            // For "${HOME:-x}" this yields os.getenv('HOME', 'x').
            var varNameExpr = Py.SingleAccess("'" + varName + "'");
            // The default is wrapped as a name so it prints verbatim, either as a quoted literal
            // or as bare None.
            var defValueExpr = Py.SingleAccess(Py.Name(defValue));
            var args = new PyExpr[] { varNameExpr, defValueExpr };

            // Comments taken from the original node are reattached to the generated call.
            var comments = CommentUtils.CutNodeComments(ref node, ctx.EmbeddedCommentsBehavior);
            var singleAccessName = Py.SingleAccess(Py.Name("os"));
            var newNode = Py.ExprAtomExpr(
                singleAccessName,
                Py.MemberAccessExpr("getenv"),
                Utilities.CreateArguments(args)).AddOriginalComments(comments);

            TargetUtils.Add(target, newNode);
        }
    }
}
