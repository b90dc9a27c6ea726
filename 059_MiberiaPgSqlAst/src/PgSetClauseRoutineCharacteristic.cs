/*
 * Wraps a single required SET clause so it can appear among a routine's characteristics in the
 * syntax tree. Nodes are immutable; the internal constructors reject a null SetClause, while the
 * protected overloads used by the Serializer and by the error-node paths skip that check. Generic
 * walkers reach the one child through GetSlot index 0, and the Serializer stores only that child
 * under its own key. Copy, Replace and the Builder all create new nodes through PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Describes a set_clause_routine_characteristic production in <see cref="PgGrammarAst.yy"/>
    /// </summary>

    public class PgSetClauseRoutineCharacteristic
        : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// The only child; error nodes never assign it, so it is null there.
        /// </summary>
        public readonly PgSetClause SetClause;

        public const string NodeName = "SetClauseRoutineCharacteristic";
        /// <summary>
        /// Set by the static constructor from PgLanguageServices and read into a discard by every
        /// instance constructor.
        /// </summary>
        static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        internal PgSetClauseRoutineCharacteristic(PgSetClause setClause)
            : this(MemberValidation(setClause) ? setClause : null, 0)
        {
        }


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgSetClause setClause) {
            if (setClause == null)
                throw new System.ArgumentNullException("SetClause", "PgSetClauseRoutineCharacteristic must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgSetClauseRoutineCharacteristic(PgSetClause setClause, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.SetClause = setClause;
        }

        [ExcludeFromCodeCoverage]
        internal PgSetClauseRoutineCharacteristic(PgSetClause setClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setClause) ? setClause : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgSetClauseRoutineCharacteristic(ref LocationInfo locationInfo, PgSetClause setClause)
                : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.SetClause = setClause;
        }

        [ExcludeFromCodeCoverage]
        protected PgSetClauseRoutineCharacteristic(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
                _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected internal PgSetClauseRoutineCharacteristic(Sequence<PlainAtom> text)
            : base(text) {
                _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected internal PgSetClauseRoutineCharacteristic(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
                _ = InitToken;
            }
        
        [ExcludeFromCodeCoverage]
        protected PgSetClauseRoutineCharacteristic(PlainAtom node)
            : base(node) {
                _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.SetClauseRoutineCharacteristic; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.SetClause);

                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        //
        // Copy methods
        //

        static Factory<PgSetClauseRoutineCharacteristic, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgSetClauseRoutineCharacteristic, Builder> Factory {
            get {
                // Created on first access and cached in the static field.
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgSetClauseRoutineCharacteristic, Builder>
        {
            protected override PgSetClauseRoutineCharacteristic CreateErrorNode(ref LocationInfo location)
            {
				                return new PgSetClauseRoutineCharacteristic(ref location);
            }

            protected override PgSetClauseRoutineCharacteristic CreateErrorNode(Sequence<PlainAtom> text)
            {
				                return new PgSetClauseRoutineCharacteristic(text);
            }

            public override Builder CreateBuilder(PgSetClauseRoutineCharacteristic node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgSetClauseRoutineCharacteristic Copy(PgConfigurationParameterClause confParameter = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = PgEmit.Instance.CreateSetClauseRoutineCharacteristic(
                                       this.SetClause.Copy(confParameter, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateSetClauseRoutineCharacteristic(
                ctx.Apply(this.SetClause));
        }       

        //
        // Export
        //

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }


        static PgSetClauseRoutineCharacteristic()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        //
        // Serialization
        //
        private const long uniqueKey = 639276723732174116L;
        /// <summary>
        /// PgSetClauseRoutineCharacteristic serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgSetClauseRoutineCharacteristic>
        {
            public override long Key { get { return PgSetClauseRoutineCharacteristic.uniqueKey; } }

            protected override void WriteChildren(PgSetClauseRoutineCharacteristic node, SerializerContext ctx) {

                // Only the child is written; CreateObject reads it back through the non-validating
                // constructor, so the two must stay matched.
                ctx.Write(node.SetClause);
            }

            protected override PgSetClauseRoutineCharacteristic CreateObject(SerializerContext ctx) {
                return new PgSetClauseRoutineCharacteristic((PgSetClause)ctx.Read(),
                                                            0);
            }

        }


        /// <summary>
        /// PgSetClauseRoutineCharacteristic builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgSetClauseRoutineCharacteristic>
        {

            private Member<PgSetClause> setClause;


            /// <summary>
            /// Seeds the member from an existing node; without an origin, SetClause must be
            /// supplied before building.
            /// </summary>
            public Builder(PgSetClauseRoutineCharacteristic origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.setClause.Value = origin.SetClause;
                }
            }

            public override int TypeId {
                get { return PgConstants.SetClauseRoutineCharacteristic; }
            }

            public PgSetClause SetClause
            {
                get
                {
                    return this.setClause.Value;
                }
                set
                {
                    // Null is rejected; SetSetClauseBuilder and GetSetClauseBuilder are the other
                    // ways to fill this member.
                    this.setClause.SetValue(value ?? throw new ArgumentNullException("value", "SetClause value can't be null."), this);
                }
            }
            
            public TBuilder GetSetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgSetClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the child, created through the given factory and
                // held in the setClause member.
                return this.GetBuilder<PgSetClause, TNode, TBuilder>(factory, ref setClause);
            }

            public void SetSetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgSetClause
            {
                setClause.SetBuilder(builder, this);
            }

            public MemberProxy<PgSetClause> GetSetClauseSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's member
                // field.
                return CreateMemberProxy(this, (PgSetClauseRoutineCharacteristic.Builder builder) => ref builder.setClause);
            }

            protected override PgSetClauseRoutineCharacteristic BuildImpl()
            {
                // Even when the builder was seeded from an origin, a new node is made through the
                // emitter from the current member value.
                try
                {
                    // parts checks are done in sql emitter
                    return PgEmit.Instance.SetClauseRoutineCharacteristic(
                        setClause: this.setClause.GetValue());
                }
                catch (System.ArgumentNullException exc)
                {
                    // A missing SetClause reported by the emitter as ArgumentNullException is
                    // rethrown as the builder's missing-member exception.
                    throw base.GetMissingMemberException(exc);
                }
            }
        }


    }
}
