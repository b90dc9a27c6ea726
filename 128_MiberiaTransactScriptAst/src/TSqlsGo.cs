/*
 * Represents a command node that holds one required keyword, reports ElementKind.Go and marks
 * itself as excluded from lineage. The checked internal constructors reject a null keyword before
 * chaining to protected ones that store it, while the serializer reads the keyword back through
 * the unchecked form. Copies and replacements are rebuilt through TSqlsEmit.Instance. The builder
 * has no member setters, so building from an origin simply copies that origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsGo : TSqlsCommand
    {
        /// <summary>
        /// Required. It is slot 0 and the only child that is serialized.
        /// </summary>
        public readonly TSqlsKeyword Go;

        public bool ExcludeFromLineage => true;

        public Miberia.AnsiSql.AST.ElementKind GetElementKind() => Miberia.AnsiSql.AST.ElementKind.Go;

        public const string NodeName = "Go";

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlsKeyword go)
        {
            // A null keyword yields the parameter name passed to ArgumentNullException; here that
            // name is NodeName, "Go".
            String missingMemberName = go == null ? TSqlsGo.NodeName : null;
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "TSqlsGo must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsGo(TSqlsKeyword go) : this(MemberValidation(go) ? go : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsGo(TSqlsKeyword go, int __filler) : base(0)
        {
            Go = go;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlsGo(TSqlsKeyword go, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(go) ? go : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsGo(ref LocationInfo locationInfo, TSqlsKeyword go) : base(ref locationInfo, false)
        {
            Go = go;
        }

        /// <summary>
        /// The error-node forms leave Go null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlsGo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlsGo(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlsGo(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsGo(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlsConstants.Go;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Index 0 is the keyword; any other index throws, which matches a SlotCount of
                    // 1.
                    return slot.Fill(Go);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlsGo, Builder>
        {
            protected override TSqlsGo CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlsGo(ref location);
            }

            protected override TSqlsGo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlsGo(text);
            }

            public override Builder CreateBuilder(TSqlsGo node)
            {
                return new TSqlsGo.Builder(node);
            }
        }

        private static TSqlsGo.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlsGo, TSqlsGo.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new TSqlsGo.NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlsGo>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlsGo node, SerializerContext ctx)
            {
                ctx.Write(node.Go);
            }

            protected override TSqlsGo CreateObject(SerializerContext ctx)
            {
                // Reads the single child written by WriteChildren and casts it to TSqlsKeyword,
                // skipping validation.
                return new TSqlsGo((TSqlsKeyword)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723910456876;

        [ExcludeFromCodeCoverage]
        public TSqlsGo Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlsGo newNode =
                TSqlsEmit.Instance.CreateGo(Go);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context supplies the keyword for the new node, which may be a
            // replacement for the current one.
            return TSqlsEmit.Instance.CreateGo(ctx.Apply<TSqlsKeyword>(Go));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlsGo>
        {
            public Builder(TSqlsGo origin = null) : base(origin)
            {
            }

            public override int TypeId => TSqlsConstants.Go;

            protected override TSqlsGo BuildImpl()
            {
                // With an origin, the build is a plain copy. Otherwise a node is emitted from the
                // builder's Comments, and an ArgumentNullException from that step becomes the
                // builder's missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlsEmit.Instance.Go(Comments);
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
