/*
 * Models an overwrite clause in a SQL syntax tree: a required overwrite keyword plus optional ALL
 * keyword, WHERE keyword and predicate expression. Nodes are immutable, so changes go through
 * Copy, Replace or the nested Builder, which all create new nodes through DrEmit. Children are
 * exposed through four fixed slots, and the nested Serializer writes and reads them in that same
 * order. NodeFactory supplies builders and error nodes for the shared factory machinery.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Sql.Ast;

public class DrOverwriteClause : DrCompound
{
	public readonly SqlKeyword Overwrite;

	public readonly Option<SqlKeyword> All;

	public readonly Option<SqlKeyword> Where;

	public readonly Option<SqlExpr> Predicate;

	public const string NodeName = "OverwriteClause";

	private static NodeFactory factory;

	private const long uniqueKey = 639276723716808015L;

	public bool IsAll => All.HasValue;

	/// <summary>
	/// Validates Overwrite first, then chains to the unvalidated constructor; the trailing 0 only
	/// picks that overload.
	/// </summary>
	internal DrOverwriteClause(SqlKeyword overwrite, Option<SqlKeyword> all, Option<SqlKeyword> where, Option<SqlExpr> predicate)
		: this((MemberValidation(overwrite) ? overwrite : null), all, where, predicate, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException naming Overwrite when it is null; the true result exists only
	/// so the check can run inside a constructor initializer.
	/// </summary>
	private static bool MemberValidation(SqlKeyword overwrite)
	{
		string paramName = ((overwrite == null) ? "Overwrite" : null);
		if (paramName != null)
		{
			throw new ArgumentNullException(paramName, "DrOverwriteClause must not contain null members.");
		}
		return true;
	}

	protected DrOverwriteClause(SqlKeyword overwrite, Option<SqlKeyword> all, Option<SqlKeyword> where, Option<SqlExpr> predicate, int __filler)
		: base(0)
	{
		Overwrite = overwrite;
		All = all;
		Where = where;
		Predicate = predicate;
	}

	/// <summary>
	/// Same validation as the plain constructor, but also records the source location and marks the
	/// node as not an error.
	/// </summary>
	internal DrOverwriteClause(SqlKeyword overwrite, Option<SqlKeyword> all, Option<SqlKeyword> where, Option<SqlExpr> predicate, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(overwrite) ? overwrite : null, all, where, predicate)
	{
	}

	protected DrOverwriteClause(ref LocationInfo locationInfo, SqlKeyword overwrite, Option<SqlKeyword> all, Option<SqlKeyword> where, Option<SqlExpr> predicate)
		: base(ref locationInfo, isError: false)
	{
		Overwrite = overwrite;
		All = all;
		Where = where;
		Predicate = predicate;
	}

	protected DrOverwriteClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	protected internal DrOverwriteClause(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Builds an error node at a location with every member left at its default; NodeFactory uses
	/// it.
	/// </summary>
	protected internal DrOverwriteClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	protected DrOverwriteClause(PlainAtom node)
		: base(node)
	{
	}

	protected override int AstType => DrConstants.OverwriteClause;

	/// <summary>
	/// Slot indices 0 to 3 must agree with SlotCount and with the serializer's write order; any
	/// other index throws.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch
		{
			0 => slot.Fill(Overwrite), 
			1 => All.Fill(ref slot), 
			2 => Where.Fill(ref slot), 
			3 => Predicate.Fill(ref slot), 
			_ => throw new ArgumentException("Index out of bounds"), 
		};
	}

	protected override int SlotCount => 4;

	/// <summary>
	/// Creates the factory on first access and returns the cached instance afterwards.
	/// </summary>
	public static Factory<DrOverwriteClause, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// A null argument keeps the current member, true puts in the standard keyword, and false
	/// clears it. For example, Copy(where: false) keeps ALL and the predicate but drops WHERE.
	/// Because predicate is a nullable Option, null keeps Predicate while a supplied Option
	/// replaces it. The new node is registered with the tracker through TrackCopy.
	/// </summary>
	public DrOverwriteClause Copy(bool? all = null, bool? where = null, Option<SqlExpr>? predicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		DrOverwriteClause drOverwriteClause = DrEmit.Instance.CreateOverwriteClause(Overwrite, all.HasValue ? ((all == true) ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.All : (Option<SqlKeyword>)Option.Empty) : All, where.HasValue ? ((where == true) ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Where : (Option<SqlKeyword>)Option.Empty) : Where, predicate ?? Predicate);
		TrackCopy(drOverwriteClause, trackerTokenSource);
		return drOverwriteClause;
	}

	protected override Compound Replace(ReplacerContext ctx)
	{
		// Applies the replacer to each child in slot order and emits a fresh node from the
		// results.
		return DrEmit.Instance.CreateOverwriteClause(ctx.Apply(Overwrite), ctx.Apply(All), ctx.Apply(Where), ctx.Apply(Predicate));
	}

	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<DrOverwriteClause>
	{
		public override long Key => 639276723716808015L;

		protected override void WriteChildren(DrOverwriteClause node, SerializerContext ctx)
		{
			ctx.Write(node.Overwrite);
			node.All.Serialize(ctx);
			node.Where.Serialize(ctx);
			node.Predicate.Serialize(ctx);
		}

		protected override DrOverwriteClause CreateObject(SerializerContext ctx)
		{
			// Reads the children in the same order WriteChildren wrote them. It uses the
			// constructor that skips the null check.
			return new DrOverwriteClause((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
		}
	}

	public class Builder : CompoundBuilder<DrOverwriteClause>
	{
		/// <summary>
		/// Null means "not set"; BuildImpl passes it to Copy, which keeps the origin's keyword.
		/// </summary>
		private bool? all = null;

		private bool? where = null;

		private BaseBuilder.Member<SqlExpr> predicate;

		public override int TypeId => DrConstants.OverwriteClause;

		public bool? All
		{
			get
			{
				return all;
			}
			set
			{
				all = value;
				SetModified();
			}
		}

		public bool? Where
		{
			get
			{
				return where;
			}
			set
			{
				where = value;
				SetModified();
			}
		}

		public SqlExpr Predicate
		{
			get
			{
				return predicate.Value;
			}
			set
			{
				predicate.SetValue(value, this);
			}
		}

		/// <summary>
		/// Each optional keyword present on the origin becomes true here. An absent one stays null,
		/// and the predicate is copied only if it exists.
		/// </summary>
		public Builder(DrOverwriteClause origin = null)
			: base(origin)
		{
			if (origin == null)
			{
				return;
			}
			if (origin.All.HasValue)
			{
				all = origin.All.HasValue;
			}
			if (origin.Where.HasValue)
			{
				where = origin.Where.HasValue;
			}
			if (origin.Predicate.HasValue)
			{
				predicate.Value = origin.Predicate.Value;
			}
		}

		public TBuilder GetPredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref predicate);
		}

		public void SetPredicateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			predicate.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetPredicateSlot()
		{
			return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.predicate);
		}

		protected override DrOverwriteClause BuildImpl()
		{
			if (base.Origin != null)
			{
				// With an origin, building goes through Copy, so unset keywords keep the origin's
				// values. The predicate prefers a child builder's output over the stored value.
				return base.Origin.Copy(all, where, Option.New(predicate.Builder?.Build() ?? predicate.Value), base.CopyTrackerToken);
			}
			try
			{
				// Without an origin, the node is created from scratch and includes the builder's
				// comments. A null-argument failure is rethrown as the builder's missing-member
				// exception.
				return DrEmit.Instance.OverwriteClause(all, where, predicate.Builder?.Build() ?? predicate.Value, base.Comments);
			}
			catch (ArgumentNullException internalException)
			{
				throw ((BaseBuilder.IBaseBuilder)this).GetMissingMemberException(internalException);
			}
		}
	}

	private class NodeFactory : Factory<DrOverwriteClause, Builder>
	{
		/// <summary>
		/// Supplies located error nodes to the shared factory.
		/// </summary>
		protected override DrOverwriteClause CreateErrorNode(ref LocationInfo location)
		{
			return new DrOverwriteClause(ref location);
		}

		protected override DrOverwriteClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new DrOverwriteClause(text);
		}

		/// <summary>
		/// Wraps an existing node in a Builder seeded from it.
		/// </summary>
		public override Builder CreateBuilder(DrOverwriteClause node)
		{
			return new Builder(node);
		}
	}
}
