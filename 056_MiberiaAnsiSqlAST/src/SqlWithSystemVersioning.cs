/*
 * Represents a WITH SYSTEM VERSIONING clause as an immutable node with three required keyword
 * children, usable as a table or DDL option. It is built the same ways as other nodes: validating
 * internal constructors, factory error nodes, a serializer that skips validation, and a Builder.
 * The builder keeps no member state of its own. It either copies its origin as is or emits a new
 * node from its Comments.
 */
namespace Miberia.AnsiSql.AST
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using System.ComponentModel.Composition;

	[ExcludeFromCodeCoverage]
	public class SqlWithSystemVersioning : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
	{
		/// <summary>
		/// Non-null on nodes from the validating constructors; error nodes leave all three unset.
		/// </summary>
		public readonly SqlKeyword With;
		public readonly SqlKeyword System;
		public readonly SqlKeyword Versioning;
		public const string NodeName = "WithSystemVersioning";

		/// <summary>
		/// Validation runs in the initializer before any field is set; the 0 picks the unchecked
		/// assigning overload.
		/// </summary>
		internal SqlWithSystemVersioning(
			SqlKeyword with,
			SqlKeyword system,
			SqlKeyword versioning)

			: this(MemberValidation(with, system, versioning) ? with : null,
			   system,
			   versioning,
			   0)
		{
		}

		/// <summary>
		/// Checks With, then System, then Versioning, so the exception names the first null in that
		/// order. It returns true only to fit the conditional in the initializer.
		/// </summary>
		private static bool MemberValidation(
			SqlKeyword with,
			SqlKeyword system,
			SqlKeyword versioning)
		{
			string paramName = with == null ? "With" : system == null ? "System" : versioning == null ? "Versioning" : null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "SqlWithSystemVersioning must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int distinguishes this unchecked overload, which the serializer calls.
		/// </summary>
		protected SqlWithSystemVersioning(
			SqlKeyword with,
			SqlKeyword system,
			SqlKeyword versioning,
			int __filler)
			: base(0)
		{
			this.With = with;
			this.System = system;
			this.Versioning = versioning;
		}

		internal SqlWithSystemVersioning(
			SqlKeyword with,
			SqlKeyword system,
			SqlKeyword versioning,
			ref LocationInfo locationInfo)

			: this(ref locationInfo,
			   MemberValidation(with, system, versioning) ? with : null,
			   system,
			   versioning)
		{
		}

		protected SqlWithSystemVersioning(
			ref LocationInfo locationInfo,
			SqlKeyword with,
			SqlKeyword system,
			SqlKeyword versioning)

			: base(ref locationInfo, false)
		{
			this.With = with;
			this.System = system;
			this.Versioning = versioning;
		}

		protected SqlWithSystemVersioning(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal SqlWithSystemVersioning(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// The single-argument location overload marks the node as an error; NodeFactory uses it.
		/// </summary>
		protected internal SqlWithSystemVersioning(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SqlWithSystemVersioning(PlainAtom node) : base(node) { }
		protected override int AstType { get { return SqlConstants.WithSystemVersioning; } }

		/// <summary>
		/// Slots 0 to 2 hold With, System and Versioning, matching SlotCount 3; any other index
		/// throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{

				case 0:
					return slot.Fill(this.With);
				case 1:
					return slot.Fill(this.System);
				case 2:
					return slot.Fill(this.Versioning);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 3; } }

		private static Factory<SqlWithSystemVersioning, Builder> factory;

		public static Factory<SqlWithSystemVersioning, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Takes no child overrides, so the copy always holds the same three keywords. It is
		/// registered with TrackCopy.
		/// </summary>
		public SqlWithSystemVersioning Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var ret = SqlEmit.Instance.CreateWithSystemVersioning(
				With,
				System,
				Versioning);

			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		/// <summary>
		/// Applies the replacer to each keyword in slot order and emits a new node.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateWithSystemVersioning(
				ctx.Apply(this.With),
				ctx.Apply(this.System),
				ctx.Apply(this.Versioning));
		}

		private class NodeFactory : Factory<SqlWithSystemVersioning, Builder>
		{
			protected override SqlWithSystemVersioning CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWithSystemVersioning(ref location);
			}

			protected override SqlWithSystemVersioning CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWithSystemVersioning(text);
			}

			public override Builder CreateBuilder(SqlWithSystemVersioning node)
			{
				return new Builder(node);
			}
		}

		[ Export( typeof (ISerializerDelegate) ) ]
		internal class Serializer : CompoundSerializer< SqlWithSystemVersioning >
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(
				SqlWithSystemVersioning node,
				SerializerContext ctx)
			{
				// Must match the Read order in CreateObject.
				ctx.Write( node.With );
				ctx.Write( node.System );
				ctx.Write( node.Versioning );
			}

			protected override SqlWithSystemVersioning CreateObject(
				SerializerContext ctx)
			{
				return new SqlWithSystemVersioning( (SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
			 	  0);
			}
		}

		private const long uniqueKey = 639276723485424855L;

		public class Builder : CompoundBuilder<SqlWithSystemVersioning>
		{
			/// <summary>
			/// Keeps only the origin in the base, with no per-member fields.
			/// </summary>
			public Builder(SqlWithSystemVersioning origin = null) : base(origin)
			{
			}

			public override int TypeId { get {return SqlConstants.WithSystemVersioning;} }

			/// <summary>
			/// With an origin, returns a tracked copy of it. Otherwise it emits from Comments, and
			/// an ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SqlWithSystemVersioning BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(
						CopyTrackerToken);

				try
				{
					return SqlEmit.Instance.WithSystemVersioning(Comments);
				}

				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

	}
}
