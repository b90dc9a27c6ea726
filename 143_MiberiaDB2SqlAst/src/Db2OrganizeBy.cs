/*
 * Represents a DB2 ORGANIZE BY table option as an immutable syntax node with three children: the
 * ORGANIZE keyword, the BY keyword and a Db2OrganizeByValue. Because it implements the
 * create-table option, property and DDL option interfaces, it can sit wherever those are accepted.
 * The internal constructors null-check the children before delegating to protected constructors
 * that only store them, and the serializer uses a storing constructor directly. Slot order,
 * serializer write order and read order must stay aligned. The builder manages only Value, which
 * it can hold either as a finished node or as a nested builder, and builds by copying an origin or
 * by calling Db2Emit.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using SS = SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2OrganizeBy : SqlCompound, IDb2Ast, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
	{
		#region Members

		public const string NodeName = "OrganizeBy";

		/// <summary>
		/// The children are readonly and set only by the two member-storing constructors;
		/// error-node and text constructors leave them null.
		/// </summary>
		public readonly Db2Keyword ORGANIZE;

		public readonly SqlKeyword By;

		public readonly Db2OrganizeByValue Value;

		/// <summary>
		/// Holding Db2LanguageServices.InitToken in a static field ties this class's static
		/// initialization to the language services' initialization.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		#endregion

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal Db2OrganizeBy(Db2Keyword oRGANIZE, SqlKeyword by, Db2OrganizeByValue value) : this (MemberValidation(oRGANIZE, by, value)? oRGANIZE: null, by, value, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword oRGANIZE, SqlKeyword by, Db2OrganizeByValue value)
		{
			// Only the first null child is reported; with by and value both null, the exception
			// names "By".
			string badParam = 
				oRGANIZE == null ? "ORGANIZE" :
				by == null ? "By" :
				value == null ? "Value" :
                null;
			if (badParam != null)
			{
				throw new ArgumentNullException(badParam, "Db2OrganizeBy must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2OrganizeBy(Db2Keyword oRGANIZE, SqlKeyword by, Db2OrganizeByValue value, Int32 __filler) : base(0) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
			this.ORGANIZE = oRGANIZE;
			this.By = by;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal Db2OrganizeBy(Db2Keyword oRGANIZE, SqlKeyword by, Db2OrganizeByValue value, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(oRGANIZE, by, value)? oRGANIZE: null, by, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2OrganizeBy(ref LocationInfo locationInfo, Db2Keyword oRGANIZE, SqlKeyword by, Db2OrganizeByValue value) : base(ref locationInfo, false) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
			this.ORGANIZE = oRGANIZE;
			this.By = by;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected Db2OrganizeBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2OrganizeBy(Sequence<PlainAtom> text) : base(text) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2OrganizeBy(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}

		[ExcludeFromCodeCoverage]
		protected Db2OrganizeBy(PlainAtom node): base(node)
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}
		#endregion

		#region Properties

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{	
				return Db2Constants.OrganizeBy;
			}
		}

		/// <summary>
		/// Indexes 0, 1 and 2 return ORGANIZE, By and Value, matching SlotCount of 3; any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: 
				{
					return slot.Fill(ORGANIZE);
				}
				case 1: 
				{
					return slot.Fill(By);
				}
				case 2: 
				{
					return slot.Fill(Value);
				}
				default:
				{
					throw new ArgumentException("Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2OrganizeBy, Db2OrganizeBy.Builder>
		{
			protected override Db2OrganizeBy CreateErrorNode(ref LocationInfo location) 
			{
				return new Db2OrganizeBy(ref location);
			}

			protected override Db2OrganizeBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2OrganizeBy(text);
			}

			public override Db2OrganizeBy.Builder CreateBuilder(Db2OrganizeBy node)
			{
				return new Db2OrganizeBy.Builder(node);
			}
		}

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2OrganizeBy, Db2OrganizeBy.Builder> Factory 
		{
			get
			{
				// The factory is created on first access and reused afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		#endregion

		#region Methods

		[ExcludeFromCodeCoverage]
		public Db2OrganizeBy Copy(Db2OrganizeByValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = Db2Emit.Instance.CreateOrganizeBy(ORGANIZE, By, value ?? this.Value);
			TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// A new node is assembled from the context's result for each child in slot order.
			return Db2Emit.Instance.CreateOrganizeBy(ctx.Apply(this.ORGANIZE), ctx.Apply(this.By), ctx.Apply(this.Value));
		}
		#endregion

		#region Semantics

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2OrganizeBy>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(Db2OrganizeBy node, SerializerContext ctx)
			{
				ctx.Write(node.ORGANIZE);
				ctx.Write(node.By);
				ctx.Write(node.Value);
			}

			protected override Db2OrganizeBy CreateObject(SerializerContext ctx)
			{
				// Arguments evaluate left to right, so the reads return children in the order
				// WriteChildren wrote them; the trailing 0 skips validation.
				return new Db2OrganizeBy((Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), (Db2OrganizeByValue)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723740160949L;
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2OrganizeBy>
		{
			public Builder(Db2OrganizeBy origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The origin's Value is assigned straight to the member's stored value rather
					// than through SetValue, which the public setter uses.
					value.Value = origin.Value;
				}
			}

			#region TypeId

			public override int TypeId
			{
				get
				{
					return Db2Constants.OrganizeBy;
				}
			}
			#endregion

			#region Members

			/// <summary>
			/// The member holds either a node or a nested builder for Value; it is passed by
			/// reference to GetBuilder and the slot proxy so they work on this field itself.
			/// </summary>
			private BaseBuilder.Member<Db2OrganizeByValue> value;
			public Db2OrganizeByValue Value
			{
				get
				{
					return this.value.Value;
				}
				set
				{
					// Null is always rejected here, even when the builder has an origin.
					this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a builder for Value created through the given factory, with GetBuilder
			/// working on the member field by reference.
			/// </summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2OrganizeByValue
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.value);
			}

			/// <summary>
			/// Stores a nested builder in place of a finished Value node.
			/// </summary>
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2OrganizeByValue
			{
				this.value.SetBuilder(builder, this);
			}

			/// <summary>
			/// The static ref-returning lambda lets the proxy read and write the builder's value
			/// field in place.
			/// </summary>
			public MemberProxy<Db2OrganizeByValue> GetValueSlot()
			{
				return CreateMemberProxy<Db2OrganizeBy.Builder, Db2OrganizeByValue>(this, static x => ref x.value);
			}
			#endregion

			#region InternalBuild

			protected override Db2OrganizeBy BuildImpl()
			{
				// With an origin the result is a copy carrying value.GetValue(); otherwise Db2Emit
				// builds a fresh node from that value and the builder's comments, and any
				// ArgumentNullException is rethrown as the exception GetMissingMemberException
				// returns.
				if (Origin != null)
				{
					return Origin.Copy(value: value.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return Db2Emit.Instance.OrganizeBy(this.value.GetValue(), this.Comments);
					}
					catch (ArgumentNullException argEx)
					{
						throw GetMissingMemberException(argEx);
					}
				}
			}
			#endregion
		}
		#endregion
	}
}
