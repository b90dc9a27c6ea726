/*
 * Models an Oracle trigger event as an immutable syntax-tree node with two children: an
 * associate/disassociate keyword and a statistics keyword. The internal constructors run
 * MemberValidation and then chain to protected constructors that only store the fields. Error
 * constructors build a node from a location or raw text and leave both members unset. New nodes
 * come from OraEmit through Copy, Replace or the nested Builder. The nested Serializer writes the
 * two children and reads them back in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAssociatesStatisticsTriggerEvent : SqlTriggerEvent
    {
        /// <summary>
        /// Holds OraLanguageServices.InitToken, copied once by the static constructor, so that
        /// every constructor can touch it through a cheap read.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this number, so it has to differ from the key of every other
        /// serializable node type.
        /// </summary>
        private const long uniqueKey = 639276723778947761L;
        public const string NodeName = "AssociatesStatisticsTriggerEvent";
        public readonly OraAssociateDisassociateKeyword AssociateDissassociateKeyword;
        public readonly SqlKeyword Statistics;

        /// <summary>
        /// Reading OraLanguageServices.InitToken here makes OraLanguageServices initialize before
        /// any instance of this node is built.
        /// </summary>
        static OraAssociatesStatisticsTriggerEvent()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// The ternary only lets MemberValidation run before the protected constructor does.
        /// MemberValidation either throws or returns true, so the keyword always passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAssociatesStatisticsTriggerEvent(OraAssociateDisassociateKeyword associateDissassociateKeyword, SqlKeyword statistics)
            : this(MemberValidation(associateDissassociateKeyword, statistics) ? associateDissassociateKeyword : null, statistics, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraAssociateDisassociateKeyword associateDissassociateKeyword, SqlKeyword statistics)
        {
            // Only the first null member is reported: if both members are null, the exception
            // names "AssociateDissassociateKeyword".
            string failedCheckName = associateDissassociateKeyword == null ? "AssociateDissassociateKeyword" : statistics == null ? "Statistics" : null;
            if (failedCheckName != null)
            {
                throw new ArgumentNullException(failedCheckName, "OraAssociatesStatisticsTriggerEvent must not contain null members.");
            }
            // Returning true, rather than nothing, lets the call sit inside a
            // constructor-initializer expression.
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal two-argument
        /// one. It performs no null check, which lets Serializer.CreateObject rebuild nodes
        /// straight from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAssociatesStatisticsTriggerEvent(OraAssociateDisassociateKeyword associateDissassociateKeyword, SqlKeyword statistics, int __filler)
            : base(0)
        {
            // Discarded read of InitToken. Each constructor repeats it so the static field is
            // touched whenever a node is built.
            _ = InitToken;
            this.AssociateDissassociateKeyword = associateDissassociateKeyword;
            this.Statistics = statistics;
        }

        [ExcludeFromCodeCoverage]
        internal OraAssociatesStatisticsTriggerEvent(OraAssociateDisassociateKeyword associateDissassociateKeyword, SqlKeyword statistics, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(associateDissassociateKeyword, statistics) ? associateDissassociateKeyword : null, statistics)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, which marks this as a well-formed node whose
        /// members were validated by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAssociatesStatisticsTriggerEvent(ref LocationInfo locationInfo, OraAssociateDisassociateKeyword associateDissassociateKeyword, SqlKeyword statistics)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.AssociateDissassociateKeyword = associateDissassociateKeyword;
            this.Statistics = statistics;
        }

        [ExcludeFromCodeCoverage]
        protected OraAssociatesStatisticsTriggerEvent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAssociatesStatisticsTriggerEvent(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from a location alone: the base gets true as the error flag, and both
        /// members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAssociatesStatisticsTriggerEvent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAssociatesStatisticsTriggerEvent(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.AssociatesStatisticsTriggerEvent;
            }
        }

        /// <summary>
        /// Index 0 gives the keyword and index 1 gives Statistics, matching SlotCount. Any other
        /// index throws, for example index 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: 
                    return slot.Fill((Atom)this.AssociateDissassociateKeyword);
                case 1: 
                    return slot.Fill((Atom)this.Statistics);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAssociatesStatisticsTriggerEvent, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument means "keep the current keyword", so Copy() gives a node with the same
        /// keyword and Statistics. Copy can never set the keyword to null. Statistics is always
        /// taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAssociatesStatisticsTriggerEvent Copy(OraAssociateDisassociateKeyword associateDissassociateKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAssociatesStatisticsTriggerEvent result = OraEmit.Instance.CreateAssociatesStatisticsTriggerEvent(associateDissassociateKeyword ?? this.AssociateDissassociateKeyword, this.Statistics);
            // Records result as a copy of this node, using the token source if one is supplied.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child and builds a new node from the results through
            // OraEmit.
            return OraEmit.Instance.CreateAssociatesStatisticsTriggerEvent(ctx.Apply(this.AssociateDissassociateKeyword), ctx.Apply(this.Statistics));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAssociatesStatisticsTriggerEvent, Builder>
        {
            protected override OraAssociatesStatisticsTriggerEvent CreateErrorNode(ref LocationInfo location)
            {
                return new OraAssociatesStatisticsTriggerEvent(ref location);
            }

            protected override OraAssociatesStatisticsTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAssociatesStatisticsTriggerEvent(text);
            }

            public override Builder CreateBuilder(OraAssociatesStatisticsTriggerEvent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAssociatesStatisticsTriggerEvent>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraAssociatesStatisticsTriggerEvent node, SerializerContext ctx)
            {
                // The writing order here must match the reading order in CreateObject: keyword
                // first, then Statistics.
                ctx.Write(node.AssociateDissassociateKeyword);
                ctx.Write(node.Statistics);
            }

            protected override OraAssociatesStatisticsTriggerEvent CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so a stream that holds nulls still
                // gives a node.
                return new OraAssociatesStatisticsTriggerEvent((OraAssociateDisassociateKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the associate/disassociate keyword. BuildImpl either copies Origin with that
        /// keyword or asks OraEmit for a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAssociatesStatisticsTriggerEvent>
        {
            private OraAssociateDisassociateKeyword associateDissassociateKeyword;

            public Builder(OraAssociatesStatisticsTriggerEvent origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.associateDissassociateKeyword = origin.AssociateDissassociateKeyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.AssociatesStatisticsTriggerEvent;
                }
            }

            public OraAssociateDisassociateKeyword AssociateDissassociateKeyword
            {
                get
                {
                    return this.associateDissassociateKeyword;
                }

                set
                {
                    // Null is refused only when there is no Origin. With an Origin, null is
                    // stored, and BuildImpl then passes it to Copy, which keeps the origin's
                    // keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "AssociateDissassociateKeyword value can't be null.");
                    }
                    this.associateDissassociateKeyword = value;
                    SetModified();
                }
            }

            protected override OraAssociatesStatisticsTriggerEvent BuildImpl()
            {
                if (Origin != null)
                {
                    // For example, a Builder on node N whose keyword was changed to K builds
                    // N.Copy(K, token): a new node with keyword K and N's Statistics.
                    return Origin.Copy(this.associateDissassociateKeyword, CopyTrackerToken);
                }

                try
                {
                    // Only the keyword and the collected Comments reach OraEmit here.
                    return OraEmit.Instance.AssociatesStatisticsTriggerEvent(this.associateDissassociateKeyword, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument failure from OraEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
