#nullable disable
#pragma warning disable 108, 109, 114
namespace Snowflake.SnowConvert.Python.AST
{
    /// Represents the non-terminal PySimpleStat.
    /// 	PySimpleStat: smallStats= PySmallStat+ SemiColon semiColon opt;
    public  class PySimpleStat : PyStat
    {
        #region Children
        /// Returns the child SmallStats.
        public readonly Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon> SmallStats;
        /// Returns the child SemiColon.
        public readonly Zenletia.Common.AST.Option<PySemiColon> SemiColon;
        #endregion
        #region NodeName
        public const string NodeName = "SimpleStat";
        #endregion
        #region GetNameOverride
        /// <summary> 
        /// The name of the PySimpleStat if it exist.
        ///	</summary>
        /// <return>			
        /// the name of the PySimpleStat.
        /// </return>
        public override string GetName()
        {
            // Returns null when SmallStats is null or empty; otherwise the name comes only from
            // the first small statement, so "a = 1; b = 2" yields the name of "a = 1".
            return SmallStats?.FirstOrDefault()?.GetName();
        }
        #endregion
        #region Constructors
        /// Initializes a new instance of the <see cref="PySimpleStat"/> class.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        internal PySimpleStat(Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon> smallStats, Zenletia.Common.AST.Option<PySemiColon> semiColon): this(MemberValidation(smallStats)? smallStats: null, semiColon, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        static bool MemberValidation(Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon> smallStats)
        {
            // The lambda returns the parameter name only when the sequence is null; an empty
            // sequence passes and is not rejected here.
            var _message =() => (smallStats is null)? "SmallStats": null;
            if(_message() is string s)
            {
                // The first argument becomes ParamName; the builder catches this exception type
                // and turns it into a missing-member exception.
                throw new System.ArgumentNullException(s, "PySimpleStat must not contain null members.");
            }
            // Always true when it returns, so the caller's conditional passes smallStats through
            // unchanged; it exists so validation can run inside a constructor initializer.
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySimpleStat(Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon> smallStats, Zenletia.Common.AST.Option<PySemiColon> semiColon, int __filler): base(0)
        {
            // This constructor does no null check; the serializer uses it, so a deserialized node
            // keeps whatever sequence was read.
            SmallStats = smallStats;
            SemiColon = semiColon;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        internal PySimpleStat(Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon> smallStats, Zenletia.Common.AST.Option<PySemiColon> semiColon, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(smallStats)? smallStats: null, semiColon)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySimpleStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon> smallStats, Zenletia.Common.AST.Option<PySemiColon> semiColon): base(ref locationInfo, false)
        {
            // Assigned only after base(ref locationInfo, false) has run, so the node is built as a
            // non-error node with location.
            SmallStats = smallStats;
            SemiColon = semiColon;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySimpleStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        // Error constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected internal PySimpleStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected internal PySimpleStat(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        // FromAtom constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySimpleStat(Zenletia.Common.AST.PlainAtom node): base(node)
        {
        }
        #endregion
        #region AstType
        /// <summary>
        /// Type id shared with Builder.TypeId; both must stay equal or a builder will not match the
        /// node kind it produces.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int AstType
        {
            get { return PyConstants.SimpleStat; }
        }
        #endregion
        #region GetSlot
        /// <summary>
        /// Slot 0 is the statement sequence and slot 1 the optional trailing semicolon; this order
        /// must match SlotCount and the serializer's write order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return SmallStats.Fill(ref slot);
            }
            if (index == 1)
            {
                return SemiColon.Fill(ref slot);
            } else
            {
                // Any index other than 0 or 1, negative ones included, is rejected.
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Lazily created on first access; two threads racing may each create an instance, and the
        /// last write wins.
        /// </summary>
        static PySimpleStat.Factory513 factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public static Zenletia.Common.AST.Factory<PySimpleStat,PySimpleStat.Builder> Factory
        {
            get { return factory??= new Factory513(); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        class Factory513: Zenletia.Common.AST.Factory<PySimpleStat,PySimpleStat.Builder>
        {
            protected override PySimpleStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PySimpleStat(ref location);
            }
            protected override PySimpleStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PySimpleStat(text);
            }
            public override PySimpleStat.Builder CreateBuilder(PySimpleStat node)
            {
                return new PySimpleStat.Builder(node);
            }
        }
        #endregion
        #region Copy
        /// <summary> Creates a deep copy the current language element.</summary>
        /// <param name = "smallStats"> A replacement for SmallStats</param>
        /// <param name = "semiColon"> A replacement for SemiColon</param>
        /// <param name = "trackerTokenSource"> A token object to keep track of copy </param>
        /// <returns>A deep copy of the current language element.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public PySimpleStat Copy(Zenletia.Common.AST.Sequence<PySmallStat, PySemiColon>? smallStats = default, bool? semiColon = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var creator = PyEmit.Instance;
            // A null semiColon keeps the current option, true makes a new default semicolon, and
            // false drops it; an existing semicolon token is not reused when true is passed.
            var node = creator.CreateSimpleStat(smallStats??SmallStats, semiColon is null? SemiColon: semiColon.Value? creator.SemiColon(default) : Zenletia.Common.AST.Option.Empty);
            // Records the link from this node to its copy for the optional tracker token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override Zenletia.Common.AST.Compound? Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var creator = PyEmit.Instance;
            // The children are visited in slot order, SmallStats before SemiColon.
            return creator.CreateSimpleStat(
                ctx.Apply(SmallStats),
                ctx.Apply(SemiColon));
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Identifies this node type in serialized data, so changing it stops previously written
        /// data from being read back as this type.
        /// </summary>
        private const long uniqueKey = 638309936253384450L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PySimpleStat>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(PySimpleStat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: the sequence first, then
                // the option.
                Zenletia.Common.AST.SequenceExt.Serialize(node.SmallStats, ctx);
                node.SemiColon.Serialize(ctx);
            }
            protected override PySimpleStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var Node = Zenletia.Common.AST.Sequence<PySmallStat,PySemiColon>.Read(ctx);
                var SemiColon = Zenletia.Common.AST.Option<PySemiColon>.Read(ctx);
                // Uses the unchecked constructor, so a null sequence read from data is not
                // rejected here.
                return new PySimpleStat(Node, SemiColon, 0);
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public class Builder: Zenletia.Common.AST.CompoundBuilder<PySimpleStat>
        {
            /// <summary>
            /// With an origin, the builder starts from its children; with none, every field stays
            /// unset until assigned.
            /// </summary>
            public Builder(PySimpleStat? origin=null): base(origin)
            {
                if(origin is not null)
                {
                    _SmallStats = origin.SmallStats;
                    // The semicolon is recorded as true only when present; when absent, _SemiColon
                    // stays null, which Copy reads as keeping the origin's value.
                    if(origin.SemiColon.HasValue)
                        _SemiColon = origin.SemiColon.HasValue;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PyConstants.SimpleStat;
                }
            }
            #region children
            /// <value>Provides a sequence builder for children SmallStats.</value>
            public Zenletia.Common.AST.SequenceBuilder<PySmallStat,PySemiColon> SmallStatsBuilder
            {
                get
                {
                    // Created on first access from the current sequence; once it exists, BuildImpl
                    // uses its output instead of _SmallStats.
                    return _SmallStatsBuilder??=CreateSequenceBuilder(_SmallStats);
                }
            }
            /// <value>Sets or retrieves the child SmallStats.</value>
            public Zenletia.Common.AST.Sequence<PySmallStat,PySemiColon> SmallStats
            {
                get{ return _SmallStats; }
                set
                {
                    _SmallStats = value;
                    SetModified();
                    // Discards any pending sequence builder, so a sequence assigned directly is
                    // not overridden by earlier builder edits.
                    _SmallStatsBuilder = null;
                }
            }
            /// <value>Sets or retrieves the child SemiColon.</value>
            public bool? SemiColon
            {
                get{ return _SemiColon; }
                set
                {
                    _SemiColon = value;
                    SetModified();
                }
            }
            #endregion
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
            protected override PySimpleStat BuildImpl()
            {
                // With an origin, the result is a tracked copy of it with only the changed
                // children replaced.
                if(Origin is not null)
                {
                    return Origin.Copy(smallStats: _SmallStatsBuilder?.Build()??_SmallStats, semiColon: _SemiColon, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, an unset SmallStats becomes a null sequence, which
                    // validation rejects with ArgumentNullException.
                    return PyEmit.Instance.SimpleStat(smallStats: _SmallStatsBuilder?.Build()??_SmallStats, semiColon: _SemiColon, Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    // Rethrows as the base class's missing-member error, so callers see which
                    // required child was never set.
                    throw GetMissingMemberException(e);
                }
            }
            private Zenletia.Common.AST.Sequence<PySmallStat,PySemiColon> _SmallStats;
            private Zenletia.Common.AST.SequenceBuilder<PySmallStat,PySemiColon> _SmallStatsBuilder;
            private bool?_SemiColon;
        }
        #endregion
    }
    
}
