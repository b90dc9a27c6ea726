/*
 * An immutable syntax-tree node for an insert-into body, extending SqlInsertIntoBody with a
 * leading HvOverwriteIntoKeyword, an optional Table keyword and an optional HvPartitionClause
 * alongside the inherited Into, InsertionTarget and InsertBody members. The internal constructors
 * check the two required members, then hand off to protected constructors that pass the shared
 * members to the base and set the three added fields. Children are exposed through six indexed
 * slots in a fixed order, and the serializer writes and reads them in that same order. Copy and
 * Replace rebuild the node through HvEmit.Instance.CreateInsertIntoBody, and Builder gathers
 * member values before producing a node through Copy or HvEmit.
 */
#pragma warning disable CS0914
#pragma warning disable CS0693
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public class HvInsertIntoBody : SqlInsertIntoBody
	{
		[ExcludeFromCodeCoverage]
		public static new Factory<HvInsertIntoBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		[First] public readonly HvOverwriteIntoKeyword KeywordWriteInto;
		/// <summary>
		/// Present or empty; Copy and Builder treat it as a flag, where true stands for the Table
		/// keyword.
		/// </summary>
		[After("KeywordWriteInto")] public readonly Option<SqlKeyword> Table;
		/// <summary>
		/// The ordering attributes place this member after InsertionTarget, matching slot 4 in
		/// GetSlot.
		/// </summary>
		[After("InsertionTarget")] public readonly Option<HvPartitionClause> PartitionClause;

		private static readonly Nil InitToken;

		public const string NodeName = "InsertIntoBody";

		private static NodeFactory factory;

		static HvInsertIntoBody()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal HvInsertIntoBody(HvOverwriteIntoKeyword keywordWriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody)
			: this(MemberValidation(keywordWriteInto, insertionTarget) ? keywordWriteInto : default, table, into, insertionTarget, partitionClause, insertBody, default)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvOverwriteIntoKeyword keywordWriteInto, SqlInsertionTarget insertionTarget)
		{
			// Only one name is reported: when both members are null, KeywordWriteInto is named
			// because it is tested first.
			var argumentName = (argumentName: keywordWriteInto is null ? "KeywordWriteInto" : insertionTarget is null ? "InsertionTarget" : null, Message: "HvInsertIntoBody must not contain null members.");
			if (argumentName.argumentName != null) throw new ArgumentNullException(argumentName.argumentName, argumentName.Message);
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertIntoBody(HvOverwriteIntoKeyword keywordWriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody, int __filler)
			: base(into, insertionTarget, insertBody, default)
		{
			// The value is discarded; each constructor reads it in the same way.
			_ = InitToken;

			KeywordWriteInto = keywordWriteInto;
			Table = table;
			PartitionClause = partitionClause;
		}

		[ExcludeFromCodeCoverage]
		internal HvInsertIntoBody(HvOverwriteIntoKeyword keywordWriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keywordWriteInto, insertionTarget) ? keywordWriteInto : default, table, into, insertionTarget, partitionClause, insertBody)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertIntoBody(ref LocationInfo locationInfo, HvOverwriteIntoKeyword keywordWriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody)
			: base(ref locationInfo, into, insertionTarget, insertBody)
		{
			_ = InitToken;

			KeywordWriteInto = keywordWriteInto;
			Table = table;
			PartitionClause = partitionClause;
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertIntoBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvInsertIntoBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvInsertIntoBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected HvInsertIntoBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.InsertIntoBody;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order is 0 keyword, 1 Table, 2 Into, 3 InsertionTarget, 4 PartitionClause, 5
			// InsertBody; for example index 4 fills the slot from PartitionClause, and any index
			// outside 0 to 5 throws.
			switch (index)
			{
				case 0:
					return slot.Fill(KeywordWriteInto);
				case 1:
					return Table.Fill(ref slot);
				case 2:
				{
					var option = Into;
					return option.Fill(ref slot);
				}
				case 3:
					return slot.Fill(InsertionTarget);
				case 4:
					return PartitionClause.Fill(ref slot);
				case 5:
				{
					var option = InsertBody;
					return option.Fill(ref slot);
				}
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		public new HvInsertIntoBody Copy(HvOverwriteIntoKeyword keywordWriteInto = null, bool? table = null, bool? into = null, SqlInsertionTarget insertionTarget = null, Option<HvPartitionClause>? partitionClause = null, Option<SqlInsertIntoValues>? insertBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = HvEmit.Instance.CreateInsertIntoBody(keywordWriteInto ?? KeywordWriteInto, table.HasValue ? table.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Table : (Option<SqlKeyword>)Option.Empty : Table, into.HasValue ? into.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Into : (Option<SqlKeyword>)Option.Empty : Into, insertionTarget ?? InsertionTarget, partitionClause.HasValue ? partitionClause.Value : PartitionClause, insertBody.HasValue ? insertBody.Value : InsertBody);
			// The new node is passed to TrackCopy with the optional token source before being
			// returned.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the context in slot order and the results form a new
			// node.
			return HvEmit.Instance.CreateInsertIntoBody(ctx.Apply(KeywordWriteInto), ctx.Apply(Table), ctx.Apply(Into), ctx.Apply(InsertionTarget), ctx.Apply(PartitionClause), ctx.Apply(InsertBody));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvInsertIntoBody>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Returned by Key to identify this serializer.
			/// </summary>
			private const long uniqueKey = 639276723729560080;

			/// <summary>
			/// The write order here must match the read order in CreateObject, or deserialized
			/// members shift into the wrong positions.
			/// </summary>
			protected override void WriteChildren(HvInsertIntoBody node, SerializerContext ctx)
			{
				ctx.Write(node.KeywordWriteInto);
				node.Table.Serialize(ctx);
				var option = node.Into;
				option.Serialize(ctx);
				ctx.Write(node.InsertionTarget);
				node.PartitionClause.Serialize(ctx);
				{
					var option1 = node.InsertBody;
					option1.Serialize(ctx);
				}
			}

			protected override HvInsertIntoBody CreateObject(SerializerContext ctx)
			{
				// Passing default selects the filler constructor, so deserialized nodes are not
				// checked for null required members.
				return new HvInsertIntoBody((HvOverwriteIntoKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlInsertionTarget)ctx.Read(), Option<HvPartitionClause>.Read(ctx), Option<SqlInsertIntoValues>.Read(ctx), default);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvInsertIntoBody, Builder>
		{
			/// <summary>
			/// Error nodes created here carry only a location or raw text and no members.
			/// </summary>
			protected override HvInsertIntoBody CreateErrorNode(ref LocationInfo location)
			{
				return new HvInsertIntoBody(ref location);
			}

			protected override HvInsertIntoBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvInsertIntoBody(text);
			}

			public override Builder CreateBuilder(HvInsertIntoBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvInsertIntoBody>
		{
			private HvOverwriteIntoKeyword keywordWriteInto;
			/// <summary>
			/// Null means no value was set; true or false says whether the keyword is present.
			/// </summary>
			private bool? table;
			private bool? into;
			private Member<SqlInsertionTarget> insertionTarget;
			private Member<HvPartitionClause> partitionClause;
			private Member<SqlInsertIntoValues> insertBody;

			public Builder(HvInsertIntoBody origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					keywordWriteInto = origin.KeywordWriteInto;
					// Only a present keyword is recorded, so an absent Table leaves the field null
					// rather than false; Copy treats null as keeping the origin's value.
					if (origin.Table.HasValue)
						table = origin.Table.HasValue;

					var option = origin.Into;
					if (option.HasValue)
						into = origin.Into.HasValue;

					// Optional members are copied only when present, leaving the member empty
					// otherwise.
					insertionTarget.Value = origin.InsertionTarget;

					if (origin.PartitionClause.HasValue)
						partitionClause.Value = origin.PartitionClause.Value;

					var option2 = origin.InsertBody;
					if (option2.HasValue)
					{
						option2 = origin.InsertBody;
						insertBody.Value = option2.Value;
					}
				}
			}

			public override int TypeId => HvConstants.InsertIntoBody;
			/// <summary>
			/// Null is rejected only when there is no origin; with an origin, a null value makes
			/// BuildImpl keep the origin's keyword.
			/// </summary>
			public HvOverwriteIntoKeyword KeywordWriteInto { get => keywordWriteInto; set { if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "KeywordWriteInto value can't be null."); keywordWriteInto = value; SetModified(); } }
			public bool? Table { get => table; set { table = value; SetModified(); } }
			public bool? Into { get => into; set { into = value; SetModified(); } }

			/// <summary>
			/// Null is always rejected here, whether or not the builder has an origin.
			/// </summary>
			public SqlInsertionTarget InsertionTarget { get => insertionTarget.Value; set => insertionTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InsertionTarget value can't be null."), this); }
			public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertionTarget
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref insertionTarget);
			}
			public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertionTarget
			{
				insertionTarget.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gives by-ref access to the stored member through a proxy bound to this builder.
			/// </summary>
			public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot() => CreateMemberProxy(this, b => ref b.insertionTarget);

			public HvPartitionClause PartitionClause { get => partitionClause.Value; set => partitionClause.SetValue(value, this); }
			public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : HvPartitionClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref partitionClause);
			}
			public HvPartitionClause.Builder GetPartitionClauseBuilder()
			{
				// Uses the partition clause's own factory, so callers need no type arguments.
				return GetPartitionClauseBuilder(HvPartitionClause.Factory);
			}
			public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
			{
				partitionClause.SetBuilder(builder, this);
			}
			public MemberProxy<HvPartitionClause> GetPartitionClauseSlot() => CreateMemberProxy(this, b => ref b.partitionClause);

			public SqlInsertIntoValues InsertBody { get => insertBody.Value; set => insertBody.SetValue(value, this); }
			public TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertIntoValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref insertBody);
			}
			public void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertIntoValues
			{
				insertBody.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertIntoValues> GetInsertBodySlot() => CreateMemberProxy(this, b => ref b.insertBody);

			protected override HvInsertIntoBody BuildImpl()
			{
				// With an origin, values go through Copy, where null fields keep the origin's
				// values; a nested builder, when set, is built first and its result takes priority
				// over the stored value.
				if (Origin is not null)
					return Origin.Copy(keywordWriteInto, table, into, insertionTarget.GetValue(), ((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value, ((IBuilder<SqlInsertIntoValues>)insertBody.Builder)?.Build() ?? insertBody.Value, CopyTrackerToken);
				try
				{
					// HvEmit.Instance.InsertIntoBody takes insertionTarget second, unlike the
					// constructor and Copy, and also receives the builder's comments.
					return HvEmit.Instance.InsertIntoBody(keywordWriteInto, insertionTarget.GetValue(), table, into, ((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value, ((IBuilder<SqlInsertIntoValues>)insertBody.Builder)?.Build() ?? insertBody.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null required member surfaces as an ArgumentNullException from HvEmit,
					// which is converted into the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
