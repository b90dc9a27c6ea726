using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents SQLType Metaload script VERSIONS stament.
	/// </summary>
	[CategoryAttribute("Multi Load", true, false)]
	[GrammarElementAttribute("VERSION", true, false)]
	public class TdsMLVersion : TdsStatWithPoint, IMLoadAst
	{
		/// <summary>
		/// This is the constant value for the unique key. 
		/// </summary>
		private const long uniqueKey = 639276723739071719;

		/// <summary>
		/// This is the constant value for Node name.
		/// </summary>
		public const string NodeName = "MLVersion";

		/// <summary>
		/// raw node.
		/// </summary>
		public readonly TdsKeyword Version;

		#region Factory methods and entities.
		/// <summary>
		/// Only Version is checked; Point is an Option and may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword version)
		{
			if(version == null)
			{
				throw new System.ArgumentNullException("Version", "TdsMLVersion must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Protected constructor, that includes an extra parameter to differenciate the signature of previous one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLVersion(Option<TdsOperator> point, TdsKeyword version) : this(MemberValidation(version) ? point : default, version, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsMLVersion(Option<TdsOperator> point, TdsKeyword version, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(version) ? point : default, version) { }

		[ExcludeFromCodeCoverage]
		protected TdsMLVersion(Option<TdsOperator> point, TdsKeyword version, int __filler): base(point, 0)
		{
			// Called by the serializer with values read straight from the stream, with no null
			// check.
			this.Version = version; // initial value;
		}

		/// <summary>
		/// Protected constructor, that includes an extra parameter to differenciate the signature of previous one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVersion(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword version): base(ref locationInfo, point)
		{
			this.Version = version;
		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVersion(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{

		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLVersion(Sequence<PlainAtom> text): base(text)
		{

		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLVersion(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{

		}

		/// <summary>
		/// Protected constructor for Virtual nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVersion(PlainAtom node) :base(node)
		{
		}


		/// <summary>
		/// Node type Id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLVersion;
			}
		}

		/// <summary>
		/// Returns a slot by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					// Slot 0 is the optional Point taken from TdsStatWithPoint and slot 1 is
					// Version; this order matches WriteChildren.
					return this.Point.Fill(ref slot);

				case 1:
					return slot.Fill(this.Version );
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Returns the number of slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get{ return 2;}
		}

		/// <summary>
		/// Lazily created with no lock; a race can only produce a second, equivalent NodeFactory.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Gets a Factory for TdsMLVersion.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLVersion, TdsMLVersion.Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new NodeFactory();

				return factory;
			}
		}

		/// <summary>
		/// A factory for TdsMLVersion.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory :
			Factory<TdsMLVersion, TdsMLVersion.Builder>
		{
			protected override TdsMLVersion CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLVersion(ref location);
			}

			protected override TdsMLVersion CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLVersion(text);
			}

			public override TdsMLVersion.Builder CreateBuilder(TdsMLVersion node)
			{
				return new TdsMLVersion.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdsMLVersion>
		{
			/// <summary>
			/// Unique key used to serialize instances of this type.
			/// </summary>
			public override long Key
			{
				// This key tags stored MLVersion instances, so changing it makes earlier binary
				// data unreadable.
				get { return TdsMLVersion.uniqueKey; }
			}

			protected override void WriteChildren(TdsMLVersion node, SerializerContext ctx)
			{
				// Point is written before Version; CreateObject reads them back in that same
				// order.
				node.Point.Serialize(ctx);
				ctx.Write(node.Version);
			}

			protected override TdsMLVersion CreateObject(SerializerContext ctx)
			{
				return new TdsMLVersion(Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		/// <summary>
		/// Copies the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Lets callers that know only the TdsStatWithPoint base switch the point on or off
			// through this type's own Copy.
			return Copy(point, trackerTokenSource);
		}

		/// <summary>
		/// Copies the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsMLVersion Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null point keeps the current Point, true sets Operator.Point and false clears it;
			// Version is always reused.
			TdsMLVersion copy = TdsEmit.Instance.CreateMLVersion(point.HasValue ? (point.Value ? (Operator.Point) : Option.Empty) : this.Point , this.Version );
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLVersion(ctx.Apply<TdsOperator>(this.Point), ctx.Apply<TdsKeyword>(this.Version));
		}

		/// <summary>
		/// A builder to modify the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLVersion>
		{
			bool? point;

			public Builder(TdsMLVersion origin = null) : base(origin)
			{
				// point is set only when the origin has a point, so null means "keep the origin's
				// Point" when Copy runs.
				if((origin != null) && (origin.Point.HasValue))
					this.point = origin.Point.HasValue;

			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.MLVersion;
				}
			}

			/// <summary>
			/// The raw member.
			/// </summary>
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
			/// .
			/// </summary>
			protected override TdsMLVersion BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(point: this.point, trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					// With no origin, only the point and comments are passed, so the emitter
					// supplies the Version keyword.
					return TdsEmit.Instance.MLVersion(point: this.point, comments: this.Comments);
				}
				catch(System.ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
