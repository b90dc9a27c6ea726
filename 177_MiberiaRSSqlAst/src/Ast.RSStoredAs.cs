/*
 * Models a table option made of two keyword children and a data file format, accepted both as a
 * create-table option and as an external-table option. The first keyword is a Pg keyword and the
 * format is held through the IRSDataFileFormat interface. Validating constructors reject null
 * children and then defer to protected constructors that only store them; further constructors
 * make error nodes. Slots, copying, replacement and serialization share the child order Stored,
 * Aas, FileFormat. The nested Builder edits only the file format and builds through Copy or the
 * RSEmit emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    #pragma warning disable
    public class RSStoredAs: RSCompound, ISqlCreateTableOption, IRSExternalTableOption
    {
    
        public readonly PgKeyword Stored;
        public readonly SqlKeyword Aas;
        public readonly IRSDataFileFormat FileFormat;
        
        public const string NodeName = "StoredAs";
        
        private static NodeFactory factory;
        
        /// <summary>
        /// The null check runs inside the initializer, before the base constructor; stored passes
        /// through unchanged, and the trailing 0 picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSStoredAs(PgKeyword stored, SqlKeyword aas, IRSDataFileFormat fileFormat)
            : this(MemberValidation(stored, aas, fileFormat) ? stored : null, aas, fileFormat, 0)
        {
        }
        
        /// <summary>
        /// Checks the children in declaration order and reports the first null one. If only
        /// fileFormat is null, p is "FileFormat" and the thrown ArgumentNullException names it.
        /// Returning true lets the call sit in a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword stored, SqlKeyword aas, IRSDataFileFormat fileFormat)
        {
            var p = stored == null ? "Stored" : aas == null ? "Aas" : fileFormat == null ? "FileFormat" : null;
            if (p != null) throw new System.ArgumentNullException(p, "RSStoredAs must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// __filler only distinguishes this overload from the validating one. Because the
        /// Serializer uses it, children read back from a stream are stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSStoredAs(PgKeyword stored, SqlKeyword aas, IRSDataFileFormat fileFormat, int __filler)
            : base(0)
        {
            this.Stored = stored;
            this.Aas = aas;
            this.FileFormat = fileFormat;
        }
        
        [ExcludeFromCodeCoverage]
        internal RSStoredAs(PgKeyword stored, SqlKeyword aas, IRSDataFileFormat fileFormat, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stored, aas, fileFormat) ? stored : null, aas, fileFormat)
        {
        }
        
        /// <summary>
        /// Stores the children along with a location and passes false to the base, so the node is
        /// not flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSStoredAs(ref LocationInfo locationInfo, PgKeyword stored, SqlKeyword aas, IRSDataFileFormat fileFormat)
            : base(ref locationInfo, false)
        {
            this.Stored = stored;
            this.Aas = aas;
            this.FileFormat = fileFormat;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSStoredAs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text atoms, with no children set; NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSStoredAs(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Passes true to the base, producing a childless error node for a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSStoredAs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSStoredAs(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.StoredAs; } }
        
        /// <summary>
        /// Index 0 maps to Stored, 1 to Aas and 2 to FileFormat; any other index throws
        /// ArgumentException, which is why SlotCount reports 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(this.Stored);
            case 1: return slot.Fill(this.Aas);
            case 2: return slot.Fill(this.FileFormat);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        /// <summary>
        /// The factory is built on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSStoredAs, RSStoredAs.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Both keywords are kept and only the format can change. Passing null keeps the current
        /// FileFormat, so Copy() reproduces the node, and TrackCopy associates the copy with this
        /// node via the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSStoredAs Copy(IRSDataFileFormat fileFormat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSStoredAs newNode = RSEmit.Instance.CreateStoredAs(Stored, Aas, fileFormat ?? FileFormat);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Every child goes through the context before the emitter rebuilds the node, so
        /// replacements in descendants appear in the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateStoredAs(ctx.Apply(Stored), ctx.Apply(Aas), ctx.Apply(FileFormat));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<RSStoredAs, RSStoredAs.Builder>
        {
            protected override RSStoredAs CreateErrorNode(ref LocationInfo location)
            {
                return new RSStoredAs(ref location);
            }
            
            protected override RSStoredAs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSStoredAs(text);
            }
            
            public override RSStoredAs.Builder CreateBuilder(RSStoredAs node)
            {
                return new RSStoredAs.Builder(node);
            }
        }
        
        /// <summary>
        /// Discovered through its ISerializerDelegate export. The three Read calls in CreateObject
        /// are cast positionally and must match the Write order in WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<RSStoredAs>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(RSStoredAs node, SerializerContext ctx)
            {
                ctx.Write(node.Stored);
                ctx.Write(node.Aas);
                ctx.Write(node.FileFormat);
            }
            
            protected override RSStoredAs CreateObject(SerializerContext ctx)
            {
                return new RSStoredAs((PgKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (IRSDataFileFormat) ctx.Read(), 0);
            }
        }

        
        private const long uniqueKey = 639276723832830451L;

        /// <summary>
        /// Only the file format is editable here; the two keywords are not builder members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSStoredAs>
        {
            private BaseBuilder.Member<IRSDataFileFormat> fileFormat;
            
            public Builder(RSStoredAs origin = null): base(origin)
            {
                if(origin != null)
                {
                    fileFormat.Value = origin.FileFormat;
                }
            }
            
            public override int TypeId { get { return RSConstants.StoredAs; } }
            
            public IRSDataFileFormat FileFormat
            {
                get { return fileFormat.Value; }
                // Null is rejected at assignment, with the parameter reported as "value".
                set { fileFormat.SetValue(value ?? throw new System.ArgumentNullException("value", "FileFormat value can't be null."), this); }
            }
            
            /// <summary>
            /// The class constraint on TNode makes the interface-typed member usable with
            /// reference-type node builders only.
            /// </summary>
            public TBuilder GetFileFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, IRSDataFileFormat where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref fileFormat);
            }
            
            public void SetFileFormatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, IRSDataFileFormat
            {
                fileFormat.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref lambda hands the proxy direct access to this builder's fileFormat field.
            /// </summary>
            public MemberProxy<IRSDataFileFormat> GetFileFormatSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.fileFormat);
            }
            
            /// <summary>
            /// Unlike the PartitionedBy builder, this one reads the member through GetValue rather
            /// than choosing between a nested builder and the stored value itself. With an Origin
            /// it copies that node, otherwise it calls the emitter and converts
            /// ArgumentNullException into a missing-member error.
            /// </summary>
            protected override RSStoredAs BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(fileFormat.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.StoredAs(fileFormat.GetValue(), Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }

    }
    #pragma warning restore
}
