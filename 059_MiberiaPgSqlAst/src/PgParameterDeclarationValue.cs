// This file was generated automatically.
#nullable enable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
   public partial class PgParameterDeclarationValue : SqlParameterDeclarationValue
   {
      [AfterAttribute("Name")]
      public readonly Option<SqlBaseParameterMode> ParameterMode2;
      [LastAttribute]
      public readonly Option<PgParameterDefaultExpr> DefaultValue;
      public new const string NodeName = "ParameterDeclarationValue";
      /// <summary>
      /// Every constructor reads this field with `_ = InitToken`, so the static initializer has run
      /// and `PgLanguageServices.InitToken` has been evaluated before any member is assigned.
      /// </summary>
      private static readonly Nil InitToken = PgLanguageServices.InitToken;
      /// <summary>
      /// `Serializer.Key` returns this constant to identify this node type's serializer, so it must
      /// stay the same for data that has already been written.
      /// </summary>
      private const long uniqueKey = 639276723732105418L;

      /// <summary>
      /// Reports only whether the optional `DefaultValue` member is present, not whether the
      /// parameter itself is a default.
      /// </summary>
      public override Boolean IsDefaultValue()
      {
         return DefaultValue.HasValue;
      }

      /// <summary>
      /// `ParameterMode2` takes precedence over the inherited `ParameterMode`, and each `?.` falls
      /// through when that `Value` is null. For example, if `ParameterMode` holds a mode and
      /// `ParameterMode2` is empty, the first mode's `Mode` is returned; if both are null, the
      /// enum's default is returned.
      /// </summary>
      public override ParameterModeKind GetParameterMode()
      {
         return ParameterMode2.Value?.Mode ?? ParameterMode.Value?.Mode ?? default(ParameterModeKind);
      }

      /// <summary>
      /// Returns `DefaultValue.Value` without checking `HasValue`, so callers should check
      /// `IsDefaultValue` first.
      /// </summary>
      public override ISqlParameterDefaultValue GetDefaultValue()
      {
         return DefaultValue.Value;
      }

      /// <summary>
      /// Uses the same precedence as `GetParameterMode`, but returns the mode node itself rather
      /// than its kind.
      /// </summary>
      public override ISqlParameterMode GetMode()
      {
         return ParameterMode2.Value ?? ParameterMode.Value;
      }


      /// <summary>
      /// This is called only inside `Debug.Assert`, so it runs only in DEBUG builds. It throws
      /// `ArgumentNullException` naming `ColumnType` instead of returning false, so a null type
      /// fails with a clear argument name.
      /// </summary>
      [ExcludeFromCodeCoverage]
      static Boolean MemberValidation(SqlDataType? columnType)
      {
         var argumentName = columnType == null ? "ColumnType" : null;
         if (argumentName != null) throw new ArgumentNullException(argumentName, "PgParameterDeclarationValue must not contain null members.");
         return true;
      }

      /// <summary>
      /// The trailing 0 selects the `__filler` overload; without that extra `Int32`, the protected
      /// constructor would have the same parameter list as this internal one.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal PgParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, Option<SqlBaseParameterMode> parameterMode2, SqlDataType columnType, Option<PgParameterDefaultExpr> defaultValue) : this(parameterMode, name, parameterMode2, columnType, defaultValue, 0) { }

      /// <summary>
      /// This forwards to the protected overload that takes `locationInfo` first, so the base class
      /// receives the source location.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal PgParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, Option<SqlBaseParameterMode> parameterMode2, SqlDataType columnType, Option<PgParameterDefaultExpr> defaultValue, ref LocationInfo locationInfo) : this(ref locationInfo, parameterMode, name, parameterMode2, columnType, defaultValue) { }

      /// <summary>
      /// The base class stores `ParameterMode`, `Name` and `ColumnType`. This constructor stores
      /// only the two members the class adds, `ParameterMode2` and `DefaultValue`.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected PgParameterDeclarationValue(
         Option<SqlBaseParameterMode> parameterMode,
         Option<SqlName> name,
         Option<SqlBaseParameterMode> parameterMode2,
         SqlDataType columnType,
         Option<PgParameterDefaultExpr> defaultValue,
         Int32 __filler) : base(parameterMode, name, columnType, 0)
      {
         _ = InitToken;
         System.Diagnostics.Debug.Assert(MemberValidation(columnType));
         this.ParameterMode2 = parameterMode2;
         this.DefaultValue = defaultValue;
         System.Diagnostics.Contracts.Contract.Assert(columnType != null);
      }

      [ExcludeFromCodeCoverage]
      protected PgParameterDeclarationValue(
         ref LocationInfo locationInfo,
         Option<SqlBaseParameterMode> parameterMode,
         Option<SqlName> name,
         Option<SqlBaseParameterMode> parameterMode2,
         SqlDataType columnType,
         Option<PgParameterDefaultExpr> defaultValue) : base(ref locationInfo, parameterMode, name, columnType)
      {
         _ = InitToken;
         System.Diagnostics.Debug.Assert(MemberValidation(columnType));
         this.ParameterMode2 = parameterMode2;
         this.DefaultValue = defaultValue;
         System.Diagnostics.Contracts.Contract.Assert(columnType != null);
      }

      /// <summary>
      /// Passes `isError` to the base class. `ParameterMode2` and `DefaultValue` stay at their
      /// default `Option` values.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected PgParameterDeclarationValue(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) {
         _ = InitToken;
      }

      /// <summary>
      /// `NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)` calls this to build an error node
      /// from raw text.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal PgParameterDeclarationValue(Sequence<PlainAtom> text) : base(text) {
         _ = InitToken;
      }

      /// <summary>
      /// Always marks the node as an error; `NodeFactory.CreateErrorNode(ref LocationInfo)` uses
      /// this path.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal PgParameterDeclarationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
      {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected PgParameterDeclarationValue(PlainAtom node) : base(node) {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected override Int32 AstType => PgConstants.ParameterDeclarationValue;

      /// <summary>
      /// Slot indexes 0 to 4 follow the same member order as the constructors, `WriteChildren` and
      /// `CreateObject`. Reordering, adding or removing a member means updating all of these
      /// together with `SlotCount`. Any other index throws `ArgumentException`.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Int32 GetSlot(Int32 index, ref Slot slot)
      {
         switch (index)
         {
            case 0: return this.ParameterMode.Fill(ref slot);
            case 1: return this.Name.Fill(ref slot);
            case 2: return this.ParameterMode2.Fill(ref slot);
            // `ColumnType` is required and not wrapped in an `Option`, so it fills the slot
            // directly instead of through `Option.Fill`.
            case 3: return slot.Fill(this.ColumnType);
            case 4: return this.DefaultValue.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
         }
      }

      [ExcludeFromCodeCoverage]
      protected override Int32 SlotCount => 5;

      private static NodeFactory? factory;

      /// <summary>
      /// The factory is created on first access and then reused through the cached field.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static new Factory<PgParameterDeclarationValue, Builder> Factory => factory ??= new NodeFactory();

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<PgParameterDeclarationValue, Builder>
      {
         protected override PgParameterDeclarationValue CreateErrorNode(ref LocationInfo location) => new PgParameterDeclarationValue(ref location);
         protected override PgParameterDeclarationValue CreateErrorNode(Sequence<PlainAtom> text) => new PgParameterDeclarationValue(text);
         public override Builder CreateBuilder(PgParameterDeclarationValue node) => new Builder(node);
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<PgParameterDeclarationValue>
      {
         [ExcludeFromCodeCoverage]
         public override Int64 Key => uniqueKey;

         [ExcludeFromCodeCoverage]
         // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
         // order CreateObject reads them.
         protected override void WriteChildren(PgParameterDeclarationValue node, SerializerContext ctx)
         {
             node.ParameterMode.Serialize(ctx);
             node.Name.Serialize(ctx);
             node.ParameterMode2.Serialize(ctx);
             // `ColumnType` is written with `ctx.Write` because, unlike the other members, it is a
             // plain node rather than an `Option`.
             ctx.Write(node.ColumnType);
             node.DefaultValue.Serialize(ctx);
         }

         /// <summary>
         /// Reads members in exactly the order `WriteChildren` writes them. The final 0 picks the
         /// constructor that takes no location info. The cast throws `InvalidCastException` if the
         /// fourth item read is not a `SqlDataType`.
         /// </summary>
         protected override PgParameterDeclarationValue CreateObject(SerializerContext ctx)
         {
            return new PgParameterDeclarationValue(
               Option<SqlBaseParameterMode>.Read(ctx),
               Option<SqlName>.Read(ctx),
               Option<SqlBaseParameterMode>.Read(ctx),
               (SqlDataType)ctx.Read(),
               Option<PgParameterDefaultExpr>.Read(ctx),
               0);
         }
      }

      /// <summary>
      /// Only the name may change. Every other argument is null, which `Copy` treats as keeping the
      /// current value.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource? trackerTokenSource)
      {
         return Copy(null, name: name, null, columnType: null, defaultValue: null, trackerTokenSource: trackerTokenSource);
      }

      /// <summary>
      /// A null argument keeps this node's member, while a non-null `Option` replaces it; to clear
      /// an optional member, pass an empty `Option` rather than null. For example,
      /// `Copy(columnType: t)` keeps both modes, the name and the default, and replaces only the
      /// type. The new node comes from `PgEmit`, and `TrackCopy` then links it to this node using
      /// `trackerTokenSource`.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public new PgParameterDeclarationValue Copy(
         Option<SqlBaseParameterMode>? parameterMode = null,
         Option<SqlName>? name = null,
         Option<SqlBaseParameterMode>? parameterMode2 = null,
         SqlDataType? columnType = null,
         Option<PgParameterDefaultExpr>? defaultValue = null,
         ICopyTrackerTokenSource? trackerTokenSource = null)
      {
         var copyValue = PgEmit.Instance.CreateParameterDeclarationValue(
            parameterMode: parameterMode != null ? parameterMode.Value : this.ParameterMode,
            name: name != null ? name.Value : this.Name,
            parameterMode2: parameterMode2 != null ? parameterMode2.Value : this.ParameterMode2,
            columnType: columnType ?? this.ColumnType,
            defaultValue: defaultValue != null ? defaultValue.Value : this.DefaultValue);
         this.TrackCopy(copyValue, trackerTokenSource);
         return copyValue;
      }

      /// <summary>
      /// Runs every member through `ctx.Apply` and builds a fresh node from the results. Unlike
      /// `Copy`, this path does not call `TrackCopy`.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return PgEmit.Instance.CreateParameterDeclarationValue(
            parameterMode: ctx.Apply(this.ParameterMode),
            name: ctx.Apply(this.Name),
            parameterMode2: ctx.Apply(this.ParameterMode2),
            columnType: ctx.Apply(this.ColumnType),
            defaultValue: ctx.Apply(this.DefaultValue));
      }

      /// <summary>
      /// Points the node at the PostgreSQL language services, the same source `InitToken` is read
      /// from.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public override LanguageServices Services => PgLanguageServices.Instance;

      [ExcludeFromCodeCoverage]
      public partial class Builder : CompoundBuilder<PgParameterDeclarationValue>
      {
         /// <summary>
         /// Each member can hold a direct value or a nested builder. `BuildImpl` prefers the nested
         /// builder's output when one is set.
         /// </summary>
         private Member<SqlBaseParameterMode> parameterMode;
         private Member<SqlName> name;
         private Member<SqlBaseParameterMode> parameterMode2;
         private Member<SqlDataType> columnType;
         private Member<PgParameterDefaultExpr> defaultValue;

         // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
         public Builder(PgParameterDeclarationValue origin = null) : base(origin)
         {
             // `ColumnType` is copied without a `HasValue` check because it is a required,
             // non-`Option` member.
             if (origin != null)
             {
                 if (origin.ParameterMode.HasValue) this.parameterMode.Value = origin.ParameterMode.Value;
                 if (origin.Name.HasValue) this.name.Value = origin.Name.Value;
                 if (origin.ParameterMode2.HasValue) this.parameterMode2.Value = origin.ParameterMode2.Value;
                 this.columnType.Value = origin.ColumnType;
                 if (origin.DefaultValue.HasValue) this.defaultValue.Value = origin.DefaultValue.Value;
             }
         }

         /// <summary>
         /// Uses the same constant as the node's `AstType`, so a builder and the nodes it builds
         /// share a type id.
         /// </summary>
         public override Int32 TypeId => PgConstants.ParameterDeclarationValue;

         public SqlBaseParameterMode ParameterMode
         {
            get => this.parameterMode.Value;
            set => this.parameterMode.SetValue(value, this);
         }

         /// <summary>
         /// Passes the `parameterMode` field by ref, so the helper works on the builder's own
         /// member.
         /// </summary>
         public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlBaseParameterMode
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.parameterMode);
         }

         public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlBaseParameterMode
         {
            this.parameterMode.SetBuilder(builder, this);
         }

         /// <summary>
         /// The ref-returning lambda lets the proxy read and write the `parameterMode` field in
         /// place.
         /// </summary>
         public MemberProxy<SqlBaseParameterMode> GetParameterModeSlot()
         {
            return CreateMemberProxy<Builder, SqlBaseParameterMode>(this, builder => ref builder.parameterMode);
         }


         public SqlName Name
         {
            get => this.name.Value;
            set => this.name.SetValue(value, this);
         }

         public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.name);
         }

         public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
         {
            this.name.SetBuilder(builder, this);
         }

         public MemberProxy<SqlName> GetNameSlot()
         {
            return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
         }


         public SqlBaseParameterMode ParameterMode2
         {
            get => this.parameterMode2.Value;
            set => this.parameterMode2.SetValue(value, this);
         }

         public TBuilder GetParameterMode2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlBaseParameterMode
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.parameterMode2);
         }

         public void SetParameterMode2Builder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlBaseParameterMode
         {
            this.parameterMode2.SetBuilder(builder, this);
         }

         public MemberProxy<SqlBaseParameterMode> GetParameterMode2Slot()
         {
            return CreateMemberProxy<Builder, SqlBaseParameterMode>(this, builder => ref builder.parameterMode2);
         }


         public SqlDataType ColumnType
         {
            get => this.columnType.Value;
            // Unlike the optional members' setters, this rejects null at once, because the node
            // requires a column type.
            set => this.columnType.SetValue(value ?? throw new ArgumentNullException("value", "ColumnType value can't be null."), this);
         }

         public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.columnType);
         }

         public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataType
         {
            this.columnType.SetBuilder(builder, this);
         }

         public MemberProxy<SqlDataType> GetColumnTypeSlot()
         {
            return CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.columnType);
         }


         public PgParameterDefaultExpr DefaultValue
         {
            get => this.defaultValue.Value;
            set => this.defaultValue.SetValue(value, this);
         }

         public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PgParameterDefaultExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.defaultValue);
         }

         public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PgParameterDefaultExpr
         {
            this.defaultValue.SetBuilder(builder, this);
         }

         public MemberProxy<PgParameterDefaultExpr> GetDefaultValueSlot()
         {
            return CreateMemberProxy<Builder, PgParameterDefaultExpr>(this, builder => ref builder.defaultValue);
         }

         /// <summary>
         /// There are two build paths. With an `Origin`, every member is wrapped in `Option.New`,
         /// so each argument to `Copy` is non-null and replaces the origin's value, while
         /// `GetValue` supplies the column type. Without an origin, a new node is emitted with
         /// `columnType` passed first.
         /// </summary>
         protected override PgParameterDeclarationValue BuildImpl()
         {
            if (Origin != null)
            {
               return Origin.Copy(
                  parameterMode: Option.New(this.parameterMode.Builder?.Build() ?? this.parameterMode.Value),
                  name: Option.New(this.name.Builder?.Build() ?? this.name.Value),
                  parameterMode2: Option.New(this.parameterMode2.Builder?.Build() ?? this.parameterMode2.Value),
                  columnType: this.columnType.GetValue(),
                  defaultValue: Option.New(this.defaultValue.Builder?.Build() ?? this.defaultValue.Value),
                  trackerTokenSource: this.CopyTrackerToken);
            }
            // An `ArgumentNullException` from emitting the node, such as one raised when no column
            // type was set, is turned into the builder's missing-member exception.
            try
            {
               return PgEmit.Instance.ParameterDeclarationValue(
                  this.columnType.GetValue(),
                  this.parameterMode.Builder?.Build() ?? this.parameterMode.Value,
                  this.name.Builder?.Build() ?? this.name.Value,
                  this.parameterMode2.Builder?.Build() ?? this.parameterMode2.Value,
                  this.defaultValue.Builder?.Build() ?? this.defaultValue.Value);
            }
            catch (ArgumentNullException ex)
            {
               throw GetMissingMemberException(ex);
            }
         }
      }
   }
}
