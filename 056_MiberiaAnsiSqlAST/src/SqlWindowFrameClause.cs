/*
 * Defines a SQL syntax tree node for a window frame clause, stored in readonly fields: frame
 * units, a frame extent and an optional exclusion. The internal constructors null-check the two
 * required children before storing them. The protected constructors store their arguments
 * unchecked, and the serializer and error-node paths use them. The children are exposed as three
 * ordered slots, which the nested serializer writes and reads in the same order, and Copy and
 * Replace rebuild the node through SqlEmit. The nested mutable Builder can start from an origin
 * node; on Build it either copies that origin with changed members or emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Option = Zenletia.Common.AST.Option;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// SchemaDef: WindowFrameClause
	/// </summary>
	public class SqlWindowFrameClause : SqlCompound
	{
		/// <summary>
		/// Required child, held in slot 0 and serialized first.
		/// </summary>
		public readonly SqlWindowFrameUnits Units;
		public readonly SqlWindowFrameExtent Frame;
		/// <summary>
		/// Optional child, held as an Option so that an absent exclusion is an empty Option rather
		/// than null. The Builder stores it as a plain nullable member instead.
		/// </summary>
		public readonly Option<SqlWindowFrameExclusion> Exclusion;

		/// <summary>
		/// The static MemberValidation call sits inside the chained constructor call, so null
		/// children throw before the base constructor runs. The conditional always yields units,
		/// because MemberValidation either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindowFrameClause(SqlWindowFrameUnits units, SqlWindowFrameExtent frame, Option<SqlWindowFrameExclusion> exclusion)
		    : this(MemberValidation(units, frame) ? units : default(SqlWindowFrameUnits), frame, exclusion, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming the missing member when units or frame is null, and
		/// does not check Exclusion because it is optional. It returns true only so it can sit in
		/// the conditional of the chained calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlWindowFrameUnits units, SqlWindowFrameExtent frame)
		{
		    if (units == null) throw new ArgumentNullException("Units", "SqlWindowFrameClause must not contain null members.");
		    if (frame == null) throw new ArgumentNullException("Frame", "SqlWindowFrameClause must not contain null members.");
		    return true;
		}

		/// <summary>
		/// The unused __filler argument only separates this unchecked overload from the validating
		/// internal one with the same first three parameters. Serializer.CreateObject calls it
		/// directly, so deserialized children are stored without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameClause(SqlWindowFrameUnits units, SqlWindowFrameExtent frame, Option<SqlWindowFrameExclusion> exclusion, int __filler)
		    : base(0)
		{
		    this.Units = units;
		    this.Frame = frame;
		    this.Exclusion = exclusion;
		}

		/// <summary>
		/// Runs the same validation as the first constructor and also keeps the source location.
		/// The chained protected constructor takes the location first, which keeps the two
		/// signatures distinct.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindowFrameClause(SqlWindowFrameUnits units, SqlWindowFrameExtent frame, Option<SqlWindowFrameExclusion> exclusion, ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(units, frame) ? units : default(SqlWindowFrameUnits), frame, exclusion)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameClause(ref LocationInfo locationInfo, SqlWindowFrameUnits units, SqlWindowFrameExtent frame, Option<SqlWindowFrameExclusion> exclusion)
		    : base(ref locationInfo, false)
		{
		    this.Units = units;
		    this.Frame = frame;
		    this.Exclusion = exclusion;
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameClause(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlWindowFrameClause(Sequence<PlainAtom> text)
		    : base(text)
		{
		}
		
		/// <summary>
		/// Creates an error node from a location alone with isError set to true; NodeFactory uses
		/// it for error nodes. Its children stay null, so code reading Units or Frame on such nodes
		/// must allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlWindowFrameClause(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowFrameClause(PlainAtom node)
		    : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.WindowFrameClause; } }
		
		/// <summary>
		/// Maps slot positions to children: 0 is Units, 1 is Frame and 2 is Exclusion, which the
		/// Option fills itself so that an absent exclusion can still occupy its slot. Any other
		/// index throws, and SlotCount must stay in step with these cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
			case 0: return slot.Fill(this.Units);
			case 1: return slot.Fill(this.Frame);
			case 2: return this.Exclusion.Fill(ref slot);
		        default: throw new ArgumentException("Index out of bounds");
		    }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		const string NamePrefix = "WindowFrameClause";
		static NodeFactory factory;
		/// <summary>
		/// Identifies this node type to the serialization framework; Serializer.Key returns it.
		/// </summary>
		const long uniqueKey = 639276723486587745L;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlWindowFrameClause, SqlWindowFrameClause.Builder> Factory
		{
		    // Created on first read and reused after that.
		    get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlWindowFrameClause, SqlWindowFrameClause.Builder>
		{
			protected override SqlWindowFrameClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWindowFrameClause(ref location);
			}
			
			protected override SqlWindowFrameClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWindowFrameClause(text);
			}

			public override Builder CreateBuilder(SqlWindowFrameClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlWindowFrameClause>
		{
		    public override long Key { get { return SqlWindowFrameClause.uniqueKey; } }

		    /// <summary>
		    /// Children are written in the order Units, Frame, Exclusion. CreateObject reads them
		    /// back in the same order, relying on C# evaluating arguments left to right, so the two
		    /// methods must change together.
		    /// </summary>
		    protected override void WriteChildren(SqlWindowFrameClause node, SerializerContext ctx)
		    {
		        ctx.Write(node.Units);
		        ctx.Write(node.Frame);
		        node.Exclusion.Serialize(ctx);
		    }

		    protected override SqlWindowFrameClause CreateObject(SerializerContext ctx)
		    {
		        return new SqlWindowFrameClause((SqlWindowFrameUnits)ctx.Read(), (SqlWindowFrameExtent)ctx.Read(), Option<SqlWindowFrameExclusion>.Read(ctx), 0);
		    }
		}
		
		public const string NodeName = NamePrefix;
		
		/// <summary>
		/// Each null argument keeps this node's current value, so Copy can replace children but
		/// never clear Units or Frame. For Exclusion, null keeps the current option, while an
		/// Option with no value replaces it. For example, Copy(frame: f) yields this node's Units,
		/// f and this node's Exclusion, and TrackCopy registers the new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlWindowFrameClause Copy(SqlWindowFrameUnits units = null, SqlWindowFrameExtent frame = null, Option<SqlWindowFrameExclusion>? exclusion = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var newNode = SqlEmit.Instance.CreateWindowFrameClause((units ?? this.Units), (frame ?? this.Frame), (exclusion ?? this.Exclusion));
		    this.TrackCopy(newNode, trackerTokenSource);
		    return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    // Passes each child through the replacer context and emits a new node from the
		    // results.
		    return SqlEmit.Instance.CreateWindowFrameClause(ctx.Apply(this.Units), ctx.Apply(this.Frame), ctx.Apply(this.Exclusion));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlWindowFrameClause>
		{
			/// <summary>
			/// With an origin, seeds the members from it. Exclusion is set only when the origin has
			/// one; otherwise that member stays empty.
			/// </summary>
			public Builder(SqlWindowFrameClause origin = null)
				: base(origin)
			{
		        if (origin != null)
		        {
		            this.units.Value = origin.Units;
		            this.frame.Value = origin.Frame;
		            Option<SqlWindowFrameExclusion> exclusion;
		            if ((exclusion = origin.Exclusion).HasValue) this.exclusion.Value = exclusion.Value;
		        }
			}
			
			public override int TypeId { get { return SqlConstants.WindowFrameClause; } }

			Member<SqlWindowFrameUnits> units;
			/// <summary>
			/// The setter rejects null because Units is required; the Exclusion setter below
			/// accepts null.
			/// </summary>
			public SqlWindowFrameUnits Units { get { return this.units.Value; } set { this.units.SetValue(value ?? throw new ArgumentNullException("value", "Units value can't be null."), this); } }
			public TBuilder GetUnitsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AST.SqlWindowFrameUnits
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<AST.SqlWindowFrameUnits, TNode, TBuilder>(factory, ref this.units);
			}
			public void SetUnitsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AST.SqlWindowFrameUnits
			{
				this.units.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlWindowFrameUnits> GetUnitsSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.units);
			}

			Member<SqlWindowFrameExtent> frame;
			public SqlWindowFrameExtent Frame { get { return this.frame.Value; } set { this.frame.SetValue(value ?? throw new ArgumentNullException("value", "Frame value can't be null."), this); } }
			public TBuilder GetFrameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AST.SqlWindowFrameExtent
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<AST.SqlWindowFrameExtent, TNode, TBuilder>(factory, ref this.frame);
			}
			/// <summary>
			/// Convenience overload that uses the extent's own factory; Units has no such overload.
			/// </summary>
			public AST.SqlWindowFrameExtent.Builder GetFrameBuilder()
			{
				return GetFrameBuilder(AST.SqlWindowFrameExtent.Factory);
			}
			public void SetFrameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AST.SqlWindowFrameExtent
			{
				this.frame.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlWindowFrameExtent> GetFrameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.frame);
			}

			Member<SqlWindowFrameExclusion> exclusion;
			public SqlWindowFrameExclusion Exclusion { get { return this.exclusion.Value; } set { this.exclusion.SetValue(value, this); } }
			public TBuilder GetExclusionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AST.SqlWindowFrameExclusion
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<AST.SqlWindowFrameExclusion, TNode, TBuilder>(factory, ref this.exclusion);
			}
			public void SetExclusionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AST.SqlWindowFrameExclusion
			{
				this.exclusion.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlWindowFrameExclusion> GetExclusionSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.exclusion);
			}

			/// <summary>
			/// With an origin, BuildImpl goes through Copy, so a null Units or Frame falls back to
			/// the origin's child instead of failing. For exclusion, a child builder, if one is
			/// set, is built and preferred over the stored value. Without an origin, the raw values
			/// go to the emit call, and an ArgumentNullException for a missing required member is
			/// converted through GetMissingMemberException.
			/// </summary>
			protected override SqlWindowFrameClause BuildImpl()
			{
				if (this.Origin != null)
				{
				    return this.Origin.Copy(this.units.GetValue(), this.frame.GetValue(), Option.New(this.exclusion.Builder?.Build() ?? this.exclusion.Value), this.CopyTrackerToken);
				}

				try
				{
				    return SqlEmit.Instance.WindowFrameClause(this.units.GetValue(), this.frame.GetValue(), this.exclusion.Builder?.Build() ?? this.exclusion.Value);
				}
				catch (ArgumentNullException e)
				{
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
