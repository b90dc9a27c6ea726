/*
 * Defines the node for an encoding option of a copy-with clause, holding a required Encoding
 * keyword and a required EncodingExpr. The validating constructors reject a null in either member,
 * checking the keyword first, before chaining to the constructors that store the fields. The error
 * constructors produce placeholder nodes from a location, text or a single atom. The serializer
 * writes both children in slot order and rebuilds the node without validation. The builder lets
 * callers replace only the expression, then builds either a copy of its origin or a fresh node
 * through PgEmit.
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
	public class PgCopyWithEncoding : PgCompound, IPgCopyWithOption
    {
        public readonly PgKeyword Encoding;
        public readonly SqlExpr EncodingExpr;

        public const string NodeName = "CopyWithEncoding";
        private static NodeFactory @factory;
        private const long uniqueKey = 639276723731607271;

        /// <summary>
        /// Validation runs in the initializer argument, so a null member throws before the base
        /// constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithEncoding(PgKeyword encoding, SqlExpr encodingExpr)
          : this(Miberia.Pg.Sql.Ast.PgCopyWithEncoding.MemberValidation(encoding, encodingExpr) ? encoding : null, encodingExpr, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword encoding, SqlExpr encodingExpr)
        {
              // Encoding is checked before EncodingExpr, so with both null the exception names
              // "Encoding".
              string missingMemberName = 
                    encoding == null ? "Encoding" : 
                    encodingExpr == null ? "EncodingExpr" : null;
            
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, "PgCopyWithEncoding must not contain null members.");
            
            
            return true;
        }

        /// <summary>
        /// The int parameter only marks this as the unchecked overload. The serializer uses it when
        /// rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithEncoding(PgKeyword encoding, SqlExpr encodingExpr, int __filler)
:base(0)
        {
            this.Encoding = encoding;
            this.EncodingExpr = encodingExpr;
       }

        /// <summary>
        /// Validates, then chains to the location overload, which stores both members with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithEncoding(PgKeyword encoding, SqlExpr encodingExpr, ref LocationInfo locationInfo)
:this(ref locationInfo, Miberia.Pg.Sql.Ast.PgCopyWithEncoding.MemberValidation(encoding, encodingExpr) ? encoding : null, encodingExpr)
        { }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithEncoding(ref LocationInfo locationInfo, PgKeyword encoding, SqlExpr encodingExpr)
 : base (ref locationInfo, false)
        {
            this.Encoding = encoding;
            this.EncodingExpr = encodingExpr;
        }

   
        [ExcludeFromCodeCoverage]
        protected PgCopyWithEncoding(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    { }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithEncoding(Sequence<PlainAtom> text)
:base (text)
        {
        }
                

        /// <summary>
        /// Error node with a location only: isError is true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithEncoding(ref LocationInfo locationInfo)
      : base (ref locationInfo , true)
        { }

        /// <summary>
        /// Wraps a single atom; the null assertion runs in debug builds only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithEncoding(PlainAtom node)
:base (node)
        {
            Debug.Assert(node != null);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CopyWithEncoding;
            }
        }

        /// <summary>
        /// Index 0 yields Encoding and index 1 yields EncodingExpr, matching SlotCount of 2. Any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
        return slot.Fill(Encoding);   
                case 1:
        return slot.Fill(EncodingExpr);   
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
    
        /// <summary>
        /// The factory is created on first access and reused through the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Miberia.Pg.Sql.Ast.PgCopyWithEncoding, Miberia.Pg.Sql.Ast.PgCopyWithEncoding.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Miberia.Pg.Sql.Ast.PgCopyWithEncoding.NodeFactory());
            }
        }

        /// <summary>
        /// A null encodingExpr keeps the current expression, so Copy can swap the expression but
        /// never clear it. The Encoding keyword is always carried over, and the clone is passed to
        /// TrackCopy together with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithEncoding Copy(SqlExpr encodingExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = PgEmit.Instance.CreateCopyWithEncoding(Encoding, encodingExpr ?? this.EncodingExpr);
            base.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Produces a new node from both members after ctx.Apply has run on each; the readonly
        /// fields of this node stay as they were.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCopyWithEncoding(ctx.Apply(this.Encoding), ctx.Apply(this.EncodingExpr));
        }
        #region Nested Classes
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Miberia.Pg.Sql.Ast.PgCopyWithEncoding, Miberia.Pg.Sql.Ast.PgCopyWithEncoding.Builder>
        {
            protected override Miberia.Pg.Sql.Ast.PgCopyWithEncoding CreateErrorNode(ref LocationInfo location)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithEncoding(ref location);
            }

            protected override Miberia.Pg.Sql.Ast.PgCopyWithEncoding CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithEncoding(text);
            }

            public override Builder CreateBuilder(Miberia.Pg.Sql.Ast.PgCopyWithEncoding node)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithEncoding.Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey. The child
        /// order in WriteChildren must match the reads in CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Miberia.Pg.Sql.Ast.PgCopyWithEncoding>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(Miberia.Pg.Sql.Ast.PgCopyWithEncoding node, SerializerContext ctx)
            {
    
         ctx.Write(node.Encoding);
       ctx.Write(node.EncodingExpr);
            }

            /// <summary>
            /// Reads keyword then expression and casts each, so a stream written in another order
            /// fails with InvalidCastException. The filler overload skips the null check.
            /// </summary>
            protected override Miberia.Pg.Sql.Ast.PgCopyWithEncoding CreateObject(SerializerContext ctx)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyWithEncoding(
                    (Miberia.Pg.Sql.Ast.PgKeyword)    ctx.Read()
        ,  (Miberia.AnsiSql.AST.SqlExpr)    ctx.Read(), 0);
        }                
        }
        #endregion

        /// <summary>
        /// Only the expression is editable; the Encoding keyword is reused from the origin when
        /// copying.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Pg.Sql.Ast.PgCopyWithEncoding>
    {
        /// <summary>
        /// Holds the expression slot either as a value or as a nested builder set through
        /// SetEncodingExprBuilder.
        /// </summary>
        private Member<SqlExpr> encodingExpr;

        public Builder(Miberia.Pg.Sql.Ast.PgCopyWithEncoding origin=null)
            :base(origin)
        {
            if (origin != null)
            {
                // Seeds the slot with the origin's expression, so building without changes
                // reproduces the origin's expression.
                encodingExpr.Value = origin.EncodingExpr;
            }
        }

        public override int TypeId
        {
            get
            {
                    return Miberia.Pg.Sql.Ast.PgConstants.CopyWithEncoding;
            }
        }
        
		public SqlExpr EncodingExpr
		{
			get
			{
				return encodingExpr.Value;
			}
			set
			{
				// Null is rejected before SetValue runs, keeping the slot non-null.
				encodingExpr.SetValue(value ?? throw new ArgumentNullException("value", "EncodingExpr value can't be null."), this);
			}
		}
        /// <summary>
        /// Delegates to the base GetBuilder with the encodingExpr field passed by reference, so the
        /// returned builder belongs to this slot.
        /// </summary>
        public TBuilder GetEncodingExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: Miberia.AnsiSql.AST.SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref encodingExpr);
        }
        public void SetEncodingExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: Miberia.AnsiSql.AST.SqlExpr
        {
            encodingExpr.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reads and writes encodingExpr through a ref-returning lambda on this builder.
        /// </summary>
        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr>GetEncodingExprSlot()
        {
            return CreateMemberProxy(this, b => ref b.encodingExpr);
        }

        protected override Miberia.Pg.Sql.Ast.PgCopyWithEncoding BuildImpl()
        {
            if (Origin != null)
            {
                
                // Copy treats null as keep, so if the slot yields null the origin's expression is
                // reused.
                return Origin.Copy(encodingExpr.GetValue(), CopyTrackerToken);
            }
            
            try
            {
				// Without an origin, a missing expression surfaces as ArgumentNullException from
				// PgEmit, which the catch turns into GetMissingMemberException's result.
				return PgEmit.Instance.CopyWithEncoding(encodingExpr.GetValue(), Comments);
            }
            catch(ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    }
}
