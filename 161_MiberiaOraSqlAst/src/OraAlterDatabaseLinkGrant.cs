/*
 * Models a grant as an immutable syntax-tree compound of the keywords Alter, Database and Link,
 * with an optional Public keyword between Alter and Database. The validating constructors reject
 * null required keywords, and the Serializer rebuilds nodes through the unvalidated filler
 * overload. GetSlot, the Serializer and Replace all handle the children in the same order: Alter,
 * Public, Database, Link. Copy and the nested Builder change only the presence of Public, and the
 * lazily created NodeFactory makes error nodes.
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
	public class OraAlterDatabaseLinkGrant: OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly Option<SqlKeyword> Public;
		public readonly SqlKeyword Database;
		public readonly OraKeyword Link;
		public const string NodeName = "AlterDatabaseLinkGrant";

		/// <summary>
		/// Validation runs as an expression in the initializer; it throws or returns true, so alter
		/// passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterDatabaseLinkGrant(SqlKeyword alter, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link)
			:this(MemberValidation(alter, database, link) ? alter : null,@public,database,link,0)
		{}

		/// <summary>
		/// Public is an Option and is not checked; the first null among Alter, Database and Link,
		/// in that order, is named in the exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlKeyword alter, SqlKeyword database, OraKeyword link)
		{
			var missingMemberName =
				alter==null ? "Alter":
				database==null ? "Database":
				link==null ? "Link": null;

			if(missingMemberName != null)
				throw new System.ArgumentNullException(missingMemberName, "OraAlterDatabaseLinkGrant must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter exists only to select this overload, which skips MemberValidation and
		/// is the one CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseLinkGrant(SqlKeyword alter, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link,int __filler)
			: base(0)
		{
			this.Alter=alter;
			this.Public=@public;
			this.Database=database;
			this.Link=link;
		}

		[ExcludeFromCodeCoverage]
		internal OraAlterDatabaseLinkGrant(SqlKeyword alter, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, ref LocationInfo locationInfo)
			:this(ref locationInfo,MemberValidation(alter, database, link) ? alter : null,@public,database,link) {}

		/// <summary>
		/// Located, non-error counterpart of the filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseLinkGrant(ref LocationInfo locationInfo, SqlKeyword alter, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link)
			: base(ref locationInfo, false)
		{
			this.Alter=alter;
			this.Public=@public;
			this.Database=database;
			this.Link=link;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseLinkGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterDatabaseLinkGrant(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterDatabaseLinkGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraAlterDatabaseLinkGrant(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return OraConstants.AlterDatabaseLinkGrant; }
		}

		/// <summary>
		/// Slot 1 is the optional Public, filled through its Option, so Database and Link sit at 2
		/// and 3; SlotCount must remain 4, and other indices throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
				   return slot.Fill(this.Alter);
				case 1:
				   return this.Public.Fill(ref slot);
				case 2:
				   return slot.Fill(this.Database);
				case 3:
				   return slot.Fill(this.Link);
				default:
				   throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraAlterDatabaseLinkGrant, Builder>
		{
			protected override OraAlterDatabaseLinkGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterDatabaseLinkGrant(ref location);
			}
			protected override OraAlterDatabaseLinkGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterDatabaseLinkGrant(text);
			}
			public override Builder CreateBuilder(OraAlterDatabaseLinkGrant node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created when Factory is first read and cached from then on.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterDatabaseLinkGrant, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterDatabaseLinkGrant>
		{
			public override Int64 Key
			{
				get { return 639276723779144024L; }
			}

			/// <summary>
			/// Public is written between Alter and Database, and CreateObject reads
			/// Option&lt;SqlKeyword&gt;.Read in that same position, so the two orders must change
			/// together.
			/// </summary>
			protected override void WriteChildren(OraAlterDatabaseLinkGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				node.Public.Serialize(ctx);
				ctx.Write(node.Database);
				ctx.Write(node.Link);
			}

			protected override OraAlterDatabaseLinkGrant CreateObject(SerializerContext ctx)
			{
				return new OraAlterDatabaseLinkGrant((SqlKeyword)ctx.Read(),Option<SqlKeyword>.Read(ctx),(SqlKeyword)ctx.Read(),(OraKeyword)ctx.Read(),0);
			}
		}

		[ExcludeFromCodeCoverage]
		public OraAlterDatabaseLinkGrant Copy(Nullable<Boolean> @public = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateAlterDatabaseLinkGrant(this.Alter,@public.HasValue ? @public.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Public : (Option<SqlKeyword>)Option.Empty : this.Public,this.Database,this.Link);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraAlterDatabaseLinkGrant>
		{
			/// <summary>
			/// The flag becomes true only when the origin has Public; otherwise it stays null, and
			/// BuildImpl's Copy then keeps the origin's absent Public.
			/// </summary>
			public Builder(OraAlterDatabaseLinkGrant origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.Public.HasValue)
						this.@public = origin.Public.HasValue;
				}
			}

			public override Int32 TypeId { get { return OraConstants.AlterDatabaseLinkGrant; } }
			#region Public
			private Nullable<Boolean> @public;
			public Nullable<Boolean> Public
			{
				get { return this.@public; }
				// Setting the flag also calls SetModified to mark the builder as changed.
				set
				{
					this.@public = value;
					this.SetModified();
				}
			}
			#endregion

			/// <summary>
			/// With an origin, the node is copied and the Public flag is applied; otherwise OraEmit
			/// creates a node from the flag and comments, and an ArgumentNullException is rethrown
			/// as the builder's missing-member exception.
			/// </summary>
			protected override OraAlterDatabaseLinkGrant BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(this.@public,this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.AlterDatabaseLinkGrant(this.@public,this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}

		}

		/// <summary>
		/// Each child, including the optional Public, goes through ctx.Apply in slot order before
		/// OraEmit creates the new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterDatabaseLinkGrant(ctx.Apply(Alter),ctx.Apply(Public),ctx.Apply(Database),ctx.Apply(Link));
		}
	}
}
