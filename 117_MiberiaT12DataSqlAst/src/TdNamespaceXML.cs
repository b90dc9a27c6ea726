/*
 * Represents a namespace clause node holding a keyword and an expression for the XML URL, as one
 * concrete TdNamespaceOrNo. Checked constructors refuse null children, while the filler and error
 * constructors skip that check for deserialization and error recovery. The framework reads the two
 * children through GetSlot, rebuilds them in Replace, and stores them through the nested
 * Serializer. The nested Builder edits only XmlUrl and keeps the keyword from its origin node.
 */
namespace Miberia.T12Data.Sql.Ast
{
  using System;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;
  
  public class TdNamespaceXML : TdNamespaceOrNo
  {
    public const string NodeName = "NamespaceXML";
    private static NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value to mark the type in serialized data, so it must not
    /// collide with another node type's key.
    /// </summary>
    private const long uniqueKey = 639276723624140889L;
    public readonly TdKeyword Namespace;
    public readonly SqlExpr XmlUrl;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] internal TdNamespaceXML(TdKeyword @namespace, SqlExpr xmlUrl) : this(MemberValidation(@namespace, xmlUrl) ? @namespace : null, xmlUrl, 0)
    {
    }

    /// <summary>
    /// When both arguments are null, the exception names Namespace, because that check comes first.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] private static bool MemberValidation(TdKeyword @namespace, SqlExpr xmlUrl)
    {
      string arg = @namespace == null ? "Namespace" : xmlUrl == null ? "XmlUrl" : null;
      if (arg != null)
      {
        throw new ArgumentNullException(arg, "TdNamespaceXML must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int argument only separates this overload from the checked two-argument one. The
    /// Serializer uses this path, so no null check applies to deserialized children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceXML(TdKeyword @namespace, SqlExpr xmlUrl, int __filler) : base(0)
    {
      this.Namespace = @namespace;
      this.XmlUrl = xmlUrl;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] internal TdNamespaceXML(TdKeyword @namespace, SqlExpr xmlUrl, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@namespace, xmlUrl) ? @namespace : null, xmlUrl)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceXML(ref LocationInfo locationInfo, TdKeyword @namespace, SqlExpr xmlUrl) : base(ref locationInfo, false)
    {
      this.Namespace = @namespace;
      this.XmlUrl = xmlUrl;
    }

    /// <summary>
    /// None of the constructors from here down assign Namespace or XmlUrl, so both stay null on
    /// error and raw-text nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceXML(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected internal TdNamespaceXML(Sequence<PlainAtom> text) : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected internal TdNamespaceXML(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceXML(PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override int AstType
    {
      get
      {
        return TdConstants.NamespaceXML;
      }
    }

    /// <summary>
    /// Slot 0 is the keyword and slot 1 the URL expression, in source order. SlotCount returns 2 to
    /// match, and any other index throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.Namespace);
      }
      if (index == 1)
      {
        return slot.Fill(this.XmlUrl);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public static Factory<TdNamespaceXML, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Namespace is always carried over from this node. A null xmlUrl means keep the current
    /// XmlUrl, so the URL cannot be removed by copying. TrackCopy records the new node against this
    /// one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public TdNamespaceXML Copy(SqlExpr xmlUrl = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdNamespaceXML node = TdEmit.Instance.CreateNamespaceXML(this.Namespace, xmlUrl ?? this.XmlUrl);
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// The replacer is applied to each child, and a node is made from what it returns, leaving this
    /// node's readonly fields unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateNamespaceXML(ctx.Apply(this.Namespace), ctx.Apply(this.XmlUrl));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] private class NodeFactory : Factory<TdNamespaceXML, Builder>
    {
      protected override TdNamespaceXML CreateErrorNode(ref LocationInfo location)
      {
        return new TdNamespaceXML(ref location);
      }

      protected override TdNamespaceXML CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdNamespaceXML(text);
      }

      public override Builder CreateBuilder(TdNamespaceXML node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<TdNamespaceXML>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Write order is Namespace, then XmlUrl, and CreateObject relies on reading them back in
      /// that order.
      /// </summary>
      protected override void WriteChildren(TdNamespaceXML node, SerializerContext ctx)
      {
        ctx.Write(node.Namespace);
        ctx.Write(node.XmlUrl);
      }

      protected override TdNamespaceXML CreateObject(SerializerContext ctx)
      {
        // The left-to-right evaluation of arguments makes the first Read the keyword and the
        // second the URL expression.
        return new TdNamespaceXML((TdKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public class Builder : CompoundBuilder<TdNamespaceXML>
    {
      private BaseBuilder.Member<SqlExpr> xmlUrl;

      /// <summary>
      /// Seeding from the origin means an unchanged builder produces a copy with the same XmlUrl.
      /// </summary>
      public Builder(TdNamespaceXML origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.xmlUrl.Value = origin.XmlUrl;
        }
      }

      public override int TypeId
      {
        get
        {
          return TdConstants.NamespaceXML;
        }
      }

      public SqlExpr XmlUrl
      {
        get
        {
          return this.xmlUrl.Value;
        }
        set
        {
          // A null value is rejected before it reaches the member.
          this.xmlUrl.SetValue(value ?? throw new System.ArgumentNullException("value", "XmlUrl value can't be null."), this);
        }
      }

      public TBuilder GetXmlUrlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.xmlUrl);
      }

      public void SetXmlUrlBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        this.xmlUrl.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetXmlUrlSlot()
      {
        // The proxy reaches the xmlUrl field through a ref-returning lambda, so writes through it
        // change this builder.
        return CreateMemberProxy<Builder, SqlExpr>(this, t => ref t.xmlUrl);
      }

      /// <summary>
      /// Given an origin, Copy reuses its Namespace, and a null xmlUrl value falls back to the
      /// origin's XmlUrl; Comments are not applied on this path. Without an origin, TdEmit builds
      /// from the URL and Comments, and a null URL surfaces as the builder's missing-member
      /// exception.
      /// </summary>
      protected override TdNamespaceXML BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(this.xmlUrl.GetValue(), CopyTrackerToken);
        }
        try
        {
          return TdEmit.Instance.NamespaceXML(this.xmlUrl.GetValue(), Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
