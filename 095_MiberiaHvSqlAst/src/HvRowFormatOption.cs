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
    ///     <para> AST node class Miberia_Hv_Sql_Ast_RowFormatOption for a set of 
    ///         alternatives (an abstract node): <c>
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatOption&gt; 
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatDelimited&gt; 
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatSerde&gt; 
    ///         &lt;Miberia_Hv_Sql_Ast_RowFormatUnknown&gt;
    ///         </c>. </para>
    /// </summary>
    /// <node>Miberia_Hv_Sql_Ast_RowFormatOption</node>
    /// <seealso cref="HvRowFormatDelimited"/>
    /// <seealso cref="HvRowFormatSerde"/>
    /// <seealso cref="HvRowFormatUnknown"/>
    public abstract class HvRowFormatOption : HvCompound
    {
        /// <exclude/>
        public const string NodeName = "RowFormatOption";

        #region AST node initialization (constructors)

        // This constructor is required for copy operations (even though the
        // passed filler is not used).
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatOption(int __filler)
          : base(0) { }

        // This constructor completes the implementation of error nodes.
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatOption(ref LocationInfo locationInfo, bool isError)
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
        protected HvRowFormatOption(Sequence<PlainAtom> text)
          : base(text) { }

        // Constructor required to complete node implementation for non-linear
        // text elements.
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected HvRowFormatOption(PlainAtom node)
          : base(node) { }

        #endregion AST node initialization (constructors)
    }

}
