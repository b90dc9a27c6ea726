/*
 * Defines the node for a delimiter option of a copy-with clause, holding a required Delimiter
 * keyword, an optional keyword Aas wrapped in an Option, and a required DelimiterExpr. The
 * validating constructors reject a null keyword or expression, checking them in that order. The
 * error constructors build placeholder nodes. Copy, Replace and the builder all return new nodes
 * made by PgEmit, because every child field is readonly. The serializer writes the three children
 * in slot order and reads them back in that same order. The builder exposes Aas as a nullable bool
 * and the expression as either a value or a nested builder.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
			using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	
	/// <summary>
	/// Implementing IPgCopyWithOption lets this node stand wherever a copy-with option is expected.
	/// </summary>
	public class PgCopyWithDelimiter : PgCompound, IPgCopyWithOption
    {
        public readonly PgKeyword Delimiter;
        public readonly Option<SqlKeyword> Aas;
        public readonly SqlExpr DelimiterExpr;

        public const string NodeName = "CopyWithDelimiter";
        private static NodeFactory @factory;
        private const long uniqueKey = 639276723731605357;

        /// <summary>
        /// Aas is not validated, since an empty Option is a legal value. Only the keyword and the
        /// expression must be non-null, and they are checked before chaining to the unchecked
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithDelimiter(PgKeyword delimiter, Option<SqlKeyword> aas, SqlExpr delimiterExpr)
          : this(Miberia.Pg.Sql.Ast.PgCopyWithDelimiter.MemberValidation(delimiter, delimiterExpr) ? delimiter : null, aas
, delimiterExpr, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword delimiter, SqlExpr delimiterExpr)
        {
              // Delimiter is tested first, so when both members are null the exception names
              // "Delimiter" and never mentions "DelimiterExpr".
              string missingMemberName = 
                    delimiter == null ? "Delimiter" : 
                    delimiterExpr == null ? "DelimiterExpr" : null;
            
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, "PgCopyWithDelimiter must not contain null members.");
            
            
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating one. The
        /// serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithDelimiter(PgKeyword delimiter, Option<SqlKeyword> aas, SqlExpr delimiterExpr, int __filler)
:base(0)
        {
            this.Delimiter = delimiter;
            this.Aas = aas;
            this.DelimiterExpr = delimiterExpr;
       }

        /// <summary>
        /// Validates, then chains to the location overload, which stores all three members with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithDelimiter(PgKeyword delimiter, Option<SqlKeyword> aas, SqlExpr delimiterExpr, ref LocationInfo locationInfo)
:this(ref locationInfo, Miberia.Pg.Sql.Ast.PgCopyWithDelimiter.MemberValidation(delimiter, delimiterExpr) ? delimiter : null, aas
, delimiterExpr)
        { }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithDelimiter(ref LocationInfo locationInfo, PgKeyword delimiter, Option<SqlKeyword> aas, SqlExpr delimiterExpr)
 : base (ref locationInfo, false)
        {
            this.Delimiter = delimiter;
            this.Aas = aas;
            this.DelimiterExpr = delimiterExpr;
        }

   
        [ExcludeFromCodeCoverage]
        protected PgCopyWithDelimiter(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    { }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithDelimiter(Sequence<PlainAtom> text)
:base (text)
        {
        }
                

        /// <summary>
        /// Error node with only a location: isError is true and all three members keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithDelimiter(ref LocationInfo locationInfo)
      : base (ref locationInfo , true)
        { }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithDelimiter(PlainAtom node)
:base (node)
        {
            Debug.Assert(node != null);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CopyWithDelimiter;
            }
        }

        /// <summary>
        /// Slots follow the source order: 0 Delimiter, 1 Aas, 2 DelimiterExpr. Slot 1 is filled by
        /// the Option itself through Aas.Fill, and indices outside 0 to 2 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
        return slot.Fill(Delimiter);   
                case 1:
        return Aas.Fill(ref slot);
                case 2:
        return slot.Fill(DelimiterExpr);   
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
    
        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Miberia.Pg.Sql.Ast.PgCopyWithDelimiter, Miberia.Pg.Sql.Ast.PgCopyWithDelimiter.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Miberia.Pg.Sql.Ast.PgCopyWithDelimiter.NodeFactory());
            }
        }

        /// <summary>
        /// Each argument left at its default keeps the current value, and the Delimiter keyword is
        /// always reused. For aas, true puts Keyword.Aas in, false empties the option, and null
        /// keeps this.Aas. For example, Copy(aas: false) on a node whose Aas holds a keyword yields
        /// a clone with Option.Empty and the same DelimiterExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithDelimiter Copy(bool? aas = default(bool?), SqlExpr delimiterExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = PgEmit.Instance.CreateCopyWithDelimiter(Delimiter, aas.HasValue ? aas.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : Option.Empty : this.Aas, delimiterExpr ?? this.DelimiterExpr);
            base.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// ctx.Apply runs on each of the three members, the Option included, and a new node is
        /// built from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCopyWithDelimiter(ctx.Apply(this.Delimiter), ctx.Apply(this.Aas), ctx.Apply(this.DelimiterExpr));
        }
        #region Nested Classes
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Miberia.Pg.Sql.Ast.PgCopyWithDelimiter, Miberia.Pg.Sql.Ast.PgCopyWithDelimiter.Builder>
        {
            protected override Miberia.Pg.Sql.Ast.PgCopyWithDelimiter CreateErrorNode(ref LocationInfo location)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithDelimiter(ref location);
            }

            protected override Miberia.Pg.Sql.Ast.PgCopyWithDelimiter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithDelimiter(text);
            }

            public override Builder CreateBuilder(Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithDelimiter.Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Miberia.Pg.Sql.Ast.PgCopyWithDelimiter>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(Miberia.Pg.Sql.Ast.PgCopyWithDelimiter node, SerializerContext ctx)
            {
    
         ctx.Write(node.Delimiter);
				// Aas writes itself, so CreateObject must read it with Option<SqlKeyword>.Read at
				// the same position, between the keyword and the expression.
				node.Aas.Serialize(ctx);
       ctx.Write(node.DelimiterExpr);
            }

            /// <summary>
            /// The reads follow WriteChildren's order exactly: keyword, option, expression. The
            /// filler overload then stores them without the null check.
            /// </summary>
            protected override Miberia.Pg.Sql.Ast.PgCopyWithDelimiter CreateObject(SerializerContext ctx)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithDelimiter(
                    (Miberia.Pg.Sql.Ast.PgKeyword)    ctx.Read()
        ,  Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx)
        ,  (Miberia.AnsiSql.AST.SqlExpr)    ctx.Read(), 0);
        }                
        }
        #endregion

        /// <summary>
        /// Only Aas and DelimiterExpr are editable here. When copying, the Delimiter keyword comes
        /// from the origin through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Pg.Sql.Ast.PgCopyWithDelimiter>
    {
        /// <summary>
        /// Null means no value was set. When building from an origin, null leaves Aas as it is.
        /// </summary>
        private bool? @aas;
        private Member<SqlExpr> delimiterExpr;

        public Builder(Miberia.Pg.Sql.Ast.PgCopyWithDelimiter origin=null)
            :base(origin)
        {
            if (origin != null)
            {
                // Only a present option sets @aas, and then always to true. An empty option leaves
                // @aas null, not false.
                if (origin.Aas.HasValue)
                    @aas = origin.Aas.HasValue;
                delimiterExpr.Value = origin.DelimiterExpr;
            }
        }

        public override int TypeId
        {
            get
            {
                    return Miberia.Pg.Sql.Ast.PgConstants.CopyWithDelimiter;
            }
        }
        
		/// <summary>
		/// Setting Aas, even to null, calls SetModified so the builder records a change.
		/// </summary>
		public bool? Aas
		{
			get
			{
				return this.@aas;
			}
			set
			{
				@aas = value;
				SetModified();
			}
		}
		/// <summary>
		/// The throw expression rejects null before SetValue runs, so the expression slot can never
		/// be cleared through this property.
		/// </summary>
		public SqlExpr DelimiterExpr
		{
			get
			{
				return delimiterExpr.Value;
			}
			set
			{
				delimiterExpr.SetValue(value ?? throw new ArgumentNullException("value", "DelimiterExpr value can't be null."), this);
			}
		}
        /// <summary>
        /// Delegates to the base GetBuilder, passing the delimiterExpr field by reference, so the
        /// returned builder is tied to this expression slot.
        /// </summary>
        public TBuilder GetDelimiterExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: Miberia.AnsiSql.AST.SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref delimiterExpr);
        }
        /// <summary>
        /// Stores a nested builder in place of a value for the expression slot.
        /// </summary>
        public void SetDelimiterExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: Miberia.AnsiSql.AST.SqlExpr
        {
            delimiterExpr.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the delimiterExpr field through a ref-returning lambda, so writes
        /// through it change this builder's field.
        /// </summary>
        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr>GetDelimiterExprSlot()
        {
            return CreateMemberProxy(this, b => ref b.delimiterExpr);
        }

        protected override Miberia.Pg.Sql.Ast.PgCopyWithDelimiter BuildImpl()
        {
            if (Origin != null)
            {
                
                // If @aas matches the origin's presence, null is passed so Copy keeps the existing
                // Aas. For example, if the origin has Aas and the builder sets Aas = false, then
                // false differs from true, so false reaches Copy and the clone's option is empty.
                // If the origin has no Aas and @aas is still null, then null == false is false in
                // C#, so null is passed and Aas stays empty.
                return Origin.Copy(@aas == Origin.Aas.HasValue ? null : @aas, delimiterExpr.GetValue(), CopyTrackerToken);
            }
            
            try
            {
				// Without an origin, a missing expression surfaces as ArgumentNullException from
				// PgEmit. The catch turns it into GetMissingMemberException's result.
				return PgEmit.Instance.CopyWithDelimiter(delimiterExpr.GetValue(), @aas, Comments);
            }
            catch(ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    }
}
