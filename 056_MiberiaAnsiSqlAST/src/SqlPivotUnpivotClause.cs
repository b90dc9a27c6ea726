/*
 * Abstract base for PIVOT and UNPIVOT clauses, holding as readonly fields the keyword, the
 * parentheses, the FOR clause, and the optional AS name and derived column list. Copy only
 * forwards to the abstract CopyPivotUnpivotClause, so each subclass decides how its own node is
 * rebuilt. GetGrammarElement reports which keyword the clause was written with.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Functions & Expressions", true, false)]
    [GrammarElement("PIVOT", true, false)]
    public abstract class SqlPivotUnpivotClause :
        SqlCompound,
        IDynamicGrammarElement
    {
        /// <summary>
        /// The keyword token; its text is what GetGrammarElement returns.
        /// </summary>
        public readonly SqlPivotUnpivotKeyword PivotUnpivot;
        
        public readonly SqlPunctuator Lpar;
        
        public readonly SqlPivotForClause For;
        
        public readonly SqlPunctuator Rpar;
        
        /// <summary>
        /// This and DerivedColumnList are the optional parts, wrapped in Option rather than held as
        /// plain references.
        /// </summary>
        public readonly Option<SqlAsClause> AsDerivedTableName;
        
        public readonly Option<SqlColumnNameList> DerivedColumnList;
        
        public const string NodeName = "PivotUnpivotClause";

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract SqlPivotUnpivotClause CopyPivotUnpivotClause(
            SqlPivotUnpivotKeyword pivotUnpivot,
            SqlPivotForClause @for,
            Option<SqlAsClause>? asDerivedTableName,
            Option<SqlColumnNameList>? derivedColumnList,
            ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Upper-cases with the invariant culture, so the result does not depend on the current
        /// locale; for example, keyword text "unpivot" gives "UNPIVOT". Error nodes never assign
        /// PivotUnpivot, so on them this dereferences null.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return PivotUnpivot.Text.ToUpperInvariant();
        }
        
        /// <summary>
        /// Every default is null and is passed through unchanged. Lpar and Rpar are not parameters,
        /// so the subclass's CopyPivotUnpivotClause alone decides which parentheses the copy gets.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPivotUnpivotClause Copy(
            SqlPivotUnpivotKeyword pivotUnpivot = null,
            SqlPivotForClause @for = null,
            Option<SqlAsClause>? asDerivedTableName = null,
            Option<SqlColumnNameList>? derivedColumnList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyPivotUnpivotClause(
                pivotUnpivot,
                @for,
                asDerivedTableName,
                derivedColumnList,
                trackerTokenSource);
        }

        /// <summary>
        /// Stores every argument as given, without null checks, and passes 0 to the base
        /// constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotClause(
            SqlPivotUnpivotKeyword pivotUnpivot,
            SqlPunctuator lpar,
            SqlPivotForClause @for,
            SqlPunctuator rpar,
            Option<SqlAsClause> asDerivedTableName,
            Option<SqlColumnNameList> derivedColumnList,
            int __filler)
            : base(0)
        {
            PivotUnpivot = pivotUnpivot;
            Lpar = lpar;
            For = @for;
            Rpar = rpar;
            AsDerivedTableName = asDerivedTableName;
            DerivedColumnList = derivedColumnList;
        }

        /// <summary>
        /// Stores the arguments the same way, without null checks, but records the source location
        /// and passes false as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotClause(
            ref LocationInfo locationInfo, 
            SqlPivotUnpivotKeyword pivotUnpivot,
            SqlPunctuator lpar,
            SqlPivotForClause @for,
            SqlPunctuator rpar,
            Option<SqlAsClause> asDerivedTableName,
            Option<SqlColumnNameList> derivedColumnList)
            : base(ref locationInfo, false)
        {
            PivotUnpivot = pivotUnpivot;
            Lpar = lpar;
            For = @for;
            Rpar = rpar;
            AsDerivedTableName = asDerivedTableName;
            DerivedColumnList = derivedColumnList;
        }


        /// <summary>
        /// Passes the caller's error flag through and assigns none of the fields.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotClause(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotClause(Sequence<PlainAtom> text) :
            base(text)
        {}

        /// <summary>
        /// Passes true as the error flag and leaves every field unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotClause(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotClause(PlainAtom node) : 
            base(node)
        {}
    }
}
