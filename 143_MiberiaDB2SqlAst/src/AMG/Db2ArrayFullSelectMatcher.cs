/*
 * Writes the textual pattern for a Db2ArrayFullSelect node into a shared StringBuilder: the type
 * name bound to `_`, then the FullSelect property's sub-pattern wrapped in parentheses.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public partial class Db2ArrayFullSelectMatcher: BaseTypeMatcher
        {
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                
                builder.Append("(");
                builder.Append("Db2ArrayFullSelect _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.FullSelect` :");
                // The property matcher appends into the same builder, so patterns nest
                // recursively. For a sub-pattern SUB the whole output is "(Db2ArrayFullSelect _:
                // ((@`_.FullSelect` :SUB)))".
                this.FullSelectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
