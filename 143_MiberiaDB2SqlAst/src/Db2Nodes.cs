/*
 * Defines two immutable DB2 SQL syntax-tree nodes, one for a PARAMETER CCSID clause and one for a
 * PREDICATES WHEN clause. Each node has validating constructors and error-node constructors,
 * positional child slots, Copy and Replace, a serializer exported through MEF, and a mutable
 * Builder. The internal constructors first run MemberValidation, which throws for the first null
 * member, and then chain to a protected constructor that stores the fields. A Builder either
 * copies its origin through Copy, keeping members that were not edited, or creates a fresh node
 * through Db2Emit. Each serializer writes children in the same order its CreateObject reads them
 * back.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

//parameterCcsid: PARAMETER CCSID UNICODE | ASCII;
[ExcludeFromCodeCoverage]
public class Db2ParameterCcsid : SqlCompound, IDb2Ast, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption
{
	public const string NodeName = "ParameterCcsid";
	/// <summary>
	/// Set from Db2LanguageServices.InitToken in the static constructor, and read by every instance
	/// constructor, so creating any node first makes the language-services type initialize.
	/// </summary>
	private static readonly Nil InitToken;
	/// <summary>
	/// Created on the first read of the Factory property and reused afterwards.
	/// </summary>
	private static NodeFactory factory;
	/// <summary>
	/// Returned as the serializer's Key so serialized data can be matched back to this node type;
	/// the other node in this file uses a different value.
	/// </summary>
	private const long uniqueKey = 639276723740728218L;

	/// <summary>
	/// MemberValidation either returns true or throws, so the conditional only exists to run
	/// validation inside the chained call, and the default! branch is never taken.
	/// </summary>
	internal Db2ParameterCcsid(SqlKeyword parameter, Db2CcsidAsciiUnicode ccsid)
		: this(MemberValidation(parameter, ccsid) ? parameter : default!, ccsid, 0)
	{
	}
	public readonly SqlKeyword Parameter;
	public readonly Db2CcsidAsciiUnicode Ccsid;

	/// <summary>
	/// Members are checked in declaration order and only the first null is reported, so if both are
	/// null the exception names Parameter.
	/// </summary>
	private static bool MemberValidation(SqlKeyword parameter, Db2CcsidAsciiUnicode ccsid)
	{
		string missing = parameter is null ? "Parameter" : ccsid is null ? "Ccsid" : null;
		if (missing != null)
		{
			throw new ArgumentNullException(missing, "Db2ParameterCcsid must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int only separates this overload from the validating one that has the same member
	/// parameters; it skips validation, and the serializer uses it.
	/// </summary>
	protected Db2ParameterCcsid(SqlKeyword parameter, Db2CcsidAsciiUnicode ccsid, int __filler)
		: base(0)
	{
		_ = InitToken;
		Parameter = parameter;
		Ccsid = ccsid;
	}

	/// <summary>
	/// Same validation as the other internal constructor, but the node keeps a source location and
	/// is marked as not being an error.
	/// </summary>
	internal Db2ParameterCcsid(SqlKeyword parameter, Db2CcsidAsciiUnicode ccsid, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(parameter, ccsid) ? parameter : null, ccsid)
	{
	}

	protected Db2ParameterCcsid(ref LocationInfo locationInfo, SqlKeyword parameter, Db2CcsidAsciiUnicode ccsid)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		Parameter = parameter;
		Ccsid = ccsid;
	}

	/// <summary>
	/// Members stay null; whether the node counts as an error is decided by the caller.
	/// </summary>
	protected Db2ParameterCcsid(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Error node built from raw text tokens; NodeFactory uses it when it cannot build members.
	/// </summary>
	protected internal Db2ParameterCcsid(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Error node at a location, always flagged as an error, with both members left null.
	/// </summary>
	protected internal Db2ParameterCcsid(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	protected Db2ParameterCcsid(PlainAtom node)
		: base(node)
	{
		_ = InitToken;
	}

	protected override int AstType => Db2Constants.ParameterCcsid;

	/// <summary>
	/// Slot 0 exposes the keyword as an atom and slot 1 exposes the CCSID as a compound, matching
	/// SlotCount of 2; any other index throws.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill((Atom)Parameter);
		}
		if (index == 1)
		{
			return slot.Fill((ICompound)Ccsid);
		}
		throw new ArgumentException("Index out of bounds");
	}

	protected override int SlotCount => 2;

	public static Factory<Db2ParameterCcsid, Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// The Parameter keyword is always reused, and a null ccsid keeps the current one; TrackCopy
	/// then links the new node to this one through the optional token source.
	/// </summary>
	public Db2ParameterCcsid Copy(Db2CcsidAsciiUnicode ccsid = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		Db2ParameterCcsid copy = Db2Emit.Instance.CreateParameterCcsid(Parameter, ccsid ?? Ccsid);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Each child goes through the replacer context, and a new node is always built from the
	/// results, even if no child changed.
	/// </summary>
	protected override Compound Replace(ReplacerContext ctx)
	{
		return Db2Emit.Instance.CreateParameterCcsid(ctx.Apply<SqlKeyword>(Parameter), ctx.Apply<Db2CcsidAsciiUnicode>(Ccsid));
	}

	public override LanguageServices Services => Db2LanguageServices.Instance;

	static Db2ParameterCcsid()
	{
		InitToken = Db2LanguageServices.InitToken;
	}

	private class NodeFactory : Factory<Db2ParameterCcsid, Builder>
	{
		protected override Db2ParameterCcsid CreateErrorNode(ref LocationInfo location)
		{
			return new Db2ParameterCcsid(ref location);
		}

		protected override Db2ParameterCcsid CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new Db2ParameterCcsid(text);
		}

		public override Builder CreateBuilder(Db2ParameterCcsid node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Exported as ISerializerDelegate so a MEF container can find it among the serializers.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<Db2ParameterCcsid>
	{
		public override long Key => uniqueKey;

		/// <summary>
		/// The write order here must stay the same as the read order in CreateObject, or
		/// deserialized members would swap.
		/// </summary>
		protected override void WriteChildren(Db2ParameterCcsid node, SerializerContext ctx)
		{
			ctx.Write<SqlKeyword>(node.Parameter);
			ctx.Write<Db2CcsidAsciiUnicode>(node.Ccsid);
		}

		protected override Db2ParameterCcsid CreateObject(SerializerContext ctx)
		{
			// Uses the filler overload, so deserialization stores what was read without null
			// validation.
			return new Db2ParameterCcsid((SqlKeyword)ctx.Read(), (Db2CcsidAsciiUnicode)ctx.Read(), 0);
		}
	}

	/// <summary>
	/// Only Ccsid can be edited; the Parameter keyword comes from the origin through Copy, or from
	/// Db2Emit when there is no origin.
	/// </summary>
	public class Builder : CompoundBuilder<Db2ParameterCcsid>
	{
		private BaseBuilder.Member<Db2CcsidAsciiUnicode> ccsid;

		public Builder(Db2ParameterCcsid origin = null)
			: base(origin)
		{
			if (origin is not null)
			{
				ccsid.Value = origin.Ccsid;
			}
		}

		public override int TypeId => Db2Constants.ParameterCcsid;

		public Db2CcsidAsciiUnicode Ccsid
		{
			get => ccsid.Value;
			// Null is rejected here, but a builder with no origin that never sets Ccsid still
			// holds null until BuildImpl reports it.
			set => ccsid.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Ccsid value can't be null."), this);
		}

		public TBuilder GetCcsidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Db2CcsidAsciiUnicode
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2CcsidAsciiUnicode, TNode, TBuilder>(factory, ref ccsid);
		}

		public void SetCcsidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2CcsidAsciiUnicode
		{
			ccsid.SetBuilder((IAstBuilder<Db2CcsidAsciiUnicode>)builder, this);
		}

		public MemberProxy<Db2CcsidAsciiUnicode> GetCcsidSlot()
		{
			// The static lambda returns a reference to the builder's own field, so the proxy reads
			// and writes the same storage as the Ccsid property.
			return BaseBuilder.CreateMemberProxy<Builder, Db2CcsidAsciiUnicode>(this, static (Builder builder) => ref builder.ccsid);
		}

		/// <summary>
		/// With an origin, an unset ccsid gives null, and Copy then keeps the origin's CCSID.
		/// Without an origin, the ArgumentNullException raised while building is turned into the
		/// builder's missing-member exception.
		/// </summary>
		protected override Db2ParameterCcsid BuildImpl()
		{
			if (Origin is not null)
			{
				return Origin.Copy(ccsid.GetValue(), CopyTrackerToken);
			}
			try
			{
				return Db2Emit.Instance.ParameterCcsid(ccsid.GetValue(), Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}

//predicateSpecification: PREDICATES WHEN comparisonOperator comparisonExpression (AND ARKFILTER USING dataFilterOptions)?;
[ExcludeFromCodeCoverage]
public class Db2PredicateSpecification : SqlCompound, IDb2Ast, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption
{
	public const string NodeName = "PredicateSpecification";
	private static readonly Nil InitToken;
	private static NodeFactory factory;
	private const long uniqueKey = 639276723740731244L;

	/// <summary>
	/// Same validating pattern as the CCSID node, with five members; the unreachable default!
	/// branch only carries the validation call.
	/// </summary>
	internal Db2PredicateSpecification(Db2Keyword pREDICATES, SqlKeyword when, Db2ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions)
		: this(MemberValidation(pREDICATES, when, comparisonOperator, comparisonExpressions, dataFilterOptions) ? pREDICATES : default!, when, comparisonOperator, comparisonExpressions, dataFilterOptions, 0)
	{
	}

	public readonly Db2Keyword PREDICATES;
	public readonly SqlKeyword When;
	public readonly Db2ComparisonOperator ComparisonOperator;
	public readonly Choice<SqlLiteralExpr, Db2ExpressionAs> ComparisonExpressions;
	public readonly Sequence<Db2DataFilterOptions> DataFilterOptions;

	/// <summary>
	/// Checked in the order PREDICATES, When, ComparisonOperator, ComparisonExpressions,
	/// DataFilterOptions. The choice counts as missing when its Value is null, and the options
	/// sequence must be non-null.
	/// </summary>
	private static bool MemberValidation(Db2Keyword pREDICATES, SqlKeyword when, Db2ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions)
	{
		string missing = pREDICATES is null ? "PREDICATES"
			: when is null ? "When"
			: comparisonOperator is null ? "ComparisonOperator"
			: comparisonExpressions.Value is null ? "ComparisonExpressions"
			: dataFilterOptions is null ? "DataFilterOptions"
			: null;
		if (missing != null)
		{
			throw new ArgumentNullException(missing, "Db2PredicateSpecification must not contain null members.");
		}
		return true;
	}

	protected Db2PredicateSpecification(Db2Keyword pREDICATES, SqlKeyword when, Db2ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions, int __filler)
		: base(0)
	{
		_ = InitToken;
		PREDICATES = pREDICATES;
		When = when;
		this.ComparisonOperator = comparisonOperator;
		ComparisonExpressions = comparisonExpressions;
		DataFilterOptions = dataFilterOptions;
	}

	internal Db2PredicateSpecification(Db2Keyword pREDICATES, SqlKeyword when, Db2ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(pREDICATES, when, comparisonOperator, comparisonExpressions, dataFilterOptions) ? pREDICATES : null, when, comparisonOperator, comparisonExpressions, dataFilterOptions)
	{
	}

	protected Db2PredicateSpecification(ref LocationInfo locationInfo, Db2Keyword pREDICATES, SqlKeyword when, Db2ComparisonOperator comparisonOperator, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions, Sequence<Db2DataFilterOptions> dataFilterOptions)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		PREDICATES = pREDICATES;
		When = when;
		this.ComparisonOperator = comparisonOperator;
		ComparisonExpressions = comparisonExpressions;
		DataFilterOptions = dataFilterOptions;
	}

	protected Db2PredicateSpecification(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	protected internal Db2PredicateSpecification(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken;
	}

	protected internal Db2PredicateSpecification(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	protected Db2PredicateSpecification(PlainAtom node)
		: base(node)
	{
		_ = InitToken;
	}

	protected override int AstType => Db2Constants.PredicateSpecification;

	/// <summary>
	/// Indices 0 to 2 are single atoms, while the choice and the sequence at 3 and 4 fill the slot
	/// themselves; this matches SlotCount of 5.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill((Atom)PREDICATES);
			case 1:
				return slot.Fill((Atom)When);
			case 2:
				return slot.Fill((Atom)this.ComparisonOperator);
			case 3:
				return ComparisonExpressions.Fill(ref slot);
			case 4:
				return DataFilterOptions.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	protected override int SlotCount => 5;

	public static Factory<Db2PredicateSpecification, Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// The PREDICATES and WHEN keywords are always reused. An operator value leads to a new
	/// operator node with no comments, and a null one keeps the existing node. A choice whose Kind
	/// is default counts as not given, and null options keep the current sequence.
	/// </summary>
	public Db2PredicateSpecification Copy(ComparisonOperator? comparisonOperator = default, Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions = default, Sequence<Db2DataFilterOptions> dataFilterOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		Db2PredicateSpecification copy = Db2Emit.Instance.CreatePredicateSpecification(
			PREDICATES,
			When,
			comparisonOperator.HasValue ? Db2Emit.Instance.ComparisonOperator(comparisonOperator.Value, default(Comments)) : this.ComparisonOperator,
			comparisonExpressions.Kind == default ? ComparisonExpressions : comparisonExpressions,
			dataFilterOptions ?? DataFilterOptions);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	protected override Compound Replace(ReplacerContext ctx)
	{
		return Db2Emit.Instance.CreatePredicateSpecification(
			ctx.Apply<Db2Keyword>(PREDICATES),
			ctx.Apply<SqlKeyword>(When),
			ctx.Apply<Db2ComparisonOperator>(this.ComparisonOperator),
			ctx.Apply<SqlLiteralExpr, Db2ExpressionAs>(ComparisonExpressions),
			ctx.Apply<Db2DataFilterOptions>(DataFilterOptions));
	}

	public override LanguageServices Services => Db2LanguageServices.Instance;

	static Db2PredicateSpecification()
	{
		InitToken = Db2LanguageServices.InitToken;
	}

	private class NodeFactory : Factory<Db2PredicateSpecification, Builder>
	{
		protected override Db2PredicateSpecification CreateErrorNode(ref LocationInfo location)
		{
			return new Db2PredicateSpecification(ref location);
		}

		protected override Db2PredicateSpecification CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new Db2PredicateSpecification(text);
		}

		public override Builder CreateBuilder(Db2PredicateSpecification node)
		{
			return new Builder(node);
		}
	}

	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<Db2PredicateSpecification>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(Db2PredicateSpecification node, SerializerContext ctx)
		{
			ctx.Write<Db2Keyword>(node.PREDICATES);
			ctx.Write<SqlKeyword>(node.When);
			ctx.Write<Db2ComparisonOperator>(node.ComparisonOperator);
			// The choice and the sequence serialize themselves, and CreateObject reads them back
			// with their static Read methods in the same order.
			node.ComparisonExpressions.Serialize(ctx);
			node.DataFilterOptions.Serialize(ctx);
		}

		protected override Db2PredicateSpecification CreateObject(SerializerContext ctx)
		{
			return new Db2PredicateSpecification(
				(Db2Keyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(Db2ComparisonOperator)ctx.Read(),
				Choice<SqlLiteralExpr, Db2ExpressionAs>.Read(ctx),
				Sequence<Db2DataFilterOptions>.Read(ctx),
				0);
		}
	}

	/// <summary>
	/// The operator is stored as an enum value, not as a node. Expressions and filter options are
	/// held either as plain values or through child builders that are created lazily.
	/// </summary>
	public class Builder : CompoundBuilder<Db2PredicateSpecification>
	{
		private ComparisonOperator comparisonOperator;
		private Choice<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressions;
		private ChoiceBuilder<SqlLiteralExpr, Db2ExpressionAs> comparisonExpressionsBuilder;
		private Sequence<Db2DataFilterOptions> dataFilterOptions;
		private SequenceBuilder<Db2DataFilterOptions> dataFilterOptionsBuilder;

		public Builder(Db2PredicateSpecification origin = null)
			: base(origin)
		{
			if (origin is not null)
			{
				// The origin node's Kind is cast to the enum, so BuildImpl can later tell whether
				// the operator was changed.
				comparisonOperator = (ComparisonOperator)origin.ComparisonOperator.Kind;
				comparisonExpressions = origin.ComparisonExpressions;
				dataFilterOptions = origin.DataFilterOptions;
			}
		}

		public override int TypeId => Db2Constants.PredicateSpecification;

		public ComparisonOperator ComparisonOperator
		{
			get => comparisonOperator;
			set
			{
				comparisonOperator = value;
				SetModified();
			}
		}

		/// <summary>
		/// Seeded from the current choice on first access; assigning ComparisonExpressions discards
		/// it.
		/// </summary>
		public ChoiceBuilder<SqlLiteralExpr, Db2ExpressionAs> ComparisonExpressionsBuilder =>
			comparisonExpressionsBuilder ??= CreateChoiceBuilder<SqlLiteralExpr, Db2ExpressionAs>(comparisonExpressions);

		public Choice<SqlLiteralExpr, Db2ExpressionAs> ComparisonExpressions
		{
			get => comparisonExpressions;
			set
			{
				// An empty choice is rejected only when there is no origin.
				if (Origin is null && value.Value is null)
				{
					throw new ArgumentNullException(nameof(value), "ComparisonExpressions value can't be null.");
				}
				comparisonExpressions = value;
				SetModified();
				// Clearing the child builder makes BuildImpl use the value just assigned instead
				// of an older builder's result.
				comparisonExpressionsBuilder = null;
			}
		}

		public SequenceBuilder<Db2DataFilterOptions> DataFilterOptionsBuilder =>
			dataFilterOptionsBuilder ??= CreateSequenceBuilder<Db2DataFilterOptions>(dataFilterOptions);

		public Sequence<Db2DataFilterOptions> DataFilterOptions
		{
			get => dataFilterOptions;
			// Assigned without a null check; the old child builder is discarded, as in the setter
			// above.
			set
			{
				dataFilterOptions = value;
				SetModified();
				dataFilterOptionsBuilder = null;
			}
		}

		protected override Db2PredicateSpecification BuildImpl()
		{
			if (Origin is not null)
			{
				Db2PredicateSpecification origin = Origin;
				// The operator is passed only when it changed, so Copy keeps the original operator
				// node otherwise.
				ComparisonOperator? operatorValue = comparisonOperator == (ComparisonOperator)origin.ComparisonOperator.Kind ? null : comparisonOperator;
				// The built choice is written back to the field, so the builder's stored value
				// matches what was built.
				Choice<SqlLiteralExpr, Db2ExpressionAs> expressions = comparisonExpressionsBuilder != null
					? (comparisonExpressions = comparisonExpressionsBuilder.Build())
					: comparisonExpressions;
				// The options come from the child builder if one was created, and otherwise from
				// the field.
				return origin.Copy(operatorValue, expressions, dataFilterOptionsBuilder?.Build() ?? dataFilterOptions, CopyTrackerToken);
			}
			try
			{
				Db2Emit emit = Db2Emit.Instance;
				// If the operator was never set, the enum's default value is used.
				ComparisonOperator operatorValue = comparisonOperator;
				Choice<SqlLiteralExpr, Db2ExpressionAs> expressions = comparisonExpressionsBuilder != null
					? (comparisonExpressions = comparisonExpressionsBuilder.Build())
					: comparisonExpressions;
				// Only the three editable members and the comments are passed in; any
				// ArgumentNullException raised while building is turned into the builder's
				// missing-member exception below.
				return emit.PredicateSpecification(operatorValue, expressions, dataFilterOptionsBuilder?.Build() ?? dataFilterOptions, Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
