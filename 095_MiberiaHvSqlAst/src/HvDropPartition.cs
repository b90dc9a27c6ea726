/*
 * Represents a parsed Hv SQL DROP PARTITION table action as an immutable node. The node holds the
 * DROP keyword, an optional if-exists part, a comma-separated list of partition clauses, an
 * optional ignore-protection part and an optional PURGE keyword. Some construction paths check
 * that Drop and PartitionClauses are non-null; the error and serializer paths skip that check. The
 * node exposes its five children through numbered slots, writes them in a fixed order, and
 * rebuilds itself through HvEmit for copies and replacements. The nested Builder gathers edits,
 * letting nested builders override plain values, and turns them into a Copy of the origin node or
 * a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using IToken = global::Zenletia.Common.Nil;
using Atom = global::Zenletia.Common.AST.Atom;
using Location = global::Zenletia.Common.AST.Location;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	[CategoryAttribute("DDL Content"), GrammarElementAttribute("DROP PARTITION", true, false)]
	#region Class Definition

	public class HvDropPartition : SqlAlterTableAction, IHvAst
	{
		#region Fields

		/// <summary>
		/// Required: the validating constructors reject null here, and Copy always carries it over
		/// unchanged.
		/// </summary>
		public readonly SqlKeyword Drop;
		public readonly Option<SqlIfNotExists> IfExists;
		public readonly Sequence<HvPartitionClause, SqlComma> PartitionClauses;
		public readonly Option<HvIgnoreProtection> IgnoreProtection;
		/// <summary>
		/// Holds a value only when PURGE is present; Copy and the Builder expose it as a bool?
		/// instead of the keyword.
		/// </summary>
		public readonly Option<SqlKeyword> Purge;

		#endregion


		public const string NodeName = "DropPartition";

		/// <summary>
		/// Every constructor reads this field, so the type's static initializer, which evaluates
		/// HvLanguageServices.InitToken, has run before any instance exists.
		/// </summary>
		private static readonly IToken InitToken = HvLanguageServices.InitToken;

		#region Constructors

		/// <summary>
		/// The ternary calls MemberValidation first, which either throws or returns true, so the
		/// check runs before chaining to the filler overload with the same drop.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvDropPartition(
			SqlKeyword drop, Option<SqlIfNotExists> ifExists, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<HvIgnoreProtection> ignoreProtection, Option<SqlKeyword> purge) :
				this(MemberValidation(drop, partitionClauses) ? drop : default(SqlKeyword), ifExists, partitionClauses, ignoreProtection, purge, 0)
		{ }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, Sequence<HvPartitionClause, SqlComma> partitionClauses)
		{
			// Drop is checked before PartitionClauses, so when both are null the exception names
			// Drop; when only the list is null it names PartitionClauses.
			string nullMemberName = drop == null ? nameof(Drop) : partitionClauses == null ? nameof(PartitionClauses) : null;
			if (nullMemberName != null)
				throw new System.ArgumentNullException(nullMemberName, $"{nameof(HvDropPartition)} must not contain null members.");
			
			// Always true when reached; the bool result exists only so the check can sit inside
			// the this(...) argument list.
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only separates this unvalidated overload from the
		/// validating one with the same five members; the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvDropPartition(
			SqlKeyword drop, Option<SqlIfNotExists> ifExists, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<HvIgnoreProtection> ignoreProtection, Option<SqlKeyword> purge, int __filler) : base (0)
		{
			_ = InitToken;
			this.Drop = drop;
			this.IfExists = ifExists;
			this.PartitionClauses = partitionClauses;
			this.IgnoreProtection = ignoreProtection;
			this.Purge = purge;
		}

		/// <summary>
		/// Applies the same validation as the first constructor, then chains to the location-aware
		/// overload, which passes false as the error flag to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvDropPartition(
			SqlKeyword drop, Option<SqlIfNotExists> ifExists, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<HvIgnoreProtection> ignoreProtection, Option<SqlKeyword> purge, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(drop, partitionClauses) ? drop : default(SqlKeyword), ifExists, partitionClauses, ignoreProtection, purge)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected HvDropPartition(
			ref LocationInfo locationInfo, SqlKeyword drop, Option<SqlIfNotExists> ifExists, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<HvIgnoreProtection> ignoreProtection, Option<SqlKeyword> purge) : base (ref locationInfo, false)
		{
			_ = InitToken;
			this.Drop = drop;
			this.IfExists = ifExists;
			this.PartitionClauses = partitionClauses;
			this.IgnoreProtection = ignoreProtection;
			this.Purge = purge;
		}
		
		[ExcludeFromCodeCoverage]
		protected HvDropPartition(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal HvDropPartition(
			Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode; passes true as the error flag and assigns no
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvDropPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected HvDropPartition(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion
		
		#region Protected members
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.DropPartition;

		/// <summary>
		/// Slot indices follow the field order Drop, IfExists, PartitionClauses, IgnoreProtection,
		/// Purge, and any index outside 0–4 throws; this matches SlotCount of 5, so the two must
		/// change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Drop);
				case 1: return IfExists.Fill(ref slot);
				case 2: return PartitionClauses.Fill(ref slot);
				case 3: return IgnoreProtection.Fill(ref slot);
				case 4: return Purge.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		#endregion
		
		#region Factory

		/// <summary>
		/// Created on first access and cached in the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvDropPartition, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public HvDropPartition Copy(
			Option<SqlIfNotExists>? ifExists = null,
			Sequence<HvPartitionClause, SqlComma> partitionClauses = null,
			Option<HvIgnoreProtection>? ignoreProtection = null,
			bool? purge = null,
			ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// Drop always comes from this node, and each other member falls back to its current
			// value when its argument is null. For purge, null keeps Purge, true stores the PURGE
			// keyword, and false stores an empty option; for example, Copy(purge: false) on a node
			// with PURGE returns one without it.
			var copy = HvEmit.Instance.CreateDropPartition(
				this.Drop,
				ifExists ?? this.IfExists,
				partitionClauses ?? this.PartitionClauses,
				ignoreProtection ?? this.IgnoreProtection,
				purge == null ? this.Purge : purge.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Purge : Option.Empty
				);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvDropPartition, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override HvDropPartition CreateErrorNode(ref LocationInfo location)
				=> new HvDropPartition(ref location);
			[ExcludeFromCodeCoverage]
			protected override HvDropPartition CreateErrorNode(Sequence<PlainAtom> text)
				=> new HvDropPartition(text);

			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(HvDropPartition node)
				=> new Builder(node);

		}

		#endregion

		#region Serializer

		/// <summary>
		/// Identifies this node type to the serializer; the value is used as is.
		/// </summary>
		private const long uniqueKey = 639276723729332071;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvDropPartition>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren (HvDropPartition node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject, since children are
				// read back by position.
				ctx.Write(node.Drop);
				node.IfExists.Serialize(ctx);
				node.PartitionClauses.Serialize(ctx);
				node.IgnoreProtection.Serialize(ctx);
				node.Purge.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip the null check on Drop and
			/// PartitionClauses.
			/// </summary>
			protected override HvDropPartition CreateObject (SerializerContext ctx)
				=> new HvDropPartition(
					(SqlKeyword)ctx.Read(),
					Option<SqlIfNotExists>.Read(ctx),
					Sequence<HvPartitionClause, SqlComma>.Read(ctx),
					Option<HvIgnoreProtection>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					0);
		}
		#endregion

		/// <summary>
		/// Produces a new node through HvEmit with each child passed through the replacer context,
		/// leaving this node untouched.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> HvEmit.Instance.CreateDropPartition(
				ctx.Apply(this.Drop),
				ctx.Apply(this.IfExists),
				ctx.Apply(this.PartitionClauses),
				ctx.Apply(this.IgnoreProtection),
				ctx.Apply(this.Purge)
			);
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		#region Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvDropPartition>
		{
			#region Constructors
			/// <summary>
			/// Seeds the builder from origin. Options are copied only when present and the clause
			/// list is taken as is. purge becomes true when the origin has PURGE and otherwise
			/// stays null.
			/// </summary>
			public Builder(HvDropPartition origin = null) : base (origin)
			{
				if (origin != null)
				{
					if (origin.IfExists.HasValue) ifExists.Value = 			origin.IfExists.Value;
					partitionClauses =  									origin.PartitionClauses;
					if (origin.IgnoreProtection.HasValue) ignoreProtection.Value = 			origin.IgnoreProtection.Value;
					if (origin.Purge.HasValue) purge =               origin.Purge.HasValue;
				}
			}
			#endregion

			public override int TypeId { get { return HvConstants.DropPartition; } }

			#region Ast member builders

			private Member<SqlIfNotExists> ifExists;
			public SqlIfNotExists IfExists
			{
				get { return ifExists.Value; }
				set { ifExists.SetValue(value, this); }
			}
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref ifExists);

			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlIfNotExists
				=> ifExists.SetBuilder(builder, this);

			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
				=> CreateMemberProxy<Builder, SqlIfNotExists>(this, (Builder b) => ref b.ifExists);

			private Sequence<HvPartitionClause, SqlComma> partitionClauses;
			private SequenceBuilder<HvPartitionClause, SqlComma> partitionClausesBuilder;
			public SequenceBuilder<HvPartitionClause, SqlComma> PartitionClausesBuilder
				=> partitionClausesBuilder ?? (partitionClausesBuilder = CreateSequenceBuilder(this.partitionClauses));
			public Sequence<HvPartitionClause, SqlComma> PartitionClauses
			{
				get { return partitionClauses; }
				set
				{
					partitionClauses = value;
					SetModified();
					// Clearing the cached builder stops a stale sequence builder from overriding
					// the value just set.
					partitionClausesBuilder = null;
				}
			}
			
			private Member<HvIgnoreProtection> ignoreProtection;
			public HvIgnoreProtection IgnoreProtection
			{
				get { return ignoreProtection.Value; }
				set { ignoreProtection.SetValue(value, this); }
			}
			public TBuilder GetIgnoreProtectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : HvIgnoreProtection
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref ignoreProtection);

			public void SetIgnoreProtectionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : HvIgnoreProtection
				=> ignoreProtection.SetBuilder(builder, this);

			public MemberProxy<HvIgnoreProtection> GetIgnoreProtectionSlot()
				=> CreateMemberProxy<Builder, HvIgnoreProtection>(this, (Builder b) => ref b.ignoreProtection);

			/// <summary>
			/// Null means unchanged: with an origin, Copy keeps its Purge, while true or false
			/// force the keyword on or off.
			/// </summary>
			private bool? purge;
			public bool? Purge
			{
				get { return purge; }
				set
				{
					purge = value;
					SetModified();
				}
			}

			#endregion

			/// <summary>
			/// With an origin, edits go through Copy, so the copy is tracked, and a nested member
			/// builder, when set, wins over a directly set value. Without an origin, a fresh node
			/// is emitted with the builder's comments attached.
			/// </summary>
			protected override HvDropPartition BuildImpl() => Origin != null ? Origin.Copy(
				ifExists: new Option<SqlIfNotExists>(ifExists.Builder?.Build() ?? ifExists.Value),
				partitionClauses: partitionClausesBuilder?.Build() ?? partitionClauses,
				ignoreProtection: new Option<HvIgnoreProtection>(ignoreProtection.Builder?.Build() ?? ignoreProtection.Value),
				purge: purge,
				trackerTokenSource: CopyTrackerToken
				) : 
			
			#region standard build
			HvEmit.Instance.DropPartition(
				ifExists: ifExists.Builder?.Build() ?? ifExists.Value,
				partitionClauses: partitionClausesBuilder?.Build() ?? partitionClauses,
				ignoreProtection: ignoreProtection.Builder?.Build() ?? ignoreProtection.Value,
				purge: purge,
				comments: Comments
				)
			#endregion
			;
		}

		#endregion
	}

	#endregion
}
