/*
 * Represents the root of a parsed program, a compound node holding one sequence of statements.
 * Validating internal constructors reject a null sequence, while an empty one is accepted. Copy,
 * Replace and the Builder create nodes through PyEmit.Instance, and the nested Serializer writes
 * and reads the sequence with the Sequence helpers. The whole sequence is exposed to generic tree
 * walkers as the node's single slot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
    public class PyProgram : PyCompound
    {
        static NodeFactory factory;

        ///<summary> Factory capable of constructing <see cref="PyProgram"/> instances </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyProgram, PyProgram.Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? ( factory = new NodeFactory() ); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<PyProgram, PyProgram.Builder>
        {
            /// <summary>
            /// Error nodes come from a location alone, marked as errors, or from raw text atoms.
            /// </summary>
            protected override PyProgram CreateErrorNode( ref LocationInfo location ) { return new PyProgram( ref location ); }

            protected override PyProgram CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new PyProgram( text );
            }

            public override PyProgram.Builder CreateBuilder( PyProgram node )
            {
                return new PyProgram.Builder( node );
            }
        }

        public const string NodeName = "Program";

        ///<summary> Constructor class </summary>
        [ExcludeFromCodeCoverage]
        internal PyProgram( Sequence<PyStat> stats )
            : this( MemberValidation(stats) ? stats : null, __filler: default )
        {
        }

        #region Members

        /// <summary>
        /// Used as the serializer's Key, so the stored form of this node is tied to this constant.
        /// </summary>
        private const long uniqueKey = 636625024530449111L;

        /// <summary> Member Stats </summary>
        ///
        public readonly Sequence<PyStat> Stats;

        #endregion

        #region Constructors/Factories

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( Sequence<PyStat> stats )
        {
            // Only null is rejected, reported under the name "Stats"; a sequence with no
            // statements passes.
            var nullMember 
                = stats == null ? "Stats"
                : null;

            if( nullMember != null )
                throw new ArgumentNullException( nullMember, "PyProgram must not contain null members." );

            return true;
        }

        // filler paramenter for differentiate constructor overload
        [ExcludeFromCodeCoverage]
        protected PyProgram( Sequence<PyStat> stats, int __filler )
            : base( 0 )
        {
            // The filler constructor stores the sequence without validation; the serializer
            // reaches it by passing 0.
            this.Stats = stats;
        }

        #endregion

        #region AST Implementation

        /// <summary>
        /// Validates the sequence, then forwards to the location-first overload, which passes
        /// isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyProgram( Sequence<PyStat> stats, ref LocationInfo locationInfo )
            : this( ref locationInfo, MemberValidation( stats ) ? stats : null )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyProgram( ref LocationInfo locationInfo, Sequence<PyStat> stats )
            : base( ref locationInfo, false )
        {
            this.Stats = stats;
        }

        [ExcludeFromCodeCoverage]
        protected PyProgram( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyProgram( Sequence<PlainAtom> text )
            : base( text )
        {
        }

        /// <summary>
        /// Passes isError as true, so a location-only node is an error node for NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyProgram( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyProgram( PlainAtom node )
            : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Program; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            // The entire sequence fills slot 0 through Stats.Fill, so SlotCount stays 1 however
            // many statements there are.
            if( index == 0 )
                return Stats.Fill( ref slot );
            else
                throw new ArgumentException( "Index out of bounds" );
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Copy/Replace

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="stats">Optional stats argument.</param>
        /// <param name="trackerTokenSource">Optional tracker token source</param>
        ///
        [ExcludeFromCodeCoverage]
        public PyProgram Copy(Sequence<PyStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null stats argument keeps the current statements, so Copy cannot clear them.
            var res = PyEmit.Instance.CreateProgram(stats ?? this.Stats);
            // The copy and the optional token source are passed to TrackCopy.
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Builds a new program from the context's result for the sequence instead of changing this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
            => PyEmit.Instance.CreateProgram( ctx.Apply( Stats ) );

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer: CompoundSerializer<PyProgram>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren( PyProgram node, SerializerContext ctx )
            {
                // Written with SequenceExt.Serialize and read back with Sequence<PyStat>.Read, so
                // the two must stay paired.
                SequenceExt.Serialize( node.Stats, ctx );
            }

            protected override PyProgram CreateObject( SerializerContext ctx )
            {
                var res = new PyProgram
                (
                    Sequence<PyStat>.Read( ctx ),
                    0
                );
                return res;
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyProgram>
        {
            public Builder( PyProgram origin = null )
                : base( origin )
            {
                // The origin's sequence is taken as is, without SetModified being called.
                if( origin != null )
                {
                    stats = origin.Stats;
                }
            }

            public override int TypeId => PyConstants.Program;

            Sequence<PyStat> stats;
            /// <summary>
            /// Lazily created from the current stats by StatsBuilder; once it exists, BuildImpl
            /// uses its result in place of stats.
            /// </summary>
            SequenceBuilder<PyStat> statsBuilder;
            public SequenceBuilder<PyStat> StatsBuilder
            {
                // The first access builds the sequence builder from whatever stats holds at that
                // moment.
                get { return statsBuilder ?? ( statsBuilder = CreateSequenceBuilder( stats ) ); }
            }

            public Sequence<PyStat> Stats
            {
                get { return stats; }
                // Assigning Stats marks the builder modified and drops any sequence builder, so
                // edits made through StatsBuilder before this are lost.
                set
                {
                    stats = value;
                    SetModified();
                    statsBuilder = null;
                }
            }

            protected override PyProgram BuildImpl()
            {
                // With an origin the result is a copy of it; a null value from both sources makes
                // Copy keep the origin's statements. This path is outside the try, so its
                // exceptions are not converted.
                if( Origin != null )
                    return Origin.Copy( statsBuilder?.Build() ??  stats, CopyTrackerToken );
                try
                {
                     // Without an origin the program comes from PyEmit.Instance.Program with no
                     // comments, and an ArgumentNullException from it is rethrown as the exception
                     // from GetMissingMemberException.
                     return PyEmit.Instance.Program( statsBuilder?.Build() ?? stats );
                }
                catch( ArgumentNullException e )
                {
                    throw GetMissingMemberException( e );
                }
            }
        }
        #endregion
    }
}
