/*
 * Defines the Python syntax-tree nodes for simple statements. PySimpleStat holds PySmallStat items
 * separated by PySemiColon tokens, plus an optional trailing semicolon. PySmallStat is the
 * abstract base for its items, and PyStarExprs (comma-separated PyStarExpr items with an optional
 * trailing comma) and PyUnsupportedStat (a single keyword) derive from it. Each concrete node
 * follows the same pattern: internal constructors null-check required members and then chain to
 * protected constructors that store readonly fields. GetSlot exposes children by index, Copy and
 * Replace build new nodes through PyEmit.Instance, and a lazily created NodeFactory makes error
 * nodes and builders. An exported Serializer writes and reads children in slot order, and a
 * mutable Builder collects edits and produces a new node in BuildImpl, so existing nodes are never
 * changed in place.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Statement node with exactly two child slots: the separated SmallStats sequence and the
    /// optional trailing SemiColon.
    /// </summary>
    public class PySimpleStat : PyStat
    {
        public new const string NodeName = "SimpleStat";

        /// <summary>
        /// Set to a non-null sequence on the validated constructor paths; the error-node
        /// constructors leave it at its default.
        /// </summary>
        public readonly Sequence<PySmallStat, PySemiColon> SmallStats;
        /// <summary>
        /// Empty when the statement has no trailing semicolon; Copy and the Builder treat this as a
        /// tri-state through a bool?.
        /// </summary>
        public readonly Option<PySemiColon> SemiColon;

        /// <summary>
        /// Backing cache for the Factory property, filled on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key so serialized data can be tagged with this node type.
        /// </summary>
        private const long uniqueKey = 637836473844039983L;

        /// <summary>
        /// MemberValidation runs inside the chaining expression, so a null smallStats throws
        /// ArgumentNullException naming "SmallStats" before any field is set; the ternary's null
        /// branch is never taken, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySimpleStat(
            Sequence<PySmallStat, PySemiColon> smallStats,
            Option<PySemiColon> semiColon
            ) : this(MemberValidation(smallStats) ? smallStats : null, semiColon, 0)
        { }

        /// <summary>
        /// Returns true only so it can be used inside a constructor initializer, where statements
        /// are not allowed; on failure it throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PySmallStat, PySemiColon> smallStats)
        {
            string failedMember;
            if ((failedMember = smallStats == null ? "SmallStats" : null) != null) throw new ArgumentNullException(failedMember, "PySimpleStat must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating one; it
        /// stores members unchecked and is reached from the validated constructor and from
        /// Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySimpleStat(
            Sequence<PySmallStat, PySemiColon> smallStats,
            Option<PySemiColon> semiColon,
            int __filler
            ) : base(0)
        {
            SmallStats = smallStats;
            SemiColon = semiColon;
        }

        /// <summary>
        /// Same validation as the parameterless-location overload, but carries source location into
        /// the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySimpleStat(
            Sequence<PySmallStat, PySemiColon> smallStats,
            Option<PySemiColon> semiColon,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(smallStats) ? smallStats : null, semiColon)
        { }

        /// <summary>
        /// Passes false as isError, so nodes built here with a location are ordinary, non-error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySimpleStat(
            ref LocationInfo locationInfo,
            Sequence<PySmallStat, PySemiColon> smallStats,
            Option<PySemiColon> semiColon) : base(ref locationInfo, false)
        {
            SmallStats = smallStats;
            SemiColon = semiColon;
        }

        /// <summary>
        /// Lets derived classes set the error flag explicitly while leaving both members at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySimpleStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySimpleStat(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is forced to true and SmallStats and SemiColon stay
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySimpleStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PySimpleStat(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, so a node and its builder report one type.
            get { return PyConstants.SimpleStat; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is SmallStats and slot 1 is SemiColon, the same order used by Serializer and
            // Replace; any index other than 0 or 1 throws, matching SlotCount of 2.
            if(index == 0) return SmallStats.Fill(ref slot);
            else if(index == 1) return SemiColon.Fill(ref slot);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PySimpleStat, PySimpleStat.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each argument left at its default keeps the current member. For semiColon, null keeps
        /// SemiColon, true inserts a fresh PyEmit semicolon (even if one existed) and false yields
        /// Option.Empty; for example, Copy(semiColon: false) keeps SmallStats and drops the
        /// trailing semicolon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySimpleStat Copy(
            Sequence<PySmallStat, PySemiColon> smallStats = default,
            bool? semiColon = default,
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var node = PyEmit.Instance.CreateSimpleStat(
                smallStats ?? SmallStats,
                semiColon == null ? SemiColon : semiColon.Value ? PyEmit.Instance.SemiColon() : Option.Empty
                );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on each child, in slot order, so replacements
        /// inside children are carried into a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateSimpleStat(
                ctx.Apply(SmallStats),
                ctx.Apply(SemiColon)
            );

        /// <summary>
        /// CreateErrorNode overloads map to the error constructors; CreateBuilder seeds a Builder
        /// from an existing node so edits start from its members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySimpleStat, PySimpleStat.Builder>
        {
            protected override PySimpleStat CreateErrorNode(ref LocationInfo location) => new PySimpleStat(ref location);
            protected override PySimpleStat CreateErrorNode(Sequence<PlainAtom> text) => new PySimpleStat(text);

            public override PySimpleStat.Builder CreateBuilder(PySimpleStat node) =>
                new PySimpleStat.Builder(node);
        }

        /// <summary>
        /// The Export attribute makes the class discoverable through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySimpleStat>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Write order is SmallStats then SemiColon; CreateObject reads in the same order, and
            /// changing one without the other breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(PySimpleStat node, SerializerContext ctx)
            {
                node.SmallStats.Serialize(ctx);
                node.SemiColon.Serialize(ctx);
            }
            protected override PySimpleStat CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so read members are stored without MemberValidation
                // and without location info.
                var result = new PySimpleStat(
                            Sequence<PySmallStat, PySemiColon>.Read(ctx),
                            Option<PySemiColon>.Read(ctx),
                            0);

                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySimpleStat>
        {
            Sequence<PySmallStat, PySemiColon> smallStats;
            SequenceBuilder<PySmallStat, PySemiColon> smallStatsBuilder;
            /// <summary>
            /// Tri-state with the same meaning as Copy's semiColon: null keeps the origin's value,
            /// true adds a semicolon, false removes it.
            /// </summary>
            bool? semiColon;

            public Builder(PySimpleStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    smallStats = origin.SmallStats;
                    // Stores true only when the origin has a semicolon; otherwise the field stays
                    // null, so Copy keeps the origin's empty SemiColon instead of explicitly
                    // clearing it.
                    if (origin.SemiColon.HasValue) this.semiColon = origin.SemiColon.HasValue;
                }
            }

            public override int TypeId => PyConstants.SimpleStat;

            public SequenceBuilder<PySmallStat, PySemiColon> SmallStatsBuilder {
                // Created lazily from the current smallStats; once it exists, BuildImpl builds
                // from it and ignores the smallStats field.
                get { return smallStatsBuilder ?? (smallStatsBuilder = CreateSequenceBuilder(smallStats)); }
            }

            public Sequence<PySmallStat, PySemiColon> SmallStats {
                get { return smallStats; }
                // Dropping the sequence builder makes the assigned value win; otherwise a pending
                // builder would override it in BuildImpl.
                set { smallStats = value; SetModified(); smallStatsBuilder = null; }
            }
            public bool? SemiColon {
                get { return semiColon; }
                set { semiColon = value; SetModified(); }
            }

            /// <summary>
            /// With an Origin, Copy keeps any member left unchanged and passes CopyTrackerToken
            /// along; without one, the node is created from scratch and also receives the builder's
            /// Comments.
            /// </summary>
            protected override PySimpleStat BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    smallStatsBuilder?.Build() ?? smallStats,
                    semiColon,
                    CopyTrackerToken
                    );

                else
                {
                    try
                    {
                        return PyEmit.Instance.SimpleStat(
                            smallStatsBuilder?.Build() ?? smallStats,
                            semiColon,
                            Comments
                            );
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from node creation, for example a SmallStats
                        // never set on a fresh builder, is replaced by the exception
                        // GetMissingMemberException returns.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Abstract base for the items of PySimpleStat.SmallStats; it only forwards each constructor
    /// form to PyStat.
    /// </summary>
    public abstract class PySmallStat : PyStat
    {
        public new const string NodeName = "SmallStat";

        [ExcludeFromCodeCoverage]
        protected PySmallStat(int __filler) : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected PySmallStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected PySmallStat(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected PySmallStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PySmallStat(PlainAtom node) : base(node)
        { }
    }
    /// <summary>
    /// Small statement made of PyStarExpr items separated by PyComma tokens, with an optional
    /// trailing Comma; like PySimpleStat it has two slots.
    /// </summary>
    public class PyStarExprs : PySmallStat
    {
        public new const string NodeName = "StarExprs";

        /// <summary>
        /// Required: the validated constructors throw on null.
        /// </summary>
        public readonly Sequence<PyStarExpr, PyComma> StarExprs;
        /// <summary>
        /// Empty when there is no trailing comma.
        /// </summary>
        public readonly Option<PyComma> Comma;

        private static NodeFactory factory;
        private const long uniqueKey = 637781895830450667L;

        [ExcludeFromCodeCoverage]
        internal PyStarExprs(
            Sequence<PyStarExpr, PyComma> starExprs,
            Option<PyComma> comma
            ) : this(MemberValidation(starExprs) ? starExprs : null, comma, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyStarExpr, PyComma> starExprs)
        {
            string failedMember;
            // The reported parameter name is the NodeName constant, whose text "StarExprs" equals
            // the field name.
            if ((failedMember = starExprs == null ? NodeName : null) != null) throw new ArgumentNullException(failedMember, "PyStarExprs must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unchecked storing constructor; it is shared by the validated overload and
        /// Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExprs(
            Sequence<PyStarExpr, PyComma> starExprs,
            Option<PyComma> comma,
            int __filler
            ) : base(0)
        {
            StarExprs = starExprs;
            Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        internal PyStarExprs(
            Sequence<PyStarExpr, PyComma> starExprs,
            Option<PyComma> comma,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(starExprs) ? starExprs : null, comma)
        { }

        /// <summary>
        /// Non-error node with location; fields come from the validating overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExprs(
            ref LocationInfo locationInfo,
            Sequence<PyStarExpr, PyComma> starExprs,
            Option<PyComma> comma) : base(ref locationInfo, false)
        {
            StarExprs = starExprs;
            Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyStarExprs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyStarExprs(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node at a location with both members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarExprs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarExprs(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.StarExprs; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is StarExprs and slot 1 is Comma; any other index throws, in line with
            // SlotCount of 2.
            if(index == 0) return StarExprs.Fill(ref slot);
            else if(index == 1) return Comma.Fill(ref slot);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PyStarExprs, PyStarExprs.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Defaults keep current members. comma true inserts a new PyEmit comma, false gives
        /// Option.Empty, null keeps Comma; for example, Copy(comma: true) on "a, b" yields "a, b,"
        /// with the same items.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarExprs Copy(
            Sequence<PyStarExpr, PyComma> starExprs = default,
            bool? comma = default,
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var node = PyEmit.Instance.CreateStarExprs(
                starExprs ?? StarExprs,
                comma == null ? Comma : comma.Value ? PyEmit.Instance.Comma() : Option.Empty
                );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateStarExprs(
                ctx.Apply(StarExprs),
                ctx.Apply(Comma)
            );

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarExprs, PyStarExprs.Builder>
        {
            protected override PyStarExprs CreateErrorNode(ref LocationInfo location) => new PyStarExprs(ref location);
            protected override PyStarExprs CreateErrorNode(Sequence<PlainAtom> text) => new PyStarExprs(text);

            public override PyStarExprs.Builder CreateBuilder(PyStarExprs node) =>
                new PyStarExprs.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarExprs>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// StarExprs is written before Comma, matching the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyStarExprs node, SerializerContext ctx)
            {
                node.StarExprs.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }
            protected override PyStarExprs CreateObject(SerializerContext ctx)
            {
                // Bypasses MemberValidation by using the filler constructor.
                var result = new PyStarExprs(
                            Sequence<PyStarExpr, PyComma>.Read(ctx),
                            Option<PyComma>.Read(ctx),
                            0);

                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarExprs>
        {
            Sequence<PyStarExpr, PyComma> starExprs;
            SequenceBuilder<PyStarExpr, PyComma> starExprsBuilder;
            /// <summary>
            /// null keeps the origin's Comma, true adds one and false removes one when building.
            /// </summary>
            bool? comma;

            public Builder(PyStarExprs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    starExprs = origin.StarExprs;
                    // Only a present comma is recorded, as true; an absent one leaves null, which
                    // keeps the origin's empty Comma.
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId => PyConstants.StarExprs;

            public SequenceBuilder<PyStarExpr, PyComma> StarExprsBuilder {
                // Once this builder exists, BuildImpl uses its Build result in preference to the
                // starExprs field.
                get { return starExprsBuilder ?? (starExprsBuilder = CreateSequenceBuilder(starExprs)); }
            }

            public Sequence<PyStarExpr, PyComma> StarExprs {
                get { return starExprs; }
                // Resetting starExprsBuilder keeps a stale pending builder from overriding the
                // newly assigned sequence.
                set { starExprs = value; SetModified(); starExprsBuilder = null; }
            }
            public bool? Comma {
                get { return comma; }
                set { comma = value; SetModified(); }
            }

            /// <summary>
            /// Copies the Origin when there is one; otherwise creates a new node with Comments and
            /// converts a missing-member ArgumentNullException.
            /// </summary>
            protected override PyStarExprs BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    starExprsBuilder?.Build() ?? starExprs,
                    comma,
                    CopyTrackerToken
                    );

                else
                {
                    try
                    {
                        return PyEmit.Instance.StarExprs(
                            starExprsBuilder?.Build() ?? starExprs,
                            comma,
                            Comments
                            );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Small statement holding only a keyword, with one slot.
    /// </summary>
    public class PyUnsupportedStat : PySmallStat
    {
        public new const string NodeName = "UnsupportedStat";

        /// <summary>
        /// Required keyword; the validated constructors reject null with ArgumentNullException
        /// naming "Unsupported".
        /// </summary>
        public readonly PyKeyword Unsupported;

        private static NodeFactory factory;
        private const long uniqueKey = 636625024530519240L;

        [ExcludeFromCodeCoverage]
        internal PyUnsupportedStat(
            PyKeyword unsupported
            ) : this(MemberValidation(unsupported) ? unsupported : null, 0)
        { }

        /// <summary>
        /// Returns true so it can sit inside the constructor initializer; null throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword unsupported)
        {
            string failedMember;
            if ((failedMember = unsupported == null ? "Unsupported" : null) != null) throw new ArgumentNullException(failedMember, "PyUnsupportedStat must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the keyword unchecked; it is used after validation and by
        /// Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyUnsupportedStat(
            PyKeyword unsupported,
            int __filler
            ) : base(0)
        {
            Unsupported = unsupported;
        }

        [ExcludeFromCodeCoverage]
        internal PyUnsupportedStat(
            PyKeyword unsupported,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(unsupported) ? unsupported : null)
        { }

        /// <summary>
        /// Non-error node with location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyUnsupportedStat(
            ref LocationInfo locationInfo,
            PyKeyword unsupported) : base(ref locationInfo, false)
        {
            Unsupported = unsupported;
        }

        [ExcludeFromCodeCoverage]
        protected PyUnsupportedStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyUnsupportedStat(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node at a location with Unsupported left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyUnsupportedStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyUnsupportedStat(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.UnsupportedStat; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The only valid index is 0; anything else throws, matching SlotCount of 1.
            if(index == 0) return slot.Fill(Unsupported);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PyUnsupportedStat, PyUnsupportedStat.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no member arguments, so the copy always reuses the current Unsupported keyword;
        /// only the tracking source can vary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyUnsupportedStat Copy(
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var node = PyEmit.Instance.CreateUnsupportedStat(
                Unsupported
                );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// The keyword goes through ctx.Apply, so a replacement for it lands in the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateUnsupportedStat(
                ctx.Apply(Unsupported)
            );

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyUnsupportedStat, PyUnsupportedStat.Builder>
        {
            protected override PyUnsupportedStat CreateErrorNode(ref LocationInfo location) => new PyUnsupportedStat(ref location);
            protected override PyUnsupportedStat CreateErrorNode(Sequence<PlainAtom> text) => new PyUnsupportedStat(text);

            public override PyUnsupportedStat.Builder CreateBuilder(PyUnsupportedStat node) =>
                new PyUnsupportedStat.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyUnsupportedStat>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PyUnsupportedStat node, SerializerContext ctx)
            {
                // The keyword is written as one object; CreateObject reads it back and casts it to
                // PyKeyword.
                ctx.Write(node.Unsupported);
            }
            protected override PyUnsupportedStat CreateObject(SerializerContext ctx)
            {
                // The cast assumes the next serialized object is a PyKeyword, mirroring
                // WriteChildren.
                var result = new PyUnsupportedStat(
                            (PyKeyword)ctx.Read(),
                            0);

                return result;
            }
        }

        /// <summary>
        /// Has no member state: a builder with an origin reproduces that origin's keyword, and one
        /// without an origin has only Comments to pass on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyUnsupportedStat>
        {

            public Builder(PyUnsupportedStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                }
            }

            public override int TypeId => PyConstants.UnsupportedStat;



            /// <summary>
            /// Without an Origin, only Comments reaches PyEmit.Instance.UnsupportedStat; an
            /// ArgumentNullException from that call is converted by GetMissingMemberException.
            /// </summary>
            protected override PyUnsupportedStat BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    CopyTrackerToken
                    );

                else
                {
                    try
                    {
                        return PyEmit.Instance.UnsupportedStat(
                            Comments
                            );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
