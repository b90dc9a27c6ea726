using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
   #region Db2CreateTableOptionsElement

   /// <summary>
   /// A create-table option: an optional ADD keyword, an option name and a string constant. Option
   /// name and string constant are required; ADD may be absent.
   /// </summary>
   public class Db2CreateTableOptionsElement : Db2Compound
   {
      public const string NodeName = "CreateTableOptionsElement";

      public readonly Option<SqlKeyword> Add;
      public readonly SqlName TableOptionName;
      public readonly SqlLiteralExpr StringConstant;
      private static NodeFactory factory;
      private const long uniqueKey = 639276723740138517L;

            [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlName tableOptionName, SqlLiteralExpr stringConstant)
      {
         // Reports only the first null member found, checking the option name before the string
         // constant; ADD is an Option and is never checked.
         var key =
            tableOptionName == null ? "TableOptionName" :
            stringConstant == null ? "StringConstant" :
            (string) null;
         if (key != null)
         {
            throw new ArgumentNullException(key, "Db2CreateTableOptionsElement must not contain null members.");
         }
         return true;
      }
      
            [ExcludeFromCodeCoverage]
            internal Db2CreateTableOptionsElement(Option<SqlKeyword> add, SqlName tableOptionName, SqlLiteralExpr stringConstant) : this(MemberValidation(tableOptionName, stringConstant) ? add : default, tableOptionName, stringConstant, 0) { }

            [ExcludeFromCodeCoverage]
            internal Db2CreateTableOptionsElement(Option<SqlKeyword> add, SqlName tableOptionName, SqlLiteralExpr stringConstant, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOptionName, stringConstant) ? add : default, tableOptionName, stringConstant) { }

            [ExcludeFromCodeCoverage]
      protected Db2CreateTableOptionsElement(Option<SqlKeyword> add, SqlName tableOptionName, SqlLiteralExpr stringConstant, int __filler)
         : base(0)
      {
                  this.Add = add;
                  this.TableOptionName = tableOptionName;
                  this.StringConstant = stringConstant;
      }
            [ExcludeFromCodeCoverage]
      protected Db2CreateTableOptionsElement(ref LocationInfo locationInfo, Option<SqlKeyword> add, SqlName tableOptionName, SqlLiteralExpr stringConstant)
         : base(ref locationInfo, false)
      {
                  this.Add = add;
                  this.TableOptionName = tableOptionName;
                  this.StringConstant = stringConstant;
      }
            [ExcludeFromCodeCoverage]
      protected Db2CreateTableOptionsElement(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
      }
            [ExcludeFromCodeCoverage]
      protected internal Db2CreateTableOptionsElement(Sequence<PlainAtom> text)
         : base(text)
      {
      }
            [ExcludeFromCodeCoverage]
      
      protected internal Db2CreateTableOptionsElement(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {
      }
      
            [ExcludeFromCodeCoverage]
      protected Db2CreateTableOptionsElement(PlainAtom node)
         : base(node)
      {
      }
      
            [ExcludeFromCodeCoverage]
      protected override int AstType { get { return Db2Constants.CreateTableOptionsElement; } }

            [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
            switch (index)
            {
         // Slot order is ADD, option name, string constant, matching source order; SlotCount must
         // stay 3 to agree with this switch.
         case 0: return Add.Fill(ref slot);
         case 1: return slot.Fill(TableOptionName);
         case 2: return slot.Fill(StringConstant);
            }
            // Any index outside 0 to 2 is a caller error, since SlotCount reports three slots.
            throw new ArgumentException("Index out of bounds");
      }
            [ExcludeFromCodeCoverage]
            protected override int SlotCount { get { return 3;} }

            [ExcludeFromCodeCoverage]
      public static Factory<Db2CreateTableOptionsElement, Builder> Factory
      {
         // Lazily created and not locked, so two threads may each build a factory; either one
         // serves equally.
         get { return factory ?? (factory = new NodeFactory()); }
      }

            [ExcludeFromCodeCoverage]
      public Db2CreateTableOptionsElement Copy(bool? add = null, SqlName tableOptionName = null, SqlLiteralExpr stringConstant = null,ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var newNode = Db2Emit.Instance.CreateCreateTableOptionsElement(
            add.HasValue ? add.Value ? (Option<SqlKeyword>) Miberia.AnsiSql.AST.Keyword.Add : Option.Empty :  this.Add,
            tableOptionName ?? this.TableOptionName,
            stringConstant ?? this.StringConstant         );
         TrackCopy(newNode, trackerTokenSource);
         return newNode;
      }
            [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return Db2Emit.Instance.CreateCreateTableOptionsElement(
            ctx.Apply(this.Add),
            ctx.Apply(this.TableOptionName),
            ctx.Apply(this.StringConstant));
      }
      #region Node factory

            [ExcludeFromCodeCoverage]
      class NodeFactory : Factory<Db2CreateTableOptionsElement, Builder>
      {
         protected override Db2CreateTableOptionsElement CreateErrorNode(ref LocationInfo location)
         {
            return new Db2CreateTableOptionsElement(ref location);
         }
         protected override Db2CreateTableOptionsElement CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new Db2CreateTableOptionsElement(text);
         }
         public override Builder CreateBuilder(Db2CreateTableOptionsElement node)
         {
            return new Builder(node);
         }
      }
      #endregion
      #region Db2CreateTableOptionsElement serializer

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<Db2CreateTableOptionsElement>
      {
         /// <summary>
         /// This key ties stored data to this serializer; changing it makes previously serialized
         /// nodes of this type unreadable.
         /// </summary>
         public override long Key => uniqueKey;
         protected override void WriteChildren(Db2CreateTableOptionsElement node, SerializerContext ctx)
         {
         // The optional ADD keyword writes itself, so an absent keyword still takes its place in
         // the stream and the later reads stay aligned.
         node.Add.Serialize(ctx);
         ctx.Write(node.TableOptionName);
         ctx.Write(node.StringConstant);
         }
         protected override Db2CreateTableOptionsElement CreateObject(SerializerContext ctx)
         {
            // The read order must match WriteChildren: the ADD option first, then the option name,
            // then the string constant. The trailing 0 picks the constructor that skips null
            // checks, so stored nodes load without validation.
            return new Db2CreateTableOptionsElement(Option<SqlKeyword>.Read(ctx),(SqlName)ctx.Read(),(SqlLiteralExpr)ctx.Read(),0);
         }
      }
      #endregion
      #region Db2CreateTableOptionsElement builder

      [ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2CreateTableOptionsElement>
      {
         bool? add;
         Member<SqlName> tableOptionName;
         Member<SqlLiteralExpr> stringConstant;
         public Builder(Db2CreateTableOptionsElement origin = null)
            : base(origin)
         {
            if (origin != null)
         {
         if (origin.Add.HasValue)
         {
            // The flag becomes true only when the origin has ADD; when it has none the field stays
            // null, which Copy reads as "keep the origin's value" rather than "remove".
            this.add = origin.Add.HasValue;
         }
               this.tableOptionName.Value = origin.TableOptionName;
               this.stringConstant.Value = origin.StringConstant;
         }
         }
         public override int TypeId => Db2Constants.CreateTableOptionsElement;
         public bool? Add
         {
            get { return this.add; }
            set
            { 
               this.add = value;
               SetModified();
            }
         }
         public SqlName TableOptionName
         {
            get
            {
               return this.tableOptionName.Value;
            }
            set {
               // Null is refused here so a built node can never lack its option name; leave the
               // member unset instead to keep the origin's value.
               this.tableOptionName.SetValue(value ?? throw new ArgumentNullException("value", "TableOptionName value can't be null."), this);
            }
         }
         public TBuilder GetTableOptionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
         {
            return GetBuilder(factory, ref this.tableOptionName);
         }
         public void SetTableOptionNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
         {
            this.tableOptionName.SetBuilder(builder, this);
         }
         public MemberProxy<SqlName> GetTableOptionNameSlot()
         {
            return CreateMemberProxy(this, (builder) => ref builder.tableOptionName);
         }
         public SqlLiteralExpr StringConstant
         {
            get
            {
               return this.stringConstant.Value;
            }
            set {
               // Null is refused for the same reason as the option name: the string constant is a
               // required member.
               this.stringConstant.SetValue(value ?? throw new ArgumentNullException("value", "StringConstant value can't be null."), this);
            }
         }
         public TBuilder GetStringConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
         {
            return GetBuilder(factory, ref this.stringConstant);
         }
         public void SetStringConstantBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlLiteralExpr
         {
            this.stringConstant.SetBuilder(builder, this);
         }
         public MemberProxy<SqlLiteralExpr> GetStringConstantSlot()
         {
            return CreateMemberProxy(this, (builder) => ref builder.stringConstant);
         }
      
         protected override Db2CreateTableOptionsElement BuildImpl()
         {
            // With an origin, unset members come back null from GetValue and Copy keeps the
            // origin's values for them, so only changed members are replaced.
            if (Origin != null)
            {
               return Origin.Copy(this.add, (SqlName) tableOptionName.GetValue(), (SqlLiteralExpr) stringConstant.GetValue(), CopyTrackerToken);
            }
            try
            {
               // Without an origin both members must have been set; a null one makes the emitter
               // throw, and that is rethrown as a missing-member error naming the builder member.
               return Db2Emit.Instance.CreateTableOptionsElement((SqlName) tableOptionName.GetValue(), (SqlLiteralExpr) stringConstant.GetValue(), this.add, Comments);
            }
            catch (ArgumentNullException exc)
            {
               throw GetMissingMemberException(exc);
            }
         }
      }
      #endregion
   }
   #endregion
   #region Db2CurrentSpecialRegister

   /// <summary>
   /// An expression node for a CURRENT special register: the CURRENT keyword followed by the
   /// register keyword. It binds as tightly as a dotted entry reference.
   /// </summary>
   public class Db2CurrentSpecialRegister : SqlExpr, IDb2Ast
   {
      public const string NodeName = "CurrentSpecialRegister";

      public readonly SqlKeyword Current;
      public readonly Db2UserSchemaMemberKeyword CurrentSpecialRegisterValue;
      private static readonly Nil InitToken;
      private static NodeFactory factory;
      private const long uniqueKey = 639276723740140037L;
      protected override Precedence Precedence { get { return Precedence.Atomic; } }
      
      [ExcludeFromCodeCoverage]
      internal Db2CurrentSpecialRegister(SqlKeyword current, Db2UserSchemaMemberKeyword currentSpecialRegisterValue)
         : this(MemberValidation(current, currentSpecialRegisterValue) ? current : (SqlKeyword)null, currentSpecialRegisterValue, 0)
      {
      }
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword current, Db2UserSchemaMemberKeyword currentSpecialRegisterValue)
      {
         var key =
            current == null ? "Current" :
            currentSpecialRegisterValue == null ? "CurrentSpecialRegisterValue" :
            (string) null;
         if (key != null)
         {
            throw new ArgumentNullException(key, "Db2CurrentSpecialRegister must not contain null members.");
         }
         return true;
      }
      [ExcludeFromCodeCoverage]
      protected Db2CurrentSpecialRegister(SqlKeyword current, Db2UserSchemaMemberKeyword currentSpecialRegisterValue, int __filler)
         : base(0)
      {
         // Touching InitToken forces the static constructor to run, so the language services are
         // initialized before any node of this type exists.
         var _ = InitToken;
                  this.Current = current;
                  this.CurrentSpecialRegisterValue = currentSpecialRegisterValue;
      }
            [ExcludeFromCodeCoverage]
      internal Db2CurrentSpecialRegister(SqlKeyword current, Db2UserSchemaMemberKeyword currentSpecialRegisterValue, ref LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(current, currentSpecialRegisterValue) ? current : (SqlKeyword)null,currentSpecialRegisterValue)
      {
      }
            [ExcludeFromCodeCoverage]
      protected Db2CurrentSpecialRegister(ref LocationInfo locationInfo, SqlKeyword current, Db2UserSchemaMemberKeyword currentSpecialRegisterValue)
         : base(ref locationInfo, false)
      {
         var _ = InitToken;
                  this.Current = current;
                  this.CurrentSpecialRegisterValue = currentSpecialRegisterValue;
      }
            [ExcludeFromCodeCoverage]
      protected Db2CurrentSpecialRegister(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
         var _ = InitToken;
      }
            [ExcludeFromCodeCoverage]
      protected internal Db2CurrentSpecialRegister(Sequence<PlainAtom> text)
         : base(text)
      {
         var _ = InitToken;
      }
            [ExcludeFromCodeCoverage]
      
      protected internal Db2CurrentSpecialRegister(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {
         var _ = InitToken;
      }
      
            [ExcludeFromCodeCoverage]
      protected Db2CurrentSpecialRegister(PlainAtom node)
         : base(node)
      {
         var _ = InitToken;
      }
      
            [ExcludeFromCodeCoverage]
      protected override int AstType { get { return Db2Constants.CurrentSpecialRegister; } }

            [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
            switch (index)
            {
         // Slot order is CURRENT then register keyword; SlotCount must stay 2 to agree with this
         // switch.
         case 0: return slot.Fill(Current);
         case 1: return slot.Fill(CurrentSpecialRegisterValue);
            }
            throw new ArgumentException("Index out of bounds");
      }
            [ExcludeFromCodeCoverage]
            protected override int SlotCount { get { return 2;} }

            [ExcludeFromCodeCoverage]
      public static Factory<Db2CurrentSpecialRegister, Builder> Factory
      {
         get { return factory ?? (factory = new NodeFactory()); }
      }

            [ExcludeFromCodeCoverage]
      public Db2CurrentSpecialRegister Copy(Db2UserSchemaMemberKeyword currentSpecialRegisterValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var newNode = Db2Emit.Instance.CreateCurrentSpecialRegister(
            this.Current,
            currentSpecialRegisterValue ?? this.CurrentSpecialRegisterValue         );
         TrackCopy(newNode, trackerTokenSource);
         return newNode;
      }
            [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return Db2Emit.Instance.CreateCurrentSpecialRegister(
            ctx.Apply(this.Current),
            ctx.Apply(this.CurrentSpecialRegisterValue));
      }
            [ExcludeFromCodeCoverage]
      public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

      static Db2CurrentSpecialRegister()
      {
         // Copies the language services' init token; reading it triggers their initialization
         // before any node is created.
         InitToken = Db2LanguageServices.InitToken;
      }
      #region Node factory

            [ExcludeFromCodeCoverage]
      class NodeFactory : Factory<Db2CurrentSpecialRegister, Builder>
      {
         protected override Db2CurrentSpecialRegister CreateErrorNode(ref LocationInfo location)
         {
            return new Db2CurrentSpecialRegister(ref location);
         }
         protected override Db2CurrentSpecialRegister CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new Db2CurrentSpecialRegister(text);
         }
         public override Builder CreateBuilder(Db2CurrentSpecialRegister node)
         {
            return new Builder(node);
         }
      }
      #endregion
      #region Db2CurrentSpecialRegister serializer

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<Db2CurrentSpecialRegister>
      {
         /// <summary>
         /// This key ties stored data to this serializer; changing it makes previously serialized
         /// nodes of this type unreadable.
         /// </summary>
         public override long Key => uniqueKey;
         protected override void WriteChildren(Db2CurrentSpecialRegister node, SerializerContext ctx)
         {
         ctx.Write(node.Current);
         ctx.Write(node.CurrentSpecialRegisterValue);
         }
         protected override Db2CurrentSpecialRegister CreateObject(SerializerContext ctx)
         {
            // The read order must match WriteChildren: CURRENT first, then the register keyword.
            // The trailing 0 skips null checks.
            return new Db2CurrentSpecialRegister((SqlKeyword)ctx.Read(),(Db2UserSchemaMemberKeyword)ctx.Read(),0);
         }
      }
      #endregion
      #region Db2CurrentSpecialRegister builder

      [ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2CurrentSpecialRegister>
      {
         /// <summary>
         /// The builder holds only the register keyword; CURRENT is not editable and comes from the
         /// origin or the emitter.
         /// </summary>
         Db2UserSchemaMemberKeyword currentSpecialRegisterValue;
         public Builder(Db2CurrentSpecialRegister origin = null)
            : base(origin)
         {
            if (origin != null)
         {
               this.currentSpecialRegisterValue = origin.CurrentSpecialRegisterValue;
         }
         }
         public override int TypeId => Db2Constants.CurrentSpecialRegister;
         public Db2UserSchemaMemberKeyword CurrentSpecialRegisterValue
         {
            get { return this.currentSpecialRegisterValue; }
            set
            {
               // With an origin, null is allowed and means "keep the origin's register", because
               // Copy falls back to it; without one the register is required.
               if (Origin == null && value == null)
               {
                  throw new ArgumentNullException(paramName: "value", message : nameof(CurrentSpecialRegisterValue) + " value can't be null." );
               }
               this.currentSpecialRegisterValue = value;
               SetModified();
            }
         }
      
         protected override Db2CurrentSpecialRegister BuildImpl()
         {
            if (Origin != null)
            {
               // A null register here keeps the origin's value through Copy's fallback.
               return Origin.Copy(this.currentSpecialRegisterValue, CopyTrackerToken);
            }
            try
            {
               // A missing register makes the emitter throw, and that is rethrown as a
               // missing-member error naming the builder member.
               return Db2Emit.Instance.CurrentSpecialRegister(
                  this.currentSpecialRegisterValue,
                  Comments);
            }
            catch (ArgumentNullException exc)
            {
               throw GetMissingMemberException(exc);
            }
         }
      }
      #endregion
   }
   #endregion
}
