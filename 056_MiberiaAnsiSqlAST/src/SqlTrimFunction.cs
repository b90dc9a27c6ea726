/*
 * Represents a TRIM(operands) call in the SQL syntax tree: the TRIM keyword, two parentheses and
 * one SqlTrimOperands child, kept in source order. It follows the same construction pattern as
 * SqlTreatExpr: internal constructors validate that no member is null, and the unchecked and error
 * constructors skip that check. GetSlot exposes the four children by position, and Copy, Replace,
 * the Serializer and the Builder rebuild or persist them in that order. It also takes part in
 * value-expression visiting, reporting itself as a value call and handing the visitor only the
 * source operand.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("TRIM", true, false)]
    [Category("Functions & Expressions" , true, false)]
	public class SqlTrimFunction: SqlStringValueFunctionExpr
    {
        /// <summary>
        /// Constant true for every TRIM node.
        /// </summary>
        public override bool IsValueCall => true;

        /// <summary>
        /// Only Operands.Source reaches the visitor, wrapped in a one-element array under the fixed
        /// name "TRIM"; any other parts of the operands are not passed.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            return visitor.Call("TRIM", new SqlExpr[] { this.Operands.Source });
        }

        protected internal override Precedence Precedence { get { return Miberia.AnsiSql.AST.Precedence.Unary; } }

		public readonly SqlKeyword Trim;
		public readonly SqlPunctuator Lpar;
		public readonly SqlTrimOperands Operands;
		public readonly SqlPunctuator Rpar;
		
		public const string NodeName = "TrimFunction";
		
		/// <summary>
		/// Validation runs inside the this(...) argument list because no statement may precede it;
		/// MemberValidation throws or returns true, so trim always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTrimFunction(
			SqlKeyword trim,
			SqlPunctuator lpar,
			SqlTrimOperands operands,
			SqlPunctuator rpar
		): this((MemberValidation(trim, lpar, operands, rpar)) ? trim : null, lpar, operands, rpar, 0) {}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword trim,
			SqlPunctuator lpar,
			SqlTrimOperands operands,
			SqlPunctuator rpar
		)
		{
			// The first null in source order wins: with trim and rpar both null, the exception
			// names "Trim".
			var __throw =
				trim == null ? "Trim"
				: lpar == null ? "Lpar"
				: operands == null ? "Operands"
				: rpar == null ? "Rpar"
				: null;
			if(__throw != null)
			{
				throw new System.ArgumentNullException(__throw, "SqlTrimFunction must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor used by the Serializer; __filler exists only to separate its
		/// signature from the validating four-argument one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected SqlTrimFunction(
			SqlKeyword trim,
			SqlPunctuator lpar,
			SqlTrimOperands operands,
			SqlPunctuator rpar,
			int __filler
		) : base(0)
		{
			this.Trim = trim;
			this.Lpar = lpar;
			this.Operands = operands;
			this.Rpar = rpar;
		}
		
		
		/// <summary>Creates a parented (has file name and source information) SqlTrimFunction node and validates members</summary>
		/// <param name="locationInfo">Origin location that will be assigned to this node to tell where in the source this node originated</param>
		/// <param name="trim">Node of type <see cref="SqlKeyword" /></param>
		/// <param name="lpar">Node of type <see cref="SqlPunctuator" /></param>
		/// <param name="operands">Node of type <see cref="SqlTrimOperands" /></param>
		/// <param name="rpar">Node of type <see cref="SqlPunctuator" /></param>
		[ExcludeFromCodeCoverage]
		internal SqlTrimFunction(
			SqlKeyword trim,
			SqlPunctuator lpar,
			SqlTrimOperands operands,
			SqlPunctuator rpar, 
			ref LocationInfo locationInfo
		) : this(ref locationInfo, (MemberValidation(trim, lpar, operands, rpar)) ? trim : null, lpar, operands, rpar) {}
		
		/// <summary>
		/// Stores members under a location with the base error flag false; the single-LocationInfo
		/// overload passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected SqlTrimFunction(
			ref LocationInfo locationInfo,
			SqlKeyword trim,
			SqlPunctuator lpar,
			SqlTrimOperands operands,
			SqlPunctuator rpar
		) : base(ref locationInfo, false)
		{
			this.Trim = trim;
			this.Lpar = lpar;
			this.Operands = operands;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		
		protected SqlTrimFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		
		protected internal SqlTrimFunction(Sequence<PlainAtom> text) : base(text) {}
		
		/// <summary>
		/// Error node used by NodeFactory; all four members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected internal SqlTrimFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		
		[ExcludeFromCodeCoverage]
		
		protected SqlTrimFunction(PlainAtom node) : base(node) {}
		
		[ExcludeFromCodeCoverage]
		
        protected override int AstType { get { return SqlConstants.TrimFunction; } }
		
		[ExcludeFromCodeCoverage]
		
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0..3 follow source order and match SlotCount; any other index throws
			// ArgumentException.
			switch(index)
			{
				case 0: return slot.Fill(this.Trim);
				case 1: return slot.Fill(this.Lpar);
				case 2: return slot.Fill(this.Operands);
				case 3: return slot.Fill(this.Rpar);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		
		protected override int SlotCount { get { return 4; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlTrimFunction, Builder> Factory
		{
			// Built on first access, then reused from the static factory field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public SqlTrimFunction Copy(
			SqlTrimOperands operands = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null operands keeps the current child, so Copy cannot clear it; keyword and
			// parentheses are always reused, and TrackCopy ties the copy to this node.
			var __copy = SqlEmit.Instance.CreateTrimFunction(
				this.Trim,
				this.Lpar,
				operands ?? this.Operands,
				this.Rpar
			);
			TrackCopy(__copy, trackerTokenSource);
			return __copy;
		}
		
		[ExcludeFromCodeCoverage]
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the fixed tokens, goes through the replacer context before a
			// new node is emitted.
			return SqlEmit.Instance.CreateTrimFunction(
				ctx.Apply(this.Trim),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Operands),
				ctx.Apply(this.Rpar)
			);
		}

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTrimFunction, Builder>
        {
            protected override SqlTrimFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTrimFunction(ref location);
            }

            protected override SqlTrimFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTrimFunction(text);
            }

            public override Builder CreateBuilder(SqlTrimFunction node)
            {
                return new Builder(node);
            }
        }

		/// <summary>
		/// Exported for MEF discovery; Key returns this type's uniqueKey constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlTrimFunction>
        {
            public override long Key{get { return uniqueKey; }}

            protected override void WriteChildren(
                SqlTrimFunction node,
                SerializerContext ctx
            )
            {
				// This order must match the positional reads in CreateObject.
				ctx.Write<SqlKeyword>(node.Trim);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlTrimOperands>(node.Operands);
				ctx.Write<SqlPunctuator>(node.Rpar);
            }
            
            protected override SqlTrimFunction CreateObject(
                SerializerContext ctx)
            {
                // The unchecked constructor means null children read back are not rejected here.
                return new SqlTrimFunction(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlTrimOperands)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
        			0
				);
            }
        }

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlTrimFunction>
		{
			public Builder(SqlTrimFunction origin = null): base (origin)
			{
				// Seeds the only editable member from the origin, so an unchanged build keeps its
				// operands.
				if(origin != null)
				{
					this.operands.Value = origin.Operands;
				}
			}
			
			public override int TypeId { get { return SqlConstants.TrimFunction; } }
			
			private Member<SqlTrimOperands> operands;
			public SqlTrimOperands Operands
			{
				get { return this.operands.Value; }
				// Null is rejected before SetValue, so the setter never stores null.
				set { this.operands.SetValue(value ?? throw new ArgumentNullException("value", $"Operands value can't be null."), this); }
			}
			
			public TBuilder GetOperandsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlTrimOperands
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref operands);
			}
			
			public void SetOperandsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlTrimOperands
			{
				operands.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The proxy reaches the operands field by reference, so writes through it change this
			/// builder's own member.
			/// </summary>
			public MemberProxy<SqlTrimOperands> GetOperandsSlot() => CreateMemberProxy<Builder, SqlTrimOperands>(this, builder => ref builder.operands);

			/// <summary>
			/// With an origin, the node is rebuilt by Copy with CopyTrackerToken, keeping the
			/// origin's tokens. Otherwise SqlEmit.TrimFunction builds it from operands and
			/// Comments, and an ArgumentNullException is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override SqlTrimFunction BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(
						operands:
							operands.GetValue(),
						CopyTrackerToken
					);
				}
				try
				{
					return SqlEmit.Instance.TrimFunction(
						operands.GetValue(),
						Comments
					);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		private static NodeFactory factory;
		/// <summary>
		/// Fixed value returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723485794825L;
	}
	
}
