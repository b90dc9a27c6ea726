/*
 * Represents a T-SQL statement made of a required top-level element plus the optional termination
 * inherited from TSqlsEmptyStat. The statement fills slot 0 and the termination fills slot 1, and
 * serialization writes and reads them in that same order. Copying goes through the virtual
 * CopyEmptyStat, so a TSqlsStat copied through its base type stays a TSqlsStat and keeps its
 * Statement. The builder holds the statement as a Member that can carry either a value or a nested
 * builder, and it rebuilds through Copy or TSqlsEmit.Instance.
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
    public class TSqlsStat : TSqlsEmptyStat, ITSqlsStatementWithTermination
    {
        [Compound.First]
        public readonly IScriptTopLevelElement Statement;

        public RelationKind RelationKind => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat()
        {
            return Statement;
        }

        public bool HasTerminationToken()
        {
            return Termination.HasValue;
        }

        public const string NodeName = "Stat";

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(IScriptTopLevelElement statement)
        {
            // Only the statement is checked; the termination is an Option and is left alone.
            String missingMemberName = statement == null ? "Statement" : null;
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "TSqlsStat must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsStat(IScriptTopLevelElement statement, Option<TSqlsStatementTermination> termination) : this(MemberValidation(statement) ? statement : null, termination, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsStat(IScriptTopLevelElement statement, Option<TSqlsStatementTermination> termination, int __filler) : base(termination, 0)
        {
            Statement = statement;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsStat(IScriptTopLevelElement statement, Option<TSqlsStatementTermination> termination, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statement) ? statement : null, termination)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsStat(ref LocationInfo locationInfo, IScriptTopLevelElement statement, Option<TSqlsStatementTermination> termination) : base(ref locationInfo, termination)
        {
            Statement = statement;
        }

        /// <summary>
        /// The error forms leave Statement null and Termination at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlsStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlsStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlsStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsStat(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlsConstants.Stat;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Statement is cast to ICompound to fill the slot. Index 1 uses the option's
                    // own Fill, and any other index throws, which matches a SlotCount of 2.
                    return slot.Fill((ICompound)Statement);
                case 1:
                    return Termination.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlsStat, Builder>
        {
            protected override TSqlsStat CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlsStat(ref location);
            }

            protected override TSqlsStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlsStat(text);
            }

            public override Builder CreateBuilder(TSqlsStat node)
            {
                return new TSqlsStat.Builder(node);
            }
        }

        private static TSqlsStat.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlsStat, TSqlsStat.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TSqlsStat.NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlsStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlsStat node, SerializerContext ctx)
            {
                // Statement is written before Termination, and CreateObject reads them in the same
                // order, so changing the order on only one side breaks round trips.
                ctx.Write(node.Statement);
                node.Termination.Serialize(ctx);
            }

            protected override TSqlsStat CreateObject(SerializerContext ctx)
            {
                return new TSqlsStat((IScriptTopLevelElement)ctx.Read(), Option<TSqlsStatementTermination>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 639276723910458076;

        [ExcludeFromCodeCoverage]
        protected override TSqlsEmptyStat CopyEmptyStat(Option<TSqlsStatementTermination>? termination, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for the statement keeps the current Statement, so a copy made through
            // the base type changes at most the termination.
            return Copy(null, termination, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlsStat Copy(IScriptTopLevelElement statement = null, Option<TSqlsStatementTermination>? termination = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlsStat newNode =
                TSqlsEmit.Instance.CreateStat((statement ?? Statement), (termination.HasValue ? termination.Value : Termination));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context before a new node is emitted.
            return TSqlsEmit.Instance.CreateStat(ctx.Apply<IScriptTopLevelElement>(Statement), ctx.Apply<TSqlsStatementTermination>(Termination));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlsStat>
        {
            /// <summary>
            /// Holds either a finished statement or a nested builder for one.
            /// </summary>
            Member<IScriptTopLevelElement> statement;
            /// <summary>
            /// Stays null when the origin has no termination.
            /// </summary>
            TSqlsStatementTermination termination;
            public Builder(TSqlsStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the statement from the origin. Assigning to statement.Value here does
                    // not go through the Statement setter's null check.
                    statement.Value = origin.Statement;
                    if (origin.Termination.HasValue)
                    {
                        termination = origin.Termination.Value;
                    }
                }
            }

            public override int TypeId => TSqlsConstants.Stat;

            public IScriptTopLevelElement Statement
            {
                get
                {
                    return statement.Value;
                }

                set
                {
                    // Null is rejected with an ArgumentNullException; SetValue also receives this
                    // builder.
                    statement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null."), this);
                }
            }

            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IScriptTopLevelElement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the builder held in the statement member for the given factory, going
                // through the IBaseBuilder interface with the member passed by reference.
                return ((IBaseBuilder)this).GetBuilder<IScriptTopLevelElement, TNode, TBuilder>(factory, ref statement);
            }

            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IScriptTopLevelElement
            {
                statement.SetBuilder(builder, this);
            }

            public MemberProxy<IScriptTopLevelElement> GetStatementSlot()
            {
                // The proxy reaches the statement field by reference, so writes through it change
                // this builder's member.
                return CreateMemberProxy(this, builder => ref builder.statement);
            }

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

            protected override TSqlsStat BuildImpl()
            {
                // Both branches read the statement with GetValue. With an origin, the result is a
                // copy; otherwise a fresh node is emitted, and any ArgumentNullException from that
                // step becomes the builder's missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(statement.GetValue(), termination, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlsEmit.Instance.Stat(statement.GetValue(), termination);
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
