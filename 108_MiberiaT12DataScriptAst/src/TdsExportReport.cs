/*
 * Represents an export-report statement as an immutable syntax node. It holds an optional point
 * operator, the export and report keywords, optional bom/no-bom and eject/no-eject keywords, and a
 * required file or DD name. Constructors check the required members and hand the shared ones to
 * the TdsExportFile base. GetSlot, the serializer's write and read, and Replace all walk the six
 * children in one fixed order. Copy, Replace and the Builder never change a node; each produces a
 * new one through TdsEmit.Instance, with nullable bools choosing which optional keywords to keep,
 * add or drop.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsExportReport : TdsExportFile, ITdsScriptTopLevelStatement
	{
		/// <summary>
		/// The After attributes chain Report, BomOrNoBom and EjectOrNoEject behind Export in the
		/// same sequence GetSlot uses for slots 1 to 4.
		/// </summary>
		[After("Export")]
		public readonly TdsKeyword Report;
		[After("Report")]
		public readonly Option<TdsKeyword> BomOrNoBom;
		[After("BomOrNoBom")]
		public readonly Option<TdsKeyword> EjectOrNoEject;

		public const string NodeName = "ExportReport";

		private static NodeFactory factory;

		/// <summary>
		/// Checks export, then report, then file, and throws for the first null one, so with export
		/// and file both null the parameter name is TdsExport.NodeName. It returns true so it can
		/// sit inside a constructor-chaining expression, where point passes through unchanged.
		/// </summary>
		private static bool MemberValidation(TdsKeyword export, TdsKeyword report, TdsFileOrDdName file)
		{
			string name = export == null ? TdsExport.NodeName : report == null ? "Report" : file == null ? "File" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "TdsExportReport must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Arguments to a chained constructor are evaluated before it runs, so the validation fires
		/// before any base constructor stores members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsExportReport(Option<TdsOperator> point, TdsKeyword export, TdsKeyword report, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> ejectOrNoEject, TdsFileOrDdName file) : this(MemberValidation(export, report, file) ? point : default, export, report, bomOrNoBom, ejectOrNoEject, file, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsExportReport(Option<TdsOperator> point, TdsKeyword export, TdsKeyword report, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> ejectOrNoEject, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, report, file) ? point : default, export, report, bomOrNoBom, ejectOrNoEject, file) { }

		/// <summary>
		/// The unused int only sets this signature apart from the internal one; this path skips
		/// MemberValidation and is the one the serializer's CreateObject calls.
		/// </summary>
		protected TdsExportReport(Option<TdsOperator> point, TdsKeyword export, TdsKeyword report, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> ejectOrNoEject, TdsFileOrDdName file, int __filler) : base(point, export, file, 0)
		{
			Report = report;
			BomOrNoBom = bomOrNoBom;
			EjectOrNoEject = ejectOrNoEject;
		}

		protected TdsExportReport(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export, TdsKeyword report, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> ejectOrNoEject, TdsFileOrDdName file) : base(ref locationInfo, point, export, file)
		{
			Report = report;
			BomOrNoBom = bomOrNoBom;
			EjectOrNoEject = ejectOrNoEject;
		}

		/// <summary>
		/// Builds an error node that carries only location and error state, with every member left
		/// unset.
		/// </summary>
		protected TdsExportReport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal TdsExportReport(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// The location-only overload always marks the node as an error and is what NodeFactory
		/// uses for error nodes.
		/// </summary>
		protected internal TdsExportReport(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected TdsExportReport(PlainAtom node) : base(node)
		{
		}
		
		/// <summary>
		/// Gets the AST type for instances of this class object.
		/// </summary>
		protected override int AstType => TdsConstants.ExportReport;

		/// <summary>
		/// Gets the child node at the specified slot for an instance of this class object.
		/// </summary>
		/// <param name="index">The slot number to retrieve.</param>
		/// <param name="slot">A reference to the slot object to fill with the node value.</param>
		/// <returns>The index of the next filled slot.</returns>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Export);
				case 2: return slot.Fill(Report);
				case 3: return BomOrNoBom.Fill(ref slot);
				case 4: return EjectOrNoEject.Fill(ref slot);
				case 5: return slot.Fill(File);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Gets the node slot count.
		/// </summary>
		protected override int SlotCount => 6;
		
		/// <summary>
		/// Gets the node unique key used to identify node serializer.
		/// </summary>
		private const long uniqueKey = 639276723738563968L;
						
		/// <summary>
		/// Gets the node factory instance for this node object.
		/// </summary>
		public static Factory<TdsExportReport, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// These overrides send copies made through the base types back to this class's Copy, so
		/// the report keywords and options survive a copy taken as TdsExportFile, TdsExport or
		/// TdsStatWithPoint.
		/// </summary>
		protected override TdsExportFile CopyExportFile(bool? point, TdsFileOrDdName file, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(point: point, file: file, trackerTokenSource: trackerTokenSource);

		protected override TdsExport CopyExport(bool? point, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(point: point, trackerTokenSource: trackerTokenSource);

		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(point: point, trackerTokenSource: trackerTokenSource);
		
		public TdsExportReport Copy(bool? point = null, bool? bomOrNoBom = null, bool? ejectOrNoEject = null, TdsFileOrDdName file = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each nullable flag is three-way: null keeps the current member, true puts in the
			// keyword and false empties it. For example, Copy(bomOrNoBom: false) on a node with
			// BOM and eject gives one with eject only. Export and Report are always reused, and a
			// null file keeps File.
			var newNode = TdsEmit.Instance.CreateExportReport(point.HasValue ? point.Value ? Operator.Point : Option.Empty : Point, Export, Report, bomOrNoBom.HasValue ? bomOrNoBom.Value ? Keyword.BomOrNoBom : Option.Empty : BomOrNoBom, ejectOrNoEject.HasValue ? ejectOrNoEject.Value ? Keyword.EjectOrNoEject : Option.Empty : EjectOrNoEject, file ?? File);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
	
		protected override Compound Replace(ReplacerContext ctx)
        {
			// Rebuilds the node with the replacer applied to every child in slot order, through
			// the same factory method Copy uses.
			return TdsEmit.Instance.CreateExportReport(ctx.Apply(this.Point), ctx.Apply(this.Export), ctx.Apply(this.Report), ctx.Apply(this.BomOrNoBom), ctx.Apply(this.EjectOrNoEject), ctx.Apply(this.File));
        }
		
		private class NodeFactory : Factory<TdsExportReport, Builder>
		{
			protected override TdsExportReport CreateErrorNode(ref LocationInfo location) 
			{ 
				return new TdsExportReport(ref location); 
			}
			protected override TdsExportReport CreateErrorNode(Sequence<PlainAtom> text) 
			{ 
				return new TdsExportReport(text); 
			}
			public override Builder CreateBuilder(TdsExportReport node)
			{ 
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Represents a serializer object for this class object.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsExportReport>
        {
			public override long Key => uniqueKey;
				
			protected override void WriteChildren(TdsExportReport node, SerializerContext ctx)
			{ 
				// This write order must match the read order in CreateObject exactly, or each
				// value would be read back into the wrong member.
				node.Point.Serialize(ctx);
				ctx.Write(node.Export);
				ctx.Write(node.Report);
				node.BomOrNoBom.Serialize(ctx);
				node.EjectOrNoEject.Serialize(ctx);
				ctx.Write(node.File);
            }
			protected override TdsExportReport CreateObject(SerializerContext ctx)
			{ 
				// Reads run left to right in argument order, matching WriteChildren. The filler
				// overload means no null check runs on stored data.
				return new TdsExportReport(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsFileOrDdName)ctx.Read(), 0);
            }
        }
		
		/// <summary>
		/// Represents a builder object for this node object.
		/// </summary>
		public class Builder : CompoundBuilder<TdsExportReport>
		{
			private bool? point;
			private bool? bomOrNoBom;
			private bool? ejectOrNoEject;
			private Member<TdsFileOrDdName> file;
			
			public Builder(TdsExportReport origin = null) : base(origin) 
			{
				if (origin != null)
				{
					// Flags are set only when the option exists, so an absent option stays null
					// rather than false. With an origin, null then means the origin's empty value
					// is kept.
					if (origin.Point.HasValue)
                    {
						this.point = origin.Point.HasValue;
					}
					if (origin.BomOrNoBom.HasValue)
                    {
						this.bomOrNoBom = origin.BomOrNoBom.HasValue;
					}
					if (origin.EjectOrNoEject.HasValue)
                    {
						this.ejectOrNoEject = origin.EjectOrNoEject.HasValue;
					}
					// The origin's file goes into the member directly, without SetModified, so
					// loading the origin does not mark the builder changed.
					this.file.Value = origin.File;
				}
			}
			
			/// <summary>
			/// Gets the node type ids for this node object.
			/// </summary>
			public override int TypeId => TdsConstants.ExportReport;

			public bool? Point
			{
				get { return this.point; }
				set
				{ 
					this.point = value;
					this.SetModified();
				}
			}
			public bool? BomOrNoBom
			{
				get { return this.bomOrNoBom; }
				set
				{ 
					this.bomOrNoBom = value;
					this.SetModified();
				}
			}

			public bool? EjectOrNoEject
			{
				get { return this.ejectOrNoEject; }
				set
				{ 
					this.ejectOrNoEject = value;
					this.SetModified();
				}
			}

			public TdsFileOrDdName File
			{
				get { return this.file.Value; }
				set
				{
					// A null file is refused right away, and a non-null value goes through
					// SetValue with this builder as owner.
					this.file.SetValue(value ?? throw new ArgumentNullException(nameof(value), "File value can't be null."), this); 
				}
			}

			public TBuilder GetFileBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : TdsFileOrDdName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands the file member to the shared builder lookup by ref, so the builder it
				// returns is bound to this slot.
				return (this as IBaseBuilder).GetBuilder(factory, ref this.file);
			}

			public TdsFileOrDdName.Builder GetFileBuilder()
			{
				return this.GetFileBuilder(TdsFileOrDdName.Factory);
			}

			public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFileOrDdName
			{
				this.file.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdsFileOrDdName> GetFileSlot() 
			{ 
				// The static lambda returns a ref to the file field, letting the proxy read and
				// write the slot without capturing this builder.
				return CreateMemberProxy(this, static (builder) => ref builder.file);
			}

			protected override TdsExportReport BuildImpl()
			{
				// With an origin, building is a copy with the builder's overrides. If the file
				// member yields null, Copy falls back to the origin's File.
				if (this.Origin != null) return this.Origin.Copy(point: this.point, bomOrNoBom: this.bomOrNoBom, ejectOrNoEject: this.ejectOrNoEject, file: this.file.GetValue(), trackerTokenSource: this.CopyTrackerToken);
				
				try
				{
					// Without an origin the node is built from scratch with the builder's
					// comments. An ArgumentNullException from this call is turned into a
					// missing-member exception for the caller.
					return TdsEmit.Instance.ExportReport(file: this.file.GetValue(), point: this.point, bomOrNoBom: this.bomOrNoBom, ejectOrNoEject: this.ejectOrNoEject, comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
