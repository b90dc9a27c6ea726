/*
 * Models a TPump LOGTABLE statement as a syntax-tree node with exactly one child, a
 * TdsCommonLogTable. The public and internal constructors validate that child, while the
 * error-node constructors store no child. The nested types cover the other ways a node is made or
 * rebuilt: NodeFactory creates error nodes and builders, Serializer writes and reads the child,
 * and Builder holds the child and produces a node through TdsEmit.Instance. Copy and Replace also
 * produce new nodes through TdsEmit.Instance, leaving the original unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Represents the LogTable node.
    /// </summary>
    [Category("TPUMP", true, false)]
    [GrammarElement("LOGTABLE", true, false)]
    public class TdsTPumpLogTable : TdsStat, ITPump
    {
        /// <summary>
        /// The node's only child. The constructors that take a logTable assign it; the error-node
        /// constructors leave it null.
        /// </summary>
        public readonly TdsCommonLogTable LogTable;

        public const string NodeName = "TPumpLogTable";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723739483778L;

        /// <summary>
        /// Validation runs as an argument expression because a constructor initializer cannot
        /// contain statements. The ": null" branch is unreachable, since MemberValidation returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogTable(TdsCommonLogTable logTable)
            : this(
#pragma warning disable 162, 429

                MemberValidation(logTable) ? logTable : null
#pragma warning restore 162, 429

                    , 0)
        { }

        /// <summary>
        /// Returns true when logTable is present; otherwise throws ArgumentNullException with
        /// "LogTable" as the parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsCommonLogTable logTable)
        {
            var __errorMessage = logTable is null ? nameof(LogTable)
                : null;
            if (__errorMessage != null)
            {
                throw new System.ArgumentNullException(__errorMessage, "TdsTPumpLogTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this overload's signature from the internal
        /// one. It stores logTable without validation and is the overload Serializer.CreateObject
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogTable(TdsCommonLogTable logTable, int __filler)
            : base(0)
        {
            LogTable = logTable;
        }

        /// <summary>
        /// Validates, then forwards with locationInfo first so that the protected location overload
        /// is selected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpLogTable(TdsCommonLogTable logTable, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo,
#pragma warning disable 162, 429
            MemberValidation(logTable) ? logTable : null
#pragma warning restore 162, 429
            )
        { }

        /// <summary>
        /// Passes isError false because the child has already been validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogTable(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsCommonLogTable logTable)
            : base(ref locationInfo, false)
        {
            LogTable = logTable;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogTable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLogTable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Builds an error node with isError true; NodeFactory calls this overload, and LogTable
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpLogTable(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpLogTable(Zenletia.Common.AST.PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpLogTable;

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(this.LogTable);
                default:throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The NodeFactory is created on the first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpLogTable, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes point, tableName and the tracker source unchanged to LogTable.Copy, then wraps
        /// the copied child in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpLogTable Copy(
        bool? point = default(bool?),
        TdsTableName tableName = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = TdsEmit.Instance.CreateTPumpLogTable(LogTable.Copy(point, tableName, trackerTokenSource));
            // Records the new node against trackerTokenSource before returning it.
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// Lets the replacer context substitute the child, and always returns a newly created node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            var r = TdsEmit.Instance.CreateTPumpLogTable(
        ctx.Apply<TdsCommonLogTable>(this.LogTable)
        );
    
        return r;
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTPumpLogTable, Builder>
        {
            protected override TdsTPumpLogTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpLogTable(ref location);
            }
            protected override TdsTPumpLogTable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTPumpLogTable(text);
            }
            public override Builder CreateBuilder(TdsTPumpLogTable node)
            {
                return new Builder(node);
            }
        }

    /// <summary>
    /// Uses uniqueKey as its serializer key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTPumpLogTable>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdsTPumpLogTable node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Writes the single child; CreateObject reads it back in the same position.
            ctx.Write(node.LogTable);
        }

        protected override TdsTPumpLogTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The cast assumes the stored value was written by WriteChildren as a
            // TdsCommonLogTable.
            return new TdsTPumpLogTable(
        (TdsCommonLogTable)ctx.Read()
        ,
        0
        );
        }
    }
        
        /// <summary>
        /// Holds the child as a member that can carry either a value or a nested builder, and turns
        /// it into a node in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPumpLogTable>
        {
            public Builder(TdsTPumpLogTable origin = null)
                : base(origin)
            {
                if(origin is null)
                        return;
                // Copies the origin's child so that an unedited builder reproduces it.
                logTable.Value = origin.LogTable;
            }

            public override int TypeId => TdsConstants.TPumpLogTable;

            private Zenletia.Common.AST.BaseBuilder.Member<TdsCommonLogTable> logTable; 

            public TdsCommonLogTable LogTable
            {
                get { return logTable.Value; }
                // Throws on null instead of storing it.
                set { logTable.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LogTable value can't be null."), this); }
            }

            public TBuilder GetLogTableBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode:TdsCommonLogTable
                where TBuilder :  Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Gets or creates a nested builder for the child through the base GetBuilder,
                // which is given the member by ref.
                return GetBuilder<TdsCommonLogTable, TNode, TBuilder>(factory, ref logTable);
            }

            public void SetLogTableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode:TdsCommonLogTable
            {
                logTable.SetBuilder(builder, this);
            }


            public Zenletia.Common.AST.MemberProxy<TdsCommonLogTable> GetLogTableSlot()
            {
                // The accessor returns a ref to the builder's own member, so writes through the
                // proxy land on this builder.
                return CreateMemberProxy(this, new MemberAccessor<TdsCommonLogTable, Builder>(builder => ref builder.logTable));
            }
            
            protected override TdsTPumpLogTable BuildImpl()
            {
                try
                {
                    // Reads the child through the member's GetValue; unlike the logon builder,
                    // this code does not check for a nested builder itself.
                    return TdsEmit.Instance.TPumpLogTable(
        this.logTable.GetValue()
        );
                }
                catch(System.ArgumentNullException arg)
                {
                    // Converts a null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }
}
