/*
 * Defines the syntax-tree node for a multi-load ACCEPT statement. The node holds an optional point
 * operator, the ACCEPT keyword, a comma-separated list of variable accesses, an optional FROM
 * keyword, and either a file source or an environment source. Nodes are created through TdsEmit
 * and exposed as five ordered slots. They can be copied with selective overrides, rebuilt by a
 * replacer context, and written and read by an exported serializer that keeps the same child
 * order. The nested Builder starts from an existing node or from nothing and collects edits. On
 * build it either copies the origin with those edits or emits a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

[CategoryAttribute("Multi Load")]
[GrammarElement("ACCEPT")]
public class TdsMLAccept : TdsStatWithPoint, IMLoadAst, ITdsScriptTopLevelStatement {
    /* Embedded grammar

    MLAccept(TdsStatWithPoint) {GenerateRefFlag = true}:
        Accept: 'ACCEPT',
        Variables: Sequence ',', TSingleAccess,
        From: "<Keyword.FROM>"?,
        FileOrEnvironment: TdsMLAcceptFile | TdsMLAcceptEnvironment;

    */

    /// <summary>
    /// Gets the ACCEPT keyword.
    /// </summary>
    public readonly TdsKeyword Accept;

    /// <summary>
    /// Gets the list of variables.
    /// </summary>
    public readonly Sequence<TdsSingleAccess, TdsComma> Variables;

    /// <summary>
    /// Gets the optional FROM keyword.
    /// </summary>
    public readonly Option<TdsKeyword> From;

    /// <summary>
    /// Gets the part of the statement that comes after the variable list.
    /// </summary>
    public readonly Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> FileOrEnvironment;

    public const string NodeName = "MLAccept";

    /// <summary>
    /// Key that the serializer reports for this node type; TdsMLStatementSequence uses a different
    /// value.
    /// </summary>
    private const long uniqueKey = 639276723738976385L;

    #region Factory

    /// <summary>
    /// Created by the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsMLAccept, Builder> Factory {
        get {
            return factory ?? (factory = new());
        }
    }

    /// <summary>
    /// Makes error nodes from a location or from raw text, and builders seeded with an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsMLAccept, Builder> {

        protected override TdsMLAccept CreateErrorNode(ref LocationInfo location) {
            return new(ref location);
        }

        protected override TdsMLAccept CreateErrorNode(Sequence<PlainAtom> text) {
            return new(text);
        }

        public override Builder CreateBuilder(TdsMLAccept node) {
            return new(node);
        }
    }
    #endregion

    #region Constructors

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdsKeyword accept,
        Sequence<TdsSingleAccess, TdsComma> variables,
        Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment) {

        string m;
        if ((m =
            accept == null ? "Accept" :
            variables == null ? "Variables" :
            fileOrEnvironment.Value == null ? "FileOrEnvironment" :
            null) != null)
            throw new ArgumentNullException(m, "TdsMLAccept must not contain null members.");

        return true;
    }

    /// <summary>
    /// The trailing 0 selects the protected overload that takes the int __filler, rather than this
    /// same signature; no location is attached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLAccept(Option<TdsOperator> point, TdsKeyword accept, Sequence<TdsSingleAccess, TdsComma> variables, Option<TdsKeyword> from, Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment) : this(point, accept, variables, from, fileOrEnvironment, 0) { }

    /// <summary>
    /// Forwards to the protected overload whose location parameter comes first, so the node carries
    /// this source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLAccept(Option<TdsOperator> point, TdsKeyword accept, Sequence<TdsSingleAccess, TdsComma> variables, Option<TdsKeyword> from, Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment, ref LocationInfo locationInfo) : this(ref locationInfo, point, accept, variables, from, fileOrEnvironment) { }

    /// <summary>
    /// The int __filler parameter only separates this signature from the internal one above;
    /// members are stored as given, without null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLAccept(
        Option<TdsOperator> point,
        TdsKeyword accept,
        Sequence<TdsSingleAccess, TdsComma> variables,
        Option<TdsKeyword> from,
        Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment,
        int __filler) : base(point, 0) {
        Accept = accept;
        Variables = variables;
        From = from;
        FileOrEnvironment = fileOrEnvironment;
    }

    [ExcludeFromCodeCoverage]
    protected TdsMLAccept(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword accept, Sequence<TdsSingleAccess, TdsComma> variables, Option<TdsKeyword> from, Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment)
        : base(ref locationInfo, point) {
        Accept = accept;
        Variables = variables;
        From = from;
        FileOrEnvironment = fileOrEnvironment;
    }

    /// <summary>
    /// Passes the location and the error flag straight to the base, leaving all members unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLAccept(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node that holds only raw text; members stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLAccept(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Always an error node, because it passes true as the base's error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLAccept(ref LocationInfo locationInfo) :
        base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsMLAccept(PlainAtom node) : base(node) {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.MLAccept;

    /// <summary>
    /// Indices follow grammar order: 0 point, 1 ACCEPT, 2 variables, 3 FROM, 4 file or environment.
    /// ACCEPT is a single node filled through the slot, while the wrappers fill themselves. Any
    /// other index throws, so SlotCount must change whenever a case is added.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
        case 0:
            return Point.Fill(ref slot);
        case 1:
            return slot.Fill(Accept);
        case 2:
            return Variables.Fill(ref slot);
        case 3:
            return From.Fill(ref slot);
        case 4:
            return FileOrEnvironment.Fill(ref slot);
        default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// Lets code that only knows the base statement type toggle the point; all other members are
    /// kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(
        bool? point, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
        return Copy(
            point: point,
            trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// A null or default argument keeps the current member. Point and From are flags: true inserts
    /// Operator.Point or Keyword.From, and false leaves the option empty. For example, Copy(from:
    /// true) on a node without FROM yields the same node with Keyword.From added. Accept has no
    /// parameter and is always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsMLAccept Copy(
        bool? point = null,
        Sequence<TdsSingleAccess, TdsComma> variables = null,
        bool? from = null,
        Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        // A choice whose Kind equals default counts as "not given", so the existing
        // FileOrEnvironment is kept.
        TdsMLAccept result = TdsEmit.Instance.CreateMLAccept(
            point.HasValue ? point.Value ? Operator.Point : Zenletia.Common.AST.Option.Empty : Point,
            Accept,
            variables ?? Variables,
            from.HasValue ? from.Value ? Keyword.From : Zenletia.Common.AST.Option.Empty : From,
            fileOrEnvironment.Kind == default ? FileOrEnvironment : fileOrEnvironment);
        // The new node and the token source go to TrackCopy before the node is returned.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context to each of the five members in slot order and emits a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
        return TdsEmit.Instance.CreateMLAccept(
            ctx.Apply(Point),
            ctx.Apply(Accept),
            ctx.Apply(Variables),
            ctx.Apply(From),
            ctx.Apply(FileOrEnvironment));
    }

    #region Serializer

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsMLAccept> {

        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the children in the order in which CreateObject reads them back; the two must
        /// change together.
        /// </summary>
        protected override void WriteChildren(TdsMLAccept node, SerializerContext ctx) {
            node.Point.Serialize(ctx);
            ctx.Write(node.Accept);
            node.Variables.Serialize(ctx);
            node.From.Serialize(ctx);
            node.FileOrEnvironment.Serialize(ctx);
        }

        protected override TdsMLAccept CreateObject(SerializerContext ctx) {
            // Uses the __filler constructor, so a deserialized node has no location and skips null
            // checks.
            return new(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Sequence<TdsSingleAccess, TdsComma>.Read(ctx), Option<TdsKeyword>.Read(ctx), Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment>.Read(ctx), 0);
        }
    }
    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsMLAccept> {

        private bool? point;
        private Sequence<TdsSingleAccess, TdsComma> variables;
        private SequenceBuilder<TdsSingleAccess, TdsComma> variablesBuilder;
        private bool? from;
        private Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironment;
        private ChoiceBuilder<TdsMLAcceptFile, TdsMLAcceptEnvironment> fileOrEnvironmentBuilder;

        /// <summary>
        /// Point and from become true only when the origin has them; otherwise they stay null. Copy
        /// treats null as "keep", so an unedited builder reproduces the origin.
        /// </summary>
        public Builder(TdsMLAccept origin = null) : base(origin) {
            if (origin != null) {
                if (origin.Point.HasValue) {
                    point = origin.Point.HasValue;
                }
                variables = origin.Variables;
                if (origin.From.HasValue) {
                    from = origin.From.HasValue;
                }
                fileOrEnvironment = origin.FileOrEnvironment;
            }
        }

        public override int TypeId => TdsConstants.MLAccept;

        #region Builder Properties

        public bool? Point {
            get {
                return point;
            }
            set {
                point = value;
                SetModified();
            }
        }

        /// <summary>
        /// Made on first access from the current variables. Once it exists, BuildImpl uses its
        /// result instead of the stored sequence.
        /// </summary>
        public SequenceBuilder<TdsSingleAccess, TdsComma> VariablesBuilder {
            get {
                return variablesBuilder ??
                    (variablesBuilder = CreateSequenceBuilder(variables));
            }
        }

        public Sequence<TdsSingleAccess, TdsComma> Variables {
            get {
                return variables ;
            }
            set {
                // Assigning a sequence drops any sequence builder, so the assigned value is what
                // gets built.
                variables = value;
                SetModified();
                variablesBuilder = null;
            }
        }

        public bool? From {
            get {
                return from;
            }
            set {
                from = value;
                SetModified();
            }
        }

        public ChoiceBuilder<TdsMLAcceptFile, TdsMLAcceptEnvironment> FileOrEnvironmentBuilder {
            get {
                // Made on first access from the current choice; once it exists, its built result
                // replaces the stored choice at build time.
                return fileOrEnvironmentBuilder ??
                    (fileOrEnvironmentBuilder = CreateChoiceBuilder(fileOrEnvironment));
            }
        }

        public Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> FileOrEnvironment {
            get {
                return fileOrEnvironment;
            }
            set {
                // A null choice is rejected only when there is no origin to fall back on.
                if (Origin == null && value.Value == null)
                    throw new ArgumentNullException("value", "FileOrEnvironment value can't be null.");
                fileOrEnvironment = value;
                SetModified();
                fileOrEnvironmentBuilder = null;
            }
        }
        #endregion

        /// <summary>
        /// With an origin, the node is built by copying it with the edited parts; otherwise a new
        /// node is emitted together with the builder's comments.
        /// </summary>
        protected override TdsMLAccept BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(
                    point,
                    variablesBuilder?.Build() ?? variables,
                    from,
                    fileOrEnvironmentBuilder != null ? fileOrEnvironment = fileOrEnvironmentBuilder.Build() : fileOrEnvironment,
                    CopyTrackerToken);
            }
            try {
                // This emit call takes the choice first, then point, variables and from, unlike
                // the constructor order.
                return TdsEmit.Instance.MLAccept(
                    fileOrEnvironmentBuilder != null ? fileOrEnvironment = fileOrEnvironmentBuilder.Build() : fileOrEnvironment,
                    point,
                    variablesBuilder?.Build() ?? variables,
                    from,
                    base.Comments
                );
            } catch (ArgumentNullException ex) {
                // A null member reported by the emit call is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion
}
