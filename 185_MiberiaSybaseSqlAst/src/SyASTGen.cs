/*
 * Defines the Sybase atom nodes for operators and several keyword families, and OperatorExt, which
 * maps Operator values to text. Each keyword class casts its own enum to the shared Keyword or
 * Operator kind, so the value keeps its number. A node is built either with AtomMetadata and
 * explicit text, or with EmitMetadata. In the EmitMetadata case SyOperator derives the text from
 * OperatorExt. Each class takes a node index once during type initialisation and exports a nested
 * MEF serializer whose Key is the class's own fixed number.
 */
using System;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
  {
  /// <summary>
  /// Binary operator node with no state of its own: kind storage, text lookup and SEquals all come
  /// from SyOperator.
  /// </summary>
  public class SyBinaryOperator: SyOperator, IUnfixedAtom
      {
    /// <summary>
    /// Returned by the nested Serializer's Key. Every class in this file uses a different constant.
    /// </summary>
    private const long uniqueKey = 639276723919745155L;

    #region Constructors
    protected SyBinaryOperator()
      : base() { }

    /// <summary>
    /// Casts the kind to Operator, so SyOperator looks up its text in OperatorExt.Values at the
    /// same number.
    /// </summary>
    internal SyBinaryOperator(
      BinaryOperator kind,
      ref EmitMetadata md) : base((Operator)kind, ref md) { }

    /// <summary>
    /// Keeps the given text as is; no lookup happens on this path.
    /// </summary>
    internal SyBinaryOperator(
      String text,
      BinaryOperator kind,
      ref AtomMetadata md) : base(text, (Operator)kind, ref md) { }
    #endregion

    /// <summary>
    /// Builds the node through SyEmit.Instance.BinaryOperator with default Comments, so a converted
    /// value carries no comments.
    /// </summary>
    public static implicit operator SyBinaryOperator(BinaryOperator kind)
      {
      return SyEmit.Instance.BinaryOperator(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.BinaryOperator;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }

    /// <summary>
    /// Taken from Atom.GetNodeIndex once, while the class's statics initialise. NodeIndex returns
    /// it unchanged.
    /// </summary>
    private static readonly Int32 nodeIndex = Atom.GetNodeIndex();

    #region Serializer
    /// <summary>
    /// Each nested serializer is exported as ISerializerDelegate for MEF composition and is told
    /// apart from the others by its Key.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyBinaryOperator>
      {
      protected override SyBinaryOperator CreateObject(
        SerializerContext ctx)
        {
        return new SyBinaryOperator();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Keyword node for CurrentValueKeyword values, which are stored as the Keyword they cast to.
  /// </summary>
  public class SyCurrentValueKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919745289L;

    #region Constructors
    protected SyCurrentValueKeyword()
      : base() { }

    internal SyCurrentValueKeyword(
      String text,
      CurrentValueKeyword kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    /// <summary>
    /// Passes only the cast kind, so the text is left to the SyKeyword base.
    /// </summary>
    internal SyCurrentValueKeyword(
      CurrentValueKeyword kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    /// <summary>
    /// Builds the node through SyEmit.Instance.CurrentValueKeyword with default Comments.
    /// </summary>
    public static implicit operator SyCurrentValueKeyword(
      CurrentValueKeyword kind)
      {
      return SyEmit.Instance.CurrentValueKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.CurrentValueKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    /// <summary>
    /// InitToken is set before nodeIndex, so SyLanguageServices initialises before this class takes
    /// its node index. Every keyword class below follows the same order.
    /// </summary>
    static SyCurrentValueKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyCurrentValueKeyword>
      {
      protected override SyCurrentValueKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyCurrentValueKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Follows the same pattern as SyCurrentValueKeyword, for FileValue kinds. Only the enum, the
  /// AstType constant, the SyEmit method and the key differ.
  /// </summary>
  public class SyFileValueKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919745417L;

    #region Constructors
    protected SyFileValueKeyword()
      : base() { }

    internal SyFileValueKeyword(
      String text,
      FileValue kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    internal SyFileValueKeyword(
      FileValue kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    public static implicit operator SyFileValueKeyword(FileValue kind)
      {
      return SyEmit.Instance.FileValueKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.FileValueKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    static SyFileValueKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyFileValueKeyword>
      {
      protected override SyFileValueKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyFileValueKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Follows the same keyword pattern for SyLockType kinds, built through
  /// SyEmit.Instance.LockTypeKeyword.
  /// </summary>
  public class SyLockTypeKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919745528L;

    #region Constructors
    protected SyLockTypeKeyword()
      : base() { }

    internal SyLockTypeKeyword(
      String text,
      SyLockType kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    internal SyLockTypeKeyword(
      SyLockType kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    public static implicit operator SyLockTypeKeyword(SyLockType kind)
      {
      return SyEmit.Instance.LockTypeKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.LockTypeKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    static SyLockTypeKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyLockTypeKeyword>
      {
      protected override SyLockTypeKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyLockTypeKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Follows the same keyword pattern for SyMessageLogType kinds.
  /// </summary>
  public class SyMessageLogTypeKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919745678L;

    #region Constructors
    protected SyMessageLogTypeKeyword()
      : base() { }

    internal SyMessageLogTypeKeyword(
      String text,
      SyMessageLogType kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    internal SyMessageLogTypeKeyword(
      SyMessageLogType kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    public static implicit operator SyMessageLogTypeKeyword(
      SyMessageLogType kind)
      {
      return SyEmit.Instance.MessageLogTypeKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.MessageLogTypeKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    static SyMessageLogTypeKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyMessageLogTypeKeyword>
      {
      protected override SyMessageLogTypeKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyMessageLogTypeKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Follows the same keyword pattern for SyMessageType kinds.
  /// </summary>
  public class SyMessageTypeKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919745777L;

    #region Constructors
    protected SyMessageTypeKeyword()
      : base() { }

    internal SyMessageTypeKeyword(
      String text,
      SyMessageType kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    internal SyMessageTypeKeyword(
      SyMessageType kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    public static implicit operator SyMessageTypeKeyword(SyMessageType kind)
      {
      return SyEmit.Instance.MessageTypeKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.MessageTypeKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    static SyMessageTypeKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyMessageTypeKeyword>
      {
      protected override SyMessageTypeKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyMessageTypeKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Follows the same keyword pattern for ObjectNameKeywords kinds, built through
  /// SyEmit.Instance.ObjectNameKeyword.
  /// </summary>
  public class SyObjectNameKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919745919L;

    #region Constructors
    protected SyObjectNameKeyword()
      : base() { }

    internal SyObjectNameKeyword(
      String text,
      ObjectNameKeywords kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    internal SyObjectNameKeyword(
      ObjectNameKeywords kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    public static implicit operator SyObjectNameKeyword(
      ObjectNameKeywords kind)
      {
      return SyEmit.Instance.ObjectNameKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.ObjectNameKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    static SyObjectNameKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyObjectNameKeyword>
      {
      protected override SyObjectNameKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyObjectNameKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Base operator node. It stores the kind as a UInt16 and gets its text from OperatorExt.
  /// </summary>
  public class SyOperator: SyAtom
      {
    private const long uniqueKey = 639276723919746049L;

    #region Constructors
    protected SyOperator()
      : base() { }

    /// <summary>
    /// The text comes from kind.ToText(), so OperatorExt.Values must have an entry at the kind's
    /// number. Otherwise the node gets null text or the lookup throws.
    /// </summary>
    internal SyOperator(
      Operator kind,
      ref EmitMetadata md) : base(kind.ToText(), (Int32)kind, ref md) { }

    internal SyOperator(
      String text,
      Operator kind,
      ref AtomMetadata md) : base(text, (Int32)kind, ref md) { }
    #endregion

    /// <summary>
    /// This conversion is explicit, unlike the subclasses' implicit ones. It calls
    /// SyEmit.Instance.Operator with default Comments.
    /// </summary>
    public static explicit operator SyOperator(Operator keyword)
      {
      return SyEmit.Instance.Operator(keyword, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.Operator;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    /// <summary>
    /// Casts the stored UInt16 back to Operator.
    /// </summary>
    public Operator Kind
      {
      [ExcludeFromCodeCoverage]
      get
        {
        return (Operator)kind;
        }
      }
    /// <summary>
    /// Widens the stored UInt16 to Int32 for the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 IntKind
      {
      get
        {
        return kind;
        }
      }
    /// <summary>
    /// Casts the value to UInt16 and stores it. SetKind(5, true) stores 5 and returns
    /// OperatorExt.Values[5]. SetKind(5, false) stores 5 and returns null without any text lookup.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string SetKind(Int32 value, bool getText)
      {
      kind = (UInt16)value;
      if (!getText)
        return null;
      return ((Operator)kind).ToText();
      }
    /// <summary>
    /// Two operators are equal when other is a SyOperator or a subclass with the same kind. Text is
    /// not compared, so a SyBinaryOperator and a SyOperator of the same kind count as equal in
    /// either direction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override Boolean SEquals(IAst other)
      {
      var tother = other as SyOperator;
      return tother != null && tother.kind == kind;
      }

    /// <summary>
    /// The raw kind. Kind and IntKind both read it, and SetKind writes it.
    /// </summary>
    private UInt16 kind;

    private static readonly Int32 nodeIndex = Atom.GetNodeIndex();

    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<SyOperator>
      {
      protected override SyOperator CreateObject(
        SerializerContext ctx)
        {
        return new SyOperator();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    };

  /// <summary>
  /// Maps Operator values to text by index into Values. The static constructor requires exactly 78
  /// entries and otherwise throws on the class's first use.
  /// </summary>
  public static class OperatorExt 
  {
    private static readonly string[] Values = { "DIV" };

    static OperatorExt()
    {
      if (Values.Length != 78)
        throw new InvalidOperationException(
            "Operator enumeration is out of sync.");
    }

    /// <summary>
    /// There is no null check here: an index holding null returns null, and an index outside the
    /// array throws IndexOutOfRangeException.
    /// </summary>
    public static string ToText(this Operator keyword)
    {
      return Values[(int)keyword];
    }

    /// <summary>
    /// Works like ToText but throws InvalidOperationException when the entry is null.
    /// </summary>
    public static String GetText(Operator kw)
    {
      var m = Values[(int)kw];
      if (m == null)
        throw new InvalidOperationException("Missing Operator");
      return m;
    }
  }
  /// <summary>
  /// Follows the same keyword pattern for PartitionSubpartition kinds, built through
  /// SyEmit.Instance.PartitionSubpartitionKeyword.
  /// </summary>
  public class SyPartitionSubpartitionKeyword: SyKeyword, IUnfixedAtom
    {
    private static readonly Nil InitToken;
    private static readonly Int32 nodeIndex;
    private const long uniqueKey = 639276723919746177L;

    #region Constructors
    protected SyPartitionSubpartitionKeyword()
      : base() { }

    internal SyPartitionSubpartitionKeyword(
      String text,
      PartitionSubpartition kind,
      ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

    internal SyPartitionSubpartitionKeyword(
      PartitionSubpartition kind,
      ref EmitMetadata md) : base((Keyword)kind, ref md) { }
    #endregion

    public static implicit operator SyPartitionSubpartitionKeyword(
      PartitionSubpartition kind)
      {
      return SyEmit.Instance.PartitionSubpartitionKeyword(kind, default(Comments));
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType
      {
      get
        {
        return SyConstants.PartitionSubpartitionKeyword;
        }
      }
    [ExcludeFromCodeCoverage]
    protected override Int32 NodeIndex
      {
      get
        {
        return nodeIndex;
        }
      }
    static SyPartitionSubpartitionKeyword()
      {
      InitToken = SyLanguageServices.InitToken;
      nodeIndex = Atom.GetNodeIndex();
      }
    #region Serializer
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SyPartitionSubpartitionKeyword>
      {
      protected override SyPartitionSubpartitionKeyword CreateObject(
        SerializerContext ctx)
        {
        return new SyPartitionSubpartitionKeyword();
        }

      public override long Key
        {
        get
          {
          return uniqueKey;
          }
        }
      }
    #endregion
    }
  }
