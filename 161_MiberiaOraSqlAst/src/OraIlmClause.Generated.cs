/*
 * Immutable syntax-tree node for a clause made of a keyword, an opening punctuator, one of three
 * alternative sub-clauses held in a Choice, and a closing punctuator, together with its factory,
 * serializer and builder. The internal constructors validate all four members, then chain to
 * protected constructors that only assign. Only the choice can be edited after construction: Copy
 * and the builder carry nothing but the choice. The keyword and punctuators come either from the
 * origin node or from OraEmit. Slots, serialization and Replace all use the same order: keyword,
 * opening punctuator, choice, closing punctuator.
 */
#pragma warning disable 1591,612,618

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Sql.Ast
{
    public partial class OraIlmClause : OraClause
    {
        public readonly OraKeyword Ilm;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Holds one of the three alternatives; validation checks the Choice's Value rather than
        /// the Choice itself.
        /// </summary>
        public readonly Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> IndexIlmClauseChoice;
        public readonly SqlPunctuator Rpar;
        public new const string NodeName = @"IlmClause";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723780158177;

        /// <summary>
        /// MemberValidation throws or returns true, so ilm is always forwarded unchanged, and the
        /// trailing 0 picks the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIlmClause(OraKeyword ilm, SqlPunctuator lpar, Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, SqlPunctuator rpar) : this(MemberValidation(ilm, lpar, indexIlmClauseChoice, rpar) ? ilm : null, lpar, indexIlmClauseChoice, rpar,  0)
        {
        }
        
        /// <summary>
        /// Reports the first null it finds in declaration order: Ilm, Lpar, the choice's Value,
        /// then Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword ilm, SqlPunctuator lpar, Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, SqlPunctuator rpar)
        {
            var name = ilm == null ? "Ilm" : lpar == null ? "Lpar" : indexIlmClauseChoice.Value == null ? "IndexIlmClauseChoice" : rpar == null ? "Rpar" : null;
            if (name != null) 
                throw new ArgumentNullException(name, "OraIlmClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members with no checks; it is reached after validation and directly from
        /// deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIlmClause(OraKeyword ilm, SqlPunctuator lpar, Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, SqlPunctuator rpar, int __filler) : base( 0)
        {
            this.Ilm = ilm;
            this.Lpar = lpar;
            this.IndexIlmClauseChoice = indexIlmClauseChoice;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraIlmClause(OraKeyword ilm, SqlPunctuator lpar, Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ilm, lpar, indexIlmClauseChoice, rpar) ? ilm : null, lpar, indexIlmClauseChoice, rpar)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, which marks a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIlmClause(ref LocationInfo locationInfo, OraKeyword ilm, SqlPunctuator lpar, Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Ilm = ilm;
            this.Lpar = lpar;
            this.IndexIlmClauseChoice = indexIlmClauseChoice;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself; none of the four members is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIlmClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
          /// <summary>
          /// Error node built from raw text; all four members stay unset.
          /// </summary>
          [ExcludeFromCodeCoverage]
        protected internal OraIlmClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives isError true and the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIlmClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraIlmClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.IlmClause;
            }
        }

        /// <summary>
        /// Slot 2 is filled by the Choice itself, which places whichever alternative it holds.
        /// Indices outside 0 to 3 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Ilm);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return this.IndexIlmClauseChoice.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// The factory is created on the first read and reused on every later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraIlmClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Only the choice can be swapped. A choice whose Kind is 0 keeps the current one, and any
        /// other Kind replaces it, so Copy() with no arguments gives a new node with all four
        /// members of this one. Ilm, Lpar and Rpar are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIlmClause Copy(Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateIlmClause(this.Ilm, this.Lpar, indexIlmClauseChoice.Kind != 0 ? indexIlmClauseChoice : this.IndexIlmClauseChoice, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }       

        /// <summary>
        /// Unlike Copy, this applies the replacer to all four children, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIlmClause(ctx.Apply(this.Ilm), ctx.Apply(this.Lpar), ctx.Apply(this.IndexIlmClauseChoice), ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Its error nodes come from the location and text constructors, so no member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIlmClause, Builder>
        {
            protected override OraIlmClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraIlmClause(ref location);
            }

            protected override OraIlmClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIlmClause(text);
            }
            public override Builder CreateBuilder(OraIlmClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraIlmClause>
        {
            public override long Key
            {
                get { return OraIlmClause.uniqueKey; }
            }
            /// <summary>
            /// The choice serializes itself between the two punctuators, and CreateObject reads it
            /// back with Choice.Read at the same position.
            /// </summary>
            protected override void WriteChildren(OraIlmClause node, SerializerContext ctx)
            {
                ctx.Write(node.Ilm);
                ctx.Write(node.Lpar);
                node.IndexIlmClauseChoice.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Uses the non-validating constructor, so the members are stored as read.
            /// </summary>
            protected override OraIlmClause CreateObject(SerializerContext ctx)
            {
                return new OraIlmClause((OraKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword>.Read(ctx), (SqlPunctuator) ctx.Read(),  0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIlmClause>
        {
            /// <summary>
            /// Only the choice is copied from the origin; the builder keeps no keyword or
            /// punctuators.
            /// </summary>
            public Builder(OraIlmClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    indexIlmClauseChoice = origin.IndexIlmClauseChoice;
                }
            }
            private Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice;
            public override int TypeId
            {
                get
                {
                    return OraConstants.IlmClause;
                }
            }
            /// <summary>
            /// Created lazily from the current choice and dropped whenever IndexIlmClauseChoice is
            /// set. A later assignment therefore wins over any earlier edits made through the
            /// nested builder.
            /// </summary>
            private ChoiceBuilder<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoiceBuilder;
            public ChoiceBuilder<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> IndexIlmClauseChoiceBuilder
            {
                get { return indexIlmClauseChoiceBuilder ?? (indexIlmClauseChoiceBuilder = CreateChoiceBuilder(this.indexIlmClauseChoice)); }
            }
            public Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> IndexIlmClauseChoice
            {
                get { return this.indexIlmClauseChoice; }
                // With an origin, a choice whose Value is null is accepted, because BuildImpl then
                // goes through Copy; without an origin it is rejected at once.
                set
                {
                    if (this.Origin == null &&  value.Value == null) {
                        throw new ArgumentNullException("value", "IndexIlmClauseChoice value can't be null.");
                    }
                    indexIlmClauseChoice = value;
                    SetModified();
                    indexIlmClauseChoiceBuilder = null;
                }
            }
            
            /// <summary>
            /// Both branches first resolve the choice. If a nested choice builder was created, it
            /// is built and its result is written back into the field; otherwise the stored choice
            /// is used. With an origin, the result comes from Copy. Without one, OraEmit.IlmClause
            /// receives only the choice and the builder's Comments, and an ArgumentNullException is
            /// rethrown as the missing-member exception.
            /// </summary>
            protected override OraIlmClause BuildImpl()
            {

                if (this.Origin != null)
                {
                    OraIlmClause origin = this.Origin;
                    Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice;
                    if (indexIlmClauseChoiceBuilder != null)
                    {
                        // Writing the result back means IndexIlmClauseChoice returns the built
                        // choice after Build.
                        indexIlmClauseChoice = (this.indexIlmClauseChoice = indexIlmClauseChoiceBuilder.Build());
                    }
                    else
                    {
                        indexIlmClauseChoice = (this.indexIlmClauseChoice);
                    }
                    return origin.Copy(indexIlmClauseChoice, CopyTrackerToken);
                }
                try
                {
                    OraEmit factory = OraEmit.Instance;
                    Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice;
                    if (indexIlmClauseChoiceBuilder != null)
                    {
                        indexIlmClauseChoice = (this.indexIlmClauseChoice = indexIlmClauseChoiceBuilder.Build());
                    }
                    else
                    {
                        indexIlmClauseChoice = (this.indexIlmClauseChoice);
                    }
                    return factory.IlmClause(indexIlmClauseChoice, Comments);
                }
                catch (System.ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}
#pragma warning restore 1591,612,618
