/*
 * Models an immutable syntax-tree node made of a Create keyword, an optional Any keyword and a
 * Hierarchy keyword. The internal constructors validate these members, and Copy and Replace
 * rebuild nodes through OraEmit. The nested Serializer writes the children and reads them back in
 * the same fixed order. The static Factory hands out error nodes and Builders. A Builder edits
 * only whether Any is present, and builds either by copying its origin or by asking OraEmit for a
 * new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast
{
	#region Class Declaration
	[ExcludeFromCodeCoverage]
	public class OraCreateHierarchyGrant: OraCompound, ISqlGrant
	{
		#region Private Data
		/// <summary>
		/// Each field is set once by a constructor. Create and Hierarchy are non-null whenever the
		/// node came through an internal constructor, while Any may be empty.
		/// </summary>
		public readonly SqlKeyword Create;
		public readonly Option<SqlKeyword> Any;
		public readonly SqlKeyword Hierarchy;
		#endregion

		#region Constructors
		#region SqlFactory
		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the check happens before
		/// any field is assigned. The ternary always yields create because validation either
		/// returns true or throws. The trailing 0 only selects the protected overload below.
		/// </summary>
		internal OraCreateHierarchyGrant(
			SqlKeyword create,
			Option<SqlKeyword> any,
			SqlKeyword hierarchy):
			this(MemberValidation(create, hierarchy)? create: null,
			     any,
			     hierarchy, 0)
		{
		}

		/// <summary>
		/// Create is checked before Hierarchy, so when both are null the exception names "Create".
		/// Any is not checked, since an empty Option is a valid value.
		/// </summary>
		private static bool MemberValidation(
			SqlKeyword create,
			SqlKeyword hierarchy)
		{
			var name = create == null? "Create": hierarchy == null? "Hierarchy": default(string);

			if (name != null)
			   throw new System.ArgumentNullException(name, $"{nameof(OraCreateHierarchyGrant)} must not contain null members.");

			return true;
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Assigns without any null check; the serializer's CreateObject relies on this overload.
		/// </summary>
		protected OraCreateHierarchyGrant(
			SqlKeyword create,
			Option<SqlKeyword> any,
			SqlKeyword hierarchy, int __filler): base(0)
		{
			this.Create = create;
			this.Any = any;
			this.Hierarchy = hierarchy;

		}
		/// <summary>
		/// Applies the same validation as the factory constructor, then forwards the source
		/// location to the parser constructor, which marks the node as not an error.
		/// </summary>
		internal OraCreateHierarchyGrant(
			SqlKeyword create,
			Option<SqlKeyword> any,
			SqlKeyword hierarchy, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(create, hierarchy)? create: null, any, hierarchy)
		{
		}
		#endregion
		#region ParserConstructor
		protected OraCreateHierarchyGrant(
			ref LocationInfo locationInfo,
			SqlKeyword create,
			 Option<SqlKeyword> any,
			SqlKeyword hierarchy): base(ref locationInfo, false)
		{
			this.Create = create;
			this.Any = any;
			this.Hierarchy = hierarchy;

		}
		protected OraCreateHierarchyGrant(
			ref LocationInfo locationInfo,
			bool isError) : base(ref locationInfo, isError)
		{
		}
		#endregion
		#region ErrorConstructor
		/// <summary>
		/// Error nodes keep only raw text, a location or an atom, and leave all three fields unset.
		/// </summary>
		protected internal OraCreateHierarchyGrant(Sequence<PlainAtom> text) : base(text) {}
		protected internal OraCreateHierarchyGrant(ref LocationInfo locationInfo): base(ref locationInfo, true) {}
		protected OraCreateHierarchyGrant(PlainAtom node) : base(node) {}
		#endregion
		#endregion
		#region SpecializedMethods
		protected override int AstType
		{
			get { return OraConstants.CreateHierarchyGrant; }
		}
		/// <summary>
		/// Children are exposed by position: 0 is Create, 1 is Any and 2 is Hierarchy. For slot 1
		/// the Option fills the slot itself. Any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Create);
				case 1:
					return Any.Fill(ref slot);
				case 2:
					return slot.Fill(Hierarchy);

				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		protected override int SlotCount
		{
			get { return 3; }
		}
		#endregion
		#region NodeName
		public new const string NodeName = "CreateHierarchyGrant";
		#endregion
		#region Factory
		private class NodeFactory : Factory<OraCreateHierarchyGrant, OraCreateHierarchyGrant.Builder>
		{
			protected override OraCreateHierarchyGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateHierarchyGrant(ref location);
			}
			protected override OraCreateHierarchyGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateHierarchyGrant(text);
			}
			public override OraCreateHierarchyGrant.Builder CreateBuilder(OraCreateHierarchyGrant node)
			{
				return new OraCreateHierarchyGrant.Builder(node);
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		public static Factory<OraCreateHierarchyGrant, OraCreateHierarchyGrant.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		#endregion
		#region Copy
		/// <summary>
		/// A null any keeps the current Any, true stores Keyword.Any and false stores an empty
		/// Option. Create and Hierarchy pass through unchanged. For example, on a node without ANY,
		/// Copy(true) yields a node holding the keyword, while Copy() yields one that still lacks
		/// it.
		/// </summary>
		public OraCreateHierarchyGrant Copy(bool? @any = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateCreateHierarchyGrant(this.Create, @any.HasValue ? (@any.Value ? (Option<SqlKeyword>)(SqlKeyword)@AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty) : this.Any, this.Hierarchy);
			this.TrackCopy(copy, trackerTokenSource);

			return copy;
		}
		#endregion
		#region Replacement
		/// <summary>
		/// Each child goes through ctx.Apply, and the node is rebuilt through OraEmit instead of
		/// being changed in place.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCreateHierarchyGrant(ctx.Apply(this.Create), ctx.Apply(this.Any), ctx.Apply(this.Hierarchy));
		}
		#endregion

	    #region Serializer
	    /// <summary>
	    /// Returned as the serializer's Key, which ties written data to this node type.
	    /// </summary>
	    private const long uniqueKey = 639276723779238922L;

	    [ExcludeFromCodeCoverage]
	    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
	    internal class Serializer: Compound.CompoundSerializer<OraCreateHierarchyGrant>
	    {
	        public override long Key
	        {
	            get { return uniqueKey; }
	        }

	        /// <summary>
	        /// Writes Create, Any and Hierarchy in that order. CreateObject reads them in the same
	        /// order, so changing either method alone breaks round trips.
	        /// </summary>
	        protected override void WriteChildren(OraCreateHierarchyGrant node,
		        SerializerContext ctx)
	        {
				ctx.Write(node.Create);
				node.Any.Serialize(ctx);
				ctx.Write(node.Hierarchy);
	        }

	        /// <summary>
	        /// Uses the filler overload, so deserialized members are not null-checked.
	        /// </summary>
	        protected override OraCreateHierarchyGrant
		        CreateObject(SerializerContext ctx)
	        {
				return new OraCreateHierarchyGrant(
					(SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx), 
					(SqlKeyword)ctx.Read(), 0);
	        }
	    }
	    #endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraCreateHierarchyGrant>
		{
            #region Private data
			/// <summary>
			/// Null means keep the origin's Any when copying, while true or false forces ANY to be
			/// present or absent.
			/// </summary>
			private bool? any;
            #endregion

			public Builder(OraCreateHierarchyGrant origin = null): base(origin)
			{
// Sets any to true only when the origin has ANY. Otherwise it stays null, which Copy treats as
// keeping the origin's empty Any.
var updatedAny = origin != null && origin.Any.HasValue; if (updatedAny) this.any = origin.Any.HasValue;
			}
			public override int TypeId { get { return OraConstants.CreateHierarchyGrant; } }
			#region Children
				public bool? Any
				{
					get
					{
						return any;
					}

					set
					{
						any = value;
						SetModified();
					}
				}
			#endregion

			/// <summary>
			/// With an origin, the builder copies it, so Create and Hierarchy come from the origin.
			/// Without one, it asks OraEmit for a new node from any and Comments, and rethrows an
			/// ArgumentNullException as the exception built by GetMissingMemberException.
			/// </summary>
			protected override OraCreateHierarchyGrant BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(any, CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance.CreateHierarchyGrant(any, Comments);
				}
				catch(System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

	#endregion
}
