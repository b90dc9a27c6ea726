/*
 * Defines an immutable syntax-tree node for a latency clause with a required keyword, a required
 * seconds literal and an optional keyword held in an Option. Construction, slot access,
 * replacement and serialization follow the shared node pattern, and the optional child is handled
 * through Option's own Fill, Serialize and Read. Its builder differs from the other nodes'
 * builders. It stores the seconds literal directly and the optional keyword as a nullable bool,
 * and it never exposes the leading keyword, which Copy always reuses from the source node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{ public class TdsTPumpLatency : TdsCompound, ITPump
  { public readonly TdsKeyword Latency;

      public readonly TdsLiteral Seconds;

      public readonly Option<TdsKeyword> NoTimerProcess;

      public const string NodeName = "TPumpLatency";

      private static NodeFactory factory;

      private const long uniqueKey = 639276723739474682L;

      /// <summary>
      /// Only Latency and Seconds are validated; an empty NoTimerProcess option is a legal value.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdsTPumpLatency(TdsKeyword latency, TdsLiteral seconds, Option<TdsKeyword> noTimerProcess) : this(MemberValidation(latency, seconds) ? latency : null, seconds, noTimerProcess, 0) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      static private bool MemberValidation(TdsKeyword latency, TdsLiteral seconds)
      { var error = latency == null ? "Latency" : seconds == null ? "Seconds" : null;
        if(error != null) throw new ArgumentNullException(error, "TdsTPumpLatency must not contain null members.");
        return true; }

      /// <summary>
      /// Unchecked overload used by the serializer; the int argument only separates its signature
      /// from the internal three-argument constructor.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpLatency(TdsKeyword latency, TdsLiteral seconds, Option<TdsKeyword> noTimerProcess, int __filler) : base(0)
      { this.Latency = latency;
        this.Seconds = seconds;
        this.NoTimerProcess = noTimerProcess; }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdsTPumpLatency(TdsKeyword latency, TdsLiteral seconds, Option<TdsKeyword> noTimerProcess, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(latency, seconds) ? latency : null, seconds, noTimerProcess) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpLatency(ref LocationInfo locationInfo, TdsKeyword latency, TdsLiteral seconds, Option<TdsKeyword> noTimerProcess) : base(ref locationInfo, false)
      { this.Latency = latency;
        this.Seconds = seconds;
        this.NoTimerProcess = noTimerProcess; }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpLatency(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdsTPumpLatency(Sequence<PlainAtom> text) : base(text) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdsTPumpLatency(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdsTPumpLatency(PlainAtom node) : base(node) {}

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => TdsConstants.TPumpLatency;

      /// <summary>
      /// Slots 0 and 1 fill directly. Slot 2 lets the Option fill itself, so an empty option is
      /// handled there, and any other index throws.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) { switch(index)
 { case 0: return slot.Fill(Latency);
case 1: return slot.Fill(Seconds);
case 2: return NoTimerProcess.Fill(ref slot);
default: throw new ArgumentException("Index out of bounds"); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 3;

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public new static Factory<TdsTPumpLatency, TdsTPumpLatency.Builder> Factory => factory ?? (factory = new NodeFactory());

      /// <summary>
      /// noTimerProcess works three ways: null keeps the current option, true sets
      /// Keyword.NoTimerProcess, and false sets Option.Empty. For example, Copy(noTimerProcess:
      /// false) on a node that has the keyword drops it but keeps Latency and Seconds. A null
      /// seconds likewise keeps the current literal.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TdsTPumpLatency Copy(TdsLiteral seconds = null, bool? noTimerProcess = null, ICopyTrackerTokenSource trackerTokenSource = null) { var result = TdsEmit.Instance.CreateTPumpLatency(this.Latency, seconds == null ? this.Seconds : seconds, noTimerProcess.HasValue ? (noTimerProcess.Value ? (Keyword.NoTimerProcess) : Option.Empty) : this.NoTimerProcess); TrackCopy(result, trackerTokenSource); return result; }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateTPumpLatency(ctx.Apply(this.Latency), ctx.Apply(this.Seconds), ctx.Apply(this.NoTimerProcess)); }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsTPumpLatency, TdsTPumpLatency.Builder>
      { protected override TdsTPumpLatency CreateErrorNode(ref LocationInfo location) { return new TdsTPumpLatency(ref location); }

        protected override TdsTPumpLatency CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTPumpLatency(text); }

        public override TdsTPumpLatency.Builder CreateBuilder(TdsTPumpLatency node) { return new TdsTPumpLatency.Builder(node); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsTPumpLatency>
      { public override long Key => TdsTPumpLatency.uniqueKey;

        /// <summary>
        /// The optional child is written after the two required ones through Option.Serialize.
        /// CreateObject reads the children in this same order, using Option&lt;TdsKeyword&gt;.Read
        /// for the last one.
        /// </summary>
        protected override void WriteChildren(TdsTPumpLatency node, SerializerContext ctx)
        { ctx.Write(node.Latency);
          ctx.Write(node.Seconds);
          node.NoTimerProcess.Serialize(ctx); }

        protected override TdsTPumpLatency CreateObject(SerializerContext ctx)
        { return new TdsTPumpLatency((TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0); } }

      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      new public class Builder : CompoundBuilder<TdsTPumpLatency>
      { private TdsLiteral seconds;

        private bool? noTimerProcess;

        /// <summary>
        /// Preloads Seconds from the origin. NoTimerProcess is set only when the origin's option
        /// has a value; otherwise it stays null, which Copy treats as keep.
        /// </summary>
        public Builder(TdsTPumpLatency origin = null) : base(origin)
          { if(origin != null)
            { this.seconds = origin.Seconds;
              if(origin.NoTimerProcess.HasValue) this.noTimerProcess = origin.NoTimerProcess.HasValue; } }

        public override int TypeId => TdsConstants.TPumpLatency;

        public TdsLiteral Seconds
        { get { return this.seconds; }
          // Null is refused only when there is no origin. With an origin, null makes BuildImpl's
          // Copy keep the origin's Seconds.
          set { if(this.Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Seconds value can't be null.");
            this.seconds = value;
            SetModified(); } }

        public bool? NoTimerProcess
        { get { return this.noTimerProcess; }
          // Null is accepted here; on a build from an origin it keeps the origin's option.
          set { this.noTimerProcess = value;
            SetModified();
 } }

        /// <summary>
        /// With an origin, the result is a tracked copy of it. Otherwise a new node is emitted from
        /// seconds, noTimerProcess and the builder's Comments, and any ArgumentNullException is
        /// converted through GetMissingMemberException.
        /// </summary>
        protected override TdsTPumpLatency BuildImpl()
        { if(this.Origin != null) return this.Origin.Copy(seconds, noTimerProcess, base.CopyTrackerToken);
          try { return TdsEmit.Instance.TPumpLatency(seconds, noTimerProcess, base.Comments); }
          catch(ArgumentNullException e) { throw GetMissingMemberException(e); } } } }
}
