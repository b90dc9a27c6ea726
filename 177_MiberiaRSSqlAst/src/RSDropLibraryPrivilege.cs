/*
 * Models a drop-library privilege as an immutable syntax-tree node with two children: a SqlKeyword
 * Drop and a PgKeyword Library. The internal constructors validate both children and throw when
 * either is null. Deserialization uses the unvalidated filler constructor instead. The Builder
 * either copies an origin node or asks RSEmit for a new one. GetSlot, WriteChildren and
 * CreateObject all take the children in the same order, Drop then Library.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
		public partial class RSDropLibraryPrivilege : RSCompound, ISqlObjectPrivileges
		{
			#region Children
			/// <summary>
			/// Both children are readonly and are assigned only in constructors, so changing a
			/// child means emitting a new node, as Copy and Replace do.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="drop")]
			public readonly SqlKeyword Drop;
			public readonly PgKeyword Library;
		
			#endregion
		
			public const string NodeName = "DropLibraryPrivilege";
		
			private static NodeFactory factory = null;
			/// <summary>
			/// Key that Serializer.Key reports to identify this node type in serialized data.
			/// </summary>
			private const long uniqueKey = 639276723832902029L;

			/// <summary>
			/// MemberValidation runs inside the this(...) argument list, so a null child throws
			/// before the chained constructor runs. Because it never returns false, the conditional
			/// always passes drop through.
			/// </summary>
			[ExcludeFromCodeCoverage]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="1", Justification="Previous validation performed in 'MemberValidation'.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="2")]
			internal RSDropLibraryPrivilege(SqlKeyword drop, PgKeyword library)
				: this(MemberValidation(drop, library) ? drop : null, library, 0)
			{
			}

			/// <summary>
			/// Drop is checked before Library, so when both are null the exception names only Drop.
			/// </summary>
			[ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword drop, PgKeyword library)
			{
				string parameterName = null;
				if (drop == null)  parameterName = "Drop";
				else if (library == null)  parameterName = "Library";
				if (parameterName != null)  throw new System.ArgumentNullException(parameterName, "RSDropLibraryPrivilege must not contain null members.");
			
				// Returning true instead of void lets the check sit inside a conditional
				// expression in constructor initializers.
				return true;
			}

			/// <summary>
			/// The unused int only gives this unvalidated overload a signature distinct from the
			/// internal (drop, library) one. Serializer.CreateObject calls it with 0, so
			/// deserialized nodes skip MemberValidation.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected RSDropLibraryPrivilege(SqlKeyword drop, PgKeyword library, int __filler)
				: base(0)
			{
				this.Drop = drop;
				this.Library = library;
			}

			/// <summary>
			/// Validates like the two-argument constructor and also records the given source
			/// location.
			/// </summary>
			[ExcludeFromCodeCoverage]
			internal RSDropLibraryPrivilege(SqlKeyword drop, PgKeyword library, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(drop, library) ? drop : null, library)
			{
			}

			/// <summary>
			/// Passes false for the base argument that the isError constructor forwards, so nodes
			/// built here are not flagged as errors.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected RSDropLibraryPrivilege(ref LocationInfo locationInfo, SqlKeyword drop, PgKeyword library)
				: base(ref locationInfo, false)
			{
				this.Drop = drop;
				this.Library = library;
			}

			[ExcludeFromCodeCoverage]
			protected RSDropLibraryPrivilege(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
			{
			}

			/// <summary>
			/// Error node built from raw text. Drop and Library stay null, so code reading the
			/// children of such a node must expect null.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal RSDropLibraryPrivilege(Sequence<PlainAtom> text)
				: base(text)
			{
			}

			/// <summary>
			/// Passes true as the isError argument and leaves both children null. NodeFactory uses
			/// this for location-based error nodes.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal RSDropLibraryPrivilege(ref LocationInfo locationInfo)
				: base(ref locationInfo, true)
			{
			}

			[ExcludeFromCodeCoverage]
			protected RSDropLibraryPrivilege(PlainAtom node) : base(node)
			{
			}

			[ExcludeFromCodeCoverage]
			protected override int AstType { get { return RSConstants.DropLibraryPrivilege; } }

			/// <summary>
			/// Index 0 is Drop and 1 is Library, matching SlotCount of 2. Any other index throws
			/// ArgumentException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				if (index == 0) return slot.Fill(this.Drop);
				if (index == 1) return slot.Fill(this.Library);
			
				throw new System.ArgumentException("Index out of bounds");
			}

			[ExcludeFromCodeCoverage]
			protected override int SlotCount { get { return 2; } }

			/// <summary>
			/// Creates the NodeFactory on first access and reuses the cached instance afterwards.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public static Factory<RSDropLibraryPrivilege, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

			/// <summary>
			/// Emits a new node through RSEmit from the same Drop and Library references, then
			/// registers it with TrackCopy. The token source may be null.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public RSDropLibraryPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
			{
				var copy = RSEmit.Instance.CreateDropLibraryPrivilege(this.Drop, this.Library);
				base.TrackCopy(copy, trackerTokenSource);
				return copy;
			}
			
			/// <summary>
			/// Applies the replacer context to each child separately and emits a new node from the
			/// results, leaving this node as it was.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				return RSEmit.Instance.CreateDropLibraryPrivilege(ctx.Apply(this.Drop), ctx.Apply(this.Library));
			}
			[ExcludeFromCodeCoverage]
			private class NodeFactory: Factory<RSDropLibraryPrivilege, Builder>
			{
				protected override RSDropLibraryPrivilege CreateErrorNode(ref LocationInfo location)
				{
					return new RSDropLibraryPrivilege(ref location);
				}

				protected override RSDropLibraryPrivilege CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new RSDropLibraryPrivilege(text);
				}

				public override Builder CreateBuilder(RSDropLibraryPrivilege node)
					{ return new Builder(node);}
			} // end of class NodeFactory

			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal partial class Serializer : CompoundSerializer<RSDropLibraryPrivilege>
			{
				/// <summary>
				/// The Export attribute makes this class discoverable as an ISerializerDelegate,
				/// and Key ties stored data to this node type.
				/// </summary>
				public override long Key { get { return RSDropLibraryPrivilege.uniqueKey; } }
				
				/// <summary>
				/// Writes Drop then Library. CreateObject reads in the same order, so the two
				/// methods must change together.
				/// </summary>
				protected override void WriteChildren(RSDropLibraryPrivilege node, SerializerContext ctx)
				{
					ctx.Write(node.Drop);
					ctx.Write(node.Library);
				}

				/// <summary>
				/// Arguments are evaluated left to right, so the first Read becomes Drop and the
				/// second becomes Library.
				/// </summary>
				protected override RSDropLibraryPrivilege CreateObject(SerializerContext ctx)
				{
					return new RSDropLibraryPrivilege((SqlKeyword)ctx.Read(),(PgKeyword)ctx.Read(), 0);
				}
			} // end of class Serializer

		} // end of class RSDropLibraryPrivilege

		public partial class RSDropLibraryPrivilege
		{
			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<RSDropLibraryPrivilege>
			{
				public Builder (RSDropLibraryPrivilege origin = null) : base(origin) {}

				public override int TypeId { get { return RSConstants.DropLibraryPrivilege; } }
				/// <summary>
				/// When Origin is set, the builder returns a tracked copy of it; otherwise RSEmit
				/// emits the node using the builder's Comments.
				/// </summary>
				protected override RSDropLibraryPrivilege BuildImpl()
				{
					if (Origin != null)
						return Origin.Copy(CopyTrackerToken);

					try
					{
						return RSEmit.Instance.DropLibraryPrivilege(Comments);
					}
					catch (System.ArgumentNullException ex)
					{
						// Any ArgumentNullException raised while emitting is rethrown as the
						// exception GetMissingMemberException returns.
						throw GetMissingMemberException(ex);
					}
				}
			} // end of class Builder
		} // end of class RSDropLibraryPrivilege
} // end of namespace Miberia.RS.Sql.Ast
