using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Inf Expr Prog node
    /// </summary>
    public class InfExprProg : InfExprCompound, ICompilationUnit
    {
      /// <summary>
      /// Child expressions of the program in source order; GetSlot exposes them as slot group 0,
      /// the only group.
      /// </summary>
      public readonly Sequence<InfExprExpression> Exprs;

      /// <summary>
      /// The name used to identify this type of node
      /// </summary>
      public const string NodeName = "Prog";

      /// <summary>
      /// Create <see cref="InfExprProg"/> node
      /// </summary>
      /// <param name="exprs">Expression property</param>
      [ExcludeFromCodeCoverage]
      internal InfExprProg(Sequence<InfExprExpression> exprs)
          : this(MemberValidation(exprs) ? exprs : null, 0)
      {
      }

      /// <summary>
      /// Runs before the chained constructor so a null sequence throws ArgumentNullException naming
      /// Exprs. The builder catches that exception to report the missing member. An empty sequence
      /// passes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      static bool MemberValidation(Sequence<InfExprExpression> exprs)
      {
         string nullMember = default;
         // Only one member is checked, so nullMember names Exprs or stays null.
         if (exprs == null) nullMember = nameof(Exprs);
         if (nullMember != null) throw new ArgumentNullException(nullMember
             , $"{nameof(InfExprProg)} must not contain null members.");
         // The true result lets the check sit inside the ternary of a constructor initializer; the
         // null branch is never reached because the check throws first.
         return true;
      }

      /// <summary>
      /// Replica of protected internal constructor with the filler
      /// argument.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected InfExprProg(Sequence<InfExprExpression> exprs, int _filler) : base(0)
      {
         // No validation here, so the serializer can rebuild a node from stored data without the
         // null check. The int argument only selects this overload.
         this.Exprs = exprs;
      }

      /// <summary>
      /// Create <see cref="InfExprProg"/> node
      /// </summary>
      /// <param name="exprs">Expression property</param>
      [ExcludeFromCodeCoverage]
      internal InfExprProg(Sequence<InfExprExpression> exprs
  , ref LocationInfo locationInfo) : this(ref locationInfo, exprs: MemberValidation(exprs) ? exprs : null)
      {
      }

      /// <summary>
      /// Create <see cref="InfExprProg"/> node
      /// </summary>
      /// <param name="exprs">Expression property</param>
      [ExcludeFromCodeCoverage]
      protected InfExprProg(ref LocationInfo locationInfo
          , Sequence<InfExprExpression> exprs) :
          base(ref locationInfo, isError: false)
      {
         // Reached only after MemberValidation in the internal overload, so Exprs is not null for
         // nodes made by that path.
         this.Exprs = exprs;
      }

      /// <summary>
      /// Exprs stays unassigned (null) on this path, as on the error and text constructors below.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected InfExprProg(ref LocationInfo locationInfo,
          bool isError) : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Create <see cref="InfExprProg"/> node
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal InfExprProg(Sequence<PlainAtom> text) : base(text)
      {
      }

      /// <summary>
      /// Error node with a location and no children; the factory uses it when a program cannot be
      /// parsed.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal InfExprProg(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
      {
      }

      /// <summary>
      /// Wraps a single atom as the node's content; Exprs is left null.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected InfExprProg(PlainAtom node) : base(node)
      {
      }

      /// <summary>
      /// Returns the type of the node (the node id value of the wrapped ast)
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int AstType => InfExprConstants.Prog;

      /// <summary>
      /// Supply the slot information of the child property or the children
      /// of a segment sequence
      /// </summary>
      /// <param name="index"> Index of the group of slots to read,
      /// defaults to 0</param>
      /// <param name="slot"> Slot information to fill </param>
      /// <returns> Number of slots in the group </returns>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         // SlotCount is 1, so index 0 is the only valid group.
         switch (index)
         {
            case 0:
            {
               // Fill writes the sequence elements into the slot and returns their number. This
               // throws if Exprs is null, as on error nodes.
               return this.Exprs.Fill(ref slot);
            }

            // Any index other than 0 is outside SlotCount.
            default:
            {
               throw new ArgumentException("Index out of bounds");
            }
         }
      }

      /// <summary>
      /// Reports the total number of slots
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int SlotCount { get => 1; }

      /// <summary>
      /// Supplies error nodes and builders to the shared AST infrastructure through the static
      /// Factory property.
      /// </summary>
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<InfExprProg, InfExprProg.Builder>
      {
         protected override InfExprProg CreateErrorNode(ref LocationInfo location) => new InfExprProg(ref location);
         protected override InfExprProg CreateErrorNode(Sequence<PlainAtom> text) => new InfExprProg(text);
         public override InfExprProg.Builder CreateBuilder(InfExprProg node) => new InfExprProg.Builder(node);
      }

      static NodeFactory factory;

      /// <summary>
      /// Lazy creation without locking; two threads may each build a NodeFactory, and either
      /// instance is equivalent.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<InfExprProg, InfExprProg.Builder> Factory => factory ?? (factory = new NodeFactory());

      /// <summary>
      /// Create a copy of a <see cref="InfExprProg"/> node
      /// </summary>
      /// <param name="exprs">Expression property</param>
      /// <param name="trackerTokenSource">Copy tracker token source</param>
      [ExcludeFromCodeCoverage]
      public InfExprProg Copy(Sequence<InfExprExpression> exprs = default(Sequence<InfExprExpression>), ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // A null argument means keep the current children; an empty sequence is not null, so it
         // replaces them.
         InfExprProg copy = InfExprEmit.Instance.CreateProg(exprs ?? this.Exprs);
         // Links the copy to this node so trackers can follow where it came from.
         this.TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Rebuilds the node from replaced children; unlike Copy, it records no copy tracking.
         return InfExprEmit.Instance.CreateProg(ctx
                .Apply<InfExprExpression>(this.Exprs));
      }

      /// <summary>
      /// Identifies this serializer's records in stored data. Changing it breaks reading data
      /// already written with it.
      /// </summary>
      const long uniqueKey = 639276723443587824L;

      /// <remarks>
      /// This node is kind of artificial in the sense that it is meant to mimic
      /// the behavior of other source nodes which define their own
      /// decorator types to be written as meta-data elements
      /// </remarks>
      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : Compound.CompoundSerializer<InfExprProg>
      {
         /// <summary>
         /// Must differ from every other serializer key, including InfExprSource's.
         /// </summary>
         public override long Key => InfExprProg.uniqueKey;

         /// <remarks>
         /// This method registers the serialization functions associated with
         /// each of the class properties. Any data that is read for an instance
         /// of this class will then be deserialized using the functions
         /// registered in this method. Any property not registered will not be
         /// serialized
         /// </remarks>
         protected override void WriteChildren(InfExprProg node,
             SerializerContext ctx)
         {
            // Exprs is the only child written, so CreateObject must read exactly one sequence
            // back.
            SequenceExt.Serialize<InfExprExpression>(node.Exprs, ctx);
         }

         /// <summary>
         /// Creates an object instance to deserialize the input data into
         /// </summary>
         protected override InfExprProg CreateObject(SerializerContext ctx)
         {
            // Uses the unvalidated constructor so deserialization goes through no null check and
            // no location.
            return new InfExprProg(Sequence<InfExprExpression>.Read(ctx), 0);
         }
      }

      /// <summary>
      /// A builder of <see cref="InfExprProg"/> nodes
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<InfExprProg>
      {
         public Builder(InfExprProg origin = default(InfExprProg))
             : base(origin)
         {
            // With no origin the builder starts with null exprs, and building without setting them
            // fails in Prog.
            if (origin != default(InfExprProg))
            {
               exprs = origin.Exprs;
            }
         }

         /// <summary>
         /// Must equal the AstType of the node it builds.
         /// </summary>
         public override int TypeId => InfExprConstants.Prog;

         /// <returns>A builder of <see cref="Sequence{InfExprExpression}" /> sequence elements
         ///</returns>
         public SequenceBuilder<InfExprExpression> ExprsBuilder => exprsBuilder ?? (exprsBuilder = this.CreateSequenceBuilder<InfExprExpression>(this
             .exprs));

         /// <summary>
         /// Created on first access from the current exprs; when present, its result takes
         /// precedence over exprs at build time.
         /// </summary>
         SequenceBuilder<InfExprExpression> exprsBuilder;
         Sequence<InfExprExpression> exprs;

         public Sequence<InfExprExpression> Exprs
         {
            get => this.exprs;
            // Assigning a whole sequence discards any pending element edits made through
            // ExprsBuilder.
            set
            {
               this.exprs = value;
               this.SetModified();
               this.exprsBuilder = null;
            }
         }

         /// <summary>
         /// Build <see cref="InfExprProg"/> node
         /// </summary>
         protected override InfExprProg BuildImpl()
         {
            // With an origin, Copy receives the sequence, and a null sequence keeps the origin's
            // children.
            if (this.Origin != null)
               return this.Origin.Copy(this.exprsBuilder?.Build() ?? this.exprs, base.CopyTrackerToken);
            else
            {
               try
               {
                  // Without an origin, a null sequence makes the validation throw
                  // ArgumentNullException.
                  return InfExprEmit.Instance.Prog(this.exprsBuilder?.Build() ?? this.exprs
                  );
               }
               catch (ArgumentNullException ex)
               {
                  // Turns the null-argument error into the builder's missing-member error.
                  throw GetMissingMemberException(ex);
               }
            }
         }
      }
   }
}
