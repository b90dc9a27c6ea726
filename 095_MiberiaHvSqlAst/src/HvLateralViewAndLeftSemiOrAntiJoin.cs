/*
 * Defines two immutable syntax-tree nodes: a LATERAL VIEW clause (two keywords, an expression, an
 * optional table alias and a comma-separated column list) and a join type made of an optional LEFT
 * keyword plus a semi/anti keyword. Each class has three kinds of constructor. Validating
 * constructors run MemberValidation inside the constructor-initializer arguments, so a null member
 * throws before any base constructor runs. Storing constructors just assign the fields. Error
 * constructors leave the fields unset. The serializer in the companion partial class rebuilds
 * nodes through the int-filler constructor, so deserialized nodes skip MemberValidation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Hv.Sql.Ast
{
    [Category("DDL Content")]
    [GrammarElement("LATERAL VIEW")]
    public partial class HvLateralView : SqlSelectBodyClause, IHvAst
    {
        /// <summary>
        /// Slot 0 in GetSlot. Lateral and View are copied unchanged by Copy; only Replace can
        /// substitute them.
        /// </summary>
        public readonly SqlKeyword Lateral;
        public readonly SqlKeyword View;
        public readonly SqlExpr Expr;
        /// <summary>
        /// Option is a value type, which is why Copy takes it wrapped in Nullable: null keeps the
        /// current alias, while a supplied empty Option removes it.
        /// </summary>
        public readonly Option<SqlName> TableAlias;
        /// <summary>
        /// Only a null sequence is rejected; an empty column list passes MemberValidation.
        /// </summary>
        public readonly Sequence<SqlAsClause, SqlComma> Columns;

        public const string NodeName = "LateralView";
        
        /// <summary>
        /// Holds HvLanguageServices.InitToken. Reading it in every instance constructor forces this
        /// type's static constructor, and therefore that read, to happen first.
        /// </summary>
        private static readonly Nil InitToken;
        
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
        Justification = "Nil doesn't exist before that, can't execute before order is corrected due to old CreateSeverityList")]
        [SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline",
            Justification="Must be initialized before calls to Factory")]
        static HvLateralView()
        {
            InitToken = HvLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Validating entry point. MemberValidation is evaluated as an argument to the chained
        /// constructor, so ArgumentNullException is thrown before base(0) is reached.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter",
            Justification="See Code Analysis suppressions on Factory class")]
        internal HvLateralView(SqlKeyword lateral, SqlKeyword view, SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns):
			this(MemberValidation(lateral, view, expr, columns) ? lateral : null, view, expr, tableAlias, columns, 0)
        {
        }
        
        /// <summary>
        /// Returns true or throws, never false, so the callers' "? lateral : null" branch always
        /// yields lateral. TableAlias is not checked because an Option value cannot be null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly",
            Justification="Must throw outside of the constructor")]
        private static bool MemberValidation(SqlKeyword lateral, SqlKeyword view, SqlExpr expr, Sequence<SqlAsClause, SqlComma> columns)
        {
            if (lateral == null) { throw new ArgumentNullException("Lateral", "HvLateralView must not contain null members."); }
            if (view == null) { throw new ArgumentNullException("View", "HvLateralView must not contain null members."); }
            if (expr == null) { throw new ArgumentNullException("Expr", "HvLateralView must not contain null members."); }
            if (columns == null) { throw new ArgumentNullException("Columns", "HvLateralView must not contain null members."); }
            return true;
        }
        
        /// <summary>
        /// The int parameter only separates this overload from the others; its value is ignored.
        /// Serializer.CreateObject calls it with 0.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",
            Justification="Signature defined to support call to base(0)")]
        protected HvLateralView(SqlKeyword lateral, SqlKeyword view, SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns, int __filler) : base(0)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
            // Assigns the arguments exactly as passed, with no null checks.
            Lateral = lateral; View = view; Expr = expr; TableAlias = tableAlias; Columns = columns;
        }
        
        /// <summary>
        /// WARNING! To be used by Serialization ConstructorInfos only!
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter",
            Justification="See Code Analysis suppressions on Factory class")]
        internal HvLateralView(SqlKeyword lateral, SqlKeyword view, SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lateral, view, expr, columns) ? lateral : null, view, expr, tableAlias, columns)
        {
        }
        
        /// <summary>
        /// Same as the filler constructor but records a source location, passing isError false to
        /// the base.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",
            Justification="Signature defined to support calls from factory")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification="Can't validate before call to base")]
        protected HvLateralView(ref LocationInfo locationInfo, SqlKeyword lateral, SqlKeyword view, SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns) : 
            base(ref locationInfo, false)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
            Lateral = lateral; View = view; Expr = expr; TableAlias = tableAlias; Columns = columns;
        }
        
        /// <summary>
        /// WARNING! To be used by Serialization ConstructorInfos only!
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
             Justification="From ANTLR stuff, no specific option what to do when recovering from parsing errors")]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter",
            Justification="See Code Analysis suppressions on Factory class")]
        protected HvLateralView(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }

        /// <summary>
        /// Error node built from raw text; used by NodeFactory.CreateErrorNode(text). Every member
        /// field stays null, and Option fields stay at their default.
        /// </summary>
        protected internal HvLateralView(Sequence<PlainAtom> text) : base(text)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }

        /// <summary>
        /// Error node at a location only, passing isError true; used by
        /// NodeFactory.CreateErrorNode(ref location). Members stay unset.
        /// </summary>
        protected internal HvLateralView(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }

        /// <summary>
        /// Wraps a single PlainAtom; no member fields are assigned.
        /// </summary>
        protected HvLateralView(PlainAtom node) : base(node)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }
    }
    public partial class HvLeftSemiOrAntiJoin : SqlJoinType
    {
        /// <summary>
        /// Empty when the source had no LEFT keyword. The Builder exposes this as a nullable bool,
        /// and Copy(left: true) inserts the shared Keyword.Left.
        /// </summary>
        public readonly Option<SqlKeyword> Left;
        /// <summary>
        /// Required member, the only one MemberValidation checks; GetSlot index 1.
        /// </summary>
        public readonly HvSemiAntiKeyword SemiAnti;

        public const string NodeName = "LeftSemiOrAntiJoin";
        
        private static readonly Nil InitToken;
        
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
        Justification = "Nil doesn't exist before that, can't execute before order is corrected due to old CreateSeverityList")]
        [SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline",
            Justification="Must be initialized before calls to Factory")]
        static HvLeftSemiOrAntiJoin()
        {
            InitToken = HvLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Builds the grammar label from SemiAnti alone, upper-cased, with a fixed "LEFT " prefix.
        /// For SemiAnti text "anti", the result is "LEFT ANTI", whether or not Left holds a
        /// keyword.
        /// </summary>
        public override string GetPartialGrammarElement(IElementsContext context)
        {
            string semiAntiToken = this.SemiAnti.Text.ToUpper();
            string line = "LEFT " + semiAntiToken;
            return line;
        }
        
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly",
            Justification="Must throw outside of the constructor")]
        private static bool MemberValidation(HvSemiAntiKeyword semiAnti)
        {
            // Left is an Option value, so semiAnti is the only member that can be null.
            if (semiAnti == null) { throw new ArgumentNullException("SemiAnti", "HvLeftSemiOrAntiJoin must not contain null members."); }
            return true;
        }
        
        /// <summary>
        /// Because MemberValidation either throws or returns true, the default branch of the
        /// ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvLeftSemiOrAntiJoin(Option<SqlKeyword> left, HvSemiAntiKeyword semiAnti) : this(MemberValidation(semiAnti) ? left : default, semiAnti, 0) { }

        /// <summary>
        /// Location-carrying variant of the validating constructor; same null check on semiAnti.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvLeftSemiOrAntiJoin(Option<SqlKeyword> left, HvSemiAntiKeyword semiAnti, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(semiAnti) ? left : default, semiAnti) { }

        /// <summary>
        /// Serializer.CreateObject uses this with 0, so deserialized join nodes are not validated.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",
            Justification="Signature defined to support call to base(0)")]
        protected HvLeftSemiOrAntiJoin(Option<SqlKeyword> left, HvSemiAntiKeyword semiAnti, int __filler) : base(0)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
            // Stores both members as given.
            Left = left; SemiAnti = semiAnti;
        }
        
        /// <summary>
        /// WARNING! To be used by Serialization ConstructorInfos only!
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",
            Justification="Signature defined to support calls from factory")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification="Can't validate before call to base")]
        protected HvLeftSemiOrAntiJoin(ref LocationInfo locationInfo, Option<SqlKeyword> left, HvSemiAntiKeyword semiAnti) : 
            base(ref locationInfo, false)
        {
            // Member values are stored unchecked here; the internal location constructor validates
            // before chaining.
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
            Left = left; SemiAnti = semiAnti;
        }
        
        /// <summary>
        /// WARNING! To be used by Serialization ConstructorInfos only!
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
             Justification="From ANTLR stuff, no specific option what to do when recovering from parsing errors")]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter",
            Justification="See Code Analysis suppressions on Factory class")]
        protected HvLeftSemiOrAntiJoin(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }

        /// <summary>
        /// Text-based error node for NodeFactory; Left stays default and SemiAnti null.
        /// </summary>
        protected internal HvLeftSemiOrAntiJoin(Sequence<PlainAtom> text) : base(text)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }

        /// <summary>
        /// Location-only error node, marked as an error through the base flag; members unset.
        /// </summary>
        protected internal HvLeftSemiOrAntiJoin(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }

        /// <summary>
        /// Single-atom wrapper; no members assigned.
        /// </summary>
        protected HvLeftSemiOrAntiJoin(PlainAtom node) : base(node)
        {
            if(InitToken != null)
            {
                // Never executes, used to ensure calling order of static constructors
            }
        }
    }
}
