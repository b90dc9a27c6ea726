/*
 * Validates T-SQL code units for the assessment. It builds identities through the base validator,
 * moving CDC-generated table functions into an "OUT OF SCOPE" category. It splits qualified names
 * at the last dot that is outside square brackets, and supplies a formatter whose hierarchy holds
 * placeholders for server, database and schema.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export]
    public class TransactCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public TransactCodeUnitValidator(IDependencyGraph dependencyGraph,
            [Import("Transact")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new TransactQualifiedNameFormatter())
        {
        }

        public override CodeUnitIdentity CreateCodeUnitIdentity(ICompound node, TopLevelCategory category, ISnowReportContext ctx)
        {
            var result = base.CreateCodeUnitIdentity(node, category, ctx);

            // CDC Generated Table Function Shells
            if (node is Miberia.AnsiSql.AST.SqlCreateFunction function &&
                !string.IsNullOrEmpty(TSqlCdcGeneratedFunctionDecorations.GetCdcCaptureInstance(function, ctx.ItemInstance)))
            {
                // The with-expression copies the identity and changes only its category.
                return result with { CodeUnitCategory = "OUT OF SCOPE" };
            }

            return result;
        }

        /// <summary>
        /// Scans the whole name and keeps the last dot found outside brackets; for "[dbo].[a.b]"
        /// the dot at index 8 is bracketed, so 5 is returned, and a name with no such dot gives -1.
        /// </summary>
        protected override int FindLastNameSeparator(string fullName)
        {
            var lastSeparator = -1;
            var inBrackets = false;

            for (var i = 0; i < fullName.Length; i++)
            {
                var c = fullName[i];

                if (c == '[')
                {
                    inBrackets = true;
                }
                else if (c == ']')
                {
                    inBrackets = false;
                }
                else if (c == '.' && !inBrackets)
                {
                    lastSeparator = i;
                }
            }

            return lastSeparator;
        }

        protected class TransactQualifiedNameFormatter : QualifiedNameFormatter
        {
            internal TransactQualifiedNameFormatter()
            {
            }

            /// <summary>
            /// A new list is built on each access, ordered from server through database to schema.
            /// </summary>
            protected override List<string> DbmsObjectHierarchy => new List<string>()
            {
                "<NoServer>",
                "<NoDB>",
                "<NoSchema>",
            };
        }
    }
}
