/*
 * Defines the Oracle-dialect JSON_TABLE value column node, which extends the ANSI regular column
 * with an optional TRUNCATE keyword, and its supporting factory, serializer and builder.
 * Constructors validate the required members and store Truncate; GetSlot, Replace and the
 * serializer all visit the six members in the same order: ColumnName, DataType, Truncate, Path,
 * ColumnPathSpecification, OnEmptyError. Copy and the Builder create new nodes through OraEmit, so
 * nodes are never changed in place. The Builder holds each member either as a value or as a child
 * builder, and it turns Truncate and Path into nullable flags that the emitter maps back to
 * keywords.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public class OraJsonValueColumn : SqlJsonTableRegularColumnDefinition, IOraAst
{
    /// <summary>
    /// Holds the TRUNCATE keyword when present; Copy, the Builder and the serializer treat it only
    /// as present or absent.
    /// </summary>
    [After(nameof(DataType))]
    public readonly Option<SqlKeyword> Truncate;

    /// <summary>
    /// Reading OraLanguageServices.InitToken here means it is read when this class is initialized;
    /// every constructor touches this field so that happens before any node exists.
    /// </summary>
    private static readonly Nil InitToken = OraLanguageServices.InitToken;
    #region Fields section

    public const string NodeName = "JsonValueColumn";
    #endregion
    #region Copy/replace methods
    #region Public copy method

    /// <summary>
    /// Any argument left null keeps the current member; for truncate and path, true sets the
    /// keyword and false removes it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraJsonValueColumn Copy(SqlName columnName = null, Option<SqlDataType>? dataType = null, bool? truncate = null, bool? path = null, Option<SqlLiteralExpr>? columnPathSpecification = null, Sequence<SqlJsonTableBehavior> onEmptyError = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        return
            CopyJsonValueColumn(columnName, dataType, truncate, path, columnPathSpecification, onEmptyError, trackerTokenSource);
    }
    
    #endregion

    #region Copy method
    /// <summary>
    /// Example: truncate == null keeps Truncate, true gives Keyword.Truncate and false gives
    /// Option&lt;SqlKeyword&gt;.Empty; path maps to the ANSI Path keyword the same way. The result
    /// is a new node, and TrackCopy records it against the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected virtual OraJsonValueColumn CopyJsonValueColumn(SqlName columnName, Option<SqlDataType>? dataType, bool? truncate, bool? path, Option<SqlLiteralExpr>? columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, ICopyTrackerTokenSource trackerTokenSource)
    {
        var result = OraEmit.Instance.CreateJsonValueColumn(columnName ?? ColumnName, dataType ?? DataType, truncate == true ? Keyword.Truncate : truncate == false ? Option<SqlKeyword>.Empty : Truncate, path == true ? AnsiSql.AST.Keyword.Path : path == false ? Option<SqlKeyword>.Empty : Path, columnPathSpecification ?? ColumnPathSpecification, onEmptyError ?? OnEmptyError);

        TrackCopy(result, trackerTokenSource);

        return result;
    }
    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so null members are rejected
    /// before the base constructor runs; it either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraJsonValueColumn(SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> truncate, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError)
        : this(MemberValidation(columnName, onEmptyError) ? columnName : null, dataType, truncate, path, columnPathSpecification, onEmptyError, 0) 
    { }
    
    /// <summary>
    /// ColumnName is checked first, so if both members are null the exception names "ColumnName".
    /// The Option members cannot be null and are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName columnName, Sequence<SqlJsonTableBehavior> onEmptyError)
    {
        var message =
            columnName == null ? "ColumnName" :
            onEmptyError == null ? "OnEmptyError" : null;
        if (message != null)
        {
            throw new ArgumentNullException(message, "OraJsonValueColumn must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The extra int overload takes no location and skips MemberValidation; the serializer calls it
    /// with 0, and the base receives the same 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraJsonValueColumn(SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> truncate, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, int __filler)
        : base(columnName, dataType, path, columnPathSpecification, onEmptyError, 0)
    {
        _ = InitToken;
        Truncate = truncate;
    }
    
    
    /// <summary>
    /// Same validation as the location-free overload, with source location passed by ref down to
    /// the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraJsonValueColumn(SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> truncate, Option<SqlKeyword> path,
        Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(columnName, onEmptyError) ? columnName : null, dataType, truncate, path, columnPathSpecification, onEmptyError) 
    { }
    
    [ExcludeFromCodeCoverage]
    protected OraJsonValueColumn(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> truncate, Option<SqlKeyword> path,
        Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError)
        : base(ref locationInfo, columnName, dataType, path, columnPathSpecification, onEmptyError)
    {
        _ = InitToken;
        Truncate = truncate;
    }


   /// <summary>
   /// Builds an error node from a location only, with no members set; isError is passed through to
   /// the base.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected OraJsonValueColumn(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { _ = InitToken; }

   /// <summary>
   /// Error node made from raw atoms; the factory uses it for
   /// CreateErrorNode(Sequence&lt;PlainAtom&gt;).
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal OraJsonValueColumn(Sequence<PlainAtom> text)
      : base(text) { _ = InitToken; } 
   
   /// <summary>
   /// Always marks the node as an error by passing true to the base; the factory's location-based
   /// CreateErrorNode uses this overload.
   /// </summary>
   [ExcludeFromCodeCoverage]
   protected internal OraJsonValueColumn(ref LocationInfo locationInfo)
       : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected OraJsonValueColumn(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }
    #endregion

    #region Methods
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.JsonValueColumn;

    /// <summary>
    /// Each index 0–5 maps to one member, in the same order the serializer writes them, with
    /// Truncate between DataType and Path. Any other index throws, which matches SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(ColumnName);
            case 1: return DataType.Fill(ref slot);
            case 2: return Truncate.Fill(ref slot);
            case 3: return Path.Fill(ref slot);
            case 4: return ColumnPathSpecification.Fill(ref slot);
            case 5: return OnEmptyError.Fill(ref slot);
        }

        throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must stay equal to the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;
    #endregion

    #region Factory
    /// <summary>
    /// Created on first access through Factory and then reused.
    /// </summary>
    static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraJsonValueColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Passes every member through the replacer context and rebuilds through the emitter, so a
    /// replaced child yields a new node of this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateJsonValueColumn(ctx.Apply(ColumnName), ctx.Apply(DataType), ctx.Apply(Truncate), ctx.Apply(Path), ctx.Apply(ColumnPathSpecification), ctx.Apply(OnEmptyError));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;

    /// <summary>
    /// Supplies error nodes for a location or for raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraJsonValueColumn, Builder>
    {
        protected override OraJsonValueColumn CreateErrorNode(ref LocationInfo location)
        { return new OraJsonValueColumn(ref location); }
        
        protected override OraJsonValueColumn CreateErrorNode(Sequence<PlainAtom> text)
        { return new OraJsonValueColumn(text); }
        
        public override Builder CreateBuilder(OraJsonValueColumn node)
        { return new Builder(node); }
    }
    #endregion

    #region Serializer

    /// <summary>
    /// Returned as this serializer's Key.
    /// </summary>
    const long uniqueKey = 639276723780773409;
    /// <summary>
    /// The MEF Export lets composition find this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraJsonValueColumn>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order here must match the read order in CreateObject, because reading is
        /// purely positional.
        /// </summary>
        protected override void WriteChildren(OraJsonValueColumn node, SerializerContext ctx)
        {
            ctx.Write(node.ColumnName);
            node.DataType.Serialize(ctx);
            node.Truncate.Serialize(ctx);
            node.Path.Serialize(ctx);
            node.ColumnPathSpecification.Serialize(ctx);
            node.OnEmptyError.Serialize(ctx);
        }

        /// <summary>
        /// Uses the unvalidated filler constructor, so ColumnName comes back exactly as read and is
        /// cast straight to SqlName.
        /// </summary>
        protected override OraJsonValueColumn CreateObject(SerializerContext ctx)
        {
            return new OraJsonValueColumn(
                (SqlName)ctx.Read(),
                Option<SqlDataType>.Read(ctx),
                Option<SqlKeyword>.Read(ctx),
                Option<SqlKeyword>.Read(ctx),
                Option<SqlLiteralExpr>.Read(ctx),
                Sequence<SqlJsonTableBehavior>.Read(ctx),
                0);
        }
    }
    #endregion

    #region Builder class

    /// <summary>
    /// Keeps each child either as a value or as a child builder; BuildImpl prefers the builder's
    /// output when one is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraJsonValueColumn>
    {
        private BaseBuilder.Member<SqlName> columnName;
        private BaseBuilder.Member<SqlDataType> dataType;
        /// <summary>
        /// Nullable flags stand in for the keywords: null means not set, which keeps the origin's
        /// keyword when copying.
        /// </summary>
        private bool? truncate;
        private bool? path;
        private BaseBuilder.Member<SqlLiteralExpr> columnPathSpecification;
        private Sequence<SqlJsonTableBehavior> onEmptyError;
        /// <summary>
        /// Created lazily from onEmptyError; while it exists, its Build result replaces
        /// onEmptyError in BuildImpl.
        /// </summary>
        private SequenceBuilder<SqlJsonTableBehavior> onEmptyErrorBuilder;

        /// <summary>
        /// Seeding from an origin copies only the members that are present. Truncate and Path
        /// become true when the keyword exists and stay null otherwise.
        /// </summary>
        public Builder(OraJsonValueColumn origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.columnName.Value = origin.ColumnName;
                if (origin.DataType.HasValue)
                {
                    this.dataType.Value = origin.DataType.Value;
                }
                if (origin.Truncate.HasValue)
                {
                    this.truncate = origin.Truncate.HasValue;
                }
                if (origin.Path.HasValue)
                {
                    this.path = origin.Path.HasValue;
                }
                if (origin.ColumnPathSpecification.HasValue)
                {
                    this.columnPathSpecification.Value = origin.ColumnPathSpecification.Value;
                }
                this.onEmptyError = origin.OnEmptyError;
            }
        }
        public override int TypeId =>  OraConstants.JsonValueColumn;

        public SqlName ColumnName
        {
            get
            {
                return columnName.Value;
            }
            set
            {
                // ColumnName is required, so null is rejected here rather than at build time.
                columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a child builder for ColumnName, made through the given factory and stored in the
        /// same member slot.
        /// </summary>
        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref columnName);
        }
        
        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            columnName.SetBuilder(builder, this);
        }
        /// <summary>
        /// The static lambda returns the field by ref, so the proxy reads and writes the Builder's
        /// own columnName slot.
        /// </summary>
        public MemberProxy<SqlName> GetColumnNameSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);
        }   
        public SqlDataType DataType
        {
            get
            {
                return dataType.Value;
            }
            set
            {
                dataType.SetValue(value, this);
            }
        }

        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dataType);
        }
        
        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
        {
            dataType.SetBuilder(builder, this);
        }
        public MemberProxy<SqlDataType> GetDataTypeSlot()
        {
            return CreateMemberProxy<Builder, SqlDataType>(this, static builder => ref builder.dataType);
        }   
      /// <summary>
      /// Unlike the member-backed properties, these setters store the flag directly and call
      /// SetModified themselves.
      /// </summary>
      public bool? Truncate
      {
         get => truncate;
         set
         {
            truncate = value;
            SetModified();
         }
      }
      public bool? Path
      {
         get => path;
         set
         {
            path = value;
            SetModified();
         }
      }
        public SqlLiteralExpr ColumnPathSpecification
        {
            get
            {
                return columnPathSpecification.Value;
            }
            set
            {
                columnPathSpecification.SetValue(value, this);
            }
        }

        public TBuilder GetColumnPathSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref columnPathSpecification);
        }
        
        public void SetColumnPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
        {
            columnPathSpecification.SetBuilder(builder, this);
        }
        public MemberProxy<SqlLiteralExpr> GetColumnPathSpecificationSlot()
        {
            return CreateMemberProxy<Builder, SqlLiteralExpr>(this, static builder => ref builder.columnPathSpecification);
        }   
        /// <summary>
        /// The first access creates a SequenceBuilder from the current onEmptyError; later changes
        /// made through it win over the plain value.
        /// </summary>
        public SequenceBuilder<SqlJsonTableBehavior> OnEmptyErrorBuilder { get => onEmptyErrorBuilder ?? (onEmptyErrorBuilder = CreateSequenceBuilder(onEmptyError)); }
        public Sequence<SqlJsonTableBehavior> OnEmptyError
        {
            get
            {
                return onEmptyError;
            }
            // Dropping onEmptyErrorBuilder makes the newly assigned sequence take effect instead
            // of a stale builder's contents.
            set
            {
                onEmptyError = value;
                SetModified();
                onEmptyErrorBuilder = null;
            }
        }
        /// <summary>
        /// With an origin, Copy keeps any member left unset here; null truncate or path keeps the
        /// origin's keyword. Child builders are built first and take precedence over stored values.
        /// </summary>
        protected override OraJsonValueColumn BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(columnName.GetValue(),
Option.New(dataType.Builder?.Build() ?? dataType.Value),
truncate,
path,
Option.New(columnPathSpecification.Builder?.Build() ?? columnPathSpecification.Value),
onEmptyErrorBuilder?.Build() ?? onEmptyError
, CopyTrackerToken);
            }
            // Without an origin, every member must be supplied, and Comments are passed to the
            // emitter.
            try
            {
                return OraEmit.Instance.JsonValueColumn(columnName.GetValue(), dataType.Builder?.Build() ?? dataType.Value, truncate 
, path 
, columnPathSpecification.Builder?.Build() ?? columnPathSpecification.Value, onEmptyErrorBuilder?.Build() ?? onEmptyError, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // A null required member from the emitter is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion
}
