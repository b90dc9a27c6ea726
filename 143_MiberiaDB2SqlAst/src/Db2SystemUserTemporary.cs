/*
 * Models the DB2 tablespace mode made of an optional SYSTEM or USER keyword followed by a required
 * TEMPORARY keyword. The internal constructors reject a null Temporary but accept an empty keyword
 * option. Slots, serialization and Replace walk the two children in that order. Changes go through
 * Copy or the nested Builder, which produce new nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2SystemUserTemporary :
			Db2CreateTablespaceMode
	{
		public const string NodeName = "SystemUserTemporary";

		private static NodeFactory factory;

		/// <summary>
		/// The only optional child; MemberValidation does not check it, and it may hold no keyword.
		/// </summary>
		public readonly Option<Db2SystemUserKeyword> SystemOrUser;

		public readonly SqlKeyword Temporary;

		#region AST Necessities

		/// <summary>
		/// Returned by Serializer.Key to identify this node type when serializing.
		/// </summary>
		private const long uniqueKey = 639276723740816367L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword temporary)
		{
			string argName;
			// Temporary is the single required child, so it is the only name this check can
			// report.
			argName = null == temporary ? "Temporary" : null;
			if(null != argName)
				throw new ArgumentNullException(argName, "Db2SystemUserTemporary must not contain null members.");
			return true;
		}

		/// <summary>
		/// MemberValidation throws or returns true, so systemOrUser is always forwarded and the
		/// default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SystemUserTemporary(Option<Db2SystemUserKeyword> systemOrUser, SqlKeyword temporary) : this(MemberValidation(temporary) ? systemOrUser : default, temporary, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2SystemUserTemporary(Option<Db2SystemUserKeyword> systemOrUser, SqlKeyword temporary, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(temporary) ? systemOrUser : default, temporary) { }

		/// <summary>
		/// Stores children unchecked; used by the serializer and the first validating constructor,
		/// with __filler only telling the overloads apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SystemUserTemporary(Option<Db2SystemUserKeyword> systemOrUser, SqlKeyword temporary, int __filler)
			:	base(0)
		{
			this.SystemOrUser = systemOrUser;
			this.Temporary = temporary;
		}

		[ExcludeFromCodeCoverage]
		protected Db2SystemUserTemporary(ref LocationInfo locationInfo, Option<Db2SystemUserKeyword> systemOrUser, SqlKeyword temporary)
			:	base(ref locationInfo, false)
		{
			this.SystemOrUser = systemOrUser;
			this.Temporary = temporary;
		}

		/// <summary>
		/// Leaves both children unset; only location and the error flag are recorded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SystemUserTemporary(ref LocationInfo locationInfo, bool isError)
			:	base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2SystemUserTemporary(Sequence<PlainAtom> text)
			:	base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2SystemUserTemporary(ref LocationInfo locationInfo)
			:	base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2SystemUserTemporary(PlainAtom node)
			:	base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.SystemUserTemporary; } }

		/// <summary>
		/// Index 0 is the optional keyword, which fills the slot itself, and index 1 the TEMPORARY
		/// keyword; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return this.SystemOrUser.Fill(ref slot);
			case 1: return slot.Fill(this.Temporary);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Kept equal to the number of indexes GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2SystemUserTemporary, Builder> Factory
		{
			get {	return Db2SystemUserTemporary.factory ?? (Db2SystemUserTemporary.factory = new NodeFactory());	}
		}

		/// <summary>
		/// Only the SYSTEM or USER part can be changed; a null argument keeps the current option,
		/// and Temporary is always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SystemUserTemporary Copy(Option<Db2SystemUserKeyword>? systemOrUser = default(Option<Db2SystemUserKeyword>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateSystemUserTemporary(systemOrUser != null ? systemOrUser.Value : this.SystemOrUser, this.Temporary);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Runs ctx.Apply on both children and builds the result via Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSystemUserTemporary(ctx.Apply(this.SystemOrUser), ctx.Apply(this.Temporary));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory :
				Factory<Db2SystemUserTemporary, Builder>
		{
			protected override Db2SystemUserTemporary CreateErrorNode(ref LocationInfo location)
			{
				return new Db2SystemUserTemporary(ref location);
			}

			protected override Db2SystemUserTemporary CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2SystemUserTemporary(text);
			}

			public override Builder CreateBuilder(Db2SystemUserTemporary node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer :
			Compound.CompoundSerializer<Db2SystemUserTemporary>
		{
			public override long Key { get { return Db2SystemUserTemporary.uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject: the option first, then the
			/// keyword.
			/// </summary>
			protected override void WriteChildren(Db2SystemUserTemporary node, SerializerContext ctx)
			{
				node.SystemOrUser.Serialize(ctx);
				ctx.Write(node.Temporary);
			}

			/// <summary>
			/// Reads back through the unchecked constructor, so a missing Temporary is not rejected
			/// here.
			/// </summary>
			protected override Db2SystemUserTemporary CreateObject(SerializerContext ctx)
			{
				return new Db2SystemUserTemporary(Option<Db2SystemUserKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>AST builder class for: Db2SystemUserTemporary.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder :
				CompoundBuilder<Db2SystemUserTemporary>
		{
			/// <summary>
			/// Only the optional keyword is copied from the origin, and only when present;
			/// otherwise the builder's field stays null.
			/// </summary>
			public Builder(Db2SystemUserTemporary origin = null)
				:	base(origin)
			{
				if(null != origin)
				{
					if(origin.SystemOrUser.HasValue)
						this.systemOrUser = origin.SystemOrUser.Value;
				}
			}

			public override int TypeId { get { return Db2Constants.SystemUserTemporary; } }

			Db2SystemUserKeyword systemOrUser;
			public Db2SystemUserKeyword SystemOrUser
			{
				get {	return this.systemOrUser; }
				// Marks the builder modified; the keyword is held directly, with no nested
				// builder.
				set {	this.systemOrUser = value; SetModified(); }
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's TEMPORARY keyword and passes the builder's
			/// keyword; without one, Db2Emit builds the node from the keyword and comments, and
			/// null-member errors are rethrown through GetMissingMemberException.
			/// </summary>
			protected override Db2SystemUserTemporary BuildImpl()
			{
				if(null != this.Origin)
					return this.Origin.Copy(systemOrUser, CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.SystemUserTemporary(systemOrUser, this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}
