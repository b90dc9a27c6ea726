using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node for the export reset statement: optional point followed by the Export and Reset
	/// keywords.
	/// </summary>
	public class TdsExportReset : TdsExport, ITdsScriptTopLevelStatement
	{
		public readonly TdsKeyword Reset;

		public const string NodeName = "ExportReset";

		private static NodeFactory factory;

		private static bool MemberValidation(TdsKeyword export, TdsKeyword reset)
		{
			// Reports the first null member, export before reset; the optional point is never
			// checked.
			string name = export == null ? TdsExport.NodeName : reset == null ? "Reset" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "TdsExportReset must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Trailing int only tells this overload apart from the others; the serializer passes 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsExportReset(Option<TdsOperator> point, TdsKeyword export, TdsKeyword reset) : this(MemberValidation(export, reset) ? point : default, export, reset, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsExportReset(Option<TdsOperator> point, TdsKeyword export, TdsKeyword reset, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, reset) ? point : default, export, reset) { }

		protected TdsExportReset(Option<TdsOperator> point, TdsKeyword export, TdsKeyword reset, int __filler) : base(point, export, 0)
		{
			Reset = reset;
		}

		protected TdsExportReset(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export, TdsKeyword reset) : base(ref locationInfo, point, export)
		{
			Reset = reset;
		}

		protected TdsExportReset(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal TdsExportReset(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected internal TdsExportReset(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected TdsExportReset(PlainAtom node) : base(node)
		{
		}
		
		/// <summary>
		/// Gets the AST type for instances of this class object.
		/// </summary>
		protected override int AstType => TdsConstants.ExportReset;

		/// <summary>
		/// Gets the child node at the specified slot for an instance of this class object.
		/// </summary>
		/// <param name="index">The slot number to retrieve.</param>
		/// <param name="slot">A reference to the slot object to fill with the node value.</param>
		/// <returns>The index of the next filled slot.</returns>
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order and serializer order; an absent point still takes
			// index 0.
			switch (index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Export);
				case 2: return slot.Fill(Reset);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Gets the node slot count.
		/// </summary>
		protected override int SlotCount => 3;
		
		/// <summary>
		/// Gets the node unique key used to identify node serializer.
		/// </summary>
		private const long uniqueKey = 639276723738566444L;
						
		/// <summary>
		/// Gets the node factory instance for this node object.
		/// </summary>
		public static Factory<TdsExportReset, Builder> Factory => factory ?? (factory = new NodeFactory());
		

		protected override TdsExport CopyExport(bool? point, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(point: point, trackerTokenSource: trackerTokenSource);

		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(point: point, trackerTokenSource: trackerTokenSource);
		
		public TdsExportReset Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null point keeps the current one; true supplies the default point operator, false
			// removes it.
			var newNode = TdsEmit.Instance.CreateExportReset(point.HasValue ? point.Value ? Operator.Point : Option.Empty : Point, Export, Reset);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
	
		protected override Compound Replace(ReplacerContext ctx)
        {
			return TdsEmit.Instance.CreateExportReset(ctx.Apply(this.Point), ctx.Apply(this.Export), ctx.Apply(this.Reset));
        }
		
		private class NodeFactory : Factory<TdsExportReset, Builder>
		{
			protected override TdsExportReset CreateErrorNode(ref LocationInfo location) 
			{ 
				return new TdsExportReset(ref location); 
			}
			protected override TdsExportReset CreateErrorNode(Sequence<PlainAtom> text) 
			{ 
				return new TdsExportReset(text); 
			}
			public override Builder CreateBuilder(TdsExportReset node)
			{ 
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Represents a serializer object for this class object.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsExportReset>
        {
			public override long Key => uniqueKey;
				
			/// <summary>
			/// Write order is the stored format; CreateObject reads back in this same order.
			/// </summary>
			protected override void WriteChildren(TdsExportReset node, SerializerContext ctx)
			{ 
				node.Point.Serialize(ctx);
				ctx.Write(node.Export);
				ctx.Write(node.Reset);
            }
			protected override TdsExportReset CreateObject(SerializerContext ctx)
			{ 
				// Read order must mirror WriteChildren: point, export, reset.
				return new TdsExportReset(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
            }
        }
		
		/// <summary>
		/// Represents a builder object for this node object.
		/// </summary>
		public class Builder : CompoundBuilder<TdsExportReset>
		{
			private bool? point;
			
			public Builder(TdsExportReset origin = null) : base(origin) 
			{
				if (origin != null)
				{
					// An absent point leaves null so the copy keeps the origin's point.
					if (origin.Point.HasValue)
                    {
						this.point = origin.Point.HasValue;
					}
				}
			}
			
			/// <summary>
			/// Gets the node type ids for this node object.
			/// </summary>
			public override int TypeId => TdsConstants.ExportReset;

			public bool? Point
			{
				get { return this.point; }
				set
				{ 
					this.point = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin the node is copied; otherwise a fresh node is emitted, and a
			/// null-argument failure becomes a missing-member error.
			/// </summary>
			protected override TdsExportReset BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(point: this.point, trackerTokenSource: this.CopyTrackerToken);
				
				try
				{
					return TdsEmit.Instance.ExportReset(point: this.point, comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
