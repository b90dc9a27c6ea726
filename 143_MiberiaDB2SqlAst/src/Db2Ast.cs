/*
 * Defines three immutable AST node classes for DB2 ALTER TABLE drop elements. They hold three, two
 * and one SqlKeyword members respectively, and share one pattern. Validating constructors reject
 * null members, while the filler, location-only, text and atom constructors store members
 * unchecked or leave them null. Each node exposes its members as numbered slots, and its
 * MEF-exported serializer writes and reads those members in slot order. Copy, Replace and the
 * nested Builder all produce new nodes through Db2Emit.Instance rather than changing an existing
 * one, and the lazily created NodeFactory supplies error nodes and builders.
 */
namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;

    /// <summary>
    /// Node with three keyword members; the fields are readonly, so a built instance keeps its
    /// members and changes go through Copy, Replace or Builder, which return new nodes.
    /// </summary>
    public class Db2AlterTableDropRestrict : SqlDropTableElement, IDb2Ast
	{
		/// <summary>
		/// Slot order, serializer order and constructor parameter order all follow the declaration
		/// order Restrict, On, Drop.
		/// </summary>
		public readonly SqlKeyword Restrict;
		public readonly SqlKeyword On;
		public readonly SqlKeyword Drop;

		public const string NodeName = "AlterTableDropRestrict";

		/// <summary>
		/// Used to force static constructors to run correctly despite circular class references.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		#region Constructor and Factory

		/// <summary>
		/// Validating constructor: MemberValidation runs inside the chained call, so a null member
		/// throws before the base constructor runs; the conditional always yields restrict, because
		/// MemberValidation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropRestrict(SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
			: this(MemberValidation(restrict, on, drop) ? restrict : null, on, drop, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
		{
			// Checks Restrict, then On, then Drop and reports only the first null found; for
			// example, with On and Drop both null the exception names "On".
			String argumentName = restrict == null
				? "Restrict"
				: on == null
					? "On"
					: drop == null
						? "Drop"
						: null;
			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "Db2AlterTableDropRestrict must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked constructor: the int parameter only tells this overload apart from the
		/// validating one and its value is ignored; the validating constructor reaches it after its
		/// check, and the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropRestrict(SqlKeyword restrict, SqlKeyword on, SqlKeyword drop, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Restrict = restrict;
			this.On = on;
			this.Drop = drop;
		}

		/// <summary>
		/// Runs the same null checks as the plain validating constructor, then attaches the given
		/// source location; the chained overload takes the location first, which keeps its
		/// signature distinct from this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropRestrict(SqlKeyword restrict, SqlKeyword on, SqlKeyword drop, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(restrict, on, drop) ? restrict : null, on, drop)
		{
		}

		/// <summary>
		/// Passes isError false to the base, so the node carries a location without being flagged
		/// as an error; no null check happens here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropRestrict(ref LocationInfo locationInfo, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Restrict = restrict;
			this.On = on;
			this.Drop = drop;
		}


		/// <summary>
		/// Leaves all three members null; the caller decides through isError whether the base
		/// treats the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropRestrict(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Called by NodeFactory.CreateErrorNode for raw text input; all members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropRestrict(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

        /// <summary>
        /// Passes isError true, giving an error node with a location and null members;
        /// NodeFactory.CreateErrorNode uses this for location input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDropRestrict(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor; all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropRestrict(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        
		/// <summary>
		/// Builder.TypeId returns the same Db2Constants entry, so a node and its builder report the
		/// same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.AlterTableDropRestrict;
			}
		}

		/// <summary>
		/// Maps a child index to a member: 0 is Restrict, 1 is On and 2 is Drop. Any other index,
		/// negative ones included, throws ArgumentException, and the result is whatever slot.Fill
		/// returns for that member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Restrict);

				case 1:
					return slot.Fill(this.On);

				case 2:
					return slot.Fill(this.Drop);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles; a caller walking indexes from 0 to
		/// SlotCount minus one would otherwise reach its throwing default branch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

	
		#endregion


		/// <summary>
		/// Supplies error nodes for location or raw text input, and builders seeded with an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableDropRestrict, Db2AlterTableDropRestrict.Builder>
		{
			protected override Db2AlterTableDropRestrict CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableDropRestrict(ref location);
			}

			protected override Db2AlterTableDropRestrict CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableDropRestrict(text);
			}

			public override Db2AlterTableDropRestrict.Builder CreateBuilder(Db2AlterTableDropRestrict node)
			{
				return new Db2AlterTableDropRestrict.Builder(node);
			}

		}


		private static Db2AlterTableDropRestrict.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableDropRestrict, Db2AlterTableDropRestrict.Builder> Factory
		{
			get
			{
				// Created on first access and reused on later calls.
				return factory ??= new NodeFactory();
			}
		}
	
		/// <summary>
		/// Each node class in this file has its own key, which its Serializer returns as Key.
		/// </summary>
		private const long uniqueKey = 639276723740009978L;
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so composition can find it without a
		/// direct reference.
		/// </summary>
		[ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<Db2AlterTableDropRestrict>
		{
			public override long Key
			{
				get
				{
					return Db2AlterTableDropRestrict.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the members in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(Db2AlterTableDropRestrict node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Restrict);
				ctx.Write(node.On);
				ctx.Write(node.Drop);
			}

			protected override Db2AlterTableDropRestrict CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read becomes Restrict, the
				// second On and the third Drop. The filler overload skips the null check, so a
				// null read back is stored as is.
				return new Db2AlterTableDropRestrict((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
        
		/// <summary>
		/// Clones this instance creating a new one, it useful when trying to replace this node
		/// since Xmr nodes are imutable.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterTableDropRestrict Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds a fresh node from the same member references through Db2Emit, then passes the
			// copy and the optional token source to TrackCopy.
			Db2AlterTableDropRestrict copy = Db2Emit.Instance.CreateAlterTableDropRestrict(
				this.Restrict, this.On, this.Drop);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each member in slot order and builds a new node from
			// the results; this node itself stays unchanged because its fields are readonly.
			return Db2Emit.Instance.CreateAlterTableDropRestrict(
			ctx.Apply(this.Restrict), ctx.Apply(this.On), ctx.Apply(this.Drop));
					}

		/// <summary>
		/// Builder for this node type; it either copies an origin node or assembles a new one from
		/// its Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableDropRestrict>
		{
			public Builder(Db2AlterTableDropRestrict origin = null)
				: base(origin)
			{
			}
			
			public override int TypeId
			{
				get
				{
					return Db2Constants.AlterTableDropRestrict;
				}
			}

			protected override Db2AlterTableDropRestrict BuildImpl()
			{
				// With an origin set, the builder returns a copy of it tagged with
				// CopyTrackerToken and does not use Comments; without one, it builds from Comments
				// through Db2Emit.
				if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AlterTableDropRestrict(Comments);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException raised during the build reaches callers as the
					// exception GetMissingMemberException returns instead.
					throw this.GetMissingMemberException(e);
				}
			}
		}

		/// <summary>
		/// Every node in this file returns the same Db2LanguageServices instance here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;

    /// <summary>
    /// Follows the same pattern as Db2AlterTableDropRestrict with two members, Security and Policy,
    /// which keep that order in slots, serialization and constructor parameters.
    /// </summary>
    public class Db2AlterTableDropSecurityPolicy : SqlDropTableElement, IDb2Ast
	{
		public readonly SqlKeyword Security;
		public readonly SqlKeyword Policy;

		public const string NodeName = "AlterTableDropSecurityPolicy";

		/// <summary>
		/// Used to force static constructors to run correctly despite circular class references.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		#region Constructor and Factory

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropSecurityPolicy(SqlKeyword security, SqlKeyword policy)
			: this(MemberValidation(security, policy) ? security : null, policy, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword security, SqlKeyword policy)
		{
			// Security is checked first, so with both members null the exception names "Security".
			String argumentName = security == null
				? "Security"
				: policy == null
					? "Policy"
					: null;
			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "Db2AlterTableDropSecurityPolicy must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked overload used by the serializer; the filler value is ignored and base receives
		/// 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropSecurityPolicy(SqlKeyword security, SqlKeyword policy, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Security = security;
			this.Policy = policy;
		}

		/// <summary>
		/// Validates both members before chaining, then stores them together with the given
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropSecurityPolicy(SqlKeyword security, SqlKeyword policy, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(security, policy) ? security : null, policy)
		{
		}

		/// <summary>
		/// Passes isError false to the base; members are stored without a null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropSecurityPolicy(ref LocationInfo locationInfo, SqlKeyword security, SqlKeyword policy)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Security = security;
			this.Policy = policy;
		}


		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropSecurityPolicy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropSecurityPolicy(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDropSecurityPolicy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropSecurityPolicy(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.AlterTableDropSecurityPolicy;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Security and 1 is Policy; index 2 or higher throws, in line with
			// SlotCount returning 2.
			switch(index)
			{
				case 0:
					return slot.Fill(this.Security);

				case 1:
					return slot.Fill(this.Policy);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

	
		#endregion


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableDropSecurityPolicy, Db2AlterTableDropSecurityPolicy.Builder>
		{
			protected override Db2AlterTableDropSecurityPolicy CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableDropSecurityPolicy(ref location);
			}

			protected override Db2AlterTableDropSecurityPolicy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableDropSecurityPolicy(text);
			}

			public override Db2AlterTableDropSecurityPolicy.Builder CreateBuilder(Db2AlterTableDropSecurityPolicy node)
			{
				return new Db2AlterTableDropSecurityPolicy.Builder(node);
			}

		}


		private static Db2AlterTableDropSecurityPolicy.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableDropSecurityPolicy, Db2AlterTableDropSecurityPolicy.Builder> Factory
		{
			get
			{
				return factory ??= new NodeFactory();
			}
		}
	
		/// <summary>
		/// This key differs from the keys of the other two node classes in this file.
		/// </summary>
		private const long uniqueKey = 639276723740011395L;
		[ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<Db2AlterTableDropSecurityPolicy>
		{
			public override long Key
			{
				get
				{
					return Db2AlterTableDropSecurityPolicy.uniqueKey;
				}
			}

			protected override void WriteChildren(Db2AlterTableDropSecurityPolicy node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Security);
				ctx.Write(node.Policy);
			}

			protected override Db2AlterTableDropSecurityPolicy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The first Read becomes Security and the second Policy, matching WriteChildren.
				return new Db2AlterTableDropSecurityPolicy((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
        
		/// <summary>
		/// Clones this instance creating a new one, it useful when trying to replace this node
		/// since Xmr nodes are imutable.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterTableDropSecurityPolicy Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses the current member references for the new node, then records the copy through
			// TrackCopy.
			Db2AlterTableDropSecurityPolicy copy = Db2Emit.Instance.CreateAlterTableDropSecurityPolicy(
				this.Security, this.Policy);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to Security, then Policy, and builds a new node from the two
			// results.
			return Db2Emit.Instance.CreateAlterTableDropSecurityPolicy(
			ctx.Apply(this.Security), ctx.Apply(this.Policy));
					}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableDropSecurityPolicy>
		{
			public Builder(Db2AlterTableDropSecurityPolicy origin = null)
				: base(origin)
			{
			}
			
			public override int TypeId
			{
				get
				{
					return Db2Constants.AlterTableDropSecurityPolicy;
				}
			}

			protected override Db2AlterTableDropSecurityPolicy BuildImpl()
			{
				// Copies the origin when one is set; otherwise builds from Comments and converts a
				// missing-member ArgumentNullException.
				if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AlterTableDropSecurityPolicy(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;

    /// <summary>
    /// Single-member node following the same pattern, holding only the Versioning keyword.
    /// </summary>
    public class Db2AlterTableDropVersioning : SqlDropTableElement, IDb2Ast
	{
		public readonly SqlKeyword Versioning;

		public const string NodeName = "AlterTableDropVersioning";

		/// <summary>
		/// Used to force static constructors to run correctly despite circular class references.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		#region Constructor and Factory

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropVersioning(SqlKeyword versioning)
			: this(MemberValidation(versioning) ? versioning : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword versioning)
		{
			// With one member, the exception names "Versioning" whenever that member is null.
			String argumentName = versioning == null
				? "Versioning"
				: null;
			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "Db2AlterTableDropVersioning must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked overload reached after validation or directly from the serializer; the filler
		/// value is ignored.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropVersioning(SqlKeyword versioning, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Versioning = versioning;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableDropVersioning(SqlKeyword versioning, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(versioning) ? versioning : null)
		{
		}

		/// <summary>
		/// Stores Versioning with a location and isError false, without any null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropVersioning(ref LocationInfo locationInfo, SqlKeyword versioning)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Versioning = versioning;
		}


		[ExcludeFromCodeCoverage]
		protected Db2AlterTableDropVersioning(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableDropVersioning(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDropVersioning(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropVersioning(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.AlterTableDropVersioning;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid and yields Versioning; any other index throws, in line with
			// SlotCount returning 1.
			switch(index)
			{
				case 0:
					return slot.Fill(this.Versioning);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

	
		#endregion


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableDropVersioning, Db2AlterTableDropVersioning.Builder>
		{
			protected override Db2AlterTableDropVersioning CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableDropVersioning(ref location);
			}

			protected override Db2AlterTableDropVersioning CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableDropVersioning(text);
			}

			public override Db2AlterTableDropVersioning.Builder CreateBuilder(Db2AlterTableDropVersioning node)
			{
				return new Db2AlterTableDropVersioning.Builder(node);
			}

		}


		private static Db2AlterTableDropVersioning.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableDropVersioning, Db2AlterTableDropVersioning.Builder> Factory
		{
			get
			{
				return factory ??= new NodeFactory();
			}
		}
	
		/// <summary>
		/// This key is distinct from the other two keys in this file.
		/// </summary>
		private const long uniqueKey = 639276723740012626L;
		[ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<Db2AlterTableDropVersioning>
		{
			public override long Key
			{
				get
				{
					return Db2AlterTableDropVersioning.uniqueKey;
				}
			}

			protected override void WriteChildren(Db2AlterTableDropVersioning node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Versioning);
			}

			protected override Db2AlterTableDropVersioning CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the single member back through the unchecked overload, so a null value is
				// kept rather than rejected.
				return new Db2AlterTableDropVersioning((SqlKeyword)ctx.Read(), 0);
			}
		}
        
		/// <summary>
		/// Clones this instance creating a new one, it useful when trying to replace this node
		/// since Xmr nodes are imutable.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterTableDropVersioning Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds a new node around the same Versioning reference and passes it to TrackCopy.
			Db2AlterTableDropVersioning copy = Db2Emit.Instance.CreateAlterTableDropVersioning(
				this.Versioning);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableDropVersioning(
			ctx.Apply(this.Versioning));
					}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableDropVersioning>
		{
			public Builder(Db2AlterTableDropVersioning origin = null)
				: base(origin)
			{
			}
			
			public override int TypeId
			{
				get
				{
					return Db2Constants.AlterTableDropVersioning;
				}
			}

			protected override Db2AlterTableDropVersioning BuildImpl()
			{
				// With an origin set the builder returns a copy of it; otherwise it builds from
				// Comments, and an ArgumentNullException is rethrown through
				// GetMissingMemberException.
				if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AlterTableDropVersioning(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}

		/// <summary>
		/// Returns the shared Db2LanguageServices instance, as the other two node classes do.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}
