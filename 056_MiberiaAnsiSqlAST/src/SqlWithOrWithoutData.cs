/*
 * Immutable syntax-tree node for a WITH [NO] DATA clause: a SqlDataFillingOption holding required
 * WITH and DATA keywords and an optional NO keyword. Internal constructors check that WITH and
 * DATA are non-null before delegating to protected constructors that assign the fields; the error
 * and text constructors set no members. GetSlot and SlotCount expose the three members by
 * position, and Copy and Replace rebuild the node through SqlEmit. The lazily created Factory
 * hands out the NodeFactory used for builders and error nodes.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithOrWithoutData : SqlDataFillingOption
    {
        public const string NodeName = "WithOrWithoutData";
        
        public readonly SqlKeyword With;
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword Data;
        [ExcludeFromCodeCoverage]
        internal SqlWithOrWithoutData(SqlKeyword @with, Option<SqlKeyword> no, SqlKeyword data) : this(MemberValidation(@with, data) ? @with : default(SqlKeyword), no, data, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, SqlKeyword data)
        {
            // Reports the first null member, checking With before Data; for example, both null
            // reports With. No is not checked here because it is an Option.
            string fieldName = @with == null ? nameof(With) : (data == null ? nameof(Data) : null);
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "SqlWithOrWithoutData must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// The int parameter is never read and only separates this unchecked signature from the
        /// validating one; the validating constructor and the serializer pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithOrWithoutData(SqlKeyword @with, Option<SqlKeyword> no, SqlKeyword data, int __filler) : base(0)
        {
            With = @with;
            No = no;
            Data = data;
        }
        
        /// <summary>
        /// Applies the same validation, but keeps the source location and reaches a base
        /// constructor called with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithOrWithoutData(SqlKeyword @with, Option<SqlKeyword> no, SqlKeyword data, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, data) ? @with : default(SqlKeyword), no, data)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWithOrWithoutData(ref LocationInfo locationInfo, SqlKeyword @with, Option<SqlKeyword> no, SqlKeyword data) : base(ref locationInfo, false)
        {
            With = @with;
            No = no;
            Data = data;
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWithOrWithoutData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlWithOrWithoutData(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        /// <summary>
        /// Location-only constructor that marks the node as an error and leaves all members unset;
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithOrWithoutData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWithOrWithoutData(PlainAtom node) : base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { 
            get { return SqlConstants.WithOrWithoutData; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 With, 1 No, 2 Data. This must stay in step with SlotCount and the
            // serializer's write order. No fills through its Option, so an absent keyword is left
            // to Option.Fill.
            switch(index)
            {
                case 0: return slot.Fill(With);
                case 1: return No.Fill(ref slot);
                case 2: return slot.Fill(Data);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
    
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723486442049L;
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlWithOrWithoutData, Builder> Factory
        {
            // Creates the NodeFactory on first access and reuses the cached instance afterwards.
            get { return factory = factory ?? new NodeFactory(); }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlWithOrWithoutData Copy(bool? no = default(bool?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            // The flag maps as follows: null keeps this.No, true builds an Option holding
            // Keyword.No as a SqlKeyword, and false gives Option.Empty. For example, Copy(false)
            // on WITH NO DATA yields WITH DATA. With and Data are always reused.
            var result = SqlEmit.Instance.CreateWithOrWithoutData(this.With, no.HasValue ? no.Value ? (Option<SqlKeyword>)(SqlKeyword) Keyword.No : Option.Empty : this.No, this.Data);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each member through the replacer context in slot order and emits a new node,
            // since the readonly fields of this one cannot change.
            return SqlEmit.Instance.CreateWithOrWithoutData(ctx.Apply(With), ctx.Apply(No), ctx.Apply(Data));
        }
        
    }
}
