using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Ora.Sql.Ast
{
	public class OraUnPivotInClauseItem : OraCompound, ISqlPivotInItem
	{
		/// <summary>
		/// Required member: either a column name list or a single name. Null is rejected by
		/// MemberValidation and by the builder setter when there is no origin node.
		/// </summary>
		public readonly Choice<SqlColumnNameList, SqlName> Columns;
		/// <summary>
		/// Optional alias. An empty Option means the item has no "as" literal, and ContainsAs
		/// reports exactly that.
		/// </summary>
		public readonly Option<OraUnPivotInAsLiteral> AsLiteral;


        public bool ContainsAs()
        {
            return AsLiteral.HasValue;
        }

        #region Static fields

        /// <summary>
        /// The name of the node in the serialized form for this node type.
        /// </summary>
        public const string NodeName = "UnPivotInClauseItem";


		private static NodeFactory factory;

		private const long uniqueKey = 639276723780826491L;

		#endregion

		#region Constructors

		#region Long form constructors

		#region Long form constructor validation
		/// <summary>
		/// Throws ArgumentNullException naming the missing member, and otherwise returns true, so
		/// it can be called inside a constructor chain expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlColumnNameList, SqlName> columns)
		{
			string missingName =
				columns.Value == null ? "Columns" :
				null;
			if (missingName != null)
				throw new ArgumentNullException(missingName, "OraUnPivotInClauseItem must not contain null members.");

			return true;
		}

		#endregion

		/// <summary>
		/// <para>Long form constructor.</para>
		/// <para>
		/// Used by emitters and <i>CreateXxx</i> member of <see cref="OraEmit"/> class.
		/// </para>
		/// </summary>
		/// <param name="columns">
		/// A required parameter.
		/// </param>
		/// <param name="asLiteral">
		/// A required parameter.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraUnPivotInClauseItem(Choice<SqlColumnNameList, SqlName> columns, Option<OraUnPivotInAsLiteral> asLiteral) : this(MemberValidation(columns) ? columns : default, asLiteral, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraUnPivotInClauseItem(Choice<SqlColumnNameList, SqlName> columns, Option<OraUnPivotInAsLiteral> asLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columns) ? columns : default, asLiteral) { }

		[ExcludeFromCodeCoverage]
		protected OraUnPivotInClauseItem(Choice<SqlColumnNameList, SqlName> columns, Option<OraUnPivotInAsLiteral> asLiteral, int __filler) : base(0)
		{
			Columns = columns;
			AsLiteral = asLiteral;
		}

		/// <summary>
		/// <para>Long form constructor.</para>
		/// <para>
		/// Used by emitters and <i>CreateXxx</i> member of <see cref="OraEmit"/> class.
		/// </para>
		/// </summary>
		/// <param name="locationInfo">
		/// Parameter passed to the base class' constructor.
		/// </param>
		/// <param name="columns">
		/// A required parameter.
		/// </param>
		/// <param name="asLiteral">
		/// A required parameter.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraUnPivotInClauseItem(ref LocationInfo locationInfo, Choice<SqlColumnNameList, SqlName> columns, Option<OraUnPivotInAsLiteral> asLiteral) : base(ref locationInfo, false)
		{
			Columns = columns;
			AsLiteral = asLiteral;
		}

		#endregion

		/// <summary>
		/// <para>Constructor that flags the created node as an error node.</para>
		/// <para>
		/// Used by internal infrastructure like the parser and
		/// <see cref="Factory{TNode,TBuilder}.Error(LocationInfo)"/>
		/// methods of <see cref="OraUnPivotInClauseItem.Factory"/>.
		/// </para>
		/// </summary>
		/// <param name="locationInfo">
		/// Parameter passed to the base class' constructor.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraUnPivotInClauseItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// <para>Constructor that flags the created node as an error node.</para>
		/// <para>Used by GLR parser error recovery mechanism.</para>
		/// </summary>
		/// <param name="text">
		/// Sequence with raw text enclosing the error to recover from.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraUnPivotInClauseItem(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// <para>Constructor that flags the created node as an error node.</para>
		/// <para>
		/// Used by some language implementations as a classic
		/// parser error recovery mechanism.
		/// </para>
		/// <para>
		/// Parameter <paramref name="locationInfo"/> is a out parameter
		/// that is updated so that the error node spans from the current
		/// point until the end of the input. Since it's an out parameter,
		/// it should be passed it with a <c>ref</c> modifier, actually.
		/// </para>
		/// </summary>
		/// <param name="locationInfo">
		/// A <b>ref</b> parameter that is updated to anticipate
		/// the node's end to the end of the input stream.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraUnPivotInClauseItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// <para>Merging constructor.</para>
		/// <para>
		/// Used by internal infrastructure like the parser and
		/// <see cref="Factory{TNode,TBuilder}.MergingFactory(Sequence{PlainAtom})"/>
		/// for ambiguity resolution.
		/// </para>
		/// </summary>
		/// <param name="node">
		/// The canonical node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraUnPivotInClauseItem(PlainAtom node) : base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.UnPivotInClauseItem;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return Columns.Fill(ref slot);
			if (index == 1) return AsLiteral.Fill(ref slot);
			Debug.Fail("Index out of bounds");
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		#region Static members

        [ExcludeFromCodeCoverage]
        public static Factory<OraUnPivotInClauseItem, OraUnPivotInClauseItem.Builder> Factory
        {
            get
            {
                // This lazy init is not locked. Concurrent first calls may each create a
                // NodeFactory, and the last write wins.
                return factory ?? (factory = new NodeFactory());
            }
        }
		#endregion

		#region Transformation members

		/// <summary>
		/// Retrieves a copy of this node, replacing any of the member by its new
		/// values specified by the parameters. Use <c>default</c> for models
		/// in C#, or <c>Nothing</c> for models in VB.NET, to specify a no-replacement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraUnPivotInClauseItem Copy(Choice<SqlColumnNameList, SqlName> columns = default, Option<OraUnPivotInAsLiteral>? asLiteral = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Choice kind None means no replacement was given, so the current Columns is kept. A
            // null Option? means the same for AsLiteral, while passing an empty Option clears the
            // alias.
            var res = OraEmit.Instance.CreateUnPivotInClauseItem(
                columns.Kind == ChoiceKind.None ? Columns : columns,
                asLiteral.HasValue ? asLiteral.Value : AsLiteral);

			// The copy is registered with the tracker so it can be linked back to this node.
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateUnPivotInClauseItem(
				ctx.Apply(Columns),
				ctx.Apply(AsLiteral));
		}

		#endregion

		/// <summary>
		/// Instances of this class are the only supported way to
		/// create new nodes of type <see cref="OraUnPivotInClauseItem"/>.
		/// </summary>
		/// <see cref="OraUnPivotInClauseItem.Factory"/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraUnPivotInClauseItem, OraUnPivotInClauseItem.Builder>
		{
			protected override OraUnPivotInClauseItem CreateErrorNode(ref LocationInfo location)
			{
				return new OraUnPivotInClauseItem(ref location);
			}

			protected override OraUnPivotInClauseItem CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraUnPivotInClauseItem(text);
			}

			public override Builder CreateBuilder(OraUnPivotInClauseItem node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraUnPivotInClauseItem>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// Columns is written before AsLiteral. CreateObject reads them back in the same order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraUnPivotInClauseItem node, SerializerContext ctx)
			{
                node.Columns.Serialize(ctx);
				node.AsLiteral.Serialize(ctx);
			}

			protected override OraUnPivotInClauseItem CreateObject(SerializerContext ctx)
			{
				// The filler overload is used here because it assigns the read values without null
				// validation.
				return new OraUnPivotInClauseItem(
					Choice<SqlColumnNameList, SqlName>.Read(ctx),
                    Option<OraUnPivotInAsLiteral>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraUnPivotInClauseItem>
		{
            Choice<SqlColumnNameList, SqlName> columns;
			ChoiceBuilder<SqlColumnNameList, SqlName> columnsBuilder;
			
			Member<OraUnPivotInAsLiteral> asLiteral;

			/// <summary>
			/// Copying from an origin lets BuildImpl produce a Copy of that node instead of a fresh
			/// one. AsLiteral is only set when the origin has one, so the member stays empty
			/// otherwise.
			/// </summary>
			public Builder(OraUnPivotInClauseItem origin = default)
				:base(origin)
			{
				if (origin != null)
				{
					
					columns = origin.Columns;
					if (origin.AsLiteral.HasValue)
						asLiteral.Value = origin.AsLiteral.Value;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.UnPivotInClauseItem;
				}
			}

			public ChoiceBuilder<SqlColumnNameList, SqlName> ColumnsBuilder
            {
                // The choice builder is created lazily from the current columns value. Setting
                // Columns discards it, so a stale builder cannot override the new value.
                get { return columnsBuilder ?? (columnsBuilder = CreateChoiceBuilder(columns)); }
			}

            public Choice<SqlColumnNameList, SqlName> Columns
			{
				get
				{
					return columns;
				}

				set
                {
                    // When there is an origin, a null-valued choice is let through. That allows
                    // Copy to treat it as no replacement and keep the origin's Columns.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "Columns value can't be null.");
                    columns = value;
					SetModified();
					columnsBuilder = null;
				}
			}

			public OraUnPivotInAsLiteral AsLiteral
			{
				get
				{
					return asLiteral.Value;
				}

				set
				{
					asLiteral.SetValue(value, this);
				}
			}

			public TBuilder GetAsLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraUnPivotInAsLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref asLiteral);
			}

			public OraUnPivotInAsLiteral.Builder GetAsLiteralBuilder()
			{
				return GetAsLiteralBuilder(OraUnPivotInAsLiteral.Factory);
			}

			public void SetAsLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraUnPivotInAsLiteral
			{
				asLiteral.SetBuilder(builder, this);
			}

			public MemberProxy<OraUnPivotInAsLiteral> GetAsLiteralSlot()
			{
				return CreateMemberProxy<Builder, OraUnPivotInAsLiteral>(this, builder => ref builder.asLiteral);
			}

			protected override OraUnPivotInClauseItem BuildImpl()
			{
				if (Origin != null)
				{
					var node = Origin;
                    // A pending choice builder wins over the stored value. Its result is also
                    // cached back into columns.
                    Choice<SqlColumnNameList, SqlName> ___columns = columnsBuilder != null ? (columns = columnsBuilder.Build()) : columns;

                    // A builder on AsLiteral takes priority over its stored value. When both are
                    // null, Option.New yields a value that Copy treats as replacing the alias.
                    return node.Copy(
						___columns, Option.New(((IBuilder<OraUnPivotInAsLiteral>)asLiteral.Builder)?.Build() ?? asLiteral.Value),
						CopyTrackerToken);
				}

				try
				{
					var emit = OraEmit.Instance;

                    Choice<SqlColumnNameList, SqlName> ___columns = columnsBuilder != null ? (columns = columnsBuilder.Build()) : columns;

                    return emit.UnPivotInClauseItem(
							___columns, ((IBuilder<OraUnPivotInAsLiteral>)asLiteral.Builder)?.Build() ?? asLiteral.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
