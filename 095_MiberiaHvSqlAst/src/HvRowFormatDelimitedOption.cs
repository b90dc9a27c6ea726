namespace Miberia.Hv.Sql.Ast
{
    #region Using Directives

    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Ast;
    using Miberia.AnsiSql;
    using Miberia.AnsiSql.AST;

    // ---------- Local type definitions
    using AST = Miberia.Hv.Sql.Ast;         // prefix as "AST.ClassName"
    // ---------- End of local definitions

    #endregion

    /// <summary>
    ///     <para> AST node class Miberia_Hv_Sql_Ast_RowFormatDelimitedOption for a
    ///         set of alternatives (an abstract node): <c>
    ///         &lt;Miberia_Hv_Sql_Ast_DelimitedOption&gt; 'TOK:LITERAL CHAR' | 
    ///         'LINES' 'TERMINATED' 'BY' 'TOK:LITERAL CHAR' | 'NULL' 'DEFINED' 
    ///         'AS' 'TOK:LITERAL CHAR'
    ///         </c>. </para>
    /// </summary>
    /// <node>Miberia_Hv_Sql_Ast_RowFormatDelimitedOption</node>
    public abstract class HvRowFormatDelimitedOption : HvCompound
    {
        /// <summary>
        /// Body is shared by all alternatives of this abstract node. The concrete subclasses decide
        /// which keywords and literal it holds.
        /// </summary>
        public readonly HvDelimitedOptionBody Body;

        /// <exclude/>
        public const string NodeName = "RowFormatDelimitedOption";

        #region Copy abstract implementation

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected abstract HvRowFormatDelimitedOption CopyRowFormatDelimitedOption(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, SqlLiteralExpr @char, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        ///     Copies the Miberia_Hv_Sql_Ast_RowFormatDelimitedOption to a new node.
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public HvRowFormatDelimitedOption Copy(HvDefinedTerminatedKeyword definedTerminated = default(HvDefinedTerminatedKeyword), HvAsByKeyword asOrBy = default(HvAsByKeyword), SqlLiteralExpr @char = default(SqlLiteralExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Arguments left at default are passed to the subclass as null. Each subclass decides
            // whether null means "keep the current member".
            return CopyRowFormatDelimitedOption(definedTerminated, asOrBy, @char, trackerTokenSource);
        }

        #endregion Copy abstract implementation

        #region AST node initialization (constructors)

        // This constructor is required for copy operations (even though the
        // passed filler is not used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimitedOption(HvDelimitedOptionBody body, int __filler)
          : base(0)
        {
            // The filler parameter only distinguishes this overload for copy and deserialization.
            // Body is stored without a null check.
            this.Body = body;
        }

        // This constructor is required to implement error nodes and may also 
        // be used in other scenarios (even though the required ref parameter
        // is not actually used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimitedOption(ref LocationInfo locationInfo, HvDelimitedOptionBody body)
          : base(ref locationInfo, false)
        {
            // The location is accepted but only forwarded to the base constructor as a non-error
            // node. Body is stored as given.
            this.Body = body;
        }

        // This constructor completes the implementation of error nodes.
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimitedOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        // This constructor completes node implementation for non-linear
        // text elements.
        /// <summary>
        ///     <para> A root or immediate child node of a non-linear preserved 
        ///         text element holds all the element's text in a single text 
        ///         element node. </para>
        /// </summary>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimitedOption(Sequence<PlainAtom> text)
          : base(text) { }

        // Constructor required to complete node implementation for non-linear
        // text elements.
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimitedOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatDelimitedOption(PlainAtom node)
          : base(node) { }

        #endregion AST node initialization (constructors)
    }

}
