/*
 * Mutable state for an Oracle translation pass built on ToJsPostfixContext and exposed through
 * IOraToSnowContext. The constructor forwards its services to the base class together with a new
 * OraKeySelector, then gives the context a fresh AssessmentState. Properties carry per-unit values
 * such as package constants, current procedure, package and implicit schema, a stack of enclosing
 * selects, EWI messages and the procedural context. The two methods copy decorations from an
 * original node onto the node that replaces it, both keyed by the base ItemInstance.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Contexts;
using Miberia.Snow.Constants;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Assessment;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment.Models;

namespace Miberia.Snow.OraToSnow
{
    public class OraToJsContext : ToJsPostfixContext, IOraToSnowContext
    {
        //=============================================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="OraToJsContext" /> class.
        /// </summary>
        /// <param name="ewiProcessor">The ewi processor.</param>
        /// <param name="parsingErrorMessageCustomizer">The parsing error message customizer.</param>
        /// <param name="locationService">The location service.</param>
        /// <param name="exceptionHandler">The exception handler.</param>
        //=============================================================================================
        public OraToJsContext(
            IEwiProcessor ewiProcessor,
            ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer,
            Miberia.Assessment.AssessmentMode.Interfaces.ILocationService locationService,
            ExceptionHandler exceptionHandler)
            : base(exceptionHandler, ewiProcessor, parsingErrorMessageCustomizer, locationService, new OraKeySelector())
        {
            // Assigned after the base constructor runs, so each context has its own state.
            AssessmentState = new AssessmentState();
        }

        //=============================================================================================
        /// <summary>
        /// Gets or sets a variable PackageConstantDictionary
        /// </summary>
        //=============================================================================================
        public Dictionary<string, OraPlConstantDeclaration> PackageConstantDictionary { get; set; }

        //=============================================================================================
        /// <summary>
        /// Gets or sets a procedure name
        /// </summary>
        //=============================================================================================
        public string ProcedureName { get; set; }

        //=============================================================================================
        /// <summary>
        /// Gets or sets the target transformations of user defined functions.
        /// </summary>
        //=============================================================================================
        public ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }

        //=============================================================================================
        /// <summary>
        /// Gets or sets the original procedure or function name.
        /// </summary>
        /// <value>The original procedure or function name.</value>
        //=============================================================================================
        public string OriginalProcedureOrFunctionName { get; set; } = string.Empty;

        /// <summary>
        /// Each context starts with its own helper instance.
        /// </summary>
        public OraExceptionHandlerHelper OraExceptions { get; set; } = new OraExceptionHandlerHelper();
        /// <summary>
        /// No initializer, so this stack is null until assigned; push or peek only after setting
        /// it.
        /// </summary>
        public Stack<OraSelectBody> CurrentSelect { get; set; }
        /// <summary>
        /// Defaults to an empty string rather than null, so string joins and comparisons need no
        /// null check.
        /// </summary>
        public string CurrentImplicitSchema { get; set; } = string.Empty;

        //=====================================================================================================
        /// <summary>
        /// When <c>true</c> (default), each package body is treated as a schema for implicit qualification.
        /// </summary>
        //=====================================================================================================
        public bool PackagesAsSchemas { get; set; } = true;

        /// <summary>
        /// Starts empty per context; entries are plain strings.
        /// </summary>
        public List<string> EwiMessages { get; set; } = new List<string>();
        /// <summary>
        /// Empty string until a package is entered.
        /// </summary>
        public string CurrentPackageName { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool ShouldTransformSynonyms { get; set; } = true;
        /// <summary>
        /// A fresh ProceduralContext per translation context.
        /// </summary>
        public ProceduralContext ProceduralContext { get; set; } = new ProceduralContext();

        /// <summary>
        /// Carries the interpolated-expression decoration of originalNode over to resultNode.
        /// </summary>
        public void SaveInterpolatedExpressionDecoration(ICompound originalNode, ICompound resultNode)
        {
            var decorationInterpolatedExpression = Decorations.GetDecorationInterpolatedExpression(originalNode, ItemInstance);
            // A null or empty decoration is skipped, so any decoration already on resultNode is
            // left untouched in that case.
            if (!string.IsNullOrEmpty(decorationInterpolatedExpression))
            {
                Decorations.SetDecorationInterpolatedExpression(resultNode, decorationInterpolatedExpression, ItemInstance);
            }
        }

        /// <summary>
        /// Copies every EWI decoration of node onto newNode, one SetDecorationEwi call per EWI, in
        /// the order GetDecorationEwis returns them.
        /// </summary>
        public void PreserveEwisDecoration(ICompound node, ICompound newNode)
        {
            foreach (var ewi in AssessmentDecorations.GetDecorationEwis(node, ItemInstance))
            {
                AssessmentDecorations.SetDecorationEwi(newNode, ItemInstance, ewi);
            }
        }
    }
}
