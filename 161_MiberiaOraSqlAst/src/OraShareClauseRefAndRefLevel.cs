/*
 * Declares the abstract OraShareClauseRef node family and a concrete subclass,
 * OraShareClauseRefLevel, which pairs a SqlKeyword Level with a SqlName LevelRef in an immutable
 * tree node. The abstract base only forwards its constructors to OraCompound, giving derived nodes
 * the normal, error and raw-text construction paths. The concrete node exposes Level in slot 0 and
 * LevelRef in slot 1, serializes the two in that order, and rebuilds itself through OraEmit on
 * copy and replace. Its Builder tracks only LevelRef and, when it starts from an existing node,
 * keeps that node's Level while putting in the builder's reference.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region Node Constructor

	/// <summary>
	/// Abstract base with no children; each constructor forwards unchanged to OraCompound, and the
	/// location-only one passes isError true.
	/// </summary>
	public abstract class OraShareClauseRef : OraCompound
	{
		public const string NodeName = "ShareClauseRef";

		#region Constructors

		[ExcludeFromCodeCoverage]
		protected OraShareClauseRef(int __filler) : base(0)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraShareClauseRef(
		ref LocationInfo locationInfo,
		bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraShareClauseRef(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraShareClauseRef(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraShareClauseRef(PlainAtom node)
			: base(node)
		{
		}

		#endregion

	}

	#endregion

	#region Node Constructor
	public class OraShareClauseRefLevel : OraShareClauseRef
	{
		public readonly SqlKeyword Level;
		public readonly SqlName LevelRef;
		/// <summary>
		/// Hides the base NodeName with new, so each type reports its own name.
		/// </summary>
		public new const string NodeName = "ShareClauseRefLevel";

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraShareClauseRefLevel(SqlKeyword level, SqlName levelRef)
			: this(MemberValidation(level, levelRef) ? level : null, levelRef, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
		SqlKeyword level,
		SqlName levelRef)
		{
			// Checks Level first, then LevelRef, and reports only the first null: with both null
			// the exception names "Level", and with only LevelRef null it names "LevelRef".
			string nullMemberName = null
										 ?? (level == null ? "Level" : null)
										 ?? (levelRef == null ? "LevelRef" : null);
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraShareClauseRefLevel must not contain null members.");


			return true;
		}
		/// <summary>
		/// Unvalidated overload used by the Serializer; the int argument only tells it apart from
		/// the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraShareClauseRefLevel(
		SqlKeyword level,
		SqlName levelRef,
		int __filler) : base(0)
		{
			Level = level;
			LevelRef = levelRef;
		}

		/// <summary>
		/// Validation runs while the arguments are evaluated, so a null Level or LevelRef throws
		/// before the base constructor receives the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraShareClauseRefLevel(SqlKeyword level, SqlName levelRef, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(level, levelRef) ? level : null, levelRef)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraShareClauseRefLevel(
		ref LocationInfo locationInfo,
		SqlKeyword level,
		SqlName levelRef)
			: base(ref locationInfo, false)
		{
			Level = level;
			LevelRef = levelRef;
		}


		[ExcludeFromCodeCoverage]
		protected OraShareClauseRefLevel(
		ref LocationInfo locationInfo,
		bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraShareClauseRefLevel(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraShareClauseRefLevel(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraShareClauseRefLevel(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		#endregion

		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return OraConstants.ShareClauseRefLevel;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order, Level then LevelRef, matches the Serializer's write order and
			// SlotCount of 2; any other index throws ArgumentException.
			if (index == 0)
				return slot.Fill(Level);
			if (index == 1)
				return slot.Fill(LevelRef);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return 2;
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraShareClauseRefLevel, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		const long uniqueKey = 639276723780125258L;

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Copy
		/// </summary>
		public OraShareClauseRefLevel Copy(SqlName levelRef = null
			, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A caller-supplied levelRef replaces LevelRef in the copy, and null falls back to the
			// current one, while Level is always carried over as the same instance. Example:
			// Copy(newName) yields a node with this Level and newName.
			var copy = OraEmit.Instance.CreateShareClauseRefLevel(Level, levelRef ?? LevelRef);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through ctx.Apply in slot order before a new node is created.
			return OraEmit.Instance.CreateShareClauseRefLevel(
				ctx.Apply<SqlKeyword>(Level),
				ctx.Apply<SqlName>(LevelRef));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraShareClauseRefLevel, Builder>
		{
			protected override OraShareClauseRefLevel CreateErrorNode(ref LocationInfo location)
			{
				return new OraShareClauseRefLevel(ref location);
			}

			protected override OraShareClauseRefLevel CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraShareClauseRefLevel(text);
			}

			public override Builder CreateBuilder(OraShareClauseRefLevel node)
			{
				return new Builder(node);
			}
		}
		#region Serializer
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraShareClauseRefLevel>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(
			OraShareClauseRefLevel node,
			SerializerContext ctx)
			{
				ctx.Write(node.Level);
				ctx.Write(node.LevelRef);
			}

			protected override OraShareClauseRefLevel CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments from left to right, so the first Read gives Level and the
				// second gives LevelRef, matching WriteChildren.
				return new OraShareClauseRefLevel((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		#endregion Serializer


		#region Node Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraShareClauseRefLevel>
		{
			/// <summary>
			/// This is the only member the builder tracks; Level cannot be edited here and comes
			/// from the origin when there is one.
			/// </summary>
			private Member<SqlName> levelRef;

			public Builder(OraShareClauseRefLevel origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					levelRef.Value = origin.LevelRef;
				}
			}
			public override int TypeId
			{
				get { return OraConstants.ShareClauseRefLevel; }

			}


			public SqlName LevelRef
			{
				get
				{
					return levelRef.Value;
				}
				set
				{
					// Null is rejected at once with ArgumentNullException rather than being left
					// for BuildImpl.
					levelRef.SetValue(value ?? throw new System.ArgumentNullException("value", "LevelRef value can't be null."), this);
				}
			}
			public TBuilder GetLevelRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref levelRef);
			}
			public void SetLevelRefBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				levelRef.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetLevelRefSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(b => ref b.levelRef));
			}

			protected override OraShareClauseRefLevel BuildImpl()
			{
				if (Origin != null) // Excludes copies
				{
					// With an origin, the builder's LevelRef value goes into Origin.Copy, so the
					// result keeps the origin's Level and uses the edited reference, or the
					// origin's reference when that value is null.
					return Origin.Copy(levelRef.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Without an origin only LevelRef and Comments reach OraEmit, and an
					// ArgumentNullException raised there is rethrown as the missing-member
					// exception.
					return OraEmit.Instance.ShareClauseRefLevel(
						levelRef.GetValue()
						, Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion Node Builder
	}


	#endregion Node Constructor

}
