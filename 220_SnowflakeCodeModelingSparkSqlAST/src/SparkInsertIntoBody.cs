/*
 * Defines an immutable Spark SQL syntax-tree node for an INSERT body that adds an overwrite/into
 * keyword, an optional TABLE keyword and an optional partition clause to the inherited INTO,
 * insertion target and values members. The internal constructors validate the two required members
 * and then pass on to protected constructors that only assign fields. The error and text
 * constructors build placeholder nodes. GetSlot, the serializer's WriteChildren and CreateObject
 * all use one six-child order: overwrite keyword, TABLE, INTO, target, partition clause, values.
 * Copy, Replace and the nested Builder never mutate a node; each emits a new one through
 * SparkEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
#nullable enable
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[Category("DDL Content", true, false), GrammarElement("OVERWRITE", true, false)]
	public class SparkInsertIntoBody : SqlInsertIntoBody
	{
		/// <summary>
		/// The ordering attributes put the overwrite keyword first and TABLE directly after it, and
		/// place PartitionClause after the inherited InsertionTarget, which matches the slot order
		/// used in GetSlot.
		/// </summary>
		[First]
		public readonly SparkOverwriteIntoKeyword OverwriteInto;
		[After("OverwriteInto")]
		public readonly Option<SqlKeyword> Table;
		[After("InsertionTarget")]
		public readonly Option<SparkPartitionClause> PartitionClause;
		public const string NodeName = "InsertIntoBody";
		/// <summary>
		/// Assigned in the static constructor from SparkLanguageServices.InitToken, so that type is
		/// initialized before any instance of this node exists; each constructor reads it into a
		/// discard.
		/// </summary>
		private static readonly Nil InitToken;
		[ExcludeFromCodeCoverage]
		internal SparkInsertIntoBody(SparkOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SparkPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody) : this(SparkInsertIntoBody.MemberValidation(overwriteInto, insertionTarget) ? overwriteInto : null, table, into, insertionTarget, partitionClause, insertBody, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkOverwriteIntoKeyword overwriteInto, SqlInsertionTarget insertionTarget)
		{
			// OverwriteInto is checked first, so when both required members are null the exception
			// names OverwriteInto.
			string? objectName3;
			if (overwriteInto is null)
				objectName3 = "OverwriteInto";
			else
				objectName3 = insertionTarget is null ? "InsertionTarget" : null;

			string? objectName2 = objectName3;
			if (objectName2 != null)
				throw new ArgumentNullException(objectName2, "SparkInsertIntoBody must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(SparkOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SparkPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody, int __filler) : base(into, insertionTarget, insertBody, 0)
		{
			var _ = InitToken;
			OverwriteInto = overwriteInto;
			Table = table;
			PartitionClause = partitionClause;
		}

		[ExcludeFromCodeCoverage]
		internal SparkInsertIntoBody(SparkOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SparkPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody, ref LocationInfo locationInfo) : this(ref locationInfo, SparkInsertIntoBody.MemberValidation(overwriteInto, insertionTarget) ? overwriteInto : null, table, into, insertionTarget, partitionClause, insertBody)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(ref LocationInfo locationInfo, SparkOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SparkPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody) : base(ref locationInfo, into, insertionTarget, insertBody)
		{
			var _ = InitToken;
			OverwriteInto = overwriteInto;
			Table = table;
			PartitionClause = partitionClause;
		}

		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkInsertIntoBody(Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkInsertIntoBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(PlainAtom node) : base(node)
		{
			var _ = InitToken;
		}

		static SparkInsertIntoBody()
		{
			InitToken = SparkLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.InsertIntoBody;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(OverwriteInto);
				case 1:
					return Table.Fill(ref slot);
				case 2:
					Option<SqlKeyword> @into = Into;
					return @into.Fill(ref slot);
				case 3:
					return slot.Fill(InsertionTarget);
				case 4:
					return PartitionClause.Fill(ref slot);
				case 5:
					{
						Option<SqlInsertIntoValues> insertBody = InsertBody;
						return insertBody.Fill(ref slot);
					}
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		public SparkInsertIntoBody Copy(SparkOverwriteIntoKeyword? overwriteInto = null, bool? table = null, bool? into = null, SqlInsertionTarget? insertionTarget = null, Option<SparkPartitionClause>? partitionClause = null, Option<SqlInsertIntoValues>? insertBody = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			SparkInsertIntoBody copy = SparkEmit.Instance.CreateInsertIntoBody(
				overwriteInto ?? OverwriteInto,
				table.HasValue ? (table.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : Option.Empty) : Table,
				into.HasValue ? (into.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Into : Option.Empty) : Into,
				insertionTarget ?? InsertionTarget,
				partitionClause.HasValue ? partitionClause.Value : PartitionClause,
				insertBody.HasValue ? insertBody.Value : InsertBody);
			// Links the new node to this one through the optional tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateInsertIntoBody(ctx.Apply<SparkOverwriteIntoKeyword>(OverwriteInto), ctx.Apply<SqlKeyword>(Table), ctx.Apply<SqlKeyword>(Into), ctx.Apply<SqlInsertionTarget>(InsertionTarget), ctx.Apply<SparkPartitionClause>(PartitionClause), ctx.Apply<SqlInsertIntoValues>(InsertBody));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		/// <summary>
		/// Created on the first read of the Factory property and reused afterwards.
		/// </summary>
		private static InsertIntoBodyFactory? factory;

		[ExcludeFromCodeCoverage]
		private class InsertIntoBodyFactory : Factory<SparkInsertIntoBody, Builder>
		{
			protected override SparkInsertIntoBody CreateErrorNode(ref LocationInfo location)
			{
				return new SparkInsertIntoBody(ref location);
			}

			protected override SparkInsertIntoBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkInsertIntoBody(text);
			}

			public override Builder CreateBuilder(SparkInsertIntoBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SparkInsertIntoBody, Builder> Factory => factory ?? (factory = new InsertIntoBodyFactory());
		[ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkInsertIntoBody>
		{
			public override long Key => SparkInsertIntoBody.uniqueKey;

			protected override void WriteChildren(SparkInsertIntoBody node, SerializerContext ctx)
			{
				ctx.Write(node.OverwriteInto);
				node.Table.Serialize(ctx);
				Option<SqlKeyword> @into = node.Into;
				@into.Serialize(ctx);
				ctx.Write(node.InsertionTarget);
				node.PartitionClause.Serialize(ctx);
				{
					Option<SqlInsertIntoValues> insertBody = node.InsertBody;
					insertBody.Serialize(ctx);
				}
			}

			protected override SparkInsertIntoBody CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, so deserialized nodes skip the null-member validation.
				return new SparkInsertIntoBody((SparkOverwriteIntoKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlInsertionTarget)ctx.Read(), Option<SparkPartitionClause>.Read(ctx), Option<SqlInsertIntoValues>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 628369586389860820L;
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkInsertIntoBody>
		{
			/// <summary>
			/// table and into are tri-state: null means unspecified, which keeps the origin's token
			/// when building through Copy. The Member fields hold either a node value or a nested
			/// builder.
			/// </summary>
			private SparkOverwriteIntoKeyword overwriteInto;
			private bool? table;
			private bool? into;
			private Member<SqlInsertionTarget> insertionTarget;
			private Member<SparkPartitionClause> partitionClause;
			private Member<SqlInsertIntoValues> insertBody;

			public Builder(SparkInsertIntoBody? origin = null) : base(origin)
			{
				// TABLE and INTO are set to true only when the origin has them; an absent keyword
				// leaves the field null, and Copy then keeps the origin's empty option.
				if (!(origin is null))
				{
					overwriteInto = origin.OverwriteInto;
					if (origin.Table.HasValue)
						table = new bool?(origin.Table.HasValue);
					Option<SqlKeyword> @into = origin.Into;
					if (@into.HasValue)
						this.into = new bool?(origin.Into.HasValue);
					insertionTarget.Value = origin.InsertionTarget;
					if (origin.PartitionClause.HasValue)
						partitionClause.Value = origin.PartitionClause.Value;
					{
						Option<SqlInsertIntoValues> insertBody = origin.InsertBody;
						if (insertBody.HasValue)
						{
							insertBody = origin.InsertBody;
							this.insertBody.Value = insertBody.Value;
						}
					}
				}
			}

			public override int TypeId => SparkConstants.InsertIntoBody;

			public SparkOverwriteIntoKeyword OverwriteInto
			{
				get => overwriteInto;
				set
				{
					// Null is rejected only for a builder with no origin; with an origin, null
					// makes Copy keep the origin's keyword.
					if (Origin is null && value is null)
						throw new ArgumentNullException("value", "OverwriteInto value can't be null.");
					overwriteInto = value;
					SetModified();
				}
			}

			public bool? Table
			{
				get => table;
				set
				{
					table = value;
					SetModified();
				}
			}

			public bool? Into
			{
				get => into;
				set
				{
					into = value;
					SetModified();
				}
			}

			public SqlInsertionTarget InsertionTarget
			{
				get => insertionTarget.Value;
				// The insertion target is required in both modes, so null always throws here.
				set => insertionTarget.SetValue(value ?? throw new ArgumentNullException("value", "InsertionTarget value can't be null."), this);
			}

			public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertionTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the target, stored in the insertionTarget member so
				// that BuildImpl's GetValue picks it up.
				return ((IBaseBuilder)this).GetBuilder<SqlInsertionTarget, TNode, TBuilder>(factory, ref insertionTarget);
			}

			public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertionTarget
			{
				insertionTarget.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot()
			{
				// The proxy reads and writes the insertionTarget member by reference, so edits
				// through it change this builder's state.
				return CreateMemberProxy<Builder, SqlInsertionTarget>(this, builder => ref builder.insertionTarget);
			}

			public SparkPartitionClause PartitionClause
			{
				get => partitionClause.Value;
				set => partitionClause.SetValue(value, this);
			}

			public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SparkPartitionClause, TNode, TBuilder>(factory, ref partitionClause);
			}

			public SparkPartitionClause.Builder GetPartitionClauseBuilder()
			{
				// Convenience overload that uses SparkPartitionClause's own factory and builder
				// type.
				return GetPartitionClauseBuilder<SparkPartitionClause, SparkPartitionClause.Builder>(SparkPartitionClause.Factory);
			}

			public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkPartitionClause
			{
				partitionClause.SetBuilder(builder, this);
			}

			public MemberProxy<SparkPartitionClause> GetPartitionClauseSlot()
			{
				return CreateMemberProxy<Builder, SparkPartitionClause>(this, builder => ref builder.partitionClause);
			}

			public SqlInsertIntoValues InsertBody
			{
				get => insertBody.Value;
				set => insertBody.SetValue(value, this);
			}

			public TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertIntoValues where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlInsertIntoValues, TNode, TBuilder>(factory, ref insertBody);
			}

			public void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertIntoValues
			{
				insertBody.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInsertIntoValues> GetInsertBodySlot()
			{
				return CreateMemberProxy<Builder, SqlInsertIntoValues>(this, builder => ref builder.insertBody);
			}

			protected override SparkInsertIntoBody BuildImpl()
			{
				if (!(Origin is null))
					return Origin.Copy(overwriteInto, table, into, insertionTarget.GetValue(), partitionClause.Builder is object ? partitionClause.Builder.Build() : partitionClause.Value, insertBody.Builder is object ? insertBody.Builder.Build() : insertBody.Value, CopyTrackerToken);
				try
				{
					// Without an origin, a fresh node is emitted together with the builder's
					// comments; note the argument order here, with the target before table and
					// into.
					return SparkEmit.Instance.InsertIntoBody(overwriteInto, insertionTarget.GetValue(), table, into, partitionClause.Builder is object ? partitionClause.Builder.Build() : partitionClause.Value, insertBody.Builder is object ? insertBody.Builder.Build() : insertBody.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null required member surfaces from emission as ArgumentNullException and
					// is converted into the builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
#nullable restore
