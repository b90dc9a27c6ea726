/*
 * Defines a syntax tree node that assigns one expression to one named variable. It extends SfSet,
 * which holds the Set keyword and the Assign operator, while this class adds Name and Expression.
 * GetAssignedVariableNames and GetAssignedValues each yield one item, so the name and the value
 * pair up at position zero. GetSlot, the serializer and Replace all handle the four children in
 * the same order: Set, Name, Assign, Expression. The nested Builder can change Name and
 * Expression, and when it was started from an existing node it builds through Copy, which always
 * reuses the origin's Set and Assign.
 */
#pragma warning disable 0108 // member hides inherited member
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfSetSingleVariable : SfSet, ISqlVariableAssignment, ISqlCompound
	{
		[After("Set")]
		public readonly SqlName Name;
	
		[After("Assign")]
		public readonly SqlExpr Expression;
	
		public const string NodeName = "SetSingleVariable";
	
		/// <summary>
		/// Yields only Name, which lines up with the single Expression from GetAssignedValues.
		/// </summary>
		public IEnumerable<ISqlName> GetAssignedVariableNames()
		{
			yield return Name;
		}
	
		public IEnumerable<SqlExpr> GetAssignedValues()
		{
			yield return Expression;
		}
	
		/// <summary>
		/// Validation runs before chaining, so a null child throws before any field or base state
		/// is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfSetSingleVariable(
			SqlKeyword @set,
			SqlName name,
			SqlOperator assign,
			SqlExpr expression)
			: this(
				MemberValidation(@set, name, assign, expression) ? @set : null,
				name,
				assign,
				expression,
				0)
		{
					}
	
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword @set,
			SqlName name,
			SqlOperator assign,
			SqlExpr expression)
		{
				// The first null is reported, checked in the order set, name, assign, expression;
				// for a null set keyword the reported parameter name is SfSet.NodeName, not a
				// field name.
				string nameOfMemberNull =
					@set == null ? SfSet.NodeName :
					name == null ? "Name" :
					assign == null ? "Assign" :
					expression == null ? "Expression" :
					null;
	
				if (nameOfMemberNull != null)
				{
					throw new ArgumentNullException(nameOfMemberNull,
						"SfSetSingleVariable must not contain null members.");
				}
	
			return true;
		}
	
		/// <summary>
		/// The keyword and the operator go to the SfSet base, which exposes them as Set and Assign
		/// for GetSlot and the serializer. The __filler overload skips validation and is used by
		/// CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSetSingleVariable(
			SqlKeyword @set,
			SqlName name,
			SqlOperator assign,
			SqlExpr expression,
			int __filler)
			: base(@set, assign, 0)
		{
					this.Name = name;
					this.Expression = expression;
				}
	
	
		[ExcludeFromCodeCoverage]
		internal SfSetSingleVariable(
			SqlKeyword @set,
			SqlName name,
			SqlOperator assign,
			SqlExpr expression,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(@set, name, assign, expression) ? @set : null,
				name,
				assign,
				expression)
		{
					}
	
		[ExcludeFromCodeCoverage]
		protected SfSetSingleVariable(
			ref LocationInfo locationInfo,
			SqlKeyword @set,
			SqlName name,
			SqlOperator assign,
			SqlExpr expression)
			: base(ref locationInfo, @set, assign)
		{
					this.Name = name;
					this.Expression = expression;
				}
	
		/// <summary>
		/// The error-node constructors here and below leave Name and Expression null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSetSingleVariable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
				}
	
		[ExcludeFromCodeCoverage]
		protected internal SfSetSingleVariable(Sequence<PlainAtom> text) : base(text)
		{
				}
	
		[ExcludeFromCodeCoverage]
		protected internal SfSetSingleVariable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
				}
	
		[ExcludeFromCodeCoverage]
		protected SfSetSingleVariable(PlainAtom node) : base(node)
		{
				}
	
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.SetSingleVariable; }
		}
	
	
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Slots 0 to 3 are Set, Name, Assign and Expression, matching SlotCount 4; any other
			// index throws.
			switch (index)
			{
					case 0: return slot.Fill(this.Set);
					case 1: return slot.Fill(this.Name);
					case 2: return slot.Fill(this.Assign);
					case 3: return slot.Fill(this.Expression);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
	
	
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfSetSingleVariable, Builder>
		{
			protected override SfSetSingleVariable CreateErrorNode(ref LocationInfo location)
			{
				return new SfSetSingleVariable(ref location);
			}
	
			protected override SfSetSingleVariable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfSetSingleVariable(text);
			}
	
			public override Builder CreateBuilder(SfSetSingleVariable node)
			{
				return new Builder(node);
			}
		}
	
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfSetSingleVariable, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		const long uniqueKey = 639276724022660787L;
	
		[ExportAttribute(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfSetSingleVariable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
	
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(SfSetSingleVariable node, SerializerContext ctx)
			{
						ctx.Write(node.Set);
						ctx.Write(node.Name);
						ctx.Write(node.Assign);
						ctx.Write(node.Expression);
					}
	
			/// <summary>
			/// Reads the four children in the order WriteChildren wrote them, then builds through
			/// the non-validating overload.
			/// </summary>
			protected override SfSetSingleVariable CreateObject(SerializerContext ctx)
			{
				return new SfSetSingleVariable(
						(SqlKeyword) ctx.Read(),
						(SqlName) ctx.Read(),
						(SqlOperator) ctx.Read(),
						(SqlExpr) ctx.Read(),
						0);
			}
	
		}
	
		/// <summary>
		/// Implements the SfSet copy hook with no overrides, so all four children are kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SfSet CopySet(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, null, trackerTokenSource);
	
		}
	
		/// <summary>
		/// A null argument keeps the existing child, so Copy cannot clear a child. For example,
		/// Copy(expression: e2) gives a node with the same Set, Name and Assign and with e2 as its
		/// Expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfSetSingleVariable Copy(SqlName name = null,
			SqlExpr expression = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var out1 = SfEmit.Instance.CreateSetSingleVariable(
				Set,
				name ?? Name,
				Assign,
				expression ?? Expression);
			TrackCopy(out1, trackerTokenSource);
			return out1;
		}
	
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including Set and Assign, goes through ctx.Apply before a new node is
			// emitted.
			return SfEmit.Instance.CreateSetSingleVariable(
				ctx.Apply(this.Set),
				ctx.Apply(this.Name),
				ctx.Apply(this.Assign),
				ctx.Apply(this.Expression));
		}
	
	
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfSetSingleVariable>
		{
	
			/// <summary>
			/// Holds either a value or a nested builder, set through the Name property or
			/// SetNameBuilder; expression below works the same way.
			/// </summary>
			Member<SqlName> name;
			
			
			Member<SqlExpr> expression;
			
			
			public Builder(SfSetSingleVariable origin = null) : base(origin)
			{
				// Seeding from the origin means a member the caller never touches keeps the
				// origin's child.
				if (origin != null)
				{
					
	
	
					this.name.Value = origin.Name;
					this.expression.Value = origin.Expression;
				}
			}
	
			public override int TypeId
			{
				get { return SfConstants.SetSingleVariable; }
			}
	
	
			public SqlName Name
			{
				get { return name.Value; }
				set
				{
					// Null is rejected, so Name can be replaced but not cleared; the builder is
					// passed as this to SetValue.
					this.name.SetValue(value ?? throw new ArgumentNullException(
						"value", "Name value can't be null."), this);
				}
			}
			
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetNameSlot()
			{
				// The static lambda captures nothing and returns the name field by reference, so
				// the proxy works directly on the member stored in this builder.
				return CreateMemberProxy(this, static b => ref b.name);
			}
			
			
			public SqlExpr Expression
			{
				get { return expression.Value; }
				set
				{
					this.expression.SetValue(value ?? throw new ArgumentNullException(
						"value", "Expression value can't be null."), this);
				}
			}
			
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expression);
			}
			
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, static b => ref b.expression);
			}
			
	
	
			/// <summary>
			/// With an origin, the member values become overrides for Copy, and where one is null
			/// the origin's child is kept. Without an origin, Name, Expression and the comments are
			/// emitted as a new node, and an ArgumentNullException for a missing member is turned
			/// into a missing-member exception.
			/// </summary>
			protected override SfSetSingleVariable BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
								name.GetValue(),
								expression.GetValue(),
								CopyTrackerToken);
				}
	
	
				try
				{
					return SfEmit.Instance.SetSingleVariable(
								name.GetValue(),
								expression.GetValue(),
								base.Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
	
			}
		}
	
		
	}
}
#pragma warning restore 0108 // member hides inherited member
