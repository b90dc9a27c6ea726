using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region Node

	/// <summary>
	/// Ora DeleteCubeGrant node.
	/// </summary>
	public class OraDeleteCubeGrant : OraCompound, ISqlGrant
	{
		/// <summary>
		/// Gets the Delete.
		/// </summary>
		public readonly SqlKeyword Delete;

		/// <summary>
		/// Gets the Any.
		/// </summary>
		public readonly SqlKeyword Any;

		/// <summary>
		/// Gets the Cube.
		/// </summary>
		public readonly SqlKeyword Cube;

		/// <summary>
		/// Gets the Dimension.
		/// </summary>
		public readonly Option<OraKeyword> Dimension;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteCubeGrant"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDeleteCubeGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword cube, Zenletia.Common.AST.Option<OraKeyword> dimension): this(MemberValidation(delete, any, cube) ? delete : null, any, cube, dimension, 0)
		{
			
		}
		/// <summary>
		/// Runs inside the constructor initializer, so it executes before the base constructor and
		/// no partly built node is left behind. It reports only the first null member, checked in
		/// declaration order. Dimension is optional and is never checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword delete, SqlKeyword any, SqlKeyword cube)
		{
			// Holds the name of the first null member, or null when all required members are
			// present. The name becomes the ArgumentNullException parameter name, which
			// Builder.BuildImpl uses to report the missing member.
			var message =
				delete == null ? "Delete" :
				any == null ? "Any" :
				cube == null ? "Cube" :
				null;

			if (message != null)
			{
				throw new ArgumentNullException(message, "OraDeleteCubeGrant must not contain null members.");
			}

			// Always true when it returns, so the caller's ternary always passes delete through
			// unchanged.
			return true;
		}
		
		/// <summary>
		/// Skips validation. The int parameter only tells this overload apart from the validating
		/// one. The deserializer calls it directly, so serialized data is trusted to hold non-null
		/// keywords.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteCubeGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword cube, Zenletia.Common.AST.Option<OraKeyword> dimension, int __filler) : base(0)
		{
			this.Delete = delete;
			this.Any = any;
			this.Cube = cube;
			this.Dimension = dimension;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteCubeGrant"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDeleteCubeGrant(SqlKeyword delete, SqlKeyword any, SqlKeyword cube, Zenletia.Common.AST.Option<OraKeyword> dimension, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delete, any, cube) ? delete : null, any, cube, dimension)
		{
			
		}
		
		/// <summary>
		/// The located variant of the unvalidated constructor. Passing false marks the node as not
		/// being an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteCubeGrant(ref LocationInfo locationInfo, SqlKeyword delete, SqlKeyword any, SqlKeyword cube, Zenletia.Common.AST.Option<OraKeyword> dimension) : base(ref locationInfo, false)
		{
			this.Delete = delete;
			this.Any = any;
			this.Cube = cube;
			this.Dimension = dimension;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteCubeGrant" /> class.
		/// </summary>
		/// <param name="locationInfo">Location of the node in the source document.</param>
		/// <param name="isError">Determines whether this node represents an error.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteCubeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteCubeGrant"/> class.
		/// </summary>
		/// <param name="text">Text of the PlainText represented by this node.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal protected OraDeleteCubeGrant(Sequence<PlainAtom> text) : 
		base(text)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteCubeGrant" /> class.
		/// </summary>
		/// <param name="locationInfo">Location of the node in the source document.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal protected OraDeleteCubeGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Creates an error node.
		}

		/// <summary>
		/// Wraps a plain atom without setting any keyword member, so every member stays null here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteCubeGrant(PlainAtom node) : base(node)
		{
			
		}

		#endregion

		#region Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.DeleteCubeGrant; }
		}

		/// <summary>
		/// Slot order is Delete, Any, Cube, Dimension. It must match the constructor parameters,
		/// WriteChildren and Replace, because children are addressed by index.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Delete);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Cube);
				// Dimension is optional, so the Option fills the slot itself and covers the empty
				// case.
				case 3: return this.Dimension.Fill(ref slot);
				default:
					// Only indices 0 to 3 are valid, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		#endregion

		#region Factory

		#region Singleton6B39AA5D0D3D414BA667D7ECB725A191

		/// <summary>
		/// Built lazily by the Factory getter. Concurrent first reads may each build an instance,
		/// and the last assignment wins.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Node factory that is able to create wrappers and cache them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraDeleteCubeGrant, OraDeleteCubeGrant.Builder> Factory
		{
			// Due to the inherit parallel nature of factory construction, we will
			// not implement a singleton with locks or use .NET ThreadStatic. This
			// could cause creating additional factory instances before the first
			// one has been assigned to the static variable (benign data races), 
			// however, because the class has a superfluous factories are discarded by the GC.
			get
			{ return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Produces error nodes and builders for this node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDeleteCubeGrant, OraDeleteCubeGrant.Builder>
		{
			protected override OraDeleteCubeGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraDeleteCubeGrant(ref location);
			}
			
			protected override OraDeleteCubeGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDeleteCubeGrant(text);
			}

			public override OraDeleteCubeGrant.Builder CreateBuilder(OraDeleteCubeGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#endregion

		#region Visitor

		/// <summary>
		/// Copy this node with the options provided.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraDeleteCubeGrant Copy(bool? dimension = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// dimension has three states. null keeps the current Dimension, true sets the
			// DIMENSION keyword, and false removes it. The other members are reused as they are.
			var copy = OraEmit.Instance.CreateDeleteCubeGrant(
				this.Delete,
				this.Any,
				this.Cube,
				dimension == null
					? this.Dimension
					: ((bool)dimension
						? Keyword.Dimension
						: Zenletia.Common.AST.Option.Empty)
			);
			// Records the copy against the tracker source so later lookups can relate it to this
			// node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region Replace

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and the node is rebuilt through the
			// emitter rather than changed in place, because the members are readonly.
			return OraEmit.Instance.CreateDeleteCubeGrant(
				ctx.Apply<SqlKeyword>(this.Delete),
				ctx.Apply<SqlKeyword>(this.Any),
				ctx.Apply<SqlKeyword>(this.Cube),
				ctx.Apply<OraKeyword>(this.Dimension)
			);
		}

		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDeleteCubeGrant>
		{
			/// <summary>
			/// Identifies this serializer in the serialized stream. Changing it stops earlier
			/// serialized data from being read.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraDeleteCubeGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Delete);
				ctx.Write(node.Any);
				ctx.Write(node.Cube);
				// The optional Dimension is written through the Option, so the empty case is also
				// recorded.
				node.Dimension.Serialize(ctx);
			}
			
			/// <summary>
			/// Uses the unvalidated constructor, taking the four members in the same order
			/// WriteChildren wrote them.
			/// </summary>
			protected override OraDeleteCubeGrant CreateObject(SerializerContext ctx)
			{
				return new OraDeleteCubeGrant(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Zenletia.Common.AST.Option<OraKeyword>.Read(ctx), 0
				);
			}
		}
		
		/// <summary>
		/// Must stay fixed and unique among the serializer keys, because it is stored with
		/// serialized nodes.
		/// </summary>
		private const long uniqueKey = 639276723779431117L; // Consistent key under version changes.

		#endregion

		#region NodeName

		/// <summary>
		/// Name of this node.
		/// </summary>
		public const string NodeName = "DeleteCubeGrant";

		#endregion
		
		#region Builder
		
		/// <summary>
		/// Partial node with required semantic data and optional elements
		/// that can be completed through a builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDeleteCubeGrant>
		{
			/// <summary>
			/// Copies only the presence of Dimension. An origin without Dimension leaves the value
			/// null, which Copy treats as keep.
			/// </summary>
			public Builder(OraDeleteCubeGrant origin = null) : base(origin)
			{
                if (origin is not null)
                {
                    // Sets the field directly rather than through the property, so creating the
                    // builder does not mark it as modified.
                    if (origin.Dimension.HasValue)
                    {
                        this.dimension = origin.Dimension.HasValue;
                    }
                }
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.DeleteCubeGrant;
				}
			}
			
		private bool? dimension;
		public bool? Dimension
		{
			get
			{
				return this.dimension;
			}
			set
			{
				// null means keep the origin's Dimension, true adds it and false removes it.
				this.dimension = value;
				SetModified();
			}
		}

			
			protected override OraDeleteCubeGrant BuildImpl()
			{
				// With an origin, the result is a copy that carries the chosen Dimension change
				// and the copy tracker token.
				if (this.Origin is not null)
				{
					return this.Origin.Copy(dimension, CopyTrackerToken);
				}

				try
				{
					// Without an origin, the emitter supplies the keywords, and the builder's
					// Dimension choice and comments are passed along.
					return OraEmit.Instance.DeleteCubeGrant(
						dimension: this.dimension,
						comments: this.Comments
					);
				}
				catch (ArgumentNullException missingMemberIndication)
				{
					// Converts the null member name from validation into the builder's missing
					// member error.
					throw base.GetMissingMemberException(missingMemberIndication);
				}

			}

		}
		
		#endregion
	}

	#endregion
}
