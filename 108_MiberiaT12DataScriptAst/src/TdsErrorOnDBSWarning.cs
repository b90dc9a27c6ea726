/*
 * Models a BTEQ ERRORONDBSWARNING statement as a syntax node with an optional point operator, an
 * optional SET keyword, the required ERRORONDBSWARNING keyword, and an optional OnOrOff keyword
 * held by the base class. The internal constructors check only the required keyword before
 * chaining to the protected constructors that store it. GetSlot, the serializer and Copy handle
 * the four members in the same order. New nodes are emitted by TdsEmit through Copy, Replace or
 * the Builder, and the Builder records each optional member as a nullable flag.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	[Category("BTEQ", true, false)]
	[GrammarElement("ERRORONDBSWARNING", true, false)]
	public class TdsErrorOnDBSWarning : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, IAst, IVisitable<IAst>, ILocatable, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound
	{
		[Compound.After("Set")]
		public readonly TdsKeyword ErrorOnDBSWarning;
		public const string NodeName = "ErrorOnDBSWarning";
		private static TdsErrorOnDBSWarning.NodeFactory factory;
		private const long uniqueKey = 639276723738530987L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword errorOnDBSWarning)
		{
			var nullMember = 
				errorOnDBSWarning == null? NodeName :
                null;
			if(nullMember != null)
				throw new ArgumentNullException(nullMember, "TdsErrorOnDBSWarning must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsErrorOnDBSWarning(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOnDBSWarning, Option<TdsKeyword> onOrOff) : this(MemberValidation(errorOnDBSWarning) ? point : default, set, errorOnDBSWarning, onOrOff, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsErrorOnDBSWarning(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOnDBSWarning, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorOnDBSWarning) ? point : default, set, errorOnDBSWarning, onOrOff) { }

		[ExcludeFromCodeCoverage]
		protected TdsErrorOnDBSWarning(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOnDBSWarning, Option<TdsKeyword> onOrOff, int __filler)
			: base(point, set, onOrOff, 0)
		{
			this.ErrorOnDBSWarning = errorOnDBSWarning;
		}

		[ExcludeFromCodeCoverage]
		protected TdsErrorOnDBSWarning(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOnDBSWarning, Option<TdsKeyword> onOrOff)
			: base(ref locationInfo, point, set, onOrOff)
		{
			this.ErrorOnDBSWarning = errorOnDBSWarning;
		}

		[ExcludeFromCodeCoverage]
		protected TdsErrorOnDBSWarning(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsErrorOnDBSWarning(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsErrorOnDBSWarning(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsErrorOnDBSWarning(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.ErrorOnDBSWarning; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0:
				return Point.Fill(ref slot);
			case 1:
				return Set.Fill(ref slot);
			case 2:
				return slot.Fill((Atom)this.ErrorOnDBSWarning);
			case 3:
				return OnOrOff.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsErrorOnDBSWarning, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdsErrorOnDBSWarning.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(point, set, onOrOff, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(point, set, null, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(point, null, null, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TdsErrorOnDBSWarning Copy(
			bool? point = null, 
			bool? set = null, 
			bool? onOrOff = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdsEmit.Instance.CreateErrorOnDBSWarning(
				point.HasValue
					? point.Value == true ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty
					: this.Point,
				set.HasValue
					? set.Value == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty
					: this.Set,
				this.ErrorOnDBSWarning,
				onOrOff.HasValue
					? onOrOff.Value == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : (Option<TdsKeyword>)Option.Empty
					: this.OnOrOff);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each child, including the required keyword, through the context and emits a
			// new node from the results.
			var result = TdsEmit.Instance.CreateErrorOnDBSWarning(
				ctx.Apply(this.Point),
				ctx.Apply(this.Set),
				ctx.Apply(this.ErrorOnDBSWarning),
				ctx.Apply(this.OnOrOff));
			return result;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsErrorOnDBSWarning, Builder>
		{
			protected override TdsErrorOnDBSWarning CreateErrorNode(ref LocationInfo location)
			{
				return new TdsErrorOnDBSWarning(ref location);
			}

			protected override TdsErrorOnDBSWarning CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsErrorOnDBSWarning(text);
			}

			public override TdsErrorOnDBSWarning.Builder CreateBuilder(TdsErrorOnDBSWarning node)
			{
				return new TdsErrorOnDBSWarning.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsErrorOnDBSWarning>
		{
			public override long Key
			{
				get { return TdsErrorOnDBSWarning.uniqueKey; }
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsErrorOnDBSWarning node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.ErrorOnDBSWarning);
				node.OnOrOff.Serialize(ctx);
			}

			protected override TdsErrorOnDBSWarning CreateObject(SerializerContext ctx)
			{
				return new TdsErrorOnDBSWarning(
					Option<TdsOperator>.Read(ctx),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsErrorOnDBSWarning>
		{
			private bool? point;
			private bool? set;
			private bool? onOrOff;

			public Builder(TdsErrorOnDBSWarning origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if(origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					if(origin.OnOrOff.HasValue)
						this.onOrOff = origin.OnOrOff.HasValue;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.ErrorOnDBSWarning; }
			}

			public bool? Point
			{
				get 
				{
					return this.point;
				}
				set
				{
					this.point = value;
					this.SetModified();
				}
			}

			public bool? Set
			{
				get 
				{
					return this.set;
				}
				set
				{
					this.set = value;
					this.SetModified();
				}
			}

			public bool? OnOrOff
			{
				get 
				{
					return this.onOrOff;
				}
				set
				{
					this.onOrOff = value;
					this.SetModified();
				}
			}

			protected override TdsErrorOnDBSWarning BuildImpl()
			{
				// With an origin, the flags go straight to Copy together with the tracker token.
				if(this.Origin != null)
					return this.Origin.Copy(
						this.point, 
						this.set, 
						this.onOrOff, 
						this.CopyTrackerToken);
				try
				{
					// Without an origin, TdsEmit builds the node from the flags and comments
					// alone. Null-argument failures are turned into the base class's
					// missing-member exception.
					return TdsEmit.Instance.ErrorOnDBSWarning(
						this.point, 
						this.set, 
						this.onOrOff, 
						this.Comments);
				}
				catch(ArgumentNullException exception)
				{
					throw base.GetMissingMemberException(exception);
				}
			}
		}
	}
}
