/*
 * Defines an immutable syntax-tree node, derived from the loader transform option base, with three
 * required children: a keyword, a source field name and a data type size. Validating constructors
 * check all three for null before a protected constructor stores them. The serializer writes and
 * reads the children in slot order and rebuilds through the unchecked constructor. The Builder
 * holds only SourceField and Length: with an origin node it delegates to Copy, which keeps the
 * origin's keyword, and without one it hands the two values and the builder's comments to
 * OraEmit.StartofDefinition.
 */
namespace Miberia.Ora.Sql.Ast {
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using System;
  using System.Collections.Immutable;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;

  public class OraStartofDefinition : OraLoaderTransformOption {
    /// <summary>
    /// Slot 0; the Builder has no member for it, and Copy reuses it unchanged.
    /// </summary>
    public readonly OraKeyword Startof;

    /// <summary>
    /// Slot 1; replaceable through Copy or the Builder.
    /// </summary>
    public readonly SqlName SourceField;

    /// <summary>
    /// Slot 2; replaceable through Copy or the Builder, directly or through a nested builder.
    /// </summary>
    public readonly SqlDataTypeSize Length;

    public const string NodeName = "StartofDefinition";

    /// <summary>
    /// Created on the first read of Factory and cached.
    /// </summary>
    private static OraStartofDefinition.NodeFactory factory;

    /// <summary>
    /// MemberValidation returns true or throws, so the conditional always passes startof through;
    /// it exists only to run the check first in the chain.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraStartofDefinition(
        OraKeyword startof,
        SqlName sourceField,
        SqlDataTypeSize length) :
      this(
        MemberValidation(startof, sourceField, length) ? startof : null,
        sourceField,
        length,
        0) {
    }

    /// <summary>
    /// Checks in the order Startof, SourceField, Length and reports only the first null; for
    /// example, a null SourceField together with a null Length throws with parameter name
    /// "SourceField".
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        OraKeyword startof,
        SqlName sourceField,
        SqlDataTypeSize length) {
      string memberWithNullName =
        startof == null ? "Startof" :
        sourceField == null ? "SourceField" :
        length == null ? "Length" : null;
      if (memberWithNullName != null) {
        throw new ArgumentNullException(
          memberWithNullName,
          "OraStartofDefinition must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The filler int only distinguishes this unchecked overload; CreateObject relies on it to
    /// restore children without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraStartofDefinition(
        OraKeyword startof,
        SqlName sourceField,
        SqlDataTypeSize length,
        int __filler) :
      base(
        0) {
      this.Startof = startof;
      this.SourceField = sourceField;
      this.Length = length;
    }

    /// <summary>
    /// Validating form that also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraStartofDefinition(
          OraKeyword startof,
          SqlName sourceField,
          SqlDataTypeSize length,
          ref LocationInfo locationInfo) :
        this(
          ref locationInfo,
          MemberValidation(startof, sourceField, length) ? startof : null,
          sourceField,
          length) {
    }

    /// <summary>
    /// Passes isError false to the base, marking a regular node that carries a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraStartofDefinition(
        ref LocationInfo locationInfo,
        OraKeyword startof,
        SqlName sourceField,
        SqlDataTypeSize length) :
      base(
        ref locationInfo,
        false) {
      this.Startof = startof;
      this.SourceField = sourceField;
      this.Length = length;
    }

    /// <summary>
    /// Leaves all three children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraStartofDefinition(
        ref LocationInfo locationInfo,
        bool isError) :
      base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw text atoms, as NodeFactory does.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraStartofDefinition(
        Sequence<PlainAtom> text) :
      base(text) {
    }
    /// <summary>
    /// Error node at a location, with isError true and no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraStartofDefinition(
          ref LocationInfo locationInfo) :
        base(
          ref locationInfo,
          true) {
    }

    [ExcludeFromCodeCoverage]
    protected OraStartofDefinition(
        PlainAtom node) :
      base(
        node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return OraConstants.StartofDefinition;
      }
    }

    /// <summary>
    /// Index order Startof, SourceField, Length matches the serializer's order; indices outside 0
    /// to 2 throw ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(
        int index,
        ref Slot slot) {
      switch (index) {
      case 0:
        return slot.Fill(
          this.Startof);

      case 1:
        return slot.Fill(
          this.SourceField);

      case 2:
        return slot.Fill(
          this.Length);
      }
      throw new ArgumentException("Index out of bounds");
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 3;
      }
    }

    /// <summary>
    /// Hides the base Factory with one typed for this node and its Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Zenletia.Common.AST.Factory<OraStartofDefinition, OraStartofDefinition.Builder> Factory {
      get {
        return OraStartofDefinition.factory ?? (OraStartofDefinition.factory = new OraStartofDefinition.NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraStartofDefinition, OraStartofDefinition.Builder> {
      [ExcludeFromCodeCoverage]
      protected override OraStartofDefinition CreateErrorNode(ref LocationInfo location) {
        return new OraStartofDefinition(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraStartofDefinition CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraStartofDefinition(text);
      }

      [ExcludeFromCodeCoverage]
      public override OraStartofDefinition.Builder CreateBuilder(OraStartofDefinition node) {
        return new OraStartofDefinition.Builder(node);
      }
    }
    /// <summary>
    /// A null argument means "keep the current child", so Copy cannot clear a member; for example,
    /// Copy(length: x) yields a node with this node's Startof and SourceField and with Length x.
    /// The copy is then passed with the tracker source to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraStartofDefinition Copy(
        SqlName sourceField = null,
        SqlDataTypeSize length = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      OraStartofDefinition copy = OraEmit.Instance.CreateStartofDefinition(
        this.Startof, 
        sourceField ?? this.SourceField, 
        length ?? this.Length);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each child goes through the replacer context separately, the keyword included, and the
    /// results are reassembled through OraEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return OraEmit.Instance.CreateStartofDefinition(
          ctx.Apply(this.Startof),
          ctx.Apply(this.SourceField),
          ctx.Apply(this.Length));
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
        typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraStartofDefinition> {

      [ExcludeFromCodeCoverage]
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Write order must match the Read order in CreateObject; changing one without the other
      /// would hand children to the wrong parameters.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(OraStartofDefinition node, SerializerContext ctx) {
        ctx.Write<OraKeyword>(node.Startof);
        ctx.Write<SqlName>(node.SourceField);
        ctx.Write<SqlDataTypeSize>(node.Length);
      }
      /// <summary>
      /// Each cast assumes the stream order produced by WriteChildren; a mismatch throws
      /// InvalidCastException.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override OraStartofDefinition CreateObject(SerializerContext ctx) {
        return new OraStartofDefinition(
          (OraKeyword)ctx.Read(),
          (SqlName)ctx.Read(),
          (SqlDataTypeSize)ctx.Read(),
          0);
      }
    }

    private const long uniqueKey = 639276723778554086;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraStartofDefinition> {
      /// <summary>
      /// Copies SourceField and Length from the origin; the keyword is not copied because the
      /// builder has no member for it, and BuildImpl keeps it through Origin.Copy.
      /// </summary>
      public Builder(OraStartofDefinition origin = null) : base(origin) {
        if (origin != null) {
          this.sourceField.Value = origin.SourceField;
          this.length.Value = origin.Length;
        }
      }

      public override int TypeId {
        get {
          return OraConstants.StartofDefinition;
        }
      }

      private BaseBuilder.Member<SqlName> sourceField;
      public SqlName SourceField {
        get {
          return this.sourceField.Value;
        }
        // Null is rejected at assignment.
        set {
          this.sourceField.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SourceField value can't be null."), this);
        }
      }
      /// <summary>
      /// Returns a nested builder for SourceField through the base GetBuilder helper, passing the
      /// member by reference.
      /// </summary>
      public TBuilder GetSourceFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : SqlName 
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.sourceField);
      }
      public void SetSourceFieldBuilder<TNode>(IAstBuilder<TNode> builder) 
        where TNode : SqlName  {
        this.sourceField.SetBuilder(builder, this);
      }
      public MemberProxy<SqlName> GetSourceFieldSlot() {
        return CreateMemberProxy(this, builder => ref builder.sourceField);
      }
      private BaseBuilder.Member<SqlDataTypeSize> length;
      public SqlDataTypeSize Length {
        get {
          return this.length.Value;
        }
        // Null is rejected at assignment.
        set {
          this.length.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Length value can't be null."), this);
        }
      }
      /// <summary>
      /// Returns a nested builder for Length through the base GetBuilder helper, passing the member
      /// by reference.
      /// </summary>
      public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : SqlDataTypeSize 
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.length);
      }
      public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder) 
        where TNode : SqlDataTypeSize  {
        this.length.SetBuilder(builder, this);
      }
      /// <summary>
      /// Wraps the length member in a proxy through a by-reference accessor lambda.
      /// </summary>
      public MemberProxy<SqlDataTypeSize> GetLengthSlot() {
        return CreateMemberProxy(this, builder => ref builder.length);
      }
      
      /// <summary>
      /// Length is taken from its nested builder's Build result when one is attached, otherwise
      /// from the stored value; SourceField comes from GetValue. With an origin, the result is
      /// Origin.Copy, which keeps the origin's Startof and passes CopyTrackerToken on for copy
      /// tracking.
      /// </summary>
      protected override OraStartofDefinition BuildImpl() {
        if (this.Origin != null) {
          return this.Origin.Copy(
            this.sourceField.GetValue(),
            ((IBuilder<SqlDataTypeSize>)this.length.Builder)?.Build() ?? this.length.Value,
            this.CopyTrackerToken);
        }
        // Without an origin, the emitter receives no keyword argument and gets the builder's
        // Comments instead; an ArgumentNullException here is rethrown through
        // GetMissingMemberException, while the origin path above runs outside this try.
        try {
          return OraEmit.Instance.StartofDefinition(
            this.sourceField.GetValue(), 
            ((IBuilder<SqlDataTypeSize>)this.length.Builder)?.Build() ?? this.length.Value, 
            this.Comments);
        } catch (ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
