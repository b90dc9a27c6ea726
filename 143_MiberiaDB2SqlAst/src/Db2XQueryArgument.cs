/*
 * Defines a DB2 syntax-tree node for an XQuery argument. It has three required children,
 * ValueExpression, Aas and Identifier, which MemberValidation checks for null. It also has two
 * optional keywords, By and Ref, each held as an Option that may be empty. GetSlot, the Serializer
 * and Replace all walk the five children in that order. The Builder tracks ValueExpression and
 * Identifier as members that can hold a node or a nested builder, and it tracks By and Ref as
 * nullable bools. Copy turns those bools back into Option keywords, and Aas is always reused from
 * the existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public class Db2XQueryArgument : Db2Compound
{
	#region Members
	public readonly Miberia.AnsiSql.AST.SqlExpr ValueExpression;

	public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;

	public readonly Miberia.AnsiSql.AST.SqlName Identifier;

	/// <summary>
	/// Empty when the argument has no BY keyword; Ref below works the same way for REF.
	/// </summary>
	public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> By;

	public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Ref;

	#endregion
	public const string NodeName = "XQueryArgument";
	[ExcludeFromCodeCoverage()]
	internal Db2XQueryArgument(Miberia.AnsiSql.AST.SqlExpr valueExpression, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlName identifier, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> by, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @ref) : this(MemberValidation(valueExpression, aas, identifier) ? valueExpression : null, aas, identifier, by, @ref, 0) { }
	[ExcludeFromCodeCoverage()]
	private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr valueExpression, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlName identifier)
	{
		// The first null member in declaration order is named, so a null valueExpression is
		// reported before a null aas or identifier.
		string parameterName = valueExpression == null ? "ValueExpression" : aas == null ? "Aas" : identifier == null ? "Identifier" : null;
		if (parameterName != null)
		{
			throw new System.ArgumentNullException(parameterName, "Db2XQueryArgument must not contain null members.");
		}
		return true;
	}
	[ExcludeFromCodeCoverage()]
	protected Db2XQueryArgument(Miberia.AnsiSql.AST.SqlExpr valueExpression, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlName identifier, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> by, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @ref, int __filler) : base(0)
	{
		this.ValueExpression = valueExpression;
		this.Aas = aas;
		this.Identifier = identifier;
		this.By = by;
		this.Ref = @ref;
	}
	[ExcludeFromCodeCoverage()]
	internal Db2XQueryArgument(Miberia.AnsiSql.AST.SqlExpr valueExpression, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlName identifier, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> by, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @ref, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valueExpression, aas, identifier) ? valueExpression : null, aas, identifier, by, @ref) { }
	[ExcludeFromCodeCoverage()]
	protected Db2XQueryArgument(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr valueExpression, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlName identifier, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> by, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @ref) : base(ref locationInfo, false)
	{
		this.ValueExpression = valueExpression;
		this.Aas = aas;
		this.Identifier = identifier;
		this.By = by;
		this.Ref = @ref;
	}
	[ExcludeFromCodeCoverage()]
	protected Db2XQueryArgument(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage()]
	protected internal Db2XQueryArgument(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
	{
	}
	[ExcludeFromCodeCoverage()]
	protected internal Db2XQueryArgument(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}
	[ExcludeFromCodeCoverage()]
	protected Db2XQueryArgument(Zenletia.Common.AST.PlainAtom node) : base(node)
	{
	}
	[ExcludeFromCodeCoverage()]
	protected override int AstType => Db2Constants.XQueryArgument;
	[ExcludeFromCodeCoverage()]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		switch (index)
		{
		case 0:
			return slot.Fill(ValueExpression);
		case 1:
			return slot.Fill(Aas);
		case 2:
			return slot.Fill(Identifier);
		case 3:
			return Zenletia.Common.AST.Slot.Make(ref slot, By);
		case 4:
			return Zenletia.Common.AST.Slot.Make(ref slot, Ref);
		}
		throw new System.ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage()]
	protected override int SlotCount => 5;
	#region Factory
	[ExcludeFromCodeCoverage()]
	public static new Zenletia.Common.AST.Factory<Db2XQueryArgument, Db2XQueryArgument.Builder> Factory => factory ?? (factory = new Db2XQueryArgument.NodeFactory());
	[ExcludeFromCodeCoverage()]
	private class NodeFactory : Zenletia.Common.AST.Factory<Db2XQueryArgument, Db2XQueryArgument.Builder>
	{
		protected override Db2XQueryArgument CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		{
			return new Db2XQueryArgument(ref location);
		}
		protected override Db2XQueryArgument CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		{
			return new Db2XQueryArgument(text);
		}
		public override Db2XQueryArgument.Builder CreateBuilder(Db2XQueryArgument node)
		{
			return new Db2XQueryArgument.Builder(node);
		}
	}
	/// <summary>
	/// Serializer.Key returns this value to identify this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723740586058L;
	private static Db2XQueryArgument.NodeFactory factory;

	#endregion
	#region Serializer
	[ExcludeFromCodeCoverage()]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2XQueryArgument>
	{
		public override long Key => uniqueKey;
		protected override void WriteChildren(Db2XQueryArgument node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.ValueExpression);
			ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Aas);
			ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.Identifier);
			// Each Option writes itself, so an empty By or Ref still takes its place in the
			// stream.
			node.By.Serialize(ctx);
			node.Ref.Serialize(ctx);
		}
		protected override Db2XQueryArgument CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The order must match WriteChildren: three ctx.Read casts for the required members,
			// then two Option reads for By and Ref; the filler constructor skips the null check.
			return new Db2XQueryArgument((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
		}
	}
	#endregion
	#region Builder
	[ExcludeFromCodeCoverage()]
	public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2XQueryArgument>
	{
		public Builder(Db2XQueryArgument origin = null) : base(origin)
		{
			if (origin != null)
			{
				this.valueExpression.Value = origin.ValueExpression;
				this.identifier.Value = origin.Identifier;
				if (origin.By.HasValue)
				{
					this.by = origin.By.HasValue;
				}
				if (origin.Ref.HasValue)
				{
					this.@ref = origin.Ref.HasValue;
				}
			}
		}
		public override int TypeId => Db2Constants.XQueryArgument;
		#region ValueExpression
		/// <summary>
		/// This holds either a finished SqlExpr or a nested builder for one; BuildImpl reads it
		/// through GetValue.
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> valueExpression;
		public Miberia.AnsiSql.AST.SqlExpr ValueExpression
		{
			get
			{
				return this.valueExpression.Value;
			}
			set
			{
				// Null is refused here even when an origin exists, unlike the nullable By and Ref
				// properties.
				this.valueExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ValueExpression value can't be null."), this);
			}
		}
		public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			// The member is passed by ref so that GetBuilder works on this builder's own field.
			return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.valueExpression);
		}
		public void SetValueExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
		{
			this.valueExpression.SetBuilder(builder, this);
		}
		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueExpressionSlot()
		{
			// The ref-returning lambda lets the proxy read and replace the builder's field
			// directly instead of a copy.
			return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2XQueryArgument.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (Db2XQueryArgument.Builder builder) => ref builder.valueExpression);
		}
		#endregion
		#region Identifier
		private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> identifier;
		public Miberia.AnsiSql.AST.SqlName Identifier
		{
			get
			{
				return this.identifier.Value;
			}
			set
			{
				this.identifier.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Identifier value can't be null."), this);
			}
		}
		public TBuilder GetIdentifierBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.identifier);
		}
		public void SetIdentifierBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
		{
			this.identifier.SetBuilder(builder, this);
		}
		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetIdentifierSlot()
		{
			return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2XQueryArgument.Builder, Miberia.AnsiSql.AST.SqlName>(this, (Db2XQueryArgument.Builder builder) => ref builder.identifier);
		}
		#endregion
		#region By
		/// <summary>
		/// With an origin, null means keep the origin's BY, true adds the BY keyword and false
		/// removes it, as Copy maps these values.
		/// </summary>
		private System.Nullable<bool> by;
		public System.Nullable<bool> By
		{
			get
			{
				return this.by;
			}
			set
			{
				this.by = value;
				SetModified();
			}
		}
		#endregion
		#region Ref
		private System.Nullable<bool> @ref;
		public System.Nullable<bool> Ref
		{
			get
			{
				return this.@ref;
			}
			set
			{
				this.@ref = value;
				SetModified();
			}
		}
		#endregion
		protected override Db2XQueryArgument BuildImpl()
		{
			if (this.Origin != null)
			{
				// The pending member values and flags go to Copy, where null arguments keep the
				// origin's values.
				return this.Origin.Copy(this.valueExpression.GetValue(), this.identifier.GetValue(), this.by, this.@ref, this.CopyTrackerToken);
			}
			try
			{
				// Without an origin, Db2Emit builds the node from the members and flags and never
				// receives Aas; a missing required member surfaces as an ArgumentNullException
				// that GetMissingMemberException rewraps.
				return Db2Emit.Instance.XQueryArgument(this.valueExpression.GetValue(), this.identifier.GetValue(), this.by, this.@ref, this.Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw this.GetMissingMemberException(e);
			}
		}
	}
	#endregion
	#region Public API

	[ExcludeFromCodeCoverage()]
	public Db2XQueryArgument Copy(Miberia.AnsiSql.AST.SqlExpr valueExpression = null, Miberia.AnsiSql.AST.SqlName identifier = null, System.Nullable<bool> by = null, System.Nullable<bool> @ref = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Null node arguments keep the current children. For by, true becomes the Keyword.By
		// keyword wrapped in an Option, false becomes Option.Empty, and null keeps this.By; @ref
		// is handled the same way with Keyword.Ref. Aas is always reused.
		Db2XQueryArgument copy = global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateXQueryArgument(
			valueExpression ?? this.ValueExpression,
			this.Aas,
			identifier ?? this.Identifier,
			by.HasValue ? (by.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.By : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.By,
			@ref.HasValue ? (@ref.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Ref : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.Ref);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	#endregion
	#region Replacement Support

	[ExcludeFromCodeCoverage()]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Replace passes every child, including the two Options, through ctx.Apply and builds a
		// new node through Db2Emit.
		return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateXQueryArgument(ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.ValueExpression), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Aas), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Identifier), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.By), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Ref));
	}
	#endregion
	#region Visitor Support
	#endregion
}
