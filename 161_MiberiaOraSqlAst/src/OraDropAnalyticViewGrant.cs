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
	/// Ora DropAnalyticViewGrant node.
	/// </summary>
	public class OraDropAnalyticViewGrant : OraCompound, ISqlGrant
	{
		/// <summary>
		/// Gets the Drop.
		/// </summary>
		public readonly SqlKeyword Drop;

		/// <summary>
		/// Gets the Any.
		/// </summary>
		public readonly SqlKeyword Any;

		/// <summary>
		/// Gets the Analytic.
		/// </summary>
		public readonly OraKeyword Analytic;

		/// <summary>
		/// Gets the View.
		/// </summary>
		public readonly SqlKeyword View;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDropAnalyticViewGrant"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDropAnalyticViewGrant(SqlKeyword drop, SqlKeyword any, OraKeyword analytic, SqlKeyword view): this(MemberValidation(drop, any, analytic, view) ? drop : null, any, analytic, view, 0)
		{
			
		}
		/// <summary>
		/// Runs in the constructor initializer, before the base constructor. All four members are
		/// required, and only the first null member is reported, checked in declaration order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword analytic, SqlKeyword view)
		{
			// The name of the first null member becomes the ArgumentNullException parameter name,
			// which Builder.BuildImpl uses to report the missing member.
			var message =
				drop == null ? "Drop" :
				any == null ? "Any" :
				analytic == null ? "Analytic" :
				view == null ? "View" :
				null;

			if (message != null)
			{
				throw new ArgumentNullException(message, "OraDropAnalyticViewGrant must not contain null members.");
			}

			// Always true when it returns, so the caller's ternary always passes drop through.
			return true;
		}
		
		/// <summary>
		/// Skips validation, and the int parameter only tells the overloads apart. The deserializer
		/// calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropAnalyticViewGrant(SqlKeyword drop, SqlKeyword any, OraKeyword analytic, SqlKeyword view, int __filler) : base(0)
		{
			this.Drop = drop;
			this.Any = any;
			this.Analytic = analytic;
			this.View = view;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDropAnalyticViewGrant"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraDropAnalyticViewGrant(SqlKeyword drop, SqlKeyword any, OraKeyword analytic, SqlKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, analytic, view) ? drop : null, any, analytic, view)
		{
			
		}
		
		/// <summary>
		/// The located variant without validation. Passing false marks the node as not being an
		/// error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropAnalyticViewGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword analytic, SqlKeyword view) : base(ref locationInfo, false)
		{
			this.Drop = drop;
			this.Any = any;
			this.Analytic = analytic;
			this.View = view;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDropAnalyticViewGrant" /> class.
		/// </summary>
		/// <param name="locationInfo">Location of the node in the source document.</param>
		/// <param name="isError">Determines whether this node represents an error.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropAnalyticViewGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDropAnalyticViewGrant"/> class.
		/// </summary>
		/// <param name="text">Text of the PlainText represented by this node.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal protected OraDropAnalyticViewGrant(Sequence<PlainAtom> text) : 
		base(text)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OraDropAnalyticViewGrant" /> class.
		/// </summary>
		/// <param name="locationInfo">Location of the node in the source document.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal protected OraDropAnalyticViewGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Creates an error node.
		}

		/// <summary>
		/// Wraps a plain atom and leaves every keyword member null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraDropAnalyticViewGrant(PlainAtom node) : base(node)
		{
			
		}

		#endregion

		#region Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.DropAnalyticViewGrant; }
		}

		/// <summary>
		/// Slot order is Drop, Any, Analytic, View. It must match the constructor parameters,
		/// WriteChildren and Replace.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Drop);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Analytic);
				case 3: return slot.Fill(this.View);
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
		public static Factory<OraDropAnalyticViewGrant, OraDropAnalyticViewGrant.Builder> Factory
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
		private class NodeFactory : Factory<OraDropAnalyticViewGrant, OraDropAnalyticViewGrant.Builder>
		{
			protected override OraDropAnalyticViewGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraDropAnalyticViewGrant(ref location);
			}
			
			protected override OraDropAnalyticViewGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropAnalyticViewGrant(text);
			}

			public override OraDropAnalyticViewGrant.Builder CreateBuilder(OraDropAnalyticViewGrant node)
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
		public OraDropAnalyticViewGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// This node has no optional parts, so a copy reuses every member unchanged.
			var copy = OraEmit.Instance.CreateDropAnalyticViewGrant(
				this.Drop,
				this.Any,
				this.Analytic,
				this.View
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
			// Analytic is an OraKeyword while the other three members are SqlKeyword, and each
			// child is replaced with its own type.
			return OraEmit.Instance.CreateDropAnalyticViewGrant(
				ctx.Apply<SqlKeyword>(this.Drop),
				ctx.Apply<SqlKeyword>(this.Any),
				ctx.Apply<OraKeyword>(this.Analytic),
				ctx.Apply<SqlKeyword>(this.View)
			);
		}

		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropAnalyticViewGrant>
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
			protected override void WriteChildren(OraDropAnalyticViewGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Any);
				ctx.Write(node.Analytic);
				ctx.Write(node.View);
			}
			
			/// <summary>
			/// The casts follow the write order. The third member is read as OraKeyword and the
			/// others as SqlKeyword.
			/// </summary>
			protected override OraDropAnalyticViewGrant CreateObject(SerializerContext ctx)
			{
				return new OraDropAnalyticViewGrant(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0
				);
			}
		}
		
		/// <summary>
		/// Must stay fixed and unique among the serializer keys.
		/// </summary>
		private const long uniqueKey = 639276723779474794L; // Consistent key under version changes.

		#endregion

		#region NodeName

		/// <summary>
		/// Name of this node.
		/// </summary>
		public const string NodeName = "DropAnalyticViewGrant";

		#endregion
		
		#region Builder
		
		/// <summary>
		/// Partial node with required semantic data and optional elements
		/// that can be completed through a builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropAnalyticViewGrant>
		{
			public Builder(OraDropAnalyticViewGrant origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.DropAnalyticViewGrant;
				}
			}
			
			protected override OraDropAnalyticViewGrant BuildImpl()
			{
				// With an origin, the builder only yields a tracked copy.
				if (this.Origin is not null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}

				try
				{
					// Without an origin, the emitter supplies all four keywords, and only the
					// comments come from the builder.
					return OraEmit.Instance.DropAnalyticViewGrant(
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
