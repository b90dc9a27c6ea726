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
	/// Ora DeleteMeasureFolderGrant node.
	/// </summary>
	public class OraDeleteMeasureFolderGrant : OraCompound, ISqlGrant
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
		/// Gets the Measure.
		/// </summary>
		public readonly OraKeyword Measure;

		/// <summary>
		/// Gets the Folder.
		/// </summary>
		public readonly OraKeyword Folder;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteMeasureFolderGrant"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDeleteMeasureFolderGrant(SqlKeyword delete, SqlKeyword any, OraKeyword measure, OraKeyword folder): this(MemberValidation(delete, any, measure, folder) ? delete : null, any, measure, folder, 0)
		{
			
		}
		/// <summary>
		/// Runs inside the constructor initializer, before the base constructor. Every member here
		/// is required, and only the first null member is reported, checked in declaration order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword delete, SqlKeyword any, OraKeyword measure, OraKeyword folder)
		{
			// The name of the first null member becomes the ArgumentNullException parameter name,
			// which Builder.BuildImpl uses to report the missing member.
			var message =
				delete == null ? "Delete" :
				any == null ? "Any" :
				measure == null ? "Measure" :
				folder == null ? "Folder" :
				null;

			if (message != null)
			{
				throw new ArgumentNullException(message, "OraDeleteMeasureFolderGrant must not contain null members.");
			}

			// Always true when it returns, so the caller's ternary always passes delete through.
			return true;
		}
		
		/// <summary>
		/// Skips validation, and the int parameter only tells the overloads apart. The deserializer
		/// calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteMeasureFolderGrant(SqlKeyword delete, SqlKeyword any, OraKeyword measure, OraKeyword folder, int __filler) : base(0)
		{
			this.Delete = delete;
			this.Any = any;
			this.Measure = measure;
			this.Folder = folder;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteMeasureFolderGrant"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDeleteMeasureFolderGrant(SqlKeyword delete, SqlKeyword any, OraKeyword measure, OraKeyword folder, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delete, any, measure, folder) ? delete : null, any, measure, folder)
		{
			
		}
		
		/// <summary>
		/// The located variant without validation. Passing false marks the node as not being an
		/// error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteMeasureFolderGrant(ref LocationInfo locationInfo, SqlKeyword delete, SqlKeyword any, OraKeyword measure, OraKeyword folder) : base(ref locationInfo, false)
		{
			this.Delete = delete;
			this.Any = any;
			this.Measure = measure;
			this.Folder = folder;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteMeasureFolderGrant" /> class.
		/// </summary>
		/// <param name="locationInfo">Location of the node in the source document.</param>
		/// <param name="isError">Determines whether this node represents an error.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteMeasureFolderGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteMeasureFolderGrant"/> class.
		/// </summary>
		/// <param name="text">Text of the PlainText represented by this node.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal protected OraDeleteMeasureFolderGrant(Sequence<PlainAtom> text) : 
		base(text)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OraDeleteMeasureFolderGrant" /> class.
		/// </summary>
		/// <param name="locationInfo">Location of the node in the source document.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal protected OraDeleteMeasureFolderGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Creates an error node.
		}

		/// <summary>
		/// Wraps a plain atom and leaves every keyword member null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDeleteMeasureFolderGrant(PlainAtom node) : base(node)
		{
			
		}

		#endregion

		#region Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.DeleteMeasureFolderGrant; }
		}

		/// <summary>
		/// Slot order is Delete, Any, Measure, Folder. It must match the constructor parameters,
		/// WriteChildren and Replace.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Delete);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Measure);
				case 3: return slot.Fill(this.Folder);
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
		/// Built lazily. Concurrent first reads may each build an instance, and the last assignment
		/// wins.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Node factory that is able to create wrappers and cache them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraDeleteMeasureFolderGrant, OraDeleteMeasureFolderGrant.Builder> Factory
		{
			// Due to the inherit parallel nature of factory construction, we will
			// not implement a singleton with locks or use .NET ThreadStatic. This
			// could cause creating additional factory instances before the first
			// one has been assigned to the static variable (benign data races), 
			// however, because the class has a superfluous factories are discarded by the GC.
			get
			{ return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDeleteMeasureFolderGrant, OraDeleteMeasureFolderGrant.Builder>
		{
			protected override OraDeleteMeasureFolderGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraDeleteMeasureFolderGrant(ref location);
			}
			
			protected override OraDeleteMeasureFolderGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDeleteMeasureFolderGrant(text);
			}

			public override OraDeleteMeasureFolderGrant.Builder CreateBuilder(OraDeleteMeasureFolderGrant node)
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
		public OraDeleteMeasureFolderGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// This node has no optional parts, so a copy reuses every member unchanged.
			var copy = OraEmit.Instance.CreateDeleteMeasureFolderGrant(
				this.Delete,
				this.Any,
				this.Measure,
				this.Folder
			);
			// Records the copy against the tracker source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region Replace

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The node is rebuilt through the emitter from the replaced children, because the
			// members are readonly.
			return OraEmit.Instance.CreateDeleteMeasureFolderGrant(
				ctx.Apply<SqlKeyword>(this.Delete),
				ctx.Apply<SqlKeyword>(this.Any),
				ctx.Apply<OraKeyword>(this.Measure),
				ctx.Apply<OraKeyword>(this.Folder)
			);
		}

		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDeleteMeasureFolderGrant>
		{
			/// <summary>
			/// Identifies this serializer in the serialized stream. Changing it stops earlier data
			/// from being read.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraDeleteMeasureFolderGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Delete);
				ctx.Write(node.Any);
				ctx.Write(node.Measure);
				ctx.Write(node.Folder);
			}
			
			/// <summary>
			/// Uses the unvalidated constructor, taking the four members in the same order they
			/// were written.
			/// </summary>
			protected override OraDeleteMeasureFolderGrant CreateObject(SerializerContext ctx)
			{
				return new OraDeleteMeasureFolderGrant(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(), 0
				);
			}
		}
		
		/// <summary>
		/// Must stay fixed and unique among the serializer keys.
		/// </summary>
		private const long uniqueKey = 639276723779434204L; // Consistent key under version changes.

		#endregion

		#region NodeName

		/// <summary>
		/// Name of this node.
		/// </summary>
		public const string NodeName = "DeleteMeasureFolderGrant";

		#endregion
		
		#region Builder
		
		/// <summary>
		/// Partial node with required semantic data and optional elements
		/// that can be completed through a builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDeleteMeasureFolderGrant>
		{
			/// <summary>
			/// There is no optional state to copy from the origin.
			/// </summary>
			public Builder(OraDeleteMeasureFolderGrant origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.DeleteMeasureFolderGrant;
				}
			}
			
			protected override OraDeleteMeasureFolderGrant BuildImpl()
			{
				// With an origin, the builder only yields a tracked copy, because there is nothing
				// to change.
				if (this.Origin is not null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}

				try
				{
					// Without an origin, the emitter supplies all four keywords, and only the
					// comments come from the builder.
					return OraEmit.Instance.DeleteMeasureFolderGrant(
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
