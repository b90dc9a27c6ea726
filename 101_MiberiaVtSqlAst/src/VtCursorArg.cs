/*
 * Represents one cursor argument in the syntax tree as an optional name, an optional colon-assign
 * operator and a required value expression. The fields are readonly, so a changed node is made
 * through Copy or the nested Builder, and both create nodes through VtEmit.Instance. The nested
 * Serializer writes and reads the three children in a fixed order. Each instance constructor reads
 * InitToken so the static constructor, which pulls in VtLanguageServices.InitToken, runs before
 * any node is built. Tree walkers reach the children through GetSlot and SlotCount as slots 0 to
 * 2.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// VtCursorArg node class.
	/// </summary>
	public class VtCursorArg : SqlBaseForBody
	{
		// Children
		/// <summary>Name.</summary>
		public readonly Option<SqlName> Name;
		/// <summary>ColonAssign.</summary>
		public readonly Option<SqlOperator> ColonAssign;
		/// <summary>Value.</summary>
		public readonly SqlExpr Value;
		/// <summary>
		/// Name of the node type.
		/// </summary>
		public const string NodeName = "CursorArg";

		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		// must never be changed.
		private const long uniqueKey = 639276723730681983;

		static VtCursorArg()
		{
			InitToken = VtLanguageServices.InitToken;
		}

		[SuppressMessage("Microsoft.Usage", "CA1801")]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlExpr value)
		{
			// Only Value is checked, because Name and ColonAssign are Option values that may be
			// empty. The nested conditional yields the name of the first null member, or null when
			// all members pass.
			var exceptionArgument =
				 value == null ? "Value" :
			null;
			if (exceptionArgument != null)
			{
				throw new ArgumentNullException(exceptionArgument, "VtCursorArg must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so name is always passed on. The
		/// conditional lets validation run inside the this(...) initializer, before the fields are
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// Factory Constructor
		// Do not call this constructor.
		// Use the factory to instantiate this class.
		internal VtCursorArg([SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlName> name, [SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlOperator> colonAssign, SqlExpr value) : this(MemberValidation(value) ? name : default, colonAssign, value, 0) { }

		[ExcludeFromCodeCoverage]
		internal VtCursorArg([SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlName> name, [SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlOperator> colonAssign, SqlExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? name : default, colonAssign, value) { }

		/// <summary>
		/// The trailing int only gives this constructor a different signature from the validating
		/// one. It skips MemberValidation, and the Serializer calls it with 0, so deserialized
		/// nodes are not null-checked here.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArg(
			[SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlName> name,
			[SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlOperator> colonAssign,
			SqlExpr value, int __filler)
			: base(0)
		{
			// Reading the static field forces the static constructor to run first.
			_ = InitToken; // Hack: Reference InitToken to force initialization
			this.Name = name;
			this.ColonAssign = colonAssign;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		// Factory constructor.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArg(
			ref LocationInfo locationInfo,
			[SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlName> name,
			[SuppressMessage("Microsoft.Usage", "CA1801")] Option<SqlOperator> colonAssign,
			SqlExpr value)
			: base(ref locationInfo)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
			this.Name = name;
			this.ColonAssign = colonAssign;
			this.Value = value;
		}

		/// <summary>
		/// This constructor and the ones below keep location, raw text or a single atom but leave
		/// all three children unset. NodeFactory uses the location and text forms to build error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// Factory constructor
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArg(
			ref LocationInfo locationInfo,
		   bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		// Serialization Constructor
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected internal VtCursorArg(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		// Error Constructor.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected internal VtCursorArg(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		// Factory Keyword Constructor.
		// Do not call this constructor.
		// Use the factory to instantiate this class.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArg(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return VtConstants.CursorArg;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order follows the field order and the serializer order: 0 is Name, 1 is
			// ColonAssign and 2 is Value. Any other index, such as 3, throws ArgumentException.
			switch (index)
			{
				case 0: return Name.Fill(ref slot);
				case 1: return ColonAssign.Fill(ref slot);
				case 2: return slot.Fill(Value);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<VtCursorArg, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtCursorArg, Builder>
		{
			protected override VtCursorArg CreateErrorNode(
				ref LocationInfo location)
			{
				return new VtCursorArg(ref location);
			}

			protected override VtCursorArg CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtCursorArg(text);
			}

			public override Builder CreateBuilder(VtCursorArg node)
			{
				return new Builder(node);
			}
		}
		// -- copy functionality ---------------------
		[ExcludeFromCodeCoverage]
		public VtCursorArg Copy(
			Option<SqlName>? name = null,
			bool? colonAssign = null,
			SqlExpr value = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// colonAssign has three states: null keeps the current ColonAssign, true sets the
			// AnsiSql ColonAssign operator and false clears it to Option.Empty. For a node that
			// has the operator, Copy(colonAssign: false) keeps the name and value and drops only
			// the operator. A null name or value keeps the existing child.
			var copy = VtEmit.Instance.CreateCursorArg(name ?? Name, colonAssign != null ? colonAssign.Value ? (Option<SqlOperator>)(Miberia.AnsiSql.AST.Operator.ColonAssign) : Option.Empty : ColonAssign, value ?? Value);
			// Registers the copy against this node, using the optional tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node after the replacer context has been applied to each child.
			return VtEmit.Instance.CreateCursorArg(ctx.Apply(Name), ctx.Apply(ColonAssign), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return VtLanguageServices.Instance; }
		}


		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtCursorArg>
		{
			// must never be changed.
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(VtCursorArg node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject. If the two differ,
				// every later value in the stream is read into the wrong place.
				node.Name.Serialize(ctx);
				node.ColonAssign.Serialize(ctx);
				ctx.Write(node.Value);
			}

			protected override VtCursorArg CreateObject(SerializerContext ctx)
			{
				return new VtCursorArg(
					Option<SqlName>.Read(ctx),
					Option<SqlOperator>.Read(ctx),
					(SqlExpr)ctx.Read(),
					0
				);

			}
		}


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtCursorArg>
		{
			private Member<SqlName> name;
			private bool? colonAssign;
			private Member<SqlExpr> value;

			public Builder(VtCursorArg origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Name.HasValue)
					{
						name.Value = origin.Name.Value;
					}
					if (origin.ColonAssign.HasValue)
					{
						// HasValue is already true at this point, so colonAssign becomes true.
						// When the origin has no operator, colonAssign stays null, and Copy treats
						// null as "keep as is" rather than "remove".
						this.colonAssign = origin.ColonAssign.HasValue;
					}
					value.Value = origin.Value;
				}
			}

			public override int TypeId
			{
				get { return VtConstants.CursorArg; }
			}

			public SqlName Name
			{
				get
				{
					return name.Value;
				}
				set
				{
					name.SetValue(value, this);
				}
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : SqlName
			{
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, b => ref b.name);
			}
			public bool? ColonAssign
			{
				get
				{
					return this.colonAssign;
				}
				set
				{
					this.colonAssign = value;
					this.SetModified();
				}
			}
			public SqlExpr Value
			{
				get
				{
					return value.Value;
				}
				set
				{
					// Null is rejected as soon as it is assigned, because Value is the only
					// required child.
					this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : SqlExpr
			{
				return GetBuilder(factory, ref value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				value.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetValueSlot()
			{
				return CreateMemberProxy(this, b => ref b.value);
			}
			protected override VtCursorArg BuildImpl()
			{
				// With an origin, the members go to Copy. A name builder that was requested takes
				// precedence over a name set directly, and a null colonAssign leaves the origin's
				// operator unchanged.
				if (Origin != null)
				{
					return Origin.Copy(
							name: Option.New(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value),
							colonAssign: colonAssign,
							value: this.value.GetValue(),
							trackerTokenSource: CopyTrackerToken
						);
				}
				// Without an origin, the emitter builds a new node. An ArgumentNullException from
				// a missing required member, such as a Value that was never set, is turned into
				// the base builder's missing-member exception.
				try
				{
					return VtEmit.Instance.CursorArg(
						value: this.value.GetValue(),
						name: ((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value,
						colonAssign: colonAssign,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
