/*
 * Represents a CCSID column option as an immutable syntax-tree node holding a CCSID keyword token
 * and a Keyword that is either a Db2CcsiClauseKeywordValue or a signed numeric literal. Internal
 * constructors reject null members and then hand off to protected ones, while the error-node
 * constructors serve the factory. The serializer writes and reads both members in slot order. Copy
 * and Replace build new nodes through Db2Emit. The nested Builder collects a Keyword, directly or
 * through a choice builder, and produces a node by copying an origin node or by emitting a fresh
 * one.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2CcsiClause : Db2Compound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
	{
		private const long uniqueKey = 639276723740216913L;

		/// <summary>
		/// The ternary exists only to run MemberValidation inside the constructor initializer.
		/// Validation returns true or throws, so cCSID always passes through unchanged.
		/// </summary>
		internal Db2CcsiClause(Db2Keyword cCSID, Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword) :
			this(MemberValidation(cCSID, keyword) ? cCSID : null, keyword, 0) { }

		/// <summary>
		/// Checks CCSID first, then the Keyword's Value, and throws ArgumentNullException naming
		/// the first null member. For example, a non-null CCSID with a null choice value reports
		/// "Keyword". Returning true lets callers use the check inside an expression.
		/// </summary>
		private static bool MemberValidation(Db2Keyword cCSID, Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword)
		{
			string nullElement =
				cCSID == null ? "CCSID"
				: keyword.Value == null ? "Keyword"
				: null;

			if (nullElement != null)
			{
				throw new ArgumentNullException(nullElement, "Db2CcsiClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused __filler argument gives this overload a signature distinct from the
		/// validating internal constructor. This overload skips validation and passes 0 to the
		/// base.
		/// </summary>
		protected Db2CcsiClause(Db2Keyword cCSID, Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword, int __filler)
			: base(0)
		{
			CCSID = cCSID;
			Keyword = keyword;
		}

		/// <summary>
		/// Applies the same null checks as the two-argument constructor, but the node also records
		/// the given source location.
		/// </summary>
		internal Db2CcsiClause(Db2Keyword cCSID, Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(cCSID, keyword) ? cCSID : null, keyword) { }

		protected Db2CcsiClause(ref LocationInfo locationInfo, Db2Keyword cCSID, Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword)
			: base(ref locationInfo, false)
		{
			CCSID = cCSID;
			Keyword = keyword;
		}

		protected Db2CcsiClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		protected internal Db2CcsiClause(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Creates an error node at the given location with no members assigned; NodeFactory uses
		/// it for error nodes.
		/// </summary>
		protected internal Db2CcsiClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		protected Db2CcsiClause(PlainAtom node) : base(node) { }

		protected override int AstType => Db2Constants.CcsiClause;

		/// <summary>
		/// Index 0 is CCSID and index 1 is Keyword, matching SlotCount; any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(CCSID);
				case 1: return Keyword.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount => 2;


		public readonly Db2Keyword CCSID;
		public readonly Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> Keyword;


		public const string NodeName = "CcsiClause";


		#region AST factory
		private class NodeFactory : Factory<Db2CcsiClause, Builder>
		{
			protected override Db2CcsiClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CcsiClause(ref location);
			}

			protected override Db2CcsiClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CcsiClause(text);
			}

			public override Builder CreateBuilder(Db2CcsiClause node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		public static Factory<Db2CcsiClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so that a composition container can
		/// discover it.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CcsiClause>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes CCSID and then Keyword. CreateObject reads them back in the same order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(Db2CcsiClause node, SerializerContext ctx)
			{
				ctx.Write(node.CCSID);
				node.Keyword.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized members bypass MemberValidation.
			/// </summary>
			protected override Db2CcsiClause CreateObject(SerializerContext ctx)
			{
				return new Db2CcsiClause(
					(Db2Keyword)ctx.Read(),
					Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral>.Read(ctx),
					0);
			}
		}
		#endregion AST factory

		#region Copy methods
		/// <summary>
		/// CCSID always comes from this node. A keyword whose Kind is ChoiceKind.None keeps the
		/// current Keyword; any other keyword replaces it. The new node is passed to TrackCopy with
		/// the optional token source.
		/// </summary>
		public Db2CcsiClause Copy(
			Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword = default(Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral>),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateCcsiClause(
				CCSID,
				keyword.Kind != ChoiceKind.None ? keyword : this.Keyword);

			TrackCopy(node, trackerTokenSource);

			return node;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateCcsiClause(
				ctx.Apply(this.CCSID),
				ctx.Apply(this.Keyword));
		}
		#endregion Copy methods

		#region Builder
		public class Builder : CompoundBuilder<Db2CcsiClause>
		{
			/// <summary>
			/// Seeds the stored keyword from the origin node, so an untouched builder reproduces
			/// that node's Keyword.
			/// </summary>
			public Builder(Db2CcsiClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.keyword = origin.Keyword;
				}
			}

			public override int TypeId => Db2Constants.CcsiClause;

			#region Keyword builder
			private ChoiceBuilder<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keywordBuilder;
			public ChoiceBuilder<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> KeywordBuilder
			{
				// Created lazily from the current keyword. Once it exists, BuildImpl builds it in
				// preference to the stored keyword.
				get { return keywordBuilder ?? (keywordBuilder = CreateChoiceBuilder(keyword)); }
			}
			#endregion Keyword builder

			#region Keyword property
			private Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword;
			public Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> Keyword
			{
				get { return keyword; }
				set
				{
					// A null choice value is refused only when building from scratch; when an
					// origin is set, the assignment is accepted.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException(
							"value",
							"Keyword value can't be null.");
					}

					keyword = value;
					SetModified();

					// Discarding the choice builder stops a stale one from overriding the value
					// just assigned.
					keywordBuilder = null;
				}
			}
			#endregion Keyword property

			#region Build method
			/// <summary>
			/// A pending choice builder is built first, and its result is written back to keyword.
			/// With an origin, the node comes from Origin.Copy carrying the copy-tracker token.
			/// Without one, Db2Emit creates it with the builder's comments, and any
			/// ArgumentNullException becomes a missing-member exception.
			/// </summary>
			protected override Db2CcsiClause BuildImpl()
			{
				if (Origin != null)
				{
					// Build immutable node from builder or from original node
					return Origin.Copy(
						keyword: keywordBuilder != null ? (keyword = keywordBuilder.Build()) : keyword,
						trackerTokenSource: base.CopyTrackerToken);
				}
				else
				{
					// Create new node
					try
					{
						var emit = Db2Emit.Instance;
						return emit.CcsiClause(
							keyword: keywordBuilder != null ? (keyword = keywordBuilder.Build()) : keyword, comments: base.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
			#endregion Build method
		}
		#endregion Builder
	}
}
