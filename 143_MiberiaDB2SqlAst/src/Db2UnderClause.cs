/*
 * Models a DB2 UNDER clause: the keywords UNDER, INHERIT, SELECT and PRIVILEGES around a
 * supertable name, held as five fields in source order. The internal constructors check that no
 * member is null before chaining, while the protected ones store values unchecked for the
 * serializer and subclasses. Copy and the Builder expose only SupertableName. Copy passes this
 * node's keyword nodes to Db2Emit unchanged, while Replace lets a replacer substitute every
 * member. GetSlot, serialization and Replace all walk the five members in the same order.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using System.Collections.Immutable;
	using System.Linq;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using static Zenletia.Common.AST.Compound;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using SnowFlake.Common.Script.Ast;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Represents a UNDER clause. "Under_clause" - UNDER
	/// </summary>
	public class Db2UnderClause : Db2TypedTableHierarchy
	{
		/// <summary>
		/// Represents a DB2 specific node name. Value: UnderClause
		/// </summary>
		public const string NodeName = "UnderClause";
		public readonly SqlKeyword Under;// UNDER
		public readonly SqlName SupertableName;
		public readonly Db2Keyword INHERIT;
		public readonly SqlKeyword Select;// SELECT
		public readonly SqlKeyword Privileges;// PRIVILEGES

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword under, SqlName supertableName, Db2Keyword iNHERIT, SqlKeyword select, SqlKeyword privileges)
		{
			string nullParameter = null;
			// Checks the members in declaration order and reports only the first null one. For
			// example, with both INHERIT and Select null, the exception names INHERIT.
			if (under == null) { nullParameter = "Under"; }
			else if (supertableName == null) { nullParameter = "SupertableName"; }
			else if (iNHERIT == null) { nullParameter = "INHERIT"; }
			else if (select == null) { nullParameter = "Select"; }
			else if (privileges == null) { nullParameter = "Privileges"; }
			if (nullParameter != null)
			{
				throw new ArgumentNullException(nullParameter, "Db2UnderClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation returns true or throws, so the conditional always passes under through.
		/// It exists so the check runs before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2UnderClause(SqlKeyword under, SqlName supertableName, Db2Keyword iNHERIT, SqlKeyword select, SqlKeyword privileges) : this((MemberValidation(under, supertableName, iNHERIT, select, privileges) ? under : null), supertableName, iNHERIT, select, privileges, 0)
		{		}

		/// <summary>
		/// The unchecked overload, selected by the trailing __filler. Serializer.CreateObject calls
		/// it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2UnderClause(SqlKeyword under, SqlName supertableName, Db2Keyword iNHERIT, SqlKeyword select, SqlKeyword privileges, int __filler) : base(0)
		{
			this.Under = under;
			this.SupertableName = supertableName;
			this.INHERIT = iNHERIT;
			this.Select = select;
			this.Privileges = privileges;
		}

		/// <summary>
		/// Runs the same validation, but keeps the given source location by chaining to the ref
		/// LocationInfo overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2UnderClause(SqlKeyword under, SqlName supertableName, Db2Keyword iNHERIT, SqlKeyword select, SqlKeyword privileges, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(under, supertableName, iNHERIT, select, privileges) ? under : null), supertableName, iNHERIT, select, privileges)
		{		}

		[ExcludeFromCodeCoverage]
		protected Db2UnderClause(ref LocationInfo locationInfo, SqlKeyword under, SqlName supertableName, Db2Keyword iNHERIT, SqlKeyword select, SqlKeyword privileges) : base(ref locationInfo, false)
		{
			this.Under = under;
			this.SupertableName = supertableName;
			this.INHERIT = iNHERIT;
			this.Select = select;
			this.Privileges = privileges;
		}

		[ExcludeFromCodeCoverage]
		protected Db2UnderClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{		}

		[ExcludeFromCodeCoverage]
		protected internal Db2UnderClause(Sequence<PlainAtom> text) : base(text)
		{		}

		/// <summary>
		/// Passes true for isError. NodeFactory.CreateErrorNode builds error nodes from a location
		/// through this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2UnderClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{		}

		[ExcludeFromCodeCoverage]
		protected Db2UnderClause(PlainAtom node) : base(node)
		{		}


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.UnderClause; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 4 follow the clause's word order: UNDER, supertable name, INHERIT,
			// SELECT, PRIVILEGES. Any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.Under);
				case 1: return slot.Fill(this.SupertableName);
				case 2: return slot.Fill(this.INHERIT);
				case 3: return slot.Fill(this.Select);
				case 4: return slot.Fill(this.Privileges);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		private static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Db2UnderClause, Builder>
		{
			protected override Db2UnderClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2UnderClause(ref location);
			}

			protected override Db2UnderClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2UnderClause(text);
			}

			public override Builder CreateBuilder(Db2UnderClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Represents the factory of Db2UnderClause builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2UnderClause, Builder> Factory
		{
			// The first read creates a NodeFactory and stores it, and later reads return the
			// stored instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only the supertable name can be swapped. A null argument keeps the current name, so
		/// Copy() rebuilds the same five members into a new node. That node is then linked to this
		/// one through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2UnderClause Copy(SqlName supertableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2UnderClause clone = Db2Emit.Instance.CreateUnderClause(this.Under, (supertableName != null ? supertableName : this.SupertableName), this.INHERIT, this.Select, this.Privileges);
			base.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, this lets the replacer context substitute every member, the keyword
			// nodes included.
			return Db2Emit.Instance.CreateUnderClause(ctx.Apply<SqlKeyword>(this.Under), ctx.Apply<SqlName>(this.SupertableName), ctx.Apply<Db2Keyword>(this.INHERIT), ctx.Apply<SqlKeyword>(this.Select), ctx.Apply<SqlKeyword>(this.Privileges));
		}

		/// <summary>
		/// Represents the serializer of Db2UnderClause nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2UnderClause>
		{
			public override long Key
			{
				get { return Db2UnderClause.uniqueKey; }
			}

			protected override void WriteChildren(Db2UnderClause node, SerializerContext ctx)
			{
				// Writes the five members in the same order that CreateObject casts them back, so
				// both sides must change together.
				ctx.Write(node.Under);
				ctx.Write(node.SupertableName);
				ctx.Write(node.INHERIT);
				ctx.Write(node.Select);
				ctx.Write(node.Privileges);
			}

			protected override Db2UnderClause CreateObject(SerializerContext ctx)
			{
				// Each Read is cast to the type of its position. Because the unchecked constructor
				// is used, the values are not validated again.
				return new Db2UnderClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723740248644L;


		/// <summary>
		/// Represents a builder of Db2UnderClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2UnderClause>
		{
			/// <summary>
			/// Only SupertableName is taken from the origin. The builder has no keyword members, so
			/// BuildImpl gets the keywords either from the origin through Copy or from
			/// Db2Emit.UnderClause.
			/// </summary>
			public Builder(Db2UnderClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.supertableName.Value = origin.SupertableName;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.UnderClause; }
			}

			/// <summary>
			/// Wrapped in BaseBuilder.Member so the name can be set either as a node or through a
			/// child builder.
			/// </summary>
			private BaseBuilder.Member<SqlName> supertableName;
			public SqlName SupertableName
			{
				get { return this.supertableName.Value; }
				set
				{
					// Null is refused. Leaving the member unset is instead reported as missing by
					// BuildImpl.
					if (value == null) throw new ArgumentNullException("value", "SupertableName value can't be null.");
					this.supertableName.SetValue(value, this);
				}
			}
			public TBuilder GetSupertableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a child builder from the given factory and ties it to the supertable name
				// member by reference.
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.supertableName);
			}
			public void SetSupertableNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.supertableName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetSupertableNameSlot()
			{
				// The lambda returns the member by ref, so the proxy reads and writes the
				// builder's own field.
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, member => ref member.supertableName);
			}

			protected override Db2UnderClause BuildImpl()
			{
				// With an Origin, the node is built by copying it, so an unset name keeps the
				// origin's name and comments are not passed on.
				if (this.Origin != null) return this.Origin.Copy(this.supertableName.GetValue(), base.CopyTrackerToken);
				try
				{
					// Without an Origin, a missing name surfaces from Db2Emit as
					// ArgumentNullException. GetMissingMemberException turns that into the
					// builder's missing-member error.
					return Db2Emit.Instance.UnderClause(this.supertableName.GetValue(), base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
