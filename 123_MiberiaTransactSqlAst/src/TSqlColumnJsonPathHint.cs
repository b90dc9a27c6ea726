using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Transact.Sql.Ast.TSqlEmit;
using Scope = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace Miberia.Transact.Sql.Ast;

public class TSqlColumnJsonPathHint
    : TSqlTableHint
{
    public readonly SqlExpr ColumnName;

    public readonly SqlDataType ColumnType;

    public readonly Zenletia.Common.AST.Option<SqlExpr> Path;

    public readonly Zenletia.Common.AST.Option<SqlKeyword> Aas;

    public readonly Zenletia.Common.AST.Option<SqlKeyword> Json;

    /// <summary>
    /// The string constant for the node's type id.
    /// </summary>
    public const string NodeName = "ColumnJsonPathHint";

    /// <summary>
    /// Encapsulates the data and methods required to build a new <see cref="TSqlColumnJsonPathHint"/> AST.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder
        : Zenletia.Common.AST.CompoundBuilder<TSqlColumnJsonPathHint>
    {
        private BaseBuilder.Member<SqlExpr> columnName;
        private BaseBuilder.Member<SqlDataType> columnType;
        private BaseBuilder.Member<SqlExpr> path;
        private System.Nullable<bool> aas;
        private System.Nullable<bool> json;

        /// <summary>
        /// Creates a new TSqlColumnJsonPathHint builder.
        /// </summary>
        /// <param name="origin"> A TSqlColumnJsonPathHint AST node. It holds the original configuration used to edit the node.</param>
        public Builder(TSqlColumnJsonPathHint origin = null)
            : base(origin)
        {
            if(origin is not null)
            {
                this.columnName.Value = origin.ColumnName;
                this.columnType.Value = origin.ColumnType;

                // Path is optional, so the slot is set only when the origin has one. Otherwise its
                // value stays unset.
                if(origin.Path.HasValue)
                {
                    this.path.Value = origin.Path.Value;
                }

                if(origin.Aas.HasValue)
                {
                    // Only presence is stored, so the builder keeps true or null. A keyword that
                    // is absent on the origin stays null, not false, and BuildImpl then keeps the
                    // origin's value.
                    this.aas = origin.Aas.HasValue;
                }

                if(origin.Json.HasValue)
                {
                    this.json = origin.Json.HasValue;
                }
            }
        }

        /// <summary>
        /// Gets the AST type value for the <c>TSqlColumnJsonPathHint</c> node.
        /// </summary>
        /// <returns>A TSqlConstants node type value.</returns>
        public override int TypeId
        {
            get { return TSqlConstants.ColumnJsonPathHint; }
        }

        /// <value>A <see cref="SqlExpr"/> value.</value>
        public SqlExpr ColumnName
        {
            get
            {
                return this.columnName.Value;
            }
            set
            {
                // ColumnName is required by the node, so null is refused here rather than at build
                // time.
                this.columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a copy of the sub builder configured for the <see cref="SqlExpr"/>.
        /// </summary>
        /// <typeparam name="TNode">The <see cref="SqlExpr"/> node type.</typeparam>
        /// <typeparam name="TBuilder">The builder type to use for the <see cref="SqlExpr"/>.</typeparam>
        /// <param name="factory">The factory to use to build the new builder.</param>
        /// <returns>A new instance of <c>TBuilder</c> with the configuration used to build the current <see cref="ColumnName"/>.</returns>
        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlExpr
            where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.columnName);
        }

        /// <summary>
        /// Modifies the <see cref="ColumnName"/> member to use the configuration of the builder argument.
        /// </summary>
        /// <typeparam name="TNode">The <see cref="SqlExpr"/> node type.</typeparam>
        /// <param name="builder">The new builder.</param>
        public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: SqlExpr
        {
            this.columnName.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy object that represents the value configured for the <see cref="ColumnName"/>.
        /// </summary>
        /// <returns>A proxy object that allows direct access to the value of the member in the builder.</returns>
        public MemberProxy<SqlExpr> GetColumnNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.columnName);
        }

        /// <value>A <see cref="SqlDataType"/> value.</value>
        public SqlDataType ColumnType
        {
            get
            {
                return this.columnType.Value;
            }
            set
            {
                this.columnType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnType value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a copy of the sub builder configured for the <see cref="SqlDataType"/>.
        /// </summary>
        /// <typeparam name="TNode">The <see cref="SqlDataType"/> node type.</typeparam>
        /// <typeparam name="TBuilder">The builder type to use for the <see cref="SqlDataType"/>.</typeparam>
        /// <param name="factory">The factory to use to build the new builder.</param>
        /// <returns>A new instance of <c>TBuilder</c> with the configuration used to build the current <see cref="ColumnType"/>.</returns>
        public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlDataType
            where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.columnType);
        }

        /// <summary>
        /// Modifies the <see cref="ColumnType"/> member to use the configuration of the builder argument.
        /// </summary>
        /// <typeparam name="TNode">The <see cref="SqlDataType"/> node type.</typeparam>
        /// <param name="builder">The new builder.</param>
        public void SetColumnTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: SqlDataType
        {
            this.columnType.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy object that represents the value configured for the <see cref="ColumnType"/>.
        /// </summary>
        /// <returns>A proxy object that allows direct access to the value of the member in the builder.</returns>
        public MemberProxy<SqlDataType> GetColumnTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this, static builder => ref builder.columnType);
        }

        /// <value>A <see cref="SqlExpr"/> value.</value>
        public SqlExpr Path
        {
            get
            {
                return this.path.Value;
            }
            set
            {
                // Path is optional, so null is accepted and means no path.
                this.path.SetValue(value, this);
            }
        }

        /// <summary>
        /// Returns a copy of the sub builder configured for the <see cref="SqlExpr"/>.
        /// </summary>
        /// <typeparam name="TNode">The <see cref="SqlExpr"/> node type.</typeparam>
        /// <typeparam name="TBuilder">The builder type to use for the <see cref="SqlExpr"/>.</typeparam>
        /// <param name="factory">The factory to use to build the new builder.</param>
        /// <returns>A new instance of <c>TBuilder</c> with the configuration used to build the current <see cref="Path"/>.</returns>
        public TBuilder GetPathBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlExpr
            where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.path);
        }

        /// <summary>
        /// Modifies the <see cref="Path"/> member to use the configuration of the builder argument.
        /// </summary>
        /// <typeparam name="TNode">The <see cref="SqlExpr"/> node type.</typeparam>
        /// <param name="builder">The new builder.</param>
        public void SetPathBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: SqlExpr
        {
            this.path.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy object that represents the value configured for the <see cref="Path"/>.
        /// </summary>
        /// <returns>A proxy object that allows direct access to the value of the member in the builder.</returns>
        public MemberProxy<SqlExpr> GetPathSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.path);
        }

        /// <value>A <see cref="System.Nullable{T}"/> value.</value>
        public System.Nullable<bool> Aas
        {
            get
            {
                return this.aas;
            }
            set
            {
                this.aas = value;
                // The flags are plain fields, not Members, so the builder must be marked modified
                // by hand.
                this.SetModified();
            }
        }

        /// <value>A <see cref="System.Nullable{T}"/> value.</value>
        public System.Nullable<bool> Json
        {
            get
            {
                return this.json;
            }
            set
            {
                this.json = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Constructs the TSqlColumnJsonPathHint AST node based on all the context data configured for the builder.
        /// The member validation happens in the <see cref="TSqlEmit.ColumnJsonPathHint"/> factory method.
        /// </summary>
        protected override TSqlColumnJsonPathHint BuildImpl()
        {
            // A builder made from an existing node rebuilds through Copy, so the copy is tracked
            // against its origin. A fresh builder goes through the TSqlEmit factory, which
            // validates members and attaches comments.
            if(this.Origin is not null)
            {
                return this.Origin.Copy(
                columnName: this.columnName.GetValue(),
                columnType: this.columnType.GetValue(),
                    path: new(this.path.Builder?.Build() ?? this.path.Value),
                    aas: this.aas,
                    json: this.json,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.ColumnJsonPathHint(
                columnName: this.columnName.GetValue(),
                columnType: this.columnType.GetValue(),
                    path: this.path.Builder?.Build() ?? this.path.Value,
                    aas: this.aas,
                    json: this.json,
                    comments: this.Comments);
            }
            catch(System.ArgumentNullException anex)
            {
                // A null required member reaches here as ArgumentNullException and is rethrown in
                // the builder's missing-member form.
                throw this.GetMissingMemberException(anex);
            }
        }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory
        : Factory<TSqlColumnJsonPathHint, Builder>
    {
        protected override TSqlColumnJsonPathHint CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TSqlColumnJsonPathHint(ref location);
        }

        protected override TSqlColumnJsonPathHint CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TSqlColumnJsonPathHint(text);
        }

        public override Builder CreateBuilder(TSqlColumnJsonPathHint node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Creates a node instance factory that helps to create new <see cref="TSqlColumnJsonPathHint"/> AST nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<TSqlColumnJsonPathHint, Builder> Factory
    {
        // The factory is created lazily without locking. Racing threads may each build one, and
        // any of them may be kept.
        get { return factory ??= new NodeFactory(); }
    }

    /// <summary>
    /// The unique key for TSqlColumnJsonPathHint. Used for object serialization.
    /// </summary>
    const long uniqueKey = 639276723842457676L;

    /// <summary>
    /// Helper class to serialize and deserialize TSqlColumnJsonPathHint objects.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer
        : Compound.CompoundSerializer<TSqlColumnJsonPathHint>
    {
        /// <summary>
        /// This key identifies the type in the serialized stream. Changing it means data written
        /// earlier cannot be read back.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TSqlColumnJsonPathHint node, SerializerContext ctx)
        {
            ctx.Write<SqlExpr>(node.ColumnName);
            ctx.Write<SqlDataType>(node.ColumnType);
            // The write order is ColumnName, ColumnType, Path, Aas, Json. CreateObject reads in
            // the same order, so the two must change together.
            node.Path.Serialize(ctx);
            node.Aas.Serialize(ctx);
            node.Json.Serialize(ctx);
        }

        protected override TSqlColumnJsonPathHint CreateObject(SerializerContext ctx)
        {
            // The __filler overload skips MemberValidation, so deserialized data is not checked
            // for null members.
            return new TSqlColumnJsonPathHint(
                columnName: (SqlExpr)ctx.Read(),
                columnType: (SqlDataType)ctx.Read(),
                path: Option<SqlExpr>.Read(ctx), 
                aas: Option<SqlKeyword>.Read(ctx), 
                json: Option<SqlKeyword>.Read(ctx),
                __filler: 0
                );
        }
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlColumnJsonPathHint(SqlExpr columnName, SqlDataType columnType, Zenletia.Common.AST.Option<SqlExpr> path, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlKeyword> json)
        : this(MemberValidation(columnName, columnType) ? columnName: null, columnType, path, aas, json, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr columnName, SqlDataType columnType)
    {
        // ColumnName is checked first. If both are null, only ColumnName is reported.
        string nullable = columnName is null ? "ColumnName" : columnType is null ? "ColumnType" : null;

        if(nullable is not null)
        {
            throw new ArgumentNullException(nullable, $"TSqlColumnJsonPathHint must not contain null members.");
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlColumnJsonPathHint(SqlExpr columnName, SqlDataType columnType, Zenletia.Common.AST.Option<SqlExpr> path, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlKeyword> json, int __filler)
    : base(0)
    {
            this.ColumnName = columnName;
            this.ColumnType = columnType;
        this.Path = path;
        this.Aas = aas;
        this.Json = json;
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlColumnJsonPathHint(SqlExpr columnName, SqlDataType columnType, Zenletia.Common.AST.Option<SqlExpr> path, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlKeyword> json, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(columnName, columnType) ? columnName: null, columnType, path, aas, json)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlColumnJsonPathHint(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlExpr columnName, SqlDataType columnType, Zenletia.Common.AST.Option<SqlExpr> path, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlKeyword> json)
        : base(ref locationInfo, false)
    {
        this.ColumnName = columnName;
            this.ColumnType = columnType;
        this.Path = path;
        this.Aas = aas;
        this.Json = json;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlColumnJsonPathHint(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlColumnJsonPathHint(Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [Scope("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected internal TSqlColumnJsonPathHint(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [Scope("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected TSqlColumnJsonPathHint(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// Gets the AST type value for the <c>TSqlColumnJsonPathHint</c> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TSqlConstants.ColumnJsonPathHint;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // The slot order matches the serializer order: 0 ColumnName, 1 ColumnType, 2 Path, 3 Aas,
        // 4 Json. SlotCount must stay in step with these cases.
        switch (index)
        {
                    case 0: return slot.Fill(this.ColumnName);
            case 1: return slot.Fill(this.ColumnType);
            case 2: return this.Path.Fill(ref slot);
            case 3: return this.Aas.Fill(ref slot);
            case 4: return this.Json.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            // This must equal the number of cases in GetSlot.
            return 5;
        }
    }

    /// <summary>
    /// Creates a copy of this <see cref="TSqlColumnJsonPathHint"/> instance substituting some of
    /// the member values with the optional parameters.
    /// </summary>
    /// <param name="trackerTokenSource">An optional track token source that enables copy tracking of the resulting node.</param>
    /// <returns>Another instance of a <see cref="TSqlColumnJsonPathHint"/> with the argument values replacing the owned by this instance.</returns>
    [ExcludeFromCodeCoverage]
    public new TSqlColumnJsonPathHint Copy(SqlExpr columnName = null, SqlDataType columnType = null, System.Nullable<Zenletia.Common.AST.Option<SqlExpr>> path = null, System.Nullable<bool> aas = null, System.Nullable<bool> json = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // An argument left null keeps this node's member. For aas and json, true puts in the
        // keyword and false clears it. A path wrapped as an empty Option clears Path, so null and
        // "none" can be told apart.
        var result = Instance.CreateColumnJsonPathHint(columnName ?? this.ColumnName, columnType ?? this.ColumnType, path.HasValue ? path.Value : this.Path, aas.HasValue ? (aas.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty) : this.Aas, json.HasValue ? (json.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Json : Option.Empty) : this.Json);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // The node is rebuilt through the factory from the replaced members. Optional members are
        // passed through ctx as Options, so an empty member stays empty.
        return Instance.CreateColumnJsonPathHint(ctx.Apply(this.ColumnName), ctx.Apply(this.ColumnType), ctx.Apply(this.Path), ctx.Apply(this.Aas), ctx.Apply(this.Json));
    }
}
