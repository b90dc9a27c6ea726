/*
 * Defines two syntax-tree node types, each with exactly two keyword children.
 * TdReplaceProcedureStart holds REPLACE and Procedure, and TdReturningSequence adds Sequence_
 * after the Returning keyword it inherits. Each node exposes its keywords as two ordered slots,
 * and GetSlot, Replace and the serializer's write and read steps all rely on that same order.
 * Nodes are made by the internal constructors, which reject null keywords, by the Serializer, or
 * by builders; copies and replacements go through TdEmit.Instance. Error constructors build
 * placeholder nodes from a location or raw text and leave the keyword fields null.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{

    /// <summary>
    /// Holds REPLACE in slot 0 and Procedure in slot 1; both fields are readonly, so a node's
    /// children never change after construction.
    /// </summary>
    public class TdReplaceProcedureStart : SqlProcedureStart, IT12DataAst
    {


        public readonly SqlKeyword REPLACE;
        public readonly SqlKeyword Procedure;





        public const string NodeName = "ReplaceProcedureStart";




        /// <summary>
        /// Each constructor reads this field, which forces the class's static initializer to run
        /// first, and that initializer reads TdLanguageServices.InitToken.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

        #region Factory
        /// <summary>
        /// Stays null until Factory is first read, then holds the single cached NodeFactory.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdReplaceProcedureStart, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdReplaceProcedureStart, Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which passes isError true to the base and
            /// assigns no keywords.
            /// </summary>
            protected override TdReplaceProcedureStart CreateErrorNode(
                    ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdReplaceProcedureStart(ref location);
            }

            /// <summary>
            /// Builds the node from a sequence of plain text atoms instead of keyword children, so
            /// REPLACE and Procedure stay null.
            /// </summary>
            protected override TdReplaceProcedureStart CreateErrorNode(
                    Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdReplaceProcedureStart(text);
            }


            /// <summary>
            /// A builder seeded with a node copies that node in BuildImpl instead of emitting a
            /// fresh one.
            /// </summary>
            public override Builder CreateBuilder(TdReplaceProcedureStart node)
            {
                return new Builder(node);
            }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Calls MemberValidation inside the chained-constructor arguments, so the check runs
        /// before the protected constructor body. It either returns true or throws, so rEPLACE is
        /// passed on unchanged, and the trailing 0 only selects the overload that has no check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceProcedureStart(SqlKeyword rEPLACE, SqlKeyword procedure)
        : this(
            MemberValidation(rEPLACE, procedure) ? rEPLACE : default,
            procedure,
            0)
        { }

        /// <summary>
        /// Reports only the first null member, and REPLACE is checked before Procedure. With (null,
        /// null), r becomes "REPLACE" and the ?? keeps it. With (keyword, null), r is still null
        /// after the first step, and the second step sets it to "Procedure".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rEPLACE, SqlKeyword procedure)
        {
            var r = default(string);

            r = rEPLACE == null ? "REPLACE" : r;
            r = r ?? (procedure == null ? "Procedure" : null);

            // The missing member's name becomes the exception's ParamName.
            if (r != null) throw new System.ArgumentNullException(r, "TdReplaceProcedureStart must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns both fields with no null check; the validated constructor and the Serializer's
        /// CreateObject both end up here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceProcedureStart(SqlKeyword rEPLACE, SqlKeyword procedure, int __filler)
            : base(0)
        {
            var _ = InitToken;

            REPLACE = rEPLACE;
            Procedure = procedure;
        }
        #endregion


        #region CompoundConstructor
        /// <summary>
        /// Follows the same validate-then-delegate pattern as the plain constructor, and the
        /// resulting node also carries the supplied location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceProcedureStart(SqlKeyword rEPLACE, SqlKeyword procedure,
                            ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rEPLACE, procedure) ? rEPLACE : default, procedure)
        {
        }

        /// <summary>
        /// Passes isError false, so this is a well-formed node that has a location, unlike the
        /// error constructors below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceProcedureStart(
                ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword rEPLACE, SqlKeyword procedure)
            : base(ref locationInfo, false)
        {

            var _ = InitToken;

            REPLACE = rEPLACE;
            Procedure = procedure;
        }
        #endregion


        #region ErrorConstructors


        /// <summary>
        /// None of the error constructors assign REPLACE or Procedure, so both remain null on error
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceProcedureStart(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceProcedureStart(
                    Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceProcedureStart(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceProcedureStart(
                Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }
        #endregion


        #region AST Interface

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ReplaceProcedureStart; } }

        /// <summary>
        /// Index 0 gives REPLACE and index 1 gives Procedure, matching SlotCount of 2; any other
        /// index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(REPLACE);
            if (index == 1) return slot.Fill(Procedure);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion



        #region Copy/Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReplaceProcedureStart Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the new node through TdEmit from this node's current REPLACE and Procedure
            // values.
            var each = TdEmit.Instance.CreateReplaceProcedureStart(REPLACE, Procedure);
            // Records the link between this node and its copy; the token source is optional and
            // defaults to null.
            this.TrackCopy(each, trackerTokenSource);
            return each;
        }

        /// <summary>
        /// Passes each child through ctx.Apply in slot order and emits a new node from the results;
        /// this node is left unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateReplaceProcedureStart(
                    ctx.Apply(REPLACE),
                    ctx.Apply(Procedure));
        }

        #endregion


        #region LanguageServices

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        #endregion



        #region Serialization
        #region Serializer

        /// <summary>
        /// The MEF Export makes this class available as an ISerializerDelegate, and Key ties
        /// serialized data to this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdReplaceProcedureStart>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes REPLACE and then Procedure; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(
                        TdReplaceProcedureStart node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.REPLACE);
                ctx.Write(node.Procedure);
            }

            protected override TdReplaceProcedureStart CreateObject(
                                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read supplies REPLACE and the
                // second supplies Procedure. The 0 selects the constructor that skips
                // MemberValidation.
                return new TdReplaceProcedureStart((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Value returned by Serializer.Key; each node type in this document has its own value.
        /// </summary>
        private const long uniqueKey = 639276723624251622;



        #region Builder

        #region Builder
        /// <summary>
        /// Produces a node either by copying an origin node or, when there is no origin, by
        /// emitting a new one from the builder's Comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdReplaceProcedureStart>
        {
            public Builder(TdReplaceProcedureStart origin = null)
                : base(origin)
            {
            }
            public override int TypeId { get { return TdConstants.ReplaceProcedureStart; } }

            protected override TdReplaceProcedureStart BuildImpl()
            {
                // When an origin is set, Comments is not used, and the copy is tracked with this
                // builder's CopyTrackerToken.
                if (Origin != null) return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.ReplaceProcedureStart(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception, built from the caught one.
                    throw this.GetMissingMemberException(e);
                }
            }

        }


        #endregion
        #endregion
    }

    /// <summary>
    /// Extends SqlReturning, whose Returning keyword fills slot 0, with one more keyword,
    /// Sequence_, in slot 1.
    /// </summary>
    public class TdReturningSequence : SqlReturning
    {




        /// <summary>
        /// Names Returning as the member this field comes after, which matches the slot order.
        /// </summary>
        [Zenletia.Common.AST.Compound.After("Returning")]
        public readonly SqlKeyword Sequence_;




        public const string NodeName = "ReturningSequence";




        private static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

        #region Factory
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdReturningSequence, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance on every
                // later read.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdReturningSequence, Builder>
        {
            protected override TdReturningSequence CreateErrorNode(
                    ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdReturningSequence(ref location);
            }

            protected override TdReturningSequence CreateErrorNode(
                    Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdReturningSequence(text);
            }


            public override Builder CreateBuilder(TdReturningSequence node)
            {
                return new Builder(node);
            }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// Validates first and then delegates, as TdReplaceProcedureStart does; Returning is passed
        /// on unchanged once the check succeeds.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReturningSequence(SqlKeyword returning, SqlKeyword sequence_)
        : this(
            MemberValidation(returning, sequence_) ? returning : default,
            sequence_,
            0)
        { }

        /// <summary>
        /// Returning is checked first, so (null, null) throws with ParamName "Returning", and
        /// (keyword, null) throws with "Sequence_".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword returning, SqlKeyword sequence_)
        {
            var r = default(string);

            r = returning == null ? "Returning" : r;
            r = r ?? (sequence_ == null ? "Sequence_" : null);

            if (r != null) throw new System.ArgumentNullException(r, "TdReturningSequence must not contain null members.");

            return true;
        }

        /// <summary>
        /// Returning goes to the SqlReturning base and only Sequence_ is stored here; this overload
        /// runs no null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturningSequence(SqlKeyword returning, SqlKeyword sequence_, int __filler)
            : base(returning, 0)
        {
            var _ = InitToken;

            Sequence_ = sequence_;
        }
        #endregion


        #region CompoundConstructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReturningSequence(SqlKeyword returning, SqlKeyword sequence_,
                            ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(returning, sequence_) ? returning : default, sequence_)
        {
        }

        /// <summary>
        /// Gives the base both the location and Returning; this node is not flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturningSequence(
                ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword returning, SqlKeyword sequence_)
            : base(ref locationInfo, returning)
        {

            var _ = InitToken;

            Sequence_ = sequence_;
        }
        #endregion


        #region ErrorConstructors


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturningSequence(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReturningSequence(
                    Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Passes isError true and gives the base no Returning, so Sequence_ stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReturningSequence(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReturningSequence(
                Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }
        #endregion


        #region AST Interface

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ReturningSequence; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Returning comes from the base class; the order Returning then Sequence_ matches
            // WriteChildren and CreateObject.
            if (index == 0) return slot.Fill(Returning);
            if (index == 1) return slot.Fill(Sequence_);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion



        #region Copy/Replace
        /// <summary>
        /// Lets code that holds a SqlReturning copy this node and still get back a
        /// TdReturningSequence, through the typed Copy below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlReturning CopyReturning(
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReturningSequence Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the copy from the current Returning and Sequence_ through TdEmit, then
            // records the copy link.
            var each = TdEmit.Instance.CreateReturningSequence(Returning, Sequence_);
            this.TrackCopy(each, trackerTokenSource);
            return each;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies ctx to both children in slot order and emits a new node, leaving this one
            // unchanged.
            return TdEmit.Instance.CreateReturningSequence(
                    ctx.Apply(Returning),
                    ctx.Apply(Sequence_));
        }

        #endregion


        #region LanguageServices

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        #endregion



        #region Serialization
        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdReturningSequence>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                        TdReturningSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Returning is written first, so it must also be read first in CreateObject.
                ctx.Write(node.Returning);
                ctx.Write(node.Sequence_);
            }

            protected override TdReturningSequence CreateObject(
                                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read the Returning keyword and
                // the second the Sequence_ keyword. The 0 skips MemberValidation.
                return new TdReturningSequence((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Serializer key for this type; it differs from the key TdReplaceProcedureStart reports.
        /// </summary>
        private const long uniqueKey = 639276723624252940;



        #region Builder

        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdReturningSequence>
        {
            public Builder(TdReturningSequence origin = null)
                : base(origin)
            {
            }
            public override int TypeId { get { return TdConstants.ReturningSequence; } }

            protected override TdReturningSequence BuildImpl()
            {
                // Copying an origin takes precedence over emitting a new node from Comments.
                if (Origin != null) return Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.ReturningSequence(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns a null-member failure during emission into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }

        }


        #endregion
        #endregion
    }
}
