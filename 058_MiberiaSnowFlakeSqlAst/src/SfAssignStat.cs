/*
 * Immutable syntax-tree node for an assignment statement made of a target in Name, the assignment
 * operator in ColonAssign and a value in Expr. Besides the plain getters it answers the
 * variable-assignment interface, yielding the target and value only when their runtime types are a
 * name or an expression. Construction, slot access, serialization, Copy and Replace follow one
 * pattern: internal constructors check every member for null, and children are handled in the
 * order Name, ColonAssign, Expr. The nested Builder keeps Name and Expr in Member slots that can
 * also hold nested builders, and it produces a new node on build instead of changing the original.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfAssignStat : SqlStat, ISfCompound, IScriptTopLevelElement, ISqlSetBody, ISqlVariableAssignment
	{
		public readonly ISqlSetTarget Name;
		public readonly SqlOperator ColonAssign;
		public readonly ISqlVariableValue Expr;

		public const string NodeName = "AssignStat";

		private static readonly Nil InitToken = SfLanguageServices.InitToken;

		private const long uniqueKey = 639276724022963422L;

		/// <summary>
		/// Returns Name as stored, without the ISqlName filter that GetAssignedVariableNames
		/// applies.
		/// </summary>
		public ISqlSetTarget GetTarget()
		{
			return Name;
		}

		public ISqlVariableValue GetValue()
		{
			return Expr;
		}

		public IEnumerable<ISqlName> GetAssignedVariableNames()
		{
			// Yields Name only when it is also an ISqlName, so callers get one item or an empty
			// sequence for other kinds of set target.
			if (Name is ISqlName name)
			{
				yield return name;
			}
		}

		public IEnumerable<SqlExpr> GetAssignedValues()
		{
			// Yields Expr only when it is a SqlExpr; other variable values give an empty sequence.
			if (Expr is SqlExpr value)
			{
				yield return value;
			}
		}

		/// <summary>
		/// Validation runs in the constructor chain, so a null member throws before any field is
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfAssignStat(ISqlSetTarget name, SqlOperator colonAssign, ISqlVariableValue expr) :
			this(MemberValidation(name, colonAssign, expr) ? name : default, colonAssign, expr, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlSetTarget name, SqlOperator colonAssign, ISqlVariableValue expr)
		{
			// The first null in the order Name, ColonAssign, Expr is the one reported, even when
			// several are null.
			string param =
				(null == name) ? nameof(Name) :
				(null == colonAssign) ? nameof(ColonAssign) :
				(null == expr) ? nameof(Expr) :
				default;

			if (null != param)
				throw new ArgumentNullException(paramName: param, message: "SfAssignStat must not contain null members.");

			return true;
		}

		/// <summary>
		/// __filler only separates this unvalidated overload; the Serializer passes 0, so
		/// deserialized nodes skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAssignStat(ISqlSetTarget name, SqlOperator colonAssign, ISqlVariableValue expr, int __filler) :
			base(0)
		{
			// Reading the static field makes sure this class's static initialization has run
			// before the node is used.
			_ = InitToken;
			Name = name;
			ColonAssign = colonAssign;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal SfAssignStat(ISqlSetTarget name, SqlOperator colonAssign, ISqlVariableValue expr, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(name, colonAssign, expr) ? name : default, colonAssign, expr)
		{ }

		[ExcludeFromCodeCoverage]
		protected SfAssignStat(ref LocationInfo locationInfo, ISqlSetTarget name, SqlOperator colonAssign, ISqlVariableValue expr) :
			base(ref locationInfo, false)
		{
			_ = InitToken;
			Name = name;
			ColonAssign = colonAssign;
			Expr = expr;
		}
		/// <summary>
		/// All three members stay null here, so consumers of such nodes must allow null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAssignStat(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfAssignStat(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfAssignStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SfAssignStat(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#region Pliant Generated Code

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.AssignStat; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order Name, ColonAssign, Expr matches SlotCount of 3; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Name);
				case 1: return slot.Fill(ColonAssign);
				case 2: return slot.Fill(Expr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static Zenletia.Common.AST.Factory<SfAssignStat, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SfAssignStat, Builder> Factory
		{
			// Created on first access and the same instance is returned afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SfAssignStat, Builder>
		{
			protected override SfAssignStat CreateErrorNode(ref LocationInfo location)
			{
				return new SfAssignStat(ref location);
			}
			protected override SfAssignStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfAssignStat(text);
			}
			public override Builder CreateBuilder(SfAssignStat node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Queries a copy of this instance.
		/// </summary>
		/// <returns>A <see cref="SfAssignStat"/> representing the copy of this instance.</returns>
		[ExcludeFromCodeCoverage]
		public SfAssignStat Copy(ISqlSetTarget name = null, ISqlVariableValue expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// ColonAssign always comes from this node, and null arguments keep the current Name or
			// Expr, so Copy can replace either one but never clear it.
			var result = SfEmit.Instance.CreateAssignStat(
				name ?? this.Name,
				this.ColonAssign,
				expr ?? this.Expr);

			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the context in slot order, including the operator, and a new
			// node is built from the results.
			return SfEmit.Instance.CreateAssignStat(
				ctx.Apply(this.Name),
				ctx.Apply(this.ColonAssign),
				ctx.Apply(this.Expr));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SfLanguageServices.Instance; }
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfAssignStat>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfAssignStat node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.ColonAssign);
				ctx.Write(node.Expr);
			}

			protected override SfAssignStat CreateObject(SerializerContext ctx)
			{
				// Reads follow the write order Name, ColonAssign, Expr; changing either method
				// alone would mismatch the casts.
				return new SfAssignStat(
					(ISqlSetTarget)ctx.Read(),
					(SqlOperator)ctx.Read(),
					(ISqlVariableValue)ctx.Read(),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfAssignStat>
		{
			public Builder(SfAssignStat origin = null) :
				base(origin)
			{
				if (null != origin)
				{
					// Only Name and Expr are taken from the origin; the operator is not a builder
					// member and is kept by Copy at build time.
					this.name.Value = origin.Name;
					this.expr.Value = origin.Expr;
				}
			}
			public override int TypeId
			{
				get { return SfConstants.AssignStat; }
			}

			private Member<ISqlSetTarget> name;
			public ISqlSetTarget Name
			{
				get { return this.name.Value; }
				// Null is rejected even when an origin exists, unlike the Body setter of the
				// as-string-body builder.
				set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlSetTarget where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// The slot is passed by ref so GetBuilder can store the nested builder in this
				// builder's own field.
				return this.GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlSetTarget
			{
				this.name.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlSetTarget> GetNameSlot()
			{
				// The static lambda returns a ref to the field, so the proxy works on this
				// builder's slot directly without capturing state.
				return CreateMemberProxy(this, static builder => ref builder.name);
			}

			private Member<ISqlVariableValue> expr;
			public ISqlVariableValue Expr
			{
				get { return this.expr.Value; }
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlVariableValue where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlVariableValue
			{
				this.expr.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlVariableValue> GetExprSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.expr);
			}

			protected override SfAssignStat BuildImpl()
			{
				// With an origin the result is a copy, where null slot values keep the origin's
				// members; otherwise SfEmit.AssignStat builds a new node with the comments, and a
				// missing member's ArgumentNullException is rethrown as the exception from
				// GetMissingMemberException.
				if (null != this.Origin)
					return this.Origin.Copy(name: this.name.GetValue(), expr: this.expr.GetValue(), trackerTokenSource: this.CopyTrackerToken);
				try
				{
					return SfEmit.Instance.AssignStat(
						name: this.name.GetValue(),
						expr: this.expr.GetValue(),
						comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion Pliant Generated Code
	}
}
