using System;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Defines the <see cref="TSqlTableOptionDataCompression"/> node class.
  /// </summary>
  public partial class TSqlTableOptionDataCompression : TSqlTableOption
  {
    /// <summary>
    /// The DataCompression member.
    /// </summary>
    public readonly TSqlDataCompression DataCompression;

    /// <summary>
    /// Name for the <see cref="TSqlTableOptionDataCompression"/> node.
    /// </summary>
    public const string NodeName = "TableOptionDataCompression";

    /// <summary>
    /// The <see cref="TSqlTableOptionDataCompression"/> node constructor.
    /// </summary>
    /// <param name="dataCompression">The <see cref="DataCompression"/> member value.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlTableOptionDataCompression(TSqlDataCompression dataCompression) : this(MemberValidation(dataCompression) ? dataCompression : null, 0)
    {
    }

    /// <summary>
    /// Helper method to validate all constructor parameters.
    /// </summary>
    /// <returns>Returns `true` when there is a valid member. Otherwise it throws.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlDataCompression dataCompression)
    {
      // DataCompression is the only member and is required; a null value names it in the
      // exception.
      string memberName =
        (object)dataCompression == null ? "DataCompression" :
        null;

      if (memberName != null)
      {
        // Thrown inside the constructor initializer, so no node is created with a null member.
        throw new System.ArgumentNullException(memberName, "TSqlTableOptionDataCompression must not contain null members.");
      }

      // Always true when reached; the conditional in the calling constructor exists only to run
      // the check before chaining.
      return true;
    }

    /// <summary>
    /// The <see cref="TSqlTableOptionDataCompression"/> node constructor.
    /// </summary>
    /// <param name="dataCompression">The <see cref="DataCompression"/> member value.</param>
    /// <param name="__filler">Unused parameter.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionDataCompression(TSqlDataCompression dataCompression, int __filler) : base(0)
    {
      // This constructor skips validation and is used by deserialization and derived classes.
      this.DataCompression = dataCompression;
    }

    /// <summary>
    /// The <see cref="TSqlTableOptionDataCompression"/> node constructor.
    /// </summary>
    /// <param name="dataCompression">The <see cref="DataCompression"/> member value.</param>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlTableOptionDataCompression(TSqlDataCompression dataCompression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataCompression) ? dataCompression : null)
    {
    }

    /// <summary>
    /// The <see cref="TSqlTableOptionDataCompression"/> node constructor.
    /// </summary>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    /// <param name="dataCompression">The <see cref="DataCompression"/> member value.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionDataCompression(ref LocationInfo locationInfo, TSqlDataCompression dataCompression) : base(ref locationInfo, false)
    {
      // No validation here; the internal overload with locationInfo validates before chaining to
      // this one.
      this.DataCompression = dataCompression;
    }

    /// <summary>
    /// The error constructor.
    /// </summary>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    /// <param name="isError">True if is an error node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionDataCompression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// The error constructor.
    /// </summary>
    /// <param name="text">The token(s) associated with the error.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlTableOptionDataCompression(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// The error constructor.
    /// </summary>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlTableOptionDataCompression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="TSqlTableOptionDataCompression"/> class from being created.
    /// </summary>
    /// <param name="node">The <see cref="PlainAtom"/> instance to use to construt this error node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionDataCompression(PlainAtom node) : base(node)
    {
      // Checked after the base constructor has already received the node.
      System.Diagnostics.Contracts.Contract.Requires(node != null);
    }

    /// <summary>
    /// Gets the AST type for the <see cref="TSqlTableOptionDataCompression"/> node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
         return TSqlConstants.TableOptionDataCompression;
      }
    }

    /// <summary>
    /// Gets the corresponding child node for the specified index.
    /// </summary>
    /// <param name="index">Node index.</param>
    /// <param name="slot">When this method returns, the slot to fill.</param>
    /// <returns>The child node.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch(index)
      {
        case 0:
          // The single child is the compression clause; SlotCount must stay at 1 to match.
          return slot.Fill(this.DataCompression);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Gets the number of child nodes (slots) for the <see cref="TSqlTableOptionDataCompression"/> node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
         return 1;
      }
    }

    #region Factory

    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlTableOptionDataCompression, TSqlTableOptionDataCompression.Builder>
    {
      protected override TSqlTableOptionDataCompression CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlTableOptionDataCompression(ref location);
      }

      protected override TSqlTableOptionDataCompression CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlTableOptionDataCompression(text);
      }

      public override TSqlTableOptionDataCompression.Builder CreateBuilder(TSqlTableOptionDataCompression node)
      {
            return new TSqlTableOptionDataCompression.Builder(node);
      }
    }

    /// <summary>
    /// Found through MEF composition as a serializer delegate.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTableOptionDataCompression>
    {
      public override long Key
      {
        get
        {
          // The key identifies this node type in serialized data and must differ from all other
          // node keys.
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlTableOptionDataCompression node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The only child is written, and it is read back in the same position in CreateObject.
        ctx.Write(node.DataCompression);
      }

      protected override TSqlTableOptionDataCompression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Deserialized input bypasses null validation through the filler constructor.
        return new TSqlTableOptionDataCompression((TSqlDataCompression)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 639276723842217943;
    private static TSqlTableOptionDataCompression.NodeFactory factory;

    /// <summary>
    /// Node factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<TSqlTableOptionDataCompression, TSqlTableOptionDataCompression.Builder> Factory
    {
      get
      {
        // Unsynchronized lazy creation; a race can only create a redundant, stateless factory.
        return factory ??
            (factory = new TSqlTableOptionDataCompression.NodeFactory());
      }
    }

    /// <summary>
    /// Copy constructor for <see cref="TSqlTableOptionDataCompression"/>.
    /// </summary>
    /// <returns>A new copy of the <see cref="TSqlTableOptionDataCompression"/> node.</returns>
    /// <param name="keyword">If not null, will replace the same node deeper in the AST.</param>
    /// <param name="onPartitions">If not null, will replace the same node deeper in the AST.</param>
    /// <param name="trackerTokenSource">Specifies a token source used internally to track the copy.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlTableOptionDataCompression Copy(TSqlDataCompressionKeyword keyword = default(TSqlDataCompressionKeyword), Option<TSqlOnPartitions>? onPartitions = default(Option<TSqlOnPartitions>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
    {
      // Replacement arguments are handed on to the nested DataCompression copy, so keyword and
      // partition changes happen one level down; the same tracker token source is used for both
      // copies.
      var newNode = TSqlEmit.Instance.CreateTableOptionDataCompression(this.DataCompression.Copy(keyword, onPartitions, trackerTokenSource));
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Rebuilds with the replaced compression clause, so replacements inside it are carried up to
      // this node.
      return TSqlEmit.Instance.CreateTableOptionDataCompression(ctx.Apply<TSqlDataCompression>(this.DataCompression));
    }

    #endregion
  }
}
