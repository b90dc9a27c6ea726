/*
 * Represents a report clause node whose single member is a Choice between a literal expression and
 * a keyword. Validation treats the choice as missing when its Value is null, and Copy treats a
 * Choice with Kind 0 as no replacement. Like its sibling nodes, it pairs the immutable node with a
 * lazily created factory, a serializer that writes and reads the one member, and a builder. The
 * builder either copies an origin node or creates a new one through OrasEmit.
 */
using System;
namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.AST;
    using Miberia.Ora.Sql.Ast;

    /// <summary>
    /// Repr: ([Choice{LiteralExpr|TOK_REPORT}])
    /// </summary>
    [Zenletia.Common.Tools.Modifiable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OrasComputeReportClause: OrasCompound
    {
		/// <summary>Holds the field value for member Report</summary>
        public readonly Choice<OrasLiteralExpr, OrasKeyword> Report;

		/// <summary>The name of this node, which can be used to look for it in the SDK metadata.</summary>
		public const string NodeName = "ComputeReportClause";
        /// <summary>
        /// Created on first access to Factory.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        const long uniqueKey = 639276724017992328L;

		/// <summary>
		/// Looks at the chosen value rather than the Choice wrapper itself, so a Choice whose Value
		/// is null is rejected whatever its Kind.
		/// </summary>
		static bool MemberValidation(Choice<OrasLiteralExpr, OrasKeyword> report)
		{
            string memberName = report.Value == null ? "Report" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OrasComputeReportClause must not contain null members.");
            }
			return true;
		}
		/// <summary>
		/// Validation throws before anything is assigned; the default branch exists only to
		/// complete the conditional expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasComputeReportClause(Choice<OrasLiteralExpr, OrasKeyword> report) : this(MemberValidation(report) ? report : default, 0) { }

		/// <summary>
		/// Same check as the constructor above, for a node that carries a source location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasComputeReportClause(Choice<OrasLiteralExpr, OrasKeyword> report, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(report) ? report : default) { }

		/// <summary>
		/// Stores the choice without checks; the serializer uses this overload.
		/// </summary>
		protected OrasComputeReportClause(Choice<OrasLiteralExpr, OrasKeyword> report, int __filler)
            : base(0)
		{
			this.Report = report;
        }
		/// <summary>
		/// False marks a normal node rather than an error node.
		/// </summary>
		protected OrasComputeReportClause(ref LocationInfo locationInfo, Choice<OrasLiteralExpr, OrasKeyword> report)
            : base(ref locationInfo, false)
        {
            this.Report = report;
        }
        protected OrasComputeReportClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; Report keeps its default value.
        /// </summary>
        protected internal OrasComputeReportClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node carrying only a location, marked as an error by true.
        /// </summary>
        protected internal OrasComputeReportClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		protected OrasComputeReportClause(PlainAtom node)
            : base(node)
		{
		}

        protected override int AstType {
			get {
				return OrasConstants.ComputeReportClause;
			}
		}

        /// <summary>
        /// The only slot is 0, filled from the choice; SlotCount must stay 1 to match.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
			case 0:
				return Report.Fill(ref slot);
			default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount {
            get {
                return 1;
            }
        }
        public static Factory<OrasComputeReportClause, Builder> Factory {
            get {
                return OrasComputeReportClause.factory ?? (OrasComputeReportClause.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The default argument acts as a sentinel: if report.Kind is 0, the current Report is
        /// kept, so Copy() with no arguments rebuilds the same choice. TrackCopy then relates the
        /// result to this node.
        /// </summary>
        public OrasComputeReportClause Copy(Choice<OrasLiteralExpr, OrasKeyword> report = default(Choice<OrasLiteralExpr, OrasKeyword>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OrasEmit.Instance.CreateComputeReportClause(report.Kind == 0 ? Report : report);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the context's replacement to the choice before building the new clause.
            return OrasEmit.Instance.CreateComputeReportClause(ctx.Apply(this.Report));
        }
        /// <summary>The factory class for the corresponding node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasComputeReportClause, Builder>
        {
            protected override OrasComputeReportClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasComputeReportClause(ref location);
            }

            protected override OrasComputeReportClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasComputeReportClause(text);
            }

            public override Builder CreateBuilder(OrasComputeReportClause node) {
                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OrasComputeReportClause>
        {
            public override long Key
            {
                get { return OrasComputeReportClause.uniqueKey; }
            }

            protected override void WriteChildren(OrasComputeReportClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single member; CreateObject reads the same Choice back.
                node.Report.Serialize(ctx);
            }

            protected override OrasComputeReportClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Bypasses MemberValidation by going through the filler constructor.
                return new OrasComputeReportClause(Choice<OrasLiteralExpr, OrasKeyword>.Read(ctx), 0);
}
        }

        [Zenletia.Common.Tools.Modifiable]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OrasComputeReportClause>
        {
            /// <summary>
            /// Pending choice; reportBuilder, once created, overrides it at build time.
            /// </summary>
            Choice<OrasLiteralExpr, OrasKeyword> report;
            ChoiceBuilder<OrasLiteralExpr, OrasKeyword> reportBuilder;

            public Builder(OrasComputeReportClause origin = null)
                : base(origin) {
                if (origin != null)
                {
                    report = origin.Report;
                }
            }

            public override int TypeId
            {
                get {
					return OrasConstants.ComputeReportClause;
				}
			}

			/// <summary>
			/// Seeded from the current choice on first access.
			/// </summary>
			public ChoiceBuilder<OrasLiteralExpr, OrasKeyword> ReportBuilder { get { return reportBuilder ?? (reportBuilder = CreateChoiceBuilder(report)); } }
			public Choice<OrasLiteralExpr, OrasKeyword> Report {
                get { return this.report; }
                set {
					// A null choice value is refused only when there is no origin. When editing an
					// existing node, such a value can be stored and reaches Copy.
					if (Origin == null && value.Value == null) { throw new ArgumentNullException("value", "Report value can't be null."); }
                    report = value;
					SetModified();
					// Dropping reportBuilder keeps earlier builder edits from overriding the
					// assigned choice.
					reportBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the result is a copy that uses the builder's output or else the
			/// stored choice. Without an origin, OrasEmit builds the node, and an
			/// ArgumentNullException is converted by GetMissingMemberException.
			/// </summary>
			protected override OrasComputeReportClause BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(this.reportBuilder?.Build() ?? this.report, CopyTrackerToken);
				}
				else {
				try {
                        return OrasEmit.Instance.ComputeReportClause(this.reportBuilder?.Build() ?? this.report);
				}
				catch (ArgumentNullException exc)
				{
						throw GetMissingMemberException(exc);
				}
            }
			}
        }

    }}
