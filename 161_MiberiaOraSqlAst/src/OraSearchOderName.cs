namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Xml.Serialization;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// OraSearchOderName.
    /// </summary>
    public class OraSearchOderName : SqlSearchOderName
    {
        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = @"SearchOderName";

        #region Internal

        /// <summary>
        /// The field is read in every constructor so the static constructor runs, and with it the
        /// language services initialization, before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;

        static OraSearchOderName()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #endregion Internal

        #region Members

        /// <summary>
        /// Direc.
        /// </summary>
        public readonly Option<SqlDirectionKeyword> Direc;

        /// <summary>
        /// NullsFirstLast.
        /// </summary>
        public readonly Option<SqlNullsFirstLast> NullsFirstLast;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="columnName">ColumnName</param>
        /// <param name="direc">Direc</param>
        /// <param name="nullsFirstLast">NullsFirstLast</param>
        internal OraSearchOderName(
            SqlName columnName,
            Option<SqlDirectionKeyword> direc,
            Option<SqlNullsFirstLast> nullsFirstLast
        )
            : this(
                MemberValidation(columnName) ? columnName : default,
                direc,
                nullsFirstLast,
                0
            )
        { }
        /// <summary>
        /// Private helper method only to be used to prevent
        /// the possibility of a ArgumentNullException in certain
        /// constructor chains to fire BEFORE the ArgumentNullException's
        /// for individual arguments are thrown.
        /// The method throws ArgumentNullException's when a constructor
        /// was called with unexpected null arguments, or passes true
        /// to indicate that all members are valid.
        /// </summary>
        /// <param name="columnName">ColumnName</param>
        /// <returns>true indicating all nodes are valid, otherwise an
        /// ArgumentNullException is thrown.</returns>
        private static bool MemberValidation(
            SqlName columnName
        )
        {
            // The exception names the ColumnName member rather than the parameter, so the message
            // matches the node's public field.
            if (columnName == null) throw new ArgumentNullException(nameof(ColumnName), $"{nameof(OraSearchOderName)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="columnName">ColumnName</param>
        /// <param name="direc">Direc</param>
        /// <param name="nullsFirstLast">NullsFirstLast</param>
        /// <param name="__filler"></param>
        protected OraSearchOderName(
            SqlName columnName,
            Option<SqlDirectionKeyword> direc,
            Option<SqlNullsFirstLast> nullsFirstLast,
            int __filler // Distinguish from the internal constructor
        )
            : base(
                columnName,
                0
            )
        {
            // The discard read keeps the static field access, which guarantees the static
            // initializer ran before this instance is used.
            _ = InitToken; // Forces call of Language services initialization
            Direc = direc;
            NullsFirstLast = nullsFirstLast;
        }


        /// <summary>
        /// Internal constructor with location information.
        /// </summary>
        /// <param name="columnName">ColumnName</param>
        /// <param name="direc">Direc</param>
        /// <param name="nullsFirstLast">NullsFirstLast</param>
        /// <param name="locationInfo">AST node origin location</param>
        internal OraSearchOderName(
            SqlName columnName,
            Option<SqlDirectionKeyword> direc,
            Option<SqlNullsFirstLast> nullsFirstLast,
            ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(columnName) ? columnName : default,
            direc,
            nullsFirstLast
        )
        { }

        /// <summary>
        /// Protected constructor with location information.
        /// </summary>
        /// <param name="columnName">ColumnName</param>
        /// <param name="direc">Direc</param>
        /// <param name="nullsFirstLast">NullsFirstLast</param>
        /// <param name="locationInfo">AST node origin location</param>
        protected OraSearchOderName(
            ref LocationInfo locationInfo,
            SqlName columnName,
            Option<SqlDirectionKeyword> direc,
            Option<SqlNullsFirstLast> nullsFirstLast
        )
            : base(
                ref locationInfo,
                columnName
            )
        {
            _ = InitToken; // Forces call of Language services initialization
            Direc = direc;
            NullsFirstLast = nullsFirstLast;
        }

        /// <summary>
        /// Protected error constructor
        /// </summary>
        /// <param name="locationInfo">AST node origin location</param>
        /// <param name="isError">Dummy parameter</param>
        protected OraSearchOderName(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(
            ref locationInfo,
            isError
        )
        {
            _ = InitToken; // Forces call of Language services initialization
        }

        /// <summary>
        /// Protected incorrect text constructor
        /// </summary>
        /// <param name="text">Unrecognized sequence of characters for the node</param>
        protected internal OraSearchOderName(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken; // Forces call of Language services initialization
        }

        /// <summary>
        /// Builds an error node at the given location; the factory uses it for unparsable input.
        /// </summary>
        protected internal OraSearchOderName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken; // Forces call of Language services initialization
        }

        /// <summary>
        /// Protected plain node constructor
        /// </summary>
        /// <param name="node">plain node</param>
        protected OraSearchOderName(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion Constructors

        #region Ast node traits

        /// <summary>
        /// Returns the node ast type
        /// </summary>
        protected override int AstType => OraConstants.SearchOderName;

        #endregion Ast node traits

        #region Emission

        /// <summary>
        /// Returns the child node at the specified index
        /// </summary>
        /// <param name="index">Index of child node to return</param>
        /// <returns>The child node at the specified index</returns>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is ColumnName, Direc, NullsFirstLast and must stay in step with
            // SlotCount, WriteChildren and CreateObject. An empty option fills its slot through
            // its own Fill, so the index range does not shrink when a member is absent.
            switch (index)
            {
                case 0: return slot.Fill(ColumnName);
                case 1: return Direc.Fill(ref slot);
                case 2: return NullsFirstLast.Fill(ref slot);
                // Valid indexes are 0 to 2; anything else is rejected instead of returning an
                // empty slot.
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of children
        /// </summary>
        protected override int SlotCount => 3;
        #endregion Emission

        #region Node Factory

        /// <summary>
        /// OraSearchOderName factory
        /// </summary>
        public new static Factory<OraSearchOderName, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Lazily created without locking; concurrent first access may create more than one
        /// factory, and the last one assigned is kept.
        /// </summary>
        private static NodeFactory factory;

        private class NodeFactory : Factory<OraSearchOderName, Builder>
        {
            protected override OraSearchOderName CreateErrorNode(ref LocationInfo location)
            {
                return new OraSearchOderName(ref location);
            }

            protected override OraSearchOderName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSearchOderName(text);
            }

            public override Builder CreateBuilder(OraSearchOderName node)
            {
                return new Builder(node);
            }
        }
        #endregion Node Factory

        #region Copy & Replace

        /// <summary>
        /// Node copier.
        /// </summary>
        /// <param name="columnName">ColumnName</param>
        /// <param name="direc">Direc</param>
        /// <param name="nullsFirstLast">NullsFirstLast</param>
        /// <param name="trackerTokenSource">Copy tracker that allows to track descedants.</param>
        public OraSearchOderName Copy(
            SqlName columnName = default,
            Option<SqlDirectionKeyword>? direc = default,
            Option<SqlNullsFirstLast>? nullsFirstLast = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            // Each null argument means "keep the current value", which is why the option members
            // take nullable Options: a null Option? keeps the member, while an empty Option clears
            // it. The node is created through the emitter, not a constructor, so the copy goes
            // through the same creation path as freshly emitted nodes.
            var __result = OraEmit.Instance.CreateSearchOderName(
                columnName ?? this.ColumnName,
                direc == null ? Direc : direc.Value,
                nullsFirstLast == null ? NullsFirstLast : nullsFirstLast.Value
            );

            // Tracking runs after creation so the tracker sees the finished copy.
            TrackCopy(__result, trackerTokenSource);

            return __result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSearchOderName(
                ctx.Apply(ColumnName),
                ctx.Apply(Direc),
                ctx.Apply(NullsFirstLast)
            );
        }
        #endregion Copy & Replace

        #region Serialization & Services

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSearchOderName>
        {
            /// <summary>
            /// This key identifies the serializer for this node type; changing it makes previously
            /// serialized data unreadable by this serializer.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraSearchOderName node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, or deserialized
                // members shift into the wrong fields.
                ctx.Write(node.ColumnName);
                node.Direc.Serialize(ctx);
                node.NullsFirstLast.Serialize(ctx);
            }

            protected override OraSearchOderName CreateObject(SerializerContext ctx)
            {
                // The filler constructor is used so stored data is not checked again for a null
                // column name.
                return new OraSearchOderName(
                    (SqlName)ctx.Read(),
                    Option<SqlDirectionKeyword>.Read(ctx),
                    Option<SqlNullsFirstLast>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Returns the services of the language that defines this node
        /// </summary>
        public override LanguageServices Services => OraLanguageServices.Instance;

        #endregion Serialization & Services

        // Serializer type id
        private const long uniqueKey = 639276723780868950L;

        #region Builder

        /// <summary>
        /// Inner OraSearchOderName Builder Class
        /// </summary>
        public new class Builder: CompoundBuilder<OraSearchOderName>
        {
            #region Members

            Member<SqlName> columnName;

            SqlDirectionKeyword direc;

            Member<SqlNullsFirstLast> nullsFirstLast;

            #endregion Members

            #region Constructors

            public Builder(OraSearchOderName origin = default) : base(origin)
            {
                // A builder with no origin starts with all members unset, and BuildImpl then
                // creates a new node instead of copying.
                if (origin != default)
                {
                    columnName.Value = origin.ColumnName;

                    // Direc is kept as a plain keyword, so an origin with no direction leaves the
                    // field at its default.
                    if (origin.Direc.HasValue) direc = origin.Direc.Value;

                    // An empty origin option leaves the member unset instead of storing null.
                    if (origin.NullsFirstLast.HasValue) nullsFirstLast.Value = origin.NullsFirstLast.Value;
                }
            }

            #endregion Constructors

            /// <summary>
            /// Compound node id
            /// </summary>
            public override int TypeId => OraConstants.SearchOderName;

            #region Members

            /// <summary>
            /// ColumnName value.
            /// Throws ArgumentNullException when set to null.
            /// </summary>
            public SqlName ColumnName
            {
                get => columnName.Value;
                // Passing this lets the member mark the builder modified.
                set => columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this);
            }

            /// <summary>
            /// Get ColumnName builder instance. If there is no builder the passed builder function is used to create and store it.
            /// </summary>
            /// <param name="factory">Builder factory method</param>
            /// <returns>ColumnName builder instance.</returns>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Reuses a stored child builder when one exists, so repeated calls return the same
                // instance.
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);
            }

            /// <summary>
            /// Sets ColumnName to use the passed builder's instance when building.
            /// </summary>
            /// <param name="builder">Builder to use in later Build()s</param>
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                // The passed builder's result is used in every later build, taking precedence over
                // a directly set value.
                columnName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// Return this builder's ColumnName member's slot
            /// </summary>
            /// <returns>The ColumnName member's slot.</returns>
            public MemberProxy<SqlName> GetColumnNameSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);

            /// <summary>
            /// Direc value.
            /// </summary>
            public SqlDirectionKeyword Direc
            {
                get => direc;
                set
                {
                    direc = value;

                    // Direc has no Member wrapper, so the modified flag is raised here by hand.
                    SetModified();
                }
            }

            /// <summary>
            /// NullsFirstLast value.
            /// </summary>
            public SqlNullsFirstLast NullsFirstLast
            {
                get => nullsFirstLast.Value;
                // Null is accepted here, unlike ColumnName, because this member is optional.
                set => nullsFirstLast.SetValue(value, this);
            }

            /// <summary>
            /// Get NullsFirstLast builder instance. If there is no builder the passed builder function is used to create and store it.
            /// </summary>
            /// <param name="factory">Builder factory method</param>
            /// <returns>NullsFirstLast builder instance.</returns>
            public TBuilder GetNullsFirstLastBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNullsFirstLast
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlNullsFirstLast, TNode, TBuilder>(factory, ref nullsFirstLast);
            }

            /// <summary>
            /// Sets NullsFirstLast to use the passed builder's instance when building.
            /// </summary>
            /// <param name="builder">Builder to use in later Build()s</param>
            public void SetNullsFirstLastBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNullsFirstLast
            {
                nullsFirstLast.SetBuilder((IAstBuilder<SqlNullsFirstLast>)builder, this);
            }

            /// <summary>
            /// Return this builder's NullsFirstLast member's slot
            /// </summary>
            /// <returns>The NullsFirstLast member's slot.</returns>
            public MemberProxy<SqlNullsFirstLast> GetNullsFirstLastSlot() => CreateMemberProxy<Builder, SqlNullsFirstLast>(this, static builder => ref builder.nullsFirstLast);

            #endregion Members

            protected override OraSearchOderName BuildImpl()
            {
                if (Origin != null)
                {
                    // Null members of the builder become "keep the origin's value" in Copy, so
                    // fields never set on this builder stay those of the origin. Direc is passed
                    // as a plain keyword and converts to an Option, so a builder that never had a
                    // direction passes whatever the default keyword value converts to rather than
                    // null.
                    return Origin.Copy(
                        columnName.GetValue(),
                        direc,
                        Option.New(((IBuilder<SqlNullsFirstLast>)nullsFirstLast.Builder)?.Build() ?? nullsFirstLast.Value)
                        , CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin every member must have been set or built; a null
                        // column name surfaces here as ArgumentNullException and is rewrapped so
                        // the caller learns which member is missing.
                        return OraEmit.Instance.SearchOderName(
                            columnName.GetValue(),
                            direc,
                            ((IBuilder<SqlNullsFirstLast>)nullsFirstLast.Builder)?.Build() ?? nullsFirstLast.Value
                            );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion Builder
    }
}
