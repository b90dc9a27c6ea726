/*
 * Represents a statement that carries only an optional termination token, and serves as the base
 * that TSqlsStat extends. The internal constructors check members and then chain to protected ones
 * that store the fields, while the serializer and the factory call the protected or error forms
 * directly. Copies, replacements and builders all produce new nodes through TSqlsEmit.Instance.
 * Because CopyEmptyStat is virtual, a subclass keeps its own extra members when it is copied
 * through this type.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsEmptyStat : TSqlsCompound, ITSqlsStatement
    {
        /// <summary>
        /// Holds the optional terminator. It is both slot 0 and the only child that the serializer
        /// writes.
        /// </summary>
        public readonly Option<TSqlsStatementTermination> Termination;

        public const string NodeName = "EmptyStat";

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            String missingMemberName = null;
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "TSqlsEmptyStat must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsEmptyStat(Option<TSqlsStatementTermination> termination) : this(MemberValidation() ? termination : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlsEmptyStat(Option<TSqlsStatementTermination> termination, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? termination : default) { }

        /// <summary>
        /// The int argument only selects this overload; it stores the termination without
        /// validation and is used by both the checked constructor and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlsEmptyStat(Option<TSqlsStatementTermination> termination, int __filler) : base(0)
        {
            Termination = termination;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsEmptyStat(ref LocationInfo locationInfo, Option<TSqlsStatementTermination> termination) : base(ref locationInfo, false)
        {
            Termination = termination;
        }

        /// <summary>
        /// The error-node forms leave Termination at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlsEmptyStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlsEmptyStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlsEmptyStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsEmptyStat(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlsConstants.EmptyStat;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Any index other than 0 throws, which matches a SlotCount of 1.
                    return Termination.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlsEmptyStat, Builder>
        {
            protected override TSqlsEmptyStat CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlsEmptyStat(ref location);
            }

            protected override TSqlsEmptyStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlsEmptyStat(text);
            }

            public override Builder CreateBuilder(TSqlsEmptyStat node)
            {
                return new TSqlsEmptyStat.Builder(node);
            }
        }

        private static TSqlsEmptyStat.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlsEmptyStat, TSqlsEmptyStat.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new TSqlsEmptyStat.NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlsEmptyStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlsEmptyStat node, SerializerContext ctx)
            {
                node.Termination.Serialize(ctx);
            }

            protected override TSqlsEmptyStat CreateObject(SerializerContext ctx)
            {
                // Reads the termination in the order WriteChildren wrote it and uses the unchecked
                // constructor.
                return new TSqlsEmptyStat(Option<TSqlsStatementTermination>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 639276723910455684;

        [ExcludeFromCodeCoverage]
        public TSqlsEmptyStat Copy(Option<TSqlsStatementTermination>? termination = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyEmptyStat(termination, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual TSqlsEmptyStat CopyEmptyStat(Option<TSqlsStatementTermination>? termination, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The new node comes from TSqlsEmit.Instance, and TrackCopy then records it against
            // the token source.
            TSqlsEmptyStat newNode =
                TSqlsEmit.Instance.CreateEmptyStat((termination.HasValue ? termination.Value : Termination));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlsEmit.Instance.CreateEmptyStat(ctx.Apply<TSqlsStatementTermination>(Termination));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlsEmptyStat>
        {
            /// <summary>
            /// Stays null when the origin has no termination.
            /// </summary>
            TSqlsStatementTermination termination;
            public Builder(TSqlsEmptyStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Termination.HasValue)
                    {
                        termination = origin.Termination.Value;
                    }
                }
            }

            public override int TypeId => TSqlsConstants.EmptyStat;

            public TSqlsStatementTermination Termination
            {
                get
                {
                    return termination;
                }

                set
                {
                    termination = value;
                    // Marks the builder as changed after every assignment.
                    SetModified();
                }
            }

            protected override TSqlsEmptyStat BuildImpl()
            {
                // With an origin, the result is a copy carrying the builder's termination. Without
                // one, a fresh node is emitted, and an ArgumentNullException from that step is
                // rethrown as the builder's missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(termination, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlsEmit.Instance.EmptyStat(termination);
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
