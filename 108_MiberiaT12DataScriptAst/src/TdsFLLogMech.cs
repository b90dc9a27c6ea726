/*
 * Defines a fast-load statement node that holds an optional leading point operator and a required
 * keyword, along with the hooks the shared AST framework needs. Constructors run MemberValidation
 * inside constructor chaining, so a null keyword throws ArgumentNullException before the base
 * constructor is reached. GetSlot and SlotCount expose the two children in a fixed order, point
 * then keyword, and the Serializer writes and reads them in that same order. Copy, Replace and the
 * Builder never change this node, since Logmech is readonly; each produces a new node through
 * TdsEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using ArtAstBuilder = Zenletia.Common.AST.BaseBuilder;
using AtomList = System.Collections.Generic.IEnumerable<Zenletia.Common.AST.Atom>;
using DescendentList = System.Collections.Generic.IEnumerable<Zenletia.Common.AST.IAst>;




using System.ComponentModel.Composition;
namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLLogMech: TdsStatWithPoint, IFLoadAst
	{
		public readonly  TdsKeyword Logmech;
		public const string NodeName = "FLLogMech";

		// Custom validation
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword logmech)
		{
			// The member name is produced only when the keyword is missing, so null here means
			// validation passed.
			var errorMembers = logmech == null ? nameof(Logmech) : null;
			if(errorMembers != null)
			{
				var errorMessage = $"{nameof(TdsFLLogMech)} must not contain null members.";
				throw new System.ArgumentNullException(errorMembers, errorMessage);
			}
			return true;
		}



		[ExcludeFromCodeCoverage]
		internal TdsFLLogMech(Option<TdsOperator> point, TdsKeyword logmech) : this(MemberValidation(logmech) ? point : default, logmech, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsFLLogMech(Option<TdsOperator> point, TdsKeyword logmech, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logmech) ? point : default, logmech) { }

		[ExcludeFromCodeCoverage]
		protected TdsFLLogMech(Option<TdsOperator> point, TdsKeyword logmech, int __filler)
			: base(point, 0)
		{

			this.Logmech = logmech;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLLogMech(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logmech)
			: base(ref locationInfo, point)
		{
			this.Logmech = logmech;
		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogMech(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogMech(Sequence<PlainAtom> text)
			: base(text)
		{

		}
		/// <summary>
		/// Builds an error node at a location by passing true for isError. NodeFactory uses it, and
		/// Logmech is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogMech(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}
		[ExcludeFromCodeCoverage]
		protected TdsFLLogMech(PlainAtom node)
			: base(node)
		{

		}
		
		
		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get => TdsConstants.FLLogMech; }

		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Logmech);
				default: break;
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount => 2;



		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLLogMech, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsFLLogMech, Builder>
		{
			protected sealed override TdsFLLogMech CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLLogMech(ref location);
			}


			protected sealed override TdsFLLogMech CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLLogMech(text);
			}


			public sealed override Builder CreateBuilder(TdsFLLogMech node)
			=> new Builder(node);
		}




		[ExcludeFromCodeCoverage]
		protected sealed override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Routes the base copy hook to the typed Copy, so both paths share one implementation.
			return Copy(point: point, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public new TdsFLLogMech Copy(
					bool? point = null,
#pragma warning disable IDE0060 // Unused parameters on internal only methods
					ICopyTrackerTokenSource trackerTokenSource = null)
#pragma warning restore IDE0060
		{
			// A null point keeps the current point, true forces Operator.Point, and false sets
			// Option.Empty. The keyword is always carried over unchanged.
			var copy = TdsEmit.Instance.CreateFLLogMech(point: point.HasValue ? (point.Value ? Operator.Point: Option.Empty) : this.Point, logmech: this.Logmech);
			TrackCopy(copy: copy, trackerTokenSource: trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected sealed override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through ctx.Apply, so a replacement can swap either one; the
			// result is a new node.
			return TdsEmit.Instance.CreateFLLogMech(point: ctx.Apply(this.Point), logmech: ctx.Apply(this.Logmech));
		}


		[Export(typeof(ISerializerDelegate))][ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TdsFLLogMech>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsFLLogMech node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.Logmech);
			}

			protected override TdsFLLogMech CreateObject(SerializerContext ctx)
			{
				// Reads in the order WriteChildren wrote: the point first, then the keyword.
				return new TdsFLLogMech(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
			}
		}







		[ExcludeFromCodeCoverage]
		new public class Builder: CompoundBuilder<TdsFLLogMech>
		{
			private bool? point = default;
			
			public Builder(TdsFLLogMech origin = null): base(origin)
			{
				if (origin != null)
				{
					// The builder records only whether a point exists. An origin with a point sets
					// true, and one without leaves null, which Copy later reads as keep the
					// origin's point.
					if (origin.Point.HasValue) { this.point = origin.Point.HasValue; }
				}
			}

			public sealed override int TypeId => TdsConstants.FLLogMech;
			public bool? Point 
			{
				get => this.point;
				set
				{
					this.point = value;
					SetModified();
				}
			}
			
			protected sealed override TdsFLLogMech BuildImpl()
			{
				// When there is an origin, building is a Copy that applies only the point setting
				// and keeps the origin's keyword.
				if(Origin != null)
					return Origin.Copy(point: point, trackerTokenSource: CopyTrackerToken);

				try
				{
					return TdsEmit.Instance.FLLogMech(point: this.point, comments: base.Comments);
				}
				catch(ArgumentNullException e)
				{
					// If TdsEmit reports a missing member with ArgumentNullException, the base
					// builder rewraps it as a missing-member error.
					throw base.GetMissingMemberException(e);
				}
			}
		}


		/// <summary>
		/// This key identifies this node type to the serialization framework through
		/// Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723738939143L;

	} // TdsFLLogMech

} // Miberia.T12Data.Script.Ast
