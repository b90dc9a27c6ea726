/*
 * Models a grant clause with a required OraKeyword, an optional SqlKeyword held in an Option, and
 * a required closing SqlKeyword, as an immutable syntax tree node. Callers of Copy and the Builder
 * control the optional part through a nullable bool. True inserts Keyword.Any, false empties the
 * Option, and null keeps the current value. Validation covers only the two required keywords. The
 * serializer writes the Option through its own methods between them and restores the node without
 * validation. Slots, copying, rewriting and error nodes follow the same pattern as the other grant
 * nodes.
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
    public class OraInheritPrivilegesGrant
        : OraCompound, ISqlGrant
    {
		/// <summary>
		/// Required first child for slot 0; it is non-null on nodes built by a validating
		/// constructor.
		/// </summary>
		public readonly OraKeyword
			Inherit;
		/// <summary>
		/// Optional middle child. It may be empty, so MemberValidation skips it, and the Option
		/// type's own methods fill its slot and write and read it.
		/// </summary>
		public readonly CoreAST.Option<SqlKeyword>
			Any;
		public readonly SqlKeyword
			Privileges;

		public const string NodeName = "InheritPrivilegesGrant";
		private static NodeFactory factory;

		private const long uniqueKey = 639276723779605169L; 
		/// <summary>
		/// Validation is run in the initializer, so a null required keyword throws before the base
		/// constructor runs; any is passed on unchecked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInheritPrivilegesGrant(
			OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			SqlKeyword privileges)
            : this(MemberValidation(inherit, privileges) ? inherit : null, any, privileges, 0)
        {
        }

		/// <summary>
		/// Checks Inherit first, then Privileges, and names the first one that is null. Any is not
		/// checked, because an empty Option is a valid state.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword inherit,
			SqlKeyword privileges)
		{
			var message = inherit == null ? "Inherit" : privileges == null ? "Privileges" : null;
			if (message != null)
			{
				throw new ArgumentNullException(message, "OraInheritPrivilegesGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated constructor used by the serializer; the int parameter only picks this
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritPrivilegesGrant(OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			SqlKeyword privileges, int __filler) : base(0)
		{
		   
            this.Inherit = inherit;
            this.Any = any;
            this.Privileges = privileges;
		}

		/// <summary>
		/// Validates like the location-free constructor, then keeps the source location by chaining
		/// to the protected overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInheritPrivilegesGrant(
			OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			SqlKeyword privileges,
			ref CoreAST.LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(inherit, privileges) ? inherit : null, any, privileges)
        {
        }

		/// <summary>
		/// Passes false as the base error flag for a well-formed node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritPrivilegesGrant(
			ref CoreAST.LocationInfo locationInfo,
			OraKeyword inherit,
			CoreAST.Option<SqlKeyword> any,
			SqlKeyword privileges)
			: base(ref locationInfo, false) 
		{
		   
            this.Inherit = inherit;
            this.Any = any;
            this.Privileges = privileges;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritPrivilegesGrant(ref CoreAST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInheritPrivilegesGrant(CoreAST.Sequence<CoreAST.PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node known only by its location; it has no children and the error flag is true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInheritPrivilegesGrant(ref CoreAST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInheritPrivilegesGrant(CoreAST.PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.InheritPrivilegesGrant;
			}
		}

		/// <summary>
		/// Slot 1 is delegated to Option.Fill, so the Option decides how an empty value fills the
		/// slot; slots 0 and 2 are filled directly.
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
				return 3;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new CoreAST.Factory<OraInheritPrivilegesGrant, OraInheritPrivilegesGrant.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraInheritPrivilegesGrant.NodeFactory());
			}
		}
	
		/// <summary>
		/// The flag picks the optional keyword of the new node. With null it keeps this.Any. With
		/// true it wraps Keyword.Any in an Option. With false it uses Option.Empty. For example,
		/// Copy(false) on a node that has the keyword yields a node without it. The copy is then
		/// recorded through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraInheritPrivilegesGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = OraEmit.Instance.CreateInheritPrivilegesGrant(                this.Inherit,                any.HasValue
					? any.Value
						? (CoreAST.Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any
						: CoreAST.Option.Empty
					: this.Any,                this.Privileges            );
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Applies the replacer to all three children, including the Option, and rebuilds the node
		/// through OraEmit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override CoreAST.Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateInheritPrivilegesGrant(                ctx.Apply(Inherit)                ,                ctx.Apply(Any)                ,                ctx.Apply(Privileges)            );
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : CoreAST.Factory<OraInheritPrivilegesGrant, OraInheritPrivilegesGrant.Builder>
		{
			
			protected override OraInheritPrivilegesGrant CreateErrorNode(ref CoreAST.LocationInfo location)
			{
				return new OraInheritPrivilegesGrant(ref location);
			}
			
			protected override OraInheritPrivilegesGrant CreateErrorNode(CoreAST.Sequence<CoreAST.PlainAtom> text)
			{
				return new OraInheritPrivilegesGrant(text);
			}
			
			public override OraInheritPrivilegesGrant.Builder CreateBuilder(OraInheritPrivilegesGrant node)
			{
				return new OraInheritPrivilegesGrant.Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CoreAST.Compound.CompoundSerializer<OraInheritPrivilegesGrant>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The Option serializes itself between the two keywords. CreateObject must read with
			/// Option&lt;SqlKeyword&gt;.Read at that same position, or every later field is
			/// misread.
			/// </summary>
			protected override void WriteChildren(OraInheritPrivilegesGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Inherit);
				node.Any.Serialize(ctx);
				ctx.Write(node.Privileges);
			}

			/// <summary>
			/// Restores the node through the unvalidated constructor, in the same order that
			/// WriteChildren used.
			/// </summary>
			protected override OraInheritPrivilegesGrant CreateObject(SerializerContext ctx)
			{
				return new OraInheritPrivilegesGrant(
					(OraKeyword)ctx.Read(),
					CoreAST.Option<SqlKeyword>.Read(ctx),
					(SqlKeyword)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CoreAST.CompoundBuilder<OraInheritPrivilegesGrant>
		{
			/// <summary>
			/// Pending choice for the optional keyword. Null keeps the origin's value, true adds
			/// the keyword, and false removes it.
			/// </summary>
			bool? any;

            /// <summary>
            /// Sets any to true only when the origin has the optional keyword; otherwise it stays
            /// null. Copy treats null as "keep", so an untouched builder reproduces its origin in
            /// both cases.
            /// </summary>
            public Builder(OraInheritPrivilegesGrant origin = null)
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
					return OraConstants.InheritPrivilegesGrant;
				}
			}

			/// <summary>
			/// Setting the flag also marks the builder modified.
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
			/// With an Origin, the builder copies it and applies the pending flag and tracker
			/// token. Without one, it passes the flag and comments to OraEmit and reports an
			/// ArgumentNullException as a missing member.
			/// </summary>
			protected override OraInheritPrivilegesGrant BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.any, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.InheritPrivilegesGrant(					    this.any,					    this.Comments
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
