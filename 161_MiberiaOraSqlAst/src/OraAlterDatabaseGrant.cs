/*
 * Models a grant as an immutable syntax-tree compound made of exactly two required keywords, Alter
 * and Database. The internal constructors reject nulls, while the filler constructor used by the
 * Serializer skips that check. GetSlot and SlotCount expose the two children by index, and the
 * Serializer writes and reads them in the same order. Copy, Replace and the nested Builder all
 * build their results through OraEmit, and the lazily created NodeFactory makes error nodes from a
 * location or raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAlterDatabaseGrant: OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Database;
		public const string NodeName = "AlterDatabaseGrant";

		/// <summary>
		/// MemberValidation runs inside the initializer and either throws or returns true, so alter
		/// always reaches the next constructor unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterDatabaseGrant(SqlKeyword alter, SqlKeyword database)
			:this(MemberValidation(alter, database) ? alter : null,database,0)
		{}

		/// <summary>
		/// Alter is checked first, so when both keywords are null the exception names "Alter".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlKeyword alter, SqlKeyword database)
		{
			var missingMemberName =
				alter==null ? "Alter":
				database==null ? "Database": null;

			if(missingMemberName != null)
				throw new System.ArgumentNullException(missingMemberName, "OraAlterDatabaseGrant must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int argument only distinguishes this unvalidated overload from the validating one
		/// with the same keyword parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseGrant(SqlKeyword alter, SqlKeyword database,int __filler)
			: base(0)
		{
			this.Alter=alter;
			this.Database=database;
		}

		[ExcludeFromCodeCoverage]
		internal OraAlterDatabaseGrant(SqlKeyword alter, SqlKeyword database, ref LocationInfo locationInfo)
			:this(ref locationInfo,MemberValidation(alter, database) ? alter : null,database) {}

		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword database)
			: base(ref locationInfo, false)
		{
			this.Alter=alter;
			this.Database=database;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterDatabaseGrant(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterDatabaseGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseGrant(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return OraConstants.AlterDatabaseGrant; }
		}

		/// <summary>
		/// Index 0 is Alter and index 1 is Database, matching SlotCount 2; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(this.Alter);
			if(index == 1)
				return slot.Fill(this.Database);
			throw new System.ArgumentException( "Index out of bounds" );
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraAlterDatabaseGrant, Builder>
		{
			protected override OraAlterDatabaseGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterDatabaseGrant(ref location);
			}
			protected override OraAlterDatabaseGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterDatabaseGrant(text);
			}
			public override Builder CreateBuilder(OraAlterDatabaseGrant node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Built on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterDatabaseGrant, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterDatabaseGrant>
		{
			public override Int64 Key
			{
				get { return 639276723779142317L; }
			}

			/// <summary>
			/// CreateObject reads Alter and then Database, so this write order must stay the same.
			/// </summary>
			protected override void WriteChildren(OraAlterDatabaseGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Database);
			}

			protected override OraAlterDatabaseGrant CreateObject(SerializerContext ctx)
			{
				return new OraAlterDatabaseGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),0);
			}
		}

		/// <summary>
		/// Both keywords are required and neither is optional, so the copy takes no flags and
		/// reuses this node's Alter and Database.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterDatabaseGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateAlterDatabaseGrant(this.Alter,this.Database);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraAlterDatabaseGrant>
		{
			/// <summary>
			/// The builder has no settable members, so it only carries its origin, comments and
			/// copy-tracking token.
			/// </summary>
			public Builder(OraAlterDatabaseGrant origin = null) : base(origin){}

			public override Int32 TypeId { get { return OraConstants.AlterDatabaseGrant; } }

			/// <summary>
			/// With an origin, the node is copied; otherwise OraEmit builds a node from the
			/// comments alone, and an ArgumentNullException is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraAlterDatabaseGrant BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.AlterDatabaseGrant(this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}

		}

		/// <summary>
		/// Both children pass through ctx.Apply, and OraEmit builds the new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterDatabaseGrant(ctx.Apply(Alter),ctx.Apply(Database));
		}
	}
}
