/*
 * Models a grant clause of four children as an immutable syntax tree node. The children are a
 * required OraKeyword, an optional SqlKeyword in an Option, a second required OraKeyword and a
 * closing SqlKeyword. The slots, the serializer stream and Replace all use this order.
 * MemberValidation rejects a null value in any of the three required keywords, while the Option
 * may be empty. The optional keyword is controlled through a nullable bool in Copy and in the
 * Builder. True inserts Keyword.Any, false empties it, and null keeps the node's current value.
 * The serializer restores nodes through a constructor that skips validation.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using CoreAST = Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraInheritRemotePrivilegesGrant
        : OraCompound, ISqlGrant
    {
		/// <summary>
		/// Required children for slots 0, 2 and 3; all three are non-null on nodes built by a
		/// validating constructor.
		/// </summary>
		public readonly OraKeyword
			Inherit;
		/// <summary>
		/// Optional child for slot 1. Its Option may be empty, so validation skips it.
		/// </summary>
		public readonly CoreAST.Option<SqlKeyword>
			Any;
		public readonly OraKeyword
			Remote;
		public readonly SqlKeyword
			Privileges;

		public const string NodeName = "InheritRemotePrivilegesGrant";
		private static NodeFactory factory;

		private const long uniqueKey = 639276723779608428L; 
		/// <summary>
		/// Runs validation in the initializer before the base constructor runs. The conditional
		/// always yields inherit, because MemberValidation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInheritRemotePrivilegesGrant(
			OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			OraKeyword remote,
			SqlKeyword privileges)
            : this(MemberValidation(inherit, remote, privileges) ? inherit : null, any, remote, privileges, 0)
        {
        }

		/// <summary>
		/// Checks the required keywords in the order Inherit, Remote, Privileges and names the
		/// first null one: with inherit set and both remote and privileges null, the exception
		/// names "Remote".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword inherit,
			OraKeyword remote,
			SqlKeyword privileges)
		{
			var message = inherit == null ? "Inherit" : remote == null ? "Remote" : privileges == null ? "Privileges" : null;
			if (message != null)
			{
				throw new ArgumentNullException(message, "OraInheritRemotePrivilegesGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated constructor used by the serializer; the int parameter only selects this
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritRemotePrivilegesGrant(OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			OraKeyword remote,
			SqlKeyword privileges, int __filler) : base(0)
		{
		   
            this.Inherit = inherit;
            this.Any = any;
            this.Remote = remote;
            this.Privileges = privileges;
		}

		/// <summary>
		/// Validates the required keywords, then keeps the source location through the protected
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInheritRemotePrivilegesGrant(
			OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			OraKeyword remote,
			SqlKeyword privileges,
			ref CoreAST.LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(inherit, remote, privileges) ? inherit : null, any, remote, privileges)
        {
        }

		/// <summary>
		/// Passes false as the base error flag for a well-formed node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritRemotePrivilegesGrant(
			ref CoreAST.LocationInfo locationInfo,
			OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			OraKeyword remote,
			SqlKeyword privileges)
			: base(ref locationInfo, false) 
		{
		   
            this.Inherit = inherit;
            this.Any = any;
            this.Remote = remote;
            this.Privileges = privileges;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritRemotePrivilegesGrant(ref CoreAST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// Error node built from raw text; all four fields keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInheritRemotePrivilegesGrant(CoreAST.Sequence<CoreAST.PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node known only by its location, with the error flag set to true; NodeFactory
		/// creates error nodes through this constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInheritRemotePrivilegesGrant(ref CoreAST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritRemotePrivilegesGrant(CoreAST.PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.InheritRemotePrivilegesGrant;
			}
		}

		/// <summary>
		/// Index 0 is Inherit, 1 is the Option, 2 is Remote and 3 is Privileges. Slot 1 is
		/// delegated to Option.Fill so that an empty Option is handled by its own type. Other
		/// indexes throw, so the cases must match SlotCount, which is 4.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref CoreAST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Inherit);
				case 1:
					return this.Any.Fill(ref slot);
				case 2:
					return slot.Fill(Remote);
				case 3:
					return slot.Fill(Privileges);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new CoreAST.Factory<OraInheritRemotePrivilegesGrant, OraInheritRemotePrivilegesGrant.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraInheritRemotePrivilegesGrant.NodeFactory());
			}
		}
	
		/// <summary>
		/// Same flag rule as the other optional-keyword grants. For example, Copy(true) on a node
		/// without the keyword wraps Keyword.Any in an Option, Copy(false) empties the Option, and
		/// Copy() keeps the current value. Remote and Privileges are carried over by reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraInheritRemotePrivilegesGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = OraEmit.Instance.CreateInheritRemotePrivilegesGrant(                this.Inherit,                any.HasValue
					? any.Value
						? (CoreAST.Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any
						: CoreAST.Option.Empty
					: this.Any,                this.Remote,                this.Privileges            );
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Applies the replacer to every child, the Option included, and rebuilds the node in slot
		/// order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override CoreAST.Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateInheritRemotePrivilegesGrant(                ctx.Apply(Inherit)                ,                ctx.Apply(Any)                ,                ctx.Apply(Remote)                ,                ctx.Apply(Privileges)            );
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : CoreAST.Factory<OraInheritRemotePrivilegesGrant, OraInheritRemotePrivilegesGrant.Builder>
		{
			
			protected override OraInheritRemotePrivilegesGrant CreateErrorNode(ref CoreAST.LocationInfo location)
			{
				return new OraInheritRemotePrivilegesGrant(ref location);
			}
			
			protected override OraInheritRemotePrivilegesGrant CreateErrorNode(CoreAST.Sequence<CoreAST.PlainAtom> text)
			{
				return new OraInheritRemotePrivilegesGrant(text);
			}
			
			public override OraInheritRemotePrivilegesGrant.Builder CreateBuilder(OraInheritRemotePrivilegesGrant node)
			{
				return new OraInheritRemotePrivilegesGrant.Builder(node);
			}
		}

		/// <summary>
		/// Exported for composition as a serializer delegate; the Key links stored data to this
		/// node type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CoreAST.Compound.CompoundSerializer<OraInheritRemotePrivilegesGrant>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes Inherit, then the Option through its own Serialize, then Remote and
			/// Privileges. CreateObject reads them in exactly this order, so the two methods must
			/// change together.
			/// </summary>
			protected override void WriteChildren(OraInheritRemotePrivilegesGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Inherit);
				node.Any.Serialize(ctx);
				ctx.Write(node.Remote);
				ctx.Write(node.Privileges);
			}

			/// <summary>
			/// Uses Option&lt;SqlKeyword&gt;.Read for the second field to match Serialize, and
			/// restores the node without running MemberValidation.
			/// </summary>
			protected override OraInheritRemotePrivilegesGrant CreateObject(SerializerContext ctx)
			{
				return new OraInheritRemotePrivilegesGrant(
					(OraKeyword)ctx.Read(),
					CoreAST.Option<SqlKeyword>.Read(ctx),
					(OraKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CoreAST.CompoundBuilder<OraInheritRemotePrivilegesGrant>
		{
			/// <summary>
			/// Pending choice for the optional keyword. Null keeps the origin's value, true adds
			/// Keyword.Any, and false drops it.
			/// </summary>
			bool? any;

            /// <summary>
            /// Sets any to true only when the origin has the optional keyword and otherwise leaves
            /// it null. Because Copy treats null as "keep", an unmodified builder reproduces the
            /// origin either way.
            /// </summary>
            public Builder(OraInheritRemotePrivilegesGrant origin = null)
                : base(origin)
            {

                if (origin != null)
                {
                    if (origin.Any.HasValue)
                    {
                        this.any = origin.Any.HasValue;
                    }
                }
            }

			public override int TypeId
			{
				get
				{
					return OraConstants.InheritRemotePrivilegesGrant;
				}
			}

			/// <summary>
			/// Writing the flag also calls SetModified so that the builder records the change.
			/// </summary>
			public bool? Any { 
				get
				{
					return this.any;
				}
				set
				{
					this.any = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an Origin, the builder copies it with the pending flag and tracker token.
			/// Without one, it sends the flag and comments to OraEmit and turns an
			/// ArgumentNullException into the builder's missing-member exception.
			/// </summary>
			protected override OraInheritRemotePrivilegesGrant BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.any, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.InheritRemotePrivilegesGrant(					    this.any,					    this.Comments
);
				}
				catch (ArgumentNullException ane)
				{
					throw this.GetMissingMemberException(ane);
				}
			}
		}
	}
}
