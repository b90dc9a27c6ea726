/*
 * Models a grant clause made of three keyword children in a fixed order as an immutable syntax
 * tree node. The node exposes those children through numbered slots, rebuilds itself through
 * OraEmit when copied or rewritten, and round-trips through a serializer. The validating
 * constructors reject any null keyword, while the serializer restores nodes through a constructor
 * that skips that check. Error nodes carry only a location or raw text and leave all three keyword
 * fields null. The nested Builder either copies an existing node or asks OraEmit for a fresh one
 * that carries only the builder's comments.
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
    public class OraGrantAnyRoleGrant
        : OraCompound, ISqlGrant
    {
		/// <summary>
		/// Keyword children, kept in the same order as slots 0 to 2 and as the serialized stream;
		/// none is null on a node built by a validating constructor.
		/// </summary>
		public readonly SqlKeyword
			Grant;
		public readonly SqlKeyword
			Any;
		public readonly SqlKeyword
			Role;

		public const string NodeName = "GrantAnyRoleGrant";
		/// <summary>
		/// Shared factory, created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer Key so that stored nodes can be matched back to this type.
		/// </summary>
		private const long uniqueKey = 639276723779602239L; 
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null keyword throws
		/// before the base constructor runs. The conditional always yields grant, because
		/// validation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraGrantAnyRoleGrant(
			SqlKeyword grant,
			SqlKeyword any,
			SqlKeyword role)
            : this(MemberValidation(grant, any, role) ? grant : null, any, role, 0)
        {
        }

		/// <summary>
		/// Names the first null member in the order Grant, Any, Role: with grant set but any and
		/// role both null, the exception names "Any". It returns true only so that it can be called
		/// from an initializer expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword grant,
			SqlKeyword any,
			SqlKeyword role)
		{
			var message = grant == null ? "Grant" : any == null ? "Any" : role == null ? "Role" : null;
			if (message != null)
			{
				throw new ArgumentNullException(message, "OraGrantAnyRoleGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated constructor used by the serializer. The int parameter only selects this
		/// overload, and base(0) is used instead of a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraGrantAnyRoleGrant(SqlKeyword grant,
			SqlKeyword any,
			SqlKeyword role, int __filler) : base(0)
		{
		   
            this.Grant = grant;
            this.Any = any;
            this.Role = role;
		}

		/// <summary>
		/// Applies the same validation as the location-free constructor, then records the source
		/// location through the protected overload below.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraGrantAnyRoleGrant(
			SqlKeyword grant,
			SqlKeyword any,
			SqlKeyword role,
			ref CoreAST.LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(grant, any, role) ? grant : null, any, role)
        {
        }

		/// <summary>
		/// Passes false as the base error flag, so the node counts as well formed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraGrantAnyRoleGrant(
			ref CoreAST.LocationInfo locationInfo,
			SqlKeyword grant,
			SqlKeyword any,
			SqlKeyword role)
			: base(ref locationInfo, false) 
		{
		   
            this.Grant = grant;
            this.Any = any;
            this.Role = role;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraGrantAnyRoleGrant(ref CoreAST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// Error node built from raw text; all keyword fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraGrantAnyRoleGrant(CoreAST.Sequence<CoreAST.PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node known only by its location, with the error flag set to true; NodeFactory
		/// creates nodes through this constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraGrantAnyRoleGrant(ref CoreAST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraGrantAnyRoleGrant(CoreAST.PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.GrantAnyRoleGrant;
			}
		}

		/// <summary>
		/// Maps index to child in declaration order: 0 Grant, 1 Any, 2 Role. Any other index throws
		/// ArgumentException, so the cases must stay in step with SlotCount.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref CoreAST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Grant);
				case 1:
					return slot.Fill(Any);
				case 2:
					return slot.Fill(Role);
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
		public static new CoreAST.Factory<OraGrantAnyRoleGrant, OraGrantAnyRoleGrant.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraGrantAnyRoleGrant.NodeFactory());
			}
		}
	
		/// <summary>
		/// Passes the same three keyword references to OraEmit, then records the copy relation
		/// through TrackCopy with the given token source, if one is supplied.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraGrantAnyRoleGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = OraEmit.Instance.CreateGrantAnyRoleGrant(                this.Grant,                this.Any,                this.Role            );
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Rebuilds the node from each child after the replacer context has processed it, in slot
		/// order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override CoreAST.Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateGrantAnyRoleGrant(                ctx.Apply(Grant)                ,                ctx.Apply(Any)                ,                ctx.Apply(Role)            );
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : CoreAST.Factory<OraGrantAnyRoleGrant, OraGrantAnyRoleGrant.Builder>
		{
			
			protected override OraGrantAnyRoleGrant CreateErrorNode(ref CoreAST.LocationInfo location)
			{
				return new OraGrantAnyRoleGrant(ref location);
			}
			
			protected override OraGrantAnyRoleGrant CreateErrorNode(CoreAST.Sequence<CoreAST.PlainAtom> text)
			{
				return new OraGrantAnyRoleGrant(text);
			}
			
			public override OraGrantAnyRoleGrant.Builder CreateBuilder(OraGrantAnyRoleGrant node)
			{
				return new OraGrantAnyRoleGrant.Builder(node);
			}
		}

		/// <summary>
		/// Exported for composition as a serializer delegate; the Key links serialized data to this
		/// node type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CoreAST.Compound.CompoundSerializer<OraGrantAnyRoleGrant>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order; CreateObject reads them back in that same order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraGrantAnyRoleGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Grant);
				ctx.Write(node.Any);
				ctx.Write(node.Role);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so the values read here never pass through
			/// MemberValidation.
			/// </summary>
			protected override OraGrantAnyRoleGrant CreateObject(SerializerContext ctx)
			{
				return new OraGrantAnyRoleGrant(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CoreAST.CompoundBuilder<OraGrantAnyRoleGrant>
		{
            public Builder(OraGrantAnyRoleGrant origin = null)
                : base(origin)
            {
            }

			public override int TypeId
			{
				get
				{
					return OraConstants.GrantAnyRoleGrant;
				}
			}

			/// <summary>
			/// When an Origin is set, the builder returns a copy of it that carries the builder's
			/// tracker token. Otherwise it asks OraEmit for a new node from the builder's comments,
			/// and turns an ArgumentNullException into the builder's missing-member exception.
			/// </summary>
			protected override OraGrantAnyRoleGrant BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.GrantAnyRoleGrant(					    this.Comments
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
