/*
 * Defines two immutable syntax-tree node types: a stepped iteration control made of a lower bound,
 * a double-dot punctuator, an upper bound, an optional BY keyword and an optional step expression,
 * and a clause holding a single DETERMINISTIC keyword. Each node exposes its children through
 * indexed slots, is copied or rebuilt through OraEmit.Instance, is written and read by a nested
 * serializer tied to a fixed long key, and has a nested mutable Builder. The validating
 * constructors run MemberValidation inside constructor chaining, so a null required member throws
 * ArgumentNullException before any field is assigned. A nested NodeFactory creates error nodes
 * from a location or from raw text.
 */
using System;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public class OraPlSteppedControl : OraPlIterationControl
{
	public readonly SqlExpr LowerBound;
	public readonly SqlPunctuator DoubleDot;
	public readonly SqlExpr UpperBound;
	/// <summary>
	/// By and Step are stored independently; nothing here requires Step to be present when By is,
	/// or the reverse.
	/// </summary>
	public readonly Option<SqlKeyword> By;
	public readonly Option<SqlExpr> Step;
	public const string NodeName = "PlSteppedControl";

	/// <summary>
	/// Created on the first read of the Factory property and reused after that.
	/// </summary>
	private static NodeFactory factory;

	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serializer.
	/// </summary>
	private const long uniqueKey = 639276723780537415L;

	/// <summary>
	/// MemberValidation runs while the chained call's arguments are evaluated, so it finishes
	/// before any field is set; it either throws or returns true, so lowerBound is always passed
	/// through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraPlSteppedControl(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, Option<SqlKeyword> by, Option<SqlExpr> step)
		: this(MemberValidation(lowerBound, doubleDot, upperBound) ? lowerBound : null, doubleDot, upperBound, by, step, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound)
	{
		// Checks run in a fixed order and only the first null is reported: with doubleDot and
		// upperBound both null, the parameter name is "DoubleDot". By and Step are Options and are
		// not checked.
		string memberName = ((lowerBound == null) ? "LowerBound" : ((doubleDot == null) ? "DoubleDot" : ((upperBound == null) ? "UpperBound" : null)));
		if (memberName != null)
		{
			throw new ArgumentNullException(memberName, "OraPlSteppedControl must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int only makes this signature distinct. This overload skips validation, and the
	/// serializer's CreateObject uses it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraPlSteppedControl(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, Option<SqlKeyword> by, Option<SqlExpr> step, int __filler)
		: base(0)
	{
		LowerBound = lowerBound;
		DoubleDot = doubleDot;
		UpperBound = upperBound;
		By = by;
		Step = step;
	}

	/// <summary>
	/// Same validation as the constructor without a location, then it chains to the location-aware
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraPlSteppedControl(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, Option<SqlKeyword> by, Option<SqlExpr> step, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lowerBound, doubleDot, upperBound) ? lowerBound : null, doubleDot, upperBound, by, step)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlSteppedControl(ref LocationInfo locationInfo, SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, Option<SqlKeyword> by, Option<SqlExpr> step)
		: base(ref locationInfo, isError: false)
	{
		LowerBound = lowerBound;
		DoubleDot = doubleDot;
		UpperBound = upperBound;
		By = by;
		Step = step;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlSteppedControl(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraPlSteppedControl(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Produces an error node (isError: true) with no children; NodeFactory uses it for a location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraPlSteppedControl(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlSteppedControl(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.PlSteppedControl;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// The slot order 0 to 4 matches the serializer's write order and the argument order of the
		// factory calls, and SlotCount must stay at 5. Optional members fill through Option.Fill.
		return index switch
		{
			0 => slot.Fill(LowerBound), 
			1 => slot.Fill(DoubleDot), 
			2 => slot.Fill(UpperBound), 
			3 => By.Fill(ref slot), 
			4 => Step.Fill(ref slot), 
			_ => throw new ArgumentException("Index out of bounds"), 
		};
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 5;

	[ExcludeFromCodeCoverage]
	public static Factory<OraPlSteppedControl, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Null arguments keep the current values, so a bound can be replaced but never cleared. by is
	/// tri-state: null keeps By, true builds a new BY keyword, false empties it. For step, null
	/// keeps Step and a supplied Option replaces it, including an empty one. DoubleDot is always
	/// reused; Copy(by: false) gives the same bounds and step with no BY.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraPlSteppedControl Copy(SqlExpr lowerBound = null, SqlExpr upperBound = null, bool? by = null, Option<SqlExpr>? step = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		OraPlSteppedControl result = OraEmit.Instance.CreatePlSteppedControl(lowerBound ?? LowerBound, DoubleDot, upperBound ?? UpperBound, by.HasValue ? (by.Value ? ((Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.By) : Option.Empty) : By, step.HasValue ? step.Value : Step);
        // Records the new node as a copy of this one through the optional token source.
        this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Passes every child through the replacer in slot order, then builds a new node from the
		// results.
		return OraEmit.Instance.CreatePlSteppedControl(ctx.Apply(LowerBound), ctx.Apply(DoubleDot), ctx.Apply(UpperBound), ctx.Apply(By), ctx.Apply(Step));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraPlSteppedControl, Builder>
	{
		protected override OraPlSteppedControl CreateErrorNode(ref LocationInfo location)
		{
			return new OraPlSteppedControl(ref location);
		}

		protected override OraPlSteppedControl CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraPlSteppedControl(text);
		}

		public override Builder CreateBuilder(OraPlSteppedControl node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraPlSteppedControl>
	{
		public override long Key => uniqueKey;

		/// <summary>
		/// The write order must match the read order in CreateObject: the three required children
		/// first, then By and Step through their Option serializers.
		/// </summary>
		protected override void WriteChildren(OraPlSteppedControl node, SerializerContext ctx)
		{
			ctx.Write(node.LowerBound);
			ctx.Write(node.DoubleDot);
			ctx.Write(node.UpperBound);
			node.By.Serialize(ctx);
			node.Step.Serialize(ctx);
		}

		protected override OraPlSteppedControl CreateObject(SerializerContext ctx)
		{
			// Uses the non-validating overload, so null members read from the stream are not
			// rejected here.
			return new OraPlSteppedControl((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraPlSteppedControl>
	{
		/// <summary>
		/// Each Member holds either a finished node or a child builder. DoubleDot has no builder
		/// field; when an origin exists, Copy reuses the origin's DoubleDot.
		/// </summary>
		private Member<SqlExpr> lowerBound;

		private Member<SqlExpr> upperBound;

		/// <summary>
		/// Tri-state with the same meaning as Copy's by parameter.
		/// </summary>
		private bool? by;

		private Member<SqlExpr> step;

		public Builder(OraPlSteppedControl origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				lowerBound.Value = origin.LowerBound;
				upperBound.Value = origin.UpperBound;
				// by becomes true only when the origin has BY. Otherwise it stays null, which Copy
				// reads as "keep the origin's By", so an absent BY stays absent.
				if (origin.By.HasValue)
				{
					by = origin.By.HasValue;
				}
				if (origin.Step.HasValue)
				{
					step.Value = origin.Step.Value;
				}
			}
		}

		public override int TypeId => OraConstants.PlSteppedControl;

		public SqlExpr LowerBound
		{
			get
			{
				return lowerBound.Value;
			}
			set
			{
				// Required bounds reject null, while the Step setter accepts it.
				lowerBound.SetValue(value ?? throw new ArgumentNullException("value", "LowerBound value can't be null."), this);
			}
		}

		public TBuilder GetLowerBoundBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// The field is passed by ref, so the member can switch from a plain value to a child
			// builder made by the factory.
			return ((IBaseBuilder)this).GetBuilder(factory, ref lowerBound);
		}

		public void SetLowerBoundBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			lowerBound.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetLowerBoundSlot()
		{
			// The ref-returning lambda lets the proxy read and write this builder's own field.
			return CreateMemberProxy(this, (Builder builder) => ref builder.lowerBound);
		}

		public SqlExpr UpperBound
		{
			get
			{
				return upperBound.Value;
			}
			set
			{
				upperBound.SetValue(value ?? throw new ArgumentNullException("value", "UpperBound value can't be null."), this);
			}
		}

		public TBuilder GetUpperBoundBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref upperBound);
		}

		public void SetUpperBoundBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			upperBound.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetUpperBoundSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.upperBound);
		}

		public bool? By
		{
			get
			{
				return by;
			}
			set
			{
				by = value;
				// by is a plain field rather than a Member, so the builder is marked as modified
				// here.
				base.SetModified();
			}
		}

		public SqlExpr Step
		{
			get
			{
				return step.Value;
			}
			set
			{
				step.SetValue(value, this);
			}
		}

		public TBuilder GetStepBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref step);
		}

		public void SetStepBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			step.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetStepSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.step);
		}

		protected override OraPlSteppedControl BuildImpl()
		{
			// With an origin, building goes through Copy, so unset bounds (null from GetValue)
			// keep the origin's values. The step argument is always supplied, so the builder's
			// step takes the place of the origin's.
			if (base.Origin != null)
			{
				// A child step builder, if one is set, is built first; otherwise the stored step
				// value is used.
				return base.Origin.Copy(lowerBound.GetValue(), upperBound.GetValue(), by, Option.New(((IBuilder<SqlExpr>)step.Builder)?.Build() ?? step.Value), base.CopyTrackerToken);
			}
			try
			{
				// Without an origin the node is built from the parts plus the builder's comments.
				// An ArgumentNullException caused by a missing required part is converted by
				// GetMissingMemberException.
				return OraEmit.Instance.PlSteppedControl(lowerBound.GetValue(), upperBound.GetValue(), by, ((IBuilder<SqlExpr>)step.Builder)?.Build() ?? step.Value, base.Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
public class OraPlDeterministicClause : OraPlPropertyClause
{
	public readonly SqlKeyword Deterministic;
	public const string NodeName = "PlDeterministicClause";

	private static NodeFactory factory;

	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serializer.
	/// </summary>
	private const long uniqueKey = 639276723780539395L;

	[ExcludeFromCodeCoverage]
	internal OraPlDeterministicClause(SqlKeyword deterministic)
		: this(MemberValidation(deterministic) ? deterministic : null, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword deterministic)
	{
		// The keyword is the only required member, so a null keyword always reports
		// "Deterministic".
		string memberName = ((deterministic == null) ? "Deterministic" : null);
		if (memberName != null)
		{
			throw new ArgumentNullException(memberName, "OraPlDeterministicClause must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Non-validating overload, told apart by the unused int and used by the serializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraPlDeterministicClause(SqlKeyword deterministic, int __filler)
		: base(0)
	{
		Deterministic = deterministic;
	}

	[ExcludeFromCodeCoverage]
	internal OraPlDeterministicClause(SqlKeyword deterministic, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(deterministic) ? deterministic : null)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDeterministicClause(ref LocationInfo locationInfo, SqlKeyword deterministic)
		: base(ref locationInfo, isError: false)
	{
		Deterministic = deterministic;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDeterministicClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraPlDeterministicClause(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraPlDeterministicClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDeterministicClause(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.PlDeterministicClause;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Exactly one slot exists; any other index throws.
		if (index == 0)
		{
			return slot.Fill(Deterministic);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]
	public static Factory<OraPlDeterministicClause, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Takes no member arguments: the copy is rebuilt around the same keyword object and then
	/// tracked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraPlDeterministicClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		OraPlDeterministicClause result = OraEmit.Instance.CreatePlDeterministicClause(Deterministic);
        this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// The keyword is the only child passed through the replacer.
		return OraEmit.Instance.CreatePlDeterministicClause(ctx.Apply(Deterministic));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraPlDeterministicClause, Builder>
	{
		protected override OraPlDeterministicClause CreateErrorNode(ref LocationInfo location)
		{
			return new OraPlDeterministicClause(ref location);
		}

		protected override OraPlDeterministicClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraPlDeterministicClause(text);
		}

		public override Builder CreateBuilder(OraPlDeterministicClause node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraPlDeterministicClause>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraPlDeterministicClause node, SerializerContext ctx)
		{
			ctx.Write(node.Deterministic);
		}

		protected override OraPlDeterministicClause CreateObject(SerializerContext ctx)
		{
			// Reads the single keyword written by WriteChildren and skips validation.
			return new OraPlDeterministicClause((SqlKeyword)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraPlDeterministicClause>
	{
		/// <summary>
		/// Has no member fields, so an origin supplies nothing beyond what the base builder keeps.
		/// </summary>
		public Builder(OraPlDeterministicClause origin = null)
			: base(origin)
		{
		}

		public override int TypeId => OraConstants.PlDeterministicClause;

		protected override OraPlDeterministicClause BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(base.CopyTrackerToken);
			}
			try
			{
				// Without an origin the clause is created from the comments alone, so no caller
				// has to supply the keyword.
				return OraEmit.Instance.PlDeterministicClause(base.Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
