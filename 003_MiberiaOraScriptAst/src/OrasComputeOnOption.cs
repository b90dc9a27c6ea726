/*
 * Represents an ON option node that holds one keyword and a sequence of report clauses, built from
 * an immutable node, a lazily created factory, a serializer and a mutable builder. The internal
 * constructors reject null members, while the serializer and error paths use constructors that
 * skip that check. The builder either copies an existing node with a replaced report sequence or
 * asks OrasEmit to create a new one. The serializer writes and reads the two members in the same
 * order that GetSlot exposes them.
 */
using System;
namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.AST;
    using Miberia.Ora.Sql.Ast;

    /// <summary>
    /// Repr: ([TOK_ON],[List{ComputeReportClause}])
    /// </summary>
    [Zenletia.Common.Tools.Modifiable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OrasComputeOnOption: OrasCompound
    {
		/// <summary>Holds the field value for member On</summary>
        public readonly OrasKeyword On;
		/// <summary>Holds the field value for member Report</summary>
        public readonly Sequence<OrasComputeReportClause> Report;

		/// <summary>The name of this node, which can be used to look for it in the SDK metadata.</summary>
		public const string NodeName = "ComputeOnOption";
        /// <summary>
        /// Filled by the Factory property on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276724017984486L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws before
		/// the base constructor runs. The trailing 0 selects the protected non-validating overload.
		/// </summary>
		internal OrasComputeOnOption(OrasKeyword on, Sequence<OrasComputeReportClause> report)
            : this(MemberValidation(on, report) ? on : null, report, 0)
		{
		}

		/// <summary>
		/// Reports the first null member by name, checking On before Report, so a call with both
		/// null names On. Returning true lets callers use it inside a conditional expression in a
		/// constructor initializer.
		/// </summary>
		static bool MemberValidation(OrasKeyword on, Sequence<OrasComputeReportClause> report)
		{
            string memberName = on == null ? "On" : report == null ? "Report" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OrasComputeOnOption must not contain null members.");
            }
			return true;
		}
		/// <summary>
		/// Assigns members without null checks, which is why the serializer can call it directly.
		/// The filler parameter only keeps this signature apart from the internal one.
		/// </summary>
		protected OrasComputeOnOption(OrasKeyword on, Sequence<OrasComputeReportClause> report, int __filler)
            : base(0)
		{
			this.On = on;
			this.Report = report;
        }
        internal OrasComputeOnOption(OrasKeyword on, Sequence<OrasComputeReportClause> report, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, report) ? on : null, report)
        {
        }
		/// <summary>
		/// Passes false to the base so the node is not marked as an error, unlike the location-only
		/// constructor below.
		/// </summary>
		protected OrasComputeOnOption(ref LocationInfo locationInfo, OrasKeyword on, Sequence<OrasComputeReportClause> report)
            : base(ref locationInfo, false)
        {
            this.On = on;
            this.Report = report;
        }
        protected OrasComputeOnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; On and Report stay null on nodes made this way.
        /// </summary>
        protected internal OrasComputeOnOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The true argument marks the node as an error; both members stay null.
        /// </summary>
        protected internal OrasComputeOnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		protected OrasComputeOnOption(PlainAtom node)
            : base(node)
		{
		}

        protected override int AstType {
			get {
				return OrasConstants.ComputeOnOption;
			}
		}

        /// <summary>
        /// Index 0 maps to On and index 1 to Report, and any other index throws. This numbering
        /// must stay in step with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
			case 0:
				return slot.Fill(this.On);
			case 1:
				return this.Report.Fill(ref slot);
			default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount {
            get {
                return 2;
            }
        }
        /// <summary>
        /// Creates the NodeFactory on first use and returns the cached instance after that.
        /// </summary>
        public static Factory<OrasComputeOnOption, Builder> Factory {
            get {
                return OrasComputeOnOption.factory ?? (OrasComputeOnOption.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only Report can be replaced; On is always taken from this node. A null report keeps the
        /// current sequence, and TrackCopy relates the new node to this one using the optional
        /// token source.
        /// </summary>
        public OrasComputeOnOption Copy(Sequence<OrasComputeReportClause> report = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OrasEmit.Instance.CreateComputeOnOption(On, report ?? Report);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node from both members after the context has applied its replacements
            // to each.
            return OrasEmit.Instance.CreateComputeOnOption(ctx.Apply(this.On), ctx.Apply(this.Report));
        }
        /// <summary>The factory class for the corresponding node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasComputeOnOption, Builder>
        {
            protected override OrasComputeOnOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasComputeOnOption(ref location);
            }

            protected override OrasComputeOnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasComputeOnOption(text);
            }

            public override Builder CreateBuilder(OrasComputeOnOption node) {
                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OrasComputeOnOption>
        {
            public override long Key
            {
                get { return OrasComputeOnOption.uniqueKey; }
            }

            /// <summary>
            /// On is written before Report, and CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(OrasComputeOnOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.On);
                node.Report.Serialize(ctx);
            }

            protected override OrasComputeOnOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so values read from the stream are not
                // null-checked.
                return new OrasComputeOnOption((OrasKeyword)ctx.Read(), Sequence<OrasComputeReportClause>.Read(ctx), 0);
}
        }

        [Zenletia.Common.Tools.Modifiable]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OrasComputeOnOption>
        {
            /// <summary>
            /// The pending value lives either here or, once ReportBuilder has been requested, in
            /// reportBuilder; BuildImpl prefers the builder.
            /// </summary>
            Sequence<OrasComputeReportClause> report;
            SequenceBuilder<OrasComputeReportClause> reportBuilder;

            public Builder(OrasComputeOnOption origin = null)
                : base(origin) {
                if (origin != null)
                {
                    report = origin.Report;
                }
            }

            public override int TypeId
            {
                get {
					return OrasConstants.ComputeOnOption;
				}
			}

			/// <summary>
			/// The sequence builder is seeded from the current report the first time it is
			/// requested.
			/// </summary>
			public SequenceBuilder<OrasComputeReportClause> ReportBuilder { get { return reportBuilder ?? (reportBuilder = CreateSequenceBuilder(report)); } }
			public Sequence<OrasComputeReportClause> Report {
                get { return this.report; }
                // Clearing reportBuilder makes the assigned sequence win over any edits made
                // through an earlier ReportBuilder.
                set {
                    report = value;
					SetModified();
					reportBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's On keyword. Without
			/// one, only the report and Comments are passed to OrasEmit. A missing member then
			/// surfaces as the exception from GetMissingMemberException rather than a bare
			/// ArgumentNullException.
			/// </summary>
			protected override OrasComputeOnOption BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy((this.reportBuilder?.Build()) ?? this.report, CopyTrackerToken);
				}
				else {
				try {
                        return OrasEmit.Instance.ComputeOnOption(this.reportBuilder?.Build() ?? this.report, Comments);
				}
				catch (ArgumentNullException exc)
				{
						throw GetMissingMemberException(exc);
				}
            }
			}
        }

    }}
