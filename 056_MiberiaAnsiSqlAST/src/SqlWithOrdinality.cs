/*
 * Immutable node for WITH ORDINALITY, usable both as a table-factor option and as a post-function
 * clause, holding two required keywords. Validating internal constructors reject a null WITH or
 * ORDINALITY before protected constructors assign the fields; the error and text constructors
 * leave both unset. The keywords are exposed as slots 0 and 1. Copy rebuilds the same pair through
 * SqlEmit and tracks the copy, and Replace rebuilds from the context's mapped children.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithOrdinality : SqlCompound, ISqlTableFactorOption, ISqlPostFunction
    {
        public const string NodeName = "WithOrdinality";
        
        public readonly SqlKeyword With;
        public readonly SqlKeyword Ordinality;
        [ExcludeFromCodeCoverage]
        internal SqlWithOrdinality(SqlKeyword @with, SqlKeyword ordinality) : this(MemberValidation(@with, ordinality) ? @with : default(SqlKeyword), ordinality, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, SqlKeyword ordinality)
        {
            // With is checked first, so if both are null the exception names With. Returning true
            // lets the call sit inside a constructor-chain argument.
            string fieldName = @with == null ? nameof(With) : (ordinality == null ? nameof(Ordinality) : null);
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "SqlWithOrdinality must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// The int parameter only selects this unchecked overload; the validating constructor and
        /// the serializer pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithOrdinality(SqlKeyword @with, SqlKeyword ordinality, int __filler) : base(0)
        {
            With = @with;
            Ordinality = ordinality;
        }
        
        /// <summary>
        /// Validates before reaching the location-based constructor, which calls the base with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithOrdinality(SqlKeyword @with, SqlKeyword ordinality, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, ordinality) ? @with : default(SqlKeyword), ordinality)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWithOrdinality(ref LocationInfo locationInfo, SqlKeyword @with, SqlKeyword ordinality) : base(ref locationInfo, false)
        {
            With = @with;
            Ordinality = ordinality;
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWithOrdinality(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlWithOrdinality(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        /// <summary>
        /// Error node that has a location but no keywords; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithOrdinality(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWithOrdinality(PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { 
            get { return SqlConstants.WithOrdinality; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Any index other than 0 or 1 throws. Keep this switch in step with SlotCount and the
            // serializer's write order.
            switch(index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Ordinality);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
    
        private const long uniqueKey = 639276723486440843L;
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlWithOrdinality, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory = factory ?? new NodeFactory(); }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlWithOrdinality Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            // There is nothing optional to change, so Copy takes no member overrides and reuses
            // both keywords.
            var result = SqlEmit.Instance.CreateWithOrdinality(this.With, this.Ordinality);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both keywords pass through the replacer context before the new node is emitted.
            return SqlEmit.Instance.CreateWithOrdinality(ctx.Apply(With), ctx.Apply(Ordinality));
        }
        
    }
}
