/*
 * An immutable syntax-tree node that pairs a format keyword with a format name and exposes them to
 * generic tree code as two ordered slots. The checked constructors reject null members, while the
 * protected __filler constructor and the error constructors skip that check. Copies and
 * replacements are rebuilt through PgEmit.Instance rather than by a direct constructor call. A
 * MEF-exported serializer writes and reads the two members in one fixed order. The nested Builder
 * edits only FormatName and keeps the origin's Format when it copies from one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class PgCopyWithFormat : PgCompound, IPgCopyWithOption
  {
    public readonly SqlKeyword Format;
    public readonly SqlName FormatName;

    public const string NodeName = "CopyWithFormat";
    /// <summary>
    /// Created on the first read of Factory and reused by every later read.
    /// </summary>
    private static PgCopyWithFormat.NodeFactory factory;
    private const long uniqueKey = 639276723731617427;


    [ExcludeFromCodeCoverage]
    internal PgCopyWithFormat(SqlKeyword format, SqlName formatName): this(MemberValidation(format, formatName) ? format : null, formatName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword format, SqlName formatName)
    {
      // Format is checked before FormatName, so when both are null the exception names only
      // Format.
      string message = format is null ? "Format" : formatName is null ? "FormatName" : null;
      if (message != null)
      {
        throw new ArgumentNullException(message, "PgCopyWithFormat must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFormat(SqlKeyword format, SqlName formatName, int __filler): base(0)
    {
      Format = format;
      FormatName = formatName;
    }

    [ExcludeFromCodeCoverage]
    internal PgCopyWithFormat(SqlKeyword format, SqlName formatName, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(format, formatName) ? format : null, formatName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFormat(ref LocationInfo locationInfo, SqlKeyword format, SqlName formatName): base(ref locationInfo, false)
    {
      Format = format;
      FormatName = formatName;
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFormat(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms; Format and FormatName are left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgCopyWithFormat(Sequence<PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// Error node with only a location; both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgCopyWithFormat(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgCopyWithFormat(PlainAtom node): base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PgConstants.CopyWithFormat; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order is 0 for Format and 1 for FormatName, in line with SlotCount of 2; any other
      // index, negative ones included, throws.
      switch (index)
      {
        case 0: return slot.Fill(Format);
        case 1: return slot.Fill(FormatName);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PgCopyWithFormat, PgCopyWithFormat.Builder> Factory
    {
      get
      {
        // Lazy initialization with no locking: the first caller creates the factory and later
        // callers reuse it.
        return (factory ?? (factory = new NodeFactory()));
      }
    }

    [ExcludeFromCodeCoverage]
    public new PgCopyWithFormat Copy(Miberia.AnsiSql.AST.SqlName formatName = default(Miberia.AnsiSql.AST.SqlName), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null formatName means keep the current name, so Copy() with no arguments rebuilds an
      // equal node, and Copy(n) keeps Format and swaps in n; Format itself cannot be changed here.
      PgCopyWithFormat result = PgEmit.Instance.CreateCopyWithFormat(Format, (formatName ?? FormatName));
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each member goes through ctx.Apply, so a replacement inside either child yields a new
      // parent emitted through PgEmit.
      return PgEmit.Instance.CreateCopyWithFormat(ctx.Apply(this.Format), ctx.Apply(this.FormatName));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCopyWithFormat, PgCopyWithFormat.Builder>
    {
      protected override PgCopyWithFormat CreateErrorNode(ref LocationInfo location)
      {
        return new PgCopyWithFormat(ref location);
      }

      protected override PgCopyWithFormat CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgCopyWithFormat(text);
      }

      public override PgCopyWithFormat.Builder CreateBuilder(PgCopyWithFormat node)
      {
        return new PgCopyWithFormat.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PgCopyWithFormat>
    {
      public override long Key
      {
        // Reports the class constant uniqueKey to the serializer framework.
        get { return PgCopyWithFormat.uniqueKey; }
      }

      protected override void WriteChildren(PgCopyWithFormat node, SerializerContext ctx)
      {
        // The write order must match the reads in CreateObject: Format first, then FormatName.
        ctx.Write(node.Format);
        ctx.Write(node.FormatName);
      }

      protected override PgCopyWithFormat CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the first Read yields Format and the second
        // FormatName; the casts throw InvalidCastException if the stream holds other node types
        // there.
        return new PgCopyWithFormat(
          (SqlKeyword)ctx.Read(),
          (SqlName)ctx.Read(),
          __filler: 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PgCopyWithFormat>
    {
      /// <summary>
      /// Only FormatName is editable; Format comes from the origin when building a copy.
      /// </summary>
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> formatName;

      public Builder(PgCopyWithFormat origin = null): base(origin)
      {
        if (origin is object)
        {
          // Seeds the member from the origin, so an untouched builder reproduces the origin's
          // name.
          this.formatName.Value = origin.FormatName;
        }
      }

      #region IBuilder

      public override int TypeId
      {
        get { return PgConstants.CopyWithFormat; }
      }

      #endregion IBuilder

      #region Properties

      public Miberia.AnsiSql.AST.SqlName FormatName
      {
        get { return formatName.Value; }
        // Null is rejected at assignment rather than at Build time.
        set { formatName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FormatName value can't be null."), this); }
      }

      public TBuilder GetFormatNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref formatName);
      }

      public void SetFormatNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
      {
        formatName.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetFormatNameSlot()
      {
        // The static lambda returns a ref to the field, so the proxy reads and writes this
        // builder's own member.
        return CreateMemberProxy(this, static builder => ref builder.formatName);
      }

      #endregion Properties

      #region Build

      protected override PgCopyWithFormat BuildImpl()
      {
        // With an origin, the result is a copy that keeps the origin's Format; without one, a new
        // node is emitted along with the builder's comments.
        if (Origin is object)
        {
          return Origin.Copy(formatName.GetValue(), CopyTrackerToken);
        }
        else
        {
          try
          {
            return PgEmit.Instance.CopyWithFormat(formatName.GetValue(), Comments);
          }
          catch (ArgumentNullException ex)
          {
            // An ArgumentNullException raised while emitting, such as one for a null member, is
            // rethrown as the framework's missing-member exception.
            throw GetMissingMemberException(ex);
          }
        }
      }

      #endregion Build
    }
  }
}
