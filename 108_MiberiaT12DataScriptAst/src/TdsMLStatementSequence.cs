/*
 * Defines the syntax-tree node for a sequence of script statements inside a multi-load section,
 * with one child slot. Construction through the internal constructors rejects a null sequence.
 * Copying and replacing go through TdsEmit, and an exported serializer writes and reads the single
 * child. The nested Builder takes the sequence from an origin node or starts empty. It lets
 * callers assign the sequence or edit it through a sequence builder made on demand, then copies
 * the origin or emits a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast;

/// <summary>
/// Represents a sequence of script statements within a MULTILOAD section.
/// </summary>
public class TdsMLStatementSequence : TdsCompound, IMLoadAst {
    /* Embedded grammar

    TdsMLStatementSequence(TdsCompound):
        StatementSequence: Sequence "_" _:_ "[<TdsScriptStatement.SEPARATOR>]", TdsScriptStatement;
    
    */

    /// <summary>
    /// Child statement sequence.
    /// </summary>
    public readonly Sequence<ITdsScriptStatement> StatementSequence;

    public const string NodeName = "MLStatementSequence";

    /// <summary>
    /// Serializer key for this node type, distinct from the one used by TdsMLAccept.
    /// </summary>
    private const long uniqueKey = 639276723738973611L;

    #region Factory

    /// <summary>
    /// Created by the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsMLStatementSequence, Builder> Factory {
        get {
            return factory ?? (factory = new());
        }
    }

    /// <summary>
    /// Makes error nodes from a location or from raw text, and builders seeded with an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsMLStatementSequence, Builder> {

        protected override TdsMLStatementSequence CreateErrorNode(ref LocationInfo location) {
            return new(ref location);
        }

        protected override TdsMLStatementSequence CreateErrorNode(Sequence<PlainAtom> text) {
            return new(text);
        }

        public override Builder CreateBuilder(TdsMLStatementSequence node) {
            return new(node);
        }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation throws instead of returning false, so the null branch of the ternary is
    /// never taken. A null sequence raises ArgumentNullException naming StatementSequence. The 0
    /// selects the protected overload that stores the sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLStatementSequence(Sequence<ITdsScriptStatement> statementSequence) :
        this(MemberValidation(statementSequence) ? statementSequence : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<ITdsScriptStatement> statementSequence) {
        string m;
        if ((m = (statementSequence == null ? "StatementSequence" : null)) != null)
            throw new ArgumentNullException(m, "TdsMLStatementSequence must not contain null members.");

        return true;
    }

    /// <summary>
    /// Unvalidated overload that stores the sequence as given; the deserializer relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLStatementSequence(Sequence<ITdsScriptStatement> statementSequence, int __filler) : base(0) {
        StatementSequence = statementSequence;
    }

    /// <summary>
    /// Validates the same way, then forwards to the overload that records the source location with
    /// the error flag false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLStatementSequence(Sequence<ITdsScriptStatement> statementSequence, ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(statementSequence) ? statementSequence : null) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsMLStatementSequence(ref LocationInfo locationInfo, Sequence<ITdsScriptStatement> statementSequence)
        : base(ref locationInfo, false) {
        StatementSequence = statementSequence;
    }

    /// <summary>
    /// Passes the location and error flag to the base, leaving StatementSequence unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLStatementSequence(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsMLStatementSequence(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Always an error node, because it passes true as the base's error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLStatementSequence(ref LocationInfo locationInfo) :
        base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsMLStatementSequence(PlainAtom node) : base(node) {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.MLStatementSequence;

    /// <summary>
    /// Only slot 0 exists; any other index throws, which SlotCount of 1 matches.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
        case 0:
            return StatementSequence.Fill(ref slot);
        default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// A null argument keeps the current sequence; the result goes to TrackCopy with the token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsMLStatementSequence Copy(
        Sequence<ITdsScriptStatement> statementSequence = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        TdsMLStatementSequence result = TdsEmit.Instance.CreateMLStatementSequence(statementSequence ?? StatementSequence);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context to the single child and emits a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
        return TdsEmit.Instance.CreateMLStatementSequence(
            ctx.Apply(StatementSequence));
    }

    #region Serializer

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsMLStatementSequence> {

        public override long Key => uniqueKey;

        protected override void WriteChildren(TdsMLStatementSequence node, SerializerContext ctx) {
            node.StatementSequence.Serialize(ctx);
        }

        protected override TdsMLStatementSequence CreateObject(SerializerContext ctx) {
            // Reads the one child written by WriteChildren; the __filler constructor skips
            // validation and attaches no location.
            return new(Sequence<ITdsScriptStatement>.Read(ctx), 0);
        }
    }
    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsMLStatementSequence> {

        private Sequence<ITdsScriptStatement> statementSequence;
        private SequenceBuilder<ITdsScriptStatement> statementSequenceBuilder;

        /// <summary>
        /// With an origin, starts from its sequence; without one, the sequence stays null until
        /// assigned or built through the sequence builder.
        /// </summary>
        public Builder(TdsMLStatementSequence origin = null) : base(origin) {
            if (origin != null) {
                statementSequence = origin.StatementSequence;
            }
        }

        public override int TypeId => TdsConstants.MLStatementSequence;

        #region Builder Properties

        public SequenceBuilder<ITdsScriptStatement> StatementSequenceBuilder {
            get {
                // Made on first access from the current sequence; once it exists, its result is
                // preferred at build time.
                return statementSequenceBuilder ??
                    (statementSequenceBuilder = CreateSequenceBuilder(statementSequence));
            }
        }

        public Sequence<ITdsScriptStatement> StatementSequence {
            get {
                return statementSequence ;
            }
            set {
                statementSequence = value;
                SetModified();
                // Assigning a sequence drops any sequence builder, so the assigned value is what
                // gets built.
                statementSequenceBuilder = null;
            }
        }
        #endregion

        /// <summary>
        /// With an origin, the node is built by copying it; otherwise a new node is emitted from
        /// the built or assigned sequence.
        /// </summary>
        protected override TdsMLStatementSequence BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(
                    statementSequenceBuilder?.Build() ?? statementSequence,
                    CopyTrackerToken);
            }
            try {
                return TdsEmit.Instance.MLStatementSequence(
                    statementSequenceBuilder?.Build() ?? statementSequence
                );
            } catch (ArgumentNullException ex) {
                // A null sequence reported by the emit call is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion
}
