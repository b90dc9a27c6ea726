/*
 * Models a query capture policy clause, a keyword, an equals operator and a parenthesized
 * comma-separated list of option entries, as an immutable syntax node usable wherever
 * ITSqlQueryStoreOptionList is expected. The internal constructors reject null members before
 * delegating to the protected constructors that store the fields, while the text and location-only
 * constructors produce error nodes. GetSlot, serialization and Replace walk the five members in
 * source order, and the list handles its own slot filling and serialization. Builder edits only
 * the list, either as a whole value or through a lazily created sequence builder, and builds
 * through Copy or TSqlEmit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
	using Sql = Miberia.AnsiSql.AST;

	public class TSqlQueryCapturePolicy : TSqlCompound, ITSqlQueryStoreOptionList
	{
		public readonly TSqlKeyword Query_Capture_Policy;
		public readonly Sql.SqlOperator Equal;
		public readonly Sql.SqlPunctuator Lpar;
		public readonly Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> List;
		public readonly Sql.SqlPunctuator Rpar;
		public const string NodeName = "QueryCapturePolicy";
		private static NodeFactory factory;

		#region Constructors
		/// <summary>
		/// Validation runs in the initializer arguments so a null member throws before the fields
		/// are set. The trailing 0 picks the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlQueryCapturePolicy(
			TSqlKeyword query_Capture_Policy,
			Sql.SqlOperator equal,
			Sql.SqlPunctuator lpar,
			Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list,
			Sql.SqlPunctuator rpar)
			: this(
				MemberValidation(
					query_Capture_Policy,
					equal,
					lpar,
					list,
					rpar) ? query_Capture_Policy : default, // To prevent an infinite loop of missing members validations
				equal,
				lpar,
				list,
				rpar,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TSqlKeyword query_Capture_Policy,
			Sql.SqlOperator equal,
			Sql.SqlPunctuator lpar,
			Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list,
			Sql.SqlPunctuator rpar)
		{
			// Reports only the first null in source order. An empty but non-null list passes,
			// since only null is checked.
			var missingMemberName =
				query_Capture_Policy is null ? "Query_Capture_Policy" :
				equal is null ? "Equal" :
				lpar is null ? "Lpar" :
				list is null ? "List" :
				rpar is null ? "Rpar" : default;

			if (missingMemberName is object)
				throw new ArgumentNullException(missingMemberName, $"{nameof(TSqlQueryCapturePolicy)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// __filler only distinguishes this non-validating overload; Serializer.CreateObject relies
		/// on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlQueryCapturePolicy(
			TSqlKeyword query_Capture_Policy,
			Sql.SqlOperator equal,
			Sql.SqlPunctuator lpar,
			Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list,
			Sql.SqlPunctuator rpar,
			int __filler)
			: base(0)
		{
			this.Query_Capture_Policy = query_Capture_Policy;
			this.Equal = equal;
			this.Lpar = lpar;
			this.List = list;
			this.Rpar = rpar;
		}

		#region Constructors with LocationInfo
		/// <summary>
		/// Validates like the plain constructor but keeps the location, and the target overload
		/// marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlQueryCapturePolicy(
			TSqlKeyword query_Capture_Policy,
			Sql.SqlOperator equal,
			Sql.SqlPunctuator lpar,
			Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list,
			Sql.SqlPunctuator rpar,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(
					query_Capture_Policy,
					equal,
					lpar,
					list,
					rpar) ? query_Capture_Policy : default, // To prevent an infinite loop of missing members validations
				equal,
				lpar,
				list,
				rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlQueryCapturePolicy(
			ref LocationInfo locationInfo,
			TSqlKeyword query_Capture_Policy,
			Sql.SqlOperator equal,
			Sql.SqlPunctuator lpar,
			Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list,
			Sql.SqlPunctuator rpar)
			: base(
				ref locationInfo,
				isError: false)
		{
			this.Query_Capture_Policy = query_Capture_Policy;
			this.Equal = equal;
			this.Lpar = lpar;
			this.List = list;
			this.Rpar = rpar;
		}
		#endregion

		/// <summary>
		/// Leaves all member fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlQueryCapturePolicy(
			ref LocationInfo locationInfo,
			bool isError)
			: base(
				ref locationInfo,
				isError)
		{
		}
		#endregion

		/// <summary>
		/// Text-based error node used by NodeFactory; members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlQueryCapturePolicy(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Location-only error node with null members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlQueryCapturePolicy(
			ref LocationInfo locationInfo)
			: base(
				ref locationInfo,
				isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlQueryCapturePolicy(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.QueryCapturePolicy; }
		}

		/// <summary>
		/// Slot 3 is delegated to List.Fill, so the sequence fills the slot itself, which may cover
		/// its items and separators. Indices outside 0 to 4 throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Query_Capture_Policy);
				case 1: return slot.Fill(Equal);
				case 2: return slot.Fill(Lpar);
				case 3: return List.Fill(ref slot);
				case 4: return slot.Fill(Rpar);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlQueryCapturePolicy, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null list keeps the current List, so Copy cannot remove the list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlQueryCapturePolicy Copy(
			Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TSqlEmit.Instance.CreateQueryCapturePolicy(
				Query_Capture_Policy,
				Equal,
				Lpar,
				list ?? List,
				Rpar);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Every member, including the whole list, goes through ctx.Apply before a new node is
		/// built.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateQueryCapturePolicy(
				ctx.Apply(Query_Capture_Policy),
				ctx.Apply(Equal),
				ctx.Apply(Lpar),
				ctx.Apply(List),
				ctx.Apply(Rpar));
		}

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlQueryCapturePolicy, Builder>
		{
			protected override TSqlQueryCapturePolicy CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlQueryCapturePolicy(ref location);
			}
			
			protected override TSqlQueryCapturePolicy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlQueryCapturePolicy(text);
			}

			public override Builder CreateBuilder(TSqlQueryCapturePolicy node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlQueryCapturePolicy>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The list serializes itself between Lpar and Rpar, and CreateObject must read it back
			/// with Sequence.Read at the same position.
			/// </summary>
			protected override void WriteChildren(
				TSqlQueryCapturePolicy node,
				SerializerContext ctx)
			{
				ctx.Write(node.Query_Capture_Policy);
				ctx.Write(node.Equal);
				ctx.Write(node.Lpar);
				node.List.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override TSqlQueryCapturePolicy CreateObject(SerializerContext ctx)
			{
				return new TSqlQueryCapturePolicy(
					(TSqlKeyword)ctx.Read(),
					(Sql.SqlOperator)ctx.Read(),
					(Sql.SqlPunctuator)ctx.Read(),
					Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma>.Read(ctx),
					(Sql.SqlPunctuator)ctx.Read(),
					0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlQueryCapturePolicy>
		{
			/// <summary>
			/// Current list value; the origin's list is copied in by the constructor.
			/// </summary>
			private Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> list;
			/// <summary>
			/// Created only on demand by ListBuilder, and null until then.
			/// </summary>
			private SequenceBuilder<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> listBuilder;

			public Builder(TSqlQueryCapturePolicy origin = default)
				: base(origin)
			{
				if (origin is object)
				{
					list = origin.List;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.QueryCapturePolicy; }
			}

			/// <summary>
			/// The builder is seeded from the current list. Once created, its result takes
			/// precedence over list in BuildImpl.
			/// </summary>
			public SequenceBuilder<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> ListBuilder
			{
				get { return listBuilder ?? (listBuilder = CreateSequenceBuilder<TSqlQueryCapturePolicyOptionList, Sql.SqlComma>(list)); }
			}

			public Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma> List
			{
				get { return list; }
				// Discarding listBuilder matters, because an existing builder would otherwise
				// override the newly assigned list at build time.
				set
				{
					list = value;
					SetModified();
					listBuilder = null;
				}
			}

			/// <summary>
			/// The cast exposes Build on the sequence builder, and the null-conditional falls back
			/// to list when no builder exists. For example, if List was set to L and ListBuilder
			/// was never read, L is used. A null result then keeps the origin's list via Copy, or
			/// reaches TSqlEmit, whose ArgumentNullException becomes a missing-member exception.
			/// </summary>
			protected override TSqlQueryCapturePolicy BuildImpl()
			{
				if (Origin is object)
					return Origin.Copy(((BaseBuilder<Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma>>)listBuilder)?.Build() ?? list, CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.QueryCapturePolicy(((BaseBuilder<Sequence<TSqlQueryCapturePolicyOptionList, Sql.SqlComma>>)listBuilder)?.Build() ?? list, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion

		/// <summary>
		/// Value returned by Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723841956400L;
	}
}
