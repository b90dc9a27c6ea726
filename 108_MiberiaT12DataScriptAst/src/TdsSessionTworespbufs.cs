/*
 * Models one BTEQ statement node with two required keywords, an optional point operator and set
 * keyword, and an optional on/off keyword, all three optional ones held by base classes. The
 * internal constructors check the two keywords for null, while the error constructors serve the
 * nested factory. GetSlot, Copy, Replace and the Serializer use the same child order: Point, Set,
 * Session, Tworespbufs, OnOrOff. The Builder records only whether the three optional children are
 * present and either copies an origin node or asks TdsEmit for a new one. Copy overrides for each
 * base level forward to one Copy method, leaving the flags they don't take unchanged.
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
  [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SESSION TWORESPBUFS", true, false)]
  public class TdsSessionTworespbufs : Miberia.T12Data.Script.Ast.TdsStatWithOnOrOFF,
      Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement
  {
		/// <summary>
		/// The After attribute names the member this field follows, which matches the slot order
		/// Set, Session, Tworespbufs.
		/// </summary>
		[Compound.After("Set")]
    public Miberia.T12Data.Script.Ast.TdsKeyword Session;
		[Compound.After("Session")]
    public Miberia.T12Data.Script.Ast.TdsKeyword Tworespbufs;

    /// <summary>
    /// Node name string exposed as a public constant for this node type.
    /// </summary>
    public const string NodeName = "SessionTworespbufs";

    /// <summary>
    /// Returns true or throws, never false, so the constructor chaining expressions can call it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword tworespbufs)
    { 
      string n;
      
      
      // Session is checked first, so when both keywords are null the exception names "Session".
      n = session == null ? "Session" : tworespbufs == null ? "Tworespbufs" : null;
      if (n != null) 
      {
        throw new System.ArgumentNullException(n, "TdsSessionTworespbufs must not contain null members.");
      } 
      
      return true; 
    }

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="TdsSessionTworespbufs"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSessionTworespbufs(Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword tworespbufs, Option<TdsKeyword> onOrOff) : this(MemberValidation(session, tworespbufs) ? point : default, set, session, tworespbufs, onOrOff, 0) { }

    /// <summary>
    /// Same as the overload above, but also keeps the source location; the default branch is never
    /// taken because validation either passes or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSessionTworespbufs(Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword tworespbufs, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(session, tworespbufs) ? point : default, set, session, tworespbufs, onOrOff) { }

    /// <summary>
    /// The unused int parameter only gives this overload a distinct signature; there are no null
    /// checks here, and the Serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSessionTworespbufs(
      Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword tworespbufs, Option<TdsKeyword> onOrOff, int __filler)
      : 
        base(point, set, onOrOff, 0)
    {
       this.Session = session;
       this.Tworespbufs = tworespbufs;
    }

    /// <summary>
    /// Location-carrying counterpart of the overload above; it also performs no validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSessionTworespbufs(
      ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, Miberia.T12Data.Script.Ast.TdsKeyword session, Miberia.T12Data.Script.Ast.TdsKeyword tworespbufs, Option<TdsKeyword> onOrOff)
      : 
        base(ref locationInfo, point, set, onOrOff)
    {
       this.Session = session;
       this.Tworespbufs = tworespbufs;
    }

    /// <summary>
    /// Error-node constructor that leaves Session and Tworespbufs null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSessionTworespbufs(
      ref LocationInfo locationInfo, 
      bool isError)
    : base(ref locationInfo, isError)
    {
      // This constructor initializes appropiate values for a    
      // TdsSessionTworespbufs that represents an erroneous        
      // production.                                              
    }

    /// <summary>
    /// Builds an error node from raw atoms; NodeFactory uses it for text that cannot be parsed into
    /// this statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsSessionTworespbufs(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node at a location by passing isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsSessionTworespbufs(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsSessionTworespbufs(PlainAtom node) : base(node) { }

		/// <summary>
		/// Numeric type tag; the Builder's TypeId returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.SessionTworespbufs; } }

		/// <summary>
		/// Exposes children by position, so index 4 yields the optional OnOrOff; any index outside
		/// 0 to 4 throws ArgumentException.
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
					return slot.Fill(this.Tworespbufs);
				case 4:
					return this.OnOrOff.Fill(ref slot);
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
    public static Zenletia.Common.AST.Factory<TdsSessionTworespbufs, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Supplies the error nodes and Builders that the generic AST factory asks for.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<TdsSessionTworespbufs, Builder>
    {
      protected override TdsSessionTworespbufs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new TdsSessionTworespbufs(ref location);
      }

      protected override TdsSessionTworespbufs CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
      {
        return new TdsSessionTworespbufs(text);
      }

      public override Builder CreateBuilder(TdsSessionTworespbufs node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Forwards all three flags unchanged to Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Miberia.T12Data.Script.Ast.TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point,
                                                                                           bool? set,
                                                                                           bool? onOrOff,
                                                                                           ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, set, onOrOff, trackerTokenSource);
    }

    /// <summary>
    /// Passes no onOrOff flag, so the copy keeps the current OnOrOff child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Miberia.T12Data.Script.Ast.TdsStatWithSet CopyStatWithSet(bool? point,
                                                                                  bool? set,
                                                                                  ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, set, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// Passes only the point flag, so Set and OnOrOff stay as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Miberia.T12Data.Script.Ast.TdsStatWithPoint CopyStatWithPoint(bool? point,
                                                                                      ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// For each flag, null keeps the current child, true inserts a fresh Point operator, Set
    /// keyword or OnOrOff keyword, and false leaves it empty. For example, Copy(point: true,
    /// onOrOff: false) adds a Point, keeps Set, and drops OnOrOff. Session and Tworespbufs are
    /// passed along as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsSessionTworespbufs Copy(bool? point = null, 
                                      bool? set = null, 
                                      bool? onOrOff = null,
                                      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdsSessionTworespbufs result;
      
      result = Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateSessionTworespbufs(
        point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : Point,
        set.HasValue ? set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty : Set,
        this.Session, 
        this.Tworespbufs, 
        onOrOff.HasValue ? onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : Option.Empty : OnOrOff
      );
      
      // Records the new node as a copy of this one, using the given token source.
      TrackCopy(result, trackerTokenSource);

      return result;
    }

    /// <summary>
    /// Rebuilds the node after applying the replacer context to each of the five children, in slot
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateSessionTworespbufs(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(Session), ctx.Apply(Tworespbufs), ctx.Apply(OnOrOff)
    );
    }

		/// <summary>
		/// Holds presence flags only; the required keywords come from the origin or from TdsEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSessionTworespbufs>
    {
      private bool? point;
      private bool? set;
      private bool? onOrOff;

      public Builder(TdsSessionTworespbufs origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // The flag is set only when the child is present, so it is either true or left null; a
          // null flag makes Copy keep the origin's value.
          if (origin.Point.HasValue)
          {
            this.point = origin.Point.HasValue;
          }
          if (origin.Set.HasValue)
          {
            this.set = origin.Set.HasValue;
          }
          // A node that has OnOrOff gives onOrOff = true, so rebuilding an unchanged builder
          // reproduces that child.
          if (origin.OnOrOff.HasValue)
          {
            this.onOrOff = origin.OnOrOff.HasValue;
          }
        }
      }

      public override int TypeId
      {
        get { return TdsConstants.SessionTworespbufs; }
      }

      /// <summary>
      /// Each setter marks the builder as modified.
      /// </summary>
      public bool? Point { get { return this.point; } set { this.point = value; SetModified(); } }
      public bool? Set { get { return this.set; } set { this.set = value; SetModified(); } }
      public bool? OnOrOff { get { return this.onOrOff; } set { this.onOrOff = value; SetModified(); } }

      /// <summary>
      /// With an origin, the node is copied with the current flags; otherwise TdsEmit builds a new
      /// node from the flags and comments.
      /// </summary>
      protected override TdsSessionTworespbufs BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            this.point,
            this.set,
            this.onOrOff,
            CopyTrackerToken
          );
        }
        else
        {
          try
          {
            return TdsEmit.Instance.SessionTworespbufs(
              this.point,
              this.set,
              onOrOff: this.onOrOff,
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
		internal class Serializer : Compound.CompoundSerializer<TdsSessionTworespbufs>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdsSessionTworespbufs node,
				SerializerContext ctx)
			{
				// Optional children are written with their own Serialize and required ones through
				// ctx.Write; this order must match CreateObject.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Session);
				ctx.Write(node.Tworespbufs);
				node.OnOrOff.Serialize(ctx);
			}

			/// <summary>
			/// Reads the children back in write order and uses the filler overload, so
			/// MemberValidation is not run here.
			/// </summary>
			protected override TdsSessionTworespbufs CreateObject(SerializerContext ctx)
			{
				return new TdsSessionTworespbufs(
					Option<TdsOperator>.Read(ctx),
					Option<TdsKeyword>.Read(ctx),
					(Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
					(Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
				0);
			}
		}
      
    /// <summary>
    /// The value the Serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723738766680;

    /// <summary>
    /// Backing field for the lazily created Factory.
    /// </summary>
    private static Zenletia.Common.AST.Factory<TdsSessionTworespbufs, Builder> factory;
  }
}
