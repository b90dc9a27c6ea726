/*
 * Immutable node for a WITHIN GROUP (ORDER BY ...) clause that follows a function call. It holds
 * optional WITHIN and GROUP keywords, the two parentheses and a required SqlOrderBy. Internal
 * constructors check that the parentheses and ORDER BY are non-null before delegating to protected
 * constructors that assign all five fields; the error and text constructors set none. GetSlot
 * exposes the members in the order the serializer writes them. Copy lets callers toggle each
 * keyword and swap the ORDER BY, and Replace rebuilds from mapped children.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithinGroup : SqlCompound, ISqlPostFunction
    {
        public const string NodeName = "WithinGroup";
        
        public readonly Option<SqlKeyword> Within;
        public readonly Option<SqlKeyword> Group;
        public readonly SqlPunctuator Lpar;
        public readonly SqlOrderBy OrderBy;
        public readonly SqlPunctuator Rpar;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar)
        {
            // Checks Lpar, then OrderBy, then Rpar, and names the first null; for example, a null
            // OrderBy with both parentheses set reports OrderBy. The object casts make each test a
            // plain reference comparison that ignores any overloaded == operator.
            string fieldName = (object) lpar == null ? nameof(Lpar) : ((object) orderBy == null ? nameof(OrderBy) : ((object) rpar == null ? nameof(Rpar) : (string)null));
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "SqlWithinGroup must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Validation runs in the argument list, so it happens before the base constructor. It
        /// either throws or yields true, passing within through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithinGroup(Option<SqlKeyword> within, Option<SqlKeyword> @group, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar) : this(MemberValidation(lpar, orderBy, rpar) ? within : default, @group, lpar, orderBy, rpar, 0) { }

        /// <summary>
        /// Performs the same checks, then reaches the location-based constructor, which records a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithinGroup(Option<SqlKeyword> within, Option<SqlKeyword> @group, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, orderBy, rpar) ? within : default, @group, lpar, orderBy, rpar) { }

        /// <summary>
        /// Unchecked constructor selected by the trailing int; the validating constructor and the
        /// serializer pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithinGroup(Option<SqlKeyword> within, Option<SqlKeyword> @group, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar, int __filler) : base(0)
        {
            Within = within;
            Group = @group;
            Lpar = lpar;
            OrderBy = orderBy;
            Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWithinGroup(ref LocationInfo locationInfo, Option<SqlKeyword> within, Option<SqlKeyword> @group, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Within = within;
            Group = @group;
            Lpar = lpar;
            OrderBy = orderBy;
            Rpar = rpar;
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWithinGroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlWithinGroup(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        /// <summary>
        /// Error node that carries only a location; all members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithinGroup(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWithinGroup(PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { 
            get { return SqlConstants.WithinGroup; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Keyword slots fill through their Option, so an absent WITHIN or GROUP is left to
            // Option.Fill. The five indices must stay in step with SlotCount and the serializer
            // order.
            switch(index)
            {
                case 0: return Within.Fill(ref slot);
                case 1: return Group.Fill(ref slot);
                case 2: return slot.Fill(Lpar);
                case 3: return slot.Fill(OrderBy);
                case 4: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }
    
        private const long uniqueKey = 639276723486439747L;
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlWithinGroup, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory = factory ?? new NodeFactory(); }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlWithinGroup Copy(bool? within = default(bool?), bool? group = default(bool?), SqlOrderBy orderBy = default(SqlOrderBy), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            // Each flag maps null to keeping the current Option, true to Keyword.Within or
            // Keyword.Group, and false to Option.Empty. A null orderBy keeps this.OrderBy, and the
            // parentheses are always reused. For example, Copy(within: false) on WITHIN GROUP
            // (ORDER BY x) drops WITHIN but keeps GROUP and the ORDER BY.
            var result = SqlEmit.Instance.CreateWithinGroup(within.HasValue ? within.Value ? (Option<SqlKeyword>)(SqlKeyword) Keyword.Within : Option.Empty : this.Within, group.HasValue ? group.Value ? (Option<SqlKeyword>)(SqlKeyword) Keyword.Group : Option.Empty : this.Group, this.Lpar, orderBy ?? this.OrderBy, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, including the parentheses and both Options, passes through the context
            // before a new node is emitted.
            return SqlEmit.Instance.CreateWithinGroup(ctx.Apply(Within), ctx.Apply(Group), ctx.Apply(Lpar), ctx.Apply(OrderBy), ctx.Apply(Rpar));
        }
        
    }
}
