/*
 * Models one BTEQ statement node that holds three required keywords plus an optional point
 * operator and set keyword kept by the base class. Nodes come from the internal constructors,
 * which check the keywords for null, or from the error constructors used by the nested factory.
 * GetSlot, Copy, Replace and the Serializer all handle the children in the same order: Point, Set,
 * Session, Transaction, Value. The Builder only records whether Point and Set are present and
 * either copies an origin node or asks TdsEmit to emit a new one. Serialization writes the five
 * children and reads them back in that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary>
  /// The attribute arguments are kept as written, since the assessment tooling reads them as given.
  /// </summary>
  [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("BTEQ", true, false)]
  [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SESSOIN TRANSACTION", true, false)]
  public class TdsSessionTransaction : Miberia.T12Data.Script.Ast.TdsStatWithSet,
      ITdsScriptTopLevelStatement, Miberia.T12Data.Script.Ast.IBteqAst
  {
    /// <summary>
    /// Required keyword, and the third child (slot 2) in every ordered walk over this node's
    /// children.
    /// </summary>
    public readonly Miberia.T12Data.Script.Ast.TdsKeyword Session;
    public readonly Miberia.T12Data.Script.Ast.TdsKeyword Transaction;
    public readonly Miberia.T12Data.Script.Ast.TdsKeyword Value;

    /// <summary>
    /// Node name string exposed as a public constant for this node type.
    /// </summary>
    public const string NodeName = "SessionTransaction";

    /// <summary>
    /// Returns true or throws, never false, so constructors can call it inside a conditional in
    /// their chaining expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword transaction, Miberia.T12Data.Script.Ast.TdsKeyword value)
    { 
      string n;
      
      
      // The first null member in the order Session, Transaction, Value is the one reported; with
      // session and value both null, the exception names "Session".
      n = session == null ? "Session" : transaction == null ? "Transaction" : value == null ? "Value" : null;
      if (n != null) 
      {
        throw new System.ArgumentNullException(n, "TdsSessionTransaction must not contain null members.");
      } 
      
      return true; 
    }

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="TdsSessionTransaction"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSessionTransaction(Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword transaction, Miberia.T12Data.Script.Ast.TdsKeyword value) : this(MemberValidation(session, transaction, value) ? point : default, set, session, transaction, value, 0) { }

    /// <summary>
    /// Same as the overload above, but also keeps the source location; because MemberValidation
    /// either returns true or throws, the default branch is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSessionTransaction(Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword transaction, Miberia.T12Data.Script.Ast.TdsKeyword value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(session, transaction, value) ? point : default, set, session, transaction, value) { }

    /// <summary>
    /// The unused int parameter only gives this overload a distinct signature; it runs no null
    /// checks, and the Serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSessionTransaction(
      Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword transaction, Miberia.T12Data.Script.Ast.TdsKeyword value, int __filler)
      : 
        base(point, set, 0)
    {
       this.Session = session;
       this.Transaction = transaction;
       this.Value = value;
    }

    /// <summary>
    /// Location-carrying counterpart of the overload above; it also performs no validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSessionTransaction(
      ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword transaction, Miberia.T12Data.Script.Ast.TdsKeyword value)
      : 
        base(ref locationInfo, point, set)
    {
       this.Session = session;
       this.Transaction = transaction;
       this.Value = value;
    }

    /// <summary>
    /// Error-node constructor that leaves all three keyword fields null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSessionTransaction(
      ref LocationInfo locationInfo, 
      bool isError)
    : base(ref locationInfo, isError)
    {
      // This constructor initializes appropiate values for a    
      // TdsSessionTransaction that represents an erroneous        
      // production.                                              
    }

    /// <summary>
    /// Builds an error node from raw atoms; NodeFactory uses it when text cannot be parsed into
    /// this statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsSessionTransaction(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node at a location by passing isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsSessionTransaction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsSessionTransaction(PlainAtom node) : base(node) { }

		/// <summary>
		/// Numeric type tag; the Builder's TypeId returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.SessionTransaction; } }

		/// <summary>
		/// Exposes children by position, so index 3 yields Transaction; any index outside 0 to 4
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			  case 0:
					return this.Point.Fill(ref slot);
				case 1:
					return this.Set.Fill(ref slot);
				case 2:
					return slot.Fill(this.Session);
				case 3:
					return slot.Fill(this.Transaction);
				case 4:
					return slot.Fill(this.Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the number of cases that GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		/// <summary>
		/// The factory is created on first access and then reused from the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdsSessionTransaction, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Supplies the error nodes and Builders that the generic AST factory asks for.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<TdsSessionTransaction, Builder>
    {
      protected override TdsSessionTransaction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new TdsSessionTransaction(ref location);
      }

      protected override TdsSessionTransaction CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
      {
        return new TdsSessionTransaction(text);
      }

      public override Builder CreateBuilder(TdsSessionTransaction node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Forwards to Copy, leaving the three keywords as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Miberia.T12Data.Script.Ast.TdsStatWithSet CopyStatWithSet(bool? point,
                                                                                  bool? set,
                                                                                  ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, set, trackerTokenSource);
    }

    /// <summary>
    /// Forwards only the point flag, so Set stays as it is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Miberia.T12Data.Script.Ast.TdsStatWithPoint CopyStatWithPoint(bool? point,
                                                                                      ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// For each flag, null keeps the current child, true puts in a fresh Point operator or Set
    /// keyword, and false leaves it empty. For example, Copy(set: false) keeps Point and drops Set.
    /// Session, Transaction and Value are passed to the new node as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsSessionTransaction Copy(bool? point = null, 
                                      bool? set = null,
                                      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdsSessionTransaction result;
      
      result = Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateSessionTransaction(
        point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : Point,
        set.HasValue ? set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty : Set,
        this.Session, 
        this.Transaction, 
        this.Value
      );
      
      // Records the new node as a copy of this one, using the given token source.
      TrackCopy(result, trackerTokenSource);

      return result;
    }

    /// <summary>
    /// Rebuilds the node after applying the replacer context to each of the five children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateSessionTransaction(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(Session), ctx.Apply(Transaction), ctx.Apply(Value)
    );
    }

		/// <summary>
		/// Holds only the presence flags for Point and Set; BuildImpl turns them into a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSessionTransaction>
    {
      private bool? point;
      private bool? set;

      public Builder(TdsSessionTransaction origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          if (origin.Point.HasValue)
          {
            // This runs only when Point is present, so the flag becomes true; an absent Point
            // leaves the flag null, and Copy then keeps the origin's empty value.
            this.point = origin.Point.HasValue;
          }
          if (origin.Set.HasValue)
          {
            this.set = origin.Set.HasValue;
          }
        }
      }

      public override int TypeId
      {
        get { return TdsConstants.SessionTransaction; }
      }

      /// <summary>
      /// Each setter marks the builder as modified.
      /// </summary>
      public bool? Point { get { return this.point; } set { this.point = value; SetModified(); } }
      public bool? Set { get { return this.set; } set { this.set = value; SetModified(); } }

      /// <summary>
      /// With an origin, the node is copied with the current flags; without one, TdsEmit builds a
      /// new node from the flags and comments.
      /// </summary>
      protected override TdsSessionTransaction BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            this.point,
            this.set,
            CopyTrackerToken
          );
        }
        else
        {
          try
          {
            return TdsEmit.Instance.SessionTransaction(
              this.point,
              this.set,
              comments: this.Comments
            );
          }
          catch (System.ArgumentNullException ax)
          {
            // Rethrows a missing argument as the builder's missing-member exception.
            throw GetMissingMemberException(ax);
          }
        }
      }
    }

		/// <summary>
		/// Exported through MEF as a serializer delegate for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsSessionTransaction>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdsSessionTransaction node,
				SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Session);
				ctx.Write(node.Transaction);
				ctx.Write(node.Value);
			}

			/// <summary>
			/// Reads children in the same order they were written and uses the filler overload, so
			/// MemberValidation is not run here.
			/// </summary>
			protected override TdsSessionTransaction CreateObject(SerializerContext ctx)
			{
				return new TdsSessionTransaction(
					Option<TdsOperator>.Read(ctx),
					Option<TdsKeyword>.Read(ctx),
					(Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
					(Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
					(Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
				0);
			}
		}
      
    /// <summary>
    /// The value the Serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723738764761;

    /// <summary>
    /// Backing field for the lazily created Factory.
    /// </summary>
    private static Zenletia.Common.AST.Factory<TdsSessionTransaction, Builder> factory;
  }
}
