/*
 * Represents a multi-load LOGTABLE statement as an immutable node holding one TdsCommonLogTable
 * child, with the factory, serializer and builder that create, store and edit it. Internal
 * constructors null-check the child and chain to protected ones that only store it. Error
 * constructors build placeholder nodes from a location or from raw text. Tree walkers read the
 * child through GetSlot and SlotCount, and Copy and Replace rebuild the node through TdsEmit. The
 * Builder collects a child and passes it to TdsEmit.MLLogTable when built, and the serializer
 * writes the child and reads it back in the same position.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    [CategoryAttribute("Multi Load", true, false)]
    [GrammarElementAttribute("LOGTABLE", true, false)]
    public class TdsMLLogTable : TdsStat, IMLoadAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// The only child. The validating constructors reject null, but the error-node constructors
        /// leave it unset.
        /// </summary>
        public readonly TdsCommonLogTable LogTable;
        
        public const string NodeName = "MLLogTable";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723739029593L;
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// logTable on. The conditional exists to run the null check inside the constructor
        /// initializer, before the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLLogTable(TdsCommonLogTable logTable) : 
            this((MemberValidation(logTable) ? logTable : null), 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming LogTable when the child is null. Otherwise it
        /// returns true, which lets it sit inside a conditional expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsCommonLogTable logTable)
        {
            string memberName = null;
            if ((logTable == null))
            {
                memberName = "LogTable";
            }
            if ((memberName != null))
            {
                throw new System.ArgumentNullException(memberName, "TdsMLLogTable must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the child without checks. The int argument only tells this overload apart from
        /// the validating one and is never read. The serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLLogTable(TdsCommonLogTable logTable, int __filler) : 
                base(0)
        {
            // Check structure not needed because it is verified by the factory.
            this.LogTable = logTable;
        }

        /// <summary>
        /// Same null check as the first constructor, but the node also records the given source
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLLogTable(TdsCommonLogTable logTable, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(logTable) ? logTable : null))
        {
        }
        
        /// <summary>
        /// Passes false as the error flag, so this is a normal node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLLogTable(ref LocationInfo locationInfo, TdsCommonLogTable logTable) : 
                base(ref locationInfo, false)
        {
            // Check structure not needed because it is verified by the factory.
            this.LogTable = logTable;
        }
        
        /// <summary>
        /// Lets a derived type choose the error flag itself; LogTable stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLLogTable(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory for error nodes built from raw text; LogTable is left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLLogTable(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node at a location: it passes true as the error flag and leaves LogTable null.
        /// NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLLogTable(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Builds the node from a single PlainAtom through the base type; LogTable is left unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLLogTable(PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.MLLogTable;
            }
        }
        
        /// <summary>
        /// Slot 0 is the only child and any other index throws, which has to agree with SlotCount
        /// returning 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.LogTable);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// The NodeFactory is created on the first read, and the same instance is returned
        /// afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<TdsMLLogTable, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// The arguments are not replacements for this node's members. Point, tableName and the
        /// tracker source are forwarded to LogTable.Copy, and the copied child is wrapped in a new
        /// node through TdsEmit. The result is then passed to TrackCopy with the tracker source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdsMLLogTable Copy(System.Nullable<System.Boolean> point = default(System.Nullable<System.Boolean>), TdsTableName tableName = default(TdsTableName), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            TdsMLLogTable res = TdsEmit.Instance.CreateMLLogTable(this.LogTable.Copy(point, tableName, trackerTokenSource));
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Rebuilds the node from whatever the replacer context returns for the LogTable child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLLogTable(ctx.Apply<TdsCommonLogTable>(this.LogTable));
        }
        
        /// <summary>
        /// Supplies error nodes and builders to the generic Factory and is handed out through the
        /// static Factory property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsMLLogTable, Builder>
        {
            
            protected override TdsMLLogTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLLogTable(ref location);
            }
            
            protected override TdsMLLogTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLLogTable(text);
            }
            
            /// <summary>
            /// Builders made here start from the given node's child.
            /// </summary>
            public override Builder CreateBuilder(TdsMLLogTable node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLLogTable>
        {
            /// <summary>
            /// Same constant as uniqueKey.
            /// </summary>
            public override System.Int64 Key
            {
                get
                {
                    return TdsMLLogTable.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the single child. CreateObject has to read it back at the same position.
            /// </summary>
            protected override void WriteChildren(TdsMLLogTable node, SerializerContext ctx)
            {
                ctx.Write<TdsCommonLogTable>(node.LogTable);
            }
            
            /// <summary>
            /// Uses the non-validating constructor, so no null check runs on the child read here.
            /// </summary>
            protected override TdsMLLogTable CreateObject(SerializerContext ctx)
            {
                return new TdsMLLogTable(((TdsCommonLogTable)(ctx.Read())), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdsMLLogTable>
        {
            
            /// <summary>
            /// Holds the child as a value, or through a nested builder set by SetLogTableBuilder.
            /// BuildImpl reads it with GetValue.
            /// </summary>
            private BaseBuilder.Member<TdsCommonLogTable> logTable;
            
            /// <summary>
            /// With an origin, the child starts as the origin's LogTable. Without one, it stays
            /// unset until assigned.
            /// </summary>
            public Builder(TdsMLLogTable origin= default(TdsMLLogTable))
            : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.logTable.Value = origin.LogTable;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.MLLogTable;
                }
            }
            
            public TdsCommonLogTable LogTable
            {
                get
                {
                    return this.logTable.Value;
                }
                // Null is rejected even when the builder has an origin, unlike the setters of the
                // other builders.
                set
                {
                    this.logTable.SetValue(value??throw new System.ArgumentNullException("value", "LogTable value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Passes the logTable member by reference to the shared GetBuilder helper, together
            /// with the factory that makes the typed builder.
            /// </summary>
            public TBuilder GetLogTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonLogTable where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsCommonLogTable, TNode, TBuilder>(factory, ref this.logTable);
            }
            
            public void SetLogTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonLogTable
            {
                this.logTable.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's own
            /// field and not on a copy.
            /// </summary>
            public MemberProxy<TdsCommonLogTable> GetLogTableSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.logTable);
            }
            
            /// <summary>
            /// Builds a new node through TdsEmit even when the builder has an origin. An
            /// ArgumentNullException raised while building is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdsMLLogTable BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.MLLogTable(this.logTable.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
