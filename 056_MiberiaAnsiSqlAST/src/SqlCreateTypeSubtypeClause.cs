/*
 * Represents the `UNDER type_name` subtype clause of a CREATE TYPE statement as a syntax-tree node
 * with readonly keyword and supertype children. Internal constructors reject null children before
 * chaining to protected constructors that only assign fields. Error constructors build placeholder
 * nodes from a location or raw text. Tree walkers reach the children by position through GetSlot,
 * and the nested serializer writes and reads them in one fixed order. Copy, Replace and the
 * Builder make new nodes through SqlEmit rather than changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Small helper node for subtype declaration: `UNDER type_name`.
	/// </summary>
	public class SqlCreateTypeSubtypeClause : SqlCompound
	{
		/// <summary>
		/// Slot 0 and the first serialized child; Copy always carries it over unchanged.
		/// </summary>
		public readonly SqlKeyword Under;
		/// <summary>
		/// Slot 1 and the second serialized child; the only member Copy and the Builder can
		/// replace.
		/// </summary>
		public readonly SqlName SuperType;
		public const string NodeName = nameof(SqlConstants.CreateTypeSubtypeClause);


		#region Construction and Factory

		private static NodeFactory factory;
		private const long uniqueKey = 639276723485442584L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes `under`
		/// through; it is there so the checks run before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateTypeSubtypeClause(SqlKeyword under, SqlName superType)
			: this(MemberValidation(under, superType) ? (under) : (null), superType, 0)
		{ }

		/// <summary>
		/// Checks Under before SuperType, so a call with both null reports Under.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword under, SqlName superType)
		{
			if (under == null) { throw new ArgumentNullException("Under", "SqlCreateTypeSubtypeClause must not contain null members."); }
			if (superType == null) { throw new ArgumentNullException("SuperType", "SqlCreateTypeSubtypeClause must not contain null members."); }
			return true;
		}

		/// <summary>
		/// The unused `__filler` argument separates this non-validating overload from the internal
		/// one; the serializer calls it directly, so deserialized nodes skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateTypeSubtypeClause(SqlKeyword under, SqlName superType, int __filler)
			: base(0)
		{
			Under = under;
			SuperType = superType;
		}

		[ExcludeFromCodeCoverage]
		internal SqlCreateTypeSubtypeClause(SqlKeyword under, SqlName superType, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(under, superType) ? (under) : (null), superType)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlCreateTypeSubtypeClause(ref LocationInfo locationInfo, SqlKeyword under, SqlName superType)
			: base(ref locationInfo, false)
		{
			Under = under;
			SuperType = superType;
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateTypeSubtypeClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal SqlCreateTypeSubtypeClause(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Location-only constructor: the base receives isError true and both children stay null;
		/// NodeFactory uses it for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateTypeSubtypeClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlCreateTypeSubtypeClause(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.CreateTypeSubtypeClause;

		/// <summary>
		/// Index 0 is Under and 1 is SuperType; any other index, negatives included, throws, in
		/// line with SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Under);
				case 1: return slot.Fill(SuperType);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlCreateTypeSubtypeClause, SqlCreateTypeSubtypeClause.Builder> Factory
		{
			// Created on first read and then shared through the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCreateTypeSubtypeClause, SqlCreateTypeSubtypeClause.Builder>
		{
			protected override SqlCreateTypeSubtypeClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlCreateTypeSubtypeClause(ref location);
			}

			protected override SqlCreateTypeSubtypeClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlCreateTypeSubtypeClause(text);
			}

			public override Builder CreateBuilder(SqlCreateTypeSubtypeClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlCreateTypeSubtypeClause>
		{
			public override long Key => SqlCreateTypeSubtypeClause.uniqueKey;

			/// <summary>
			/// Writes Under then SuperType; CreateObject casts its reads in that same order, so the
			/// two methods must change together.
			/// </summary>
			protected override void WriteChildren(SqlCreateTypeSubtypeClause node,
												  SerializerContext ctx)
			{
				ctx.Write(node.Under);
				ctx.Write(node.SuperType);
			}

			protected override SqlCreateTypeSubtypeClause CreateObject(SerializerContext ctx)
			{
				return new SqlCreateTypeSubtypeClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// A null superType keeps the current one, so this cannot clear it. The new node is passed
		/// to TrackCopy before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCreateTypeSubtypeClause Copy(SqlName superType = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SqlEmit.Instance.CreateCreateTypeSubtypeClause(Under,
				(superType != null) ? superType : SuperType);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// The context may substitute either child; a new node is built from whatever it returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateCreateTypeSubtypeClause(
				ctx.Apply(Under),
				ctx.Apply(SuperType));
		}

		#endregion

		#region Builder

		/// <summary>
		/// Tracks only the supertype as an editable member, seeded from the origin node when one is
		/// given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCreateTypeSubtypeClause>
		{
			private BaseBuilder.Member<SqlName> superType;

			public Builder(SqlCreateTypeSubtypeClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					superType.Value = origin.SuperType;
				}
			}

			public override int TypeId => SqlConstants.CreateTypeSubtypeClause;

			public SqlName SuperType
			{
				get { return superType.Value; }
				// Null throws ArgumentNullException rather than being stored.
				set { superType.SetValue((value) ?? throw new ArgumentNullException("value", "SuperType value can't be null."), this); }
			}

			public TBuilder GetSuperTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> GetBuilder(factory, ref superType);

			public void SetSuperTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
				=> superType.SetBuilder<TNode>(builder, this);

			public MemberProxy<SqlName> GetSuperTypeSlot()
				=> CreateMemberProxy<Builder, SqlName>(this, _ => ref _.superType);

			/// <summary>
			/// With an origin, the result is a Copy of it, so Under and copy tracking come from the
			/// origin. Without one, a new clause is emitted with the builder's Comments. An
			/// ArgumentNullException raised there is rethrown as the builder's missing-member
			/// exception.
			/// </summary>
			protected override SqlCreateTypeSubtypeClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						superType.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.CreateTypeSubtypeClause(
							superType.GetValue(), Comments);
					}
					catch (ArgumentNullException argumentNullException)
					{
						throw GetMissingMemberException(argumentNullException);
					}
				}
			}
		}
		#endregion

		#region Members
		#endregion
	}
}
