#pragma warning disable 1591

namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.Assessment.AssessmentMode.Attributes;

	/// <summary>
	/// Suppress statement of a BTEQ script.
	/// </summary>
	[Category("BTEQ", true, false)]
	[GrammarElement("SUPPRESS", true, false)]
	public class TdsSuppress : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
	{
		/// <summary>
		/// Suppress.
		/// </summary>
		[After("Set")]
		public TdsKeyword Suppress;
		/// <summary>
		/// Parameters.
		/// </summary>
		[Last]
		public Option<TdsSuppressParameters> Parameters;
		/// <summary>
		/// Name of the node
		/// </summary>
		public new const string NodeName = "Suppress";

		#region Factory
		/// <summary>
		/// Represent the validation to perform.
		/// </summary>
		/// <param name="suppress"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword suppress)
		{
			// Only Suppress is checked, because the other members are Options that may be empty.
			string errorParameter = suppress == null ? "Suppress" : null;
			if (errorParameter != null)
				throw new ArgumentNullException(errorParameter, "TdsSuppress must not contain null members.");
			return true;
		}

		/// <summary>
		/// This type represents a node factory.
		/// This type is a singleton.
		/// </summary>
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsSuppress, Builder>
		{
			protected override TdsSuppress CreateErrorNode(ref LocationInfo location)
			{
				return new TdsSuppress(ref location);
			}

			protected override TdsSuppress CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsSuppress(text);
			}

			public override Builder CreateBuilder(TdsSuppress node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The unique factory that represents the type of this node.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Gets the unique factory that represents the type of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdsSuppress, Builder> Factory
		{
			get
			{
				// The factory is created lazily on first access. Two threads racing here may each
				// build one, and only the last assignment is kept.
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Initializes a new instance of type TdsSuppress.
		/// Direct serialization constructor. For internal use only.
		/// </summary>
		/// <param name="text"></param>
		[ExcludeFromCodeCoverage]
		protected internal TdsSuppress(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Initializes a new instance of type TdsSuppress as error.
		/// </summary>
		/// <param name="locationInfo">Location information for the error node.</param>
		[ExcludeFromCodeCoverage]
		protected internal TdsSuppress(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Initializes a new instance of type TdsSuppress with location information.
		/// </summary>
		/// <param name="locationInfo">Location information for the node.</param>
		/// <param name="isError">Whether the node is an error node.</param>
		[ExcludeFromCodeCoverage]
		protected TdsSuppress(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Initialize a new type TdsSuppress.
		/// </summary>
		/// <param name="node">Atom that forms the node.</param>
		[ExcludeFromCodeCoverage]
		protected TdsSuppress(Zenletia.Common.AST.PlainAtom node) : base(node) { }

		/// <summary>
		/// Initializes a new instance of type TdsSuppress.
		/// Low level constructor. For internal use only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsSuppress(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword suppress, Option<TdsKeyword> onOrOff, Option<TdsSuppressParameters> parameters) : this(MemberValidation(suppress) ? point : default, @set, suppress, onOrOff, parameters, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsSuppress(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword suppress, Option<TdsKeyword> onOrOff, Option<TdsSuppressParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(suppress) ? point : default, @set, suppress, onOrOff, parameters) { }

		[ExcludeFromCodeCoverage]
		protected TdsSuppress(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword suppress, Option<TdsKeyword> onOrOff, Option<TdsSuppressParameters> parameters, int __filler) : base(point, @set, onOrOff, 0)
		{
			Suppress = suppress;
			Parameters = parameters;
		}

		/// <summary>
		/// Initialize a new instance of type TdsSuppress.
		/// Medium level constructor. For internal use only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsSuppress(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword suppress, Option<TdsKeyword> onOrOff, Option<TdsSuppressParameters> parameters) : base(ref locationInfo, point, @set, onOrOff)
		{
			Suppress = suppress;
			Parameters = parameters;
		}

		#endregion //Constructors

		#region Navigation

		/// <summary>
		/// Gets the type id of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.Suppress; } }

		/// <summary>
		/// Gets the slot of a member of this instance.
		/// </summary>
		/// <param name="index">Member index</param>
		/// <param name="slot">Memory space to fill with the slot.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order Point, Set, Suppress, OnOrOff, Parameters must match SlotCount and
			// the order used by the serializer and Replace. Reordering one without the others
			// mixes up the children.
			switch (index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return Set.Fill(ref slot);
				// Suppress is a required member, so it fills the slot directly instead of going
				// through an Option.
				case 2: return slot.Fill(Suppress);
				case 3: return OnOrOff.Fill(ref slot);
				case 4: return Parameters.Fill(ref slot);
				// Only indexes 0 through 4 are valid, matching SlotCount of 5.
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Gets the count of child nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		#endregion //Navigation

		#region Copy

		/// <summary>
		/// Creates a new node that is a copy of this node but with the provided marks.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="set"></param>
		/// <param name="onOrOff"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			// Members not covered by the base-class copy, here Parameters, pass null so they are
			// kept from this node.
			return Copy(point, set, onOrOff, null, trackerTokenSource);
		}

		/// <summary>
		/// Creates a new node that is a copy of this node but with the provided marks.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="set"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? @set, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, @set, null, null, trackerTokenSource);
		}

		/// <summary>
		/// Creates a new node that is a copy of this node but with the provided marks.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, null, null, null, trackerTokenSource);
		}

		/// <summary>
		/// Creates a new node that is a copy of this node but with the provided marks.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="set"></param>
		/// <param name="onOrOff"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		public TdsSuppress Copy(bool? point = default, bool? @set = default, bool? onOrOff = default, Option<TdsSuppressParameters>? parameters = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each mark picks its token independently: null keeps this node's current value, true
			// inserts the fixed keyword or operator and false drops it. The Suppress keyword is
			// always carried over unchanged.
			var result = TdsEmit.Instance.CreateSuppress(
				point.HasValue ? (point.Value ? (Option<TdsOperator>)Operator.Point : Option<TdsOperator>.Empty) : Point,
				@set.HasValue ? (@set.Value ? (Option<TdsKeyword>)Keyword.Set : Option<TdsKeyword>.Empty) : Set,
				Suppress,
				onOrOff.HasValue ? (onOrOff.Value ? (Option<TdsKeyword>)Keyword.OnOrOff : Option<TdsKeyword>.Empty) : OnOrOff,
				parameters.HasValue ? parameters.Value : Parameters);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion //Copy

		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, so any replaced child is reflected in
			// the new node, built in slot order.
			return TdsEmit.Instance.CreateSuppress(
				ctx.Apply(this.Point),
				ctx.Apply(this.Set),
				ctx.Apply(this.Suppress),
				ctx.Apply(this.OnOrOff),
				ctx.Apply(this.Parameters)
);
		}
		#endregion //Replace

		#region Serializer
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "MEF components are instantiated by the framework.")]
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsSuppress>
		{
			/// <summary>
			/// This key identifies the node type in serialized data, so changing it leaves earlier
			/// serialized trees unreadable as this type.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdsSuppress node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order must mirror the read order in CreateObject exactly, since the
				// stream carries no member names.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Suppress);
				node.OnOrOff.Serialize(ctx);
				node.Parameters.Serialize(ctx);
			}
			protected override TdsSuppress CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The trailing 0 selects the low-level constructor, which assigns the members
				// without validation.
				return new TdsSuppress(
								Option<TdsOperator>.Read(ctx),
								Option<TdsKeyword>.Read(ctx),
				(TdsKeyword)ctx.Read(),
								Option<TdsKeyword>.Read(ctx),
								Option<TdsSuppressParameters>.Read(ctx), 0);
			}
		}
		/// <summary>Unique id for the node type.</summary>
		const long uniqueKey = 639276723738801875L;
		#endregion //Serializer

		#region Builder

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This builder class is instantiated in the Replacer.")]
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsSuppress>
		{
			public Builder(TdsSuppress origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The marks are only assigned when the origin has the token, so an origin
					// without it leaves the mark null rather than false. Copy then keeps the
					// origin's empty value either way.
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;

					if (origin.Set.HasValue)
						this.set = origin.Set.HasValue;

					if (origin.OnOrOff.HasValue)
						this.onOrOff = origin.OnOrOff.HasValue;
					if (origin.Parameters.HasValue)
						parameters.Value = origin.Parameters.Value;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.Suppress; }
			}

			private bool? point;
			public bool? Point
			{
				get { return point; }
				set { point = value; SetModified(); }
			}

			private bool? set;
			public bool? Set
			{
				get { return set; }
				set { set = value; SetModified(); }
			}

			private bool? onOrOff;
			public bool? OnOrOff
			{
				get { return onOrOff; }
				set { onOrOff = value; SetModified(); }
			}

			private Member<TdsSuppressParameters> parameters;
			public TdsSuppressParameters Parameters
			{
				get { return parameters.Value; }
				set { parameters.SetValue(value, this); }
			}

			public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Ast.TdsSuppressParameters
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out a child builder bound to the parameters member, so edits made through
				// it are picked up when BuildImpl runs.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsSuppressParameters, TNode, TBuilder>(factory, ref parameters);
			}

			public TdsSuppressParameters.Builder GetParametersBuilder()
			{
				return GetParametersBuilder(TdsSuppressParameters.Factory);
			}

			public void SetParametersBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Ast.TdsSuppressParameters
			{
				parameters.SetBuilder(builder, this);
			}

			public MemberProxy<TdsSuppressParameters> GetParametersSlot()
			{
				return CreateMemberProxy(this, member => ref member.parameters);
			}

			protected override TdsSuppress BuildImpl()
			{
				// With an origin the node is rebuilt through Copy, so unset marks stay null and
				// keep the origin's tokens. Parameters is always wrapped in an Option here, so an
				// unset member replaces the origin's parameters with whatever the member holds.
				if (Origin != null)
					return Origin.Copy(point, set, onOrOff, Option.New<TdsSuppressParameters>(parameters.Builder?.Build() ?? parameters.Value), CopyTrackerToken);
				try
				{
					// Without an origin the emitter builds a fresh node. A missing required member
					// surfaces as ArgumentNullException and is rethrown as a missing-member error.
					return TdsEmit.Instance.Suppress(point, set, onOrOff, parameters.Builder?.Build() ?? parameters.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion //Builder
	}

}
