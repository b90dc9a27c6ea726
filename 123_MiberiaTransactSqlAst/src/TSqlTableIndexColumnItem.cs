namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.CodeDom;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A column entry in a table index: the column name is required, while the ASC/DESC keyword is
    /// optional and may be absent.
    /// </summary>
    public class TSqlTableIndexColumnItem : TSqlCompound
    {
        /// <summary>
        /// Never null on a node built through the validating constructors; MemberValidation throws
        /// before the field is set.
        /// </summary>
        public readonly SqlName ColumnName;
        /// <summary>
        /// An empty Option means no direction keyword was written, which is different from an
        /// explicit ASC or DESC.
        /// </summary>
        public readonly Option<SqlDirectionKeyword> AscDescKeyword;
                    
        public const string NodeName = "TableIndexColumnItem";

        /// <summary>
        /// Validates the members passed are not null, throwing an exception if they are. Should be called by the "subtype" constructor
        /// before calling the common constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> ascDescKeyword
            ) : this(MemberValidation(columnName)? columnName : default, ascDescKeyword, 0)
        { }

        /// <summary>
        /// Returns true only so it can be called inside a constructor initializer. On a null column
        /// name it throws instead of returning false, so the ": default" branch of the caller is
        /// never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName)
        {
            // Only the column name is checked, because an Option value cannot be null.
            var paramName = default(string);
            if(columnName is null) paramName = "ColumnName";
            if (paramName != null)
                throw new ArgumentNullException(paramName, "TSqlTableIndexColumnItem must not contain null members.");
            return true;
        }

        /// <summary>
        /// Common constructor for TSqlTableIndexColumnItem
        /// </summary>
        /// <param name="columnName">Child member of type SqlName</param>
        /// <param name="ascDescKeyword">Child member of type Option<SqlDirectionKeyword></param>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> ascDescKeyword
            , int __filler // marker to differentiate from recovery constructor must be unused
            ) : base(0)
        {
            ColumnName = columnName;
            AscDescKeyword = ascDescKeyword;
        }
        /// <summary>
        /// Validates the members passed are not null, throwing an exception if they are. Should be called by the "subtype" constructor
        /// before calling the common constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableIndexColumnItem(SqlName columnName, Option<SqlDirectionKeyword> ascDescKeyword, ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(columnName)? columnName : default, ascDescKeyword)
        { }
        /// <summary>
        /// Common constructor for TSqlTableIndexColumnItem
        /// </summary>
        /// <param name="columnName">Child member of type SqlName</param>
        /// <param name="ascDescKeyword">Child member of type Option<SqlDirectionKeyword></param>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndexColumnItem(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDirectionKeyword> ascDescKeyword
            ) : base(ref locationInfo, false)
        {
            ColumnName = columnName;
            AscDescKeyword = ascDescKeyword;
        }
        #pragma warning disable
        /// <summary>
        /// Special recovery constructor used to emit an instance of this node in an error state. Cannot be manually called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableIndexColumnItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        #pragma warning restore
        /// <summary>
        /// Special recovery constructor used to emit an instance of this node in an error state. Cannot be manually called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableIndexColumnItem(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Special recovery constructor used to emit an instance of this node in an error state. Cannot be manually called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableIndexColumnItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlTableIndexColumnItem(PlainAtom node) : base(node) {}
                /// <summary>
        /// Property for matching TSqlAstNode
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.TableIndexColumnItem;
            }
        }

        /// <summary>
        ///GetSlot is a method to iterate over all children in order
        ///in order to insert a proper value.
        /// </summary>
        /// <param name="index">Child index to be filled</param>
        /// <param name="slot">Slot to insert the member to</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The child order here, column name then direction, must match WriteChildren and
            // CreateObject in the serializer. It must also match the argument order used by
            // Replace and Copy.
            switch(index)
            {
                case 0:
                    return slot.Fill(ColumnName);
                case 1:
                    // An empty Option fills the slot in its own way, so the slot count stays at 2
                    // even when there is no keyword.
                    return AscDescKeyword.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///SlotCount iterates over the number of nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot; any index from 2 upward throws.
            get { return 2; }
        }

#region IAst

        /// <summary>
        /// The factory is created lazily and without a lock. Two threads racing here may each build
        /// an instance, and the last assignment wins.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Factory property
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTableIndexColumnItem, TSqlTableIndexColumnItem.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

#endregion

        /// <summary>
        /// Copying method. Internally called by the TSqlEmit's Copy.
        /// </summary>
        /// <param name="trackerTokenSource">Token for copy tracking purposes, empty by default.</param>
        [ExcludeFromCodeCoverage]
        public TSqlTableIndexColumnItem Copy(
            SqlName columnName = null, Nullable<Option<SqlDirectionKeyword>> ascDescKeyword = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null columnName keeps the current name. Because the direction is wrapped in
            // Nullable, passing a value that holds an empty Option clears the keyword, while
            // passing null keeps the existing one.
            var copy = TSqlEmit.Instance.CreateTableIndexColumnItem(columnName ?? this.ColumnName, ascDescKeyword != null ? ascDescKeyword.Value : this.AscDescKeyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Replace implementation to perform a copy and substitute nodes that match the IReplacerContext
        /// </summary>
        /// <param name="ctx">Context for the substitutions. Provides the necessary methods to realize it.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, so either one can be substituted in
            // the new node.
            return TSqlEmit.Instance.CreateTableIndexColumnItem(ctx.Apply(this.ColumnName), ctx.Apply(this.AscDescKeyword));
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlTableIndexColumnItem, TSqlTableIndexColumnItem.Builder>
        {
            protected override TSqlTableIndexColumnItem CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTableIndexColumnItem(ref location);
            }

            protected override TSqlTableIndexColumnItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTableIndexColumnItem(text);
            }

            public override TSqlTableIndexColumnItem.Builder CreateBuilder(TSqlTableIndexColumnItem node)
            {
                return new TSqlTableIndexColumnItem.Builder(node);
            }

        }

        #endregion

        /// <summary>
        /// Identifies this node type in serialized data and is returned by Serializer.Key. Changing
        /// it makes previously written data unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723842207928L;


                #region Serializer

        /// <summary>
        /// Exported through MEF so the serializer is found by composition rather than referenced
        /// directly.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TSqlTableIndexColumnItem>
        {
            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlTableIndexColumnItem node, SerializerContext ctx)
            {
                // The write order must stay in step with the read order in CreateObject.
                ctx.Write(node.ColumnName);
                node.AscDescKeyword.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override TSqlTableIndexColumnItem CreateObject(SerializerContext ctx)
            {
                // Calls the non-validating constructor, so a null read from the stream is stored
                // as is and not rejected. The 0 argument only selects that overload.
                return new TSqlTableIndexColumnItem((SqlName)ctx.Read(), Option<SqlDirectionKeyword>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Builder class for TSqlTableIndexColumnItem
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableIndexColumnItem>
        {
            BaseBuilder.Member<SqlName> columnName;
            /// <summary>
            /// Held as a plain keyword rather than an Option. A builder created without an origin,
            /// or from an origin with no direction, keeps the default value of SqlDirectionKeyword.
            /// </summary>
            SqlDirectionKeyword ascDescKeyword;
            /// <summary>
            /// Construct a builder instance initialized with a given node or from scratch.
            /// </summary>
            /// <param name="origin">The node that is the basis for this builder or null to construct a
            /// builder that is not initialized to a particular node.</param>
            public Builder(TSqlTableIndexColumnItem origin = default) : base(origin) 
            {
                if (origin is not null)
                {
                    this.columnName.Value = origin.ColumnName;
                    // The direction is copied only when it is present; otherwise the field keeps
                    // its default.
                    if (origin.AscDescKeyword.HasValue) {
                        this.ascDescKeyword = origin.AscDescKeyword.Value;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.TableIndexColumnItem;
                }
            }

            public SqlName ColumnName
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.columnName.Value;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    // Rejects null here, so a missing name surfaces at assignment time and not
                    // later at build time.
                    if(value is null) throw new ArgumentNullException("value", "ColumnName value can't be null.");
                    this.columnName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Return the child tree builder for the given child, creating it if its uninitialized.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.columnName);
            }

            /// <summary>
            /// Set the node for a child member of type SqlName
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a pseudo-builder for this builder's ColumnName child that can be used to create an edit slot for a parent.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.columnName);
            }

            public SqlDirectionKeyword AscDescKeyword
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.ascDescKeyword;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    this.ascDescKeyword = value;
                    // Marks the builder as changed, so BuildImpl produces a new node rather than
                    // reusing the origin.
                    this.SetModified();
                }
            }

            /// <summary>
            /// Implementation of BuildImpl creating the new node
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlTableIndexColumnItem BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // Passes the keyword as a non-null Nullable, so the copy always receives the
                    // builder's value, even its default, and never falls back to the origin's
                    // Option.
                    return this.Origin.Copy(this.columnName.GetValue(), this.ascDescKeyword, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.TableIndexColumnItem(this.columnName.GetValue(), this.ascDescKeyword);
                    }
                    catch (ArgumentNullException ane)
                    {
                        // Turns the null-argument error for an unset column name into the
                        // builder's missing-member exception.
                        throw this.GetMissingMemberException(ane);
                    }
                }
            }
        }
        #endregion // builder
    }
}
