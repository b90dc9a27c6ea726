/*
 * Represents an importing option as an immutable syntax node with two children: the TIMEDELIM
 * keyword and a value expression. Internal constructors reject null children before storing them.
 * The serializer writes both children and reads them back in the same order, rebuilding the node
 * through the unchecked filler constructor. Copy and Replace produce new nodes through Db2Emit,
 * and the nested Builder edits only the value, reusing the origin's keyword when there is one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class Db2TimeDelimOption : Db2ImportingOption
	{
		/// <summary>
		/// Readonly member that represents the first child's
		/// terminal symbol access.
		/// </summary>
		public readonly Db2Keyword TIMEDELIM;
		/// <summary>
		/// Readonly member that represents the second child's
		/// nonterminal symbol access.
		/// </summary>
		public readonly SqlExpr Value;
		/// <summary>
		/// Name of this Db2Ast element.
		/// </summary>
		public const string NodeName = "TimeDelimOption";

		#region Constructors
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards
		/// tIMEDELIM unchanged; it is there so the checks run before the chained constructor stores
		/// anything.
		/// </summary>
		internal Db2TimeDelimOption(Db2Keyword tIMEDELIM, SqlExpr value)
			: this(!MemberValidation(tIMEDELIM, value) ? null : tIMEDELIM,/*Valid*/ 	value, 0)
		{
		}

		/// <summary>
		/// TIMEDELIM is checked before Value, so when both are null the exception names TIMEDELIM.
		/// </summary>
		private static bool MemberValidation(Db2Keyword tIMEDELIM, SqlExpr value)
		{
			string paramName = null;

			if (tIMEDELIM == null)
				paramName = "TIMEDELIM";
			else
				if (value == null)
				paramName = "Value";

			if (paramName != null)
				throw new ArgumentNullException(paramName, "Db2TimeDelimOption must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores both children without null checks; Serializer.CreateObject and subclasses reach
		/// it directly.
		/// </summary>
		protected Db2TimeDelimOption(Db2Keyword tIMEDELIM, SqlExpr value, int __filler): base(0)
		{
			this.TIMEDELIM = tIMEDELIM;
			this.Value = value;
		}

		internal Db2TimeDelimOption(Db2Keyword tIMEDELIM, SqlExpr value, ref LocationInfo locationInfo)
			: this(ref locationInfo, !MemberValidation(tIMEDELIM, value) ? null : tIMEDELIM,/*Valid*/ 	value)
		{
		}

		/// <summary>
		/// Passes false as the error flag, which marks a normal node that also carries a source
		/// location.
		/// </summary>
		protected Db2TimeDelimOption(ref LocationInfo locationInfo, Db2Keyword tIMEDELIM, SqlExpr value): base(ref locationInfo, false)
		{
			this.TIMEDELIM = tIMEDELIM;
			this.Value = value;
		}

		/// <summary>
		/// Special constructor for errors: only contain location information.
		/// </summary>
		/// <param name="locationInfo">Token or text location.</param>
		protected Db2TimeDelimOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		protected internal Db2TimeDelimOption(Sequence<PlainAtom> text): base(text)
		{
		}

		/// <summary>
		/// Passes true as the error flag; NodeFactory.CreateErrorNode uses it to build
		/// location-only error nodes.
		/// </summary>
		protected internal Db2TimeDelimOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		protected Db2TimeDelimOption(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#region Properties and methods
		protected override int AstType
		{
			get
			{
				return Db2Constants.TimeDelimOption;
			}
		}

		/// <summary>
		/// Slot 0 is the keyword and slot 1 is the value. SlotCount must stay 2 to match, and any
		/// other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.TIMEDELIM);
				case 1:
					return slot.Fill(this.Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TimeDelimOption, Db2TimeDelimOption.Builder>
		{
			protected override Db2TimeDelimOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TimeDelimOption(ref location);
			}

			protected override Db2TimeDelimOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TimeDelimOption(text);
			}

			public override Db2TimeDelimOption.Builder CreateBuilder(Db2TimeDelimOption node)
			{
				return new Db2TimeDelimOption.Builder(node);
			}
		}

		/// <summary>
		/// Creates the NodeFactory on first access and returns the same instance after that.
		/// </summary>
		public static Factory<Db2TimeDelimOption, Db2TimeDelimOption.Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		private static NodeFactory factory;
		/// <summary>
		/// Serializer reports this constant as its Key, which pairs serialized data with this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723740491595L;

		/// <summary>
		/// The keyword is always carried over from this node, and a null value keeps the current
		/// one. For example, Copy() yields a new node with the same children, linked to this one by
		/// TrackCopy.
		/// </summary>
		public Db2TimeDelimOption Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2TimeDelimOption newNode = Db2Emit.Instance.CreateTimeDelimOption(this.TIMEDELIM, value ?? this.Value);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
				// Unlike Copy, the keyword also passes through ctx.Apply, so replacements can
				// reach it too.
				return Db2Emit.Instance.CreateTimeDelimOption(ctx.Apply(this.TIMEDELIM), ctx.Apply(this.Value));
		}

		#endregion

		#region External fields

        [ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2TimeDelimOption>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match CreateObject: the keyword first, then the value.
			/// </summary>
			protected override void WriteChildren(Db2TimeDelimOption node, SerializerContext ctx)
			{
				ctx.Write(node.TIMEDELIM);
				ctx.Write(node.Value);
			}

			protected override Db2TimeDelimOption CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so deserialized children skip the null
				// checks.
				return new Db2TimeDelimOption((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

        [ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2TimeDelimOption>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> value;

			/// <summary>
			/// Seeds only the value from origin; the keyword is not stored in the builder.
			/// </summary>
			public Builder(Db2TimeDelimOption origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.TimeDelimOption;
				}
			}

			#region Property Value

			public SqlExpr Value
			{
				get
				{
					return this.value.Value;
				}
				set
				{
					// Null is rejected because the node requires a value expression.
					this.value.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Value value can't be null."), this);
				}
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return base.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
			}


			public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				this.value.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlExpr>) builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetValueSlot()
			{
				// The ref-returning lambda lets the proxy read and write the member stored in this
				// builder rather than a copy of it.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2TimeDelimOption.Builder, SqlExpr>(this, builder => ref builder.value);
			}

			#endregion

			/// <summary>
			/// With an origin, Copy reuses the origin's TIMEDELIM keyword. Without one, Db2Emit
			/// receives only the value and the comments, and any ArgumentNullException it throws is
			/// turned into the builder's missing-member exception.
			/// </summary>
			protected override Db2TimeDelimOption BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(value.GetValue(), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return Db2Emit.Instance.TimeDelimOption
						(
 value: value.GetValue(), 
							comments: this.Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion

	}
}
