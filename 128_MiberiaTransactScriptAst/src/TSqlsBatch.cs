/*
 * Defines the batch node. A batch holds a sequence of script statements and a sequence of GO
 * separators, reports itself as an anonymous block and is excluded from lineage. Internal
 * constructors first reject null sequences, then chain to protected ones that set the readonly
 * fields. Error constructors build placeholder nodes from a location or raw text. GetSlot exposes
 * the two sequences as slots 0 and 1 for generic traversal, and Serializer writes and reads them
 * in that order. Copy, Replace and Builder each produce a new node through TSqlsEmit and leave the
 * existing one unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Script.Ast
{
    [GrammarElement("GOTO / LABEL", true, false)]
    public class TSqlsBatch : TSqlsCompound, ISqlCodeUnit, IScriptTopLevelElement, ISqlReferencingElement, ISqlNamedElement
    {
        public string CodeUnitCategory
        {
            // Batches have no category, so this is always the empty string.
            get { return string.Empty; }
        }

        public bool ExcludeFromLineage
        {
            get { return true; }
        }

        public ElementKind GetElementKind()
        {
            return ElementKind.AnonymousBlock;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsBatch(Sequence<IScriptStat> statements, Sequence<TSqlsGo> go) : this(MemberValidation(statements, go) ? statements : null, go, 0) {}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<IScriptStat> statements, Sequence<TSqlsGo> go)
        {
            // Statements is checked first, so when both sequences are null the exception names
            // "Statements".
            var impossibleNullMember =
                statements == null ? "Statements" :
                go == null ? "Go" :
                null;
            if (impossibleNullMember != null) throw new ArgumentNullException(impossibleNullMember, "TSqlsBatch must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlsBatch(Sequence<IScriptStat> statements, Sequence<TSqlsGo> go, int __filler) 
        	: base(0)
        {
            Statements = statements;
            Go = go;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsBatch(Sequence<IScriptStat> statements, Sequence<TSqlsGo> go, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statements, go) ? statements : null, go) { }
        [ExcludeFromCodeCoverage]
        protected TSqlsBatch(ref LocationInfo locationInfo, Sequence<IScriptStat> statements, Sequence<TSqlsGo> go) : base(ref locationInfo, false)
        {
            Statements = statements;
            Go = go;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsBatch(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal TSqlsBatch(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal TSqlsBatch(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TSqlsBatch(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlsConstants.Batch; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Statements and slot 1 is Go, which matches SlotCount 2. Any other index
            // throws ArgumentException.
            if (index == 0) return Statements.Fill(ref slot);
            if (index == 1) return Go.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlsBatch, Builder> Factory
        {
            // The NodeFactory is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        public const string NodeName = "Batch";

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public TSqlsBatch Copy(
            Sequence<IScriptStat> statements = null,
            Sequence<TSqlsGo> go = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlsBatch result = TSqlsEmit.Instance.CreateBatch(
                statements ?? Statements,
                go ?? Go
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each sequence is passed through the replacer context, and a fresh batch is built
            // from the results.
            return TSqlsEmit.Instance.CreateBatch(
                ctx.Apply<IScriptStat>(Statements),
                ctx.Apply<TSqlsGo>(Go)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlsBatch, Builder>
        {
            protected override TSqlsBatch CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlsBatch(ref location);
            }

            protected override TSqlsBatch CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlsBatch(text);
            }

            public override Builder CreateBuilder(TSqlsBatch node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlsBatch>
        {
            public override long Key
            {
                get { return TSqlsBatch.uniqueKey; }
            }

            protected override void WriteChildren(TSqlsBatch node, SerializerContext ctx)
            {
                // Statements is written before Go; CreateObject must read them back in this same
                // order.
                SequenceExt.Serialize<IScriptStat>(node.Statements, ctx);
                SequenceExt.Serialize<TSqlsGo>(node.Go, ctx);
            }

            protected override TSqlsBatch CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized sequences bypass MemberValidation.
                return new TSqlsBatch(Sequence<IScriptStat>.Read(ctx), Sequence<TSqlsGo>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlsBatch>
        {
            private Sequence<IScriptStat> statements;
            private SequenceBuilder<IScriptStat> statementsBuilder;
            private Sequence<TSqlsGo> go;
            private SequenceBuilder<TSqlsGo> goBuilder;

            public Builder(TSqlsBatch origin = null) : base(origin)
            {
                // A builder seeded from an existing node starts with that node's sequences, and
                // BuildImpl later copies from it.
                if (origin != null)
                {
                    statements = origin.Statements;
                    go = origin.Go;
                }
            }

            public override int TypeId
            {
                get { return TSqlsConstants.Batch; }
            }

            public SequenceBuilder<IScriptStat> StatementsBuilder
            {
                // Created on demand from the current statements. Assigning Statements discards it,
                // so the later assignment wins over earlier builder edits.
                get { return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements)); }
            }
            public Sequence<IScriptStat> Statements
            {
                get { return statements; }
                set { statements = value; SetModified(); statementsBuilder = null; }
            }

            public SequenceBuilder<TSqlsGo> GoBuilder
            {
                get { return goBuilder ?? (goBuilder = CreateSequenceBuilder(go)); }
            }
            public Sequence<TSqlsGo> Go
            {
                get { return go; }
                set { go = value; SetModified(); goBuilder = null; }
            }

            protected override TSqlsBatch BuildImpl()
            {
                // Each member takes the builder's contents when a sequence builder was opened, and
                // the plain field otherwise. With an origin the node is copied so the copy stays
                // tracked.
                if (Origin != null)
                    return Origin.Copy(
                        statementsBuilder?.Build() ?? statements,
                        goBuilder?.Build() ?? go,
                        CopyTrackerToken
                    );
                try {
                    // Without an origin, a missing member surfaces from TSqlsEmit as
                    // ArgumentNullException and is rethrown as a missing-member exception.
                    return TSqlsEmit.Instance.Batch(
                        statementsBuilder?.Build() ?? statements,
                        goBuilder?.Build() ?? go
                    );
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        public readonly Sequence<IScriptStat> Statements;

        public readonly Sequence<TSqlsGo> Go;
        /// <summary>
        /// Key that Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723910451891;
    }    
}
