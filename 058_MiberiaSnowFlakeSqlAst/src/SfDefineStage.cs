/*
 * Represents an immutable syntax node with five members: the DEFINE keyword, an optional TEMPORARY
 * keyword, the STAGE keyword, a dotted name and a sequence of stage options. Internal constructors
 * check for nulls before storing members. The protected constructors store members without checks
 * and are used by the serializer and the error paths. GetSlot exposes the members to generic tree
 * code in a fixed index order, and the serializer writes and reads them in that same order. The
 * nested Builder edits a node and turns it back into one, either by copying an original node or by
 * emitting a new one through SfEmit.
 */
#pragma warning disable
#nullable enable
namespace Miberia.SnowFlake.Sql.Ast
{
   using System.Collections.Immutable;
   using System.ComponentModel.Composition;
   using System.Diagnostics.CodeAnalysis;
   using System;
   using Zenletia.Common.AST;
   using Zenletia.Common.Serialization;
   using Zenletia.Common.Tools;
   using Miberia.AnsiSql.AST;
   using Zenletia.Common;
   /// <summary>
   /// Every member field is readonly, so a change means building a new node through Copy, Replace
   /// or Builder.
   /// </summary>
   public class SfDefineStage : SqlDataDefinitionLanguage
   {
      private static readonly Zenletia.Common.Nil InitToken;
      private const long uniqueKey = 639314067891475582;
      /// <summary>
      /// Reading SfLanguageServices.InitToken here makes that class's static initialization run
      /// before any SfDefineStage is used.
      /// </summary>
      static SfDefineStage()
      {
         InitToken = SfLanguageServices.InitToken;
      }
      /// <summary>
      /// MemberValidation runs inside the argument list, so a null member throws before any base
      /// constructor runs. It only returns true, so the conditional always passes define through
      /// unchanged.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal  SfDefineStage(global::Miberia.SnowFlake.Sql.Ast.SfKeyword define, Option<global::Miberia.AnsiSql.AST.SqlKeyword> temporary, global::Miberia.SnowFlake.Sql.Ast.SfKeyword stage, Miberia.AnsiSql.AST.SqlName name, Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> options) : this(MemberValidation(define, stage, name, options) ? define : default, temporary , stage , name , options, 0) {}
      
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(global::Miberia.SnowFlake.Sql.Ast.SfKeyword define, global::Miberia.SnowFlake.Sql.Ast.SfKeyword stage, Miberia.AnsiSql.AST.SqlName name, Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> options)
      {
         // Checks the members in declaration order and reports only the first null one. Temporary
         // is not checked because an Option can be empty.
         string? nullMemberName = define is null ? "Define" : stage is null ? "Stage" : name is null ? "Name" : options is null ? "Options" : default;
         if(nullMemberName is not null)
         {
            throw new System.ArgumentNullException(nullMemberName, "SfDefineStage must not contain null members.");
         }
         return true;
      }
      /// <summary>
      /// The unused __filler parameter gives this constructor a different signature from the
      /// validating internal one. The serializer calls this one to skip validation.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SfDefineStage(global::Miberia.SnowFlake.Sql.Ast.SfKeyword define, Option<global::Miberia.AnsiSql.AST.SqlKeyword> temporary, global::Miberia.SnowFlake.Sql.Ast.SfKeyword stage, Miberia.AnsiSql.AST.SqlName name, Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> options, int __filler) : base(0)
      {
         _ = InitToken;
         this.Define = define;
         this.Temporary = temporary;
         this.Stage = stage;
         this.Name = name;
         this.Options = options;
      }
      
      [ExcludeFromCodeCoverage]
      internal  SfDefineStage(global::Miberia.SnowFlake.Sql.Ast.SfKeyword define, Option<global::Miberia.AnsiSql.AST.SqlKeyword> temporary, global::Miberia.SnowFlake.Sql.Ast.SfKeyword stage, Miberia.AnsiSql.AST.SqlName name, Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(define, stage, name, options) ? define : default, temporary , stage , name , options) {}
      
      /// <summary>
      /// Passes false as the base error flag, so this is the normal location-carrying constructor
      /// that the validating overload above leads into.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SfDefineStage(ref LocationInfo locationInfo, global::Miberia.SnowFlake.Sql.Ast.SfKeyword define, Option<global::Miberia.AnsiSql.AST.SqlKeyword> temporary, global::Miberia.SnowFlake.Sql.Ast.SfKeyword stage, Miberia.AnsiSql.AST.SqlName name, Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> options) : base(ref locationInfo, false)
      {
         _ = InitToken;
         this.Define = define;
         this.Temporary = temporary;
         this.Stage = stage;
         this.Name = name;
         this.Options = options;
      }
      
      /// <summary>
      /// Creates a node with no members set, carrying only a location and the given error flag.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected  SfDefineStage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
         _ = InitToken;
      }
      
      /// <summary>
      /// Builds an error node from raw text atoms. NodeFactory uses this one for text-based errors.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal SfDefineStage (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
      {
         _ = InitToken;
      }
   
      /// <summary>
      /// Always marks the node as an error because it passes true to the base.
      /// NodeFactory.CreateErrorNode uses this one for location-based errors.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal  SfDefineStage(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
      {
         _ = InitToken;
      }
      [ExcludeFromCodeCoverage]
      protected  SfDefineStage (PlainAtom node) : base(node)
      {
         _ = InitToken;
      }
      public new const string NodeName = "DefineStage";
      /// <summary>
      ///  DEFINE
      /// </summary>
      public readonly global::Miberia.SnowFlake.Sql.Ast.SfKeyword Define;
      /// <summary>
      ///  TEMPORARY
      /// </summary>
      public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> Temporary;
      /// <summary>
      ///  STAGE
      /// </summary>
      public readonly global::Miberia.SnowFlake.Sql.Ast.SfKeyword Stage;
      /// <summary>
      /// DotSeparated{SqlIdentifier, Dot}
      /// </summary>
      public readonly Miberia.AnsiSql.AST.SqlName Name;
      /// <summary>
      /// [ RawOption ]*
      /// </summary>
      public readonly Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> Options;
      [ExcludeFromCodeCoverage]
      protected override int AstType { get { return SfConstants.DefineStage; } }
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
         // Slot indexes follow field declaration order. SlotCount must stay at 5 to match, and any
         // other index throws. Option and Sequence members fill the slot themselves, because
         // either one may be empty.
         switch (index)
         {
            case 0: return slot.Fill(this.Define);
            case 1: return this.Temporary.Fill(ref slot);
            case 2: return slot.Fill(this.Stage);
            case 3: return slot.Fill(this.Name);
            case 4: return this.Options.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
         }
      }
      [ExcludeFromCodeCoverage]
      protected override int SlotCount { get { return 5; } }
      private static NodeFactory? factory;
      [ExcludeFromCodeCoverage]
      public static Factory<SfDefineStage, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<SfDefineStage, Builder>
      {
         protected override SfDefineStage CreateErrorNode(ref LocationInfo location)
         {
            return new SfDefineStage(ref location);
         }
         protected override SfDefineStage CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SfDefineStage(text);
         }
         public override Builder CreateBuilder(SfDefineStage node)
         {
            return new Builder(node);
         }
      }
      /// <summary>
      /// Creates a copy of the current node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public SfDefineStage Copy( System.Nullable<bool> temporary = default, Miberia.AnsiSql.AST.SqlName name = default, Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> options = default, ICopyTrackerTokenSource trackerTokenSource = default)
      {
         // If temporary is null, the current Temporary is kept. If it is true, a new TEMPORARY
         // keyword is built. If it is false, the option becomes empty. Define and Stage always
         // come from this node, and a null name or options keeps the current value.
         var node = SfEmit.Instance.CreateDefineStage(this.Define, temporary.HasValue?temporary.Value?(Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword.Temporary):Zenletia.Common.AST.Option.Empty:this.Temporary, this.Stage, name ?? this.Name, options ?? this.Options);
         // Links the new node to this one through the given tracker token source, so copies can be
         // followed back to their source.
         this.TrackCopy(node, trackerTokenSource);
         return node;
      }
      /// <summary>
      /// Replaces all member nodes with the result of applying the given <see cref="Replacer"/>, and short circuits the replacement when the context returns true. 
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Each member goes through ctx.Apply, and the results are put together again through
         // SfEmit, so the replaced node is built the same way as a fresh one.
         return SfEmit.Instance.CreateDefineStage(ctx.Apply(this.Define), ctx.Apply(this.Temporary), ctx.Apply(this.Stage), ctx.Apply(this.Name), ctx.Apply(this.Options));
      }
      [ExcludeFromCodeCoverage]
      public override LanguageServices Services
      {
         get
         {
            return SfLanguageServices.Instance;
         }
      }
      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : Compound.CompoundSerializer<SfDefineStage>
      {
         public override long Key
         {
            get
            {
               return uniqueKey;
            }
         }
         
         /// <summary>
         /// The write order is Define, Temporary, Stage, Name, Options. CreateObject reads in
         /// exactly this order, so changing one without the other makes deserialized members land
         /// in the wrong fields.
         /// </summary>
         protected override void WriteChildren(SfDefineStage node, SerializerContext ctx)
         {
            ctx.Write(node.Define);
            node.Temporary.Serialize(ctx);
            ctx.Write(node.Stage);
            ctx.Write(node.Name);
            node.Options.Serialize(ctx);
            return;
         }
         
         protected override SfDefineStage CreateObject(SerializerContext ctx)
         {
            // Calls the unchecked constructor (note the trailing 0), so whatever the stream holds
            // is stored as is.
            return new SfDefineStage((global::Miberia.SnowFlake.Sql.Ast.SfKeyword)(ctx.Read()), Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (global::Miberia.SnowFlake.Sql.Ast.SfKeyword)(ctx.Read()), (Miberia.AnsiSql.AST.SqlName)(ctx.Read()), Sequence<global::Miberia.SnowFlake.Sql.Ast.ISfStageOption>.Read(ctx), 0);
         }
      }
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<SfDefineStage>
      {
         public Builder(SfDefineStage origin = default) : base(origin)
         {
            // The builder keeps only Temporary, Name and Options. Define and Stage are not
            // editable here and come back from the origin when BuildImpl copies it.
            if(origin is not null)
            {
               if(origin.Temporary.HasValue)
               {
                  // This line runs only when the option has a value, so it always stores true. If
                  // the origin had no TEMPORARY keyword, temporary stays null, and Copy treats
                  // null as keeping the origin's value.
                  temporary = origin.Temporary.HasValue;
               }
               this.name.Value = origin.Name;
               this.options = origin.Options;
            }
         }
         public override int TypeId
         {
            get
            {
               return SfConstants.DefineStage;
            }
         }
         private System.Nullable<bool> temporary;
         public System.Nullable<bool> Temporary
         {
            get
            {
               return temporary;
            }
            set
            {
               this.temporary = value;
               this.SetModified();
            }
         }
         private Member<Miberia.AnsiSql.AST.SqlName> name; 
         public Miberia.AnsiSql.AST.SqlName Name
         {
            get
            {
               return name.Value;
            }
            set
            {
               // Null is rejected here. The member can also hold a nested builder, which is set
               // through SetNameBuilder or GetNameBuilder.
               name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
         }
         /// <summary>
         /// Returns a builder for the Name property. If no value was set, the given factory will be used to initialize the value.
         /// </summary>
         public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return this.GetBuilder(factory, ref this.name);
         }
         /// <summary>
         /// Sets the given builder for the Name property. 
         /// </summary>
         public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
         where TNode : Miberia.AnsiSql.AST.SqlName
         {
            this.name.SetBuilder(builder, this);
         }
         /// <summary>
         /// Gets a mutable proxy for the Name property.
         /// </summary>
         public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
         {
            // Returns a proxy that reads and writes the name field by reference, so changes made
            // through it reach this builder.
            return CreateMemberProxy(this, static builder => ref builder.name);
         }
         private SequenceBuilder<ISfStageOption>? optionsBuilder;
         /// <summary>
         /// Gets the RawOption SequenceBuilder.
         /// </summary>
         public SequenceBuilder<Miberia.SnowFlake.Sql.Ast.ISfStageOption> OptionsBuilder
         {
            get
            {
               // Created lazily from the current options. Once created, BuildImpl builds from it
               // instead of from the options field.
               return optionsBuilder ?? (optionsBuilder = this.CreateSequenceBuilder(options));
            }
         }
         private Sequence<ISfStageOption> options;
         /// <summary>
         /// Sets the sequence of [ RawOption ]*.
         /// </summary>
         public Sequence<Miberia.SnowFlake.Sql.Ast.ISfStageOption> Options
         {
            get
            {
               return options;
            }
            set
            {
               this.options = value;
               this.SetModified();
               // Drops any existing sequence builder, so the sequence just assigned is the one
               // BuildImpl uses.
               this.optionsBuilder = default;
            }
         }
         protected override SfDefineStage BuildImpl()
         {
            if(this.Origin is not null)
            {
               // With an origin, the result is a Copy, so Define and Stage are kept and a null
               // temporary keeps the origin's TEMPORARY state.
               return this.Origin.Copy(this.temporary, this.name.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
            }
            try
            {
               // Without an origin, the node is emitted from the builder's name, temporary flag,
               // options and comments. Define and Stage are left to SfEmit.
               return SfEmit.Instance.DefineStage(
               this.name.GetValue(), 
               this.temporary, 
               this.optionsBuilder?.Build() ?? this.options , this.Comments);
            }
            catch(System.ArgumentNullException argNullEx)
            {
               // Turns a null-argument failure, for example when no Name was set, into the
               // builder's missing-member exception.
               throw this.GetMissingMemberException(argNullEx);
            }
         }
      }
   }
}
#pragma warning restore
#nullable restore
