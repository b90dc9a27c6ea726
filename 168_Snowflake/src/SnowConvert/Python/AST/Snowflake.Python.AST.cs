/*
 * Defines two immutable syntax-tree node types for Python parameter groups that end in a
 * slash-comma-or-slash element: one holds only parameters without defaults, the other also holds
 * parameters with defaults. Each node checks that no member is null when built, exposes its
 * children through numbered slots, and makes altered copies through PyEmit. A nested Serializer
 * writes the children in a fixed order that its CreateObject reads back in that same order. A
 * nested Builder either edits a copy of an origin node or assembles a fresh node, and it turns
 * null-member failures into its own missing-member exception.
 */
using System;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;


[assembly: System.Diagnostics.CodeAnalysis.SuppressMessage("Code Style", "IDE0060", Justification = "Generated unused parameters.")]
namespace Snowflake.SnowConvert.Python.AST
{
/// <summary>
/// Node whose children are a sequence of parameters without defaults followed by one
/// slash-comma-or-slash node.
/// </summary>
public class PySlashNoDefault: PyCompound
{
   /// <summary/>
   public readonly Sequence<PyParamNoDefault> ParamsNoDefault;
   /// <summary/>
   public readonly PySlashCommaOrSlash SlashCommaOrSlash;
   /// <summary>Node name used to serialize and deserialize</summary>
   public const string NodeName = "SlashNoDefault";
   /// <summary>
   /// Cached factory, created on the first read of the Factory property and then reused.
   /// </summary>
   private static Factory467 factory;
   /// <summary>
   /// Returned by Serializer.Key to tag this node type in serialized data; it must differ from
   /// every other node type's key, including PySlashWithDefault's.
   /// </summary>
   private const long uniqueKey = 638309936253337550L;

   /// <summary>Get name of SlashNoDefault.</summary>
   public override string GetName()
   {
      // Name of the first parameter without a default, or null when that sequence is empty.
      return ParamsNoDefault.FirstOrDefault()?.GetName();
   }

/// <summary>Constructs a new PySlashNoDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal PySlashNoDefault(
         Sequence<PyParamNoDefault> paramsNoDefault,
         PySlashCommaOrSlash slashCommaOrSlash) : this(
            MemberValidation(paramsNoDefault, slashCommaOrSlash)? paramsNoDefault: default,
            slashCommaOrSlash: slashCommaOrSlash,
            __filler: 0)
   {
   }

/// <summary>
/// Called inside the constructor initializers of the internal constructors, so the null check runs
/// before any member is assigned.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private static bool MemberValidation(
         Sequence<PyParamNoDefault> paramsNoDefault,
         PySlashCommaOrSlash slashCommaOrSlash)
   {
      const string nullMembersMessage = "PySlashNoDefault must not contain null members.";
      // Picks the first null member in declaration order; for example, if both members are null,
      // the exception names ParamsNoDefault only.
      var nullArg =
         paramsNoDefault is null? nameof(ParamsNoDefault):
         slashCommaOrSlash is null? nameof(SlashCommaOrSlash):
         default(string);

      if(nullArg is not null)
         throw new System.ArgumentNullException(nullArg, nullMembersMessage);

      // Returning true lets the call sit in a ternary inside the constructor initializer; the
      // default branch is never reached because a failed check throws instead.
      return true;
   }

/// <summary>Protected constructor to break ambiguity.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashNoDefault(
         Sequence<PyParamNoDefault> paramsNoDefault,
         PySlashCommaOrSlash slashCommaOrSlash,
         int __filler): base(0)
   {
      // The unused __filler parameter separates this overload from the internal constructor with
      // the same member types; Serializer.CreateObject calls it with 0, so deserialized nodes skip
      // MemberValidation.
      this.ParamsNoDefault = paramsNoDefault;
      this.SlashCommaOrSlash = slashCommaOrSlash;
   }

/// <summary>Constructs a new PySlashNoDefault with location information.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal PySlashNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash, ref LocationInfo locationInfo): this(ref locationInfo,
            MemberValidation(paramsNoDefault, slashCommaOrSlash)? paramsNoDefault: default,
            slashCommaOrSlash)
   {
   }

/// <summary>Protected constructor to break ambiguity.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashNoDefault(ref LocationInfo locationInfo,
         Sequence<PyParamNoDefault> paramsNoDefault,
         PySlashCommaOrSlash slashCommaOrSlash): base(ref locationInfo, false)
   {
      this.ParamsNoDefault = paramsNoDefault;
      this.SlashCommaOrSlash = slashCommaOrSlash;
   }

/// <summary>Constructs a new error PySlashNoDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashNoDefault(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
   {
   }

/// <summary>Constructs a new error PySlashNoDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal PySlashNoDefault(Sequence<PlainAtom> text)
            : base(text)
   {
   }

/// <summary>Constructs a new error PySlashNoDefault with location information.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal PySlashNoDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
   {
   }
/// <summary>Constructs a new PySlashNoDefault with plain text.</summary>
	[SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors", Justification = "Node AST type setup.")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashNoDefault(PlainAtom node)
            : base(node)
   {
   }



/// <summary>
/// Same constant as Builder.TypeId, so the node and its builder agree on the node kind.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int AstType
   { get { return PyConstants.SlashNoDefault; } }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      // Slot 0 is the parameter sequence and slot 1 is the single slash child; index 2 or any
      // other value throws ArgumentException.
      switch(index)
      {
         case 0: return ParamsNoDefault.Fill(ref slot);
         case 1: return slot.Fill(SlashCommaOrSlash);
         default: throw new System.ArgumentException("Index out of bounds");
      }
   }

/// <summary>
/// Must equal the number of cases GetSlot accepts, which is 0 and 1.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int SlotCount { get { return 2; } }

/// <summary>Node factory for  SlashNoDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public static Factory<PySlashNoDefault, Builder> Factory
   { get { return factory ?? (factory = new Factory467()); } }

/// <summary>
/// Copy SlashNoDefault node replacing members with provided new values.
/// </summary>

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public PySlashNoDefault Copy(
      Sequence<PyParamNoDefault> paramsNoDefault =default,
      PySlashCommaOrSlash slashCommaOrSlash =default,
      ICopyTrackerTokenSource trackerTokenSource =default)
   {
      // A null argument keeps the current member, so Copy(slashCommaOrSlash: x) keeps
      // ParamsNoDefault and swaps only the slash child; a member cannot be cleared to null this
      // way.
      var node = PyEmit.Instance.CreateSlashNoDefault(
         paramsNoDefault ?? this.ParamsNoDefault,
         slashCommaOrSlash ?? this.SlashCommaOrSlash);
      // Links the new node to this one through TrackCopy, passing the caller's token source, which
      // may be null.
      TrackCopy(node, trackerTokenSource);
      return node;
   }

/// <summary>
/// Replace SlashNoDefault node using ReplacerContext.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx)
   {
      // Each child goes through ctx.Apply before the node is rebuilt; unlike Copy, no TrackCopy
      // call is made here.
      return PyEmit.Instance.CreateSlashNoDefault(ctx.Apply(ParamsNoDefault), ctx.Apply(SlashCommaOrSlash));
   }

/// <summary>
/// Private factory reached only through the static Factory property; it makes error nodes and
/// builders for this type.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private class Factory467: Factory<PySlashNoDefault, Builder>
   {
      /// <summary>
      /// Error node carrying only a location; its members stay unassigned.
      /// </summary>
      protected override PySlashNoDefault CreateErrorNode(ref LocationInfo location)
      {
         return new PySlashNoDefault(ref location);
      }

      /// <summary>
      /// Error node built from raw text atoms; its members stay unassigned.
      /// </summary>
      protected override PySlashNoDefault CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new PySlashNoDefault(text);
      }

      /// <summary>
      /// The builder starts from the given node, so building it goes through Copy.
      /// </summary>
      public override Builder CreateBuilder(PySlashNoDefault node)
      {
         return new Builder(node);
      }
   }

/// <summary>Defines the node serialization format.</summary>
/// <remarks>
/// See the base classes for method contracts.
/// Check SerializerContext write and read methods for accepted types.
/// </remarks>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
   internal class Serializer: CompoundSerializer<PySlashNoDefault>
   {
      /// <summary>
      /// Ties this serializer to the node type through the shared uniqueKey.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Write order must match the read order in CreateObject: the parameter sequence first, then
      /// the slash node.
      /// </summary>
      protected override void WriteChildren(PySlashNoDefault node, SerializerContext ctx)
      {
         node.ParamsNoDefault.Serialize(ctx);
         ctx.Write(node.SlashCommaOrSlash);
      }

      protected override PySlashNoDefault CreateObject(SerializerContext ctx)
      {
         // Reads the sequence and then the slash node, the same order WriteChildren used, and uses
         // the filler overload.
         return new PySlashNoDefault(
            Sequence<PyParamNoDefault>.Read(ctx),
            (PySlashCommaOrSlash)ctx.Read(),
            0);
      }
   }

/// <summary>Builder for PySlashNoDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<PySlashNoDefault>
   {
      /// <summary>
      /// Plain sequence value; it is used at build time only when no sequence builder has been
      /// created.
      /// </summary>
      private Sequence<PyParamNoDefault> paramsNoDefault;
      /// <summary>
      /// Created lazily by ParamsNoDefaultBuilder; when present, its Build result takes precedence
      /// over paramsNoDefault.
      /// </summary>
      private SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;
      /// <summary>
      /// Holds the slash member either as a value or through a child builder, reached by ref from
      /// the Get/Set builder methods and the slot proxy.
      /// </summary>
      private BaseBuilder.Member<PySlashCommaOrSlash> slashCommaOrSlash;

      /// <summary>Creates a new builder for PySlashNoDefault.</summary>
      public Builder(PySlashNoDefault origin = null): base(origin)
      {
         // With no origin, every member starts unset and must be supplied before Build.
         if(origin != null)
         {
			this.paramsNoDefault = origin.ParamsNoDefault;
			// Assigns Value directly instead of calling SetValue, so seeding from the origin does
			// not pass through the builder's SetValue path.
			this.slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
         }
      }

      /// <summary>AST type of the node to build</summary>
      public override int TypeId
      { get { return PyConstants.SlashNoDefault; } }

/// <summary> Gets the builder for ParamsNoDefault.</summary>
      public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder
      {
         // The sequence builder is seeded from the current sequence on first access; edits made
         // through it win over paramsNoDefault at build time.
         get { return paramsNoDefaultBuilder ?? (paramsNoDefaultBuilder = CreateSequenceBuilder(this.paramsNoDefault)); }
      }

/// <summary>Gets or sets ParamsNoDefault</summary>
      public Sequence<PyParamNoDefault> ParamsNoDefault
      {
			get { return paramsNoDefault; }
			set
			{
				// Accepts null, unlike the SlashCommaOrSlash setter; a null here later fails the
				// null-member check when building without an origin.
				this.paramsNoDefault = value;
				SetModified();
				// Drops any existing sequence builder so that its stale contents do not override
				// the value just assigned.
				this.paramsNoDefaultBuilder = null;
			}
      }

/// <summary>Gets or sets SlashCommaOrSlash</summary>
      public PySlashCommaOrSlash SlashCommaOrSlash
      {
			get { return slashCommaOrSlash.Value; }
			set
			{
				// Rejects null at assignment rather than waiting for Build.
				if (value == null)
					throw new System.ArgumentNullException(nameof(value), "SlashCommaOrSlash value can't be null.");
				// SetValue receives this builder, unlike the plain Value assignment used when
				// seeding from an origin.
				slashCommaOrSlash.SetValue(value, this);
			}
      }
      /// <summary>
      /// Returns a TBuilder for the slash member made through the given factory, with the member
      /// passed by ref so the builder is stored in it.
      /// </summary>
      public TBuilder GetSlashCommaOrSlashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PySlashCommaOrSlash where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PySlashCommaOrSlash, TNode, TBuilder>(factory, ref this.slashCommaOrSlash);

      /// <summary>
      /// Attaches a caller-made builder to the slash member; its result becomes the member's value
      /// at build time.
      /// </summary>
      public void SetSlashCommaOrSlashBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PySlashCommaOrSlash
            => SetBuilder(builder, ref this.slashCommaOrSlash);

      /// <summary>
      /// Proxy that reaches the member by ref; the static lambda captures nothing.
      /// </summary>
      public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
            => CreateMemberProxy(this, static (builder) => ref builder.slashCommaOrSlash);

/// <summary>Builds a new PySlashNoDefault node.</summary>
      protected override PySlashNoDefault BuildImpl()
      {
         // With an origin, building goes through Copy, so unset members fall back to the origin's
         // values and the copy is tracked with CopyTrackerToken.
         if(Origin != null)
            return Origin.Copy(
               paramsNoDefault: this.paramsNoDefaultBuilder?.Build() ?? this.paramsNoDefault,
               slashCommaOrSlash: this.slashCommaOrSlash.GetValue(),
               trackerTokenSource: CopyTrackerToken);

         // Without an origin, nothing fills unset members, so a null member makes node creation
         // fail.
         try
         {
            return PyEmit.Instance.SlashNoDefault(
            slashCommaOrSlash: this.slashCommaOrSlash.GetValue(),
            paramsNoDefault: this.paramsNoDefaultBuilder?.Build()??this.paramsNoDefault
            );
         }
         catch(System.ArgumentNullException e)
         {
            // An ArgumentNullException from node creation is rethrown as the exception
            // GetMissingMemberException builds from it.
            throw GetMissingMemberException(e);
         }
      }
   }

}

/// <summary>
/// Node whose children are parameters without defaults, then parameters with defaults, then one
/// slash-comma-or-slash node.
/// </summary>
public class PySlashWithDefault: PyCompound
{
   /// <summary/>
   public readonly Sequence<PyParamNoDefault> ParamsNoDefault;
   /// <summary/>
   public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
   /// <summary/>
   public readonly PySlashCommaOrSlash SlashCommaOrSlash;
   /// <summary>Node name used to serialize and deserialize</summary>
   public const string NodeName = "SlashWithDefault";
   /// <summary>
   /// Cached factory, created on the first read of the Factory property.
   /// </summary>
   private static Factory468 factory;
   /// <summary>
   /// Serializer.Key for this type; it must not equal PySlashNoDefault's key.
   /// </summary>
   private const long uniqueKey = 638309936253338600L;

   /// <summary>Get name of SlashWithDefault.</summary>
   public override string GetName()
   {
      // Looks only at parameters without defaults: with an empty ParamsNoDefault and two defaulted
      // parameters, the result is null.
      return ParamsNoDefault.FirstOrDefault()?.GetName();
   }

/// <summary>Constructs a new PySlashWithDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal PySlashWithDefault(
         Sequence<PyParamNoDefault> paramsNoDefault,
         Sequence<PyParamWithDefault> paramsWithDefault,
         PySlashCommaOrSlash slashCommaOrSlash) : this(
            MemberValidation(paramsNoDefault, paramsWithDefault, slashCommaOrSlash)? paramsNoDefault: default,
            paramsWithDefault: paramsWithDefault,
            slashCommaOrSlash: slashCommaOrSlash,
            __filler: 0)
   {
   }

/// <summary>
/// Runs inside the internal constructors' initializers before any member is assigned.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private static bool MemberValidation(
         Sequence<PyParamNoDefault> paramsNoDefault,
         Sequence<PyParamWithDefault> paramsWithDefault,
         PySlashCommaOrSlash slashCommaOrSlash)
   {
      const string nullMembersMessage = "PySlashWithDefault must not contain null members.";
      // The first null in the order ParamsNoDefault, ParamsWithDefault, SlashCommaOrSlash is
      // reported; if only ParamsWithDefault and SlashCommaOrSlash are null, the exception names
      // ParamsWithDefault.
      var nullArg =
         paramsNoDefault is null? nameof(ParamsNoDefault):
         paramsWithDefault is null? nameof(ParamsWithDefault):
         slashCommaOrSlash is null? nameof(SlashCommaOrSlash):
         default(string);

      if(nullArg is not null)
         throw new System.ArgumentNullException(nullArg, nullMembersMessage);

      return true;
   }

/// <summary>Protected constructor to break ambiguity.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashWithDefault(
         Sequence<PyParamNoDefault> paramsNoDefault,
         Sequence<PyParamWithDefault> paramsWithDefault,
         PySlashCommaOrSlash slashCommaOrSlash,
         int __filler): base(0)
   {
      // Reached with __filler 0 from Serializer.CreateObject, so deserialized nodes skip
      // MemberValidation.
      this.ParamsNoDefault = paramsNoDefault;
      this.ParamsWithDefault = paramsWithDefault;
      this.SlashCommaOrSlash = slashCommaOrSlash;
   }

/// <summary>Constructs a new PySlashWithDefault with location information.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal PySlashWithDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash, ref LocationInfo locationInfo): this(ref locationInfo,
            MemberValidation(paramsNoDefault, paramsWithDefault, slashCommaOrSlash)? paramsNoDefault: default,
            paramsWithDefault,
            slashCommaOrSlash)
   {
   }

/// <summary>Protected constructor to break ambiguity.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashWithDefault(ref LocationInfo locationInfo,
         Sequence<PyParamNoDefault> paramsNoDefault,
         Sequence<PyParamWithDefault> paramsWithDefault,
         PySlashCommaOrSlash slashCommaOrSlash): base(ref locationInfo, false)
   {
      this.ParamsNoDefault = paramsNoDefault;
      this.ParamsWithDefault = paramsWithDefault;
      this.SlashCommaOrSlash = slashCommaOrSlash;
   }

/// <summary>Constructs a new error PySlashWithDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashWithDefault(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
   {
   }

/// <summary>Constructs a new error PySlashWithDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal PySlashWithDefault(Sequence<PlainAtom> text)
            : base(text)
   {
   }

/// <summary>Constructs a new error PySlashWithDefault with location information.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal PySlashWithDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
   {
   }
/// <summary>Constructs a new PySlashWithDefault with plain text.</summary>
	[SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors", Justification = "Node AST type setup.")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected PySlashWithDefault(PlainAtom node)
            : base(node)
   {
   }



/// <summary>
/// Must match Builder.TypeId.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int AstType
   { get { return PyConstants.SlashWithDefault; } }

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      // Slots follow member order: 0 is the parameters without defaults, 1 the parameters with
      // defaults, 2 the slash node; index 3 or more throws.
      switch(index)
      {
         case 0: return ParamsNoDefault.Fill(ref slot);
         case 1: return ParamsWithDefault.Fill(ref slot);
         case 2: return slot.Fill(SlashCommaOrSlash);
         default: throw new System.ArgumentException("Index out of bounds");
      }
   }

/// <summary>
/// Three slots, matching the cases GetSlot accepts.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int SlotCount { get { return 3; } }

/// <summary>Node factory for  SlashWithDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public static Factory<PySlashWithDefault, Builder> Factory
   { get { return factory ?? (factory = new Factory468()); } }

/// <summary>
/// Copy SlashWithDefault node replacing members with provided new values.
/// </summary>

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public PySlashWithDefault Copy(
      Sequence<PyParamNoDefault> paramsNoDefault =default,
      Sequence<PyParamWithDefault> paramsWithDefault =default,
      PySlashCommaOrSlash slashCommaOrSlash =default,
      ICopyTrackerTokenSource trackerTokenSource =default)
   {
      // A null argument keeps that member; Copy(paramsWithDefault: s) replaces only the defaulted
      // parameters.
      var node = PyEmit.Instance.CreateSlashWithDefault(
         paramsNoDefault ?? this.ParamsNoDefault,
         paramsWithDefault ?? this.ParamsWithDefault,
         slashCommaOrSlash ?? this.SlashCommaOrSlash);
      // Links the copy to this node through TrackCopy.
      TrackCopy(node, trackerTokenSource);
      return node;
   }

/// <summary>
/// Replace SlashWithDefault node using ReplacerContext.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx)
   {
      // Every child goes through ctx.Apply in slot order; no copy tracking is done here.
      return PyEmit.Instance.CreateSlashWithDefault(ctx.Apply(ParamsNoDefault), ctx.Apply(ParamsWithDefault), ctx.Apply(SlashCommaOrSlash));
   }

/// <summary>
/// Makes error nodes and builders for this type through the Factory property.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private class Factory468: Factory<PySlashWithDefault, Builder>
   {
      protected override PySlashWithDefault CreateErrorNode(ref LocationInfo location)
      {
         return new PySlashWithDefault(ref location);
      }

      protected override PySlashWithDefault CreateErrorNode(Sequence<PlainAtom> text)
      {
         return new PySlashWithDefault(text);
      }

      public override Builder CreateBuilder(PySlashWithDefault node)
      {
         return new Builder(node);
      }
   }

/// <summary>Defines the node serialization format.</summary>
/// <remarks>
/// See the base classes for method contracts.
/// Check SerializerContext write and read methods for accepted types.
/// </remarks>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
   internal class Serializer: CompoundSerializer<PySlashWithDefault>
   {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes both sequences and then the slash node; CreateObject must read them in exactly this
      /// order, or the two sequences are swapped or misread.
      /// </summary>
      protected override void WriteChildren(PySlashWithDefault node, SerializerContext ctx)
      {
         node.ParamsNoDefault.Serialize(ctx);
         node.ParamsWithDefault.Serialize(ctx);
         ctx.Write(node.SlashCommaOrSlash);
      }

      protected override PySlashWithDefault CreateObject(SerializerContext ctx)
      {
         // Reads in write order and uses the filler overload.
         return new PySlashWithDefault(
            Sequence<PyParamNoDefault>.Read(ctx),
            Sequence<PyParamWithDefault>.Read(ctx),
            (PySlashCommaOrSlash)ctx.Read(),
            0);
      }
   }

/// <summary>Builder for PySlashWithDefault.</summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<PySlashWithDefault>
   {
      /// <summary>
      /// Sequence value used only while no matching sequence builder exists; the same applies to
      /// the with-default pair below.
      /// </summary>
      private Sequence<PyParamNoDefault> paramsNoDefault;
      private SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;
      private Sequence<PyParamWithDefault> paramsWithDefault;
      private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
      /// <summary>
      /// Slash member holding either a value or a child builder.
      /// </summary>
      private BaseBuilder.Member<PySlashCommaOrSlash> slashCommaOrSlash;

      /// <summary>Creates a new builder for PySlashWithDefault.</summary>
      public Builder(PySlashWithDefault origin = null): base(origin)
      {
         if(origin != null)
         {
         this.paramsNoDefault = origin.ParamsNoDefault;
         this.paramsWithDefault = origin.ParamsWithDefault;
			// Seeded without SetValue, so creating the builder from an origin does not go through
			// the SetValue path.
			this.slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
         }
      }

      /// <summary>AST type of the node to build</summary>
      public override int TypeId
      { get { return PyConstants.SlashWithDefault; } }

/// <summary> Gets the builder for ParamsNoDefault.</summary>
      public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder
      {
         // Lazily seeded from paramsNoDefault; later edits through it take precedence at build
         // time.
         get { return paramsNoDefaultBuilder ?? (paramsNoDefaultBuilder = CreateSequenceBuilder(this.paramsNoDefault)); }
      }

/// <summary>Gets or sets ParamsNoDefault</summary>
      public Sequence<PyParamNoDefault> ParamsNoDefault
      {
			get { return paramsNoDefault; }
			set
			{
				this.paramsNoDefault = value;
				SetModified();
				// Clears the sequence builder so that it cannot shadow the newly assigned
				// sequence.
				this.paramsNoDefaultBuilder = null;
			}
      }

/// <summary> Gets the builder for ParamsWithDefault.</summary>
      public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder
      {
         // Lazily seeded from paramsWithDefault; its Build result replaces that value at build
         // time.
         get { return paramsWithDefaultBuilder ?? (paramsWithDefaultBuilder = CreateSequenceBuilder(this.paramsWithDefault)); }
      }

/// <summary>Gets or sets ParamsWithDefault</summary>
      public Sequence<PyParamWithDefault> ParamsWithDefault
      {
			get { return paramsWithDefault; }
			set
			{
				this.paramsWithDefault = value;
				SetModified();
				// Clears the with-default sequence builder for the same reason.
				this.paramsWithDefaultBuilder = null;
			}
      }

/// <summary>Gets or sets SlashCommaOrSlash</summary>
      public PySlashCommaOrSlash SlashCommaOrSlash
      {
			get { return slashCommaOrSlash.Value; }
			set
			{
				// Null is rejected immediately, while both sequence setters accept null.
				if (value == null)
					throw new System.ArgumentNullException(nameof(value), "SlashCommaOrSlash value can't be null.");
				slashCommaOrSlash.SetValue(value, this);
			}
      }
      /// <summary>
      /// Returns a typed child builder for the slash member, stored in the member through the ref
      /// argument.
      /// </summary>
      public TBuilder GetSlashCommaOrSlashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PySlashCommaOrSlash where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PySlashCommaOrSlash, TNode, TBuilder>(factory, ref this.slashCommaOrSlash);

      /// <summary>
      /// Attaches an external builder to the slash member.
      /// </summary>
      public void SetSlashCommaOrSlashBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PySlashCommaOrSlash
            => SetBuilder(builder, ref this.slashCommaOrSlash);

      /// <summary>
      /// By-ref proxy to the slash member.
      /// </summary>
      public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
            => CreateMemberProxy(this, static (builder) => ref builder.slashCommaOrSlash);

/// <summary>Builds a new PySlashWithDefault node.</summary>
      protected override PySlashWithDefault BuildImpl()
      {
         // With an origin, unset members fall back to the origin's values through Copy's null
         // coalescing, and the copy is tracked.
         if(Origin != null)
            return Origin.Copy(
               paramsNoDefault: this.paramsNoDefaultBuilder?.Build() ?? this.paramsNoDefault,
               paramsWithDefault: this.paramsWithDefaultBuilder?.Build() ?? this.paramsWithDefault,
               slashCommaOrSlash: this.slashCommaOrSlash.GetValue(),
               trackerTokenSource: CopyTrackerToken);

         try
         {
            // Arguments are passed by name, so their order need not match the parameters, but they
            // are evaluated left to right, meaning the slash value is read before either sequence
            // builder is built.
            return PyEmit.Instance.SlashWithDefault(
            slashCommaOrSlash: this.slashCommaOrSlash.GetValue(),
            paramsNoDefault: this.paramsNoDefaultBuilder?.Build()??this.paramsNoDefault,
            paramsWithDefault: this.paramsWithDefaultBuilder?.Build()??this.paramsWithDefault
            );
         }
         catch(System.ArgumentNullException e)
         {
            // A null member is reported through GetMissingMemberException instead of the raw
            // ArgumentNullException.
            throw GetMissingMemberException(e);
         }
      }
   }

}

}
