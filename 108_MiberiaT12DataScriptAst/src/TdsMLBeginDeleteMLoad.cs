namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [Category("Multi Load", true, false)]
    [GrammarElement("BEGIN DELETE MLOAD", true, false)]
    public class TdsMLBeginDeleteMLoad : TdsStatWithPoint, IMLoadAst, ITdsScriptTopLevelStatement
    {
        #region Children
        /// <summary>
        /// BEGIN keyword part.
        /// </summary>
        public readonly TdsKeyword Begin;

        /// <summary>
        /// DELETE keyword part.
        /// </summary>
        public readonly TdsKeyword Delete;

        /// <summary>
        /// MLOAD keyword part.
        /// </summary>
        public readonly TdsKeyword Mload;

        /// <summary>
        /// TABLES keyword part.
        /// </summary>
        public readonly TdsKeyword Tables;

        /// <summary>
        /// Table name part.
        /// </summary>
        public readonly TdsTableName TableName;

        /// <summary>
        /// Alternative settings for this not neccesary table global origin.
        /// </summary>
        public readonly Option<TdsMLBeginOption> BeginOption;
        #endregion Children

        public const string NodeName = "MLBeginDeleteMLoad";

        /// <summary>
        /// ExcludeFromCodeCoverage attribute since it is just a assert.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword begin, TdsKeyword delete, TdsKeyword mload, TdsKeyword tables, TdsTableName tableName)
        {
            // Only the first null member found is reported, checked in declaration order, so a
            // call with several nulls names Begin before TableName.
            string exceptionParameterMessage =
                begin is null ? nameof(Begin) :
                delete is null ? nameof(Delete) :
                mload is null ? nameof(Mload) :
                tables is null ? nameof(Tables) :
                tableName is null ? nameof(TableName) : null;

            // A null result means all five required members are present; the optional point and
            // begin option are not checked here.
            if (exceptionParameterMessage is not null)
                throw new ArgumentNullException(exceptionParameterMessage, $"{nameof(TdsMLBeginDeleteMLoad)} must not contain null members.");

            // Returns true so the check can sit inside an expression or assert rather than a
            // statement.
            return true;
        }

        /// <summary>
        /// Identifies this node type in serialized data; changing it breaks reading of data already
        /// written with the old key.
        /// </summary>
        private const long uniqueKey = 639276723738984343L;

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLBeginDeleteMLoad"/> class.
        /// This constructor initializes the object using already instantiated slots, 
        /// usually created by the parser. It is not recomended to use this constructor 
        /// by hand. Use <see cref="TdsEmit.MLBeginDeleteMLoad"/> method instead.
        /// </summary>
        /// <param name="point">
        /// Optional point operator.
        /// </param>
        /// <param name="begin">
        /// Begin keyword.
        /// </param>
        /// <param name="delete">
        /// Delete keyword.
        /// </param>
        /// <param name="mload">
        /// Mload keyword.
        /// </param>
        /// <param name="tables">
        /// TABLES keyword.
        /// </param>
        /// <param name="tableName">
        /// The table name to load.
        /// </param>
        /// <param name="beginOption">
        /// Alternative MLoad initialization settings for this not neccesary table global origin.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal TdsMLBeginDeleteMLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword delete, TdsKeyword mload, TdsKeyword tables, TdsTableName tableName, Option<TdsMLBeginOption> beginOption) : this(MemberValidation(begin, delete, mload, tables, tableName) ? point : default, begin, delete, mload, tables, tableName, beginOption, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsMLBeginDeleteMLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword delete, TdsKeyword mload, TdsKeyword tables, TdsTableName tableName, Option<TdsMLBeginOption> beginOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(begin, delete, mload, tables, tableName) ? point : default, begin, delete, mload, tables, tableName, beginOption) { }

        [ExcludeFromCodeCoverage]
        protected TdsMLBeginDeleteMLoad(
                                                        Option<TdsOperator> point, 
                                                        TdsKeyword begin,
                                                        TdsKeyword delete,
                                                        TdsKeyword mload,
                                                        TdsKeyword tables,
                                                        TdsTableName tableName,
                                                        Option<TdsMLBeginOption> beginOption,
                                                        int __filler)
            : base(point, 0)
        {
            Begin = begin;
            Delete = delete;
            Mload = mload;
            Tables = tables;
            TableName = tableName;
            BeginOption = beginOption;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLBeginDeleteMLoad"/> class.
        /// This constructor initializes the object using already instantiated slots, 
        /// usually created by the parser. It is not recomended to use this constructor 
        /// by hand. Use <see cref="TdsEmit.MLBeginDeleteMLoad"/> method instead.
        /// </summary>
        /// <param name="locationInfo">The text location.</param>
		/// <param name="begin">
		/// Begin keyword.
		/// </param>
		/// <param name="delete">
		/// Delete keyword.
		/// </param>
		/// <param name="mload">
		/// Mload keyword.
		/// </param>
		/// <param name="tables">
		/// TABLES keyword.
		/// </param>
		/// <param name="tableName">
		/// The table name to load.
		/// </param>
		/// <param name="beginOption">
		/// Alternative MLoad initialization settings for this not neccesary table global origin.
		/// </param>
		[ExcludeFromCodeCoverage]
        protected TdsMLBeginDeleteMLoad(
                                                        ref LocationInfo locationInfo, 
                                                        Option<TdsOperator> point, 
                                                        TdsKeyword begin,
                                                        TdsKeyword delete,
                                                        TdsKeyword mload,
                                                        TdsKeyword tables,
                                                        TdsTableName tableName,
                                                        Option<TdsMLBeginOption> beginOption)
            : base(ref locationInfo, point)
        {
            Begin = begin;
            Delete = delete;
            Mload = mload;
            Tables = tables;
            TableName = tableName;
            BeginOption = beginOption;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLBeginDeleteMLoad"/> class.
        /// </summary>
        /// <param name="locationInfo">The text location.</param>
        [ExcludeFromCodeCoverage]
        protected TdsMLBeginDeleteMLoad(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="TdsMLBeginDeleteMLoad"/> containing a text tokens sequence. 
        /// </summary>
        /// <param name="text">Text tokens sequence</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLBeginDeleteMLoad(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLBeginDeleteMLoad"/> class.
        /// </summary>
        /// <param name="locationInfo">The text location.</param>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLBeginDeleteMLoad(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsMLBeginDeleteMLoad"/> class.
        /// This constructor initializes the instance with only one PlainAtom. It 
        /// is not recomended to use this constructor by hand. 
        /// </summary>
        /// <param name="node">
        /// Initial PlainAtom. Could not be null.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected TdsMLBeginDeleteMLoad(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLBeginDeleteMLoad;

        #region Visitor Support
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices mirror the serialization order and must stay in step with SlotCount;
            // index 0 is the optional point and 6 the optional begin option.
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Begin);
                case 2: return slot.Fill(Delete);
                case 3: return slot.Fill(Mload);
                case 4: return slot.Fill(Tables);
                case 5: return slot.Fill(TableName);
                case 6: return BeginOption.Fill(ref slot);
                // Any index outside 0..6 is rejected, so adding a child means updating this
                // switch, SlotCount and both serializer methods together.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        #endregion Visitor Support

        /// <summary>
        /// Counts every child slot, including the two optional ones, even when they hold no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// The node factory instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLBeginDeleteMLoad, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Created lazily on first access to Factory; two threads may each create one, but either
        /// works the same.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLBeginDeleteMLoad, Builder>
        {
            /// <summary>
            /// Error nodes built from a location are flagged as errors through the base
            /// constructor's true argument.
            /// </summary>
            protected override TdsMLBeginDeleteMLoad CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLBeginDeleteMLoad(ref location);
            }

            protected override TdsMLBeginDeleteMLoad CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLBeginDeleteMLoad(text);
            }

            public override Builder CreateBuilder(TdsMLBeginDeleteMLoad node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLBeginDeleteMLoad>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsMLBeginDeleteMLoad node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly;
                // reordering either side makes stored nodes deserialize into the wrong members.
                node.Point.Serialize(ctx);
                ctx.Write(node.Begin);
                ctx.Write(node.Delete);
                ctx.Write(node.Mload);
                ctx.Write(node.Tables);
                ctx.Write(node.TableName);
                node.BeginOption.Serialize(ctx);
            }

            protected override TdsMLBeginDeleteMLoad CreateObject(SerializerContext ctx)
            {
                // Reads follow the same sequence WriteChildren used: point option, four keywords,
                // table name, then begin option.
                var _point = Option<TdsOperator>.Read(ctx);
                var _begin = (TdsKeyword)ctx.Read();
                var _delete = (TdsKeyword)ctx.Read();
                var _mload = (TdsKeyword)ctx.Read();
                var _tables = (TdsKeyword)ctx.Read();
                var _tableName = (TdsTableName)ctx.Read();
                var _beginOption = Option<TdsMLBeginOption>.Read(ctx);

                // The trailing 0 only selects the constructor overload that takes no location, so
                // nodes read back from a stream carry no text location.
                return new TdsMLBeginDeleteMLoad(_point, _begin, _delete, _mload, _tables, _tableName, _beginOption, 0);
            }
        }

        /// <summary>
        /// Builder implementation for <see cref="TdsMLBeginDeleteMLoad"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLBeginDeleteMLoad>
        {
            bool? point;
            Member<TdsTableName> tableName;
            Member<TdsMLBeginOption> beginOption;

            #region Constructors
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class for modifying origin node.
            /// </summary>
            /// <param name="origin"></param>
            public Builder(TdsMLBeginDeleteMLoad origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The builder's point stays null unless the origin has a point, and null later
                    // means "keep the origin's value" in Copy.
                    if (origin.Point.HasValue)
                    {
                        // Assigns the true from HasValue, since this branch only runs when a point
                        // exists.
                        this.point = origin.Point.HasValue;
                    }
                    // The table name is always copied from the origin because it is a required
                    // member; the keywords are not held by the builder at all.
                    this.tableName.Value = origin.TableName;
                    // An absent begin option leaves the member unset, so building from an
                    // unchanged builder yields an empty option again.
                    if (origin.BeginOption.HasValue)
                    {
                        this.beginOption.Value = origin.BeginOption.Value;
                    }
                }
            }
            #endregion Constructors

            public override int TypeId => TdsConstants.MLBeginDeleteMLoad;

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; SetModified(); }
            }
			
			public TdsTableName TableName
			{
				get { return this.tableName.Value; }
				set 
				{ 
					// A required member, so null is rejected at assignment rather than surfacing
					// later at build time.
					this.tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableName)} value can't be null."), this); 
				}
			}

			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsTableName, TNode, TBuilder>(factory, ref this.tableName);
			}

			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName
			{
				this.tableName.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTableName> GetTableNameSlot()
			{
				return CreateMemberProxy(this,
					(Builder builder) => ref builder.tableName);
			}
			
			public TdsMLBeginOption BeginOption
			{
				get { return this.beginOption.Value; }
				set 
				{ 
					// Unlike TableName, null is accepted here because the begin option is
					// optional.
					this.beginOption.SetValue(value, this); 
				}
			}

			public TBuilder GetBeginOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsMLBeginOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsMLBeginOption, TNode, TBuilder>(factory, ref this.beginOption);
			}

			public void SetBeginOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLBeginOption
			{
				this.beginOption.SetBuilder(builder, this);
			}

			public MemberProxy<TdsMLBeginOption> GetBeginOptionSlot()
			{
				return CreateMemberProxy(this,
					(Builder builder) => ref builder.beginOption);
			}
			

            protected override TdsMLBeginDeleteMLoad BuildImpl()
            {
                // With an origin the keywords and location come from Copy, and only the three
                // editable members are replaced.
                if (Origin != null)
                {
                    // A nested begin-option builder takes precedence over a directly set value; if
                    // neither is set the option becomes empty.
                    return Origin.Copy(
                        point: this.point,
                        tableName: this.tableName.GetValue(),
                        beginOption: Option.New<TdsMLBeginOption>((beginOption.Builder as IBuilder<TdsMLBeginOption>)?.Build() ?? beginOption.Value),
                        trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin every required member must have been set; a missing one
                // surfaces as ArgumentNullException from the emitter.
                try
                {
                    return TdsEmit.Instance.MLBeginDeleteMLoad(
                        tableName: this.tableName.GetValue(),
                        point: this.point,
                        beginOption: (beginOption.Builder as IBuilder<TdsMLBeginOption>)?.Build() ?? beginOption.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Rewraps the null-argument failure so the caller sees which builder member
                    // was never supplied.
                    throw GetMissingMemberException(exception);
                }
            }
        }

        /// <summary>
        /// Lets base code change only the point while every other child is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) => Copy(point: point, trackerTokenSource: trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public TdsMLBeginDeleteMLoad Copy(bool? point = default, TdsTableName tableName = default, Option<TdsMLBeginOption>? beginOption = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // For point, null keeps the current operator, true adds a point operator and false
            // removes it; for example Copy(point: false) on a node with a point yields one
            // without.
            var result = TdsEmit.Instance.CreateMLBeginDeleteMLoad(
                point.HasValue ? (point.Value ? Operator.Point : Option<TdsOperator>.Empty) : Point,
                Begin,
                Delete,
                Mload,
                Tables,
                tableName ?? TableName,
                beginOption.HasValue ? beginOption.Value : BeginOption);
            // Records the copy against the source node so later tracking can relate the two.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional ones, passes through the replacer so
            // substitutions anywhere below this node are applied in one rebuild.
            return TdsEmit.Instance.CreateMLBeginDeleteMLoad(
                ctx.Apply(this.Point),
                ctx.Apply(this.Begin),
                ctx.Apply(this.Delete),
                ctx.Apply(this.Mload),
                ctx.Apply(this.Tables),
                ctx.Apply(this.TableName),
                ctx.Apply(this.BeginOption));
        }
    }
}
