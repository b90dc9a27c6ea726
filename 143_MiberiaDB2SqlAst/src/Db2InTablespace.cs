/*
 * Represents the IN tablespace-name option of a create-index statement as a syntax-tree node with
 * two readonly children, the IN keyword and a SqlName. Nodes come from validating internal
 * constructors, from the factory's error constructors, from the serializer, or from the nested
 * Builder. The Builder keeps the name in a Member<SqlName>, which can hold either a finished node
 * or a child builder. Its BuildImpl resolves that member and either copies the origin node or
 * calls Db2Emit. GetSlot, WriteChildren and CreateObject all use the same child order, In then
 * TablespaceName.
 */
#pragma warning disable CS0419, CS1591
namespace Miberia.DB2.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2InTablespace : Db2Compound, ISqlCreateIndexOption
    {
        public readonly SqlKeyword In;
        public readonly SqlName TablespaceName;

        public const string NodeName = "InTablespace";

        #region Constructors

        #region Regular

        [ExcludeFromCodeCoverage]
        internal Db2InTablespace(SqlKeyword @in, SqlName tablespaceName)
            : this(MemberValidation(@in, tablespaceName) ? @in : null!, tablespaceName, 0)
        {
        }

        /// <summary>
        /// In is checked before TablespaceName, so when both are null the exception names only In.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword? @in, SqlName? tablespaceName)
        {
            var paramName = @in == null ? "In" : tablespaceName == null ? "TablespaceName" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "Db2InTablespace must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children without checks. The int parameter only distinguishes this overload
        /// and is what the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2InTablespace(SqlKeyword @in, SqlName tablespaceName, int __filler)
            : base(0)
        {
            this.In = @in;
            this.TablespaceName = tablespaceName;
        }

        #endregion

        #region Location

        /// <summary>
        /// Validates like the regular constructor, then records the source location on a node that
        /// is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2InTablespace(SqlKeyword @in, SqlName tablespaceName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@in, tablespaceName) ? @in : null!, tablespaceName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2InTablespace(ref LocationInfo locationInfo, SqlKeyword @in, SqlName tablespaceName)
            : base(ref locationInfo, isError: false)
        {
            this.In = @in;
            this.TablespaceName = tablespaceName;
        }

        /// <summary>
        /// A location-only node with a caller-chosen error flag. Both children are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2InTablespace(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Error

        /// <summary>
        /// Error node from raw text. In and TablespaceName stay null, so consumers must not
        /// dereference them on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2InTablespace(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2InTablespace(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        #endregion

        #region Single Node

        [ExcludeFromCodeCoverage]
        protected Db2InTablespace(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.InTablespace;

        /// <summary>
        /// Slot 0 is In and slot 1 is TablespaceName, consistent with SlotCount of 2. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.In);
            }
            if (index == 1)
            {
                return slot.Fill(this.TablespaceName);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2InTablespace, Builder>
        {
            protected override Db2InTablespace CreateErrorNode(ref LocationInfo location)
            {
                return new Db2InTablespace(ref location);
            }

            protected override Db2InTablespace CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2InTablespace(text);
            }

            public override Builder CreateBuilder(Db2InTablespace node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created lazily on first use and reused afterwards through the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2InTablespace, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory? factory;

        #endregion

        #region Serializer

        private const long uniqueKey = 639276723740054936L;

        /// <summary>
        /// Exported via MEF as an ISerializerDelegate, and Key identifies this node type in
        /// serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2InTablespace>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2InTablespace node, SerializerContext ctx)
            {
                ctx.Write(node.In);
                ctx.Write(node.TablespaceName);
            }

            /// <summary>
            /// The casts follow the write order In then TablespaceName; reordering either method
            /// would mismatch the stream. The unchecked constructor is used, so no null validation
            /// runs.
            /// </summary>
            protected override Db2InTablespace CreateObject(SerializerContext ctx)
            {
                return new Db2InTablespace((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder Subclass

        /// <summary>
        /// The Builder has no field for In. A fresh build hands only the tablespace name and
        /// comments to Db2Emit, while an origin-based build keeps the origin's In through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2InTablespace>
        {
            /// <summary>
            /// Holds either a concrete SqlName or a child builder. GetValue is used at build time
            /// to resolve whichever one is set.
            /// </summary>
            private Member<SqlName> tablespaceName;

            #region Constructors

            /// <summary>
            /// Seeds the member with the origin's name, so building without changes copies the same
            /// name.
            /// </summary>
            public Builder(Db2InTablespace? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tablespaceName.Value = origin.TablespaceName;
                }
            }

            #endregion

            public override int TypeId => Db2Constants.InTablespace;

            #region Properties

            public SqlName TablespaceName
            {
                get => this.tablespaceName.Value;
                // Null is always rejected here, even when an origin exists. Passing this lets the
                // member mark the owning builder as changed.
                set => this.tablespaceName.SetValue(value
                    ?? throw new System.ArgumentNullException(nameof(value), "TablespaceName value can't be null."), this);
            }

            #endregion

            #region Builders

            /// <summary>
            /// Passes the member by reference so GetBuilder can put a child builder into the same
            /// slot that BuildImpl later reads.
            /// </summary>
            public TBuilder GetTablespaceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.tablespaceName);
            }

            /// <summary>
            /// Replaces the member with a caller-supplied child builder. Its result is taken when
            /// this builder resolves the member.
            /// </summary>
            public void SetTablespaceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.tablespaceName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns a ref to the field, so the proxy reads and writes this builder's
            /// own member rather than a copy.
            /// </summary>
            public MemberProxy<SqlName> GetTablespaceNameSlot()
                => CreateMemberProxy<Builder, SqlName>(this, _this => ref _this.tablespaceName);

            #endregion

            #region Building Methods

            /// <summary>
            /// With an origin, Copy receives the resolved name and CopyTrackerToken. Otherwise
            /// Db2Emit builds the node, and any ArgumentNullException is replaced by the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override Db2InTablespace BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(tablespaceName: this.tablespaceName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.InTablespace(this.tablespaceName.GetValue()!, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion

        #region Copy

        /// <summary>
        /// A null tablespaceName keeps the current one, and In is always reused. The new node from
        /// Db2Emit is registered with TrackCopy before being returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2InTablespace Copy(SqlName? tablespaceName = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var res = Db2Emit.Instance.CreateInTablespace(this.In, tablespaceName ?? this.TablespaceName);
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies the replacer context to In and TablespaceName in slot order and builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            Db2Emit.Instance.CreateInTablespace(ctx.Apply(this.In), ctx.Apply(this.TablespaceName));

        #endregion
    }
}
