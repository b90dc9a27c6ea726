/*
 * Represents a table option written as With, an optional No, an optional Concurrent keyword,
 * Isolated, Loading and an optional loading purpose, as an immutable syntax node. With, Isolated
 * and Loading are required: the validating constructors reject them when null, while the
 * serializer uses the unchecked overload. GetSlot and SlotCount present six children in
 * declaration order, and the serializer writes and reads them in that same order. Copy, Replace
 * and the Builder all produce new nodes through TdEmit. The Builder exposes only the No and
 * Concurrent flags and the purpose.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdTableIsolatedLoadingOption : TdTableOption
	{
		#region Members
		public readonly SqlKeyword With;
		public readonly Option<SqlKeyword> No;
		public readonly Option<TdKeyword> Concurrent;
		public readonly TdKeyword Isolated;
		public readonly TdKeyword Loading;
		public readonly Option<TdIsolatedLoadingPurpose> Purpose;

		#endregion
		#region Non-Node Members
		public const string NodeName = "TableIsolatedLoadingOption";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723624205531L;

		/// <summary>
		/// Validation runs inside the chained call, before any field is set. It throws for the
		/// first null among With, Isolated and Loading and otherwise returns true, so with is
		/// passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTableIsolatedLoadingOption(SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Option<TdIsolatedLoadingPurpose> purpose)
			: this(MemberValidation(with, isolated, loading) ? with : null, no, concurrent, isolated, loading, purpose, 0)
		{

		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, TdKeyword isolated, TdKeyword loading)
		{
			// Checks run in the order With, Isolated, Loading, so only the first null one is
			// named. No, Concurrent and Purpose are Options and are not checked.
			var exceptionString = with == null ? "With" : isolated == null ? "Isolated" : loading == null ? "Loading" : null;
			if (exceptionString != null)
			{
				throw new ArgumentNullException(exceptionString, $"{nameof(TdTableIsolatedLoadingOption)} must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The int parameter only separates this unchecked overload, which CreateObject uses, from
		/// the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTableIsolatedLoadingOption(SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Option<TdIsolatedLoadingPurpose> purpose, int __filler)
		: base(0)
		{

			With = with;
			No = no;
			Concurrent = concurrent;
			Isolated = isolated;
			Loading = loading;
			Purpose = purpose;
		}


		[ExcludeFromCodeCoverage]
		internal TdTableIsolatedLoadingOption(SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Option<TdIsolatedLoadingPurpose> purpose, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, isolated, loading) ? with : null, no, concurrent, isolated, loading, purpose)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdTableIsolatedLoadingOption(ref LocationInfo locationInfo, SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Option<TdIsolatedLoadingPurpose> purpose)
			: base(ref locationInfo, false)
		{

			With = with;
			No = no;
			Concurrent = concurrent;
			Isolated = isolated;
			Loading = loading;
			Purpose = purpose;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableIsolatedLoadingOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal TdTableIsolatedLoadingOption(Sequence<PlainAtom> text)
			: base(text)
		{

		}
		/// <summary>
		/// NodeFactory.CreateErrorNode calls this error-node constructor. It passes true as the
		/// error flag and sets no members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTableIsolatedLoadingOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdTableIsolatedLoadingOption(PlainAtom node)
			: base(node)
		{

		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.TableIsolatedLoadingOption; }
		}

		/// <summary>
		/// Indexes 0 to 5 follow the member order and the SlotCount of 6. The optional No,
		/// Concurrent and Purpose fill the slot through their Option, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(With);
				case 1:
					return No.Fill(ref slot);
				case 2:
					return Concurrent.Fill(ref slot);
				case 3:
					return slot.Fill(Isolated);
				case 4:
					return slot.Fill(Loading);
				case 5:
					return Purpose.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 6; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdTableIsolatedLoadingOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject: With, No, Concurrent,
			/// Isolated, Loading, Purpose.
			/// </summary>
			protected override void WriteChildren(TdTableIsolatedLoadingOption node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.With);
				node.No.Serialize(ctx);
				node.Concurrent.Serialize(ctx);
				ctx.Write<TdKeyword>(node.Isolated);
				ctx.Write<TdKeyword>(node.Loading);
				node.Purpose.Serialize(ctx);
			}

			protected override TdTableIsolatedLoadingOption CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so each Read takes the value
				// WriteChildren wrote at that position.
				return new TdTableIsolatedLoadingOption((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), (TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), Option<TdIsolatedLoadingPurpose>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdTableIsolatedLoadingOption, Builder> Factory
		{
			// Created on first access and cached in the static field, with no locking.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each null argument keeps the current member, and With, Isolated and Loading are always
		/// reused. For the flags, true puts in the No or Concurrent keyword and false passes an
		/// empty Option. For example, Copy(no: false) on a node with No yields an empty No. A given
		/// purpose Option is used as is, even when it is empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTableIsolatedLoadingOption Copy(bool? no = null, bool? concurrent = null, Option<TdIsolatedLoadingPurpose>? purpose = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateTableIsolatedLoadingOption(
				With,
				no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.No : (Option<SqlKeyword>)Option.Empty) : No,
				concurrent.HasValue ? (concurrent.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Concurrent : (Option<TdKeyword>)Option.Empty) : Concurrent,
				Isolated,
				Loading,
				purpose.HasValue ? purpose.Value : Purpose);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including the three optional ones, passes through the replacer context
			// before TdEmit rebuilds the node.
			return TdEmit.Instance.CreateTableIsolatedLoadingOption(ctx.Apply<SqlKeyword>(With), ctx.Apply<SqlKeyword>(No), ctx.Apply<TdKeyword>(Concurrent), ctx.Apply<TdKeyword>(Isolated), ctx.Apply<TdKeyword>(Loading), ctx.Apply<TdIsolatedLoadingPurpose>(Purpose));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTableIsolatedLoadingOption, Builder>
		{
			protected override TdTableIsolatedLoadingOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdTableIsolatedLoadingOption(ref location);
			}

			protected override TdTableIsolatedLoadingOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTableIsolatedLoadingOption(text);
			}

			public override Builder CreateBuilder(TdTableIsolatedLoadingOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTableIsolatedLoadingOption>
		{
			#region Members
			private bool? no;
			private bool? concurrent;
			private BaseBuilder.Member<TdIsolatedLoadingPurpose> purpose;

			#endregion
			#region Constructors

			/// <summary>
			/// Seeds the builder from an existing node. A flag becomes true only when the origin
			/// has that keyword; otherwise it stays null, which keeps the origin's value at build
			/// time. Purpose is copied only when present.
			/// </summary>
			public Builder(TdTableIsolatedLoadingOption origin = null): base(origin)
			{
				if (origin != null)
				{
					if (origin.No.HasValue)
					{
						no = origin.No.HasValue;
					}
					if (origin.Concurrent.HasValue)
					{
						concurrent = origin.Concurrent.HasValue;
					}
					if (origin.Purpose.HasValue)
					{
						purpose.Value = origin.Purpose.Value;
					}
				}
			}

			#endregion
			#region Properties

			public override int TypeId
			{
				get { return TdConstants.TableIsolatedLoadingOption; }
			}

			public bool? No
			{
				get { return no; }
				set { this.no = value; this.SetModified(); }
			}
			public bool? Concurrent
			{
				get { return concurrent; }
				set { this.concurrent = value; this.SetModified(); }
			}
			/// <summary>
			/// Unlike the node's Option member, the builder exposes the purpose unwrapped. It holds
			/// nothing until set or copied from an origin that has one.
			/// </summary>
			public TdIsolatedLoadingPurpose Purpose
			{
				get { return purpose.Value; }
				set { this.purpose.SetValue(value, this); }
			}

			public TBuilder GetPurposeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdIsolatedLoadingPurpose where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref purpose);
			}

			public void SetPurposeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdIsolatedLoadingPurpose
			{
				this.purpose.SetBuilder(builder, this);
			}

			public MemberProxy<TdIsolatedLoadingPurpose> GetPurposeSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.purpose);
			}

			#endregion
			#region Builder Methods

			/// <summary>
			/// A purpose sub-builder, when set, is built and takes precedence over the stored
			/// value. With an origin, that result is wrapped by Option.New and always passed to
			/// Copy, so Purpose is replaced rather than kept, while null flags keep the origin's No
			/// and Concurrent. Without an origin, TdEmit builds a new node with the builder's
			/// comments. Any ArgumentNullException from that call becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override TdTableIsolatedLoadingOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(no, concurrent, Option.New(purpose.Builder?.Build() ?? purpose.Value), CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.TableIsolatedLoadingOption(no, concurrent, purpose.Builder?.Build() ?? purpose.Value, Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
			#endregion
		}

		#endregion
	}
}
