using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Defines the <see cref="TSqlTableOptionClusteredIndex"/> node class.
  /// </summary>
  public partial class TSqlTableOptionClusteredIndex : TSqlTableOption
  {
    /// <summary>
    /// The Clustered member.
    /// </summary>
    public readonly TSqlKeyword Clustered;

    /// <summary>
    /// The Columnstore member.
    /// </summary>
    public readonly Option<TSqlKeyword> Columnstore;

    /// <summary>
    /// The Index member.
    /// </summary>
    public readonly SqlKeyword Index;

    /// <summary>
    /// The Order member.
    /// </summary>
    public readonly Option<SqlKeyword> Order;

    /// <summary>
    /// The Lpar member.
    /// </summary>
    public readonly Option<SqlPunctuator> Lpar;

    /// <summary>
    /// The TableIndexSequence member.
    /// </summary>
    public readonly Sequence<SqlColumnNameElement, SqlComma> TableIndexSequence;

    /// <summary>
    /// The Rpar member.
    /// </summary>
    public readonly Option<SqlPunctuator> Rpar;

    /// <summary>
    /// Name for the <see cref="TSqlTableOptionClusteredIndex"/> node.
    /// </summary>
    public const string NodeName = "TableOptionClusteredIndex";

    /// <summary>
    /// The <see cref="TSqlTableOptionClusteredIndex"/> node constructor.
    /// </summary>
    /// <param name="clustered">The <see cref="Clustered"/> member value.</param>
    /// <param name="columnstore">The <see cref="Columnstore"/> member value.</param>
    /// <param name="index">The <see cref="Index"/> member value.</param>
    /// <param name="order">The <see cref="Order"/> member value.</param>
    /// <param name="lpar">The <see cref="Lpar"/> member value.</param>
    /// <param name="tableIndexSequence">The <see cref="TableIndexSequence"/> member value.</param>
    /// <param name="rpar">The <see cref="Rpar"/> member value.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlTableOptionClusteredIndex(TSqlKeyword clustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlKeyword> order, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar) : this(MemberValidation(clustered, index, tableIndexSequence) ? clustered : null, columnstore, index, order, lpar, tableIndexSequence, rpar, 0)
    {
    }

    /// <summary>
    /// Helper method to validate all constructor parameters.
    /// </summary>
    /// <returns>Returns `true` when there is a valid member. Otherwise it throws.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword clustered, SqlKeyword index, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence)
    {
      // The checks run in member order, so when several required members are null the exception
      // names the first of Clustered, Index and TableIndexSequence. The optional members are
      // Option values and are not checked here.
      string memberName =
        (object)clustered == null ? "Clustered" :
        (object)index == null ? "Index" :
        (object)tableIndexSequence == null ? "TableIndexSequence" :
        null;

      // Throwing here, inside the constructor chain, stops a node with a missing required member
      // from ever being built; builders catch this exception and turn it into a missing-member
      // error.
      if (memberName != null)
      {
        throw new System.ArgumentNullException(memberName, "TSqlTableOptionClusteredIndex must not contain null members.");
      }

      // Always true when reached, so the calling constructor's conditional always passes the
      // original clustered value on; the conditional only exists to run the validation inside a
      // constructor initializer.
      return true;
    }

    /// <summary>
    /// The <see cref="TSqlTableOptionClusteredIndex"/> node constructor.
    /// </summary>
    /// <param name="clustered">The <see cref="Clustered"/> member value.</param>
    /// <param name="columnstore">The <see cref="Columnstore"/> member value.</param>
    /// <param name="index">The <see cref="Index"/> member value.</param>
    /// <param name="order">The <see cref="Order"/> member value.</param>
    /// <param name="lpar">The <see cref="Lpar"/> member value.</param>
    /// <param name="tableIndexSequence">The <see cref="TableIndexSequence"/> member value.</param>
    /// <param name="rpar">The <see cref="Rpar"/> member value.</param>
    /// <param name="__filler">Unused parameter.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionClusteredIndex(TSqlKeyword clustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlKeyword> order, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar, int __filler) : base(0)
    {
      // This constructor does no validation; it is used by deserialization and derived classes,
      // which must supply non-null required members themselves.
      this.Clustered = clustered;
      this.Columnstore = columnstore;
      this.Index = index;
      this.Order = order;
      this.Lpar = lpar;
      this.TableIndexSequence = tableIndexSequence;
      this.Rpar = rpar;
    }

    /// <summary>
    /// The <see cref="TSqlTableOptionClusteredIndex"/> node constructor.
    /// </summary>
    /// <param name="clustered">The <see cref="Clustered"/> member value.</param>
    /// <param name="columnstore">The <see cref="Columnstore"/> member value.</param>
    /// <param name="index">The <see cref="Index"/> member value.</param>
    /// <param name="order">The <see cref="Order"/> member value.</param>
    /// <param name="lpar">The <see cref="Lpar"/> member value.</param>
    /// <param name="tableIndexSequence">The <see cref="TableIndexSequence"/> member value.</param>
    /// <param name="rpar">The <see cref="Rpar"/> member value.</param>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlTableOptionClusteredIndex(TSqlKeyword clustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlKeyword> order, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clustered, index, tableIndexSequence) ? clustered : null, columnstore, index, order, lpar, tableIndexSequence, rpar)
    {
    }

    /// <summary>
    /// The <see cref="TSqlTableOptionClusteredIndex"/> node constructor.
    /// </summary>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    /// <param name="clustered">The <see cref="Clustered"/> member value.</param>
    /// <param name="columnstore">The <see cref="Columnstore"/> member value.</param>
    /// <param name="index">The <see cref="Index"/> member value.</param>
    /// <param name="order">The <see cref="Order"/> member value.</param>
    /// <param name="lpar">The <see cref="Lpar"/> member value.</param>
    /// <param name="tableIndexSequence">The <see cref="TableIndexSequence"/> member value.</param>
    /// <param name="rpar">The <see cref="Rpar"/> member value.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionClusteredIndex(ref LocationInfo locationInfo, TSqlKeyword clustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlKeyword> order, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
    {
      // Like the filler constructor, this one assigns members without validation; the
      // public-facing internal overload validates before chaining here.
      this.Clustered = clustered;
      this.Columnstore = columnstore;
      this.Index = index;
      this.Order = order;
      this.Lpar = lpar;
      this.TableIndexSequence = tableIndexSequence;
      this.Rpar = rpar;
    }

    /// <summary>
    /// The error constructor.
    /// </summary>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    /// <param name="isError">True if is an error node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionClusteredIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// The error constructor.
    /// </summary>
    /// <param name="text">The token(s) associated with the error.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlTableOptionClusteredIndex(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// The error constructor.
    /// </summary>
    /// <param name="locationInfo">A reference to the <see cref="LocationInfo"/> structure for this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlTableOptionClusteredIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="TSqlTableOptionClusteredIndex"/> class from being created.
    /// </summary>
    /// <param name="node">The <see cref="PlainAtom"/> instance to use to construt this error node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlTableOptionClusteredIndex(PlainAtom node) : base(node)
    {
      // The base constructor has already run before this contract is checked, so a null node
      // reaches the base first.
      System.Diagnostics.Contracts.Contract.Requires(node != null);
    }

    /// <summary>
    /// Gets the AST type for the <see cref="TSqlTableOptionClusteredIndex"/> node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
         return TSqlConstants.TableOptionClusteredIndex;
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
      // Slot indexes follow the source token order: CLUSTERED, optional COLUMNSTORE, INDEX,
      // optional ORDER, optional parentheses around the column list. Tree walkers depend on this
      // order matching SlotCount.
      switch(index)
      {
        case 0:
          return slot.Fill(this.Clustered);
        case 1:
          // Option members fill the slot through their own Fill so an empty option can report an
          // empty slot instead of a node.
          return this.Columnstore.Fill(ref slot);
        case 2:
          return slot.Fill(this.Index);
        case 3:
          return this.Order.Fill(ref slot);
        case 4:
          return this.Lpar.Fill(ref slot);
        case 5:
          return this.TableIndexSequence.Fill(ref slot);
        case 6:
          return this.Rpar.Fill(ref slot);
        // Any index outside 0 to 6 is a caller error; the valid range is bounded by SlotCount.
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Gets the number of child nodes (slots) for the <see cref="TSqlTableOptionClusteredIndex"/> node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
         // Must stay equal to the number of cases in GetSlot; adding a member means updating both.
         return 7;
      }
    }

    #region Factory

    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlTableOptionClusteredIndex, TSqlTableOptionClusteredIndex.Builder>
    {
      protected override TSqlTableOptionClusteredIndex CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlTableOptionClusteredIndex(ref location);
      }

      protected override TSqlTableOptionClusteredIndex CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlTableOptionClusteredIndex(text);
      }

      public override TSqlTableOptionClusteredIndex.Builder CreateBuilder(TSqlTableOptionClusteredIndex node)
      {
            return new TSqlTableOptionClusteredIndex.Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF so the serialization framework can discover this serializer without a
    /// direct reference.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTableOptionClusteredIndex>
    {
      public override long Key
      {
        get
        {
          // The key identifies this node type in serialized data; changing it makes previously
          // serialized trees unreadable by this serializer.
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlTableOptionClusteredIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Write order must match the read order in CreateObject exactly, since values are read
        // back positionally.
        ctx.Write(node.Clustered);
        node.Columnstore.Serialize(ctx);
        ctx.Write(node.Index);
        node.Order.Serialize(ctx);
        node.Lpar.Serialize(ctx);
        node.TableIndexSequence.Serialize(ctx);
        node.Rpar.Serialize(ctx);
      }

      protected override TSqlTableOptionClusteredIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Uses the unvalidated filler constructor, so deserialized data is trusted to carry the
        // required members.
        return new TSqlTableOptionClusteredIndex((TSqlKeyword)ctx.Read(), Option<TSqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlColumnNameElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Must be distinct from every other serializer key, including the one for the data compression
    /// option.
    /// </summary>
    private const long uniqueKey = 639276723842216806;
    private static TSqlTableOptionClusteredIndex.NodeFactory factory;

    /// <summary>
    /// Node factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<TSqlTableOptionClusteredIndex, TSqlTableOptionClusteredIndex.Builder> Factory
    {
      get
      {
        // Lazy initialization is not synchronized; concurrent first calls may create two
        // factories, which is harmless because the factory holds no state.
        return factory ??
            (factory = new TSqlTableOptionClusteredIndex.NodeFactory());
      }
    }

    /// <summary>
    /// Copy constructor for <see cref="TSqlTableOptionClusteredIndex"/>.
    /// </summary>
    /// <returns>A new copy of the <see cref="TSqlTableOptionClusteredIndex"/> node.</returns>
    /// <param name="columnstore">If not null, it will replace the same node member.</param>
    /// <param name="order">If not null, it will replace the same node member.</param>
    /// <param name="lpar">If not null, it will replace the same node member.</param>
    /// <param name="tableIndexSequence">If not null, it will replace the same node member.</param>
    /// <param name="rpar">If not null, it will replace the same node member.</param>
    /// <param name="trackerTokenSource">Specifies a token source used internally to track the copy.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlTableOptionClusteredIndex Copy(bool? columnstore = default(bool?), bool? order = default(bool?), bool? lpar = default(bool?), Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence = default(Sequence<SqlColumnNameElement, SqlComma>), bool? rpar = default(bool?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
    {
      // Each optional bool means: null keeps the current member, true inserts the standard keyword
      // or punctuator, false removes it. For example Copy(order: false) drops ORDER but keeps
      // everything else. Clustered and Index are always copied as they are.
      var newNode = TSqlEmit.Instance.CreateTableOptionClusteredIndex(this.Clustered, columnstore == null ? this.Columnstore : (bool)columnstore ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Columnstore : Option.Empty, this.Index, order == null ? this.Order : (bool)order ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Order : Option.Empty, lpar == null ? this.Lpar : (bool)lpar ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty, tableIndexSequence ?? this.TableIndexSequence, rpar == null ? this.Rpar : (bool)rpar ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty);
      // Records the link from this node to the copy so the tracking token source can follow it.
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Each member goes through the replacer context so replacements anywhere below this node are
      // rebuilt into a new node.
      return TSqlEmit.Instance.CreateTableOptionClusteredIndex(ctx.Apply<TSqlKeyword>(this.Clustered), ctx.Apply<TSqlKeyword>(this.Columnstore), ctx.Apply<SqlKeyword>(this.Index), ctx.Apply<SqlKeyword>(this.Order), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlColumnNameElement, SqlComma>(this.TableIndexSequence), ctx.Apply<SqlPunctuator>(this.Rpar));
    }

    #endregion
  }
}
