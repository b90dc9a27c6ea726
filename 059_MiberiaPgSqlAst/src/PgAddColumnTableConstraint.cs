/*
 * Represents one immutable syntax-tree node that holds a required table constraint definition and
 * an optional PgNotValid child. The internal constructors reject a null constraint and then pass
 * on to protected constructors that store the fields. The other constructors build error or
 * text-only nodes that set no members. The children are exposed as two ordered slots, and Copy,
 * Replace, the Serializer and the Builder all rebuild nodes from those same two members, with the
 * Serializer writing and reading them in slot order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
/// <summary>
/// The node has exactly two child slots: index 0 is TableConstraint and index 1 is NotValid.
/// </summary>
public class PgAddColumnTableConstraint : SqlAddColumnElement, IPgAst
{
	public readonly SqlTableConstraintDefinition TableConstraint;
	/// <summary>
	/// NotValid can be empty, and an empty value is kept as-is by Copy, GetSlot and serialization.
	/// </summary>
	public readonly Option<PgNotValid> NotValid;

	[ExcludeFromCodeCoverage]
	internal PgAddColumnTableConstraint(SqlTableConstraintDefinition tableConstraint, Option<PgNotValid> notValid) :
	this(MemberValidation(tableConstraint) ? tableConstraint : null, notValid, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlTableConstraintDefinition tableConstraint)
	{
		string message = null;
		if (tableConstraint == null)
		{
			// The member name becomes the paramName of the ArgumentNullException, so the error
			// names the missing field.
			message = nameof(TableConstraint);
		}

		if (message != null)
		{
			throw new ArgumentNullException(message, $"{nameof(PgAddColumnTableConstraint)} must not contain null members.");
		}
		else
		{
			return true;
		}
	}

	[ExcludeFromCodeCoverage]
	protected PgAddColumnTableConstraint(SqlTableConstraintDefinition tableConstraint, Option<PgNotValid> notValid, int __filler) : base(0)
	{
		_ = InitToken;
		this.TableConstraint = tableConstraint;
		this.NotValid = notValid;
	}

	[ExcludeFromCodeCoverage]
	internal PgAddColumnTableConstraint(SqlTableConstraintDefinition tableConstraint, Option<PgNotValid> notValid, ref LocationInfo locationInfo) :
	this(ref locationInfo, MemberValidation(tableConstraint) ? tableConstraint : null, notValid)
	{
	}

	[ExcludeFromCodeCoverage]
	protected PgAddColumnTableConstraint(ref LocationInfo locationInfo, SqlTableConstraintDefinition tableConstraint, Option<PgNotValid> notValid) :
	base(ref locationInfo, false)
	{
		_ = InitToken;
		this.TableConstraint = tableConstraint;
		this.NotValid = notValid;
	}

	[ExcludeFromCodeCoverage]
	protected PgAddColumnTableConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal PgAddColumnTableConstraint(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal PgAddColumnTableConstraint(ref LocationInfo locationInfo) :
	base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected PgAddColumnTableConstraint(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}

	public const string NodeName = "AddColumnTableConstraint";

	/// <summary>
	/// Returned as the Serializer's Key to tag serialized data as this node type.
	/// </summary>
	private const long uniqueKey = 639276723731420226L;

	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return PgConstants.AddColumnTableConstraint;
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// The slot order here must match SlotCount and the order the Serializer writes.
		if (index == 0)
		{
			return slot.Fill(this.TableConstraint);
		}
		else if (index == 1)
		{
			// The Option fills the slot itself, so an empty NotValid is handled by the Option's
			// own Fill.
			return this.NotValid.Fill(ref slot);
		}

		// Any other index, including a negative one, throws.
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PgAddColumnTableConstraint, Builder>
	{
		protected override PgAddColumnTableConstraint CreateErrorNode(ref LocationInfo location)
		{
			return new PgAddColumnTableConstraint(ref location);
		}

		protected override PgAddColumnTableConstraint CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PgAddColumnTableConstraint(text);
		}

		public override Builder CreateBuilder(PgAddColumnTableConstraint node)
		{
			return new Builder(node);
		}
	}

	static PgAddColumnTableConstraint()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	private static readonly Nil InitToken;
	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<PgAddColumnTableConstraint, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	/// <summary>Copies the node</summary>
	/// <returns>A deep copy of this node</returns>
	[ExcludeFromCodeCoverage]
	public new PgAddColumnTableConstraint Copy(
		SqlTableConstraintDefinition tableConstraint = default,
		Option<PgNotValid>? notValid = default,
		ICopyTrackerTokenSource trackerTokenSource = default)
	{
		// A null argument keeps the current member. Because notValid is a nullable Option, leaving
		// it out keeps this.NotValid, while passing an empty Option replaces it with empty.
		PgAddColumnTableConstraint copy = PgEmit.Instance.CreateAddColumnTableConstraint(
			tableConstraint ?? this.TableConstraint,
			notValid ?? this.NotValid
			);
		// Links the new copy to this node through the optional token source.
		this.TrackCopy(copy, trackerTokenSource);

		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child goes through the replacer context, and a new node is emitted from the results
		// rather than changing this one.
		return PgEmit.Instance.CreateAddColumnTableConstraint(
			ctx.Apply(this.TableConstraint),
			ctx.Apply(this.NotValid)
			);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PgAddColumnTableConstraint>
	{
		public override long Key { get { return PgAddColumnTableConstraint.uniqueKey; } }

		protected override void WriteChildren(PgAddColumnTableConstraint node, SerializerContext ctx)
		{
			// Writes TableConstraint and then NotValid. CreateObject reads them back in this same
			// order.
			ctx.Write(node.TableConstraint);
			node.NotValid.Serialize(ctx);
		}

		protected override PgAddColumnTableConstraint CreateObject(SerializerContext ctx)
		{
			// Uses the filler overload, so a null constraint read from the stream is not rejected.
			return new PgAddColumnTableConstraint(
				(SqlTableConstraintDefinition)ctx.Read(),
				Option<PgNotValid>.Read(ctx),
				0
				);
		}
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
		get
		{
			return PgLanguageServices.Instance;
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PgAddColumnTableConstraint>
	{
		/// <summary>
		/// Each Member holds either a plain value or a nested builder for that child.
		/// </summary>
		private Member<SqlTableConstraintDefinition> tableConstraint;
		private Member<PgNotValid> notValid;

		[ExcludeFromCodeCoverage]
		public Builder(PgAddColumnTableConstraint origin = null) : base(origin)
		{
			if (origin != null)
			{
				this.tableConstraint.Value = origin.TableConstraint;
				// An empty NotValid on the origin leaves the notValid member unset.
				if (origin.NotValid.HasValue)
					this.notValid.Value = origin.NotValid.Value;
			}
		}

		[ExcludeFromCodeCoverage]
		public override int TypeId { get { return PgConstants.AddColumnTableConstraint; } }

		[ExcludeFromCodeCoverage]
		public SqlTableConstraintDefinition TableConstraint
		{
			get => tableConstraint.Value;
			// Throws at once on null, so a missing constraint shows up at the point of assignment.
			set => tableConstraint.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(TableConstraint) + " value can't be null."), this);
		}

		[ExcludeFromCodeCoverage]
		public TBuilder GetTableConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlTableConstraintDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder<SqlTableConstraintDefinition, TNode, TBuilder>(factory, ref tableConstraint);
		}

		[ExcludeFromCodeCoverage]
		public SqlTableConstraintDefinition.Builder GetTableConstraintBuilder()
		{
			return GetTableConstraintBuilder(SqlTableConstraintDefinition.Factory);
		}

		[ExcludeFromCodeCoverage]
		public void SetTableConstraintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : 
			SqlTableConstraintDefinition
		{
			tableConstraint.SetBuilder(builder, this);
		}

		[ExcludeFromCodeCoverage]
		public MemberProxy<SqlTableConstraintDefinition> GetTableConstraintSlot()
		{
			return CreateMemberProxy<Builder, SqlTableConstraintDefinition>(this, static (builder) => ref builder.tableConstraint);
		}

		[ExcludeFromCodeCoverage]
		public PgNotValid NotValid
		{
			get => notValid.Value;
			// There is no null check here, unlike TableConstraint, because this child is optional.
			set => notValid.SetValue(value, this);
		}

		[ExcludeFromCodeCoverage]
		public TBuilder GetNotValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : PgNotValid where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder<PgNotValid, TNode, TBuilder>(factory, ref notValid);
		}

		[ExcludeFromCodeCoverage]
		public void SetNotValidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgNotValid
		{
			notValid.SetBuilder(builder, this);
		}

		[ExcludeFromCodeCoverage]
		public MemberProxy<PgNotValid> GetNotValidSlot()
		{
			return CreateMemberProxy<Builder, PgNotValid>(this, static (builder) => ref builder.notValid);
		}

		[ExcludeFromCodeCoverage]
		protected override PgAddColumnTableConstraint BuildImpl()
		{
			// When the builder started from an existing node, it builds by copying that node with
			// the collected members. A nested NotValid builder takes priority over a directly set
			// value.
			if (Origin != null)
			{
				return Origin.Copy(
					this.tableConstraint.GetValue(),
					Option.New(notValid.Builder?.Build() ?? notValid.Value),
					CopyTrackerToken
					);
			}

			try
			{
				// With no origin, a fresh node is emitted. The ArgumentNullException raised for an
				// unset constraint is turned into a missing-member exception.
				return PgEmit.Instance.AddColumnTableConstraint(
					this.tableConstraint.GetValue(),
					notValid.Builder?.Build() ?? notValid.Value
					);
			}
			catch (ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}

}
} // Miberia.Pg.Sql.Ast
