using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast 
{
   public class PgAnalyzeSkipLocked : PgCompound, IPgAnalyzeOption
   {
      public readonly PgKeyword Skip_locked;

      // Node name with same case as type name. Use this to access the node name
      // without having to create an instance.
      public const string NodeName = "AnalyzeSkipLocked";
    
      // Define the node's factory as a private static field. Access to it is provided
      // through a static read-only property named Factory.
      private static NodeFactory factory = null;
    
      // Use a unique universal key from https://codebeautify.org/generate-random-16-digit-number
      // Use that same value for the serializer as well to keep them in sync.
      private const long uniqueKey = 639276723731537612L;

      [ExcludeFromCodeCoverage]
      internal PgAnalyzeSkipLocked (PgKeyword skip_locked)
         : this(MemberValidation(skip_locked)? skip_locked : null, 0)
      {}
      
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation (PgKeyword skip_locked)
      {
         string failedArgument = null;
         if (skip_locked == null) failedArgument = "Skip_locked";
         if (failedArgument != null) 
            throw new System.ArgumentNullException(failedArgument, "PgAnalyzeSkipLocked must not contain null members.");
         return true;
      }

      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSkipLocked (PgKeyword skip_locked, int __filler): base(0)
      {
         Skip_locked = skip_locked;
      }

      [ExcludeFromCodeCoverage]
      internal PgAnalyzeSkipLocked (PgKeyword skip_locked, ref LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(skip_locked) ? skip_locked : null)
      {}

      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSkipLocked (ref LocationInfo locationInfo, PgKeyword skip_locked)
         : base(ref locationInfo, false)
      {
         Skip_locked = skip_locked;
      }
      
      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSkipLocked (ref LocationInfo locationInfo, bool isError)
         : base (ref locationInfo, isError)
      { }
      
      [ExcludeFromCodeCoverage]
      protected internal PgAnalyzeSkipLocked (Sequence<PlainAtom> text)
         : base (text)
      { }
      
      [ExcludeFromCodeCoverage]
      protected internal PgAnalyzeSkipLocked (ref LocationInfo locationInfo)
         : base (ref locationInfo, true)
      { }
      
      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSkipLocked (PlainAtom node)
         : base (node)
      { }

      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get { return PgConstants.AnalyzeSkipLocked; }
      }

      [ExcludeFromCodeCoverage]
      protected override int GetSlot (int index, ref Slot slot)
      {
         switch(index) 
         {
            // Slot 0 is the only child. SlotCount must stay in step with this switch.
            case 0: return slot.Fill(Skip_locked);
            default: throw new System.ArgumentException("Index out of bounds");
         }
      }
      
      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         get { return 1; }
      }

      /// <summary>
      /// Gets the node factory. This factory is used to create instances of the PgAnalyzeSkipLocked nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<PgAnalyzeSkipLocked, Builder> Factory
      {
         get 
         {
            // The factory is created lazily with no locking. Concurrent first access can create
            // more than one instance, and the last one assigned is kept.
            return PgAnalyzeSkipLocked.factory == null ? PgAnalyzeSkipLocked.factory = new NodeFactory() : PgAnalyzeSkipLocked.factory;
         }
      }
      
      /// <summary>
      /// Node factory for the PgAnalyzeSkipLocked nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<PgAnalyzeSkipLocked, Builder>
      {
         protected override PgAnalyzeSkipLocked CreateErrorNode(ref LocationInfo location)
         {
             return new PgAnalyzeSkipLocked(ref location);
         }
             
         protected override PgAnalyzeSkipLocked CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new PgAnalyzeSkipLocked(text);
         }
         
         public override Builder CreateBuilder(PgAnalyzeSkipLocked node)
         {
            return new Builder(node);
         }
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<PgAnalyzeSkipLocked>
      {
         public override long Key
         {
            get { return PgAnalyzeSkipLocked.uniqueKey; }
         }
         
         protected override void WriteChildren (PgAnalyzeSkipLocked node, SerializerContext ctx)
         {
            ctx.Write(node.Skip_locked);
         }

         protected override PgAnalyzeSkipLocked CreateObject (SerializerContext ctx)
         {
            // Uses the unvalidated constructor, so a null child read from the stream is stored
            // as-is rather than throwing.
            return  new PgAnalyzeSkipLocked((PgKeyword) ctx.Read(), 0);
         }
      }

      /// <summary>
      /// Create a copy of this node replacing any member with the provided value for that member. 
      /// </summary>
      /// <remarks>
      /// If trackerTokenSource is not null, the copy operation is tracked and a list of node
      /// map will be produced. The node map provides the mapping of nodes from the current
      /// tree-branch to the copy tree-branch.
      /// </remarks>
      [ExcludeFromCodeCoverage]
      public PgAnalyzeSkipLocked Copy (
         Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var copy = PgEmit.Instance.CreateAnalyzeSkipLocked(Skip_locked);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      /// <summary>
      /// Create a new node whose members are the result of applying the replacer context
      /// to each child node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
      {
         // The replacer is applied to the keyword, and the node is rebuilt through the emitter
         // rather than by changing fields, which are readonly.
         return PgEmit.Instance.CreateAnalyzeSkipLocked(
            ctx.Apply(Skip_locked));
      }
      
      [ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<PgAnalyzeSkipLocked>
      {
         public Builder(PgAnalyzeSkipLocked origin = null) : base(origin)
         { }

         public override int TypeId 
         { 
            get {
               return PgConstants.AnalyzeSkipLocked; 
            }
         }

         protected override PgAnalyzeSkipLocked BuildImpl()
         {
            // A builder with an origin returns a copy of that origin. Because the node has no
            // settable members, nothing else can change.
            if (this.Origin != null) 
            { 
               return this.Origin.Copy(this.CopyTrackerToken); 
            } 

            try
            {
               // Without an origin, the emitter supplies the keyword itself and only comments are
               // passed in. A missing-member failure is reported as a builder exception.
               return PgEmit.Instance.AnalyzeSkipLocked(
                   this.Comments);
            }
            catch(ArgumentNullException e)
            {
               throw this.GetMissingMemberException(e);
            }
         }
      }
   }
}

namespace Miberia.Pg.Sql.Ast 
{
   public class PgAnalyzeSpecification : PgCompound, IPgAnalyzeOption
   {
      public readonly SqlPunctuator Lpar;
      public readonly Sequence<IPgAnalyzeOption,SqlComma> Options;
      public readonly SqlPunctuator Rpar;

      // Node name with same case as type name. Use this to access the node name
      // without having to create an instance.
      public const string NodeName = "AnalyzeSpecification";
    
      // Define the node's factory as a private static field. Access to it is provided
      // through a static read-only property named Factory.
      private static NodeFactory factory = null;
    
      // Use a unique universal key from https://codebeautify.org/generate-random-16-digit-number
      // Use that same value for the serializer as well to keep them in sync.
      private const long uniqueKey = 639276723731539829L;

      [ExcludeFromCodeCoverage]
      internal PgAnalyzeSpecification (SqlPunctuator lpar, Sequence<IPgAnalyzeOption,SqlComma> options, SqlPunctuator rpar)
         : this(MemberValidation(lpar, options, rpar)? lpar : null, options, rpar, 0)
      {}
      
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation (SqlPunctuator lpar, Sequence<IPgAnalyzeOption,SqlComma> options, SqlPunctuator rpar)
      {
         string failedArgument = null;
         // Only the first null member is reported, checked in the order Lpar, Options, Rpar.
         if (lpar == null) failedArgument = "Lpar";
         else if (options == null) failedArgument = "Options";
         else if (rpar == null) failedArgument = "Rpar";
         if (failedArgument != null) 
            throw new System.ArgumentNullException(failedArgument, "PgAnalyzeSpecification must not contain null members.");
         return true;
      }

      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSpecification (SqlPunctuator lpar, Sequence<IPgAnalyzeOption,SqlComma> options, SqlPunctuator rpar, int __filler): base(0)
      {
         Lpar = lpar;
         Options = options;
         Rpar = rpar;
      }

      [ExcludeFromCodeCoverage]
      internal PgAnalyzeSpecification (SqlPunctuator lpar, Sequence<IPgAnalyzeOption,SqlComma> options, SqlPunctuator rpar, ref LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(lpar, options, rpar) ? lpar : null, options, rpar)
      {}

      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSpecification (ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<IPgAnalyzeOption,SqlComma> options, SqlPunctuator rpar)
         : base(ref locationInfo, false)
      {
         Lpar = lpar;
         Options = options;
         Rpar = rpar;
      }
      
      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSpecification (ref LocationInfo locationInfo, bool isError)
         : base (ref locationInfo, isError)
      { }
      
      [ExcludeFromCodeCoverage]
      protected internal PgAnalyzeSpecification (Sequence<PlainAtom> text)
         : base (text)
      { }
      
      [ExcludeFromCodeCoverage]
      protected internal PgAnalyzeSpecification (ref LocationInfo locationInfo)
         : base (ref locationInfo, true)
      { }
      
      [ExcludeFromCodeCoverage]
      protected PgAnalyzeSpecification (PlainAtom node)
         : base (node)
      { }

      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get { return PgConstants.AnalyzeSpecification; }
      }

      [ExcludeFromCodeCoverage]
      protected override int GetSlot (int index, ref Slot slot)
      {
         switch(index) 
         {
            case 0: return slot.Fill(Lpar);
            // The options sequence fills the slot itself, so this one slot can cover several
            // children and separators.
            case 1: return Options.Fill(ref slot);
            case 2: return slot.Fill(Rpar);
            default: throw new System.ArgumentException("Index out of bounds");
         }
      }
      
      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         // Must match the number of cases in GetSlot: Lpar, Options, Rpar.
         get { return 3; }
      }

      /// <summary>
      /// Gets the node factory. This factory is used to create instances of the PgAnalyzeSpecification nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<PgAnalyzeSpecification, Builder> Factory
      {
         get 
         {
            // The factory is created lazily with no locking. Concurrent first access can create
            // more than one instance, and the last one assigned is kept.
            return PgAnalyzeSpecification.factory == null ? PgAnalyzeSpecification.factory = new NodeFactory() : PgAnalyzeSpecification.factory;
         }
      }
      
      /// <summary>
      /// Node factory for the PgAnalyzeSpecification nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<PgAnalyzeSpecification, Builder>
      {
         protected override PgAnalyzeSpecification CreateErrorNode(ref LocationInfo location)
         {
             return new PgAnalyzeSpecification(ref location);
         }
             
         protected override PgAnalyzeSpecification CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new PgAnalyzeSpecification(text);
         }
         
         public override Builder CreateBuilder(PgAnalyzeSpecification node)
         {
            return new Builder(node);
         }
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<PgAnalyzeSpecification>
      {
         public override long Key
         {
            get { return PgAnalyzeSpecification.uniqueKey; }
         }
         
         /// <summary>
         /// The write order here is the binary layout. Changing it breaks reading data already
         /// serialized with this key.
         /// </summary>
         protected override void WriteChildren (PgAnalyzeSpecification node, SerializerContext ctx)
         {
            ctx.Write(node.Lpar);
            // The options sequence writes itself, separators included, instead of going through
            // ctx.Write as a single child.
            node.Options.Serialize(ctx);
            ctx.Write(node.Rpar);
         }

         protected override PgAnalyzeSpecification CreateObject (SerializerContext ctx)
         {
            // Reads must happen in the same order WriteChildren writes: Lpar, the options
            // sequence, then Rpar. The filler argument selects the constructor that skips null
            // validation.
            return  new PgAnalyzeSpecification((SqlPunctuator) ctx.Read(),
               Sequence<IPgAnalyzeOption,SqlComma>.Read(ctx),
               (SqlPunctuator) ctx.Read(), 0);
         }
      }

      /// <summary>
      /// Create a copy of this node replacing any member with the provided value for that member. 
      /// </summary>
      /// <remarks>
      /// If trackerTokenSource is not null, the copy operation is tracked and a list of node
      /// map will be produced. The node map provides the mapping of nodes from the current
      /// tree-branch to the copy tree-branch.
      /// </remarks>
      [ExcludeFromCodeCoverage]
      public PgAnalyzeSpecification Copy (
         Sequence<IPgAnalyzeOption,SqlComma> options = null, 
         Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // A null options argument keeps the current Options. Because of this, passing null cannot
         // clear the options.
         var copy = PgEmit.Instance.CreateAnalyzeSpecification(Lpar, options ?? Options, Rpar);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      /// <summary>
      /// Create a new node whose members are the result of applying the replacer context
      /// to each child node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
      {
         return PgEmit.Instance.CreateAnalyzeSpecification(
            ctx.Apply(Lpar),
            ctx.Apply<IPgAnalyzeOption,SqlComma>(Options),
            ctx.Apply(Rpar));
      }
      
      [ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<PgAnalyzeSpecification>
      {
         // All member fields are private. Access to it is provided through a correspondent member property.
         private Sequence<IPgAnalyzeOption,SqlComma> options;
         
         public Builder(PgAnalyzeSpecification origin = null) : base(origin)
         { 
            if (origin != null) 
            {
               // Seeds the editable options from the origin. Without this, BuildImpl would copy
               // the origin with null options, and Copy would then fall back to the origin's
               // options anyway.
               this.options = origin.Options;
            }
         }

         public override int TypeId 
         { 
            get {
               return PgConstants.AnalyzeSpecification; 
            }
         }

         private SequenceBuilder<IPgAnalyzeOption,SqlComma> optionsBuilder;
         public SequenceBuilder<IPgAnalyzeOption,SqlComma> OptionsBuilder
         {
            // The builder is created on first access, seeded from the current options, and cached.
            // Later edits through it win over Options in BuildImpl.
            get { return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(this.options)); }
         }

         public Sequence<IPgAnalyzeOption,SqlComma> Options
         {
            get { return this.options; }
            set 
            {   
               this.options = value;
               this.SetModified();
               // Dropping the cached builder keeps the assigned sequence from being overridden at
               // build time by a builder created from the earlier value.
               this.optionsBuilder = null;
            }
         }

         protected override PgAnalyzeSpecification BuildImpl()
         {
            if (this.Origin != null) 
            { 
               // With an origin, only Options can differ from it; Lpar and Rpar are always taken
               // from the origin. A built OptionsBuilder takes precedence over the Options
               // property, and that property is the fallback when no builder was requested.
               return this.Origin.Copy((this.optionsBuilder?.Build() ?? this.options), this.CopyTrackerToken); 
            } 

            try
            {
               // Without an origin, only the options and comments are passed, so the emitter
               // supplies the parentheses. A null options value surfaces as a missing-member
               // exception.
               return PgEmit.Instance.AnalyzeSpecification(
                   (this.optionsBuilder?.Build() ?? this.options),
                   this.Comments);
            }
            catch(ArgumentNullException e)
            {
               throw this.GetMissingMemberException(e);
            }
         }
      }
   }
}
