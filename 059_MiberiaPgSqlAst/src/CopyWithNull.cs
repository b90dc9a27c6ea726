/*
 * Models a node with a required keyword in Null, an optional AS keyword in Aas and a required
 * expression in Value, usable as an IPgCopyWithOption. The internal constructors reject a null
 * Null or Value, while the protected and error constructors assign or skip members without checks.
 * GetSlot, Replace, Copy and the nested Serializer handle the members in the fixed order Null,
 * Aas, Value. The nested Builder tracks AS as a nullable bool and Value as a member that can hold
 * either a node or a child builder. It then builds either by copying an origin or by emitting a
 * fresh node through PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Cmp = System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgCopyWithNull : Ast.PgCompound, Ast.IPgCopyWithOption
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Null;
		/// <summary>
		/// An empty Option means the node has no AS token.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Aas;
		public readonly Miberia.AnsiSql.AST.SqlExpr Value;

		/// <summary>
		/// Only Null and Value are validated; Aas is an Option and can legitimately be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCopyWithNull(Miberia.AnsiSql.AST.SqlKeyword @null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlExpr value)
			: this(MemberValidation(@null, value) ? @null : null, aas, value, 0)
		{
		}
		/// <summary>
		/// Null is checked before Value, so the exception names Null when both are missing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @null, Miberia.AnsiSql.AST.SqlExpr value)
		{
			var errorMemberName = (null == @null)
				? nameof(Null)
				: (null == value)
					? nameof(Value)
					: null;
			if (errorMemberName != null) throw new ArgumentNullException(errorMemberName, "PgCopyWithNull must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithNull(Miberia.AnsiSql.AST.SqlKeyword @null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlExpr value, int __filler)
			: base(0)
		{
			this.Null = @null;
			this.Aas = aas;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal PgCopyWithNull(Miberia.AnsiSql.AST.SqlKeyword @null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlExpr value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@null, value) ? @null : null, aas,
				value)
		{
		}

		/// <summary>
		/// Passes false as the error flag, so nodes built with location info are marked as
		/// non-error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCopyWithNull(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlExpr value)
			: base(ref locationInfo, false)
		{
			this.Null = @null;
			this.Aas = aas;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithNull(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgCopyWithNull(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgCopyWithNull(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithNull(PlainAtom node)
			: base(node)
		{
		}

		public const string NodeName = "CopyWithNull";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PgConstants.CopyWithNull;
			}
		}

		/// <summary>
		/// Slot 1 is filled by the Option itself, so an empty Aas still occupies its index; indexes
		/// outside 0..2 throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Null);
				case 1: return this.Aas.Fill(ref slot);
				case 2: return slot.Fill(this.Value);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static Zenletia.Common.AST.Factory<Ast.PgCopyWithNull, Ast.PgCopyWithNull.Builder> factory;

		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<Ast.PgCopyWithNull, Ast.PgCopyWithNull.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// aas is three-way: null keeps this.Aas, true supplies a fresh AS keyword and false
		/// empties it, while a null value keeps this.Value and Null always comes from this node;
		/// for example, Copy(aas: false) on a node with AS returns the same Null and Value without
		/// AS.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Ast.PgCopyWithNull Copy(bool? aas = null, Miberia.AnsiSql.AST.SqlExpr value = null
			, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Ast.PgEmit.Instance.CreateCopyWithNull(Null,
				aas == null ? this.Aas :
				aas.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : (Option<SqlKeyword>)Option.Empty, value ?? this.Value
			);

			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		private const long uniqueKey = 639276723731625810L;

		/// <summary>
		/// Rebuilds the node from the replacer's result for each member, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return Ast.PgEmit.Instance.CreateCopyWithNull(
				ctx.Apply(this.Null),
				ctx.Apply(this.Aas),
				ctx.Apply(this.Value)
			);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Ast.PgCopyWithNull, Ast.PgCopyWithNull.Builder>
		{
			protected override Ast.PgCopyWithNull CreateErrorNode(ref LocationInfo location)
			{
				return new Ast.PgCopyWithNull(ref location);
			}

			protected override Ast.PgCopyWithNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Ast.PgCopyWithNull(text);
			}

			public override Builder CreateBuilder(Ast.PgCopyWithNull node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Aas is written through the Option's own Serialize between the two plain writes, and
		/// CreateObject reads the three parts back in that same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Cmp::ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Ast.PgCopyWithNull>
		{
			public override long Key
			{
				get { return PgCopyWithNull.uniqueKey; }
			}

			protected override void WriteChildren(PgCopyWithNull node, SerializerContext ctx)
			{
				ctx.Write(node.Null);
				node.Aas.Serialize(ctx);
				ctx.Write(node.Value);
			}

			protected override PgCopyWithNull CreateObject(SerializerContext ctx)
			{
				return new PgCopyWithNull((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					 Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx)
				, (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
			}
		}

[ExcludeFromCodeCoverage]
public new class Builder : Zenletia.Common.AST.CompoundBuilder<Ast.PgCopyWithNull>
{
	/// <summary>
	/// aas uses the same three-way meaning as Copy; value holds either a node or a child builder.
	/// </summary>
	private bool? aas;
	private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;

	/// <summary>
	/// aas becomes true only when the origin has AS and otherwise stays null; the origin's Value is
	/// copied straight into the member rather than through the Value setter.
	/// </summary>
	public Builder(Ast.PgCopyWithNull origin = null)
		: base(origin)
	{
		if (origin != null)
		{
			if (origin.Aas.HasValue)
			{
				this.aas = origin.Aas.HasValue;
			}
			value.Value = origin.Value;
		}
	}

	public override int TypeId
	{
		get { return PgConstants.CopyWithNull; }
	}

	public bool? Aas
	{
		get { return aas; }
		set
		{
			aas = value;
			SetModified();
		}
	}

	public Miberia.AnsiSql.AST.SqlExpr Value
	{
		get { return value.Value; }
		// Null is rejected whether or not the builder has an origin.
		set
		{
			this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
		}
	}

	/// <summary>
	/// Obtains a typed child builder for Value from the given factory, stored in the same member
	/// slot.
	/// </summary>
	public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		 where TNode : Miberia.AnsiSql.AST.SqlExpr
		 where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
	{
		return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref value);
	}

	public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
		 where TNode : Miberia.AnsiSql.AST.SqlExpr
	{
		this.value.SetBuilder(builder, this);
	}

	/// <summary>
	/// The static lambda returns a reference to this builder's field, so the proxy reads and writes
	/// the live member.
	/// </summary>
	public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
	{
		return CreateMemberProxy(this, static builder => ref builder.value);
	}

	protected override Ast.PgCopyWithNull BuildImpl()
	{
		if (Origin != null)
		{
			// The origin path keeps Null from the origin; an aas that matches the origin's
			// passes null, which keeps the origin's AS token.
			return Origin.Copy(   this.aas == Origin.Aas.HasValue ? null : this.aas
			,   this.value.GetValue()
			, this.CopyTrackerToken);
		}

		// The fresh path passes no Null keyword: PgEmit receives only the value, the aas flag and
		// the comments, and a null-argument failure is rethrown through GetMissingMemberException.
		try
		{
			return Ast.PgEmit.Instance.CopyWithNull(this.value.GetValue(), 
			  this.aas
			, this.Comments);
		}
		catch (ArgumentNullException exc)
		{
			throw GetMissingMemberException(exc);
		}
	}
}
	}
}
