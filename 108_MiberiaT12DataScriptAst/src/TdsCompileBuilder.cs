/*
 * Supplies the mutable builder for COMPILE nodes. The optional operators are stored as bool? flags
 * that can be true, false or null. FileName and With are members that hold either a finished node
 * or a nested builder. If the builder was created from an existing node, BuildImpl produces the
 * result by calling Copy on that origin. Otherwise it builds a new node through
 * TdsEmit.Instance.Compile and passes along the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast;

public partial class TdsCompile
{
  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<TdsCompile>
  {
    /// <summary>
    /// Null means no choice was made. BuildImpl passes these flags straight to Copy or Compile.
    /// </summary>
    private bool? point;
    private bool? equals;
    private BaseBuilder.Member<TdsPath> fileName;
    private BaseBuilder.Member<TdsWithParameter> with;
    public bool? Point
    {
      get
      {
        return this.point;
      }
      set
      {
        this.point = value;
        // Marks the builder as changed once the flag is stored.
        base.SetModified();
      }
    }
    public bool? Equals
    {
      get
      {
        return this.equals;
      }
      set
      {
        this.equals = value;
        base.SetModified();
      }
    }
    public TdsPath FileName
    {
      get
      {
        return this.fileName.Value;
      }
      set
      {
        // FileName is required, so null is rejected when it is assigned.
        this.fileName.SetValue(value ?? throw new ArgumentNullException("value", "FileName value can't be null."), this);
      }
    }

    public TBuilder GetFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsPath where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsPath, TNode, TBuilder>(factory, ref this.fileName);
    }
    /// <summary>
    /// Convenience overload that uses TdsPath's own factory for the nested builder.
    /// </summary>
    public TdsPath.Builder GetFileNameBuilder()
    {
        return this.GetFileNameBuilder<TdsPath, TdsPath.Builder>(TdsPath.Factory);
    }
    public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsPath
    {
      this.fileName.SetBuilder((IAstBuilder<TdsPath>) builder, this);
    }
    public MemberProxy<TdsPath> GetFileNameSlot()
    {
      return BaseBuilder.CreateMemberProxy<TdsCompile.Builder, TdsPath>(this, TdsCompile.Builder.MemberAccessors.FileNameAccessor ?? (TdsCompile.Builder.MemberAccessors.FileNameAccessor = new BaseBuilder.MemberAccessor<TdsPath, TdsCompile.Builder>(TdsCompile.Builder.MemberAccessors.Instance.GetFileName)));
    }
    public TdsWithParameter With
    {
      get
      {
        return this.with.Value;
      }
      set
      {
        // Unlike FileName, With accepts null because the WITH parameter is optional.
        this.with.SetValue(value, this);
      }
    }

    public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsWithParameter where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsWithParameter, TNode, TBuilder>(factory, ref this.with);
    }
    public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsWithParameter
    {
      this.with.SetBuilder((IAstBuilder<TdsWithParameter>) builder, this);
    }
    public MemberProxy<TdsWithParameter> GetWithSlot()
    {
      return BaseBuilder.CreateMemberProxy<TdsCompile.Builder, TdsWithParameter>(this, TdsCompile.Builder.MemberAccessors.WithAccessor ?? (TdsCompile.Builder.MemberAccessors.WithAccessor = new BaseBuilder.MemberAccessor<TdsWithParameter, TdsCompile.Builder>(TdsCompile.Builder.MemberAccessors.Instance.GetWith)));
    }
    public Builder(TdsCompile origin = null) : base(origin)
    {
      if (origin == null)
      {
        return;
      }
      // A present operator becomes true. An absent one leaves the flag null, which Copy treats as
      // "keep the origin's value", so an untouched builder reproduces its origin.
      bool value = origin.Point.HasValue;
      if (value)
      {
        this.point = new bool?(origin.Point.HasValue);
      }
      value = origin.Equals.HasValue;
      if (value)
      {
        this.equals = new bool?(origin.Equals.HasValue);
      }
      this.fileName.Value = origin.FileName;
      // With is copied only when present. Otherwise the member stays at its default.
      value = origin.With.HasValue;
      if (value)
      {
        this.with.Value = origin.With.Value;
      }
    }
    public override int TypeId
    {
      get
      {
        return TdsConstants.Compile;
      }
    }

    protected override TdsCompile BuildImpl()
    {
      if (base.Origin != null)
      {
        // With is always wrapped in a non-null Option?, so Copy takes the builder's value instead
        // of the origin's With. For FileName and With, a nested builder takes precedence over
        // stored values.
        return base.Origin.Copy(this.point, this.equals, (this.fileName.Builder != null) ? this.fileName.Builder.Build() : this.fileName.Value, new Option<TdsWithParameter>?(Option.New<TdsWithParameter>((this.with.Builder != null) ? this.with.Builder.Build() : this.with.Value)), base.CopyTrackerToken);
      }
      TdsCompile Build;
      // Any ArgumentNullException raised while building is converted to the builder's
      // missing-member exception.
      try
      {
        Build = TdsEmit.Instance.Compile(this.point, this.equals, (this.fileName.Builder != null) ? this.fileName.Builder.Build() : this.fileName.Value, (this.with.Builder != null) ? this.with.Builder.Build() : this.with.Value, base.Comments);
      }
      catch (ArgumentNullException inner)
      {
        throw base.GetMissingMemberException(inner);
      }
      return Build;
    }

    [Serializable]
    internal sealed class MemberAccessors
    {
      public static BaseBuilder.MemberAccessor<TdsPath, TdsCompile.Builder> FileNameAccessor;
      public static BaseBuilder.MemberAccessor<TdsWithParameter, TdsCompile.Builder> WithAccessor;
      public static readonly TdsCompile.Builder.MemberAccessors Instance = new TdsCompile.Builder.MemberAccessors();

      public MemberAccessors()
      {
      }

      /// <summary>
      /// Both accessors return the builder's members by ref, so member proxies read and write them
      /// in place. The static accessor fields are filled on first use.
      /// </summary>
      internal ref BaseBuilder.Member<TdsPath> GetFileName(TdsCompile.Builder builder)
      {
        return ref builder.fileName;
      }

      internal ref BaseBuilder.Member<TdsWithParameter> GetWith(TdsCompile.Builder builder)
      {
        return ref builder.with;
      }
    }

  }
}
